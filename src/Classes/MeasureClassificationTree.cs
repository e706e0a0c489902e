/*
 * Wraps a measure classification tree for the FullMdm API on top of the shared Tree base, which
 * receives the same wrapped object and dependencies. The constructor then keeps its own typed
 * reference, subscribes to it, and sets Identifier from the ObjectType member named after the
 * class. The remaining members expose that wrapped tree and its write access.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Common.Subscriptions;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class MeasureClassificationTree : Tree, IMeasureClassificationTree
{
	private readonly IFullMdmFactory _factory;

	public MeasureClassificationTree(
		Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView.MeasureClassificationTree wrapperMeasureClassificationTree,
		IFullMdmFactory factory,
		IFullMdmRegistry registry,
		ISubscriptionsManager subscriptionsManager,
		IObjectIdMapper objectIdMapper) : base(wrapperMeasureClassificationTree, factory, registry, subscriptionsManager, objectIdMapper)
	{
		WrapperMeasureClassificationTree = wrapperMeasureClassificationTree;
		_factory = factory;

		MainPropertySubscriber.SubscribeTo(WrapperMeasureClassificationTree, new SubscriptionInfo(SubscriptionPriority.Low), SubscriptionMode.Ignoring);

		if (Enum.TryParse(nameof(MeasureClassificationTree), out ObjectType type))
		{
			Identifier = new ApiObjectIdentifier(type, WrapperMeasureClassificationTree.ObjectId);
		}
	}

	public Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView.MeasureClassificationTree WrapperMeasureClassificationTree { get; }

	/// <summary>
	/// Returns the same wrapped instance, typed as ITree.
	/// </summary>
	public Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree => WrapperMeasureClassificationTree;

	/// <summary>
	/// Read directly from the typed wrapper, without the IStoreable cast that
	/// MailNotificationSystem and MeasureEntity use.
	/// </summary>
	public override bool WrapperWriteAccess => WrapperMeasureClassificationTree.WriteAccess;
}
