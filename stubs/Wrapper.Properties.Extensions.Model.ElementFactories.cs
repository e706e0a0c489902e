// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using System.Runtime.CompilerServices;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Applicability;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.ElementFactories
{
    public interface IElementFactory : IModelObject, IIdentificable, IStoreable, IAbleToDie, ICodeableApiObject, IAbsoluteCodeableApiObject, IDeleteable
    {
        IGroup Group { get; }
        IModelCollection<IElementFactoryTable> ElementFactoryTables { get; }
        IModelCollection<IViewpointTableDefinition> TemplateViewpointTableDefinitions { get; }
        IModelCollection<IContractPropertySource> LocationContractPropertySources { get; }
        void AddLocationContractPropertySource(IContractPropertySource contractPropertySource);
        void RemoveLocationContractPropertySource(IContractPropertySource contractPropertySource);
        IElementFactoryTable CreateElementFactoryTable();
        IViewpointTableDefinition CreateTemplateViewpointTableDefinition();
    }

    public interface IElementFactoryTable : IModelObject, IIdentificable, IStoreable, IAbleToDie, IConceptAppointer, IStructureItemWithTableSettings,
        IPropertyOwnerScope, IAbsoluteCodeableApiObject, IAbleToHaveId, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveName
    {
        IElementFactory ElementFactory { get; }
        string Prefix { get; set; }
        IModelCollection<IElementFactoryTableRow> ElementFactoryTableRows { get; }
        IModelCollection<IContract> CoreContracts { get; }
        IModelCollection<IContractPropertySource> CoreContractPropertySources { get; }
        IModelCollection<IUser> UsersWithOwnTableSettings { get; }
        void AddCoreContractPropertySource(IContractPropertySource contractPropertySource);
        void RemoveCoreContractPropertySource(IContractPropertySource contractPropertySource);
        IElementFactoryTableRow CreateElementFactoryTableRow();
    }

    public interface IElementFactoryTableRow : IModelObject, IIdentificable, IStoreable, IAbleToDie, IPropertyOwner, IPropertyValueOwner,
        IAbsoluteCodeableApiObject, IAbleToHaveId, IDeleteable
    {
        Guid Guid { get; set; }
        IElementFactoryTable ElementFactoryTable { get; }
        IModelCollection<IProperty> CoreProperties { get; }
        IModelCollection<IViewpointFactoryTable> ViewpointFactoryTables { get; }
        IViewpointFactoryTable CreateViewpointFactoryTable();
    }

    public interface IViewpointFactoryTable : IModelObject, IIdentificable, IStoreable, IAbleToDie, IConceptAppointer, IAbleToHaveId, IDeleteable
    {
        string GroupName { get; set; }
        IElementFactoryTableRow ElementFactoryTableRow { get; }
        IModelCollection<IViewpointFactoryTableRow> ViewpointFactoryTableRows { get; }
        IViewpointFactoryTableRow CreateViewpointFactoryTableRow();
    }

    public interface IViewpointFactoryTableRow : IModelObject, IIdentificable, IStoreable, IAbleToDie, IPropertyOwner, IPropertyValueOwner, IAbleToHaveId, IDeleteable
    {
        IViewpointFactoryTable ViewpointFactoryTable { get; }
    }

    public interface IViewpointTableDefinition : IModelObject, IIdentificable, IStoreable, IAbleToDie, IConceptAppointer, IAbleToHaveId, IDeleteable
    {
        IElementFactory ElementFactory { get; }
    }

    // The element factory of a group: its tables of elements to make, and the template viewpoint tables.
    public class ElementFactory : ModelObject, IElementFactory
    {
        private readonly Group _group;
        private readonly ModelCollection<IElementFactoryTable> _tables;
        private readonly ModelCollection<IViewpointTableDefinition> _templates;
        private readonly ModelCollection<IContractPropertySource> _locationSources;
        private string _code;

        public ElementFactory(CommonModelRegistry registry, Group group) : base(registry, "ElementFactory")
        {
            _group = group;
            _tables = new ModelCollection<IElementFactoryTable>(registry.SubscriptionsManager);
            _templates = new ModelCollection<IViewpointTableDefinition>(registry.SubscriptionsManager);
            _locationSources = new ModelCollection<IContractPropertySource>(registry.SubscriptionsManager);
        }

        public IGroup Group => _group;
        public IModelCollection<IElementFactoryTable> ElementFactoryTables => _tables;
        public IModelCollection<IViewpointTableDefinition> TemplateViewpointTableDefinitions => _templates;
        public IModelCollection<IContractPropertySource> LocationContractPropertySources => _locationSources;
        public string Code { get => _code; set { _code = value; Changed(nameof(Code)); Changed(nameof(AbsoluteCode)); } }
        public string AbsoluteCode => _code;

        public void AddLocationContractPropertySource(IContractPropertySource contractPropertySource)
        {
            if (contractPropertySource == null)
            {
                throw new ArgumentNullException(nameof(contractPropertySource));
            }
            if (!_locationSources.Contains(contractPropertySource))
            {
                _locationSources.Assign(_locationSources.Append(contractPropertySource));
            }
        }

        public void RemoveLocationContractPropertySource(IContractPropertySource contractPropertySource) =>
            _locationSources.Assign(_locationSources.Where(s => s != contractPropertySource));

        // A new table is named after its place among the factory's tables.
        public IElementFactoryTable CreateElementFactoryTable()
        {
            var table = new ElementFactoryTable(Registry, this, $"Table {_tables.Count + 1}");
            _tables.Assign(_tables.Append(table));
            return table;
        }

        public IViewpointTableDefinition CreateTemplateViewpointTableDefinition()
        {
            var definition = new ViewpointTableDefinition(Registry, this);
            _templates.Assign(_templates.Append(definition));
            return definition;
        }

        internal void RemoveTable(IElementFactoryTable table) => _tables.Assign(_tables.Where(t => t != table));
        internal void RemoveTemplate(IViewpointTableDefinition definition) => _templates.Assign(_templates.Where(d => d != definition));

        protected override void OnDeleted()
        {
            foreach (var table in _tables.ToList())
            {
                table.Delete();
            }
            foreach (var definition in _templates.ToList())
            {
                definition.Delete();
            }
            _group.ForgetElementFactory(this);
        }
    }

    // A table of an element factory: its rows, and the contract property sources every row is made of.
    public class ElementFactoryTable : ConceptlessAppointer, IElementFactoryTable
    {
        private readonly ElementFactory _factory;
        private readonly ModelCollection<IElementFactoryTableRow> _rows;
        private readonly ModelCollection<IContractPropertySource> _coreSources;
        private readonly ModelCollection<IContract> _coreContracts;
        private string _name;
        private string _prefix;

        public ElementFactoryTable(CommonModelRegistry registry, ElementFactory factory, string name) : base(registry, "ElementFactoryTable")
        {
            _factory = factory;
            _name = name;
            _rows = new ModelCollection<IElementFactoryTableRow>(registry.SubscriptionsManager);
            _coreSources = new ModelCollection<IContractPropertySource>(registry.SubscriptionsManager);
            _coreContracts = new ModelCollection<IContract>(registry.SubscriptionsManager);
        }

        public IElementFactory ElementFactory => _factory;
        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Prefix { get => _prefix; set { _prefix = value; Changed(nameof(Prefix)); } }
        public string AbsoluteCode => _factory.AbsoluteCode + "." + _name;
        public IModelCollection<IElementFactoryTableRow> ElementFactoryTableRows => _rows;
        public IModelCollection<IContractPropertySource> CoreContractPropertySources => _coreSources;

        // The contracts of the core contract property sources, each once.
        public IModelCollection<IContract> CoreContracts => _coreContracts;

        public void AddCoreContractPropertySource(IContractPropertySource contractPropertySource)
        {
            if (contractPropertySource == null)
            {
                throw new ArgumentNullException(nameof(contractPropertySource));
            }
            if (!_coreSources.Contains(contractPropertySource))
            {
                _coreSources.Assign(_coreSources.Append(contractPropertySource));
                _coreContracts.Assign(_coreSources.Select(s => s.Contract).Distinct());
            }
        }

        public void RemoveCoreContractPropertySource(IContractPropertySource contractPropertySource)
        {
            _coreSources.Assign(_coreSources.Where(s => s != contractPropertySource));
            _coreContracts.Assign(_coreSources.Select(s => s.Contract).Distinct());
        }

        public IElementFactoryTableRow CreateElementFactoryTableRow()
        {
            var row = new ElementFactoryTableRow(Registry, this);
            _rows.Assign(_rows.Append(row));
            return row;
        }

        public bool Contains(IPropertyOwner propertyOwner) => propertyOwner is IElementFactoryTableRow row && _rows.Contains(row);

        internal void RemoveRow(IElementFactoryTableRow row) => _rows.Assign(_rows.Where(r => r != row));

        protected override void OnDeleted()
        {
            foreach (var row in _rows.ToList())
            {
                row.Delete();
            }
            _factory.RemoveTable(this);
        }

        // The table's settings stand alone: there is no item above it to inherit them from.
        IModelCollection<IUser> IElementFactoryTable.UsersWithOwnTableSettings => UsersTableSettings.Of(this).Users;
        IHierarchicalTableSettings IStructureItemWithTableSettings.TableSettings => HierarchicalTableSettings.Of(this);
        bool IStructureItemWithTableSettings.TableSettingsAreOverriddenForCurrentUser { get => UsersTableSettings.Of(this).IsOverriddenForCurrentUser; set => UsersTableSettings.Of(this).IsOverriddenForCurrentUser = value; }
        IUserTableSettings IStructureItemWithTableSettings.TableSettingsForCurrentUser => UsersTableSettings.Of(this).ForCurrentUser;
        IModelCollection<IUser> IStructureItemWithTableSettings.UsersWithOwnTableSettings => UsersTableSettings.Of(this).Users;
        IUserTableSettings IStructureItemWithTableSettings.GetRoleUser(IUser user) => UsersTableSettings.Of(this).Get(user);
        IUserTableSettings IStructureItemWithTableSettings.EnsureRoleUser(IUser user) => UsersTableSettings.Of(this).Ensure(user);
        IPropertyOwnerScope IPropertyOwnerScope.Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);
        IEnumerable<IPropertyOwnerScopeItem> IPropertyOwnerScope.GetPropertyOwnerScopeItems<T>(bool simplify) => ScopeOperations.StoreItems<T>(Registry, this);
        IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> IPropertyOwnerScope.GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation) => ScopeOperations.Batches<T>(this, cacheInformation);
    }

    // A row of an element factory table: one element to make, with its own viewpoint factory tables; it holds its own
    // contracts and values as an element does.
    public class ElementFactoryTableRow : ModelObject, IElementFactoryTableRow, IPropertyOwnerWithValues
    {
        private readonly ElementFactoryTable _table;
        private readonly ModelCollection<IViewpointFactoryTable> _viewpointTables;
        private readonly ComputedModelCollection<IProperty> _coreProperties;
        private Guid _guid = Guid.NewGuid();

        public ElementFactoryTableRow(CommonModelRegistry registry, ElementFactoryTable table) : base(registry, "ElementFactoryTableRow")
        {
            _table = table;
            _viewpointTables = new ModelCollection<IViewpointFactoryTable>(registry.SubscriptionsManager);
            // The row's properties of its table's core contract property sources whose contracts it realizes.
            _coreProperties = new ComputedModelCollection<IProperty>(registry.SubscriptionsManager, () => _table.CoreContractPropertySources
                .Where(s => PropertyValues.RealizesAny(s.Contract)).Select(s => (IProperty)PropertyValues.GetProperty(s)));
            PropertyValues = new OwnerPropertyValues(registry, this, null);
        }

        public OwnerPropertyValues PropertyValues { get; }

        public Guid Guid { get => _guid; set { _guid = value; Changed(nameof(Guid)); } }
        public IElementFactoryTable ElementFactoryTable => _table;
        public string AbsoluteCode => _table.AbsoluteCode + "." + (_table.ElementFactoryTableRows.ToList().IndexOf(this) + 1);
        public IModelCollection<IViewpointFactoryTable> ViewpointFactoryTables => _viewpointTables;
        public IModelCollection<IProperty> CoreProperties => _coreProperties;
        public byte GetProtection() => 0;

        public IViewpointFactoryTable CreateViewpointFactoryTable()
        {
            var table = new ViewpointFactoryTable(Registry, this);
            _viewpointTables.Assign(_viewpointTables.Append(table));
            return table;
        }

        internal void RemoveViewpointTable(IViewpointFactoryTable table) => _viewpointTables.Assign(_viewpointTables.Where(t => t != table));

        protected override void OnDeleted()
        {
            foreach (var table in _viewpointTables.ToList())
            {
                table.Delete();
            }
            _table.RemoveRow(this);
            PropertyValues.Clear();
        }

        IModelCollection<IOwnerScope> IPropertyOwner.Scopes => OwnerScopes.Of(this);
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData => OwnerFormula.Of(this);
        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(CoreObjectIdentifier.Create(this));
    }

    // The viewpoints to make for one element factory table row, kept under one group name.
    public class ViewpointFactoryTable : ConceptlessAppointer, IViewpointFactoryTable
    {
        private readonly ElementFactoryTableRow _row;
        private readonly ModelCollection<IViewpointFactoryTableRow> _rows;
        private string _groupName;

        public ViewpointFactoryTable(CommonModelRegistry registry, ElementFactoryTableRow row) : base(registry, "ViewpointFactoryTable")
        {
            _row = row;
            _rows = new ModelCollection<IViewpointFactoryTableRow>(registry.SubscriptionsManager);
        }

        public string GroupName { get => _groupName; set { _groupName = value; Changed(nameof(GroupName)); } }
        public IElementFactoryTableRow ElementFactoryTableRow => _row;
        public IModelCollection<IViewpointFactoryTableRow> ViewpointFactoryTableRows => _rows;

        public IViewpointFactoryTableRow CreateViewpointFactoryTableRow()
        {
            var row = new ViewpointFactoryTableRow(Registry, this);
            _rows.Assign(_rows.Append(row));
            return row;
        }

        internal void RemoveRow(IViewpointFactoryTableRow row) => _rows.Assign(_rows.Where(r => r != row));

        protected override void OnDeleted()
        {
            foreach (var row in _rows.ToList())
            {
                row.Delete();
            }
            _row.RemoveViewpointTable(this);
        }
    }

    // A row of a viewpoint factory table: it holds its own contracts and values.
    public class ViewpointFactoryTableRow : ModelObject, IViewpointFactoryTableRow, IPropertyOwnerWithValues
    {
        private readonly ViewpointFactoryTable _table;

        public ViewpointFactoryTableRow(CommonModelRegistry registry, ViewpointFactoryTable table) : base(registry, "ViewpointFactoryTableRow")
        {
            _table = table;
            PropertyValues = new OwnerPropertyValues(registry, this, null);
        }

        public OwnerPropertyValues PropertyValues { get; }
        public IViewpointFactoryTable ViewpointFactoryTable => _table;
        public byte GetProtection() => 0;

        protected override void OnDeleted()
        {
            _table.RemoveRow(this);
            PropertyValues.Clear();
        }

        IModelCollection<IOwnerScope> IPropertyOwner.Scopes => OwnerScopes.Of(this);
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData => OwnerFormula.Of(this);
        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(CoreObjectIdentifier.Create(this));
    }

    public class ViewpointTableDefinition : ConceptlessAppointer, IViewpointTableDefinition
    {
        private readonly ElementFactory _factory;

        public ViewpointTableDefinition(CommonModelRegistry registry, ElementFactory factory) : base(registry, "ViewpointTableDefinition")
        {
            _factory = factory;
        }

        public IElementFactory ElementFactory => _factory;

        protected override void OnDeleted() => _factory.RemoveTemplate(this);
    }
}
