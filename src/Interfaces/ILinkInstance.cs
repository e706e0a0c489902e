using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Экземпляр ссылки.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ILinkInstance : IPropertyOwner, IPropertyValueOwner, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, IAbleToHaveId, IDeleteableApiObject
    {
        /// <summary>
        /// Получить ссылку на одном из концов экземпляра.
        /// </summary>
        /// <returns>Ссылка на одном из концов экземпляра.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILink SourceLink { get; }
        /// <summary>
        /// Получить ссылку на другом конце экземпляра.
        /// </summary>
        /// <returns>Ссылка на другом конце экземпляра.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILink DestinationLink { get; }
        /// <summary>
        /// Получить объект на одном из концов экземпляра.
        /// </summary>
        /// <returns>Объект на одном из концов экземпляра.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkable SourceLinkableItem { get; }
        /// <summary>
        /// Получить объект на другом конце экземпляра.
        /// </summary>
        /// <returns>Объект на другом конце экземпляра.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkable DestinationLinkableItem { get; }
        /// <summary>
        /// Обертка для Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkInstance
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkInstance WrapperLinkInstance { get; }
    }
}
