/*
 * Adds to ITree one read-only property that returns an ElementLinksTree.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IElementLinksTree : ITree
    {
        /// <summary>
        /// There is no setter, so callers cannot replace it here.
        /// </summary>
        ElementLinksTree WrapperElementLinksTree { get; }
    }
}
