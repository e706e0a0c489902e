/*
 * Declares a tree that adds only a typed wrapper property, which returns the security wrapper
 * layer's SecurityTree class. Its tree behaviour comes from ITree and the shared API object
 * contracts.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISecurityTree : ITree, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        new Welletec.Polynom.Wrapper.Security.Extensions.Model.TreeView.SecurityTree WrapperSecurityTree { get; }
    }
}
