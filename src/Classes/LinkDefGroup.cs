/*
 * Wraps a link-definition group from the properties model and exposes it through the FullMdm
 * ILinkDefGroup API. Most Wrapper* properties return the one wrapped object typed as different
 * interfaces. The child collections are built lazily through the factory. Creating child groups
 * and link definitions, moving and deleting all run through logger calls. Each of them throws
 * ChangePermanentObjectException when the wrapped group has temporary storage; a move into a group
 * also throws when that group is temporary. New wrapped objects are turned into API objects by
 * Registry.Factory, and the constructor subscribes to the wrapped object's changes and sets the
 * identifier.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Definitions;
using IBaseGroup = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup;
using IBaseGroupOwner = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner;
using IDeleteable = Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable;
using ILocateableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject;
using IAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
using IAbleToHaveChangeableName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName;
using IAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
using IAbleToHaveDescription = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription;
using IStoreable = Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable;
using Welletec.Polynom.Engine.Core.Exceptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.Properties;
using ISubscriptionsManager = Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager;
using SubscriptionInfo = Welletec.Polynom.Common.Subscriptions.SubscriptionInfo;
using SubscriptionPriority = Welletec.Polynom.Common.Subscriptions.SubscriptionPriority;
using SubscriptionMode = Welletec.Polynom.Common.Subscriptions.SubscriptionMode;
using SubscriberExtensions = Welletec.Polynom.Common.Subscriptions.SubscriberExtensions;
using CoreObjectStorageType = Welletec.Polynom.Engine.Core.Entity.CoreObjectStorageType;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class LinkDefGroup : BaseGroup, ILinkDefGroup
    {
        /// <summary>
        /// Kept for building the child collection members and for looking up the parent; the base
        /// constructor also receives it.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Null until LinkDefGroups is first read; the ??= then creates it once for this instance.
        /// </summary>
        private ICollectionWrappingMember<ILinkDefGroup>? _linkDefGroupsMember;
        private ICollectionWrappingMember<ILinkDefinition>? _linkDefinitionsMember;

        #region Properties
        /// <summary>
        /// The first read creates a collection member that binds the wrapped LinkDefGroups to this
        /// owner under the member name. Later reads reuse the cached member, so the same collection
        /// comes back each time.
        /// </summary>
        public IModelCollection<ILinkDefGroup> LinkDefGroups => (_linkDefGroupsMember
             ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroup, ILinkDefGroup>(WrapperLinkDefGroup.LinkDefGroups, this, nameof(LinkDefGroups))).Collection;
            
        /// <summary>
        /// Asks the factory to wrap the wrapped parent; the as cast yields null whenever the
        /// factory's result is not an ILinkDefGroup.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public ILinkDefGroup? ParentGroup => _factory.Create(WrapperLinkDefGroup.ParentGroup) as ILinkDefGroup;
            
        /// <summary>
        /// Same lazy, cached pattern as LinkDefGroups, here for the link definitions in this group.
        /// </summary>
        public IModelCollection<ILinkDefinition> LinkDefinitions => (_linkDefinitionsMember
             ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefinition, ILinkDefinition>(WrapperLinkDefGroup.LinkDefinitions, this, nameof(LinkDefinitions))).Collection;
        #endregion

        #region WrapperProperties
        /// <summary>
        /// Each Wrapper* property below returns the same wrapped object, seen through another
        /// interface, so shared base-class code can reach it by the role it needs.
        /// </summary>
        public IBaseGroup WrapperBaseGroup => WrapperLinkDefGroup;

        public ILocateableApiObject WrapperLocateableApiObject => WrapperLinkDefGroup;

        public IAbleToHaveId WrapperAbleToHaveId => WrapperLinkDefGroup;

        public IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperLinkDefGroup;

        public IAbleToHaveName WrapperAbleToHaveName => WrapperLinkDefGroup;

        public IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperLinkDefGroup;

        public IDeleteable WrapperDeleteableApiObject => WrapperLinkDefGroup;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroupOwner WrapperLinkDefGroupOwner => WrapperLinkDefGroup;

        public IBaseGroupOwner WrapperBaseGroupOwner => WrapperLinkDefGroup;

        /// <summary>
        /// Set only in the constructor, and it is the same object that was passed to the base
        /// constructor.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroup WrapperLinkDefGroup { get; }
        #endregion

        #region WrapperStorageId

        /// <summary>
        /// Converts the core storage-type enum of the wrapped object into the API's
        /// ObjectStorageType.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperLinkDefGroup.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperLinkDefGroup.WriteAccess;

        /// <summary>
        /// The null-conditional makes a missing wrapped object report false instead of throwing.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperLinkDefGroup?.IsAlive ?? false;

        /// <summary>
        /// Signs derived data in the base class first, then on the wrapped object; a null wrapped
        /// object is skipped.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperLinkDefGroup?.SignAllDerived();
        }
        #endregion

        #region Constructor
        public LinkDefGroup(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroup wrapperLinkDefGroup, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
               : base(wrapperLinkDefGroup, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // All Log* calls in this class go through this logger, so it is assigned here before
            // any API method can run.
            Logger = Registry.EventLoggersSource.LinkDefGroupLogger;
            WrapperLinkDefGroup = wrapperLinkDefGroup;
            _factory = factory;

            // Subscribes MainPropertySubscriber to the wrapped object at low priority, so changes
            // made there reach this wrapper.
            SubscriberExtensions.SubscribeTo(MainPropertySubscriber, WrapperLinkDefGroup, new SubscriptionInfo(SubscriptionPriority.Low), SubscriptionMode.Simple);
            // Identifier is replaced only when the text parses as an ObjectType member; otherwise
            // it keeps what the base constructor set.
            if (Enum.TryParse("LinkDefGroup", out ObjectType result))
            {
                Identifier = new ApiObjectIdentifier(result, WrapperLinkDefGroup.ObjectId);
            }
        }
        #endregion

        #region ApiMethods

        #region CreateObjects
        /// <summary>
        /// Inside the logged creation, a temporary parent throws before any node is made. When
        /// id.HasId() holds, the id-taking overload is used; otherwise no id is passed. The new
        /// wrapped node is then wrapped as an API object by Registry.Factory.
        /// </summary>
        public ILinkDefGroup CreateLinkDefGroup(string name, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            var wrapperLinkDefGroup = Logger.LogCreating(() =>
                WrapperLinkDefGroup.StorageType == CoreObjectStorageType.Temporary
                    ? throw new ChangePermanentObjectException()
                    : id.HasId() ? WrapperLinkDefGroup.CreateLinkDefinitionCatalogNode(id.Value, name) : WrapperLinkDefGroup.CreateLinkDefinitionCatalogNode(name), null);
            return Registry.Factory.CreateLinkDefGroup(wrapperLinkDefGroup);
        }
        #endregion

        #region Moving
        /// <summary>
        /// When the destination's wrapped owner is not an IBaseGroup, the as cast passes null and
        /// the wrapped object decides on that.
        /// </summary>
        public bool CanMoveTo(ILinkDefGroupOwner destinationGroupOwner)
        {
            return WrapperLinkDefGroup.CanMoveTo(destinationGroupOwner.WrapperLinkDefGroupOwner as IBaseGroup);
        }

        public void MoveTo(ILinkDefGroupOwner destinationGroupOwner)
        {
            var destinationWrapperLinkDefGroup = destinationGroupOwner.WrapperLinkDefGroupOwner;

            // A destination that is a group becomes the new parent; any other owner is handled by
            // moving with no parent group.
            switch (destinationWrapperLinkDefGroup)
            {
                case IBaseGroup wrapperBaseGroup:
                    // The source and target names are evaluated as arguments before LogMoving runs
                    // the lambda, so they describe the place before the move. The source is the
                    // current parent's name, or the catalog's name when there is no parent.
                    Logger.LogMoving(_ =>
                    {
                        // Both this group and the destination are checked, so nothing moves into
                        // or out of temporary storage.
                        if (WrapperLinkDefGroup.StorageType == CoreObjectStorageType.Temporary
                            || ((IStoreable)destinationWrapperLinkDefGroup).StorageType == CoreObjectStorageType.Temporary)
                        {
                            throw new ChangePermanentObjectException();
                        }

                        WrapperLinkDefGroup.MoveTo(wrapperBaseGroup);
                    }, WrapperLinkDefGroup, WrapperLinkDefGroup.ParentGroup != null
                        ? WrapperLinkDefGroup.ParentGroup.Name
                        : WrapperLinkDefGroup.DefinitionCatalog.Name, wrapperBaseGroup.Name);
                    break;
                default:
                    // Only this group's storage is checked here, and the catalog name is logged as
                    // the target.
                    Logger.LogMoving(_ =>
                    {
                        if (WrapperLinkDefGroup.StorageType == CoreObjectStorageType.Temporary)
                        {
                            throw new ChangePermanentObjectException();
                        }

                        // The cast of null selects the MoveTo overload that takes a group; null
                        // means no parent group.
                        WrapperLinkDefGroup.MoveTo((IBaseGroup?)null);
                    }, WrapperLinkDefGroup, WrapperLinkDefGroup.ParentGroup != null
                        ? WrapperLinkDefGroup.ParentGroup.Name
                        : WrapperLinkDefGroup.DefinitionCatalog.Name,
                        WrapperLinkDefGroup.DefinitionCatalog.Name);
                    break;
            }
        }
        #endregion

        #region СreateMethods
        /// <summary>
        /// The storage check happens before the logger is entered, so a temporary group throws
        /// before any definition or end is created. Inside, the definition is created first, with
        /// or without id, and then one end for each side.
        /// </summary>
        public ILinkDefinition CreateLinkDefinition(string sourceName, string destinationName, LinkEndMultiplicity? sourceMultiplicity = null, LinkEndMultiplicity? destinationMultiplicity = null
            , Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent, Guid? sourceEndId = null, Guid? destinationEndId = null)
        {
            if (WrapperLinkDefGroup.StorageType == CoreObjectStorageType.Temporary)
            {
                throw new ChangePermanentObjectException();
            }

            var wrapperLinkDefinition = Registry.EventLoggersSource.LinkDefinitionLogger.LogCreating(() =>
            {
                // The id-taking overload is chosen only when id.HasId() holds.
                var wrapperLinkDefinition = id.HasId()
                  ? Registry.PropertiesModelRegistry.LinksPackageRegistry.CreateLinkDefinition(id.Value, WrapperLinkDefGroup)
                  : Registry.PropertiesModelRegistry.LinksPackageRegistry.CreateLinkDefinition(WrapperLinkDefGroup);

                // This key, and "Destination" below, are passed with each end to tell the two ends
                // of the same definition apart.
                var sourceNameKey = "Source";
                // The end ids are tested only with HasValue, unlike id. The two overloads take
                // their arguments in different orders: the key comes last with an id and before
                // the multiplicity without one.
                if (sourceEndId.HasValue)
                {
                    // The API multiplicity is cast to the properties enum, and a null multiplicity
                    // stays null.
                    Registry.PropertiesModelRegistry.LinksPackageRegistry.CreateLinkDefinitionEnd(sourceEndId.Value, wrapperLinkDefinition, sourceName, (LinkDefinitionEndMultiplicity?)sourceMultiplicity, sourceNameKey);
                }
                else
                {
                    Registry.PropertiesModelRegistry.LinksPackageRegistry.CreateLinkDefinitionEnd(wrapperLinkDefinition, sourceName, sourceNameKey, (LinkDefinitionEndMultiplicity?)sourceMultiplicity
                        );
                }

                var destinationNameKey = "Destination";
                if (destinationEndId.HasValue)
                {
                    Registry.PropertiesModelRegistry.LinksPackageRegistry.CreateLinkDefinitionEnd(destinationEndId.Value, wrapperLinkDefinition, destinationName, (LinkDefinitionEndMultiplicity?)destinationMultiplicity, destinationNameKey);
                }
                else
                {
                    Registry.PropertiesModelRegistry.LinksPackageRegistry.CreateLinkDefinitionEnd(wrapperLinkDefinition, destinationName, destinationNameKey, (LinkDefinitionEndMultiplicity?)destinationMultiplicity);
                }

                // Returned only after both ends exist, so the factory below always wraps a
                // definition that has its source and destination ends.
                return wrapperLinkDefinition;
            }
        );

            return Registry.Factory.CreateLinkDefinition(wrapperLinkDefinition);
        }
        #endregion

        #region DeletingMethods
        /// <summary>
        /// The wrapped group is also passed to the logger so it can be logged along with the
        /// delete.
        /// </summary>
        public void Delete()
        {
            Logger.LogDeleting(() => WrapperLinkDefGroup.Delete(), WrapperLinkDefGroup);
        }
        #endregion
        #endregion
    }
}
