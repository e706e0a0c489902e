using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Роль определения связи.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ILinkDefinitionEnd : ICodeableApiObject, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, IAbsoluteCodeableApiObject, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription, IAbleToHaveId
    {
        /// <summary>
        /// Получить полное наименование роли.
        /// </summary>
        /// <returns>Полное наименование роли.</returns>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        string FullName { get; }
        /// <summary>
        /// Получить краткое наименование роли.
        /// </summary>
        /// <returns>Краткое наименование роли.</returns>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        string ShortName { get; }
        /// <summary>
        /// Получить кратность роли или установить ее.
        /// </summary>
        /// <returns>Кратность роли определения связи.</returns>
        [MetaMemberType(MemberTypes.Attribute)]
        Welletec.Polynom.Wrapper.FullMdm.Enums.LinkEndMultiplicity Multiplicity { get; set; }
        /// <summary>
        /// Множественная ссылка.
        /// </summary>
        bool IsMultiple { get; }
        /// <summary>
        /// Получить родительское определение связи.
        /// </summary>
        /// <returns>Определение связи, которому принадлежит роль.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinition Definition { get; }
        /// <summary>
        /// Получить коллекцию областей определения ссылки.
        /// </summary>
        /// <returns>Коллекция областей определения.</returns>
        IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkScope> Scopes { get; }
        /// <summary>
        /// Получить вторую роль определения связи.
        /// </summary>
        /// <returns>Роль связи определения.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinitionEnd OtherEnd { get; }
        /// <summary>
        /// Получить ссылки роли определения связи.
        /// </summary>
        /// <returns>Коллекция ссылок.</returns>
        IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILink> Links { get; }
        /// <summary>
        /// Получить признак агрегации.
        /// </summary>
        /// <returns>true, если признак агрегации установлен, иначе false.</returns>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool Aggregate { get; set; }
        /// <summary>
        /// Как ссылается в формулах.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string RefersAs { get; set; }
        /// <summary>
        /// Количество точек соединения.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.IJoinPointsCount JoinPointsCount { get; }
        /// <summary>
        /// Получить условие выбора объктов для ограничения области определения ссылки.
        /// </summary>
        /// <returns>Условие выбора объктов.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.IComplexCondition ComplexConditionForScopesRestriction { get; }
        /// <summary>
        /// Получить конечную область определения ссылки.
        /// </summary>
        /// <returns>Конечная область определения ссылки.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyOwnerScope FinalScope { get; }
        /// <summary>
        /// Обертка для Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefinitionEnd
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefinitionEnd WrapperLinkDefinitionEnd { get; }
        /// <summary>
        /// Проверить, находится ли концепт в области видимости.
        /// </summary>
        /// <param name="concept">Концепт.</param>
        bool Contains(IConcept concept);
        /// <summary>
        /// Создать ссылку.
        /// </summary>
        ILinkInstance CreateLink(ILinkable otherEndLinkableItem, ILinkable thisEndLinkableItem);
        /// <summary>
        /// Создать ссылки.
        /// </summary>
        void CreateLink(ILinkable otherEndLinkableItem, System.Collections.Generic.IEnumerable<ILinkable> thisEndLinkableItems);
        /// <summary>
        /// Удалить ссылку.
        /// </summary>
        /// <param name="otherEndLinkableItem">Объект, присутвующий на другом конце ссылки.</param>
        /// <param name="thisEndLinkableItem">Объект, присутвующий на этом конце ссылки.</param>
        void DeleteLink(ILinkable otherEndLinkableItem, ILinkable thisEndLinkableItem);
        /// <summary>
        /// Удалить ссылки,проходящие через заданный объект.
        /// </summary>
        /// <param name="otherEndLinkableItem">Объект, присутвующий на другом конце ссылки.</param>
        void DeleteLinks(ILinkable otherEndLinkableItem);
        /// <summary>
        /// Получить ссылку, соответствующую этой роли для указанного объекта.
        /// </summary>
        /// <param name="linkableItem">Заданный линкуемый объект.</param>
        /// <returns>Ссылка ассоциации.</returns>
        ILink GetLink(ILinkable linkableItem);
        /// <summary>
        /// Узнать, можно ли добавить область определения.
        /// </summary>
        /// <param name="linkScope">Добавляемая область определения.</param>
        bool CanAddScope(ILinkScope linkScope);
        /// <summary>
        /// Узнать, можно ли удалить область определения.
        /// </summary>
        /// <param name="linkScope">Удаляемая область определения.</param>
        bool CanRemoveScope(ILinkScope linkScope);
        /// <summary>
        /// Добавить область определения.
        /// </summary>
        /// <param name="linkScope">Добавляемая область определения.</param>
        bool AddScope(ILinkScope linkScope);
        /// <summary>
        /// Удалить область определения.
        /// </summary>
        /// <param name="linkScope">Удаляемая область определения.</param>
        bool RemoveScope(ILinkScope linkScope);
    }
}
