// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes
{
    public interface IPropertyOwnerScope : IIdentificable
    {
        bool Contains(IPropertyOwner propertyOwner);
        IPropertyOwnerScope Except(IPropertyOwnerScope scope);
        IPropertyOwnerScope Intersect(IPropertyOwnerScope scope);
        IPropertyOwnerScope Union(IPropertyOwnerScope scope);
        IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options);
        IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify) where T : class;
        IEnumerable<IEnumerable<IPropertyOwnerScopeItem>> GetScopeItems<T>(ScopeTemporaryCacheInformation cacheInformation = null) where T : class;
    }

    public interface IOwnerScope : IPropertyOwnerScope { }
    public interface IDynamicPropertyOwnerScope : IPropertyOwnerScope { }
    public interface IExceptPropertyOwnerScope : IPropertyOwnerScope { }
    public interface IIntersectPropertyOwnerScope : IPropertyOwnerScope { }
    public interface IUnionPropertyOwnerScope : IPropertyOwnerScope { }
    public interface ILinkedWithPropertyOwnerScope : IPropertyOwnerScope { }
    public interface INamedPropertyOwnerScope : IPropertyOwnerScope, IAbleToHaveName { }

    public interface ILinkScope : IPropertyOwnerScope
    {
        IModelCollection<ILinkDefinitionEnd> LinkDefinitionEnds { get; }
    }

    // A found owner, with the properties it was found by; it stands for the owner itself.
    public interface IPropertyOwnerScopeItem : IPropertyOwner
    {
        IPropertyOwner PropertyOwner { get; }
        new IEnumerable<IProperty> Properties { get; }
        IEnumerable<IPropertyQualifier> PropertyQualifiers { get; }
    }

    public enum LinkedWithOptions { All, Any }

    // Remembers what one pass over scopes has already worked out, so the pass does it once.
    public class ScopeTemporaryCacheInformation
    {
        private readonly Dictionary<object, object> _entries = new Dictionary<object, object>();

        internal T GetOrAdd<T>(object key, Func<T> create)
        {
            if (!_entries.TryGetValue(key, out var value))
            {
                value = create();
                _entries[key] = value;
            }
            return (T)value;
        }
    }

    // Reads the engine collections and scopes the way the stand-in's own classes need them.
    internal static class ScopeItems
    {
        public static IEnumerable<T> Items<T>(IModelCollection<T> collection) =>
            collection as IEnumerable<T> ?? Enumerable.Empty<T>();

        public static IEnumerable<IPropertyOwner> OwnersOf(IPropertyOwnerScope scope) =>
            scope == null
                ? Enumerable.Empty<IPropertyOwner>()
                : scope.GetPropertyOwnerScopeItems<IPropertyOwner>(false).Select(item => item.PropertyOwner).Where(owner => owner != null);
    }

    // A found owner with the properties it was found by; as a model object it is the owner itself.
    public class PropertyOwnerScopeItem : IPropertyOwnerScopeItem
    {
        public PropertyOwnerScopeItem(IPropertyOwner propertyOwner, IEnumerable<IPropertyQualifier> propertyQualifiers)
        {
            PropertyOwner = propertyOwner;
            PropertyQualifiers = propertyQualifiers.ToList();
        }

        public IPropertyOwner PropertyOwner { get; }
        public IEnumerable<IPropertyQualifier> PropertyQualifiers { get; }
        public int ObjectId => PropertyOwner.ObjectId;
        public short TypeId => PropertyOwner.TypeId;
        public bool IsAlive => PropertyOwner.IsAlive;
        public CoreObjectStorageType StorageType => PropertyOwner.StorageType;
        public bool WriteAccess => PropertyOwner.WriteAccess;
        public Welletec.Polynom.Wrapper.Common.Model.Identifier Identifier => PropertyOwner.Identifier;
        public ISubscriptionsManager SubscriptionsManager => PropertyOwner.SubscriptionsManager;
        public void SignAllDerived() => PropertyOwner.SignAllDerived();

        // Members that none of this project's jobs reach.
        IEnumerable<IProperty> IPropertyOwnerScopeItem.Properties { get => throw new NotSupportedException("Properties"); }
        ObjectState IPropertyOwner.ObjectState { get => throw new NotSupportedException("ObjectState"); }
        IModelCollection<IContract> IPropertyOwner.RealizedContracts { get => throw new NotSupportedException("RealizedContracts"); }
        IModelCollection<IContract> IPropertyOwner.AllContracts { get => throw new NotSupportedException("AllContracts"); }
        IModelCollection<IConcept> IPropertyOwner.InheritedConcepts { get => throw new NotSupportedException("InheritedConcepts"); }
        IModelCollection<IConcept> IPropertyOwner.AutoAppointedConcepts { get => throw new NotSupportedException("AutoAppointedConcepts"); }
        IModelCollection<IProperty> IPropertyOwner.Properties { get => throw new NotSupportedException("Properties"); }
        IProperty IPropertyOwner.TileImage { get => throw new NotSupportedException("TileImage"); }
        IModelCollection<IOwnerScope> IPropertyOwner.Scopes { get => throw new NotSupportedException("Scopes"); }
        IModelCollection<IOwnerFormula> IPropertyOwner.OwnerFormulaData { get => throw new NotSupportedException("OwnerFormulaData"); }
        bool IPropertyOwner.CanRealizeContract(IContract contract) => throw new NotSupportedException("CanRealizeContract");
        bool IPropertyOwner.CanDerealizeContract(IContract contract) => throw new NotSupportedException("CanDerealizeContract");
        bool IPropertyOwner.Realizes(IContract contract) => throw new NotSupportedException("Realizes");
        IContractRealization IPropertyOwner.RealizeContract(IContract contract) => throw new NotSupportedException("RealizeContract");
        bool IPropertyOwner.DerealizeContract(IContract contract) => throw new NotSupportedException("DerealizeContract");
        IContractRealization IPropertyOwner.GetContractRealization(IContract contract) => throw new NotSupportedException("GetContractRealization");
        IOwnerProperties IPropertyOwner.GetOwnerProperties(bool ignoreEvents) => throw new NotSupportedException("GetOwnerProperties");
        IOwnerProperties IPropertyOwner.GetOwnerProperties(OwnerPropertiesOptions options, bool ignoreEvents) => throw new NotSupportedException("GetOwnerProperties");
        List<IProperty> IPropertyOwner.GetProperties(OwnerPropertiesOptions options) => throw new NotSupportedException("GetProperties");
        IProperty IPropertyOwner.GetProperty(string propDefCode, IContract contract, bool ignoreEvents) => throw new NotSupportedException("GetProperty");
        IProperty IPropertyOwner.GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents) => throw new NotSupportedException("GetProperty");
        IPropertyValue IPropertyOwner.GetPropertyValue(string propDefCode) => throw new NotSupportedException("GetPropertyValue");
        void IPropertyOwner.AddDynamicProperty(IContractPropertySource contractPropertySource) => throw new NotSupportedException("AddDynamicProperty");
        byte IPropertyOwner.GetProtection() => throw new NotSupportedException("GetProtection");
        IPropertyValueOwnerData IPropertyValueOwner.Data { get => throw new NotSupportedException("Data"); }
    }
}
