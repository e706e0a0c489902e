// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security
{
    public interface ICatalogSecurity { }
    public interface ICatalogWithSecurity { }
    public interface IGroupRight { }
    public interface IGroupSecurity { }
    public interface IGroupWithSecurity { }
    public interface IReferenceRight { }
    public interface IReferenceSecurity { }
    public interface IStructureConceptRight { }
    public interface IStructureConceptSecurity { }
    public interface IStructureItemWithSecurity { }
    public interface IStructureRight { }
    public interface IStructureSecurity { }
    public interface IWrapperReferenceSecurity { }
}
