/*
 * Describes a tree tied to one link definition end, with options and a kind taken from the
 * ScopeTreeOptions and ScopeTreeKind enums. All three members are get-only, so a tree's end,
 * options and kind cannot be changed through this interface. Unlike IScopeClassificationTree, it
 * derives from ITree directly rather than from IClassificationTree.
 */
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IScopeTree : ITree, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        [MetaMemberType(MemberTypes.Role)]
        ILinkDefinitionEnd LinkDefinitionEnd { get; }

        [MetaMemberType(MemberTypes.Attribute)]
        ScopeTreeOptions Options { get; }

        [MetaMemberType(MemberTypes.Attribute)]
        ScopeTreeKind Kind { get; }

        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.ScopeTree WrapperScopeTree { get; }
    }
}
