/*
 * Adapts a model container of security elements to the API object layer by holding the wrapped
 * model object and forwarding reads and operations to it. The constructor stores the wrapped
 * object and the factory, subscribes the wrapped object through MainPropertySubscriber, and builds
 * Identifier from the ObjectType named after the class plus the wrapped object's ObjectId. Related
 * model objects become API objects through the factory: the owner is converted on each read, while
 * the element collection is built once and then cached. The add, remove, can-add and can-remove
 * methods unwrap their argument and return the wrapped container's answer unchanged.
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
using Welletec.Polynom.Wrapper.Security.Enums;
using Welletec.Polynom.Common.Subscriptions;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class AccountableSecurityElementsContainer : ApiObject, IAccountableSecurityElementsContainer
	{
		
		/// <summary>
		/// Factory that turns wrapped model objects into their API counterparts; used here for the
		/// owner role and for the security element collection.
		/// </summary>
		private readonly IFullMdmFactory _factory;
		
		/// <summary>
		/// Null until SecurityElements is first read, then holds the collection member created by
		/// the factory, which every later read reuses.
		/// </summary>
		private ICollectionWrappingMember<ISecurityElement> _securityElementsMember;
		
		
		public AccountableSecurityElementsContainer(Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IAccountableSecurityElementsContainer wrapperAccountableSecurityElementsContainer, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory factory, Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
				base(subscriptionsManager, objectIdMapper, registry)
		{
			this.WrapperAccountableSecurityElementsContainer = wrapperAccountableSecurityElementsContainer;
			this._factory = factory;
			MainPropertySubscriber.SubscribeTo(WrapperAccountableSecurityElementsContainer, new SubscriptionInfo(SubscriptionPriority.Normal));
			// Identifier is assigned only when the class name parses as an ObjectType value; if
			// parsing fails, the constructor ends without assigning Identifier here.
			if (Enum.TryParse("AccountableSecurityElementsContainer", out ObjectType _objectType))
			{
				Identifier = new ApiObjectIdentifier(_objectType, WrapperAccountableSecurityElementsContainer.ObjectId);
				return;
			}
		}
		
		[MetaMemberType(MemberTypes.Role)]
		public IAccountableSecurityElementsContainerOwner AccountableSecurityElementsContainerOwner
		{
			get
			{
				// A new factory call runs on every read; the as cast yields null if the factory
				// returns null or an object that is not an
				// IAccountableSecurityElementsContainerOwner.
				return _factory.Create(WrapperAccountableSecurityElementsContainer.AccountableSecurityElementsContainerOwner) as IAccountableSecurityElementsContainerOwner;
			}
		}
		
		public IModelCollection<ISecurityElement> SecurityElements
		{
			get
			{
				// The ?? assignment builds the member on the first read only, passing this object
				// and the member name, and each read returns the Collection of that same member.
				return (_securityElementsMember ?? (_securityElementsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityElement, ISecurityElement>(WrapperAccountableSecurityElementsContainer.SecurityElements, this, "SecurityElements"))).Collection;
			}
		}
		
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		public bool IsReadOnly
		{
			get
			{
				return WrapperAccountableSecurityElementsContainer.IsReadOnly;
			}
		}
		
		public Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IAccountableSecurityElementsContainer WrapperAccountableSecurityElementsContainer { get; }
		
		public override bool WrapperWriteAccess
		{
			get
			{
				return WrapperAccountableSecurityElementsContainer.WriteAccess;
			}
		}
		
		[MetaOperationOptions(OperationOptions.Unsafe)]
		public bool AddSecurityElement(ISecurityElement securityElement)
		{
			// A null argument reaches the wrapped container as null, and the returned bool is
			// exactly the wrapped container's result.
			return WrapperAccountableSecurityElementsContainer.AddSecurityElement(securityElement?.WrapperSecurityElement);
		}
		
		[MetaOperationOptions(OperationOptions.Unsafe)]
		public bool RemoveSecurityElement(ISecurityElement securityElement)
		{
			return WrapperAccountableSecurityElementsContainer.RemoveSecurityElement(securityElement?.WrapperSecurityElement);
		}
		
		public bool CanAddSecurityElement(ISecurityElement securityElement)
		{
			// Query counterpart of AddSecurityElement with the same unwrapping; this method itself
			// changes nothing and only relays the wrapped answer.
			return WrapperAccountableSecurityElementsContainer.CanAddSecurityElement(securityElement?.WrapperSecurityElement);
		}
		
		public bool CanRemoveSecurityElement(ISecurityElement securityElement)
		{
			// Mirrors RemoveSecurityElement's unwrapping, so a null argument is passed on as null
			// to the wrapped check.
			return WrapperAccountableSecurityElementsContainer.CanRemoveSecurityElement(securityElement?.WrapperSecurityElement);
		}
	}
}
