// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.

using System.Runtime.CompilerServices;
using Welletec.Polynom.Common.Subscriptions;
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
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Applicability;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.Statistic;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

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

    // The viewpoints linked to each element.
    public static class ElementViewpoints
    {
        private static readonly ConditionalWeakTable<IElement, ModelCollection<IViewpoint>> Viewpoints = new ConditionalWeakTable<IElement, ModelCollection<IViewpoint>>();

        public static ModelCollection<IViewpoint> Of(IElement element) => Viewpoints.GetValue(element, e => new ModelCollection<IViewpoint>(e.SubscriptionsManager));
    }

    // The viewpoint catalog of a reference: it holds the top viewpoint groups.
    public class ViewpointCatalog : PlainCatalog<IViewpointGroup>, IViewpointCatalog
    {
        public ViewpointCatalog(CommonModelRegistry registry, Reference reference, Guid id) : base(registry, "ViewpointCatalog", reference, id, "Viewpoints") { }

        public IModelCollection<IViewpointGroup> ViewpointGroups => TopGroups;

        public IViewpointGroup CreateViewpointCatalogNode(string name) => CreateViewpointCatalogNode(Guid.NewGuid(), name);

        public IViewpointGroup CreateViewpointCatalogNode(Guid id, string name)
        {
            var group = new ViewpointGroup(Registry, this, null, id, name);
            AddGroup(group);
            return group;
        }

        protected override FormulaAppointing NewFormulaAppointing() => new FormulaAppointing(this, () => null, () => ViewpointGroups, Enumerable.Empty<IPropertyOwner>);
        ICatalogSecurity ICatalogWithSecurity.Security => (ICatalogSecurity)NodeSecurity;
    }

    public class ViewpointGroup : PlainGroup<ViewpointCatalog, ViewpointGroup, IViewpointGroup>, IViewpointGroup
    {
        private readonly ModelCollection<IViewpoint> _viewpoints;

        public ViewpointGroup(CommonModelRegistry registry, ViewpointCatalog catalog, ViewpointGroup parentGroup, Guid id, string name) : base(registry, "ViewpointGroup", catalog, parentGroup, id, name)
        {
            _viewpoints = new ModelCollection<IViewpoint>(registry.SubscriptionsManager);
        }

        public IViewpointCatalog ParentCatalog => OwnerCatalog;
        public IViewpointGroup ParentGroup => Parent;
        public IModelCollection<IViewpointGroup> ViewpointGroups => SubGroups;
        public IModelCollection<IViewpoint> Viewpoints => _viewpoints;

        public IViewpointGroup CreateViewpointCatalogNode(string name) => CreateViewpointCatalogNode(Guid.NewGuid(), name);
        public IViewpointGroup CreateViewpointCatalogNode(Guid id, string name) => AddSubGroup(new ViewpointGroup(Registry, OwnerCatalog, this, id, name));

        public IViewpoint CreateViewpoint(string name, byte protection) => CreateViewpoint(Guid.NewGuid(), name, protection);

        public IViewpoint CreateViewpoint(Guid id, string name, byte protection)
        {
            var viewpoint = new Viewpoint(Registry, this, id, name, protection);
            AddViewpoint(viewpoint);
            return viewpoint;
        }

        public bool CanMoveTo(IViewpointGroup group) => CanMoveTo((IBaseGroup)group);
        public bool MoveTo(IViewpointGroup group) => MoveTo((IBaseGroup)group);

        public IViewpointGroup CopyTo(IViewpointGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options)
        {
            var copy = groupOwner switch
            {
                ViewpointGroup group => (ViewpointGroup)group.CreateViewpointCatalogNode(nameOfTheCopy),
                ViewpointCatalog catalog => (ViewpointGroup)catalog.CreateViewpointCatalogNode(nameOfTheCopy),
                _ => throw new ArgumentException("A viewpoint group is copied into a viewpoint catalog or group.", nameof(groupOwner))
            };
            copy.Description = Description;
            copy.IconCode = IconCode;
            CopySettingsTo(copy, options);
            if (options.HasFlag(ClassificationCopyingOptions.Elements))
            {
                foreach (var viewpoint in _viewpoints.ToList())
                {
                    viewpoint.CopyTo(copy, viewpoint.Name, ClassificationItemCopyingOptions.None, null);
                }
            }
            if (options.HasFlag(ClassificationCopyingOptions.Structure))
            {
                foreach (var group in SubGroups.ToList())
                {
                    group.CopyTo(copy, group.Name, options);
                }
            }
            return copy;
        }

        public override bool Contains(IPropertyOwner propertyOwner) =>
            propertyOwner is IViewpoint viewpoint && (_viewpoints.Contains(viewpoint) || SubGroups.OfType<ViewpointGroup>().Any(g => g.Contains(viewpoint)));

        internal void AddViewpoint(IViewpoint viewpoint) => _viewpoints.Assign(_viewpoints.Append(viewpoint));
        internal void RemoveViewpoint(IViewpoint viewpoint) => _viewpoints.Assign(_viewpoints.Where(v => v != viewpoint));

        protected override void OnSubGroupsDeleted()
        {
            foreach (var viewpoint in _viewpoints.ToList())
            {
                viewpoint.Delete();
            }
        }

        protected override FormulaAppointing NewFormulaAppointing() => new FormulaAppointing(this, () => (IFormulaAppointer)Parent ?? OwnerCatalog, () => ViewpointGroups, () => Viewpoints);
        protected override IEnumerable<IAbleToHaveUniqueId> OwnItems => _viewpoints;
        IGroupSecurity IGroupWithSecurity.Security => (IGroupSecurity)NodeSecurity;
    }

    public class Viewpoint : ModelObject, IViewpoint, IPropertyOwnerWithValues
    {
        private readonly ModelCollection<IElement> _elements;
        private readonly byte _protection;
        private ViewpointGroup _ownerGroup;
        private string _description;
        private string _uniqueId;

        public Viewpoint(CommonModelRegistry registry, ViewpointGroup ownerGroup, Guid id, string name, byte protection) : base(registry, "Viewpoint", id)
        {
            _ownerGroup = ownerGroup;
            _protection = protection;
            _elements = new ModelCollection<IElement>(registry.SubscriptionsManager);
            PropertyValues = new OwnerPropertyValues(registry, this, c => c.ViewpointConcept, () => ((IConceptAppointer)_ownerGroup).Concepts);
            PropertyValues.SetOwnText("Name", name);
        }

        // The viewpoint's values; its name is the value of the name property of the viewpoint concept.
        public OwnerPropertyValues PropertyValues { get; }
        public string Name { get => PropertyValues.GetOwnText("Name"); set { PropertyValues.SetOwnText("Name", value); Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public string UniqueId { get => _uniqueId; set { _uniqueId = value; Changed(nameof(UniqueId)); } }
        public IViewpointGroup OwnerGroup => _ownerGroup;
        public IModelCollection<IElement> Elements => _elements;

        public IBaseGroup OwnerBaseGroup
        {
            get => _ownerGroup;
            set => MoveTo((IViewpointGroup)value);
        }

        public byte GetProtection() => _protection;

        public void MoveTo(IViewpointGroup group)
        {
            if (group is not ViewpointGroup target)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (target == _ownerGroup)
            {
                return;
            }
            _ownerGroup.RemoveViewpoint(this);
            _ownerGroup = target;
            target.AddViewpoint(this);
            Changed(nameof(OwnerGroup));
        }

        public IViewpoint CopyTo(IViewpointGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options, ICheckProtectionCallback checkProtectionCallback)
        {
            if (destinationGroup is not ViewpointGroup target)
            {
                throw new ArgumentNullException(nameof(destinationGroup));
            }
            var copy = (Viewpoint)target.CreateViewpoint(nameOfTheCopy, _protection);
            copy.Description = Description;
            if (options.HasFlag(ClassificationItemCopyingOptions.ViewpointElements))
            {
                foreach (var element in _elements.ToList())
                {
                    copy.LinkViewpointToClassificationItem(element);
                }
            }
            return copy;
        }

        public void LinkViewpointToClassificationItem(IElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (_elements.Contains(element))
            {
                return;
            }
            _elements.Assign(_elements.Append(element));
            var viewpoints = ElementViewpoints.Of(element);
            viewpoints.Assign(viewpoints.Append(this));
        }

        public bool UnlinkViewpointFromClassificationItem(IElement element)
        {
            if (element == null || !_elements.Contains(element))
            {
                return false;
            }
            _elements.Assign(_elements.Where(e => e != element));
            var viewpoints = ElementViewpoints.Of(element);
            viewpoints.Assign(viewpoints.Where(v => v != this));
            return true;
        }

        protected override void OnDeleted()
        {
            foreach (var element in _elements.ToList())
            {
                UnlinkViewpointFromClassificationItem(element);
            }
            _ownerGroup.RemoveViewpoint(this);
            PropertyValues.Clear();
        }

        // There is no renderer here: these are the plain paths where the preview or the file of the format would lie
        // (one folder per viewpoint); no file is written there and the parameter values do not change the path.
        private string FilesFolder => Path.Combine(Path.GetTempPath(), "Viewpoints", Id.ToString("N"));
        string IViewpoint.GetPreviewPath(IDictionary<IContractPropertySource, PropertyValueProxy> customParameterValues) => Path.Combine(FilesFolder, "preview.png");
        string IViewpoint.GetSpecificFormatPath(ViewpointFileFormat fileFormat, IDictionary<IContractPropertySource, PropertyValueProxy> customParameterValues) =>
            Path.Combine(FilesFolder, "model." + fileFormat.ToString().ToLowerInvariant());
        IModelCollection<IOwnerScope> IPropertyOwner.Scopes => ScopesHoldingOwner.Of(this);
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData => OwnerFormula.Of(this);
        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(CoreObjectIdentifier.Create(this));
        private OwnerSerialNumbers Numbers => OwnerSerialNumbers.Of(this, () => (_ownerGroup?.StructureItemReference, _ownerGroup?.ParentCatalog, _ownerGroup));
        ISerialNumbers ISerialNumberOwner.SerialNumbers => Numbers;
        void ISerialNumberOwner.SetSerialNumber(SerialNumberFlags flag, int value) => Numbers.Set(flag, value);
        void ISerialNumberOwner.SetSerialNumbers(SerialNumberFlags flags) => Numbers.SetNext(flags);
        void ISerialNumberOwner.DirectSetSerialNumbers(int vaultNumber, int referenceNumber, int catalogNumber, int groupNumber) => Numbers.SetAll(vaultNumber, referenceNumber, catalogNumber, groupNumber);
        bool IAbleToBeFavorite.IsInFavorites => Favorite.IsInFavorites(this, Registry);
        bool IAbleToBeFavorite.CanMoveTo(IFavoritesStructureItem target) => Favorite.CanMoveTo(this, target);
        void IAbleToBeFavorite.MoveTo(IFavoritesStructureItem target) => Favorite.MoveTo(this, target);
        // A viewpoint is located in its owner group.
        LocationableObjectInfo ILocateableApiObject.LocationableObjectInfo => new LocationableObjectInfo(new Location(_ownerGroup, this));
        string ILocateableApiObject.GetDefaultLocation() => ((ILocateableApiObject)this).LocationableObjectInfo.DefaultLocation.ToString();
    }
}
