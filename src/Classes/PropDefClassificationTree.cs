/*
 * Wraps a property-definition classification tree as an API object derived from Tree. It keeps the
 * concrete wrapped tree for typed access and also exposes it as the generic ITree. Its identifier
 * and write access are read through the common VirtualTreeView Tree class.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using ObjectType = Enums.ObjectType;
    
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class PropDefClassificationTree : Tree, IPropDefClassificationTree
    {
        private readonly IFullMdmFactory _factory;

        public PropDefClassificationTree(Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView.PropDefClassificationTree wrapperPropDefClassificationTree, 
            IFullMdmFactory factory, IFullMdmRegistry registry, Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) :
            base(wrapperPropDefClassificationTree, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperPropDefClassificationTree = wrapperPropDefClassificationTree;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperPropDefClassificationTree);

            // The identifier takes ObjectId from the wrapped tree viewed as the common Tree class,
            // and is set only if parsing the type name succeeds.
            if (Enum.TryParse(nameof(ObjectType.PropDefClassificationTree), out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, ((Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.Tree)WrapperPropDefClassificationTree).ObjectId);
            }
        }

        public Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView.PropDefClassificationTree WrapperPropDefClassificationTree { get; }

        public Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree => WrapperPropDefClassificationTree;

        /// <summary>
        /// Write access is read through the common Tree class view of the wrapped tree.
        /// </summary>
        public override bool WrapperWriteAccess => ((Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.Tree)WrapperPropDefClassificationTree).WriteAccess;
    }
}
