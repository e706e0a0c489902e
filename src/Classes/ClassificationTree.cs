/*
 * Wraps a classification tree view from the properties model and exposes it as
 * IClassificationTree. The constructor stores the wrapped tree, subscribes the main property
 * subscriber to it and sets Identifier when "ClassificationTree" parses as an ObjectType. Options
 * and write access are read from the wrapped tree on every access.
 */
#nullable enable

using System.Runtime.CompilerServices;
using System;
using Welletec.Polynom.Api.Service;
using Welletec.Polynom.Api.Service.Internal;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using ISystemComponentModelINotifyPropertyChanged = System.ComponentModel.INotifyPropertyChanged;
using IIFullMdmObjectIdMapper = Welletec.Polynom.Wrapper.FullMdm.IObjectIdMapper;
using IIApiObject = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    class ClassificationTree : Tree, IClassificationTree
    {
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Converted from the wrapped tree's options by ToClassificationTreeOptions on each read,
        /// not cached.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationTreeOptions Options => WrapperClassificationTree.Options.ToClassificationTreeOptions();

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ClassificationTree WrapperClassificationTree { get; }

        /// <summary>
        /// Returns the same wrapped object, seen as the generic ITree.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree => WrapperClassificationTree;

        public override bool WrapperWriteAccess => WrapperClassificationTree.WriteAccess;

        /// <summary>
        /// The wrapped tree is assigned before the subscription and Identifier steps because both
        /// read it. If the parse fails, Identifier keeps the base constructor's value.
        /// </summary>
        public ClassificationTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ClassificationTree wrapperClassificationTree, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IIFullMdmObjectIdMapper objectIdMapper) :
            base(wrapperClassificationTree, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperClassificationTree = wrapperClassificationTree;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperClassificationTree, new SubscriptionInfo(SubscriptionPriority.Normal), SubscriptionMode.Default);
            if (Enum.TryParse<Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType>("ClassificationTree", out var type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperClassificationTree.ObjectId);
            }
        }
    }
}
