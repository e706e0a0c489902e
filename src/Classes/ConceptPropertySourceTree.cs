/*
 * Adapts a concept property source tree from the properties wrapper layer to the full MDM API. The
 * base Tree receives the wrapped tree and the shared services, and this class adds a subscription,
 * an object identifier and write-access delegation on top. The same wrapped instance backs both
 * the typed wrapper property and the common tree view.
 */
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using CommonWrapper = Welletec.Polynom.Wrapper.Common.Extensions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ConceptPropertySourceTree : Tree, IConceptPropertySourceTree
    {
        readonly IFullMdmFactory _factory;

        public ConceptPropertySourceTree(
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourceTree wrapperConceptPropertySourceTree,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperConceptPropertySourceTree, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Assigned before the subscription below, which reads this property; subscribing first
            // would pass null.
            WrapperConceptPropertySourceTree = wrapperConceptPropertySourceTree;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperConceptPropertySourceTree, new SubscriptionInfo(SubscriptionPriority.Normal));
            // The identifier is set only if ObjectType has a member with exactly this name;
            // otherwise this constructor leaves Identifier unassigned.
            if (Enum.TryParse("ConceptPropertySourceTree", out ObjectType type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperConceptPropertySourceTree.ObjectId);
            }
        }

        #region IApiImplementer

        public Properties.Extensions.Model.Concepts.TreeView.ConceptPropertySourceTree WrapperConceptPropertySourceTree { get; }

        /// <summary>
        /// Returns the same wrapped instance as WrapperConceptPropertySourceTree, seen through the
        /// common tree interface.
        /// </summary>
        public CommonWrapper.Model.VirtualTreeView.ITree WrapperTree => WrapperConceptPropertySourceTree;

        #endregion

        #region IApiObject

        /// <summary>
        /// Write access is read from the wrapped tree on every call rather than cached here.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperConceptPropertySourceTree.WriteAccess;

        #endregion
    }
}
