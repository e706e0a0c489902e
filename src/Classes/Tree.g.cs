using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using PolynomWrapper = Welletec.Polynom.Wrapper;
using CoreTree = Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.Tree;
using ITree = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITree;
using TreeFilterOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.TreeFilterOptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <inheritdoc cref="ITree" />
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract class Tree : ApiObject, ITree
	{
		private readonly IFullMdmFactory _factory;

        public Tree(PolynomWrapper.Common.Extensions.Model.VirtualTreeView.ITree wrapperTree, IFullMdmFactory factory, IFullMdmRegistry registry, 
			ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) 
			: base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperTree = wrapperTree;
			_factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperTree);
            if (Enum.TryParse("Tree", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperTree.ObjectId);
            }
        }

        #region Members

        [MetaMemberType(MemberTypes.Role)]
        public ITreeNode RootNode => _factory.Create(WrapperTree.RootNode) as ITreeNode;

        [MetaMemberType(MemberTypes.Attribute)]
        public string FilterString => WrapperTree.FilterString;

        [MetaMemberType(MemberTypes.Attribute)]
        public TreeFilterOptions FilterOptions => WrapperTree.FilterOptions.ToTreeFilterOptions();

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IsFiltered => WrapperTree.IsFiltered;

        #endregion

        #region WrapperProperties

        public PolynomWrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree { get; }
        #endregion

        public override bool WrapperWriteAccess => WrapperTree.WriteAccess;

        #region Methods

        public void Filter(string filterString, TreeFilterOptions options = TreeFilterOptions.Name)
        {
            var wrapperResult = options.FromTreeFilterOptions();
            WrapperTree.Filter.Filter(filterString, wrapperResult);
        }

        public void ClearFilter()
        {
            WrapperTree.Filter.ClearFilter();
        }

        public IReadOnlyList<TreeFilterOptions> GetAvailableTreeFilterOptions()
        {
            var wrapperResult = ((CoreTree)WrapperTree).CoreFilter.GetAvailableTreeFilterOptions();
            var resultList = new List<TreeFilterOptions>();
            foreach(var item in wrapperResult)
            {
                resultList.Add(item.ToTreeFilterOptions());
            }
            return resultList.ToList();
        }
        
		public ITreeNode FindNode(string location)
        {
            var wrapperResult = Registry.TreeRegistry.FindTreeElement(WrapperTree, location);
            return Registry.Factory.CreateTreeNode(wrapperResult);
        }

        public IReadOnlyList<ITreeNode> FindNodeRecursive(IApiObject apiObject)
        {
            if (apiObject == null)
                return null;

            var modelObject = Registry.GetModelObject(apiObject.Identifier);
            var wrapperResult = Registry.TreeRegistry.FindTreeElements(WrapperTree, modelObject);
            if (wrapperResult == null) 
                return null;

            return wrapperResult.Select(treeElement => Registry.Factory.CreateTreeNode(treeElement)).ToList();
        }

        public ITreeNode GetNextFilterSuitableTreeNode(ITreeNode treeNode)
        {
            var wrapperResult = ((CoreTree)WrapperTree).CoreFilter.GetNextFilterSuitableTreeNode(treeNode.WrapperTreeNode);
            return Registry.Factory.CreateTreeNode(wrapperResult);
        }

        public ITreeNode GetPreviousFilterSuitableTreeNode(ITreeNode treeNode)
        {
            var wrapperResult = ((CoreTree)WrapperTree).CoreFilter.GetPreviousFilterSuitableTreeNode(treeNode.WrapperTreeNode);
            return Registry.Factory.CreateTreeNode(wrapperResult);
        }
        #endregion
    }
}
