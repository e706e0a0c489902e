/*
 * Exposes a wrapped mail notification settings object through the FullMdm API. Every property
 * reads from and writes to the object held in WrapperMailNotificationSystem. The authentication
 * mechanism, secure socket options and body encoding are converted between the API enums and the
 * wrapped types with To/From extension pairs. The constructor subscribes to the wrapped object and
 * sets Identifier. The overrides report storage type, write access and liveness from that same
 * wrapped object.
 */
using System;
using System.Security.Authentication;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class MailNotificationSystem : ApiObject, IMailNotificationSystem
{
	private readonly IFullMdmFactory _factory;

	public MailNotificationSystem(
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications.IMailNotificationSystem wrapperMailNotificationSystem,
		IFullMdmFactory factory,
		IFullMdmRegistry registry,
		ISubscriptionsManager subscriptionsManager,
		IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
	{
		WrapperMailNotificationSystem = wrapperMailNotificationSystem;
		_factory = factory;

		// Registers the wrapped object with the base class's main property subscriber at low
		// priority. It must come after the assignment above, because it reads
		// WrapperMailNotificationSystem.
		MainPropertySubscriber.SubscribeTo(WrapperMailNotificationSystem, new SubscriptionInfo(SubscriptionPriority.Low), SubscriptionMode.Ignoring);

		// The ObjectType member is looked up by this class's name. If the enum has no such member,
		// this constructor does not assign Identifier.
		if (Enum.TryParse(nameof(MailNotificationSystem), out ObjectType type))
		{
			Identifier = new ApiObjectIdentifier(type, WrapperMailNotificationSystem.ObjectId);
		}
	}

	[MetaMemberType(MemberTypes.Attribute)]
	public string Host
	{
		get => WrapperMailNotificationSystem.Host;
		set => WrapperMailNotificationSystem.Host = value;
	}

	[MetaMemberType(MemberTypes.Attribute)]
	public int Port
	{
		get => WrapperMailNotificationSystem.Port;
		set => WrapperMailNotificationSystem.Port = value;
	}

	[MetaMemberType(MemberTypes.Attribute)]
	public MailAuthenticationMechanism AuthenticationMechanism
	{
		// Conversions run on every get and set and nothing is cached here, so the wrapped object
		// stays the only place the value is held.
		get => WrapperMailNotificationSystem.AuthenticationMechanism.ToMailAuthenticationMechanism();
		set => WrapperMailNotificationSystem.AuthenticationMechanism = value.FromMailAuthenticationMechanism();
	}

	[MetaMemberType(MemberTypes.Attribute)]
	public string? Login
	{
		get => WrapperMailNotificationSystem.Login;
		set => WrapperMailNotificationSystem.Login = value;
	}

	[MetaMemberType(MemberTypes.Attribute)]
	public string? Password
	{
		get => WrapperMailNotificationSystem.Password;
		set => WrapperMailNotificationSystem.Password = value;
	}

	[MetaMemberType(MemberTypes.Attribute)]
	public MailSecureSocketOptions SecureSocketOptions
	{
		get => WrapperMailNotificationSystem.SecureSocketOptions.ToMailSecureSocketOptions();
		set => WrapperMailNotificationSystem.SecureSocketOptions = value.FromMailSecureSocketOptions();
	}

	[MetaMemberType(MemberTypes.Attribute)]
	public string From
	{
		get => WrapperMailNotificationSystem.From;
		set => WrapperMailNotificationSystem.From = value;
	}

	[MetaMemberType(MemberTypes.Attribute)]
	public MailBodyEncoding BodyEncoding
	{
		get => WrapperMailNotificationSystem.BodyEncoding.ToMailBodyEncoding();
		set => WrapperMailNotificationSystem.BodyEncoding = value.FromMailBodyEncoding();
	}

	[MetaMemberType(MemberTypes.Attribute)]
	public SslProtocols SslProtocols
	{
		// Passed through with no conversion, unlike the enum-typed members above, because both
		// sides use the System.Security.Authentication SslProtocols type.
		get => WrapperMailNotificationSystem.SslProtocols;
		set => WrapperMailNotificationSystem.SslProtocols = value;
	}

	/// <summary>
	/// Storage type and write access are read through IStoreable. The explicit cast throws
	/// InvalidCastException if the wrapped object does not implement that interface.
	/// </summary>
	public override ObjectStorageType WrapperStorageType => ((IStoreable)WrapperMailNotificationSystem).StorageType.ToObjectStorageType();

	public override bool WrapperWriteAccess => ((IStoreable)WrapperMailNotificationSystem).WriteAccess;

	public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications.IMailNotificationSystem WrapperMailNotificationSystem { get; }

	[MetaOperationOptions(OperationOptions.Unsafe)]
	public void TestConnection()
	{
		// Delegates straight to the wrapped object; this class adds no handling around the call.
		WrapperMailNotificationSystem!.TestConnection();
	}

	public override bool WrapperIsAlive()
	{
		// A null wrapped object reports false instead of throwing. A non-null object that does not
		// implement IAbleToDie would make the cast throw.
		return ((IAbleToDie?)WrapperMailNotificationSystem)?.IsAlive ?? false;
	}

	public override void WrapperSignAllDerived()
	{
		// The base class runs first, then SignAllDerived is forwarded to the wrapped object unless
		// it is null.
		base.WrapperSignAllDerived();
		((IModelObject?)WrapperMailNotificationSystem)?.SignAllDerived();
	}
}
