/*
 * Adapts a link definition classification tree from the Properties wrapper layer to the FullMdm
 * API, building on Tree. The constructor subscribes to the wrapped tree and sets its identifier.
 * Two computed properties translate the wrapped tree's settings: ShowMultiplicities turns the
 * hidden-multiplicity flags into the set of multiplicities to show, and Options turns the
 * ShowLinkDefinitionEnds flag into an options value. Both are recomputed on every read.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class LinkDefClassificationTree : Tree, ILinkDefClassificationTree
    {
        private readonly IFullMdmFactory _factory;

        public LinkDefClassificationTree(
            Properties.Extensions.Model.Links.TreeView.LinkDefClassificationTree wrapperLinkDefClassificationTree, 
            IFullMdmFactory factory,
            IFullMdmRegistry registry, 
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperLinkDefClassificationTree, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Held under its concrete type so the multiplicity and option reads below need no
            // cast; LinkableEndsTree passes its own wrapper through here.
            WrapperLinkDefClassificationTree = wrapperLinkDefClassificationTree;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperLinkDefClassificationTree, new SubscriptionInfo());
            if (Enum.TryParse(nameof(LinkDefClassificationTree), out ObjectType type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperLinkDefClassificationTree.ObjectId);
            }
        }

        public Common.Extensions.Model.VirtualTreeView.ITree WrapperTree => WrapperLinkDefClassificationTree;

        public override bool WrapperWriteAccess => WrapperLinkDefClassificationTree.WriteAccess;

        public Properties.Extensions.Model.Links.TreeView.LinkDefClassificationTree WrapperLinkDefClassificationTree { get; }

        /// <summary>
        /// Shows each multiplicity unless its flag is set in HideMultiplicity, so the set is the
        /// complement of the hidden flags. For example, hiding One and ZeroOrOne yields {OneOrMany,
        /// ZeroOrMany}, and hiding none yields all four. A new set is built on each read, so
        /// changing the set does not affect the tree.
        /// </summary>
        public ISet<LinkEndMultiplicity> ShowMultiplicities
        {
            get
            {
                var set = new HashSet<LinkEndMultiplicity>();
                var definitionEndMultiplicity = WrapperLinkDefClassificationTree.HideMultiplicity;
                if (!definitionEndMultiplicity.HasFlag(LinkDefinitionEndMultiplicity.One))
                    set.Add(LinkEndMultiplicity.One);
                if (!definitionEndMultiplicity.HasFlag(LinkDefinitionEndMultiplicity.OneOrMany))
                    set.Add(LinkEndMultiplicity.OneOrMany);
                if (!definitionEndMultiplicity.HasFlag(LinkDefinitionEndMultiplicity.ZeroOrMany))
                    set.Add(LinkEndMultiplicity.ZeroOrMany);
                if (!definitionEndMultiplicity.HasFlag(LinkDefinitionEndMultiplicity.ZeroOrOne))
                    set.Add(LinkEndMultiplicity.ZeroOrOne);
                return set;
            }
        }

        /// <summary>
        /// Recomputed from the wrapped tree on each read.
        /// </summary>
        public LinkDefClassificationTreeOptions Options => GetTreeOptions();

        private LinkDefClassificationTreeOptions GetTreeOptions()
        {
            // Starts from None and ORs in ShowLinkDefinitionEnds only when the wrapped tree has
            // that setting on; a tree with it off returns None.
            var result = LinkDefClassificationTreeOptions.None;
            if (WrapperLinkDefClassificationTree.ShowLinkDefinitionEnds)
                result |= LinkDefClassificationTreeOptions.ShowLinkDefinitionEnds;
            return result;
        }
    }
}
