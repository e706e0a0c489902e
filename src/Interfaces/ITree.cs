namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface ITree : global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, global::System.ComponentModel.INotifyPropertyChanged, global::Welletec.Polynom.Common.Subscriptions.IPublisher, global::Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, global::Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Role)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode RootNode { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IsFiltered { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String FilterString { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::Welletec.Polynom.Wrapper.FullMdm.Enums.TreeFilterOptions FilterOptions { get; }
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree { get; }
        /// <summary>
        /// If options is omitted, the filter uses TreeFilterOptions.Name;
        /// GetAvailableTreeFilterOptions returns the values this tree offers for that parameter.
        /// </summary>
        void Filter(global::System.String filterString, global::Welletec.Polynom.Wrapper.FullMdm.Enums.TreeFilterOptions options = Welletec.Polynom.Wrapper.FullMdm.Enums.TreeFilterOptions.Name);
        void ClearFilter();
        global::System.Collections.Generic.IReadOnlyList<global::Welletec.Polynom.Wrapper.FullMdm.Enums.TreeFilterOptions> GetAvailableTreeFilterOptions();
        /// <summary>
        /// Takes a string of the same kind as ITreeNode.Location and returns a single node, while
        /// FindNodeRecursive searches by object and returns a list, so one object can yield several
        /// nodes.
        /// </summary>
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode FindNode(global::System.String location);
        global::System.Collections.Generic.IReadOnlyList<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode> FindNodeRecursive(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject apiObject);
        /// <summary>
        /// Both stepping methods take a starting node and return one ITreeNode, and are the means
        /// of moving between nodes that suit the current filter.
        /// </summary>
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode GetNextFilterSuitableTreeNode(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode treeNode);
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode GetPreviousFilterSuitableTreeNode(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode treeNode);
    }
}
