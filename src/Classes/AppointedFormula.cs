/*
 * Wraps a model record that appoints a formula to a target qualifier under a formula appointer,
 * and exposes it to the API layer. Construction stores the wrapped record and the factory,
 * subscribes the record and builds Identifier from the class-named ObjectType and the wrapped
 * ObjectId. Appointer, target qualifier and formula are converted by the factory on each read.
 * Changing the formula and deleting the record both go through the formula appointer logger from
 * Registry, which is given the change as a delegate along with the values it concerns.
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
	internal class AppointedFormula : ApiObject, IAppointedFormula
	{
		
		private readonly IFullMdmFactory _factory;
		
		
		public AppointedFormula(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IAppointedFormula wrapperAppointedFormula, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory factory, Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
				base(subscriptionsManager, objectIdMapper, registry)
		{
			this.WrapperAppointedFormula = wrapperAppointedFormula;
			this._factory = factory;
			MainPropertySubscriber.SubscribeTo(WrapperAppointedFormula, new SubscriptionInfo(SubscriptionPriority.Normal));
			// Identifier is assigned only when the class name parses as an ObjectType value.
			if (Enum.TryParse("AppointedFormula", out ObjectType _objectType))
			{
				Identifier = new ApiObjectIdentifier(_objectType, WrapperAppointedFormula.ObjectId);
				return;
			}
		}
		
		[MetaMemberType(MemberTypes.Role)]
		public IFormulaAppointer FormulaAppointer
		{
			get
			{
				// The as cast yields null when the factory returns null or a
				// non-IFormulaAppointer.
				return _factory.Create(WrapperAppointedFormula.FormulaAppointer) as IFormulaAppointer;
			}
		}
		
		public IFormulaTargetQualifier FormulaTargetQualifier
		{
			get
			{
				// Converted on every read like the other roles; the cast yields null for a
				// non-IFormulaTargetQualifier.
				return _factory.Create(WrapperAppointedFormula.FormulaTargetQualifier) as IFormulaTargetQualifier;
			}
		}
		
		public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IAppointedFormula WrapperAppointedFormula { get; }
		
		public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject
		{
			get
			{
				// Exposes the wrapped record itself as its deletable model object.
				return WrapperAppointedFormula;
			}
		}
		
		public override ObjectStorageType WrapperStorageType
		{
			get
			{
				return WrapperAppointedFormula.StorageType.ToObjectStorageType();
			}
		}
		
		public override bool WrapperWriteAccess
		{
			get
			{
				return WrapperAppointedFormula.WriteAccess;
			}
		}
		
		public override bool WrapperIsAlive()
		{
			// A null wrapped record yields false instead of throwing.
			return WrapperAppointedFormula?.IsAlive ?? false;
		}
		
		public override void WrapperSignAllDerived()
		{
			base.WrapperSignAllDerived();
			// Base signing runs first, then the wrapped record's SignAllDerived, skipped when the
			// wrapped record is null.
			WrapperAppointedFormula?.SignAllDerived();
		}
		
		private FormulaAppointerLogger FormulaAppointerLogger
		{
			get
			{
				// Looked up in the registry on each access rather than cached.
				return Registry.EventLoggersSource.FormulaAppointerLogger;
			}
		}
		
		[MetaMemberType(MemberTypes.Role)]
		public IFormula Formula
		{
			get
			{
				return _factory.Create(WrapperAppointedFormula.Formula) as IFormula;
			}
			// Compares the wrapped model formulas, not the API wrappers, so two different wrappers
			// over the same formula count as no change. A null current formula counts as null; otherwise
			// reading this.Formula.WrapperFormula throws if the factory returns a non-IFormula. Assigning null
			// passes null on as the new formula.
			set
			{
				var _oldValue = WrapperAppointedFormula.Formula == null ? null : this.Formula.WrapperFormula;
				// Assigning null gives a null new value; when the current formula is also null,
				// Equals(null, null) is true and nothing is logged or written.
				var _newValue = value?.WrapperFormula;
				if (!Equals(_oldValue, _newValue))
				{
					// The delegate uses the record and formula the logger passes in rather than
					// captured values, and the formula changes only if the logger invokes it.
					FormulaAppointerLogger.LogChangingAppointedFormula((appointedFormula, formula) => appointedFormula.SetFormula(formula), WrapperAppointedFormula, _oldValue, _newValue);
				}
				
			}
		}
		
		public void Delete()
		{
			// The delegate discards its three arguments and deletes the wrapped record; qualifier,
			// appointer and formula are read as arguments before the logger runs, and so before
			// any deletion.
			FormulaAppointerLogger.LogRemovingAppointedFormula((_, _, _) => WrapperAppointedFormula.Delete(), WrapperAppointedFormula.FormulaTargetQualifier, WrapperAppointedFormula.FormulaAppointer, WrapperAppointedFormula.Formula);
		}
	}
}
