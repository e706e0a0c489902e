// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.

using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization
{
    [Flags] public enum ClassificationCopyingOptions { AppointedConcepts = 1, ClassId = 2, DocumentCatalog = 4, Documents = 8, Elements = 16, GroupDocuments = 32, None = 0, OwnProperties = 64, Structure = 128, ViewpointCatalog = 256 }

    public interface IBaseGroupOwner : IModelObject { }

    public interface IBaseCatalog : IBaseGroupOwner, IAbleToHaveId, IAbleToHaveName { }

    public interface IBaseGroupMember : IModelObject
    {
        IBaseGroup OwnerBaseGroup { get; set; }
    }

    public interface IBaseGroup : IBaseGroupOwner, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveDescription
    {
        IBaseCatalog BaseCatalog { get; }
        IBaseGroup BaseParentGroup { get; }
        IEnumerable<IBaseGroup> AllParentNodes { get; }
    }

    public static class BaseGroupParents
    {
        // The groups above a group, the nearest first, read anew on each walk.
        public static IEnumerable<IBaseGroup> Of(IBaseGroup group)
        {
            for (var parent = group.BaseParentGroup; parent != null; parent = parent.BaseParentGroup)
            {
                yield return parent;
            }
        }
    }
}
