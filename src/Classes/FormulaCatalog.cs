/*
 * Adapts a properties-model formula catalog to IFormulaCatalog on top of BaseCatalog, which is
 * given the same wrapped catalog, factory and registry. The constructor mirrors Formula's: it
 * stores the wrapped catalog, subscribes in priority mode and sets Identifier from the
 * FormulaCatalog object type. Every Wrapper… property returns that single catalog seen through a
 * different interface. Formula groups are exposed as a lazily built collection, and new ones are
 * created through the formula group event logger.
 */
using Welletec.Polynom.Api;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class FormulaCatalog : BaseCatalog, IFormulaCatalog
	{
		private readonly IFullMdmFactory _factory;
		/// <summary>
		/// Stays null until FormulaGroups is first read, then is cached.
		/// </summary>
		private ICollectionWrappingMember<IFormulaGroup> _formulaGroupsMember;
		public FormulaCatalog(Properties.Extensions.Model.Formulas.IFormulaCatalog wrapperFormulaCatalog, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperFormulaCatalog, factory, registry, subscriptionsManager, objectIdMapper)
		{
			WrapperFormulaCatalog = wrapperFormulaCatalog;
			_factory = factory;

			MainPropertySubscriber.SubscribeTo(WrapperFormulaCatalog, new(), SubscriptionMode.Priority);
			// Identifier is assigned only when the enum name parses.
			if (Enum.TryParse(nameof(ObjectType.FormulaCatalog), out ObjectType formulaId))
				Identifier = new ApiObjectIdentifier(formulaId, WrapperFormulaCatalog.ObjectId);
		}

        /// <summary>
        /// Binds to the catalog's FormulaGroups through its IFormulaGroupOwner view once, then
        /// reuses the same collection.
        /// </summary>
        public Common.Extensions.Model.IModelCollection<IFormulaGroup> FormulaGroups =>
            (_formulaGroupsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Formulas.IFormulaGroup, IFormulaGroup>(WrapperFormulaGroupOwner.FormulaGroups, this, nameof(FormulaGroups)))
            .Collection;
        
        public Properties.Extensions.Model.Formulas.IFormulaCatalog WrapperFormulaCatalog { get; }
		
		public Common.Extensions.Model.Catalogization.IBaseCatalog WrapperBaseCatalog => WrapperFormulaCatalog;

		/// <summary>
		/// An explicit cast, unlike the implicit conversions around it; it throws
		/// InvalidCastException if the catalog does not implement ILocateableApiObject.
		/// </summary>
		public Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => (Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject)WrapperFormulaCatalog;

		public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperFormulaCatalog;

		public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperFormulaCatalog;

		public Properties.Extensions.Model.Formulas.IFormulaGroupOwner WrapperFormulaGroupOwner => WrapperFormulaCatalog;

		public Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperFormulaCatalog;

		public override ObjectStorageType WrapperStorageType => WrapperFormulaCatalog.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperFormulaCatalog.WriteAccess;

		public override bool WrapperIsAlive()
		{
			return WrapperFormulaCatalog?.IsAlive ?? false;
		}

		public override void WrapperSignAllDerived()
		{
			base.WrapperSignAllDerived();
			((Common.Extensions.Model.IModelObject)WrapperFormulaCatalog)?.SignAllDerived();
		}

        private FormulaGroupLogger FormulaGroupLogger => Registry.EventLoggersSource.FormulaGroupLogger;

        public IFormulaGroup CreateFormulaGroup(string name, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // The creation runs inside the logger's delegate; the catalog overload that takes the
            // id is used only when id.HasId() holds.
            var wrapper = FormulaGroupLogger.LogCreating(() => id.HasId()
                ? WrapperFormulaCatalog.CreateFormulaGroup(id.Value, name)
                : WrapperFormulaCatalog.CreateFormulaGroup(name), null);
            // Wraps the new group through the registry's factory.
            return Registry.Factory.CreateFormulaGroup(wrapper);
        }
    }

}
