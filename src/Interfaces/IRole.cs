/*
 * Represents a security role that is also an access subject, so it can be passed to
 * IReferenceSecurity.AddRightAsync. A role exposes its users, an AllUsers collection and its
 * positions, and its user and position membership is changed through paired add and remove
 * methods.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IRole : ISecurityAccessSubject, ISecurityElement, IAbleToHaveDescription, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable, ICodeableApiObject, IAbleToHaveExternalId, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IDeleteableApiObject
    {
        IModelCollection<IUser> Users { get; }

        IModelCollection<IUser> AllUsers { get; }

        IModelCollection<IPosition> Positions { get; }

        new Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole WrapperRole { get; }

        [MetaOperationOptions(OperationOptions.Unsafe)]
        void AddUser(IUser user);
        [MetaOperationOptions(OperationOptions.Unsafe)]
        bool RemoveUser(IUser user);
        void AddPosition(IPosition position);
        bool RemovePosition(IPosition position);
    }
}
