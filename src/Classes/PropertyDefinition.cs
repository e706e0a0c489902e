/*
 * Adapts a wrapped engine property definition to the API object model. Reads go straight to the
 * wrapped definition, while edits (name, code, description, type change, move, delete) go through
 * the registry's event loggers as delegates together with old and new values. Assigning a value to
 * an owner starts in the public AssignPropertyValue overloads and reaches one of two final
 * InnerAssignPropertyValue methods. These compare the current value and measure unit with the new
 * ones, log only a real change, and otherwise assign silently. PropertyDefinitionMetadata turns
 * the engine's comparison metadata into operation and option objects, each linked back to its
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Api.Service.Internal.Security;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Definitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using IContractPropertySource = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractPropertySource;
using ITablePropertyRow = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyRow;
using ITablePropertyValueColumn = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValueColumn;
using IProperty = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
  /// <summary>
  /// Abstract base for the API property definitions. Subclasses supply the value conversions to and
  /// from ApiPropValueData and may turn on value hashing through UseValueHash. Everything else is
  /// shared here and forwarded to WrapperPropertyDefinition.
  /// </summary>
  [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
  internal abstract class PropertyDefinition :
    ApiObject,
    Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition
  {
    /// <summary>
    /// Factory used to wrap engine objects such as groups, and to build the contracts collection
    /// member on first use.
    /// </summary>
    private readonly IFullMdmFactory _factory;

    /// <summary>
    /// Cache for the contracts collection member; it stays null until
    /// ContractsWhereThisPropertyDefinitionIsUsed is first read.
    /// </summary>
    private ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract> _contractsWhereThisPropertyDefinitionIsUsedMember;

    /// <summary>
    /// Converts a value for serialization; each concrete definition type gives its own form,
    /// usually through CreateApiPropValueData.
    /// </summary>
    public abstract ApiPropValueData ToApiPropValueDataSerialize(IPropertyValueData propertyValue);

    /// <summary>
    /// Reverse of the serializing conversion; turns the raw object received back into property
    /// value data.
    /// </summary>
    public abstract IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue);

    public abstract ApiPropValueData ToApiPropValueData(IPropertyValueData propertyValue);

    /// <summary>
    /// The value data of this definition's type; only definitions that compare values by hash
    /// (UseValueHash) send the value's hash with it.
    /// </summary>
    protected ApiPropValueData CreateApiPropValueData(IPropertyValueData propertyValue, object valueData) => new ApiPropValueData(this.Type, this.UseValueHash() ? new Welletec.Polynom.Common.Values.ValueHash(propertyValue.Hash, propertyValue.Signature) : null, valueData);

    /// <summary>
    /// Stores the wrapped definition and the factory before subscribing, because the subscription
    /// and the identifier both read WrapperPropertyDefinition.
    /// </summary>
    public PropertyDefinition(
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition wrapperPropertyDefinition,
      IFullMdmFactory factory,
      IFullMdmRegistry registry,
      ISubscriptionsManager subscriptionsManager,
      IObjectIdMapper objectIdMapper)
      : base(subscriptionsManager, objectIdMapper, registry)
    {
      this.WrapperPropertyDefinition = wrapperPropertyDefinition;
      this._factory = factory;
      // Subscribes to the wrapped definition at the highest priority in reloadable mode.
      // OnEventProcessingOverride below reacts to its OwnerGroup events.
      this.MainPropertySubscriber.SubscribeTo((IPublisher) this.WrapperPropertyDefinition, new SubscriptionInfo(SubscriptionPriority.Highest), SubscriptionMode.Reloadable);
      ObjectType result;
      // The identifier is set only if "PropertyDefinition" parses as an ObjectType; when it does
      // not, the constructor returns and Identifier keeps its default.
      if (!Enum.TryParse<ObjectType>("PropertyDefinition", out result))
        return;
      // The identifier pairs the parsed object type with the wrapped definition's ObjectId.
      this.Identifier = new ApiObjectIdentifier(result, this.WrapperPropertyDefinition.ObjectId);
    }

    /// <summary>
    /// Builds the collection member on the first read and reuses the cached member afterwards, so
    /// every read returns the same wrapped collection.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract> ContractsWhereThisPropertyDefinitionIsUsed => (this._contractsWhereThisPropertyDefinitionIsUsedMember ?? (this._contractsWhereThisPropertyDefinitionIsUsedMember = this._factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract>(this.WrapperPropertyDefinition.ContractsWhereThisPropertyDefinitionIsUsed, this, "ContractsWhereThisPropertyDefinitionIsUsed"))).Collection;

    /// <summary>
    /// Converts the engine's type enum on every read; nothing is cached.
    /// </summary>
    public PropertyType Type => EnumConverter.ToPropertyType(this.WrapperPropertyDefinition.Type);

    [MetaMemberType(MemberTypes.Role)]
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropDefGroup OwnerGroup
    {
      // The factory wraps the engine group; the `as` cast yields null when the wrapped result is
      // not a property definition group.
      get => this._factory.Create(this.WrapperPropertyDefinition.OwnerGroup) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropDefGroup;
      // A null value passes null through to the wrapped definition, because of the
      // null-conditional access.
      set => this.WrapperPropertyDefinition.OwnerGroup = value?.WrapperPropDefGroup;
    }

    public string AbsoluteCode => this.WrapperPropertyDefinition.AbsoluteCode;

    public IBaseGroup OwnerBaseGroup
    {
      // Same wrapping as OwnerGroup, but reads the wrapped OwnerBaseGroup.
      get => this._factory.Create(this.WrapperPropertyDefinition.OwnerBaseGroup) as IBaseGroup;
      set => this.WrapperPropertyDefinition.OwnerBaseGroup = value?.WrapperBaseGroup;
    }

    public Guid Id => this.WrapperPropertyDefinition.Id;

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition { get; }

    /// <summary>
    /// These Wrapper* views are direct casts of the same wrapped object. A cast throws
    /// InvalidCastException if the wrapped definition does not implement that interface.
    /// </summary>
    public IDeleteable WrapperDeleteableApiObject => (IDeleteable) this.WrapperPropertyDefinition;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => (Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject) this.WrapperPropertyDefinition;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => (Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject) this.WrapperPropertyDefinition;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => (Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember) this.WrapperPropertyDefinition;

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => (Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier) this.WrapperPropertyDefinition;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => (Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId) this.WrapperPropertyDefinition;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => (Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName) this.WrapperPropertyDefinition;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => (Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName) this.WrapperPropertyDefinition;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => (Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription) this.WrapperPropertyDefinition;

    /// <summary>
    /// Storage type and write access come from the wrapped definition seen as IStoreable.
    /// </summary>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(((IStoreable) this.WrapperPropertyDefinition).StorageType);

    public override bool WrapperWriteAccess => ((IStoreable) this.WrapperPropertyDefinition).WriteAccess;

    /// <summary>
    /// A null destination passes a null group to the wrapped CanMoveTo.
    /// </summary>
    public bool CanMoveTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropDefGroup destinationPropDefGroup) => this.WrapperPropertyDefinition.CanMoveTo((IDefinitionGroup) destinationPropDefGroup?.WrapperPropDefGroup);

    /// <summary>
    /// Gives false only when the wrapped definition is null. A non-null object that is not
    /// IAbleToDie makes the direct cast throw instead.
    /// </summary>
    public override bool WrapperIsAlive() => ((IAbleToDie) this.WrapperPropertyDefinition)?.IsAlive ?? false;

    /// <summary>
    /// The base class signs first, then the wrapped model object signs its own derived members.
    /// </summary>
    public override void WrapperSignAllDerived()
    {
      base.WrapperSignAllDerived();
      ((IModelObject) this.WrapperPropertyDefinition)?.SignAllDerived();
    }

    /// <summary>
    /// Both loggers are read from the registry on each access, so a replaced EventLoggersSource
    /// takes effect at once.
    /// </summary>
    private PropertyDefinitionLogger PropertyDefinitionLogger => this.Registry.EventLoggersSource.PropertyDefinitionLogger;

    private PropertyOwnerLogger PropertyOwnerLogger => this.Registry.EventLoggersSource.PropertyOwnerLogger;

    /// <summary>
    /// Defaults to false; CreateApiPropValueData sends a ValueHash only for subclasses that return
    /// true.
    /// </summary>
    public virtual bool UseValueHash() => false;

    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public virtual Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureUnit DefaultMeasureUnit => null;

    /// <summary>
    /// Wraps every engine statistic item through the factory and returns a new list on each read.
    /// </summary>
    public IReadOnlyList<IStatisticItem> Statistic => this.WrapperPropertyDefinition.Statistic.Select<Welletec.Polynom.Wrapper.Common.Extensions.Statistic.IStatisticItem, IStatisticItem>(s => this.Registry.Factory.CreateStatisticItem(s)).ToList<IStatisticItem>();

    [GenerationOptions(GenerationOptions.ShouldNotBeGeneratedInApi)]
    public bool CheckPropValueExists(int hash, Guid bigHash) => this.Registry.PropertiesModelRegistry.CheckPropValueExists(this.WrapperPropertyDefinition, hash, bigHash);

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition ChangeType(PropertyType newType) => (Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition) this.Registry.Factory.Create(this.PropertyDefinitionLogger.LogTypeChanging((propertyDefinition, type) => this.Registry.PropertiesModelRegistry.MdmPackageRegistry.MdmManager.ChangeType(propertyDefinition, type), this.WrapperPropertyDefinition, EnumConverter.FromPropertyType(newType)));

    /// <summary>
    /// The metadata of the wrapped definition, wrapped by the factory like the comparing condition
    /// metadata.
    /// </summary>
    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinitionMetadata GetMetadata() => this.Registry.Factory.Create(this.WrapperPropertyDefinition.Meta) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinitionMetadata;

    /// <summary>
    /// Asks MdmManager with the same converted type that ChangeType uses, but logs nothing. It can
    /// be checked before calling ChangeType.
    /// </summary>
    public bool CanChangeType(PropertyType newType) => this.Registry.PropertiesModelRegistry.MdmPackageRegistry.MdmManager.CanChangeType(this.WrapperPropertyDefinition, EnumConverter.FromPropertyType(newType));

    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue AssignPropertyValue(
      Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValueOwner owner,
      Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract,
      IPropertyValueData data)
    {
      // With no contract, the definition itself is the qualifier. With a contract, the registry
      // finds the not-linked qualifier that pairs the contract with this definition.
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier propertyQualifier = contract == null ? this.WrapperPropertyDefinition : this.Registry.PropertiesModelRegistry.OwnershipPackageRegistry.DetectNotLinkedPropertyQualifier(contract.WrapperContract, this.WrapperPropertyDefinition);
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit outMeasureUnit;
      // The measure unit that comes back is not used here; only the wrapped property value is.
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue propertyValue = this.AssignPropertyValue(owner.WrapperPropertyValueOwner, propertyQualifier, data, out outMeasureUnit);
      return (Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue) this.Registry.Factory.Create(propertyValue);
    }

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue AssignPropertyValue(
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner owner,
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier propertyQualifier,
      IPropertyValueData data,
      out Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit outMeasureUnit)
    {
      // Public entry for engine-level callers, who also receive the measure unit the property ends
      // up with.
      return this.InnerAssignPropertyValue(owner, propertyQualifier, data, out outMeasureUnit);
    }

    private Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue InnerAssignPropertyValue(
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner owner,
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier propertyQualifier,
      IPropertyValueData data,
      out Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit outMeasureUnit)
    {
      // Null data goes down the proxy path with a null proxy and a null unit, so the old and new
      // value are compared against nothing.
      if (data == null)
        return this.AssignPropertyValue(owner, propertyQualifier, (IPropertyValueProxy) null, (Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit) null, out outMeasureUnit);
      // The definition is taken from the qualifier, not from this object, so a contract qualifier
      // decides whether units apply.
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition propDef = propertyQualifier.GetPropDef();
      // Only double definitions carry a measure unit; for every other type inMeasureUnit stays
      // null.
      bool flag = propDef is Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyDefinition;
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit inMeasureUnit = (Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit) null;
      if (flag)
      {
        // The data is cast directly to IDoublePropertyValueData, so for a double definition any
        // other data type throws InvalidCastException.
        inMeasureUnit = ((IDoublePropertyValueData) data).MeasureUnit?.WrapperMeasureUnit;
        if (inMeasureUnit == null)
        {
          // With no unit in the data, a contract property source falls back to its default unit.
          if (propertyQualifier is IContractPropertySource contractPropertySource)
          {
            inMeasureUnit = contractPropertySource.DefaultMeasureUnit;
            // For a table row, the unit of the column whose definition column is this source
            // replaces the default. First throws InvalidOperationException if no column matches.
            if (owner is ITablePropertyRow tablePropertyRow)
              inMeasureUnit = tablePropertyRow.OwningValue.Columns.First<ITablePropertyValueColumn>(valueColumn => valueColumn.TablePropertyDefinitionColumn == contractPropertySource).MeasureUnit;
          }
        }
      }
      // Data flagged NeedUseProxy is assigned from its proxy. Other data is resolved to an
      // existing stored value by hash and signature.
      if (data.NeedUseProxy)
        return this.InnerAssignPropertyValue(owner, propertyQualifier, (IPropertyValueProxy) data.Proxy, inMeasureUnit, out outMeasureUnit);
      // The stored value is looked up for propDef, the definition taken from the qualifier.
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue propValue = this.Registry.PropertiesModelRegistry.GetPropValue(propDef, data.Hash, data.Signature);
      return this.InnerAssignPropertyValue(owner, propertyQualifier, propValue, inMeasureUnit, out outMeasureUnit);
    }

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue AssignPropertyValue(
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner owner,
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier propertyQualifier,
      IPropertyValueProxy proxy,
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit inMeasureUnit,
      out Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit outMeasureUnit)
    {
      // Public entry for assigning a proxy directly; the caller supplies the unit.
      return this.InnerAssignPropertyValue(owner, propertyQualifier, proxy, inMeasureUnit, out outMeasureUnit);
    }

    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue AssignPropertyValue(
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner owner,
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier propertyQualifier,
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue propertyValue,
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit inMeasureUnit,
      out Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit outMeasureUnit)
    {
      // Public entry for assigning an existing stored value directly.
      return this.InnerAssignPropertyValue(owner, propertyQualifier, propertyValue, inMeasureUnit, out outMeasureUnit);
    }

    private Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue InnerAssignPropertyValue(
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner owner,
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier propertyQualifier,
      IPropertyValueProxy propValueProxy,
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit inMeasureUnit,
      out Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit outMeasureUnit)
    {
      // Creates the owner's property for the qualifier with events raised and native handling
      // forced. Both final assign methods use the same options.
      IProperty property = this.Registry.PropertiesModelRegistry.OwnershipPackageRegistry.CreateProperty(owner, propertyQualifier, OwnerPropertyOptions.RaiseEvents | OwnerPropertyOptions.ForceUseNative);
      // The current value becomes a proxy, so it can be compared by Equals with the new proxy.
      Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyValueProxy valueProxy = property.Value?.ToProxy();
      IPropertyValueProxy propertyValueProxy = propValueProxy;
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit measureUnit1 = property.MeasureUnit;
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit measureUnit2 = inMeasureUnit;
      // A change in either the value or the unit is logged. For example, the same proxy with the
      // unit changed from one unit to another still takes the logging branch. When both match, the
      // value is assigned directly without logging.
      if (!object.Equals((object) valueProxy, (object) propertyValueProxy) || !object.Equals((object) measureUnit1, (object) measureUnit2))
      {
        // The logger gets the old and new proxy and unit, plus a delegate that assigns the new
        // proxy with the unit the logger passes into it as setMeasureUnit.
        this.PropertyOwnerLogger.LogPropertyValueChanging((Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner _, Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier _, IPropertyValueProxy _, Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit setMeasureUnit) => property.Assign(propValueProxy, setMeasureUnit), owner, property.Qualifier, (IPropertyValueProxy) valueProxy, measureUnit1, (IPropertyValueProxy) propertyValueProxy, measureUnit2);
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract contract = property.Contract;
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition definition = property.Definition;
        // Only some built-in concept and definition pairs are registered as manually modified; see
        // IsAbleToManualOverride.
        if (this.IsAbleToManualOverride(contract, definition))
          this.Registry.PropertiesModelRegistry.RegisterManualModifiedObject((IModelObject) owner, (IModelObject) property.Definition);
      }
      else
        property.Assign(propValueProxy, measureUnit2);
      // The unit is read after assigning, so the caller gets the unit the property actually holds.
      outMeasureUnit = property.MeasureUnit;
      return property.Value;
    }

    private Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue InnerAssignPropertyValue(
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner owner,
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier propertyQualifier,
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue propertyValue,
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit inMeasureUnit,
      out Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit outMeasureUnit)
    {
      IProperty property = this.Registry.PropertiesModelRegistry.OwnershipPackageRegistry.CreateProperty(owner, propertyQualifier, OwnerPropertyOptions.RaiseEvents | OwnerPropertyOptions.ForceUseNative);
      // The old value as a proxy, for comparison with the new one.
      Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyValueProxy propertyValueProxy1 = property.Value?.ToProxy();
      // A null stored value gives a null new proxy, so a current value compared with it counts as
      // a change.
      Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyValueProxy newPropertyValueProxy = propertyValue != null ? propertyValue.ToProxy() : (Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyValueProxy) null;
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit measureUnit1 = property.MeasureUnit;
      // The unit compared is the one DetectMeasureUnit derives from inMeasureUnit. The assignment
      // itself still passes inMeasureUnit.
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit measureUnit2 = property.DetectMeasureUnit(inMeasureUnit);
      if (!object.Equals((object) propertyValueProxy1, (object) newPropertyValueProxy) || !object.Equals((object) measureUnit1, (object) measureUnit2))
      {
        // The logger gets the old and new proxy and the detected unit. Its delegate ignores the
        // arguments it is passed and assigns the new proxy with inMeasureUnit.
        this.PropertyOwnerLogger.LogPropertyValueChanging((Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner _, Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier _, IPropertyValueProxy _, Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit _) => property.Assign((IPropertyValueProxy) newPropertyValueProxy, inMeasureUnit), owner, propertyQualifier, (IPropertyValueProxy) propertyValueProxy1, measureUnit1, (IPropertyValueProxy) newPropertyValueProxy, measureUnit2);
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract contract = property.Contract;
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition definition = property.Definition;
        // Same manual-override registration as in the proxy path.
        if (this.IsAbleToManualOverride(contract, definition))
          this.Registry.PropertiesModelRegistry.RegisterManualModifiedObject((IModelObject) owner, (IModelObject) property.Definition);
      }
      else
        property.Assign(propertyValue, inMeasureUnit);
      // The unit is read back after the assignment, as in the proxy path.
      outMeasureUnit = property.MeasureUnit;
      return property.Value;
    }

    /// <summary>
    /// True only when both hold. The contract must be the Element, Document, Group or Viewpoint
    /// concept, and the definition must be Creator, DateOfCreation, Editor or DateOfLastChange. For
    /// example, Editor on the Document concept gives true, while Editor under any other contract
    /// gives false.
    /// </summary>
    private bool IsAbleToManualOverride(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract contract, Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition definition)
    {
      // Both registries are taken from the properties registry, which holds the built-in concepts
      // and definitions compared against below.
      IConceptsPackageRegistry conceptsPackageRegistry = this.Registry.PropertiesModelRegistry.ConceptsPackageRegistry;
      IPropertyDefinitionsPackageRegistry definitionsPackageRegistry = this.Registry.PropertiesModelRegistry.PropertyDefinitionsPackageRegistry;
      return (contract == conceptsPackageRegistry.ElementConcept || contract == conceptsPackageRegistry.DocumentConcept || contract == conceptsPackageRegistry.GroupConcept || contract == conceptsPackageRegistry.ViewpointConcept) && (definition == definitionsPackageRegistry.Creator || definition == definitionsPackageRegistry.DateOfCreationPropDef || definition == definitionsPackageRegistry.Editor || definition == definitionsPackageRegistry.DateOfLastChangePropDef);
    }

    public bool DeleteOwnProperty(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner owner)
    {
      // Builds the direct property of this definition on the owner, with no contract qualifier.
      // The owner is cast to IPropertyValueOwner.
      Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IDirectProperty directProperty = this.Registry.PropertiesModelRegistry.OwnershipPackageRegistry.ModelObjectsFactory.CreateDirectProperty((Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner) owner, this.WrapperPropertyDefinition, OwnerPropertyOptions.RaiseEvents | OwnerPropertyOptions.ForceUseNative);
      // The current value and unit are taken before deleting, so the logger can report them as the
      // old state.
      Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyValueProxy valueProxy = ((IProperty) directProperty).Value?.ToProxy();
      Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit measureUnit = ((IProperty) directProperty).MeasureUnit;
      // Records whether a value existed before deleting; this becomes the result.
      bool flag = (object) ((IProperty) directProperty).Value != null;
      // Logged with a null new value and a null unit, and a delegate that deletes the value.
      this.PropertyOwnerLogger.LogPropertyValueChanging((Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner _, Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier _, IPropertyValueProxy _, Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit _) => ((IProperty) directProperty).DeleteValue(), (Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner) owner, (Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier) this.WrapperPropertyDefinition, (IPropertyValueProxy) valueProxy, measureUnit, (IPropertyValueProxy) null, (Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit) null);
      ((IProperty) directProperty).DeleteValue();
      // False means the owner had no value for this definition before the call.
      return flag;
    }

    [GenerationOptions(GenerationOptions.ShouldNotBeGeneratedInApi)]
    public bool CheckHasValues() => this.WrapperPropertyDefinition.HasValues;

    [MetaMemberType(MemberTypes.Derived)]
    public bool HasValues => this.WrapperPropertyDefinition.HasValues;

    /// <summary>
    /// The definition's default value, as new data that is assigned from its proxy.
    /// </summary>
    [MetaMemberType(MemberTypes.Derived)]
    public IPropertyValueData DefaultPropertyValue
    {
      get
      {
        // The wrapped definition builds a default proxy; the result is cast to the concrete proxy
        // class.
        Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyValueProxy proxy = (Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyValueProxy) this.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
        // No default gives null. Otherwise the data is built from the proxy with the proxy's own
        // hash and signature.
        return proxy == null ? null : this.Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
      }
    }

    /// <summary>
    /// The base processing runs first. Only a PropertyEvent naming "OwnerGroup" goes further; every
    /// other event stops here.
    /// </summary>
    protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
    {
      base.OnEventProcessingOverride(publisher, @event);
      if (!object.Equals((@event as PropertyEvent)?.PropertyName, "OwnerGroup"))
        return;
      // Both OwnerGroup and OwnerBaseGroup are announced, so listeners to either one refresh.
      this.OnPropertyChanged("OwnerGroup");
      this.OnPropertyChanged("OwnerBaseGroup");
    }

    public string Name
    {
      get => this.WrapperPropertyDefinition.Name;
      set
      {
        // An unchanged name is not written and not logged; a changed name is set only through the
        // logger delegate, with old and new values.
        string name = this.Name;
        if (name == value)
          return;
        this.PropertyDefinitionLogger.LogPropertyEditing<string>((propertyDefinition, _, newValue) => propertyDefinition.Name = newValue, this.WrapperPropertyDefinition, StringResources.Name, name, value);
      }
    }

    public string Code
    {
      get => this.WrapperPropertyDefinition.Code;
      set
      {
        // Same pattern as Name: compare first, then edit through the logger.
        string code = this.Code;
        if (code == value)
          return;
        this.PropertyDefinitionLogger.LogPropertyEditing<string>((propertyDefinition, _, newValue) => propertyDefinition.Code = newValue, this.WrapperPropertyDefinition, StringResources.Code, code, value);
      }
    }

    [GenerationOptions(GenerationOptions.IsRtf)]
    public string Description
    {
      get => this.WrapperPropertyDefinition.Description;
      set
      {
        // Unlike Name and Code, this goes through LogPropertyEditingWithoutValues.
        string description = this.Description;
        if (description == value)
          return;
        this.PropertyDefinitionLogger.LogPropertyEditingWithoutValues<string>((propertyDefinition, _, newValue) => propertyDefinition.Description = newValue, this.WrapperPropertyDefinition, StringResources.Description, description, value);
      }
    }

    /// <summary>
    /// Deletion runs as a delegate handed to the logger together with the definition.
    /// </summary>
    public void Delete() => this.PropertyDefinitionLogger.LogDeleting(() => this.WrapperPropertyDefinition.Delete(), this.WrapperPropertyDefinition);

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void MoveTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropDefGroup destinationPropDefGroup) => this.PropertyDefinitionLogger.LogMoving((propertyDefinition, _, newValue) => propertyDefinition.MoveTo(newValue), this.WrapperPropertyDefinition, this.WrapperPropertyDefinition.OwnerGroup, destinationPropDefGroup.WrapperPropDefGroup);
  }
  /// <summary>
  /// What a property type offers for comparison, read from the engine's metadata of the type. Each
  /// operation refers back to this metadata, and each option to its operation.
  /// </summary>
  internal class PropertyDefinitionMetadata : Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinitionMetadata
  {
    /// <summary>
    /// Builds the operation list once, at construction. Later changes to the engine metadata are
    /// not seen in CompareOperationsMetadata.
    /// </summary>
    public PropertyDefinitionMetadata(Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.IPropertyDefinitionMetadata wrapperPropertyDefinitionMetadata)
    {
      this.WrapperPropertyDefinitionMetadata = wrapperPropertyDefinitionMetadata;
      // Each operation gets this instance as its parent.
      this.CompareOperationsMetadata = wrapperPropertyDefinitionMetadata.ComparisonOperations.Select<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ComparisonOperationMetadata, ICompareOperationMetadata>(operation => new OperationMetadata(this, operation)).ToList();
    }

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.IPropertyDefinitionMetadata WrapperPropertyDefinitionMetadata { get; }

    public PropertyType PropertyType => EnumConverter.ToPropertyType(this.WrapperPropertyDefinitionMetadata.PropertyDefinitionType);

    public bool IsComparable => this.WrapperPropertyDefinitionMetadata.IsComparable;

    public string DisplayName => this.WrapperPropertyDefinitionMetadata.DisplayName;

    public IList<ICompareOperationMetadata> CompareOperationsMetadata { get; }

    /// <summary>
    /// One comparison operation of a property type, holding its number, display name and options.
    /// </summary>
    private class OperationMetadata : ICompareOperationMetadata
    {
      public OperationMetadata(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinitionMetadata propertyDefinitionMetadata, Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ComparisonOperationMetadata operation)
      {
        this.PropertyDefinitionMetadata = propertyDefinitionMetadata;
        // Keeps the operation's raw integer; IsNullValue compares it with
        // CompareOperation.NullValue.
        this.Operation = operation.Value;
        this.DisplayName = operation.Name;
        // Options are built once, each pointing back to this operation.
        this.CompareOptionsMetadata = operation.Options.Select<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ComparisonOptionMetadata, ICompareOptionMetadata>(option => new OptionMetadata { CompareOperationMetadata = this, Option = option.Value, DisplayName = option.Name }).ToList();
      }

      public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinitionMetadata PropertyDefinitionMetadata { get; }

      public int Operation { get; }

      /// <summary>
      /// True only when the operation number equals the NullValue comparison.
      /// </summary>
      public bool IsNullValue => this.Operation == (int) CompareOperation.NullValue;

      public string DisplayName { get; }

      public IList<ICompareOptionMetadata> CompareOptionsMetadata { get; }
    }

    /// <summary>
    /// Plain holder for one option; Option and DisplayName are init-only, and the parent link stays
    /// settable.
    /// </summary>
    private class OptionMetadata : ICompareOptionMetadata
    {
      public ICompareOperationMetadata CompareOperationMetadata { get; set; }

      public int Option { get; init; }

      public string DisplayName { get; init; }
    }
  }
}
