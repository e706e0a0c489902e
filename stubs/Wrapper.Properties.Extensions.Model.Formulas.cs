// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.

using System.Globalization;
using System.Runtime.CompilerServices;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Engine.Runtimemodel.Entity;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas
{
    public interface IFormula : IModelObject, IIdentificable, IStoreable, IAbleToDie, IBaseGroupMember, ICodeableApiObject, IAbleToHaveId,
        IDeleteable, IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveName
    {
        string Body { get; set; }
        IBaseGroup OwnerBaseGroup { get; set; }
        IFormulaGroup OwnerGroup { get; set; }
        IModelCollection<IFormulaParameter> Parameters { get; }
        IModelCollection<IFormulaAppointer> AllAppointers { get; }
        IModelCollection<IOwnerFormula> InOwnerFormulas { get; }
        IPropertyValueProxy Evaluate(IProperty property);
        IFormula CopyTo(IFormulaGroup formulaGroup, string nameOfCopy);
        bool CanMoveTo(IFormulaGroup destinationGroup);
        void MoveTo(IFormulaGroup destinationGroup);
    }

    public interface IFormulaParameter : IModelObject, IIdentificable, IStoreable, IAbleToDie, IAbleToHaveId, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveName
    {
        string Body { get; set; }
        int Position { get; set; }
        IFormula Formula { get; }
    }

    public interface IFormulaGroupOwner
    {
        IModelCollection<IFormulaGroup> FormulaGroups { get; }
        IFormulaGroup CreateFormulaGroup(string name);
        IFormulaGroup CreateFormulaGroup(Guid id, string name);
    }

    public interface IFormulaCatalog : IModelObject, IIdentificable, IStoreable, IAbleToDie, IFormulaGroupOwner, IBaseCatalog, IBaseGroupOwner,
        IAbleToHaveId, IAbleToHaveName
    {
    }

    public interface IFormulaGroup : IModelObject, IIdentificable, IStoreable, IAbleToDie, IFormulaGroupOwner, IBaseGroup, IBaseGroupOwner,
        IAbleToHaveId, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveName
    {
        IModelCollection<IFormula> Formulas { get; }
        IFormulaGroup ParentGroup { get; }
        IBaseGroup BaseParentGroup { get; }
        IFormulaCatalog Catalog { get; }
        bool CanMoveTo(IBaseGroup destinationGroup);
        void MoveTo(IBaseGroup destinationGroup);
    }

    public interface IFormulaTargetQualifier
    {
        string DisplayName { get; }
        IContract Contract { get; }
    }

    public interface IFormulaAppointer
    {
        IModelCollection<IAppointedFormula> AppointedFormulas { get; }
        IModelCollection<IAppointedFormula> AllAppointedFormulas { get; }
        IAppointedFormula AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula);
        bool CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula);
        IEnumerable<IFormulaAppointer> SubFormulaAppointers { get; }
        IEnumerable<IPropertyOwner> GetFormulaAppointedOwners();
    }

    public interface IAppointedFormula : IModelObject, IIdentificable, IStoreable, IAbleToDie, IDeleteable
    {
        IFormula Formula { get; }
        IFormulaAppointer FormulaAppointer { get; }
        IFormulaTargetQualifier FormulaTargetQualifier { get; }
        void SetFormula(IFormula formula);
    }

    public interface IOwnerFormula
    {
        IPropertyOwner FormulaOwner { get; }
    }

    public interface IEvaluationPropertyInfo : IModelObject, IIdentificable, IStoreable, IAbleToDie
    {
        IFormula Formula { get; set; }
        IAppointedFormula AppointedFormula { get; }
        IPropertyOwner PropertyOwner { get; }
        IContractPropertySource ContractPropertySource { get; }
        bool UsePropertyValue { get; set; }
        void Evaluate(ICheckProtectionCallback checkProtectionCallback);
    }

    public interface ILinkedPropertyInfo : IModelObject, IIdentificable, IStoreable, IAbleToDie
    {
        ILinkDefinitionEnd LinkDefinitionEnd { get; }
        ILinkable LinkableItem { get; set; }
    }

    // The in-memory formulas package: the one formula catalog, the formulas made in its groups and their parameters.
    public class FormulasPackageRegistry : IFormulasPackageRegistry
    {
        private readonly CommonModelRegistry _common;
        private FormulaCatalog _catalog;

        // The roles of the owners under an appointer that an evaluation fetches ahead: their contract realizations and owner formulas.
        static FormulasPackageRegistry()
        {
            foreach (var kind in new[] { "Element", "Group", "Document", "Viewpoint", "TablePropertyRow" })
            {
                RunTimeClass.Ensure(kind).AddRole("ContractRealizationData");
                RunTimeClass.Ensure(kind).AddRole("OwnerFormulaData");
            }
        }

        public FormulasPackageRegistry(CommonModelRegistry common)
        {
            _common = common;
        }

        public IFormulaCatalog FormulaCatalog => _catalog ??= new FormulaCatalog(_common);

        public IFormula CreateFormula(Guid id, CoreObjectStorageType storageType, IFormulaGroup group, string name) =>
            Formula.Create(_common, id, group as FormulaGroup, name, storageType);

        public IFormulaParameter CreateFormulaParameter(CoreObjectStorageType storageType, IFormula formula, string name) =>
            CreateFormulaParameter(Guid.NewGuid(), storageType, formula, name);

        public IFormulaParameter CreateFormulaParameter(Guid id, CoreObjectStorageType storageType, IFormula formula, string name)
        {
            if (formula is not Formula owner || !owner.IsAlive)
            {
                throw new WrappersException("A parameter is made in a live formula.");
            }
            if (!FormulaExpression.IsName(name))
            {
                throw new WrappersException($"'{name}' is not a parameter name: letters, digits and '_', not starting with a digit.");
            }
            return owner.AddParameter(new FormulaParameter(_common, id, owner, name) { StorageType = storageType });
        }

        public IFormula GetFormulaByCode(string code) =>
            string.IsNullOrEmpty(code) ? null : _common.GetObjects<IFormula>().FirstOrDefault(f => f.Code == code);
    }

    public class FormulaCatalog : ModelObject, IFormulaCatalog
    {
        public FormulaCatalog(CommonModelRegistry registry) : base(registry, "FormulaCatalog")
        {
            FormulaGroups = new ModelCollection<IFormulaGroup>(registry.SubscriptionsManager);
        }

        public string Name => "Formulas";
        public ModelCollection<IFormulaGroup> FormulaGroups { get; }
        IModelCollection<IFormulaGroup> IFormulaGroupOwner.FormulaGroups => FormulaGroups;
        public IFormulaGroup CreateFormulaGroup(string name) => CreateFormulaGroup(Guid.NewGuid(), name);
        public IFormulaGroup CreateFormulaGroup(Guid id, string name) => FormulaGroup.Create(Registry, id, this, null, name);
    }

    public class FormulaGroup : ModelObject, IFormulaGroup
    {
        private string _name;
        private string _description;

        private FormulaGroup(CommonModelRegistry registry, Guid id, FormulaCatalog catalog, FormulaGroup parent, string name) : base(registry, "FormulaGroup", id)
        {
            Catalog = catalog;
            ParentGroup = parent;
            _name = name;
            FormulaGroups = new ModelCollection<IFormulaGroup>(registry.SubscriptionsManager);
            Formulas = new ModelCollection<IFormula>(registry.SubscriptionsManager);
        }

        internal static FormulaGroup Create(CommonModelRegistry registry, Guid id, FormulaCatalog catalog, FormulaGroup parent, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new WrappersException("A formula group needs a name.");
            }
            var group = new FormulaGroup(registry, id, catalog, parent, name);
            var owner = group.Siblings;
            owner.Assign(owner.Append(group));
            return group;
        }

        public IFormulaCatalog Catalog { get; }
        public IFormulaGroup ParentGroup { get; private set; }
        public ModelCollection<IFormulaGroup> FormulaGroups { get; }
        IModelCollection<IFormulaGroup> IFormulaGroupOwner.FormulaGroups => FormulaGroups;
        public ModelCollection<IFormula> Formulas { get; }
        IModelCollection<IFormula> IFormulaGroup.Formulas => Formulas;
        public IBaseCatalog BaseCatalog => Catalog;
        public IBaseGroup BaseParentGroup => ParentGroup;
        public IEnumerable<IBaseGroup> AllParentNodes => BaseGroupParents.Of(this);

        // The collection that holds this group: the parent group's or the catalog's.
        private ModelCollection<IFormulaGroup> Siblings => ((FormulaGroup)ParentGroup)?.FormulaGroups ?? ((FormulaCatalog)Catalog).FormulaGroups;

        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }

        public IFormulaGroup CreateFormulaGroup(string name) => CreateFormulaGroup(Guid.NewGuid(), name);
        public IFormulaGroup CreateFormulaGroup(Guid id, string name) => Create(Registry, id, (FormulaCatalog)Catalog, this, name);

        // A group goes to the catalog (null) or under another live group of the catalog that is not itself or below it.
        public bool CanMoveTo(IBaseGroup destinationGroup) => destinationGroup == null ||
            destinationGroup is FormulaGroup group && group.IsAlive && group != this && !group.AllParentNodes.Contains(this);

        public void MoveTo(IBaseGroup destinationGroup)
        {
            if (!CanMoveTo(destinationGroup))
            {
                throw new WrappersException("The formula group cannot be moved there.");
            }
            Siblings.Assign(Siblings.Where(g => g != this));
            ParentGroup = (FormulaGroup)destinationGroup;
            Siblings.Assign(Siblings.Append(this));
            Changed(nameof(ParentGroup));
        }

        protected override void OnDeleted()
        {
            foreach (var formula in Formulas.ToList())
            {
                formula.Delete();
            }
            foreach (var group in FormulaGroups.ToList())
            {
                group.Delete();
            }
            Siblings.Assign(Siblings.Where(g => g != this));
        }
    }

    public class Formula : ModelObject, IFormula
    {
        private string _name;
        private string _code;
        private string _description;
        private string _body;
        private FormulaGroup _group;

        private Formula(CommonModelRegistry registry, Guid id, FormulaGroup group, string name) : base(registry, "Formula", id)
        {
            _group = group;
            _name = name;
            Parameters = new ModelCollection<IFormulaParameter>(registry.SubscriptionsManager);
            AllAppointers = new ModelCollection<IFormulaAppointer>(registry.SubscriptionsManager);
            InOwnerFormulas = new ModelCollection<IOwnerFormula>(registry.SubscriptionsManager);
        }

        // The group and name are checked before the formula is made, so that a refused one is not left in the store.
        internal static Formula Create(CommonModelRegistry registry, Guid id, FormulaGroup group, string name, CoreObjectStorageType storageType)
        {
            if (group == null || !group.IsAlive)
            {
                throw new WrappersException("A formula is made in a live formula group.");
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new WrappersException("A formula needs a name.");
            }
            var formula = new Formula(registry, id, group, name) { StorageType = storageType };
            group.Formulas.Assign(group.Formulas.Append(formula));
            return formula;
        }

        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Code { get => _code; set { _code = value; Changed(nameof(Code)); } }
        public string Description { get => _description; set { _description = value; Changed(nameof(Description)); } }
        public string Body { get => _body; set { _body = value; Changed(nameof(Body)); } }
        public IFormulaGroup OwnerGroup { get => _group; set { if (value != _group) MoveTo(value); } }
        public IBaseGroup OwnerBaseGroup { get => _group; set => OwnerGroup = value as IFormulaGroup; }
        public ModelCollection<IFormulaParameter> Parameters { get; }
        IModelCollection<IFormulaParameter> IFormula.Parameters => Parameters;
        public ModelCollection<IFormulaAppointer> AllAppointers { get; }
        IModelCollection<IFormulaAppointer> IFormula.AllAppointers => AllAppointers;
        public ModelCollection<IOwnerFormula> InOwnerFormulas { get; }
        IModelCollection<IOwnerFormula> IFormula.InOwnerFormulas => InOwnerFormulas;

        // The appointments that use this formula; AllAppointers are their appointers.
        internal List<AppointedFormula> Appointments { get; } = new List<AppointedFormula>();
        internal void AppointmentsChanged() => AllAppointers.Assign(Appointments.Select(a => a.FormulaAppointer).Distinct());

        internal FormulaParameter AddParameter(FormulaParameter parameter)
        {
            parameter.SetPosition(Parameters.Count);
            Parameters.Assign(Parameters.Append(parameter));
            return parameter;
        }

        // Puts the parameter at the position (clamped to the list; none takes it out) and numbers the list again.
        internal void MoveParameter(FormulaParameter parameter, int? position)
        {
            var ordered = Parameters.Where(p => p != parameter).ToList();
            if (position != null)
            {
                ordered.Insert(Math.Clamp(position.Value, 0, ordered.Count), parameter);
            }
            for (var i = 0; i < ordered.Count; i++)
            {
                ((FormulaParameter)ordered[i]).SetPosition(i);
            }
            Parameters.Assign(ordered);
        }

        // The value of the body for the property's owner, in the type of the property's definition.
        public IPropertyValueProxy Evaluate(IProperty property) => FormulaExpression.Evaluate(this, property);

        public IFormula CopyTo(IFormulaGroup formulaGroup, string nameOfCopy)
        {
            var copy = Create(Registry, Guid.NewGuid(), formulaGroup as FormulaGroup, nameOfCopy, StorageType);
            (copy.Body, copy.Description) = (Body, Description);
            foreach (var parameter in Parameters)
            {
                copy.AddParameter(new FormulaParameter(Registry, Guid.NewGuid(), copy, parameter.Name) { Body = parameter.Body });
            }
            return copy;
        }

        public bool CanMoveTo(IFormulaGroup destinationGroup) => destinationGroup is FormulaGroup group && group.IsAlive && group != _group;

        public void MoveTo(IFormulaGroup destinationGroup)
        {
            if (!CanMoveTo(destinationGroup))
            {
                throw new WrappersException("The formula cannot be moved there.");
            }
            _group.Formulas.Assign(_group.Formulas.Where(f => f != this));
            _group = (FormulaGroup)destinationGroup;
            _group.Formulas.Assign(_group.Formulas.Append(this));
            Changed(nameof(OwnerGroup));
        }

        // A deleted formula takes its parameters and appointments with it and is no longer set on any property.
        protected override void OnDeleted()
        {
            foreach (var parameter in Parameters.ToList())
            {
                parameter.Delete();
            }
            foreach (var appointment in Appointments.ToList())
            {
                appointment.Delete();
            }
            foreach (OwnerFormula ownerFormula in InOwnerFormulas.ToList())
            {
                ownerFormula.Info.Formula = null;
            }
            _group.Formulas.Assign(_group.Formulas.Where(f => f != this));
        }
    }

    public class FormulaParameter : ModelObject, IFormulaParameter
    {
        private string _name;
        private string _body;
        private int _position;

        public FormulaParameter(CommonModelRegistry registry, Guid id, Formula formula, string name) : base(registry, "FormulaParameter", id)
        {
            Formula = formula;
            _name = name;
        }

        public IFormula Formula { get; }
        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Body { get => _body; set { _body = value; Changed(nameof(Body)); } }
        public int Position { get => _position; set => ((Formula)Formula).MoveParameter(this, value); }

        internal void SetPosition(int position)
        {
            if (_position != position)
            {
                _position = position;
                Changed(nameof(Position));
            }
        }

        protected override void OnDeleted() => ((Formula)Formula).MoveParameter(this, null);
    }

    // A formula appointed by an appointer (a catalog, a group, ...) to a target qualifier (a contract's property source):
    // the owners under the appointer evaluate that property with the formula.
    public class AppointedFormula : ModelObject, IAppointedFormula
    {
        private readonly FormulaAppointing _appointing;

        public AppointedFormula(FormulaAppointing appointing, IFormulaTargetQualifier formulaTargetQualifier, Formula formula)
            : base(appointing.Appointer.Registry, "AppointedFormula")
        {
            _appointing = appointing;
            FormulaTargetQualifier = formulaTargetQualifier;
            SetFormula(formula);
        }

        public IFormula Formula { get; private set; }
        public IFormulaAppointer FormulaAppointer => (IFormulaAppointer)_appointing.Appointer;
        public IFormulaTargetQualifier FormulaTargetQualifier { get; }

        public void SetFormula(IFormula formula)
        {
            if (formula is not Formula newFormula || !newFormula.IsAlive)
            {
                throw new WrappersException("A live formula is needed.");
            }
            if (Formula is Formula old)
            {
                old.Appointments.Remove(this);
                old.AppointmentsChanged();
            }
            Formula = newFormula;
            newFormula.Appointments.Add(this);
            newFormula.AppointmentsChanged();
            Changed(nameof(Formula));
        }

        protected override void OnDeleted()
        {
            var formula = (Formula)Formula;
            formula.Appointments.Remove(this);
            formula.AppointmentsChanged();
            _appointing.Removed(this);
        }
    }

    // What an appointer of formulas keeps: it holds one of these and hands its IFormulaAppointer members to it.
    // All appointed formulas are its own, then those of the super-appointer for the qualifiers it does not appoint
    // itself; a change reaches the sub-appointers. The appointer calls RemoveAll when it is deleted.
    public class FormulaAppointing
    {
        private static readonly ConditionalWeakTable<IFormulaAppointer, FormulaAppointing> Appointings = new ConditionalWeakTable<IFormulaAppointer, FormulaAppointing>();
        private readonly Func<IFormulaAppointer> _superAppointer;
        private readonly Func<IEnumerable<IFormulaAppointer>> _subAppointers;
        private readonly Func<IEnumerable<IPropertyOwner>> _owners;
        private readonly ModelCollection<IAppointedFormula> _appointedFormulas;
        private readonly ModelCollection<IAppointedFormula> _allAppointedFormulas;

        public FormulaAppointing(ModelObject appointer, Func<IFormulaAppointer> superAppointer, Func<IEnumerable<IFormulaAppointer>> subAppointers,
            Func<IEnumerable<IPropertyOwner>> owners)
        {
            Appointer = appointer;
            _superAppointer = superAppointer;
            _subAppointers = subAppointers;
            _owners = owners;
            _appointedFormulas = new ModelCollection<IAppointedFormula>(appointer.SubscriptionsManager);
            _allAppointedFormulas = new ModelCollection<IAppointedFormula>(appointer.SubscriptionsManager);
            Appointings.AddOrUpdate((IFormulaAppointer)appointer, this);
            RefreshOwn();
        }

        public ModelObject Appointer { get; }
        public IModelCollection<IAppointedFormula> AppointedFormulas => _appointedFormulas;
        public IModelCollection<IAppointedFormula> AllAppointedFormulas => _allAppointedFormulas;
        public IEnumerable<IFormulaAppointer> SubFormulaAppointers => _subAppointers().ToList();
        public IEnumerable<IPropertyOwner> GetFormulaAppointedOwners() => _owners().ToList();

        // One formula per qualifier here: a qualifier that has one already takes no other.
        public bool CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula) =>
            Appointer.IsAlive && formulaTargetQualifier?.Contract != null && formula is Formula live && live.IsAlive
            && _appointedFormulas.All(a => a.FormulaTargetQualifier != formulaTargetQualifier);

        public IAppointedFormula AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula)
        {
            if (!CanAddAppointedFormula(formulaTargetQualifier, formula))
            {
                return null;
            }
            var appointedFormula = new AppointedFormula(this, formulaTargetQualifier, (Formula)formula);
            _appointedFormulas.Assign(_appointedFormulas.Append(appointedFormula));
            Refresh();
            return appointedFormula;
        }

        internal void Removed(AppointedFormula appointedFormula)
        {
            _appointedFormulas.Assign(_appointedFormulas.Where(a => a != appointedFormula));
            Refresh();
        }

        public void RemoveAll()
        {
            foreach (var appointedFormula in _appointedFormulas.ToList())
            {
                appointedFormula.Delete();
            }
        }

        private void RefreshOwn()
        {
            var inherited = _superAppointer()?.AllAppointedFormulas ?? Enumerable.Empty<IAppointedFormula>();
            _allAppointedFormulas.Assign(_appointedFormulas.Concat(inherited.Where(a => _appointedFormulas.All(own => own.FormulaTargetQualifier != a.FormulaTargetQualifier))));
        }

        public void Refresh()
        {
            RefreshOwn();
            foreach (var sub in _subAppointers())
            {
                if (Appointings.TryGetValue(sub, out var subAppointing))
                {
                    subAppointing.Refresh();
                }
            }
        }

        // The appointed formula that applies to the owner's property: the one of the group that holds the element, document or viewpoint,
        // or of the table value that holds the row.
        public static IAppointedFormula Find(IPropertyOwner owner, IFormulaTargetQualifier qualifier)
        {
            var group = owner switch { IElement element => element.OwnerGroup, IDocument document => document.OwnerGroup, IViewpoint viewpoint => viewpoint.OwnerGroup, BaseProperties.TableProperties.ITablePropertyRow row => row.OwningValue, _ => (object)null };
            return qualifier == null || group is not IFormulaAppointer appointer
                ? null
                : appointer.AllAppointedFormulas.FirstOrDefault(a => a.FormulaTargetQualifier == qualifier);
        }
    }

    // A formula set on a property of an owner itself.
    public class OwnerFormula : IOwnerFormula
    {
        private static readonly ConditionalWeakTable<IPropertyOwner, ModelCollection<IOwnerFormula>> OfOwners = new ConditionalWeakTable<IPropertyOwner, ModelCollection<IOwnerFormula>>();

        public OwnerFormula(EvaluationPropertyInfo info)
        {
            Info = info;
        }

        public EvaluationPropertyInfo Info { get; }
        public IPropertyOwner FormulaOwner => Info.PropertyOwner;

        // The owner formulas of an owner (its OwnerFormulaData).
        public static ModelCollection<IOwnerFormula> Of(IPropertyOwner owner) =>
            OfOwners.GetValue(owner, o => new ModelCollection<IOwnerFormula>(o.SubscriptionsManager));
    }

    // How a property of an owner is evaluated: with the formula set on it, else with the formula appointed to its
    // property source by the appointer above the owner.
    public class EvaluationPropertyInfo : ModelObject, IEvaluationPropertyInfo, IMadeOnRead
    {
        private readonly IProperty _property;
        private OwnerFormula _ownerFormula;
        private IFormula _formula;
        private bool _usePropertyValue;

        public EvaluationPropertyInfo(CommonModelRegistry registry, IProperty property) : base(registry, "EvaluationPropertyInfo")
        {
            _property = property;
        }

        public IPropertyOwner PropertyOwner => _property.Owner;
        public IContractPropertySource ContractPropertySource => _property.ContractPropertySource;
        public IAppointedFormula AppointedFormula => FormulaAppointing.Find(PropertyOwner, ContractPropertySource);
        public IFormula EffectiveFormula => Formula ?? AppointedFormula?.Formula;

        public IFormula Formula
        {
            get => _formula;
            set
            {
                if (_formula is Formula old)
                {
                    old.InOwnerFormulas.Assign(old.InOwnerFormulas.Where(f => f != _ownerFormula));
                    var ofOwner = OwnerFormula.Of(PropertyOwner);
                    ofOwner.Assign(ofOwner.Where(f => f != _ownerFormula));
                    _ownerFormula = null;
                }
                _formula = value;
                if (value is Formula formula)
                {
                    _ownerFormula = new OwnerFormula(this);
                    formula.InOwnerFormulas.Assign(formula.InOwnerFormulas.Append(_ownerFormula));
                    var ofOwner = OwnerFormula.Of(PropertyOwner);
                    ofOwner.Assign(ofOwner.Append(_ownerFormula));
                }
                Changed(nameof(Formula));
            }
        }

        public bool UsePropertyValue { get => _usePropertyValue; set { _usePropertyValue = value; Changed(nameof(UsePropertyValue)); } }

        // Gives the property the value of its formula; a property without a formula keeps its value.
        public void Evaluate(ICheckProtectionCallback checkProtectionCallback)
        {
            var formula = EffectiveFormula;
            if (formula != null)
            {
                _property.Assign(formula.Evaluate(_property));
            }
        }

        // The properties that have a formula (this one, if given).
        public static IEnumerable<IProperty> FormulaProperties(IEnumerable<IProperty> properties, IFormula formula) =>
            properties.Where(p => p.EvaluationPropertyInfo is EvaluationPropertyInfo info && info.EffectiveFormula is IFormula f && (formula == null || f == formula)).ToList();
    }

    // What a linked property is linked through: the link definition end of its property source, and the item that its
    // owner is linked to through that end (set, it takes the place of the items linked before).
    public class LinkedPropertyInfo : ModelObject, ILinkedPropertyInfo, IMadeOnRead
    {
        private readonly IProperty _property;

        public LinkedPropertyInfo(CommonModelRegistry registry, IProperty property) : base(registry, "LinkedPropertyInfo")
        {
            _property = property;
        }

        public ILinkDefinitionEnd LinkDefinitionEnd => _property.ContractPropertySource?.PropertySource.LinkDefinitionEnd;

        public ILinkable LinkableItem
        {
            get => _property.Owner is ILinkable owner ? Linkables.GetLink(owner, LinkDefinitionEnd)?.LinkedItems.FirstOrDefault() : null;
            set
            {
                var owner = (ILinkable)_property.Owner;
                var end = LinkDefinitionEnd;
                end.UnLinkObjects(owner, Linkables.GetLink(owner, end)?.LinkedItems.Where(item => item != value).ToList() ?? new List<ILinkable>());
                if (value != null && Linkables.GetLink(owner, end)?.LinkedItems.Contains(value) != true)
                {
                    end.LinkObjects(owner, value, new Scopes.ScopeTemporaryCacheInformation(), true);
                }
                Changed(nameof(LinkableItem));
            }
        }
    }

    // The expressions of formula and parameter bodies: numbers, "strings", names and [names with spaces], + - * /,
    // unary minus and parentheses. A name is a parameter of the formula (its body evaluated in turn), else a property
    // of the owner by its display name or its definition's code (names ignore case). '+' joins text when either side is text.
    internal static class FormulaExpression
    {
        public static bool IsName(string name) =>
            !string.IsNullOrEmpty(name) && !char.IsDigit(name[0]) && name.All(c => char.IsLetterOrDigit(c) || c == '_');

        public static PropertyValueProxy Evaluate(Formula formula, IProperty target)
        {
            var result = new Evaluation(formula, target).Run(formula.Body);
            var common = formula.Registry;
            switch (target.Definition?.Type)
            {
                case PropertyDefinitionType.Double:
                    return new DoublePropertyValueProxy(Number(result, target.DisplayName), 0, 0, 0, 0, Welletec.Polynom.Common.Values.Double.DoubleValueKind.Simple, null, common);
                case PropertyDefinitionType.Integer:
                    return new IntegerPropertyValueProxy(checked((int)Math.Round(Number(result, target.DisplayName))), common);
                case PropertyDefinitionType.String:
                    return new StringPropertyValueProxy(Text(result), common);
                default:
                    throw new WrappersException($"A formula gives no value of type {target.Definition?.Type} ('{target.DisplayName}').");
            }
        }

        private static double Number(object value, string what) => value switch
        {
            double number => number,
            string text when double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) => number,
            _ => throw new WrappersException($"'{value}' is not a number ({what}).")
        };

        private static string Text(object value) => value is double number ? number.ToString(CultureInfo.InvariantCulture) : (string)value;

        private class Evaluation
        {
            private readonly Formula _formula;
            private readonly IProperty _target;
            private readonly HashSet<string> _evaluating = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            private string _text;
            private int _at;

            public Evaluation(Formula formula, IProperty target)
            {
                _formula = formula;
                _target = target;
            }

            public object Run(string body)
            {
                var (text, at) = (_text, _at);
                (_text, _at) = (body ?? string.Empty, 0);
                try
                {
                    var value = Sum();
                    Skip();
                    if (_at < _text.Length)
                    {
                        throw Error($"unexpected '{_text[_at]}'");
                    }
                    return value;
                }
                finally
                {
                    (_text, _at) = (text, at);
                }
            }

            private object Sum()
            {
                var value = Product();
                while (Take('+') || Take('-'))
                {
                    var op = _text[_at - 1];
                    var right = Product();
                    value = op == '+' && (value is string || right is string) ? Text(value) + Text(right) : Arithmetic(op, value, right);
                }
                return value;
            }

            private object Product()
            {
                var value = Unary();
                while (Take('*') || Take('/'))
                {
                    var op = _text[_at - 1];
                    value = Arithmetic(op, value, Unary());
                }
                return value;
            }

            private object Unary() => Take('-') ? -Number(Unary(), "-") : Primary();

            private object Primary()
            {
                Skip();
                if (_at >= _text.Length)
                {
                    throw Error("a value is missing at the end");
                }
                var c = _text[_at];
                if (Take('('))
                {
                    var value = Sum();
                    return Take(')') ? value : throw Error("')' is missing");
                }
                if (c == '"')
                {
                    var end = _text.IndexOf('"', _at + 1);
                    if (end < 0)
                    {
                        throw Error("a text is not closed");
                    }
                    var text = _text.Substring(_at + 1, end - _at - 1);
                    _at = end + 1;
                    return text;
                }
                if (c == '[')
                {
                    var end = _text.IndexOf(']', _at + 1);
                    if (end < 0)
                    {
                        throw Error("']' is missing");
                    }
                    var name = _text.Substring(_at + 1, end - _at - 1);
                    _at = end + 1;
                    return Name(name);
                }
                var start = _at;
                if (char.IsDigit(c) || c == '.')
                {
                    while (_at < _text.Length && (char.IsDigit(_text[_at]) || _text[_at] == '.'))
                    {
                        _at++;
                    }
                    return double.TryParse(_text.AsSpan(start, _at - start), NumberStyles.Float, CultureInfo.InvariantCulture, out var number)
                        ? number : throw Error($"'{_text.Substring(start, _at - start)}' is not a number");
                }
                while (_at < _text.Length && (char.IsLetterOrDigit(_text[_at]) || _text[_at] == '_'))
                {
                    _at++;
                }
                return _at > start ? Name(_text.Substring(start, _at - start)) : throw Error($"unexpected '{c}'");
            }

            private object Name(string name)
            {
                // Within a parameter's body its own name (and that of a parameter it is evaluated for) is the property's.
                var parameter = _formula.Parameters.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                if (parameter != null && _evaluating.Add(name))
                {
                    try
                    {
                        return Run(parameter.Body);
                    }
                    finally
                    {
                        _evaluating.Remove(name);
                    }
                }
                return PropertyValue(name);
            }

            // The value of the owner's property of that name: among the target's contract first, then the owner's other contracts.
            private object PropertyValue(string name)
            {
                var owner = _target.Owner ?? throw new WrappersException($"'{name}' is unknown: the property has no owner.");
                var source = new[] { _target.Contract }.Concat(owner.RealizedContracts).Where(c => c != null)
                    .SelectMany(c => c.ContractPropertySources)
                    .FirstOrDefault(s => string.Equals(s.DisplayName, name, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(s.GetPropDef()?.Code, name, StringComparison.OrdinalIgnoreCase))
                    ?? throw new WrappersException($"'{name}' is neither a parameter of the formula '{_formula.Name}' nor a property of the owner.");
                if (source == _target.Qualifier && _target.EvaluationPropertyInfo?.UsePropertyValue != true)
                {
                    throw new WrappersException($"The formula of '{name}' uses its own value, which it may do only when the property value is used.");
                }
                var proxy = owner.GetProperty(source, true)?.Value?.ToProxy() ?? throw new WrappersException($"The property '{name}' has no value.");
                return proxy switch
                {
                    IntegerPropertyValueProxy integer => (double)integer.Value,
                    DoublePropertyValueProxy number => number.Value,
                    _ => proxy.ToString()
                };
            }

            private static object Arithmetic(char op, object left, object right)
            {
                var (a, b) = (Number(left, op.ToString()), Number(right, op.ToString()));
                return op switch
                {
                    '+' => a + b,
                    '-' => a - b,
                    '*' => a * b,
                    _ => b == 0 ? throw new WrappersException("A formula divides by zero.") : a / b
                };
            }

            private bool Take(char c)
            {
                Skip();
                if (_at < _text.Length && _text[_at] == c)
                {
                    _at++;
                    return true;
                }
                return false;
            }

            private void Skip()
            {
                while (_at < _text.Length && char.IsWhiteSpace(_text[_at]))
                {
                    _at++;
                }
            }

            private WrappersException Error(string what) => new WrappersException($"The body of the formula '{_formula.Name}' is incorrect at {_at}: {what}.");
        }
    }
}
