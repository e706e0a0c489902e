/*
 * Forms the main part of the MeasureEntity API wrapper around a measurements-model measure entity.
 * The constructor stores the wrapped entity, subscribes to it, and derives Identifier from the
 * ObjectType member named after the class. The same wrapped object is then exposed under several
 * capability interfaces, which the partial part uses for names, codes and descriptions. The Units
 * collection, Convert, and the liveness and signing overrides also build on that wrapped entity.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Measure.Statistic;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal partial class MeasureEntity : ApiObject, IMeasureEntity, IDeleteableApiObject
{
	private readonly IFullMdmFactory _factory;

	/// <summary>
	/// Created on the first read of Units and reused afterwards.
	/// </summary>
	private ICollectionWrappingMember<IMeasureUnit>? _unitsMember;

	public MeasureEntity(
		Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureEntity wrapperMeasureEntity,
		IFullMdmFactory factory,
		IFullMdmRegistry registry,
		ISubscriptionsManager subscriptionsManager,
		IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
	{
		WrapperMeasureEntity = wrapperMeasureEntity;
		_factory = factory;

		MainPropertySubscriber.SubscribeTo(WrapperMeasureEntity, new SubscriptionInfo(SubscriptionPriority.Low), SubscriptionMode.Ignoring);

		if (Enum.TryParse(nameof(MeasureEntity), out ObjectType type))
		{
			Identifier = new ApiObjectIdentifier(type, WrapperMeasureEntity.ObjectId);
		}
	}

	/// <summary>
	/// The ??= operator builds the collection member only once, binding the wrapped Units to this
	/// owner under the name Units. Later reads return the cached member's Collection.
	/// </summary>
	public IModelCollection<IMeasureUnit> Units => (_unitsMember ??= _factory
		.CreateCollectionMember<Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit, IMeasureUnit>(WrapperMeasureEntity.Units, this, nameof(Units)))
		.Collection;

	public Guid Id => WrapperMeasureEntity.Id;

	/// <summary>
	/// Explicit cast: throws InvalidCastException if the wrapped entity does not implement
	/// IDeleteable.
	/// </summary>
	public IDeleteable WrapperDeleteableApiObject => (IDeleteable)WrapperMeasureEntity;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperMeasureEntity;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperMeasureEntity;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperMeasureEntity;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperMeasureEntity;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperMeasureEntity;

	public override ObjectStorageType WrapperStorageType => ((IStoreable)WrapperMeasureEntity).StorageType.ToObjectStorageType();

	public override bool WrapperWriteAccess => ((IStoreable)WrapperMeasureEntity).WriteAccess;

	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public double Convert(IMeasureUnit srcUnit, IMeasureUnit dstUnit, double value)
	{
		// Conversion is delegated to the source unit and the entity itself is not consulted. A
		// null srcUnit throws NullReferenceException.
		return srcUnit.ConvertTo(dstUnit, value);
	}

	public override bool WrapperIsAlive()
	{
		// A null wrapped entity reports false instead of throwing.
		return ((IAbleToDie?)WrapperMeasureEntity)?.IsAlive ?? false;
	}

	public override void WrapperSignAllDerived()
	{
		// Base signing runs before the call is forwarded to the wrapped entity.
		base.WrapperSignAllDerived();
		((IModelObject?)WrapperMeasureEntity)?.SignAllDerived();
	}

	public Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureEntity WrapperMeasureEntity { get; }
}
