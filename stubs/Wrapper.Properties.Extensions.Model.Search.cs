// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search
{
    public interface ISearchConditionTargetQualifier { }

    public enum ConditionOperation { Equal }
    public enum StringComparisonMode { CaseSensitive, IgnoreCase }

    public interface ICustomCondition : IModelObject, IIdentificable, IStoreable, IAbleToDie, IPropertyOwnerScope, IAbleToHaveId, IDeleteable
    {
        bool Enabled { get; set; }
    }

    public interface ISimpleCondition : ICustomCondition, IPropertyValueOwner, ISinglePropertyValueOwner
    {
        IContract Contract { get; }
        IPropertyDefinition Definition { get; }
        ILinkDefinitionEnd LinkDefinitionEnd { get; }
        ISearchConditionTargetQualifier SearchConditionTargetQualifier { get; }
        IComplexCondition ComplexCondition { get; }
        int Operation { get; set; }
        int Options { get; set; }
        IPropertyValue Value { get; }
        IPublisher AssignedPropValueProperty { get; }
        IPropertyDefinition GetPropertyDefinition();
    }

    public interface IComplexCondition : ICustomCondition
    {
        IModelCollection<ICustomCondition> Conditions { get; }
        bool IntersectionType { get; set; }
        ILinkDefinitionEnd LinkDefinitionEnd { get; }
        void AddCondition(ICustomCondition condition);
        bool RemoveCondition(ICustomCondition condition);
    }

    public interface ICompatibilityCondition : ICustomCondition
    {
        ILinkDefinitionEnd LinkDefinitionEnd { get; }
        IModelCollection<IComparingCondition> ComparingConditions { get; }
    }

    public interface ICompatibilityConditionForElement : ICompatibilityCondition
    {
        IElement Element { get; set; }
    }

    public interface ICompatibilityConditionForPropValue : ICompatibilityCondition
    {
        new IModelCollection<IComparingConditionForPropValue> ComparingConditions { get; }
    }

    public interface IComparingCondition : IModelObject, IIdentificable, IStoreable, IAbleToDie, IAbleToHaveName
    {
        IComparingConditionDefinition ComparingConditionDefinition { get; }
        IComparingConditionDefinitionEnd ComparingConditionDefinitionEnd { get; }
        bool IsEnabled { get; set; }
        bool IsMandatory { get; }
    }

    public interface IComparingConditionForElement : IComparingCondition { }

    public interface IComparingConditionForPropValue : IComparingCondition, IPropertyValueOwner, ISinglePropertyValueOwner
    {
        IPropertyValue PropertyValue { get; }
    }

    public interface IComparingConditionDefinition : IModelObject, IIdentificable, IStoreable, IAbleToDie, ICodeableApiObject, IDeleteable,
        IAbleToHaveChangeableName, IAbleToHaveName
    {
        ILinkDefinition LinkDefinition { get; }
        IComparingConditionDefinitionEnd Source { get; }
        IComparingConditionDefinitionEnd Destination { get; }
        bool IsMandatory { get; set; }
        PropertyDefinitionMixedComparisonType CurrentType { get; }
        int Operation { get; set; }
        int Options { get; set; }
        ComparingConditionDefinitionMetadata Metadata { get; }
    }

    public interface IComparingConditionDefinitionEnd : IModelObject, IIdentificable, IStoreable, IAbleToDie
    {
        IComparingConditionDefinition ComparingConditionDefinition { get; }
        ILinkDefinitionEnd LinkDefinitionEnd { get; }
        IModelCollection<IPropertyQualifier> PropertyQualifiers { get; }
        bool CanAddPropertyQualifier(IPropertyQualifier propertyQualifier);
        bool AddPropertyQualifier(IPropertyQualifier propertyQualifier);
        bool RemovePropertyQualifier(IPropertyQualifier propertyQualifier);
    }

    public interface IComparingConditionDefinitionMetadata { }

    // What a comparing condition definition can compare with: its operations and, for each, its options.
    public class ComparingConditionDefinitionMetadata
    {
        public ComparingConditionDefinitionMetadata(IEnumerable<ComparisonOperationMetadata> comparisonOperations)
        {
            ComparisonOperations = comparisonOperations?.ToList() ?? new List<ComparisonOperationMetadata>();
        }

        public IReadOnlyList<ComparisonOperationMetadata> ComparisonOperations { get; }
    }

    public class ComparisonOperationMetadata
    {
        public ComparisonOperationMetadata(int value, string name, IEnumerable<ComparisonOptionMetadata> options)
        {
            Value = value;
            Name = name;
            Options = options?.ToList() ?? new List<ComparisonOptionMetadata>();
        }

        public int Value { get; }
        public string Name { get; }
        public IReadOnlyList<ComparisonOptionMetadata> Options { get; }
    }

    public class ComparisonOptionMetadata
    {
        public ComparisonOptionMetadata(int value, string name)
        {
            Value = value;
            Name = name;
        }

        public int Value { get; }
        public string Name { get; }
    }

    public interface IPropertySource : IModelObject, IIdentificable, IStoreable, IAbleToDie, IAbsoluteCodeableApiObject, IAbleToHaveId
    {
        IPropertyDefinition Definition { get; }
        bool IsLinked { get; }
        ILinkDefinitionEnd LinkDefinitionEnd { get; }
        IConceptPropertySource LinkedConceptPropertySource { get; }
        IContract OwnerContract { get; }
        IPropertyDefinition GetPropertyDefinition();
        IContractPropertySource GetContractPropertySource(IContract contract);
    }

    public interface IStoredCondition : IModelObject, IIdentificable, IStoreable, IAbleToDie, IDeleteable, IAbleToHaveChangeableName, IAbleToHaveName
    {
        ICustomCondition Condition { get; set; }
        IOwnerScope OwnerScope { get; set; }
        IUserOptions UserOptions { get; }
    }

    // A property definition given by a contract, directly or through a link definition end.
    public class PropertySource : ModelObject, IPropertySource
    {
        public PropertySource(IContract ownerContract, IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd,
            IConceptPropertySource linkedConceptPropertySource, CoreObjectStorageType storageType)
            : base(((ModelObject)ownerContract).Registry, "PropertySource")
        {
            OwnerContract = ownerContract;
            StorageType = storageType;
            Set(definition, linkDefinitionEnd, linkedConceptPropertySource);
        }

        public IContract OwnerContract { get; }
        public IPropertyDefinition Definition { get; private set; }
        public ILinkDefinitionEnd LinkDefinitionEnd { get; private set; }
        public IConceptPropertySource LinkedConceptPropertySource { get; private set; }
        public bool IsLinked => LinkDefinitionEnd != null;
        public string AbsoluteCode => (OwnerContract as IAbsoluteCodeableApiObject)?.AbsoluteCode + "." + Definition?.Code;

        public IPropertyDefinition GetPropertyDefinition() => Definition;
        public IContractPropertySource GetContractPropertySource(IContract contract) => contract?.GetContractPropertySource(this);

        public void Set(IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource)
        {
            Definition = definition;
            LinkDefinitionEnd = linkDefinitionEnd;
            LinkedConceptPropertySource = linkedConceptPropertySource;
            Changed(nameof(Definition));
        }
    }

    // Base of the search conditions: a condition is a scope of the owners it lets through.
    public abstract class CustomCondition : ModelObject, ICustomCondition
    {
        private bool _enabled = true;

        protected CustomCondition(CommonModelRegistry registry, string kind, Guid? id, CoreObjectStorageType storageType) : base(registry, kind, id)
        {
            StorageType = storageType;
        }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Changed(nameof(Enabled));
                }
            }
        }

        // The complex condition this one is a part of.
        public ComplexCondition Parent { get; internal set; }

        public abstract bool Contains(IPropertyOwner propertyOwner);
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify) where T : class => ScopeOperations.StoreItems<T>(Registry, this);
        public IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation = null) where T : class =>
            ScopeOperations.Batches<T>(this, cacheInformation);

        protected override void OnDeleted() => Parent?.RemoveCondition(this);
    }

    // The conditions joined by AND (intersection) or by OR; a disabled part is left out, and no part left lets
    // everything through under AND and nothing under OR.
    public class ComplexCondition : CustomCondition, IComplexCondition
    {
        private readonly ModelCollection<ICustomCondition> _conditions;
        private bool _intersectionType = true;

        public ComplexCondition(CommonModelRegistry registry, Guid? id, CoreObjectStorageType storageType) : base(registry, "ComplexCondition", id, storageType)
        {
            _conditions = new ModelCollection<ICustomCondition>(registry.SubscriptionsManager);
        }

        public IModelCollection<ICustomCondition> Conditions => _conditions;
        public ILinkDefinitionEnd LinkDefinitionEnd { get; set; }

        public bool IntersectionType
        {
            get => _intersectionType;
            set
            {
                if (_intersectionType != value)
                {
                    _intersectionType = value;
                    Changed(nameof(IntersectionType));
                }
            }
        }

        public void AddCondition(ICustomCondition condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException(nameof(condition));
            }
            if (condition == this || (condition is ComplexCondition complex && complex.Holds(this)))
            {
                throw new WrappersException("A condition cannot be a part of itself.");
            }
            if (_conditions.Contains(condition))
            {
                return;
            }
            (condition as CustomCondition)?.Parent?.RemoveCondition(condition);
            if (condition is CustomCondition custom)
            {
                custom.Parent = this;
            }
            _conditions.Assign(_conditions.Append(condition));
        }

        public bool RemoveCondition(ICustomCondition condition)
        {
            if (condition == null || !_conditions.Contains(condition))
            {
                return false;
            }
            if (condition is CustomCondition custom)
            {
                custom.Parent = null;
            }
            _conditions.Assign(_conditions.Where(c => c != condition));
            return true;
        }

        public override bool Contains(IPropertyOwner propertyOwner)
        {
            var enabled = _conditions.Where(c => c.Enabled).ToList();
            return propertyOwner != null && (IntersectionType ? enabled.All(c => c.Contains(propertyOwner)) : enabled.Any(c => c.Contains(propertyOwner)));
        }

        private bool Holds(ICustomCondition condition) =>
            _conditions.Any(c => c == condition || (c is ComplexCondition complex && complex.Holds(condition)));

        protected override void OnDeleted()
        {
            foreach (var condition in _conditions.ToList())
            {
                condition.Delete();
            }
            base.OnDeleted();
        }
    }

    // One property compared with a value: the owners that have the contract (when given) and whose value of the
    // definition, or of an object linked through the link definition end, passes the operation.
    public class SimpleCondition : CustomCondition, ISimpleCondition, IHoldsPropertyValues
    {
        private readonly IPropertiesModelRegistry _properties;
        private int _operation;
        private int _options;

        public SimpleCondition(IPropertiesModelRegistry properties, Guid? id, IContract contract, IPropertyDefinition definition,
            ISearchConditionTargetQualifier targetQualifier, CoreObjectStorageType storageType)
            : base((CommonModelRegistry)properties.CommonModelRegistry, "SimpleCondition", id, storageType)
        {
            _properties = properties;
            Contract = contract;
            Definition = definition ?? throw new ArgumentNullException(nameof(definition));
            SearchConditionTargetQualifier = targetQualifier;
        }

        public IContract Contract { get; }
        public IPropertyDefinition Definition { get; }
        public ILinkDefinitionEnd LinkDefinitionEnd { get; set; }
        public ISearchConditionTargetQualifier SearchConditionTargetQualifier { get; }
        public IComplexCondition ComplexCondition => Parent;

        public int Operation
        {
            get => _operation;
            set { _operation = value; Changed(nameof(Operation)); }
        }

        public int Options
        {
            get => _options;
            set { _options = value; Changed(nameof(Options)); }
        }

        public OwnerPropertyValues PropertyValues => _propertyValues ??= new OwnerPropertyValues((PropertiesModelRegistry)_properties, this);
        private OwnerPropertyValues _propertyValues;

        // The compared value is the condition's own property value of its definition.
        private IProperty ValueProperty => _properties.OwnershipPackageRegistry.CreateProperty(this, Qualifier, OwnerPropertyOptions.RaiseEvents);
        private IPropertyQualifier Qualifier => Definition;
        public IPropertyValue Value => ValueProperty.Value;
        public IPublisher AssignedPropValueProperty => ValueProperty;
        public IPropertyDefinition GetPropertyDefinition() => Definition;

        public override bool Contains(IPropertyOwner propertyOwner)
        {
            if (propertyOwner == null || (Contract != null && LinkDefinitionEnd == null && !propertyOwner.AllContracts.Contains(Contract)))
            {
                return false;
            }
            if (LinkDefinitionEnd == null)
            {
                return ConditionComparison.Passes(Definition.Type, Operation, Options, ValueOf(propertyOwner), Value?.ToProxy());
            }
            var linked = propertyOwner is ILinkable linkable ? linkable.GetLink(LinkDefinitionEnd) : null;
            return linked != null && ScopeItems.Items(linked.LinkedItems).OfType<IPropertyOwner>()
                .Any(item => (Contract == null || item.AllContracts.Contains(Contract))
                             && ConditionComparison.Passes(Definition.Type, Operation, Options, ValueOf(item), Value?.ToProxy()));
        }

        private PropertyValueProxy ValueOf(IPropertyOwner owner)
        {
            var qualifier = Contract == null ? null : _properties.OwnershipPackageRegistry.DetectNotLinkedPropertyQualifier(Contract, Definition);
            var value = qualifier == null ? owner.GetPropertyValue(Definition.Code) : owner.GetProperty(qualifier, true)?.Value;
            return value?.ToProxy();
        }

        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(Welletec.Polynom.Engine.Common.Identificable.CoreObjectIdentifier.Create(this));
    }

    // Compares an owner's value with a condition's value by the operation named in the comparison enum of the definition's type.
    public static class ConditionComparison
    {
        private static Type OperationsOf(PropertyDefinitionType type) => type switch
        {
            PropertyDefinitionType.Double => typeof(DoubleComparisonOperation),
            PropertyDefinitionType.Integer => typeof(IntegerComparisonOperation),
            PropertyDefinitionType.String or PropertyDefinitionType.Rtf => typeof(StringBasedComparisonOperation),
            PropertyDefinitionType.Boolean => typeof(BooleanComparisonOperation),
            PropertyDefinitionType.Color => typeof(ColorComparisonOperation),
            PropertyDefinitionType.Optic => typeof(OpticalComparisonOperation),
            PropertyDefinitionType.DateTime => typeof(DateTimeComparisonOperation),
            PropertyDefinitionType.Image => typeof(ImageComparisonOperation),
            PropertyDefinitionType.Enum => typeof(EnumComparisonOperation),
            PropertyDefinitionType.Set => typeof(SetComparisonOperation),
            PropertyDefinitionType.Binary => typeof(BinaryComparisonOperation),
            PropertyDefinitionType.Guid => typeof(GuidComparisonOperation),
            PropertyDefinitionType.EnumBool => typeof(Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumBoolComparisonOperation),
            PropertyDefinitionType.EnumDouble => typeof(Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumDoubleComparisonOperation),
            PropertyDefinitionType.EnumInt => typeof(Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumIntComparisonOperation),
            PropertyDefinitionType.EnumString => typeof(Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation),
            _ => throw new NotSupportedException("Conditions on " + type + " properties")
        };

        public static bool Passes(PropertyDefinitionType type, int operation, int options, PropertyValueProxy own, PropertyValueProxy wanted)
        {
            var name = Enum.GetName(OperationsOf(type), operation);
            var caseSensitive = (type is PropertyDefinitionType.String or PropertyDefinitionType.Rtf or PropertyDefinitionType.Enum
                or PropertyDefinitionType.Set) && (options & 1) != 0;
            var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var ownText = TextOf(own);
            var wantedText = TextOf(wanted);
            switch (name)
            {
                case "AnyValue": return own != null;
                case "NullValue": return own == null;
                case "None": return true;
            }
            if (own == null || wanted == null)
            {
                return name is "NotEqual" or "NotContains" or "IsNotContained" && (own != null || wanted != null);
            }
            if (own is SetPropertyValueProxy ownSet && wanted is SetPropertyValueProxy wantedSet)
            {
                // Sets compare by their items, in whatever order they were given.
                var items = new HashSet<string>(ownSet.SetItems.Select(i => i.Value), caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
                var wantedItems = wantedSet.SetItems.Select(i => i.Value).ToList();
                return name switch
                {
                    "Equal" => items.SetEquals(wantedItems),
                    "NotEqual" => !items.SetEquals(wantedItems),
                    "Contains" => items.IsSupersetOf(wantedItems),
                    "NotContains" => !items.IsSupersetOf(wantedItems),
                    "IsContained" => items.IsSubsetOf(wantedItems),
                    "IsNotContained" => !items.IsSubsetOf(wantedItems),
                    _ => throw new NotSupportedException("The comparison " + name)
                };
            }
            return name switch
            {
                // Iso13399: nothing in the callers tells it apart from Equal, so it compares as Equal does.
                "Equal" or "Iso13399" => ownText != null ? string.Equals(ownText, wantedText, comparison) : Equals(own, wanted),
                "NotEqual" => ownText != null ? !string.Equals(ownText, wantedText, comparison) : !Equals(own, wanted),
                "Contains" => (ownText ?? own.ToString()).Contains(wantedText ?? wanted.ToString(), comparison),
                "NotContains" => !(ownText ?? own.ToString()).Contains(wantedText ?? wanted.ToString(), comparison),
                "IsContained" => (wantedText ?? wanted.ToString()).Contains(ownText ?? own.ToString(), comparison),
                "IsNotContained" => !(wantedText ?? wanted.ToString()).Contains(ownText ?? own.ToString(), comparison),
                "StartsWith" => ownText != null && ownText.StartsWith(wantedText ?? string.Empty, comparison),
                "EndsWith" => ownText != null && ownText.EndsWith(wantedText ?? string.Empty, comparison),
                // A wildcard pattern: '*' stands for any run of characters, '?' for one.
                "Match" => ownText != null && System.Text.RegularExpressions.Regex.IsMatch(ownText,
                    "^" + System.Text.RegularExpressions.Regex.Escape(wantedText ?? string.Empty).Replace("\\*", ".*").Replace("\\?", ".") + "$",
                    caseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase),
                "Greater" => Compare(own, wanted) > 0,
                "GreaterOrEqual" => Compare(own, wanted) >= 0,
                "Less" => Compare(own, wanted) < 0,
                "LessOrEqual" => Compare(own, wanted) <= 0,
                _ => throw new NotSupportedException("The comparison " + name)
            };
        }

        private static string TextOf(PropertyValueProxy proxy) => proxy switch
        {
            StringPropertyValueProxy text => text.Value,
            RtfPropertyValueProxy rtf => rtf.PlainText,
            _ => null
        };

        private static int Compare(PropertyValueProxy own, PropertyValueProxy wanted)
        {
            var ownValue = OrderValue(own) as IComparable;
            var wantedValue = OrderValue(wanted);
            if (ownValue == null || wantedValue == null || ownValue.GetType() != wantedValue.GetType())
            {
                throw new NotSupportedException("Ordering of " + own.GetType().Name);
            }
            return ownValue.CompareTo(wantedValue);
        }

        // The value a proxy is ordered by: its own value, or the value of the item it holds (an item with a description).
        private static object OrderValue(PropertyValueProxy proxy) =>
            proxy.GetType().GetProperty("Value")?.GetValue(proxy)
            ?? (proxy.GetType().GetProperty("Item")?.GetValue(proxy) is { } item ? item.GetType().GetProperty("Value")?.GetValue(item) : null);
    }

    // The in-memory search package: conditions, and the object search by one property value.
    public class SearchPackageRegistry : ISearchPackageRegistry
    {
        private readonly CommonModelRegistry _common;
        private readonly IPropertiesModelRegistry _properties;

        public SearchPackageRegistry(CommonModelRegistry common, IPropertiesModelRegistry properties)
        {
            _common = common;
            _properties = properties;
        }

        public IComplexCondition CreateComplexCondition(CoreObjectStorageType storageType) => new ComplexCondition(_common, null, storageType);
        public IComplexCondition CreateComplexCondition(Guid id, CoreObjectStorageType storageType) => new ComplexCondition(_common, id, storageType);
        public ISimpleCondition CreateSimpleCondition(IContract contract, IPropertyDefinition definition, CoreObjectStorageType storageType) =>
            new SimpleCondition(_properties, null, contract, definition, null, storageType);
        public ISimpleCondition CreateSimpleCondition(Guid id, IContract contract, IPropertyDefinition definition, CoreObjectStorageType storageType) =>
            new SimpleCondition(_properties, id, contract, definition, null, storageType);
        public ISimpleCondition CreateSimpleCondition(IPropertyDefinition definition, CoreObjectStorageType storageType) =>
            new SimpleCondition(_properties, null, null, definition, null, storageType);
        public ISimpleCondition CreateSimpleCondition(Guid id, IPropertyDefinition definition, CoreObjectStorageType storageType) =>
            new SimpleCondition(_properties, id, null, definition, null, storageType);
        public ISimpleCondition CreateSimpleCondition(ISearchConditionTargetQualifier targetQualifier, CoreObjectStorageType storageType) =>
            CreateSimpleCondition(null, targetQualifier, storageType);

        public ISimpleCondition CreateSimpleCondition(Guid? id, ISearchConditionTargetQualifier targetQualifier, CoreObjectStorageType storageType)
        {
            var qualifier = targetQualifier as IPropertyQualifier ?? throw new NotSupportedException("Conditions on " + targetQualifier?.GetType().Name);
            return new SimpleCondition(_properties, id, qualifier.Contract, qualifier.GetPropDef(), targetQualifier, storageType);
        }

        ISimpleCondition ISearchPackageRegistry.CreateSimpleCondition(Guid id, ISearchConditionTargetQualifier targetQualifier, CoreObjectStorageType storageType) =>
            CreateSimpleCondition((Guid?)id, targetQualifier, storageType);

        // The owners that realize the contract and whose value of the definition matches the value; an item that adds
        // an owner to one more group stands for that owner, which is searched already.
        public IObjectsSearch SearchObjects(IContract contract, IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd, ConditionOperation operation,
            StringComparisonMode comparisonMode, PropertyValueProxy value, bool includeLinked)
        {
            if (linkDefinitionEnd != null || includeLinked)
            {
                throw new NotSupportedException("SearchObjects through links");
            }
            var found = _common.GetObjects<IPropertyOwner>()
                .Where(owner => owner.IsAlive && owner is not IPropertyOwnerScopeItem && owner is not Catalogization.MultiCatalogedItemBase && owner.Realizes(contract)
                                && Matches(owner.GetPropertyValue(definition.Code)?.ToProxy(), value, comparisonMode))
                .ToList();
            return new ObjectsSearch(found, definition);
        }

        private static bool Matches(PropertyValueProxy ownValue, PropertyValueProxy value, StringComparisonMode comparisonMode)
        {
            if (ownValue is StringPropertyValueProxy ownString && value is StringPropertyValueProxy wanted)
            {
                return string.Equals(ownString.Value, wanted.Value,
                    comparisonMode == StringComparisonMode.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            return Equals(ownValue, value);
        }

        public ICompatibilityConditionForElement CreateCompatibilityConditionForElement(ILinkDefinitionEnd linkDefinitionEnd, IElement element, CoreObjectStorageType storageType) =>
            new CompatibilityConditionForElement(_common, linkDefinitionEnd, element, storageType);

        public ICompatibilityConditionForPropValue CreateCompatibilityConditionForPropValue(ILinkDefinitionEnd linkDefinitionEnd, CoreObjectStorageType storageType) =>
            new CompatibilityConditionForPropValue(_common, linkDefinitionEnd, storageType);

        // A stored condition of a user: a condition with the scope it searches in.
        public IStoredCondition CreateStoredCondition(IUserOptions userOptions, string name, IComplexCondition complexCondition, IPropertyOwnerScope ownerScope) =>
            new StoredCondition(_common, (global::Welletec.Polynom.Wrapper.Security.Extensions.Model.UserOptions)userOptions, name, complexCondition,
                ownerScope as IOwnerScope ?? throw new WrappersException("A stored condition needs an owner scope."));
    }

    public class ObjectsSearch : IObjectsSearch
    {
        private readonly IReadOnlyList<IPropertyOwner> _found;
        private readonly IPropertyQualifier _qualifier;

        public ObjectsSearch(IReadOnlyList<IPropertyOwner> found, IPropertyQualifier qualifier)
        {
            _found = found;
            _qualifier = qualifier;
        }

        public IEnumerable<IPropertyOwnerScopeItem> Search<T>() where T : class =>
            _found.OfType<T>().Select(owner => new PropertyOwnerScopeItem((IPropertyOwner)owner, new[] { _qualifier })).ToList();

        public void Dispose() { }
    }

    // A condition and scope kept by a user under a name, in the user's options.
    public class StoredCondition : ModelObject, IStoredCondition, global::Welletec.Polynom.Wrapper.Security.Extensions.Model.Conditions.IStoredConditionFromSecurity
    {
        private readonly global::Welletec.Polynom.Wrapper.Security.Extensions.Model.UserOptions _userOptions;
        private string _name;
        private ICustomCondition _condition;
        private IOwnerScope _ownerScope;

        public StoredCondition(CommonModelRegistry registry, global::Welletec.Polynom.Wrapper.Security.Extensions.Model.UserOptions userOptions, string name,
            ICustomCondition condition, IOwnerScope ownerScope) : base(registry, "StoredCondition")
        {
            _userOptions = userOptions;
            _name = name;
            _condition = condition ?? throw new ArgumentNullException(nameof(condition));
            _ownerScope = ownerScope;
            userOptions.AddStoredCondition(this);
        }

        public IUserOptions UserOptions => _userOptions;
        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public ICustomCondition Condition { get => _condition; set { _condition = value ?? throw new ArgumentNullException(nameof(value)); Changed(nameof(Condition)); } }
        public IOwnerScope OwnerScope { get => _ownerScope; set { _ownerScope = value; Changed(nameof(OwnerScope)); } }

        protected override void OnDeleted() => _userOptions.RemoveStoredCondition(this);
    }
}

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search
{
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;

    // A rule of a link definition: the properties of the items at one end are compared with those at the other.
    public class ComparingConditionDefinition : ModelObject, IComparingConditionDefinition
    {
        private static readonly Dictionary<PropertyDefinitionMixedComparisonType, (Type Operations, Type Options)> OperationTypes =
            new Dictionary<PropertyDefinitionMixedComparisonType, (Type, Type)>
            {
                [PropertyDefinitionMixedComparisonType.Binary] = (typeof(BinaryComparisonOperation), typeof(BinaryComparisonOptions)),
                [PropertyDefinitionMixedComparisonType.Boolean] = (typeof(BooleanBasedComparisonOperation), typeof(BooleanBasedComparisonOptions)),
                [PropertyDefinitionMixedComparisonType.Color] = (typeof(ColorComparisonOperation), typeof(ColorComparisonOptions)),
                [PropertyDefinitionMixedComparisonType.DateTime] = (typeof(DateTimeComparisonOperation), typeof(DateTimeComparisonOptions)),
                [PropertyDefinitionMixedComparisonType.Text] = (typeof(TextBasedComparisonOperation), typeof(TextBasedComparisonOptions)),
                [PropertyDefinitionMixedComparisonType.Image] = (typeof(ImageComparisonOperation), typeof(ImageComparisonOptions)),
                [PropertyDefinitionMixedComparisonType.Numeric] = (typeof(NumericBasedComparisonOperation), typeof(NumericBasedComparisonOptions)),
                [PropertyDefinitionMixedComparisonType.Optical] = (typeof(OpticalComparisonOperation), typeof(OpticalComparisonOptions)),
                [PropertyDefinitionMixedComparisonType.Guid] = (typeof(GuidComparisonOperation), typeof(GuidComparisonOptions)),
            };

        private string _name;
        private string _code;
        private bool _isMandatory;
        private int? _operation;
        private int _options;

        public ComparingConditionDefinition(CommonModelRegistry registry, ILinkDefinition linkDefinition, string name, string code, bool isMandatory)
            : base(registry, "ComparingConditionDefinition")
        {
            LinkDefinition = linkDefinition;
            StorageType = linkDefinition.StorageType;
            _name = name;
            _code = code;
            _isMandatory = isMandatory;
            Source = new ComparingConditionDefinitionEnd(registry, this, linkDefinition.Source);
            Destination = new ComparingConditionDefinitionEnd(registry, this, linkDefinition.Destination);
        }

        public ILinkDefinition LinkDefinition { get; }
        public IComparingConditionDefinitionEnd Source { get; }
        public IComparingConditionDefinitionEnd Destination { get; }
        public string Name { get => _name; set { _name = value; Changed(nameof(Name)); } }
        public string Code { get => _code; set { _code = value; Changed(nameof(Code)); } }
        public bool IsMandatory { get => _isMandatory; set { _isMandatory = value; Changed(nameof(IsMandatory)); } }
        // Until an operation is chosen, the values are compared for equality.
        public int Operation { get => _operation ?? EqualOperation; set { _operation = value; Changed(nameof(Operation)); } }
        public int Options { get => _options; set { _options = value; Changed(nameof(Options)); } }

        // The kind of values compared, from the first property on either end.
        public PropertyDefinitionMixedComparisonType CurrentType =>
            Source.PropertyQualifiers.Concat(Destination.PropertyQualifiers).Select(q => q.GetPropDef()).Where(d => d != null)
                .Select(d => ComparisonTypeOf(d.Type)).FirstOrDefault(PropertyDefinitionMixedComparisonType.None);

        // The operations (and their options) of the current kind of values.
        public ComparingConditionDefinitionMetadata Metadata =>
            new ComparingConditionDefinitionMetadata(!OperationTypes.TryGetValue(CurrentType, out var types)
                ? Enumerable.Empty<ComparisonOperationMetadata>()
                : Enum.GetValues(types.Operations).Cast<object>().Select(operation => new ComparisonOperationMetadata(Convert.ToInt32(operation), operation.ToString(),
                    Enum.GetValues(types.Options).Cast<object>().Select(option => new ComparisonOptionMetadata(Convert.ToInt32(option), option.ToString())))));

        private int EqualOperation => OperationTypes.TryGetValue(CurrentType, out var types) ? Convert.ToInt32(Enum.Parse(types.Operations, "Equal")) : 0;

        // The name of the chosen operation in the operations of the current kind of values.
        public string OperationName => OperationTypes.TryGetValue(CurrentType, out var types) ? Enum.GetName(types.Operations, Operation) : "Equal";

        public static PropertyDefinitionMixedComparisonType ComparisonTypeOf(PropertyDefinitionType type) => type switch
        {
            PropertyDefinitionType.Binary => PropertyDefinitionMixedComparisonType.Binary,
            PropertyDefinitionType.Boolean => PropertyDefinitionMixedComparisonType.Boolean,
            PropertyDefinitionType.EnumBool => PropertyDefinitionMixedComparisonType.BooleanBased,
            PropertyDefinitionType.Color => PropertyDefinitionMixedComparisonType.Color,
            PropertyDefinitionType.DateTime => PropertyDefinitionMixedComparisonType.DateTime,
            PropertyDefinitionType.Guid => PropertyDefinitionMixedComparisonType.Guid,
            PropertyDefinitionType.Image => PropertyDefinitionMixedComparisonType.Image,
            PropertyDefinitionType.Double or PropertyDefinitionType.Integer or PropertyDefinitionType.EnumDouble or PropertyDefinitionType.EnumInt => PropertyDefinitionMixedComparisonType.Numeric,
            PropertyDefinitionType.Optic => PropertyDefinitionMixedComparisonType.Optical,
            PropertyDefinitionType.Table => PropertyDefinitionMixedComparisonType.Table,
            PropertyDefinitionType.String or PropertyDefinitionType.Rtf => PropertyDefinitionMixedComparisonType.Text,
            PropertyDefinitionType.Enum or PropertyDefinitionType.EnumString or PropertyDefinitionType.Set => PropertyDefinitionMixedComparisonType.TextBased,
            _ => PropertyDefinitionMixedComparisonType.None
        };

        protected override void OnDeleted()
        {
            ((ModelObject)Source).Delete();
            ((ModelObject)Destination).Delete();
            (LinkDefinition as Links.LinkDefinition)?.RemoveComparingConditionDefinition(this);
        }
    }

    // The properties one end of a comparing condition compares; all of them hold the same kind of values.
    public class ComparingConditionDefinitionEnd : ModelObject, IComparingConditionDefinitionEnd
    {
        private readonly ModelCollection<IPropertyQualifier> _propertyQualifiers;

        public ComparingConditionDefinitionEnd(CommonModelRegistry registry, IComparingConditionDefinition definition, ILinkDefinitionEnd linkDefinitionEnd)
            : base(registry, "ComparingConditionDefinitionEnd")
        {
            ComparingConditionDefinition = definition;
            LinkDefinitionEnd = linkDefinitionEnd;
            StorageType = definition.StorageType;
            _propertyQualifiers = new ModelCollection<IPropertyQualifier>(registry.SubscriptionsManager);
        }

        public IComparingConditionDefinition ComparingConditionDefinition { get; }
        public ILinkDefinitionEnd LinkDefinitionEnd { get; }
        public IModelCollection<IPropertyQualifier> PropertyQualifiers => _propertyQualifiers;

        public bool CanAddPropertyQualifier(IPropertyQualifier propertyQualifier)
        {
            var definition = propertyQualifier?.GetPropDef();
            if (definition == null || _propertyQualifiers.Contains(propertyQualifier))
            {
                return false;
            }
            var current = ComparingConditionDefinition.CurrentType;
            return current == PropertyDefinitionMixedComparisonType.None || current == Search.ComparingConditionDefinition.ComparisonTypeOf(definition.Type);
        }

        public bool AddPropertyQualifier(IPropertyQualifier propertyQualifier)
        {
            if (!CanAddPropertyQualifier(propertyQualifier))
            {
                return false;
            }
            _propertyQualifiers.Assign(_propertyQualifiers.Append(propertyQualifier));
            return true;
        }

        public bool RemovePropertyQualifier(IPropertyQualifier propertyQualifier)
        {
            if (!_propertyQualifiers.Contains(propertyQualifier))
            {
                return false;
            }
            _propertyQualifiers.Assign(_propertyQualifiers.Where(q => q != propertyQualifier));
            return true;
        }
    }

    // A comparing condition definition as one compatibility condition uses it; a mandatory one stays enabled.
    public abstract class ComparingCondition : ModelObject, IComparingCondition
    {
        private bool _isEnabled = true;

        protected ComparingCondition(CommonModelRegistry registry, string kind, IComparingConditionDefinition definition, IComparingConditionDefinitionEnd definitionEnd)
            : base(registry, kind)
        {
            ComparingConditionDefinition = definition;
            ComparingConditionDefinitionEnd = definitionEnd;
            StorageType = CoreObjectStorageType.Transient;
        }

        public IComparingConditionDefinition ComparingConditionDefinition { get; }
        public IComparingConditionDefinitionEnd ComparingConditionDefinitionEnd { get; }
        public bool IsMandatory => ComparingConditionDefinition.IsMandatory;
        public string Name => ComparingConditionDefinition.Name;

        public bool IsEnabled
        {
            get => _isEnabled || IsMandatory;
            set
            {
                if (!value && IsMandatory)
                {
                    throw new InvalidOperationException($"The mandatory condition '{Name}' cannot be disabled.");
                }
                _isEnabled = value;
                Changed(nameof(IsEnabled));
            }
        }

        // The properties compared on the searched side and on the given side.
        protected IEnumerable<IPropertyQualifier> OwnQualifiers => ComparingConditionDefinitionEnd.PropertyQualifiers;

        protected IEnumerable<IPropertyQualifier> OtherQualifiers =>
            (ComparingConditionDefinition.Source == ComparingConditionDefinitionEnd ? ComparingConditionDefinition.Destination : ComparingConditionDefinition.Source).PropertyQualifiers;

        protected static PropertyValueProxy ValueOf(IPropertyOwner owner, IPropertyQualifier qualifier) =>
            owner.GetPropertyValue(qualifier.GetPropDef().Code)?.ToProxy();

        // Whether the searched owner's value passes the definition's operation against the value it is compared with;
        // text is compared ignoring case unless the options ask for case.
        protected bool Passes(PropertyValueProxy own, PropertyValueProxy other)
        {
            var definition = (ComparingConditionDefinition)ComparingConditionDefinition;
            var name = definition.OperationName;
            switch (name)
            {
                case "AnyValue": return own != null;
                case "NullValue": return own == null;
                case "None": return true;
            }
            if (own == null || other == null)
            {
                return false;
            }
            var comparison = definition.CurrentType == PropertyDefinitionMixedComparisonType.Text && (definition.Options & (int)TextBasedComparisonOptions.CaseSensitive) != 0
                ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var order = Order(own, other, comparison);
            var (ownText, otherText) = (Text(own) ?? own.ToString(), Text(other) ?? other.ToString());
            return name switch
            {
                "Equal" => order is int equal ? equal == 0 : Equals(own, other),
                "NotEqual" => order is int notEqual ? notEqual != 0 : !Equals(own, other),
                "Greater" => order > 0,
                "GreaterOrEqual" => order >= 0,
                "Less" => order < 0,
                "LessOrEqual" => order <= 0,
                "Contains" => ownText.Contains(otherText, comparison),
                "NotContains" => !ownText.Contains(otherText, comparison),
                "IsContained" => otherText.Contains(ownText, comparison),
                "IsNotContained" => !otherText.Contains(ownText, comparison),
                _ => throw new NotSupportedException("The comparison " + name)
            };
        }

        private static int? Order(PropertyValueProxy own, PropertyValueProxy other, StringComparison comparison)
        {
            if (Number(own) is double ownNumber && Number(other) is double otherNumber)
            {
                return ownNumber.CompareTo(otherNumber);
            }
            if (own is DateTimePropertyValueProxy ownDate && other is DateTimePropertyValueProxy otherDate)
            {
                return ownDate.Value.CompareTo(otherDate.Value);
            }
            return Text(own) is string ownText && Text(other) is string otherText ? string.Compare(ownText, otherText, comparison) : null;
        }

        private static double? Number(PropertyValueProxy proxy) => proxy switch
        {
            DoublePropertyValueProxy number => number.Value,
            IntegerPropertyValueProxy number => number.Value,
            _ => null
        };

        private static string Text(PropertyValueProxy proxy) => proxy switch
        {
            StringPropertyValueProxy text => text.Value,
            RtfPropertyValueProxy rtf => rtf.PlainText,
            _ => null
        };
    }

    public class ComparingConditionForElement : ComparingCondition, IComparingConditionForElement
    {
        public ComparingConditionForElement(CommonModelRegistry registry, IComparingConditionDefinition definition, IComparingConditionDefinitionEnd definitionEnd)
            : base(registry, "ComparingConditionForElement", definition, definitionEnd)
        {
        }

        // Holds when one of the owner's values of the compared properties passes the operation against one of the
        // element's (or when no properties are compared yet).
        public bool Holds(IPropertyOwner owner, IPropertyOwner element)
        {
            if (!OwnQualifiers.Any() || !OtherQualifiers.Any())
            {
                return true;
            }
            var wanted = OtherQualifiers.Select(q => ValueOf(element, q)).ToList();
            return OwnQualifiers.Select(q => ValueOf(owner, q)).Any(value => wanted.Any(other => Passes(value, other)));
        }
    }

    public class ComparingConditionForPropValue : ComparingCondition, IComparingConditionForPropValue, IHoldsPropertyValues
    {
        public ComparingConditionForPropValue(CommonModelRegistry registry, IComparingConditionDefinition definition, IComparingConditionDefinitionEnd definitionEnd)
            : base(registry, "ComparingConditionForPropValue", definition, definitionEnd)
        {
            PropertyValues = new OwnerPropertyValues(registry, this);
        }

        // The value given to compare with is the condition's own value of the compared definition.
        public OwnerPropertyValues PropertyValues { get; }
        public IPropertyValue PropertyValue => GetPropertyDefinition() is IPropertyDefinition definition ? PropertyValues.GetValue(definition) : null;

        public IPropertyDefinition GetPropertyDefinition() => OtherQualifiers.Concat(OwnQualifiers).Select(q => q.GetPropDef()).FirstOrDefault();

        // Holds when no value is given (its own, else the one its compatibility condition gives), or when one of the owner's
        // values of the compared properties passes the operation against it.
        public bool Holds(IPropertyOwner owner, IPropertyValue given = null)
        {
            var wanted = (PropertyValue ?? given)?.ToProxy();
            return wanted == null || !OwnQualifiers.Any() || OwnQualifiers.Any(q => Passes(ValueOf(owner, q), wanted));
        }

        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(Engine.Common.Identificable.CoreObjectIdentifier.Create(this));
    }

    // Finds the items at a link definition end that are compatible: they lie in the end's scopes and
    // every enabled comparing condition holds for them.
    public abstract class CompatibilityCondition : ModelObject, ICompatibilityCondition
    {
        private bool _enabled = true;

        protected CompatibilityCondition(CommonModelRegistry registry, string kind, ILinkDefinitionEnd linkDefinitionEnd, CoreObjectStorageType storageType)
            : base(registry, kind)
        {
            LinkDefinitionEnd = linkDefinitionEnd ?? throw new ArgumentNullException(nameof(linkDefinitionEnd));
            StorageType = storageType;
        }

        public ILinkDefinitionEnd LinkDefinitionEnd { get; }
        public abstract IModelCollection<IComparingCondition> ComparingConditions { get; }
        public bool Enabled { get => _enabled; set { _enabled = value; Changed(nameof(Enabled)); } }

        // The ends of the definition's comparing conditions on this condition's side.
        protected IEnumerable<(IComparingConditionDefinition Definition, IComparingConditionDefinitionEnd End)> DefinitionEnds =>
            LinkDefinitionEnd.Definition.ComparingConditionDefinitions
                .Select(d => (d, d.Source.LinkDefinitionEnd == LinkDefinitionEnd ? d.Source : d.Destination));

        public bool Contains(IPropertyOwner propertyOwner) =>
            propertyOwner is ILinkable item && propertyOwner.IsAlive && ((Links.LinkDefinitionEnd)LinkDefinitionEnd).InScopes(item) && Holds(propertyOwner);

        protected abstract bool Holds(IPropertyOwner owner);

        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify) where T : class =>
            Registry.GetObjects<ILinkable>().OfType<IPropertyOwner>().Where(owner => owner is T && Contains(owner))
                .Select(owner => new PropertyOwnerScopeItem(owner, Enumerable.Empty<IPropertyQualifier>())).ToList();

        public IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation = null) where T : class =>
            new[] { GetPropertyOwnerScopeItems<T>(false) };

        // The scope algebra.
        IPropertyOwnerScope IPropertyOwnerScope.Except(IPropertyOwnerScope scope) => ScopeOperations.Except(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Intersect(IPropertyOwnerScope scope) => ScopeOperations.Intersect(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.Union(IPropertyOwnerScope scope) => ScopeOperations.Union(this, scope);
        IPropertyOwnerScope IPropertyOwnerScope.LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options) => ScopeOperations.LinkedWith(this, scope, options);
    }

    public class CompatibilityConditionForElement : CompatibilityCondition, ICompatibilityConditionForElement
    {
        private readonly ModelCollection<IComparingCondition> _comparingConditions;
        private IElement _element;

        public CompatibilityConditionForElement(CommonModelRegistry registry, ILinkDefinitionEnd linkDefinitionEnd, IElement element, CoreObjectStorageType storageType)
            : base(registry, "CompatibilityConditionForElement", linkDefinitionEnd, storageType)
        {
            _element = element;
            _comparingConditions = new ModelCollection<IComparingCondition>(registry.SubscriptionsManager,
                DefinitionEnds.Select(d => new ComparingConditionForElement(registry, d.Definition, d.End)));
        }

        public override IModelCollection<IComparingCondition> ComparingConditions => _comparingConditions;
        public IElement Element { get => _element; set { _element = value; Changed(nameof(Element)); } }

        // The element itself is not compatible with itself.
        protected override bool Holds(IPropertyOwner owner) =>
            owner != _element && (_element == null || _comparingConditions.OfType<ComparingConditionForElement>().Where(c => c.IsEnabled).All(c => c.Holds(owner, _element)));
    }

    public class CompatibilityConditionForPropValue : CompatibilityCondition, ICompatibilityConditionForPropValue, ISinglePropertyValueOwner, IHoldsPropertyValues
    {
        private readonly ModelCollection<IComparingConditionForPropValue> _comparingConditions;

        public CompatibilityConditionForPropValue(CommonModelRegistry registry, ILinkDefinitionEnd linkDefinitionEnd, CoreObjectStorageType storageType)
            : base(registry, "CompatibilityConditionForPropValue", linkDefinitionEnd, storageType)
        {
            _comparingConditions = new ModelCollection<IComparingConditionForPropValue>(registry.SubscriptionsManager,
                DefinitionEnds.Select(d => new ComparingConditionForPropValue(registry, d.Definition, d.End)));
            PropertyValues = new OwnerPropertyValues(registry, this);
        }

        public override IModelCollection<IComparingCondition> ComparingConditions => _comparingConditions;
        IModelCollection<IComparingConditionForPropValue> ICompatibilityConditionForPropValue.ComparingConditions => _comparingConditions;

        // The one value the condition compares against: its own value of the first compared definition, given to the
        // comparing conditions of that definition that hold no value of their own.
        public OwnerPropertyValues PropertyValues { get; }
        public IPropertyValue PropertyValue => GetPropertyDefinition() is IPropertyDefinition definition ? PropertyValues.GetValue(definition) : null;

        public IPropertyDefinition GetPropertyDefinition() => _comparingConditions.Select(c => c.GetPropertyDefinition()).FirstOrDefault(d => d != null);

        IPropertyValueOwnerData IPropertyValueOwner.Data => new PropertyValueOwnerData(Engine.Common.Identificable.CoreObjectIdentifier.Create(this));

        protected override bool Holds(IPropertyOwner owner) =>
            _comparingConditions.OfType<ComparingConditionForPropValue>().Where(c => c.IsEnabled)
                .All(c => c.Holds(owner, c.GetPropertyDefinition() == GetPropertyDefinition() ? PropertyValue : null));
    }
}
