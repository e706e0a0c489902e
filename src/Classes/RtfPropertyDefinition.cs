/*
 * Wraps an RTF property definition from the properties model as a full MDM API object, and
 * converts RTF values between raw text and value-data objects. The constructor keeps the wrapped
 * definition and subscribes to it. It then sets the identifier from the RtfPropertyDefinition
 * object type and the wrapped object id. The Wrapper properties all hand out that one wrapped
 * object under different interface types, and liveness, access and storage type are read from it.
 * Each way of assigning a string builds value data through CreateRtfPropertyValueData and then
 * goes through the inherited AssignPropertyValue.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Common.Subscriptions;
using IPublisher = Welletec.Polynom.Common.Subscriptions.IPublisher;
using SubscriptionPriority = Welletec.Polynom.Common.Subscriptions.SubscriptionPriority;
using IRtfPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IRtfPropertyDefinition;
using IPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition;
using ICodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject;
using IAbsoluteCodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject;
using IBaseGroupMember = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember;
using IPropertyQualifier = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier;
using IAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
using IAbleToHaveChangeableName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName;
using IAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
using IAbleToHaveDescription = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class RtfPropertyDefinition : PropertyDefinition, Interfaces.IRtfPropertyDefinition
	{
		private readonly IFullMdmFactory _factory;

		public RtfPropertyDefinition(IRtfPropertyDefinition wrapperRtfPropertyDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
			: base(wrapperRtfPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
		{	
			WrapperRtfPropertyDefinition = wrapperRtfPropertyDefinition;
			_factory = factory;
			// The call reads the WrapperRtfPropertyDefinition property, so the assignment above
			// must come first or it would subscribe to null; it uses the WrapperGenericObject
			// priority.
			MainPropertySubscriber.SubscribeTo(WrapperRtfPropertyDefinition, new SubscriptionInfo(SubscriptionPriority.WrapperGenericObject));
			
			// nameof returns the member's own name, so the parse gives back
			// ObjectType.RtfPropertyDefinition; if it failed, this constructor would not set
			// Identifier.
			if (Enum.TryParse(nameof(ObjectType.RtfPropertyDefinition), out ObjectType objectType))
			{
				Identifier = new ApiObjectIdentifier(objectType, WrapperRtfPropertyDefinition.ObjectId);
			}
		}

		/// <summary>
		/// The wrapped definition; every Wrapper property below returns this same instance, typed
		/// as one of its interfaces.
		/// </summary>
		public IRtfPropertyDefinition WrapperRtfPropertyDefinition { get; }

		public IPropertyDefinition WrapperPropertyDefinition => WrapperRtfPropertyDefinition;

		public IDeleteable WrapperDeleteableApiObject => WrapperRtfPropertyDefinition;

		public ICodeableApiObject WrapperCodeableApiObject => WrapperRtfPropertyDefinition;

		public IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperRtfPropertyDefinition;

		public IBaseGroupMember WrapperBaseGroupMember => WrapperRtfPropertyDefinition;

		public IPropertyQualifier WrapperPropertyQualifier => WrapperRtfPropertyDefinition;

		public IAbleToHaveId WrapperAbleToHaveId => WrapperRtfPropertyDefinition;

		public IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperRtfPropertyDefinition;

		public IAbleToHaveName WrapperAbleToHaveName => WrapperRtfPropertyDefinition;

		public IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperRtfPropertyDefinition;

		public override ObjectStorageType WrapperStorageType => WrapperRtfPropertyDefinition.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperRtfPropertyDefinition.WriteAccess;

		/// <summary>
		/// Returns false, instead of throwing, when the wrapped object does not implement
		/// IAbleToDie.
		/// </summary>
		public override bool WrapperIsAlive()
		{
			return (WrapperRtfPropertyDefinition as IAbleToDie)?.IsAlive ?? false;
		}

		/// <summary>
		/// Base signing runs first; the wrapped object then signs its own derived data, but only if
		/// it is an IModelObject.
		/// </summary>
		public override void WrapperSignAllDerived()
		{
			base.WrapperSignAllDerived();
			(WrapperRtfPropertyDefinition as IModelObject)?.SignAllDerived();
		}

		#region PropertyValueConversion

		/// <summary>
		/// Opts this definition into value hashing; the hash comes from the proxy built in
		/// CreateRtfPropertyValueData.
		/// </summary>
		public override bool UseValueHash()
		{
			return true;
		}

		#endregion PropertyValueConversion

		/// <summary>
		/// The cast to IRtfPropertyValueData is needed to read the RTF string, so any other
		/// value-data type throws InvalidCastException before CreateApiPropValueData runs.
		/// </summary>
		public override Extensions.Manual.ApiPropValueData ToApiPropValueData(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => CreateApiPropValueData(propertyValue, ((Extensions.SpecInterfaces.IRtfPropertyValueData)propertyValue).Value);

		public override Extensions.Manual.ApiPropValueData ToApiPropValueDataSerialize(Extensions.SpecInterfaces.IPropertyValueData propertyValue) => ToApiPropValueData(propertyValue);

		/// <summary>
		/// Takes any object and uses its ToString result as RTF text; a null argument throws
		/// NullReferenceException.
		/// </summary>
		public override Extensions.SpecInterfaces.IPropertyValueData ToApiPropValueDataDeserializeInternal(object propertyValue) => CreateRtfPropertyValueData(propertyValue.ToString());

		public Extensions.SpecInterfaces.IRtfPropertyValueData CreateRtfPropertyValueData(string value)
		{
		    // The proxy holds both the raw RTF and the plain text that RtfValueTools extracts from
		    // it, so the plain text is computed once, when the value data is created.
		    var proxy = new Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.RtfPropertyValueProxy(value, Welletec.Polynom.Common.RtfValueTools.ToPlainText(value), Registry.PropertiesModelRegistry.CommonModelRegistry);
		    // The value is new, so it is assigned from its proxy rather than looked up by hash.
		    return (Extensions.SpecInterfaces.IRtfPropertyValueData)Registry.Factory.CreatePropertyValueData(proxy, true, proxy.Hash, proxy.GetSignature());
		}

		/// <summary>
		/// Builds value data from the RTF string first, then takes the data overload below, so both
		/// overloads end in the same base assignment.
		/// </summary>
		public Interfaces.IRtfPropertyValue AssignRtfPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, string value) => AssignRtfPropertyValue(owner, contract, CreateRtfPropertyValueData(value));

		/// <summary>
		/// IWideOperation offers no way to enlist the assignment, so it is made at once.
		/// </summary>
		public void AssignRtfPropertyValue(Extensions.SpecInterfaces.IWideOperation wideOperation, Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, string value) => AssignRtfPropertyValue(owner, contract, value);

		/// <summary>
		/// The inherited AssignPropertyValue does the work; its result is cast to
		/// IRtfPropertyValue, which throws InvalidCastException if another value type comes back.
		/// </summary>
		public Interfaces.IRtfPropertyValue AssignRtfPropertyValue(Interfaces.IPropertyValueOwner owner, Interfaces.IContract contract, Extensions.SpecInterfaces.IRtfPropertyValueData data) => (Interfaces.IRtfPropertyValue)AssignPropertyValue(owner, contract, data);
	}
}
