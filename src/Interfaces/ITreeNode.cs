namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface ITreeNode : global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, global::System.ComponentModel.INotifyPropertyChanged, global::Welletec.Polynom.Common.Subscriptions.IPublisher, global::Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, global::Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode> Children { get; }
        /// <summary>
        /// Parent, Tree and NodeObject are marked RoleDefault, unlike the plain Role marking used
        /// for links elsewhere in these interfaces.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.RoleDefault)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode Parent { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.RoleDefault)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITree Tree { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String DisplayName { get; }
        /// <summary>
        /// A plain integer code, for which the interface declares no range.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Int32 IconCode { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.RoleDefault)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject NodeObject { get; }
        /// <summary>
        /// A string of the kind ITree.FindNode accepts, so a node's Location can be used to find
        /// the same node from the tree.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String Location { get; }
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.TreeElement WrapperTreeNode { get; }
        /// <summary>
        /// Is returned from a method as an Int32 rather than held as a property.
        /// </summary>
        global::System.Int32 GetIndex();
        /// <summary>
        /// Unlike ITree.FindNode, which takes a location string, this method searches by IApiObject
        /// and returns one node; FindNodeRecursive below returns a list instead.
        /// </summary>
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode FindNode(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject apiObject);
        global::System.Collections.Generic.IReadOnlyList<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITreeNode> FindNodeRecursive(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject apiObject);
    }
}
