/*
 * Represents a disposable session that gives access to the session's objects, security manager,
 * storage and full-text index, plus a settable language and an exclusive flag. IsActive is
 * get-only, and subscribers can attach to the Closed and Faulted events. The full-text index is
 * loaded through LoadFullTextIndexAsync, which returns an operation for the caller to await.
 */
using Welletec.Polynom.Wrapper.Common.Exceptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISession : IAbleToHaveId, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable, IDisposable
    {
        bool IsExclusive { get; set; }

        [MetaMemberType(MemberTypes.Role)]
        bool IsActive { get; }

        ISessionObjects Objects { get; }

        ISecurityManager SecurityManager { get; }

        IStorage Storage { get; }

        IFullTextIndex FullTextIndex { get; }

        [MetaMemberType(MemberTypes.Role)]
        string Language { get; set; }

        IAsyncOperation LoadFullTextIndexAsync();

        event EventHandler Closed;
        event EventHandler Faulted;
    }
}
