/*
 * Describes the security settings of one reference: its collection of rights, the reference they
 * belong to, a derived flag saying whether the current user may edit the reference structure, and
 * the matching wrapper-layer object. Rights are added or removed one access subject at a time
 * through asynchronous operations, so callers get an IAsyncOperation to await instead of an
 * immediate result.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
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
    public interface IReferenceSecurity : IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        IModelCollection<IReferenceRight> Rights { get; }

        [MetaMemberType(MemberTypes.Role)]
        IReference Reference { get; }

        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool CurrentUserCanEditReferenceStructure { get; }

        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IReferenceSecurity WrapperReferenceSecurity { get; }

        /// <summary>
        /// Accepts any ISecurityAccessSubject, and IRole extends that interface, so a role can be
        /// passed here; the new right is delivered through the returned operation.
        /// </summary>
        IAsyncOperation<IReferenceRight> AddRightAsync(ISecurityAccessSubject subject);
        IAsyncOperation RemoveRightAsync(ISecurityAccessSubject subject);
    }
}
