/*
 * Narrows ISecurityElement to elements that also have an id. IRole extends this interface,
 * IReferenceSecurity grants and removes rights per subject, and
 * ISecurityManager.GetSecurityAccessSubject returns a subject for a string id.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISecurityAccessSubject : ISecurityElement, IAbleToHaveDescription, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable, ICodeableApiObject, IAbleToHaveExternalId, IAbleToHaveId
    {
        new Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityAccessSubject WrapperSecurityAccessSubject { get; }
    }
}
