/*
 * Adapts a security access subject from the security model into the FullMdm API object graph by
 * building on the security-element adapter and forwarding access-subject state to the wrapped
 * model object. The constructor lets the base class wire up subscription and identity first, then
 * repeats both steps against the access-subject reference. Storage type, write access, liveness
 * and derived-value signing are all read from or forwarded to that same wrapped instance.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using CommonModel = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using SecurityModel = Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal abstract class SecurityAccessSubject : SecurityElement, ISecurityAccessSubject
{
	private readonly IFullMdmFactory _factory;

	/// <summary>
	/// The same wrapped object is passed to the base constructor as a security element, so both
	/// layers hold one underlying instance.
	/// </summary>
	public SecurityAccessSubject(SecurityModel.ISecurityAccessSubject wrapperSecurityAccessSubject, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperSecurityAccessSubject, factory, registry, subscriptionsManager, objectIdMapper)
	{
		WrapperSecurityAccessSubject = wrapperSecurityAccessSubject;
		_factory = factory;

		MainPropertySubscriber.SubscribeTo(
					publisher: (IPublisher)WrapperSecurityAccessSubject,
					subscriptionInfo: new SubscriptionInfo(SubscriptionPriority.Wrapper));

		// This runs after the base constructor, so on a successful parse it replaces the
		// security-element identifier with an access-subject one; if parsing fails, the identifier
		// set by the base stays in place.
		if (Enum.TryParse("SecurityAccessSubject", out ObjectType objectType))
		{
			Identifier = new ApiObjectIdentifier(objectType, ((IIdentificable)this.WrapperSecurityAccessSubject).ObjectId);
		}
	}

	public Guid Id => WrapperSecurityAccessSubject.Id;
	public SecurityModel.ISecurityAccessSubject WrapperSecurityAccessSubject { get; }
	/// <summary>
	/// Gives the base-typed view of the single wrapped instance, so access-subject and
	/// security-element views never refer to different objects.
	/// </summary>
	public SecurityModel.ISecurityElement WrapperSecurityElement => WrapperSecurityAccessSubject;
	public CommonModel.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperSecurityAccessSubject;
	public CommonModel.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperSecurityAccessSubject;
	public SecurityModel.IAbleToHaveExternalId WrapperAbleToHaveExternalId => WrapperSecurityAccessSubject;
	public CommonModel.IAbleToHaveId WrapperAbleToHaveId => WrapperSecurityAccessSubject;

	/// <summary>
	/// The wrapper's storage type is converted into the FullMdm ObjectStorageType through the
	/// ToObjectStorageType extension.
	/// </summary>
	public override ObjectStorageType WrapperStorageType => WrapperSecurityAccessSubject.StorageType.ToObjectStorageType();

	public override bool WrapperWriteAccess => WrapperSecurityAccessSubject.WriteAccess;

	/// <summary>
	/// The null-conditional check reports a missing wrapper as not alive rather than throwing.
	/// </summary>
	public override bool WrapperIsAlive() => WrapperSecurityAccessSubject?.IsAlive ?? false;

	/// <summary>
	/// Base signing runs first, then the wrapped access subject is signed; a null wrapper skips
	/// only the second step.
	/// </summary>
	public override void WrapperSignAllDerived()
	{
		base.WrapperSignAllDerived();

		WrapperSecurityAccessSubject?.SignAllDerived();
	}
}
