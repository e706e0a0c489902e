/*
 * Adapts a link definition catalog from the Properties wrapper layer to the FullMdm
 * ILinkDefCatalog API, building on BaseCatalog. The constructor passes the wrapped catalog to the
 * base, keeps its own typed reference, subscribes to it and sets a LinkDefCatalog identifier.
 * LinkDefGroups builds its collection member once and reuses it. CreateLinkDefGroup creates a node
 * on the wrapped catalog through the group logger and wraps it as an ILinkDefGroup.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using WrapperLinkDefGroupOwner = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroupOwner;
using WrapperLinkDefGroupList = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroup;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class LinkDefCatalog : BaseCatalog, ILinkDefCatalog
    {
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Null until LinkDefGroups is first read, then kept for the object's lifetime.
        /// </summary>
        private ICollectionWrappingMember<ILinkDefGroup> _linkDefGroupsMember;


        public LinkDefCatalog(
            Properties.Extensions.Model.Links.ILinkDefCatalog wrapperLinkDefCatalog, 
            IFullMdmFactory factory,
            IFullMdmRegistry registry, 
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperLinkDefCatalog, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperLinkDefCatalog = wrapperLinkDefCatalog;
            _factory = factory;

            // Runs after the base constructor has finished, because base construction always
            // precedes this body.
            MainPropertySubscriber.SubscribeTo(WrapperLinkDefCatalog, new SubscriptionInfo());
            // If ObjectType has no LinkDefCatalog member, Identifier keeps whatever the base
            // constructor assigned.
            if (Enum.TryParse(nameof(LinkDefCatalog), out ObjectType type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperLinkDefCatalog.ObjectId);
            }
        }

        /// <summary>
        /// The ??= creates the member, with this catalog as owner, on the first read only; later
        /// reads return that same member's Collection.
        /// </summary>
        public IModelCollection<ILinkDefGroup> LinkDefGroups => (_linkDefGroupsMember ??=
                _factory.CreateCollectionMember<WrapperLinkDefGroupList, ILinkDefGroup>(
                    WrapperLinkDefCatalog.LinkDefGroups, this, nameof(LinkDefGroups))).Collection;

        /// <summary>
        /// Each of these returns the one wrapped catalog, typed as the interface that a shared
        /// member or helper expects.
        /// </summary>
        public Common.Extensions.Model.Catalogization.IBaseCatalog WrapperBaseCatalog => WrapperLinkDefCatalog;
        public Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperLinkDefCatalog;
        public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperLinkDefCatalog;
        public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperLinkDefCatalog;
        public WrapperLinkDefGroupOwner WrapperLinkDefGroupOwner => WrapperLinkDefCatalog;
        public Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperLinkDefCatalog;

        public override ObjectStorageType WrapperStorageType => WrapperLinkDefCatalog.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperLinkDefCatalog.WriteAccess;
        
        /// <summary>
        /// False when no wrapped catalog is held; otherwise the wrapped catalog's own IsAlive.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperLinkDefCatalog?.IsAlive ?? false;

        public override void WrapperSignAllDerived()
        {
            // Base signing runs before the wrapped catalog's own signing, which is skipped when
            // the catalog is null.
            base.WrapperSignAllDerived();
            WrapperLinkDefCatalog?.SignAllDerived();
        }

        public Properties.Extensions.Model.Links.ILinkDefCatalog WrapperLinkDefCatalog { get; }

        #region Actions
        public ILinkDefGroup CreateLinkDefGroup(string name, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // The creation is handed to LinkDefGroupLogger.LogCreating as a lambda. When
            // id.HasId() holds, the overload taking id.Value is used; otherwise the name-only
            // overload is used. For example, a call with only a name takes the second branch.
            var wrapperLinkDefGroup = Registry.EventLoggersSource.LinkDefGroupLogger.LogCreating<WrapperLinkDefGroupList>(
                () => id.HasId() ? WrapperLinkDefCatalog.CreateLinkDefinitionCatalogNode(id.Value, name) :
                    WrapperLinkDefCatalog.CreateLinkDefinitionCatalogNode(name), null);
            // Registry.Factory turns the wrapped group returned through the logger into the API
            // object.
            return Registry.Factory.CreateLinkDefGroup(wrapperLinkDefGroup);
        }
        #endregion
    }
}
