// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Applicability;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences
{
    [Flags]
    public enum ClassificationItemCopyingOptions { None = 0, Documents = 1, ElementViewpoints = 2, ElementViewpointsAsCopies = 4, Files = 8, Links = 16, PropertyValues = 32, RealizedContracts = 64, RestrictedLists = 128, UniqueName = 256, ViewpointElements = 512 }

    // The scope of every reference, catalog, group and element.
    public interface IAllStandardReferences : IPropertyOwnerScope
    {
        IModelCollection<IReference> AllStandardReferencesOrderedCollection { get; }
    }

    public interface IStructureItem : IModelObject
    {
        IPublisher Data { get; }
        IReference StructureItemReference { get; }
    }

    public interface IReferenceEntry : IModelObject
    {
        bool IsEntry { get; set; }
        IReference DerivedReference { get; }
    }

    public interface IGroupOwner : IModelObject
    {
        IModelCollection<IGroup> Groups { get; }
    }

    public interface IReference : IStructureItem, IPropertyOwnerScope, ILocateableApiObject, IAbleToHaveId, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveIcon
    {
        IModelCollection<ICatalog> Catalogs { get; }
        IModelCollection<IReferenceEntry> Entries { get; }
        IDocumentCatalog DocumentCatalog { get; }
        IViewpointCatalog ViewpointCatalog { get; }
        IReferenceSecurity Security { get; }
        ICatalog CreateCatalog(Guid id, string name);
        IDocumentCatalog CreateDocumentCatalog(Guid id);
        IViewpointCatalog CreateViewpointCatalog(Guid id);
        void EnsureRoleEntry(IReferenceEntry entry);
        void DeleteReferenceEntry(IReferenceEntry entry);
        IReference Copy(string nameOfTheCopy, ClassificationCopyingOptions options);
    }

    public interface ICatalog : IMultiCatalog, IGroupOwner, IStructureItem, IPropertyOwnerScope, ILinkScope, IBaseGroupOwner, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveIcon
    {
        IGroup CreateGroup(Guid id, string name);
        ICatalog CopyTo(IReference destinationReference, string nameOfTheCopy, ClassificationCopyingOptions options, ICheckProtectionCallback checkProtectionCallback);
    }

    public interface IGroup : IMultiGroup, IGroupOwner, IStructureItem, IPropertyOwner, IDocumentOwner, IPropertyOwnerScope, ILinkScope,
        IBaseGroupOwner, IApplicableApiObject, ILocateableApiObject
    {
        ICatalog ParentCatalog { get; }
        IGroup ParentGroup { get; }
        IModelCollection<IElement> Elements { get; }
        IModelCollection<ILinkDefinitionEnd> LinkDefinitionEnds { get; }
        IElementFactory ElementFactory { get; }
        bool HasElementFactory { get; set; }
        IElement CreateElement(string name, byte protection);
        IElement CreateElement(Guid id, string name, byte protection);
        IMultiCatalogedItem AddElement(IElement element);
        IMultiCatalogedItem AddElement(IElement element, Guid multiCatalogedItemId);
        bool CanMoveTo(IBaseGroup group);
        bool CanMoveTo(ICatalog catalog);
        bool MoveTo(IBaseGroup group);
        bool MoveTo(ICatalog catalog);
        IGroup CopyTo(IGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options);
        CustomStatistic GetStatistic(StatisticOptions options, Statistic.GroupDeleteStatisticOptions deleteOptions, IObjectIdGenerator objectIdGenerator, ICommonModelRegistry commonModelRegistry);
    }

    public interface IElement : IGroupPropertyOwner, IClassificationItem, ISerialNumberOwner, IDocumentOwner, ILinkable, IAbleToBeFavorite, IAbleToBeRecent,
        IAbleToHaveUniqueId, IApplicableApiObject, IBaseGroupMember, ILocateableApiObject, IAbleToHaveId, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveDescription
    {
        IModelCollection<IViewpoint> Viewpoints { get; }
        IModelCollection<IStringAttribute> ExtraLocations { get; }
        IModelCollection<ILinkDefinitionEnd> AvailableLinkDefinitionEndsForCompatibilitySearch { get; }
        IStringAttribute AddExtraLocation(string extraLocation);
    }
}
