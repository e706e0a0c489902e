// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences
{
    [Flags] public enum ClassificationItemCopyingOptions { Documents = 1, ElementViewpoints = 2, ElementViewpointsAsCopies = 4, Files = 8, Links = 16, None = 0, PropertyValues = 32, RealizedContracts = 64, RestrictedLists = 128, UniqueName = 256, ViewpointElements = 512 }
    public interface IAllStandardReferences { }
    public interface ICatalog { }
    public interface IElement { }
    public interface IGroup { }
    public interface IGroupOwner { }
    public interface IReference { }
    public interface IReferenceEntry { }
    public interface IStructureItem { }
}
