// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView
{
    public interface ITree { }
    public class Tree { }
    public class TreeElement { }
    [Flags] public enum TreeFilterOptions { AbsoluteCode = 1, ClassId = 2, ClassIdentifier = 4, Code = 8, Description = 16, Name = 32, None = 0 }
}
