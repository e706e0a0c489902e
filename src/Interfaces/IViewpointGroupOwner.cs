/*
 * Lets both IViewpointCatalog and IViewpointGroup hold viewpoint groups, so groups can nest under
 * either one.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    public interface IViewpointGroupOwner: 
        IBaseGroupOwner
    {
        /// <summary>
        /// CanMoveTo, MoveTo and CopyTo on IViewpointGroup take an owner like this as their target.
        /// </summary>
        IModelCollection<IViewpointGroup> ViewpointGroups { get; }
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointGroupOwner WrapperViewpointGroupOwner { get; }
    }
}
