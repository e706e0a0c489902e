/*
 * Adapts a concept classification tree from the Properties model into a FullMdm API object built
 * on the shared Tree base. The constructor keeps the wrapped tree, subscribes to it at low
 * priority and assigns an identifier from its object id. The remaining properties read straight
 * through to the wrapped tree.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using System;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ConceptClassificationTree : Tree, IConceptClassificationTree
    {
        public ConceptClassificationTree(
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView.ConceptClassificationTree wrapperConceptClassificationTree, IFullMdmFactory factory,
            IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperConceptClassificationTree, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperConceptClassificationTree = wrapperConceptClassificationTree;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperConceptClassificationTree, new SubscriptionInfo(SubscriptionPriority.Low));
            // The parse succeeds only if ObjectType has a member with this exact name. Otherwise
            // Identifier keeps whatever value the base constructor left.
            if (Enum.TryParse("ConceptClassificationTree", out ObjectType conceptClassificationTree))
            {
                Identifier = new ApiObjectIdentifier(conceptClassificationTree, WrapperConceptClassificationTree.ObjectId);
            }
        }

        /// <summary>
        /// The options are converted on every read, so changes in the wrapped tree show up without
        /// re-caching.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public ConceptClassificationTreeOptions Options => EnumConverter.ToConceptClassificationTreeOptions(WrapperConceptClassificationTree.Options);

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.TreeView.ConceptClassificationTree WrapperConceptClassificationTree { get; }
        /// <summary>
        /// Exposes the same instance through the virtual tree view interface.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree => WrapperConceptClassificationTree;

        public override bool WrapperWriteAccess => WrapperConceptClassificationTree.WriteAccess;

        private readonly IFullMdmFactory _factory;
    }
}
