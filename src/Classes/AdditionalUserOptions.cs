/*
 * Wraps a model object of additional user options for the API layer, passing each read and write
 * straight through to it. The constructor stores the wrapped object and the factory, subscribes
 * the wrapped object and builds Identifier from the ObjectType named after the class and the
 * wrapped ObjectId. The two boolean options are plain pass-through properties with no change check
 * or logging, while the per-restricted-list options are exposed as a factory-made collection built
 * on first read. Liveness, storage type, write access and derived-value signing are all answered
 * by the wrapped object.
 */
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Attributes;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.Common.Extensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Filters;
using Welletec.Polynom.Wrapper.Common.Extensions.Locks;
using Welletec.Polynom.Wrapper.Common.Extensions.Mapping;
using Welletec.Polynom.Wrapper.Common.Extensions.Predicates;
using Welletec.Polynom.Wrapper.Common.Filters;
using Welletec.Polynom.Common.Subscriptions;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal sealed class AdditionalUserOptions : ApiObject, IAdditionalUserOptions
	{
		
		private readonly IFullMdmFactory _factory;
		
		/// <summary>
		/// Holds the factory-made collection member after the first read of
		/// UserOptionsForRestrictedLists; null before that, and reused on every read after.
		/// </summary>
		private ICollectionWrappingMember<IUserOptionsForRestrictedList> _userOptionsForRestrictedListsMember;
		
		
		public AdditionalUserOptions(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security.IPropertiesAdditionalUserOptions wrapperAdditionalUserOptions, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory factory, Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
				base(subscriptionsManager, objectIdMapper, registry)
		{
			this.WrapperAdditionalUserOptions = wrapperAdditionalUserOptions;
			this._factory = factory;
			MainPropertySubscriber.SubscribeTo(WrapperAdditionalUserOptions, new SubscriptionInfo(SubscriptionPriority.Normal));
			// If the class name does not parse as an ObjectType, Identifier is not assigned here.
			if (Enum.TryParse("AdditionalUserOptions", out ObjectType _objectType))
			{
				Identifier = new ApiObjectIdentifier(_objectType, WrapperAdditionalUserOptions.ObjectId);
				return;
			}
		}
		
		public IModelCollection<IUserOptionsForRestrictedList> UserOptionsForRestrictedLists
		{
			get
			{
				// The member is created once with this object and the member name, so repeated
				// reads return the Collection of the same cached member.
				return (_userOptionsForRestrictedListsMember ?? (_userOptionsForRestrictedListsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security.IUserOptionsForRestrictedList, IUserOptionsForRestrictedList>(WrapperAdditionalUserOptions.UserOptionsForRestrictedLists, this, "UserOptionsForRestrictedLists"))).Collection;
			}
		}
		
		[MetaMemberType(MemberTypes.Attribute)]
		public bool IsSuitableForAllRestrictedLists
		{
			get
			{
				return WrapperAdditionalUserOptions.IsSuitableForAllRestrictedLists;
			}
			set
			{
				// Written through on every set, including a value equal to the current one; this
				// class keeps no copy of the flag.
				WrapperAdditionalUserOptions.IsSuitableForAllRestrictedLists = value;
			}
		}
		
		[MetaMemberType(MemberTypes.Attribute)]
		public bool IsWithoutAllRestrictedLists
		{
			get
			{
				return WrapperAdditionalUserOptions.IsWithoutAllRestrictedLists;
			}
			set
			{
				// Same pass-through as IsSuitableForAllRestrictedLists; nothing here keeps the two
				// flags consistent with each other.
				WrapperAdditionalUserOptions.IsWithoutAllRestrictedLists = value;
			}
		}
		
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security.IPropertiesAdditionalUserOptions WrapperAdditionalUserOptions { get; }
		
		public override ObjectStorageType WrapperStorageType
		{
			get
			{
				// The wrapped storage type is converted with ToObjectStorageType each time the
				// property is read.
				return WrapperAdditionalUserOptions.StorageType.ToObjectStorageType();
			}
		}
		
		public override bool WrapperWriteAccess
		{
			get
			{
				return WrapperAdditionalUserOptions.WriteAccess;
			}
		}
		
		public override bool WrapperIsAlive()
		{
			// A null wrapped object yields false instead of throwing.
			return WrapperAdditionalUserOptions?.IsAlive ?? false;
		}
		
		public override void WrapperSignAllDerived()
		{
			// Base signing runs first, then the wrapped object's SignAllDerived, which the
			// null-conditional call skips when the wrapped object is null.
			base.WrapperSignAllDerived();
			WrapperAdditionalUserOptions?.SignAllDerived();
		}
	}
}
