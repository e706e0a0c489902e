/*
 * Wraps a model record of a concept appointed by a concept appointer, forwarding reads and most
 * writes to it. The constructor stores the wrapped record and the factory, subscribes the record
 * and builds Identifier from the class-named ObjectType and the wrapped ObjectId. Position and
 * IsDisabled write straight through, while IsMandatory and IsInheritable route real changes
 * through the concept appointer logger taken from Registry, which receives the write as a delegate
 * together with the appointer, the concept, a resource label and the old and new values. The
 * related concept, appointer and overlapped appointed concept are converted to API objects by the
 * factory on each call.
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
	internal class AppointedConcept : ApiObject, IAppointedConcept
	{
		
		private readonly IFullMdmFactory _factory;
		
		
		public AppointedConcept(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept wrapperAppointedConcept, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory factory, Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
				base(subscriptionsManager, objectIdMapper, registry)
		{
			this.WrapperAppointedConcept = wrapperAppointedConcept;
			this._factory = factory;
			MainPropertySubscriber.SubscribeTo(WrapperAppointedConcept, new SubscriptionInfo(SubscriptionPriority.Normal));
			// Identifier is assigned only when the class name parses as an ObjectType value.
			if (Enum.TryParse("AppointedConcept", out ObjectType _objectType))
			{
				Identifier = new ApiObjectIdentifier(_objectType, WrapperAppointedConcept.ObjectId);
				return;
			}
		}
		
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		public int Position
		{
			get
			{
				return WrapperAppointedConcept.Position;
			}
			set
			{
				// Set without a change check, so assigning the current value, say 3 over 3, still
				// reaches the wrapped record.
				WrapperAppointedConcept.Position = value;
			}
		}
		
		[MetaMemberType(MemberTypes.DerivedAttribute)]
		public bool IsDisabled
		{
			get
			{
				return WrapperAppointedConcept.IsDisabled;
			}
			set
			{
				// Like Position, written straight through with no logging and no comparison
				// against the current value.
				WrapperAppointedConcept.IsDisabled = value;
			}
		}
		
		[MetaMemberType(MemberTypes.Attribute)]
		public bool IsPredefined
		{
			get
			{
				return WrapperAppointedConcept.IsPredefined;
			}
		}
		
		[MetaMemberType(MemberTypes.Role)]
		public IConcept Concept
		{
			get
			{
				// The as cast yields null when the factory returns null or an object that is not
				// an IConcept.
				return _factory.Create(WrapperAppointedConcept.Concept) as IConcept;
			}
		}
		
		[MetaMemberType(MemberTypes.Role)]
		public IConceptAppointer ConceptAppointer
		{
			get
			{
				return _factory.Create(WrapperAppointedConcept.ConceptAppointer) as IConceptAppointer;
			}
		}
		
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept WrapperAppointedConcept { get; }
		
		public override ObjectStorageType WrapperStorageType
		{
			get
			{
				return WrapperAppointedConcept.StorageType.ToObjectStorageType();
			}
		}
		
		public override bool WrapperWriteAccess
		{
			get
			{
				return WrapperAppointedConcept.WriteAccess;
			}
		}
		
		public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IConceptAppointer conceptAppointer)
		{
			// A null appointer is passed on as null; the wrapped result is converted by the
			// factory and cast, yielding null if it is not an IOverlappedAppointedConcept.
			var _res = WrapperAppointedConcept.GetOverlappedAppointedConcept(conceptAppointer?.WrapperConceptAppointer);
			return _factory.Create(_res) as IOverlappedAppointedConcept;
		}
		
		public override bool WrapperIsAlive()
		{
			// A null wrapped record yields false instead of throwing.
			return WrapperAppointedConcept?.IsAlive ?? false;
		}
		
		public override void WrapperSignAllDerived()
		{
			base.WrapperSignAllDerived();
			// Base signing runs before the wrapped record's SignAllDerived, which is skipped when
			// the wrapped record is null.
			WrapperAppointedConcept?.SignAllDerived();
		}
		
		private ConceptAppointerLogger ConceptAppointerLogger
		{
			get
			{
				// Fetched from the registry on each access rather than stored in a field.
				return Registry.EventLoggersSource.ConceptAppointerLogger;
			}
		}
		
		[MetaMemberType(MemberTypes.Attribute)]
		public bool IsMandatory
		{
			get
			{
				return WrapperAppointedConcept.IsMandatory;
			}
			set
			{
				var _oldValue = IsMandatory;
				var _newValue = value;
				// Only a real change is logged: with IsMandatory false, setting true calls the
				// logger, while setting false again does nothing and writes nothing.
				if (_oldValue != _newValue)
				{
					// The assignment is handed over as a delegate, so the wrapped value changes
					// only if the logger invokes it; the appointer and concept are read from the
					// wrapped record as arguments before that.
					ConceptAppointerLogger.LogAppointedConceptPropertyChanging(() => { WrapperAppointedConcept.IsMandatory = _newValue; }, WrapperAppointedConcept.ConceptAppointer, WrapperAppointedConcept.Concept, StringResources.MatchToGroupObjects, _oldValue, _newValue);
				}
				
			}
		}
		
		[MetaMemberType(MemberTypes.Attribute)]
		public bool IsInheritable
		{
			get
			{
				return WrapperAppointedConcept.IsInheritable;
			}
			set
			{
				var _oldValue = IsInheritable;
				var _newValue = value;
				// Same rule as IsMandatory: an unchanged value skips both the logging and the
				// write.
				if (_oldValue != _newValue)
				{
					// Differs from the IsMandatory path only in the property written and the
					// resource label passed to the logger.
					ConceptAppointerLogger.LogAppointedConceptPropertyChanging(() => { WrapperAppointedConcept.IsInheritable = _newValue; }, WrapperAppointedConcept.ConceptAppointer, WrapperAppointedConcept.Concept, StringResources.ApplyToInheritableGroups, _oldValue, _newValue);
				}
				
			}
		}
	}
}
