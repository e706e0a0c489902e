/*
 * Declares a named business process command with an icon code that is run through Execute with a
 * user comment; Execute is marked with the Unsafe operation option.
 */
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.Commands;
using Welletec.Polynom.Wrapper.FullMdm.Classes;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IBusinessProcessCommand : IAbleToHaveName, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    [MetaMemberType(MemberTypes.Attribute)]
    int IconCode { get; }

    /// <summary>
    /// Tagged as a derived attribute, unlike the stored IconCode, and it has no setter.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool IsUserCommentNeeded { get; }

    Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.Commands.IBusinessProcessCommand WrapperBusinessProcessCommand { get; }

    /// <summary>
    /// Returns nothing, and the comment string is its only input.
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    void Execute(string comment);
}
