// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization
{
    [Flags] public enum ClassificationCopyingOptions { AppointedConcepts = 1, ClassId = 2, DocumentCatalog = 4, Documents = 8, Elements = 16, GroupDocuments = 32, None = 0, OwnProperties = 64, Structure = 128, ViewpointCatalog = 256 }
    public interface IBaseCatalog { }
    public interface IBaseGroup { }
    public interface IBaseGroupMember { }
    public interface IBaseGroupOwner { }
}
