/*
 * Wraps a set-type property definition from the properties wrapper layer, exposes its items as API
 * objects, and converts set values to and from the API value form. The constructor subscribes to
 * the wrapped definition and sets Identifier in the same way as the other wrappers. AddItem adds
 * the item to the wrapped definition first and only then wraps the result through the factory.
 * Incoming raw values are taken as a sequence of strings, copied into a HashSet, turned into
 * EnumItems inside a SetPropertyValueProxy, and then handed to the registry factory to become
 * value data. The three AssignSetPropertyValue overloads all end in the base AssignPropertyValue.
 */
#pragma warning disable IDE0005
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Classes;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using System;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Api.Service.Internal.Session;
using Welletec.Polynom.Logging;
using Welletec.Polynom.Properties.Errors.Helpers;
using Welletec.Polynom.Properties.Service.Internal.PropertiesManagement;
using Welletec.Polynom.Wrapper.Properties;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class SetPropertyDefinition : SimpleRowPropertyDefinition, ISetPropertyDefinition
    {
        /// <summary>
        /// Used both to build the Items collection member and to wrap each item returned by
        /// AddItem.
        /// </summary>
        private readonly IFullMdmFactory _factory;
    
        /// <summary>
        /// Null until Items is first read. It is then created once and reused, so every later read
        /// returns the same collection.
        /// </summary>
        private ICollectionWrappingMember<ISetPropertyDefinitionItem> _itemsMember;
    
        public SetPropertyDefinition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinition wrapperSetPropertyDefinition,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper) : base(wrapperSetPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperSetPropertyDefinition = wrapperSetPropertyDefinition;
            _factory = factory;
            // Subscribes at value priority before the identifier is resolved, whatever the outcome
            // of the parse.
            MainPropertySubscriber.SubscribeTo(WrapperSetPropertyDefinition, new SubscriptionInfo(SubscriptionPriority.Value));

            // The case-sensitive parse of the class name decides whether Identifier is set at all.
            // If ObjectType has no member with this exact name, Identifier keeps the value the
            // base constructor set.
            if (Enum.TryParse(nameof(SetPropertyDefinition), out ObjectType objType))
            {
                // Uses the wrapped definition's ObjectId, so two wrappers of the same definition
                // get equal identifiers.
                Identifier = new ApiObjectIdentifier(objType, WrapperSetPropertyDefinition.ObjectId);
            }
        }

        #region Implementation of ISetPropertyDefinition

        /// <inheritdoc/>
        public IModelCollection<ISetPropertyDefinitionItem> Items => (_itemsMember ?? (_itemsMember =
            _factory.CreateCollectionMember<Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinitionItem, ISetPropertyDefinitionItem>(WrapperSetPropertyDefinition.Items, this, nameof(Items)))).Collection;
    
        #endregion
        #region Extensions Members
        /// <inheritdoc cref="SetPropertyDefinition"/>
        public Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinition WrapperSetPropertyDefinition { get; }
    
        #region Implementation of ISimpleRowPropertyDefinition

        /// <inheritdoc cref="ISimpleRowPropertyDefinition"/>
        public Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.ISimpleRowPropertyDefinition WrapperSimpleRowPropertyDefinition => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of IRowPropertyDefinition

        /// <inheritdoc cref="IRowPropertyDefinition"/>
        public Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinition WrapperRowPropertyDefinition => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of IPropertyDefinition

        /// <inheritdoc cref="IPropertyDefinition"/>
        public Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of IDeleteableApiObject

        /// <inheritdoc cref="IDeleteableApiObject"/>
        public IDeleteable WrapperDeleteableApiObject => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of ICodeableApiObject

        /// <inheritdoc cref="ICodeableApiObject"/>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of IAbsoluteCodeableApiObject

        /// <inheritdoc cref="IAbsoluteCodeableApiObject"/>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of IBaseGroupMember

        /// <inheritdoc cref="IBaseGroupMember"/>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of IPropertyQualifier

        /// <inheritdoc cref="IPropertyQualifier"/>
        public Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of IAbleToHaveId

        /// <inheritdoc cref="IAbleToHaveId"/>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of IAbleToHaveChangeableName

        /// <inheritdoc cref="IAbleToHaveChangeableName"/>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of IAbleToHaveName

        /// <inheritdoc cref="IAbleToHaveName"/>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperSetPropertyDefinition;
    
        #endregion

        #region Implementation of IAbleToHaveDescription

        /// <inheritdoc cref="IAbleToHaveDescription"/>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperSetPropertyDefinition;
    
        #endregion
    
        #endregion
        #region Overrides of ApiObject

        /// <inheritdoc/>
        public override ObjectStorageType WrapperStorageType => ((IStoreable)WrapperSetPropertyDefinition).StorageType.ToObjectStorageType();
    
        /// <summary>
        /// Read from the wrapped definition on every access and never stored here.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperSetPropertyDefinition.WriteAccess;

        #region Implementation of ISetPropertyDefinition
        /// <inheritdoc/>
        public ISetPropertyDefinitionItem AddItem(string item)
        {
            // The item is created in the wrapped definition before it is wrapped, so the item
            // exists there even if the wrapping below yields null.
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.ISetPropertyDefinitionItem setPropertyDefinitionItem = WrapperSetPropertyDefinition.AddItem(item);
            // The "as" cast returns null instead of throwing when the factory's object is not an
            // ISetPropertyDefinitionItem.
            return _factory.Create(setPropertyDefinitionItem) as ISetPropertyDefinitionItem;
        }

        #endregion

        /// <inheritdoc/>
        public override bool WrapperIsAlive()
        {
            // A wrapped definition that is not an IAbleToDie gives null through the cast, so it is
            // reported as not alive.
            return (WrapperSetPropertyDefinition as IAbleToDie)?.IsAlive ?? false;
        }

        /// <inheritdoc/>
        public override void WrapperSignAllDerived()
        {
            // The base step runs before the wrapped definition signs its own derived values. That
            // second step happens only when the definition is an IModelObject.
            base.WrapperSignAllDerived();
            (WrapperSetPropertyDefinition as Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)?.SignAllDerived();
        }
        /// <summary>
        /// Looked up through Registry on each access rather than held in a field.
        /// </summary>
        private PropertyDefinitionLogger PropertyDefinitionLogger => Registry.EventLoggersSource.PropertyDefinitionLogger;
        #endregion

        /// <summary>
        /// The value must be an ISetPropertyValueData, or the explicit cast throws
        /// InvalidCastException. Its Values go to the base CreateApiPropValueData together with the
        /// original value.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.ISetPropertyValueData)propertyValue).Values);

        /// <summary>
        /// Serialization uses exactly the same conversion as ToApiPropValueData, so both produce
        /// the same ApiPropValueData for a value.
        /// </summary>
        public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

        /// <summary>
        /// The raw object must be an IEnumerable&lt;string&gt;, or the cast throws. A null object
        /// passes the cast, but the HashSet constructor then throws ArgumentNullException. Copying
        /// into the HashSet drops duplicates, so ["a", "b", "a"] becomes {"a", "b"} before any
        /// proxy is built.
        /// </summary>
        public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue) => CreateSetPropertyValueData(new System.Collections.Generic.HashSet<string>((System.Collections.Generic.IEnumerable<string>)propertyValue));

        /// <summary>
        /// Each string in the set becomes one EnumItem in the proxy, so an empty set hands the
        /// proxy an empty sequence. The proxy's Hash and signature are then passed to the factory
        /// with the value.
        /// </summary>
        public Extensions.SpecInterfaces.ISetPropertyValueData CreateSetPropertyValueData(System.Collections.Generic.ISet<string> value)
        {
            var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.SetPropertyValueProxy(System.Linq.Enumerable.Select(value, item => new Welletec.Polynom.Common.EnumItem(item)), Registry.PropertiesModelRegistry.CommonModelRegistry);
            // The value is new, so it is assigned from its proxy rather than looked up by hash.
            return (Extensions.SpecInterfaces.ISetPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
        }

        /// <summary>
        /// Builds fresh value data from the raw set on every call, then defers to the overload that
        /// takes data.
        /// </summary>
        public Interfaces.ISetPropertyValue AssignSetPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, System.Collections.Generic.ISet<string> value) => AssignSetPropertyValue(owner, contract, CreateSetPropertyValueData(value));

        /// <summary>
        /// IWideOperation offers no way to enlist the assignment, so it is made at once.
        /// </summary>
        public void AssignSetPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, System.Collections.Generic.ISet<string> value) => AssignSetPropertyValue(owner, contract, value);

        /// <summary>
        /// Every assignment path ends here. The base result is cast explicitly, so a result that is
        /// not an ISetPropertyValue throws InvalidCastException.
        /// </summary>
        public Interfaces.ISetPropertyValue AssignSetPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.ISetPropertyValueData data) => (Interfaces.ISetPropertyValue)AssignPropertyValue(owner, contract, data);
    }
}
