/*
 * Base contract for coded security objects that have a description and an external id. Each
 * element carries a reference to its ISecurityManager, so code holding any role or access subject
 * can reach the manager's user, role, department and position lookups without needing a separate
 * handle.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Authentication;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISecurityElement : IAbleToHaveDescription, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable, ICodeableApiObject, IAbleToHaveExternalId
    {
        ISecurityManager SecurityManager { get; }

        new Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityElement WrapperSecurityElement { get; }
    }
}
