/*
 * Builds and caches the full-MDM wrapper objects the factory hands out: scopes, full-text search
 * scopes, double property values and property value data. Most scope and value methods go through
 * Ensure. Ensure looks an object up in _cache by its ApiObjectIdentifier and runs the creation
 * delegate only on a miss. Add then records the new object's Id against its Identifier in
 * _objectsByIds. Create picks the scope factory that matches the wrapper object's runtime type.
 * Double property values that carry a measure unit get a synthetic identifier kept in
 * _doublePropValueIdentifiers, so repeated requests for the same property and unit pair reuse one
 * identifier and one cache entry.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using System.Diagnostics.CodeAnalysis;
using IPropertyValueData = Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Engine.Common.Interfaces;
using IAbleToHaveId = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToHaveId;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

/// <summary>
/// Фабрика для создания объектов MDM.
/// </summary>
public partial class FullMdmFactory : IFullMdmFactory, IWrappingFactory
{
    /// <inheritdoc/>
    public ICollectionWrappingMember<TResult> CreateCollectionMember<TSource, TResult>(IModelCollection<TSource> collection, object owner, string propertyName)
    {
        // A new wrapping member is built on every call; unlike the scope methods below, this path
        // does not go through Ensure or the cache.
        return new CollectionWrappingMember<TSource, TResult>(collection, _subscriptionsManager, this, owner, propertyName);
    }
    /// <summary>
    /// Get-or-create keyed by the identifier the object id mapper derives from identificable. A
    /// cache hit is returned as is; only a miss, which is a null from the cache lookup, runs
    /// creationFunc through Add.
    /// </summary>
    private TFullMdmModel Ensure<TFullMdmModel>(IIdentificable identificable, Func<TFullMdmModel> creationFunc)
        where TFullMdmModel : class, IApiObject
    {
        var res = FullMdmCommonFunctions.Get<TFullMdmModel>(_objectIdMapper.GetFullMdmApiObjectIdentifier(identificable), _cache);
        res ??= Add(identificable, creationFunc);
        return res;
    }
    /// <summary>
    /// Same get-or-create path for callers that already hold an ApiObjectIdentifier, such as the
    /// synthetic identifier built for a double property value with a measure unit.
    /// </summary>
    private TFullMdmModel Ensure<TFullMdmModel>(ApiObjectIdentifier apiObjectIdentifier, Func<TFullMdmModel> creationFunc)
        where TFullMdmModel : class, IApiObject
    {
        var res = FullMdmCommonFunctions.Get<TFullMdmModel>(apiObjectIdentifier, _cache);
        res ??= Add(apiObjectIdentifier, creationFunc);
        return res;
    }
    private TFullMdmModel Add<TFullMdmModel>(IIdentificable identificable, Func<TFullMdmModel> creationFunc)
        where TFullMdmModel : IApiObject
    {
        // A null identificable yields the default of TFullMdmModel, which is null for reference
        // types, and nothing is added.
        if (identificable is null)
        {
            return default!;
        }

        var apiObjectIdentifier = _objectIdMapper.GetFullMdmApiObjectIdentifier(identificable);
        return Add(apiObjectIdentifier, creationFunc);
    }
    private TFullMdmModel Add<TFullMdmModel>(ApiObjectIdentifier apiObjectIdentifier, Func<TFullMdmModel> creationFunc)
        where TFullMdmModel : IApiObject
    {
        // The call to creationFunc and the cache insert both happen inside
        // FullMdmCommonFunctions.Add, and the object it returns is what this method hands back.
        var res = FullMdmCommonFunctions.Add(apiObjectIdentifier, creationFunc, _cache);
        // Only results that implement IAbleToHaveId are indexed by id; any other result is
        // returned unchanged and has no entry in _objectsByIds.
        if (res is not IAbleToHaveId ableToHaveId)
        {
            return res;
        }

        // Id and Identifier are read before the lock, so the lock covers only the dictionary
        // write.
        var fullMdmObjectId = ableToHaveId.Id;
        var objectIdentifier = ableToHaveId.Identifier;
        // _objectsByIds is guarded by a lock on the dictionary itself, so every writer must take
        // that same lock. The indexer assignment overwrites an existing entry for the same Id
        // instead of failing on a duplicate.
        lock (_objectsByIds)
        {
            _objectsByIds[fullMdmObjectId] = objectIdentifier;
        }

        return res;
    }

    /// <inheritdoc />
    public ISession CreateSession(ApiObjectIdentifier identifier, Guid id) => new Session(_registry, _subscriptionsManager, _objectIdMapper, identifier, id);
    /// <inheritdoc />
    public ISessionObjects CreateSessionObjects(ApiObjectIdentifier identifier) => new SessionObjects(_registry, _subscriptionsManager, _objectIdMapper, identifier);
    /// <inheritdoc />
    public IFullTextIndex CreateFullTextIndex() => new FullTextIndex(_subscriptionsManager, _objectIdMapper, _registry);
    /// <inheritdoc />
    public IObjectIdMapper ObjectIdMapper => _objectIdMapper;
    /// <inheritdoc/>
    public Func<bool>? GetCheckLinkScopesFunc { get; set; }
    /// <inheritdoc />
    public IPropertyValueData CreatePropertyValueData(Common.Extensions.Model.MetaInformation.Common.PropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature)
    {
        // The concrete value-data class is chosen from the runtime type of proxy. Cases are tested
        // from top to bottom and the first match wins. Every branch passes needUseProxy, hash and
        // signature through unchanged, and only the double branch also receives _registry.
        switch (proxy)
        {
            case Common.Extensions.Model.MetaInformation.BinaryPropertyValueProxy binaryPropValue:
                return new BinaryPropertyValueData(binaryPropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.BooleanPropertyValueProxy booleanPropValue:
                return new BooleanPropertyValueData(booleanPropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.ColorPropertyValueProxy colorPropValueProxy:
                return new ColorPropertyValueData(colorPropValueProxy, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.DateTimePropertyValueProxy dateTimePropValue:
                return new DateTimePropertyValueData(dateTimePropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.DoublePropertyValueProxy doublePropValue:
                return new DoublePropertyValueData(doublePropValue, needUseProxy, hash, signature, _registry);
            case Common.Extensions.Model.MetaInformation.EnumPropertyValueProxy enumPropValue:
                return new EnumPropertyValueData(enumPropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumPropertyValueBoolProxy enumPropValueBool:
                return new EnumBoolPropertyValueData(enumPropValueBool, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumPropertyValueDoubleProxy enumPropValueDouble:
                return new EnumDoublePropertyValueData(enumPropValueDouble, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumPropertyValueIntProxy enumPropValueInt:
                return new EnumIntPropertyValueData(enumPropValueInt, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumPropertyValueStringProxy enumPropValueString:
                return new EnumStringPropertyValueData(enumPropValueString, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.GuidPropertyValueProxy guidPropValue:
                return new GuidPropertyValueData(guidPropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.ImagePropertyValueProxy imagePropValue:
                return new ImagePropertyValueData(imagePropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.IntegerPropertyValueProxy integerPropValue:
                return new IntegerPropertyValueData(integerPropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.OpticalPropertyValueProxy opticPropValue:
                return new OpticPropertyValueData(opticPropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.RtfPropertyValueProxy rtfPropValue:
                return new RtfPropertyValueData(rtfPropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.SetPropertyValueProxy setPropValue:
                return new SetPropertyValueData(setPropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.StringPropertyValueProxy stringPropValue:
                return new StringPropertyValueData(stringPropValue, needUseProxy, hash, signature);
            case Common.Extensions.Model.MetaInformation.TablePropertyValueProxy tablePropValue:
                return new TablePropertyValueData(tablePropValue, needUseProxy, hash, signature);
        }

        // A null proxy, or a proxy whose type is not listed above, matches no case and ends here.
        throw new ArgumentOutOfRangeException(nameof(proxy));
    }

    /// <inheritdoc />
    public object Create(object objectToCreate)
    {
        // A wrapper object is routed to its specific factory by runtime type. The first matching
        // case wins, so an object implementing several of these interfaces goes to the earliest
        // one. Anything unmatched, including null, falls through to CreateInner.
        switch (objectToCreate)
        {
            case Properties.Extensions.Model.Scopes.IExceptPropertyOwnerScope except:
                return CreateExceptPropertyOwnerScope(except);
            case Properties.Extensions.Model.Scopes.IIntersectPropertyOwnerScope intersect:
                return CreateIntersectPropertyOwnerScope(intersect);
            case Properties.Extensions.Model.Scopes.ILinkedWithPropertyOwnerScope linkedWith:
                return CreateLinkedWithPropertyOwnerScope(linkedWith);
            case Properties.Extensions.Model.Scopes.IUnionPropertyOwnerScope union:
                return CreateUnionPropertyOwnerScope(union);
            case Properties.Extensions.Model.Scopes.INamedPropertyOwnerScope named:
                return CreateNamedPropertyOwnerScope(named);
            case Properties.Extensions.Model.StandardReferences.IAllStandardReferences allStandardReferences:
                return CreateAllStandardReferences(allStandardReferences);
            case Properties.Extensions.Model.FullText.IFullTextSearchScope fullTextSearchScope:
                return CreateFullTextSearchScope(fullTextSearchScope);

            default:
                return CreateInner(objectToCreate);
        }
    }
    /// <inheritdoc/>
    public IFullTextSearchScope CreateFullTextSearchScope(Properties.Extensions.Model.FullText.IFullTextSearchScope wrapperFullTextSearchScope)
    {
        // Cached through Ensure and keyed by the identifier the mapper gives the wrapper scope, so
        // repeated calls for the same wrapper return the cached FullTextSearchScope.
        return Ensure(wrapperFullTextSearchScope, () =>
        {
            return new FullTextSearchScope(wrapperFullTextSearchScope, this, _subscriptionsManager, _objectIdMapper, _registry);
        });
    }
    private IAllStandardReferencesScope CreateAllStandardReferences(Properties.Extensions.Model.StandardReferences.IAllStandardReferences allStandardReferences)
    {
        // Unlike the other scope factories, this one skips Ensure, so each call builds a new
        // AllStandardReferencesScope. It reads the mapper through the ObjectIdMapper property,
        // which returns _objectIdMapper.
        return new AllStandardReferencesScope(allStandardReferences, this, _subscriptionsManager, ObjectIdMapper, _registry);
    }
    /// <inheritdoc />
    public IExceptPropertyOwnerScope CreateExceptPropertyOwnerScope(Properties.Extensions.Model.Scopes.IExceptPropertyOwnerScope wrapperExceptPropertyOwnerScope)
    {
        // The lambda runs only on a cache miss, so the scope constructor is not called when an
        // instance for this wrapper is already cached. The intersect, linked-with, union and named
        // scopes below follow the same pattern.
        return Ensure(wrapperExceptPropertyOwnerScope, () =>
        {
            return new ExceptPropertyOwnerScope(wrapperExceptPropertyOwnerScope, this, _subscriptionsManager, _objectIdMapper, _registry);
        });
    }
    /// <inheritdoc />
    public IIntersectPropertyOwnerScope CreateIntersectPropertyOwnerScope(Properties.Extensions.Model.Scopes.IIntersectPropertyOwnerScope wrapperIntersectPropertyOwnerScope)
    {
        return Ensure(wrapperIntersectPropertyOwnerScope, () =>
        {
            return new IntersectPropertyOwnerScope(wrapperIntersectPropertyOwnerScope, this, _subscriptionsManager, _objectIdMapper, _registry);
        });
    }
    /// <inheritdoc />
    public ILinkedWithPropertyOwnerScope CreateLinkedWithPropertyOwnerScope(Properties.Extensions.Model.Scopes.ILinkedWithPropertyOwnerScope wrapperLinkedWithPropertyOwnerScope)
    {
        return Ensure(wrapperLinkedWithPropertyOwnerScope, () =>
        {
            return new LinkedWithPropertyOwnerScope(wrapperLinkedWithPropertyOwnerScope, this, _subscriptionsManager, _objectIdMapper, _registry);
        });
    }
    /// <inheritdoc />
    public IUnionPropertyOwnerScope CreateUnionPropertyOwnerScope(Properties.Extensions.Model.Scopes.IUnionPropertyOwnerScope wrapperUnionPropertyOwnerScope)
    {
        return Ensure(wrapperUnionPropertyOwnerScope, () =>
        {
            return new UnionPropertyOwnerScope(wrapperUnionPropertyOwnerScope, this, _subscriptionsManager, _objectIdMapper, _registry);
        });
    }
    /// <inheritdoc />
    public INamedPropertyOwnerScope CreateNamedPropertyOwnerScope(Properties.Extensions.Model.Scopes.INamedPropertyOwnerScope wrapperNamedPropertyOwnerScope)
    {
        // Create reaches this method only after the except, intersect, linked-with and union
        // checks have all failed for the object.
        return Ensure(wrapperNamedPropertyOwnerScope, () =>
        {
            return new NamedPropertyOwnerScope(wrapperNamedPropertyOwnerScope, this, _subscriptionsManager, _objectIdMapper, _registry);
        });
    }
    /// <summary>
    /// Функция получения проверяющего права экземпляра колбака.
    /// </summary>
    public Func<Common.Extensions.Model.ICheckProtectionCallback>? CheckProtectionCallbackFunc { get; set; }

    /// <summary>
    /// Composite dictionary key that pairs a property value identifier with a measure unit
    /// identifier. Two keys are equal only when both parts are equal, which means the same property
    /// and the same unit.
    /// </summary>
    private readonly struct DoubleIdentifier : IEquatable<DoubleIdentifier>
    {
        private readonly ApiObjectIdentifier _propValueIdentifier;
        private readonly ApiObjectIdentifier _measureUnitIdentifier;
        private readonly int _hash;
        public DoubleIdentifier(ApiObjectIdentifier propValueIdentifier, ApiObjectIdentifier measureUnitIdentifier)
        {
            _propValueIdentifier = propValueIdentifier;
            _measureUnitIdentifier = measureUnitIdentifier;
            // The hash can be computed once here because both fields are readonly and are assigned
            // only in this constructor.
            _hash = HashCode.Combine(_propValueIdentifier, _measureUnitIdentifier);
        }

        /// <inheritdoc />
        public bool Equals(DoubleIdentifier other) => _propValueIdentifier.Equals(other._propValueIdentifier) && _measureUnitIdentifier.Equals(other._measureUnitIdentifier);
        /// <inheritdoc />
        public override bool Equals(object obj) => obj is DoubleIdentifier other && Equals(other);
        /// <inheritdoc />
        public override int GetHashCode() => _hash;
    }

    /// <inheritdoc />
    public IDoublePropertyValue CreateDoublePropertyValue(Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyValue wrapperDoublePropertyValue, Measurements.Extensions.Model.IMeasureUnit? measureUnit)
    {
        // The identifier is computed before Ensure so that the cache lookup and the new
        // DoublePropertyValue share it. With a measure unit it is the synthetic identifier;
        // without one it is the property's own mapped identifier.
        var objectIdentifier = GetDoublePropertyValueIdentifier(wrapperDoublePropertyValue, measureUnit);
        return Ensure(objectIdentifier, () =>
        {
            // CreateMeasureUnit runs only on a cache miss, inside the delegate, and wraps the same
            // measureUnit that was used to form the identifier.
            return new DoublePropertyValue(wrapperDoublePropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper, objectIdentifier, CreateMeasureUnit(measureUnit));
        });
    }

    /// <inheritdoc/>
    public ApiObjectIdentifier GetDoublePropertyValueIdentifier(Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyValue propertyValue, Measurements.Extensions.Model.IMeasureUnit? measureUnit)
    {
        // When there is no measure unit, the mapped property identifier itself is the result, so
        // all unit-less requests for a property share one cache entry.
        Common.Model.Identifier wrapperProperty = propertyValue.Identifier;
        var propertyIdentifier = ObjectIdMapper.ToFullMdmApiObjectIdentifier(wrapperProperty);
        if (measureUnit is null)
        {
            return propertyIdentifier;
        }

        Common.Model.Identifier wrapperMeasureUnit = measureUnit.Identifier;
        var measureUnitIdentifier = ObjectIdMapper.ToFullMdmApiObjectIdentifier(wrapperMeasureUnit);
        var doublePropValueIdentifier = new DoubleIdentifier(propertyIdentifier, measureUnitIdentifier);
        // The lookup and the insert happen under one lock on _doublePropValueIdentifiers, so two
        // threads asking for the same pair cannot each allocate a separate identifier.
        lock (_doublePropValueIdentifiers)
        {
            if (_doublePropValueIdentifiers.TryGetValue(doublePropValueIdentifier, out var propValuesIdentifier))
            {
                return propValuesIdentifier;
            }

            // A fresh id is drawn from the shared object id generator for the DoublePropertyValue
            // object type and negated, while the identifier keeps the property's ObjectType. For
            // example, if the generator returns 42, the pair maps to (property's ObjectType, -42).
            // Later calls with the same property and unit return that stored value without drawing
            // another id.
            var objectId = _registry.PropertiesModelRegistry.CommonModelRegistry.ObjectIdGenerator.GetNextObjectId((int) Enums.ObjectType.DoublePropertyValue);
            propValuesIdentifier = new ApiObjectIdentifier(propertyIdentifier.ObjectType, -objectId);
            _doublePropValueIdentifiers.Add(doublePropValueIdentifier, propValuesIdentifier);
            return propValuesIdentifier;
        }
    }
}
