// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView
{
    public class ElementLinksTree { }
    public class LinkDefClassificationTree { }
    public class LinkableEndsTree { }
}
