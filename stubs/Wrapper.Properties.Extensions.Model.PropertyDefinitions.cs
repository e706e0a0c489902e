// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions
{
    public interface IPropDefCatalog { }
    public interface IPropDefGroup { }
    public interface IPropDefGroupOwner { }
    public interface IPropertyDefinition { }
    public interface IPropertyDefinitionsPackageRegistry { }
}
