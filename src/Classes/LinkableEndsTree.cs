/*
 * Specializes LinkDefClassificationTree for a linkable-ends tree wrapper, reusing its multiplicity
 * and option logic. The constructor passes the same wrapper to the base constructor, so
 * WrapperLinkableEndsTree, WrapperLinkDefClassificationTree and WrapperTree all return one object.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class LinkableEndsTree : LinkDefClassificationTree, ILinkableEndsTree
    {
        private readonly IFullMdmFactory _factory;

        public LinkableEndsTree(
            Properties.Extensions.Model.Links.TreeView.LinkableEndsTree wrapperLinkableEndsTree,
            IFullMdmFactory factory, 
            IFullMdmRegistry registry, 
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperLinkableEndsTree, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperLinkableEndsTree = wrapperLinkableEndsTree;
            _factory = factory;

            // The base constructor has already subscribed to this wrapper and identified it. This
            // body subscribes again and, when ObjectType has a LinkableEndsTree member, replaces
            // the identifier with one of that type.
            MainPropertySubscriber.SubscribeTo(WrapperLinkableEndsTree, new SubscriptionInfo());
            if (Enum.TryParse(nameof(LinkableEndsTree), out ObjectType type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperLinkableEndsTree.ObjectId);
            }
        }

        public Properties.Extensions.Model.Links.TreeView.LinkableEndsTree WrapperLinkableEndsTree { get; }
        /// <summary>
        /// Both return the wrapper stored just above, typed for the members that read it through
        /// the base tree interfaces.
        /// </summary>
        public Properties.Extensions.Model.Links.TreeView.LinkDefClassificationTree WrapperLinkDefClassificationTree => WrapperLinkableEndsTree;
        public Common.Extensions.Model.VirtualTreeView.ITree WrapperTree => WrapperLinkableEndsTree;

        /// <summary>
        /// Reads write access from the wrapper held under its linkable-ends type.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperLinkableEndsTree.WriteAccess;
    }
}
