/*
 * Adapts a properties-model formula to the IFormula API: almost every member reads or writes the
 * wrapped WrapperFormula, and any related wrapper object that comes back is turned into an API
 * object by the factory. The constructor stores the wrapped formula, subscribes to it in priority
 * mode and sets Identifier, so WrapperFormula has to be in place before anything else runs. Name,
 * Code, Description, MoveTo and Delete never change the wrapped object directly; they hand the
 * change to the formula event logger as a delegate. The parameter and appointer collections are
 * wrapped lazily and then cached.
 */
using System.ComponentModel;
using Welletec.Polynom.Api;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using IProperty = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class Formula : ApiObject, IFormula
	{
		private readonly IFullMdmFactory _factory;
		/// <summary>
		/// Stays null until Parameters is first read; after that the same collection member is
		/// reused.
		/// </summary>
		private ICollectionWrappingMember<IFormulaParameter> _parametersMember;
		/// <summary>
		/// Lazily filled by AllAppointers, like _parametersMember.
		/// </summary>
		private ICollectionWrappingMember<IFormulaAppointer> _allAppointersMember;

		public Formula(Properties.Extensions.Model.Formulas.IFormula wrapperFormula, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
		{
			WrapperFormula = wrapperFormula;
            _factory = factory;

            // The subscription is made before Identifier is assigned, with a fresh default options
            // object and priority mode.
            MainPropertySubscriber.SubscribeTo(WrapperFormula, new(), SubscriptionMode.Priority);
			// Parses the enum member's own name back into its value; Identifier is assigned only
			// when the parse succeeds.
			if (Enum.TryParse(nameof(ObjectType.Formula), out ObjectType formulaId))
                Identifier = new ApiObjectIdentifier(formulaId, WrapperFormula.ObjectId);
		}
		
		[MetaMemberType(MemberTypes.Attribute)]
		public string Body
		{
			get => WrapperFormula.Body;
			set => WrapperFormula.Body = value;
		}
		

        
		public IBaseGroup OwnerBaseGroup
		{
			// The factory wraps the group; the as-cast yields null if the result is not an
			// IBaseGroup.
			get => _factory.Create(WrapperFormula.OwnerBaseGroup) as IBaseGroup;
			// Assigning null clears the owner, because value?. passes null through to the wrapper.
			set => WrapperFormula.OwnerBaseGroup = value?.WrapperBaseGroup;
		}

        /// <summary>
        /// On first read, ??= binds a collection member to WrapperFormula.Parameters, this formula
        /// and the name "Parameters"; later reads return the cached collection.
        /// </summary>
        public Common.Extensions.Model.IModelCollection<IFormulaParameter> Parameters =>
            (_parametersMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Formulas.IFormulaParameter, IFormulaParameter>(WrapperFormula.Parameters, this, nameof(Parameters))).Collection;

        public Common.Extensions.Model.IModelCollection<IFormulaAppointer> AllAppointers =>
            (_allAppointersMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Formulas.IFormulaAppointer, IFormulaAppointer>(WrapperFormula.AllAppointers, this, nameof(AllAppointers))).Collection;
        
        [MetaMemberType(MemberTypes.Role)]
        public IFormulaGroup OwnerGroup
		{
			// The same pattern as OwnerBaseGroup, but cast to IFormulaGroup.
			get => _factory.Create(WrapperFormula.OwnerGroup) as IFormulaGroup;
			set => WrapperFormula.OwnerGroup = value?.WrapperFormulaGroup;
		}



		public Guid Id => WrapperFormula.Id;
		

		public Properties.Extensions.Model.Formulas.IFormula WrapperFormula { get; }
		
		public Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperFormula;
		

		
		public Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperFormula;

		public Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperFormula;

		public Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperFormula;

		public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperFormula;

		public Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperFormula;

		public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperFormula;

		/// <summary>
		/// Converts the wrapper's storage enum into the API ObjectStorageType.
		/// </summary>
		public override ObjectStorageType WrapperStorageType => WrapperFormula.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperFormula.WriteAccess;

		public bool CanMoveTo(IFormulaGroup destinationGroup)
		{
			// A null destination reaches the wrapper's check as null.
			return WrapperFormula.CanMoveTo(destinationGroup?.WrapperFormulaGroup);
		}

		[MetaOperationOptions(OperationOptions.Unsafe)]
		public IFormula CopyTo(IFormulaGroup formulaGroup, string nameOfCopy)
		{
			// The wrapper makes the copy, and the factory then wraps it; the as-cast gives null if
			// the result is not an IFormula.
			var wrapper = WrapperFormula.CopyTo(formulaGroup?.WrapperFormulaGroup, nameOfCopy);
			return _factory.Create(wrapper) as IFormula;
		}

		public override bool WrapperIsAlive()
		{
			// Reports false instead of throwing when no wrapped formula is present.
			return WrapperFormula?.IsAlive ?? false;
		}

		public override void WrapperSignAllDerived()
		{
			// Runs the base signing first, then signs the wrapped model object.
			base.WrapperSignAllDerived();
			((Common.Extensions.Model.IModelObject)WrapperFormula)?.SignAllDerived();
		}

		private FormulaLogger FormulaLogger => Registry.EventLoggersSource.FormulaLogger;


		public string Name
		{
			get => WrapperFormula.Name;
			set
			{
				var oldValue = Name;
				var newValue = value;
				// String != compares values, so assigning the current value, including null over
				// null, writes no log entry.
				if (oldValue != newValue)
				{
					// The assignment is passed as a lambda together with WrapperFormula, the
					// localized label and the old and new values, so the write goes through the
					// logger rather than the setter.
					FormulaLogger.LogPropertyEditing((formula, newValue) => formula.Name = newValue, WrapperFormula, StringResources.Name, oldValue, newValue);
				}
			}
		}

		public string Code
		{
			get => WrapperFormula.Code;
			set
			{
				var oldValue = Code;
				var newValue = value;
				if (oldValue != newValue)
				{
					FormulaLogger.LogPropertyEditing((formula, newValue) => formula.Code = newValue, WrapperFormula, StringResources.Code, oldValue, newValue);
				}
			}
		}

		[GenerationOptions(GenerationOptions.IsRtf)]
		public string Description
		{
			get => WrapperFormula.Description;
			set
			{
				var oldDescription = Description;
				var newDescription = value;
				if (oldDescription != newDescription)
				{
					// Unlike Name and Code, only the new text is passed; the old description is
					// not logged.
					FormulaLogger.LogPropertyEditingWithoutValues((formula, newValue) => formula.Description = newValue, WrapperFormula, StringResources.Description, newDescription);
				}
			}
		}
			

		public IFormulaParameter CreateParameter(string name, string body, Guid? id = default, ObjectStorageType storageType = ObjectStorageType.Persistent)
		{
			// Converts the API storage type into the wrapper's type before it reaches the
			// registry.
			var wrapperStorageType = storageType.FromObjectStorageType();
			// When id.HasId() holds, the overload that takes the id is used; otherwise the
			// overload without an id is called.
			var wrapper = id.HasId()
			    ? Registry.PropertiesModelRegistry.FormulasPackageRegistry.CreateFormulaParameter(id.Value, wrapperStorageType, WrapperFormula, name)
			    : Registry.PropertiesModelRegistry.FormulasPackageRegistry.CreateFormulaParameter(wrapperStorageType, WrapperFormula, name);
			// The body is set on the new wrapper directly, without going through the logger.
			wrapper.Body = body;
		    return Registry.Factory.CreateFormulaParameter(wrapper);
		}

		public IAsyncOperation EvaluateAsync()
		{
			return Registry.AsyncOperationRegistry.CreateEvaluateFormulaAsyncOperation(this);
		}

		public IPropertyValueData Evaluate(IProperty property)
		{
			// Both casts are explicit, so an InvalidCastException is thrown if the property's
			// wrapper is not an IContractProperty or the result is not a PropertyValueProxy.
			var valueProxy = (PropertyValueProxy)(WrapperFormula.Evaluate((IContractProperty)property.WrapperProperty));
			// The proxy's own hash and signature are passed on with needUseProxy set.
			return Registry.Factory.CreatePropertyValueData(valueProxy, needUseProxy: true, hash: valueProxy.Hash, signature: valueProxy.GetSignature());
		}

		[MetaOperationOptions(OperationOptions.Unsafe)]
		public void MoveTo(IFormulaGroup destinationGroup)
		{
			var oldParent = OwnerGroup;
			var newParent = destinationGroup;

			// Static Equals tolerates null references, so a move into the current group logs
			// nothing.
			if (!Equals(oldParent, newParent))
			{
				var oldGroupName = oldParent.Name;
				var newGroupName = newParent.Name;
				// The logger receives the move delegate along with both group names; a null
				// destination becomes a null wrapper group.
				FormulaLogger.LogMoving(group => group.MoveTo(newParent?.WrapperFormulaGroup), WrapperFormula, oldGroupName, newGroupName);
			}
		}

		public void Delete()
		{
			// The deletion itself happens inside the delegate passed to the logger.
			FormulaLogger.LogDeleting(() => WrapperFormula.Delete(), WrapperFormula);
		}
	}
}
