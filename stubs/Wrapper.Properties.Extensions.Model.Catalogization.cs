// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization
{
    // A catalog whose groups may hold the same item more than once (elements, documents).
    public interface IMultiCatalog : IBaseCatalog, ICatalogWithSecurity, IStructureItemWithTableSettings, IConceptAppointer, IFormulaAppointer,
        IAbleToHaveClassId, IReferenceEntry, ILocateableApiObject, IAbleToHaveId, IAbleToHaveName
    {
        IReference Reference { get; }
    }

    public interface IMultiGroup : IBaseGroup, IGroupWithSecurity, IStructureItemWithTableSettings, IConceptAppointer, IFormulaAppointer,
        IAbleToHaveClassId, IReferenceEntry, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveIcon
    {
        IModelCollection<IMultiCatalogedItem> MultiCatalogedItems { get; }
        IModelCollection<IModelObject> ApplicableChildItemsOrdered { get; }
        bool RemoveMultiCatalogedItem(IMultiCatalogedItem multiCatalogedItem);
        bool ExcludeMultiCatalogedElement(IGroupPropertyOwner groupPropertyOwner, bool deleteLastItem);
    }

    // An item (element, document) that sits in one or more multi-groups.
    // An item classified in the catalogs, which tickets can be logged against.
    public interface IClassificationItem : IModelObject { }

    public interface IGroupPropertyOwner : IPropertyOwner, IAbleToHaveName
    {
        IModelCollection<IMultiGroup> ParentGroups { get; }
        IModelCollection<IRestrictedListGroupPropertyOwnerItem> RestrictedListItems { get; }
        void MoveTo(IMultiGroup group);
        IGroupPropertyOwner CopyTo(IMultiGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options,
            ICheckProtectionCallback checkProtectionCallback, bool checkLinkScopes);
    }

    // One membership of a group property owner in a multi-group.
    public interface IMultiCatalogedItem : IPropertyOwner, ILinkable, IAbleToBeFavorite, IAbleToBeRecent, ILocateableApiObject, IAbleToHaveId, IAbleToHaveName
    {
        IGroupPropertyOwner GroupPropertyOwner { get; }
        IMultiGroup MultiGroup { get; }
    }
}
