/*
 * Wraps a formula group from the properties model and exposes it through the IFormulaGroup
 * interface, passing most reads and writes straight to the wrapped object. The constructor stores
 * the wrapped group, subscribes to it at the lowest priority and builds an identifier from the
 * object type and the wrapped object's id. Related objects such as the parent group, child groups
 * and formulas are turned into API objects through the factory. The two child collections are
 * created on first access and then cached. Moves, group creation and deletion are passed as
 * delegates to the formula group logger, together with the object and the names involved.
 */
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class FormulaGroup :
                                BaseGroup,
                                IFormulaGroup
    {
        /// <summary>
        /// Kept so that ParentGroup and the two collection properties can turn wrapped model
        /// objects into API objects on each access.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// The same wrapped group, factory, registry, subscription manager and id mapper also go to
        /// BaseGroup, so the base class and this class see one underlying object.
        /// </summary>
        public FormulaGroup(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaGroup wrapperFormulaGroup,
                                 IFullMdmFactory factory,
                                 IFullMdmRegistry registry,
                                 ISubscriptionsManager subscriptionsManager,
                                 IObjectIdMapper objectIdMapper)
                                                 : base(wrapperFormulaGroup,
                                                       factory,
                                                       registry,
                                                       subscriptionsManager,
                                                       objectIdMapper)
        {
                // MoveTo, CreateFormulaGroup and Delete all go through this logger, so it must be
                // assigned before any of them is called.
                Logger = Registry.EventLoggersSource.FormulaGroupLogger;
                WrapperFormulaGroup = wrapperFormulaGroup;
                _factory = factory;

                // Lowest priority with the default mode. The subscription is made only after
                // WrapperFormulaGroup has been assigned on the line above, because it is the
                // object being subscribed to.
                MainPropertySubscriber.SubscribeTo(WrapperFormulaGroup, new SubscriptionInfo(SubscriptionPriority.Lowest), SubscriptionMode.Default);

            // The text parsed is the name of an existing ObjectType member, so the parse finds
            // that same member and Identifier is set from the FormulaGroup type and the wrapped
            // object's ObjectId.
            if (Enum.TryParse<Enums.ObjectType>(nameof(Enums.ObjectType.FormulaGroup), out var objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperFormulaGroup.ObjectId);
            }
        }
        #region PropertyImplementation
        #region !Derived
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        /// <summary>
        /// A new lookup runs through the factory on every read; nothing is cached.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IFormulaGroup ParentGroup
        {
            get
            {
                // The as cast gives null instead of throwing when the factory returns an object
                // that is not an IFormulaGroup.
                return _factory.Create(WrapperFormulaGroup.ParentGroup) as IFormulaGroup;
            }
        }
        /// <summary>
        /// Both fields start as null and are filled by the first read of FormulaGroups or Formulas;
        /// after that, each read returns the Collection of the same member.
        /// </summary>
        private ICollectionWrappingMember<IFormulaGroup> _formulaGroupsMember;
        private ICollectionWrappingMember<IFormula> _formulasMember;
        #endregion
        #region WrappingRouter
        /// <summary>
        /// The ??= operator builds the member only once. It passes this group as owner and the
        /// property name, so all later reads share one collection that wraps
        /// WrapperFormulaGroup.FormulaGroups.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFormulaGroup> FormulaGroups => (_formulaGroupsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaGroup, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFormulaGroup>(WrapperFormulaGroup.FormulaGroups, this, nameof(FormulaGroups))).Collection;

        /// <summary>
        /// Same lazy pattern as FormulaGroups, this time over the wrapped group's formulas and
        /// cached in _formulasMember.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFormula> Formulas => (_formulasMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormula, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFormula>(WrapperFormulaGroup.Formulas, this, nameof(Formulas))).Collection;
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #region Derived
        #region NotTransient
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #region Transient
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #region ParentsTransient
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #region Service
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #endregion
        #region Assigned 
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #endregion
        #region WrappingProperties
        /// <summary>
        /// Set only in the constructor. Every forwarding member below reads through it.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaGroup WrapperFormulaGroup { get; }
        /// <summary>
        /// The model's storage type is mapped to the API's ObjectStorageType enum on each read.
        /// </summary>
        public override Enums.ObjectStorageType WrapperStorageType => WrapperFormulaGroup.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperFormulaGroup.WriteAccess;
        /// <summary>
        /// Gives false both when the wrapped group is null and when it reports that it is no longer
        /// alive.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperFormulaGroup?.IsAlive ?? false;
        /// <summary>
        /// The base class part runs first, then the wrapped group's own SignAllDerived. The
        /// null-conditional call skips the second step when there is no wrapped group.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
                base.WrapperSignAllDerived();
                WrapperFormulaGroup?.SignAllDerived();
        }

        /// <summary>
        /// Each of these properties returns the same wrapped object viewed through another model
        /// interface.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup WrapperBaseGroup => WrapperFormulaGroup;
        /// <summary>
        /// This property uses an explicit cast, unlike the implicit conversions around it, so it
        /// throws InvalidCastException if the wrapped object does not implement
        /// ILocateableApiObject.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => (Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject)WrapperFormulaGroup;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperFormulaGroup;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperFormulaGroup;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperFormulaGroup;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperFormulaGroup;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperFormulaGroup;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaGroupOwner WrapperFormulaGroupOwner => WrapperFormulaGroup;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperFormulaGroup;
        #endregion
        public void MoveTo(IFormulaGroupOwner destinationGroupOwner)
        {
                // The current owner is the parent group, or the catalog when the group has no
                // parent. Its Name is read right away, so at least one of the two must be set.
                var oldOwner = (Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName)WrapperFormulaGroup.BaseParentGroup ?? WrapperFormulaGroup.Catalog;
                // The name is taken before the move, so the log gets the owner's name as it was
                // before the change.
                var oldOwnerName = oldOwner.Name;
                // The destination's wrapped owner is matched by type. The group case is checked
                // first, and an owner that is neither a group nor a catalog falls through with no
                // effect.
                switch (destinationGroupOwner.WrapperFormulaGroupOwner)
                {
                        case Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup destinationGroup:
                                {
                                        // Moving into the group that already owns this one returns
                                        // early, so nothing is logged and the wrapped MoveTo is
                                        // not called.
                                        if(Equals(oldOwner, destinationGroup))
                                                return;
                                        var destGroupName = destinationGroup.Name;
                                        // The move itself is passed as a delegate, together with
                                        // the wrapped group and the old and new owner names.
                                        Logger.LogMoving(dg => WrapperFormulaGroup.MoveTo(destinationGroup), WrapperFormulaGroup, oldOwnerName, destGroupName);
                                }
                                break;
                        case Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog baseCatalog:
                                {
                                        // For example, a top-level group in catalog C moved to C
                                        // gives oldOwner == C, so nothing happens.
                                        if(!Equals(oldOwner, baseCatalog))
                                        {
                                                var destCatalogName = baseCatalog.Name;
                                                // A move into a catalog is expressed as MoveTo with
                                                // a null group. This detaches the group from its
                                                // parent and leaves it at the catalog level.
                                                Logger.LogMoving((dg) => WrapperFormulaGroup.MoveTo((Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup)null), WrapperFormulaGroup, oldOwnerName, destCatalogName);
                                        }
                                }
                                break;
                }
        }
        public bool CanMoveTo(IFormulaGroupOwner destinationGroupOwner)
        {
                // A catalog destination or any other non-group owner becomes null here. That
                // matches the null that MoveTo passes for a move to the catalog level.
                var destinationGroup = destinationGroupOwner.WrapperFormulaGroupOwner as Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup;
                return WrapperFormulaGroup.CanMoveTo(destinationGroup);
        }
        public IFormulaGroup CreateFormulaGroup(string name, Guid? id = null, Enums.ObjectStorageType storageType = Enums.ObjectStorageType.Persistent)
        {
                var newFormulaGroup = Logger.LogCreating(() =>
                {
                        // A group with OLTP storage refuses child creation by throwing before
                        // anything is created or logged.
                        if(WrapperFormulaGroup.StorageType == Engine.Core.Entity.CoreObjectStorageType.OLTP)
                                throw new Engine.Core.Exceptions.ChangePermanentObjectException();
                        // With an id present, the overload that takes the id is called. Otherwise
                        // the model picks the new group's identity.
                        return id.HasId() ?
                                WrapperFormulaGroup.CreateFormulaGroup(id.Value, name)
                                : WrapperFormulaGroup.CreateFormulaGroup(name);
                }, null);
                // The new model group is wrapped through the registry's factory before it is
                // returned.
                return Registry.Factory.CreateFormulaGroup(newFormulaGroup);
        }
        public IFormula CreateFormula(string name, string body, string code = null, string description = null, Guid? id = null, Enums.ObjectStorageType storageType = Enums.ObjectStorageType.Persistent)
        {
                // Creation is logged through the formula logger, not the group logger. When no id
                // is given, a fresh Guid is made here, and the requested storage type is mapped
                // back to the model's storage type.
                var newFormula = Registry.EventLoggersSource.FormulaLogger.LogCreating(() =>
                        Registry.PropertiesModelRegistry.FormulasPackageRegistry.CreateFormula(id.HasId() ? id.Value : Guid.NewGuid(), storageType.FromObjectStorageType(), WrapperFormulaGroup, name));
                // Body is always assigned, even when it is null. The assignments below come after
                // the logged creation call.
                newFormula.Body = body;
                // Code is skipped when it is null, empty or only whitespace. Description, on the
                // next check, is skipped only when null or empty, so a description of " " is
                // assigned but a code of " " is not.
                if(!string.IsNullOrWhiteSpace(code))
                        newFormula.Code = code;
                if(!string.IsNullOrEmpty(description))
                        newFormula.Description = description;
                return Registry.Factory.CreateFormula(newFormula);
        }
        /// <summary>
        /// Deletion of the wrapped group is passed to the logger together with the group itself.
        /// </summary>
        public void Delete() => Logger.LogDeleting(() => WrapperFormulaGroup.Delete(), WrapperFormulaGroup);
    }
}
