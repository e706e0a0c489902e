/*
 * Wraps a TreeElement from the wrapper layer as an ITreeNode, exposing its index, display data,
 * parent, tree, node object and children as API-level objects. The constructor stores the element,
 * subscribes the main property subscriber to it, and builds the identifier from it. Related
 * objects are turned into API wrappers on every read, either through the injected factory or
 * through the registry's factory, so no wrapped related object is cached here.
 */
using System;
using System.Collections.Generic;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System.Linq;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using ITree = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITree;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    internal class TreeNode : ApiObject, ITreeNode
    {
        /// <summary>
        /// Used for Parent, Tree and NodeObject; the find methods and Children go through Registry
        /// instead.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        public TreeNode(TreeElement wrapperTreeNode, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperTreeNode = wrapperTreeNode;
            _factory = factory;

            // The subscription covers this element only (OnlyForCurrentObject) at Least priority.
            MainPropertySubscriber.SubscribeTo(
                WrapperTreeNode, new SubscriptionInfo(SubscriptionPriority.Least),
                SubscriptionMode.OnlyForCurrentObject);

            // The object type is resolved by name at runtime; if ObjectType has no member named
            // TreeNode, the constructor returns here and Identifier is not assigned by this
            // constructor.
            if (!Enum.TryParse("TreeNode", out Enums.ObjectType objectType))
            {
                return;
            }

            Identifier = new ApiObjectIdentifier(objectType, WrapperTreeNode.ObjectId);
        }

        public TreeElement WrapperTreeNode { get; }

        public override bool WrapperWriteAccess => WrapperTreeNode.WriteAccess;

        /// <summary>
        /// Возвратить индекс
        /// </summary>
        public int GetIndex()
        {
            return WrapperTreeNode.Index;
        }

        /// <summary>
        /// Найти элемент дерева по объекту системы
        /// </summary>
        /// <param name="apiObject">Объект системы</param>
        /// <returns>Элемент дерева</returns>
        public ITreeNode FindNode(IApiObject apiObject)
        {
            // apiObject must be non-null, since its Identifier is read without a check. The
            // identifier is mapped to its core form before the direct child lookup, and whatever
            // GetChild returns is handed to the factory as is.
            var coreId = Registry.ObjectIdMapper.ToCoreIdentifier(apiObject.Identifier);
            var obj = WrapperTreeNode.GetChild(coreId);
            return Registry.Factory.CreateTreeNode(obj);
        }

        public IReadOnlyList<ITreeNode> FindNodeRecursive(IApiObject apiObject)
        {
            // Returns null, not an empty list, when the argument is null, when the registry has no
            // model object for its identifier, or when the tree registry returns null.
            if (apiObject is null) return null;

            var target = Registry.GetModelObject(apiObject.Identifier);
            if (target is null) return null;
            // The search starts from this node's element; each element found becomes one ITreeNode
            // in the result, in the order the tree registry gave them.
            var treeElements = Registry.TreeRegistry.FindTreeElements(WrapperTreeNode, target);
            if (treeElements is null) return null;

            return treeElements
                .Select(treeElement => Registry.Factory.CreateTreeNode(treeElement))
                .ToList();
        }

        /// <summary>
        /// A wrapping member is requested from the registry on every read and only its Collection
        /// is returned, so nothing is held between calls.
        /// </summary>
        public IModelCollection<ITreeNode> Children => Registry
            .CreateCollectionWrappingMember<TreeElement, ITreeNode>(WrapperTreeNode.Children, this, "Children")
            .Collection;

        #region Свойства

        #region Parent

        /// <summary>
        /// Получить родительский объект
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        public ITreeNode Parent => _factory.Create(WrapperTreeNode.Parent) as ITreeNode;

        #endregion

        #region Tree

        /// <summary>
        /// Получить дерево
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        public ITree Tree => _factory.Create(WrapperTreeNode.Tree) as ITree;

        #endregion

        #region DisplayName

        /// <summary>
        /// Получить имя вершины дерева
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string DisplayName => WrapperTreeNode.DisplayName;

        #endregion

        #region IconCode

        /// <summary>
        /// Получить код пиктограммы
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public int IconCode => WrapperTreeNode.IconCode;

        #endregion

        #region NodeObject

        /// <summary>
        /// Получить объект вершины дерева
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        public IApiObject NodeObject => _factory.Create(WrapperTreeNode.NodeObject) as IApiObject;

        #endregion

        #region Location

        /// <summary>
        /// Получить текущее нахождение
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public string Location => WrapperTreeNode.Location;

        #endregion
        #endregion
    }
}
