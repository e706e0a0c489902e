using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Объект, которому можно соответствовать ссылку.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ILinkable : ILocateableApiObject, IAbleToHaveId, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        /// <summary>
        /// Получить ассоциированный структурный элемент.
        /// </summary>
        /// <returns>Структурный элемент, которому соответствует линкуемый объект.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.IElement LinkedElement { get; }
        /// <summary>
        /// Получить родительскую группу.
        /// </summary>
        /// <returns>Группа, которой принадлежит линкуемый объект.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.IGroup OwnerGroup { get; }
        /// <summary>
        /// Получить ссылки.
        /// </summary>
        /// <returns>Коллекция ссылок, соответствующих данному объекту.</returns>
        IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILink> Links { get; }
        /// <summary>
        /// Обертка для Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkable
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkable WrapperLinkable { get; }
        /// <summary>
        /// Получить экземпляр в контексте ссылки.
        /// </summary>
        /// <param name="link">Ссылка ассоциации.</param>
        /// <returns>Экземпляр ссылки.</returns>
        ILinkInstance GetLinkInstance(ILink link);
        /// <summary>
        /// Получить ссылку ассоциации по заданной роли.
        /// </summary>
        /// <param name="linkDefinitionEnd">Заданная роль.</param>
        /// <returns>Ссылка ассоциации с указанной ролью, если она есть, иначе null.</returns>
        ILink GetLink(ILinkDefinitionEnd linkDefinitionEnd);
        /// <summary>
        /// Создать дерево иерархии ассоциации.
        /// </summary>
        /// <param name="options">Опции.</param>
        /// <param name="showMultiplicities">Множественности ассоциации.</param>
        /// <returns>Дерево определения связей.</returns>
        ILinkableEndsTree CreateLinkableEndsTree(Welletec.Polynom.Wrapper.FullMdm.Enums.LinkDefClassificationTreeOptions options = Welletec.Polynom.Wrapper.FullMdm.Enums.LinkDefClassificationTreeOptions.None, System.Collections.Generic.ISet<Welletec.Polynom.Wrapper.FullMdm.Enums.LinkEndMultiplicity> showMultiplicities = null);
        /// <summary>
        /// Создать дерево экземпляров связи.
        /// </summary>
        /// <param name="options">Опции.</param>
        /// <returns>Дерево экземпляров связи.</returns>
        IElementLinksTree CreateLinksTree(Welletec.Polynom.Wrapper.FullMdm.Enums.ElementLinksTreeOptions options = Welletec.Polynom.Wrapper.FullMdm.Enums.ElementLinksTreeOptions.None);
    }
}
