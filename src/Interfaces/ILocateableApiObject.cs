/*
 * Declares the contract for an API object that can be located: besides the inherited identifier,
 * change notification and subscription members, it exposes the underlying locateable object it
 * wraps and a default location string.
 */
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Определяемый объект с идентификатором.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ILocateableApiObject : IAbleToHaveId, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        /// <summary>
        /// Обертка для Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject { get; }

        /// <summary>
        /// Takes no arguments, so each implementation must derive the returned location from the
        /// object's own state.
        /// </summary>
        string GetDefaultLocation();
    }
}
