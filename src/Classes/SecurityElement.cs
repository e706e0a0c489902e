/*
 * Adapts a security-model element into a FullMdm API object by passing its properties through to
 * the wrapped model instance. On construction it subscribes the API object's main property
 * subscriber to the wrapper, at wrapper priority, and derives an object identifier from the
 * wrapper's ObjectId. Related objects such as the security manager are turned into API objects
 * through the injected factory. Liveness checks and derived-value signing are forwarded to the
 * wrapper.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using CommonModel = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using SecurityModel = Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal abstract class SecurityElement : ApiObject, ISecurityElement
{
	private readonly IFullMdmFactory _factory;

	/// <summary>
	/// The subscription manager, object-id mapper and registry go to ApiObject before this
	/// constructor body runs, so MainPropertySubscriber and Identifier are usable here.
	/// </summary>
	public SecurityElement(SecurityModel.ISecurityElement wrapperSecurityElement, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
	{
		WrapperSecurityElement = wrapperSecurityElement;
		_factory = factory;

		MainPropertySubscriber.SubscribeTo(
					publisher: (IPublisher)WrapperSecurityElement,
					subscriptionInfo: new SubscriptionInfo(SubscriptionPriority.Wrapper));

		// Identifier is set only when the type name parses into ObjectType; otherwise it keeps
		// whatever value ApiObject gave it.
		if (Enum.TryParse("SecurityElement", out ObjectType objectType))
		{
			Identifier = new ApiObjectIdentifier(objectType, ((IIdentificable)this.WrapperSecurityElement).ObjectId);
		}
	}

	/// <summary>
	/// Reads and writes go straight to the wrapped element; this class keeps no copy of the value.
	/// </summary>
	public string Code { get => WrapperSecurityElement.Code; set => WrapperSecurityElement.Code = value; }
	[GenerationOptions(GenerationOptions.IsRtf)]
	public string Description { get => WrapperSecurityElement.Description; set => WrapperSecurityElement.Description = value; }
	/// <summary>
	/// The factory turns the wrapper's security manager into an API object on every read, and the
	/// as cast yields null if that object is not an ISecurityManager.
	/// </summary>
	public ISecurityManager SecurityManager => _factory.Create(WrapperSecurityElement.SecurityManager) as ISecurityManager;
	public SecurityModel.ISecurityElement WrapperSecurityElement { get; }
	public CommonModel.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperSecurityElement;
	public CommonModel.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperSecurityElement;
	public SecurityModel.IAbleToHaveExternalId WrapperAbleToHaveExternalId => WrapperSecurityElement;

	public override ObjectStorageType WrapperStorageType => WrapperSecurityElement.StorageType.ToObjectStorageType();

	public override bool WrapperWriteAccess => WrapperSecurityElement.WriteAccess;

	/// <summary>
	/// A null wrapper counts as not alive instead of causing a null reference.
	/// </summary>
	public override bool WrapperIsAlive() => WrapperSecurityElement?.IsAlive ?? false;

	/// <summary>
	/// Signing in ApiObject comes first, then the wrapper signs its own derived values.
	/// </summary>
	public override void WrapperSignAllDerived()
	{
		base.WrapperSignAllDerived();

		WrapperSecurityElement?.SignAllDerived();
	}

	/// <summary>
	/// Read-only pass-through of the wrapper's external identifier.
	/// </summary>
	public Guid ExternalId => WrapperSecurityElement.ExternalId;
}
