/*
 * Adapts a lower-layer table property definition wrapper to the FullMdm interfaces. The
 * constructor stores the wrapper and factory, subscribes the main property subscriber to the
 * wrapper and sets the identifier. After that, most members pass null-tolerant unwrapped arguments
 * to the wrapper and turn the results back into FullMdm objects through a factory. Collections are
 * built lazily once and cached. Property-source creation goes through the wrapper contract under a
 * storage-type guard and is routed through the concept logger. Table value data is built from
 * proxies of jagged value arrays.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class
        TablePropertyDefinition : PropertyDefinition, ITablePropertyDefinition, IContract, ICodeableApiObject,
            IAbsoluteCodeableApiObject
    {
        /// <summary>
        /// Used for the lazily built collection members and for wrapping the results of the lookup
        /// methods; the value and source creation paths use Registry.Factory instead.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Each of these three members stays null until its matching collection property is first
        /// read, and is then built once and reused.
        /// </summary>
        private ICollectionWrappingMember<ITablePropertyDefinitionColumn> _columnsMember;
        private ICollectionWrappingMember<IPropertySource> _allPropertySourcesMember;
        private ICollectionWrappingMember<IContractPropertySource> _contractPropertySourcesMember;

        public TablePropertyDefinition(
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyDefinition wrapperTablePropertyDefinition,
            IFullMdmFactory factory, IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperTablePropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperTablePropertyDefinition = wrapperTablePropertyDefinition;
            _factory = factory;
            // Subscribes at the highest priority, before the identifier is set; the subscription
            // targets the wrapper object itself.
            MainPropertySubscriber.SubscribeTo(WrapperTablePropertyDefinition, 
                new SubscriptionInfo(SubscriptionPriority.Highest));
            // The type is parsed from a fixed name, so if ObjectType has no member with that name,
            // Identifier is not assigned here.
            if (Enum.TryParse("TablePropertyDefinition", out ObjectType typeTmp))
            {
                Identifier = new ApiObjectIdentifier(typeTmp, WrapperTablePropertyDefinition.ObjectId);
            }
        }

        /// <summary>
        /// The first read creates the member from the wrapper's Columns, owned by this object and
        /// tagged with the property name, and stores it with ??=. Later reads return the Collection
        /// of that same member.
        /// </summary>
        public IModelCollection<ITablePropertyDefinitionColumn> Columns => (_columnsMember ??= _factory.CreateCollectionMember<
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyDefinitionColumn,
            ITablePropertyDefinitionColumn>(WrapperTablePropertyDefinition.Columns, 
            this, nameof(Columns))).Collection;

        public IModelCollection<IPropertySource> AllPropertySources => (_allPropertySourcesMember ??= _factory.CreateCollectionMember<
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IPropertySource,
            IPropertySource>(WrapperTablePropertyDefinition.AllPropertySources, 
            this, nameof(AllPropertySources))).Collection;

        public IModelCollection<IContractPropertySource> ContractPropertySources => (_contractPropertySourcesMember ??= _factory.CreateCollectionMember<
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractPropertySource,
            IContractPropertySource>(WrapperTablePropertyDefinition.ContractPropertySources, 
            this, nameof(ContractPropertySources))).Collection;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyDefinition WrapperTablePropertyDefinition { get; }

        /// <summary>
        /// Every Wrapper* property from here to WrapperContract returns the single
        /// WrapperTablePropertyDefinition instance, viewed through a different interface.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperTablePropertyDefinition;

        public IDeleteable WrapperDeleteableApiObject => WrapperTablePropertyDefinition;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperTablePropertyDefinition;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperTablePropertyDefinition;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperTablePropertyDefinition;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperTablePropertyDefinition;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperTablePropertyDefinition;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperTablePropertyDefinition;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperTablePropertyDefinition;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperTablePropertyDefinition;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract WrapperContract => WrapperTablePropertyDefinition;

        #region ObjectStorageType

        /// <summary>
        /// Converts the wrapper's own storage type through the ToObjectStorageType extension on
        /// each read, so nothing is cached.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperTablePropertyDefinition.StorageType.ToObjectStorageType();

        #endregion

        #region WriteAccess

        public override bool WrapperWriteAccess => WrapperTablePropertyDefinition.WriteAccess;

        #endregion

        #region GetTablePropertyDefinitionColumn
        
        /// <summary>
        /// A null propertySource is forwarded as null. The factory result is cast with as, so the
        /// method returns null rather than throwing when the factory yields no column.
        /// </summary>
        public ITablePropertyDefinitionColumn GetTablePropertyDefinitionColumn(IPropertySource propertySource)
        {
            return _factory.Create(WrapperTablePropertyDefinition.GetTablePropertyDefinitionColumn(propertySource?.WrapperPropertySource))
                as ITablePropertyDefinitionColumn;
        }        

        #endregion

        #region GetContractRealization

        /// <summary>
        /// Follows the same pattern: a null owner is forwarded as null, and a factory result of
        /// another type comes back as null.
        /// </summary>
        public IContractRealization GetContractRealization(IPropertyOwner propertyOwner)
        {
            return _factory.Create(WrapperTablePropertyDefinition.GetContractRealization(propertyOwner?.WrapperPropertyOwner))
                as IContractRealization;
        }

        #endregion

        #region CanCreatePropertySource

        /// <summary>
        /// Answers only through the wrapper. A null definition reaches it as null.
        /// </summary>
        public bool CanCreatePropertySource(IPropertyDefinition definition)
        {
            return WrapperTablePropertyDefinition
                .CanCreatePropertySource(definition?.WrapperPropertyDefinition);
        }

        #endregion

        #region CanCreatePropertySource (2)

        public bool CanCreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource)
        {
            return WrapperTablePropertyDefinition
                .CanCreatePropertySource(linkDefinitionEnd?.WrapperLinkDefinitionEnd, 
                    linkedConceptPropertySource?.WrapperConceptPropertySource);
        }

        #endregion

        #region DeletePropertySource

        /// <summary>
        /// Returns whatever the wrapper reports for the unwrapped source. A null source is
        /// forwarded as null.
        /// </summary>
        public bool DeletePropertySource(IPropertySource propertySource)
        {
            return WrapperTablePropertyDefinition.DeletePropertySource(propertySource?.WrapperPropertySource);
        }

        #endregion

        #region GetPropertySource

        /// <summary>
        /// Looks the source up by code on the wrapper, then maps it through the factory with an
        /// as-cast.
        /// </summary>
        public IPropertySource GetPropertySource(string propDefCode)
        {
            return _factory.Create(WrapperTablePropertyDefinition.GetPropertySource(propDefCode))
                as IPropertySource;
        }

        #endregion

        #region GetContractPropertySource

        public IContractPropertySource GetContractPropertySource(IPropertySource propertySource)
        {
            return _factory.Create(WrapperTablePropertyDefinition.GetContractPropertySource(propertySource?.WrapperPropertySource))
                as IContractPropertySource;
        }

        #endregion

        #region WrapperIsAlive

        /// <summary>
        /// The comparison with true makes a null wrapper, or an IsAlive that is anything but true,
        /// yield false.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperTablePropertyDefinition?.IsAlive == true;
        }

        #endregion

        #region WrapperSignAllDerived

        /// <summary>
        /// The base class marks its derived data first, then the wrapper does; a null wrapper skips
        /// only the second step.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperTablePropertyDefinition?.SignAllDerived();
        }

        #endregion

        /// <summary>
        /// Resolved from the registry on each access rather than stored.
        /// </summary>
        private ConceptLogger ConceptLogger => Registry.EventLoggersSource.ConceptLogger;
        
        #region EnsurePropertyValue

        /// <summary>
        /// The owner must also implement IPropertyOwner. The cast throws InvalidCastException
        /// otherwise, and a null owner throws when WrapperPropertyOwner is read. A null contract is
        /// forwarded as null.
        /// </summary>
        public ITablePropertyValue EnsurePropertyValue(IContract contract, IPropertyValueOwner owner)
        {
            var wrapperOwner = ((IPropertyOwner)owner).WrapperPropertyOwner;
            var valueWrapper = WrapperTablePropertyDefinition
                .EnsurePropertyValue(contract?.WrapperContract, wrapperOwner);
            
            return Registry.Factory.CreateTablePropertyValue(valueWrapper);
        }

        #endregion 

        #region RemovePropertyValue

        /// <summary>
        /// Same owner rule as EnsurePropertyValue. The result is the wrapper's boolean, unchanged.
        /// </summary>
        public bool RemovePropertyValue(IContract contract, IPropertyValueOwner owner)
        {
            var wrapperOwner = ((IPropertyOwner)owner).WrapperPropertyOwner;
            return WrapperTablePropertyDefinition
                .RemovePropertyValue(contract?.WrapperContract, wrapperOwner);
        }

        #endregion

        /// <summary>
        /// Unlike the other overloads, the arguments are dereferenced without null checks, so a
        /// null definition or link end throws NullReferenceException. Note that the wrapper
        /// receives the link end first.
        /// </summary>
        public bool CanCreatePropertySource(IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd)
        {
            return WrapperTablePropertyDefinition
                .CanCreatePropertySource(linkDefinitionEnd.WrapperLinkDefinitionEnd, definition.WrapperPropertyDefinition);
        }

        /// <summary>
        /// Refuses with a plain Exception when there is no wrapper contract or its storage type is
        /// ServerTemp. Otherwise the logger runs the creation on WrapperContract, passes that
        /// contract along with it, and hands back the new wrapper source for Registry.Factory to
        /// wrap.
        /// </summary>
        public IPropertySource CreatePropertySource(IPropertyDefinition definition, Guid? id, ObjectStorageType storageType)
        {
            if (WrapperContract is null
                || WrapperContract.StorageType == CoreObjectStorageType.ServerTemp)
                throw new Exception();

            var wrapperPropertySource = 
                ConceptLogger.LogAddingTablePropertySource(contract
                    => WrapperContract
                        .CreatePropertySource(definition.WrapperPropertyDefinition, storageType.FromObjectStorageType()),
                WrapperContract);

            return Registry.Factory.CreatePropertySource(wrapperPropertySource);
        }

        /// <summary>
        /// Same guard and logging as the overload above. Here the wrapper contract receives the
        /// link end, then the definition, then the converted storage type.
        /// </summary>
        public IPropertySource CreatePropertySource(IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd, Guid? id, ObjectStorageType storageType)
        {
            if (WrapperContract is null
                || WrapperContract.StorageType == CoreObjectStorageType.ServerTemp)
                throw new Exception();

            var wrapperPropertySource =
                ConceptLogger.LogAddingTablePropertySource(
                    contract => WrapperContract
                        .CreatePropertySource(linkDefinitionEnd.WrapperLinkDefinitionEnd, 
                            definition.WrapperPropertyDefinition, storageType.FromObjectStorageType()), 
                    WrapperContract);

            return Registry.Factory.CreatePropertySource(wrapperPropertySource);
        }

        /// <summary>
        /// Same guard and logging path. The source is created from a link end and a linked concept
        /// property source instead of a definition, and null arguments throw when unwrapped.
        /// </summary>
        public IPropertySource CreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource, Guid? id, ObjectStorageType storageType)
        {
            if (WrapperContract is null
                || WrapperContract.StorageType == CoreObjectStorageType.ServerTemp)
                throw new Exception();

            var wrapperPropertySource =
                ConceptLogger.LogAddingTablePropertySource(
                    contract => WrapperContract.CreatePropertySource(linkDefinitionEnd.WrapperLinkDefinitionEnd,
                        linkedConceptPropertySource.WrapperConceptPropertySource, storageType.FromObjectStorageType()), WrapperContract);

            return Registry.Factory.CreatePropertySource(wrapperPropertySource);
        }

        /// <summary>
        /// Requires the value to be ITablePropertyValueData, since any other kind throws
        /// InvalidCastException at the cast. Its Value, the jagged array, is what reaches
        /// CreateApiPropValueData.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.ITablePropertyValueData)propertyValue).Value);

        /// <summary>
        /// Serialization produces exactly the same data as ToApiPropValueData.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

        /// <summary>
        /// The incoming object must be an IAbstractValue[][] or the cast throws. For example, a
        /// 3-row array becomes table data with row ids 0, 1 and 2 and an empty column array.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue) => CreateTablePropertyValueData((Welletec.Polynom.Common.Values.IAbstractValue[][])propertyValue);

        /// <summary>
        /// The proxy bundles values, column settings and row ids with the common model registry.
        /// Its Hash and GetSignature result are then passed to the factory together with the flag.
        /// </summary>
        public Extensions.SpecInterfaces.ITablePropertyValueData CreateTablePropertyValueData(Welletec.Polynom.Common.Values.IAbstractValue[][] value, Extensions.SpecInterfaces.ITablePropertyValueColumnData[] columns, int[] rowIds)
        {
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.TablePropertyValueProxy(value, columns, rowIds, Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.ITablePropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// The rows keep their order as row ids, and no column settings are given.
        /// </summary>
        public Extensions.SpecInterfaces.ITablePropertyValueData CreateTablePropertyValueData(Welletec.Polynom.Common.Values.IAbstractValue[][] value) => CreateTablePropertyValueData(value, Array.Empty<Extensions.SpecInterfaces.ITablePropertyValueColumnData>(), System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Range(0, value.Length)));

        /// <summary>
        /// Builds a standalone column settings object; nothing here checks width or links it to
        /// this definition.
        /// </summary>
        public Extensions.SpecInterfaces.ITablePropertyValueColumnData CreateTablePropertyValueColumnData(IFormula formula, IMeasureUnit measureUnit, int width, bool isFormulaOverriddenByNull) => new Extensions.Manual.SpecClasses.TablePropertyValueColumnData { Formula = formula, MeasureUnit = measureUnit, Width = width, IsFormulaOverriddenByNull = isFormulaOverriddenByNull };

        /// <summary>
        /// Delegates to the base AssignPropertyValue and casts the result. That cast throws
        /// InvalidCastException if the assigned value is not a table value.
        /// </summary>
        public Interfaces.ITablePropertyValue AssignTablePropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.ITablePropertyValueData data) => (Interfaces.ITablePropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
