// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints
{
    public interface IViewpointGroupOwner : IModelObject
    {
        IModelCollection<IViewpointGroup> ViewpointGroups { get; }
    }

    public interface IViewpointCatalog : IBaseCatalog, ICatalogWithSecurity, IStructureItemWithTableSettings, IConceptAppointer, IFormulaAppointer,
        IAbleToHaveClassId, IViewpointGroupOwner, IPropertyOwnerScope, IBaseGroupOwner, ILocateableApiObject, IAbleToHaveId, IDeleteable, IAbleToHaveChangeableName
    {
        IReference Reference { get; }
        IViewpointGroup CreateViewpointCatalogNode(string name);
        IViewpointGroup CreateViewpointCatalogNode(Guid id, string name);
    }

    public interface IViewpointGroup : IBaseGroup, IGroupWithSecurity, IStructureItemWithTableSettings, IConceptAppointer, IFormulaAppointer,
        IAbleToHaveClassId, IViewpointGroupOwner, IPropertyOwnerScope, IBaseGroupOwner, ILocateableApiObject, IAbleToHaveId, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveIcon
    {
        IViewpointCatalog ParentCatalog { get; }
        IViewpointGroup ParentGroup { get; }
        IModelCollection<IViewpoint> Viewpoints { get; }
        IViewpoint CreateViewpoint(string name, byte protection);
        IViewpoint CreateViewpoint(Guid id, string name, byte protection);
        IViewpointGroup CreateViewpointCatalogNode(string name);
        IViewpointGroup CreateViewpointCatalogNode(Guid id, string name);
        bool CanMoveTo(IViewpointGroup group);
        bool MoveTo(IViewpointGroup group);
        IViewpointGroup CopyTo(IViewpointGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options);
    }

    public interface IViewpoint : IPropertyOwner, ISerialNumberOwner, IAbleToBeFavorite, IAbleToHaveUniqueId, IBaseGroupMember, ILocateableApiObject,
        IAbleToHaveId, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveDescription
    {
        IViewpointGroup OwnerGroup { get; }
        IModelCollection<IElement> Elements { get; }
        void MoveTo(IViewpointGroup group);
        IViewpoint CopyTo(IViewpointGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options, ICheckProtectionCallback checkProtectionCallback);
        void LinkViewpointToClassificationItem(IElement element);
        bool UnlinkViewpointFromClassificationItem(IElement element);
        string GetPreviewPath(IDictionary<IContractPropertySource, PropertyValueProxy> customParameterValues);
        string GetSpecificFormatPath(ViewpointFileFormat fileFormat, IDictionary<IContractPropertySource, PropertyValueProxy> customParameterValues);
    }

    public enum ViewpointFileFormat : byte { StepAp203 = 0, Vrml = 1, Acis = 2, Parasolid = 3, Iges = 4, Stl = 5, Kompas3D = 6, Jt = 7, C3D = 8 }
}
