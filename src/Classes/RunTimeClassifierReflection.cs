/*
 * Wraps a run-time classifier reflection and works out which API object type its classifier stands
 * for. Unlike the property classes, its constructor passes only services to ApiObject and
 * subscribes to nothing. It still sets the identifier from the RunTimeClassifierReflection object
 * type.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Common.Subscriptions;
using IPublisher = Welletec.Polynom.Common.Subscriptions.IPublisher;
using IRunTimeClassifierReflection = Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.IRunTimeClassifierReflection;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class RunTimeClassifierReflection : ApiObject, Interfaces.IRunTimeClassifierReflection
	{
		private readonly IFullMdmFactory _factory;

		public RunTimeClassifierReflection(IRunTimeClassifierReflection wrapperRunTimeClassifierReflection, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
			: base(subscriptionsManager, objectIdMapper, registry)
		{
			WrapperRunTimeClassifierReflection = wrapperRunTimeClassifierReflection;
			_factory = factory;
			if (Enum.TryParse(nameof(ObjectType.RunTimeClassifierReflection), out ObjectType objectType))
			{
				Identifier = new ApiObjectIdentifier(objectType, WrapperRunTimeClassifierReflection.ObjectId);
			}
		}

		public IRunTimeClassifierReflection WrapperRunTimeClassifierReflection { get; }

		public override bool WrapperWriteAccess => WrapperRunTimeClassifierReflection.WriteAccess;
		
		public ObjectType RunTimeType
		{
			get
			{
				// Computed on every read: the classifier's short class id becomes a core
				// identifier, the mapper turns that into an API identifier, and only its object
				// type is returned.
				var objectId = CoreObjectIdentifier.Create(WrapperRunTimeClassifierReflection.RunTimeClassifier.ShortClassId);
				// Uses the registry's mapper, not the objectIdMapper given to the constructor.
				ApiObjectIdentifier objectIdentifier = Registry.ObjectIdMapper.ToFullMdmApiObjectIdentifier(objectId);
				return objectIdentifier.ObjectType;
			}
		}
	}
}
