/*
 * Declares a classification tree as a kind of ITree. Its only own data is a read-only options
 * value, plus access to the ClassificationTree wrapper object.
 */
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IClassificationTree : ITree, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    /// <summary>
    /// Typed as the ClassificationTreeOptions enum from the FullMdm enums; this interface gives it
    /// no setter.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationTreeOptions Options { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ClassificationTree WrapperClassificationTree { get; }
}
