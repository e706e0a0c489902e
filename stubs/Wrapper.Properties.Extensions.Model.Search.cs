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
using Welletec.Polynom.Engine.Core.Entity;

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

    // The in-memory search package: only the object search by one property value is in so far.
    public class SearchPackageRegistry : ISearchPackageRegistry
    {
        private readonly CommonModelRegistry _common;

        public SearchPackageRegistry(CommonModelRegistry common)
        {
            _common = common;
        }

        // The owners that realize the contract and whose value of the definition matches the value.
        public IObjectsSearch SearchObjects(IContract contract, IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd, ConditionOperation operation,
            StringComparisonMode comparisonMode, PropertyValueProxy value, bool includeLinked)
        {
            if (linkDefinitionEnd != null || includeLinked)
            {
                throw new NotSupportedException("SearchObjects through links");
            }
            var found = _common.GetObjects<IPropertyOwner>()
                .Where(owner => owner.IsAlive && owner is not IPropertyOwnerScopeItem && owner.Realizes(contract)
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

        // Members that none of this project's jobs reach.
        IComplexCondition ISearchPackageRegistry.CreateComplexCondition(CoreObjectStorageType storageType) => throw new NotSupportedException("CreateComplexCondition");
        IComplexCondition ISearchPackageRegistry.CreateComplexCondition(Guid id, CoreObjectStorageType storageType) => throw new NotSupportedException("CreateComplexCondition");
        ISimpleCondition ISearchPackageRegistry.CreateSimpleCondition(IContract contract, IPropertyDefinition definition, CoreObjectStorageType storageType) => throw new NotSupportedException("CreateSimpleCondition");
        ISimpleCondition ISearchPackageRegistry.CreateSimpleCondition(Guid id, IContract contract, IPropertyDefinition definition, CoreObjectStorageType storageType) => throw new NotSupportedException("CreateSimpleCondition");
        ISimpleCondition ISearchPackageRegistry.CreateSimpleCondition(IPropertyDefinition definition, CoreObjectStorageType storageType) => throw new NotSupportedException("CreateSimpleCondition");
        ISimpleCondition ISearchPackageRegistry.CreateSimpleCondition(Guid id, IPropertyDefinition definition, CoreObjectStorageType storageType) => throw new NotSupportedException("CreateSimpleCondition");
        ISimpleCondition ISearchPackageRegistry.CreateSimpleCondition(ISearchConditionTargetQualifier targetQualifier, CoreObjectStorageType storageType) => throw new NotSupportedException("CreateSimpleCondition");
        ISimpleCondition ISearchPackageRegistry.CreateSimpleCondition(Guid id, ISearchConditionTargetQualifier targetQualifier, CoreObjectStorageType storageType) => throw new NotSupportedException("CreateSimpleCondition");
        // A stored condition of a user: a condition with the scope it searches in.
        public IStoredCondition CreateStoredCondition(IUserOptions userOptions, string name, IComplexCondition complexCondition, IPropertyOwnerScope ownerScope) =>
            new StoredCondition(_common, (global::Welletec.Polynom.Wrapper.Security.Extensions.Model.UserOptions)userOptions, name, complexCondition,
                ownerScope as IOwnerScope ?? throw new WrappersException("A stored condition needs an owner scope."));
        ICompatibilityConditionForElement ISearchPackageRegistry.CreateCompatibilityConditionForElement(ILinkDefinitionEnd linkDefinitionEnd, IElement element, CoreObjectStorageType storageType) => throw new NotSupportedException("CreateCompatibilityConditionForElement");
        ICompatibilityConditionForPropValue ISearchPackageRegistry.CreateCompatibilityConditionForPropValue(ILinkDefinitionEnd linkDefinitionEnd, CoreObjectStorageType storageType) => throw new NotSupportedException("CreateCompatibilityConditionForPropValue");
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
