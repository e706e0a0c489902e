/*
 * Exposes one deletable business process item for display. The task name, nature of work,
 * completion flag and completion date are derived and read-only, and the accountable user can be
 * set. AvailableAccountableUsers, CanSetCurrentAccountableUser and CanDelete sit beside that
 * setter and the inherited deletion.
 */
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses;
using System.Linq.Expressions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IBusinessProcessDisplayItem : IDeleteableApiObject, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    /// <summary>
    /// The only settable member here; as a role it refers to a user object rather than holding a
    /// plain value.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IUser CurrentAccountableUser { get; set; }

    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanSetCurrentAccountableUser { get; }

    [MetaMemberType(MemberTypes.DerivedAttribute)]
    string NatureOfWork { get; }

    [MetaMemberType(MemberTypes.DerivedAttribute)]
    string TaskName { get; }

    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool IsCompleted { get; }

    /// <summary>
    /// A non-nullable DateTime, so it always holds some value even when IsCompleted is false; read
    /// it together with that flag.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    DateTime DateOfCompletion { get; }

    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanDelete { get; }

    IModelCollection<IUser> AvailableAccountableUsers { get; }

    Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.IBusinessProcessDisplayItem WrapperBusinessProcessDisplayItem { get; }
}
