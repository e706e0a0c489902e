// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links
{
    public interface IJoinPointsCount { }
    public interface ILink { }
    public interface ILinkDefCatalog { }
    public interface ILinkDefGroup { }
    public interface ILinkDefGroupOwner { }
    public interface ILinkDefinition { }
    public interface ILinkDefinitionEnd { }
    public interface ILinkInstance { }
    public interface ILinkable { }
}
