/*
 * Declares a classification tree that adds only a typed wrapper property, which returns the
 * wrapper layer's ScopeClassificationTree class rather than an interface. All of its tree
 * behaviour comes from IClassificationTree and ITree.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IScopeClassificationTree : IClassificationTree, ITree, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ScopeClassificationTree WrapperScopeClassificationTree { get; }
    }
}
