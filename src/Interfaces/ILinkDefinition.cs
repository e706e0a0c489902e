using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Определение связи.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ILinkDefinition : IDeleteableApiObject, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, ICodeableApiObject, IAbsoluteCodeableApiObject, IBaseGroupMember, IAbleToHaveName, IAbleToHaveDescription, IConceptAppointer, IAbleToHaveId
    {
        /// <summary>
        /// Получить источник.
        /// </summary>
        /// <returns>Источник ссылки.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinitionEnd Source { get; }
        /// <summary>
        /// Получить приемник.
        /// </summary>
        /// <returns>Приемник ссылки.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinitionEnd Destination { get; }
        /// <summary>
        /// Получить направления типа связи или установить их.
        /// </summary>
        /// <returns>Направление типа связи.</returns>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        Welletec.Polynom.Wrapper.FullMdm.Enums.LinkDefinitionDirection Direction { get; set; }
        /// <summary>
        /// Использовать определение связи для определения фильтра.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool UseForFiltering { get; set; }
        /// <summary>
        /// Получает или устанавливает владелец группы.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefGroup OwnerGroup { get; set; }
        /// <summary>
        /// Получить определение условий сравнения.
        /// </summary>
        /// <returns>Коллекция условий сравнения.</returns>
        IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IComparingConditionDefinition> ComparingConditionDefinitions { get; }
        /// <summary>
        /// Получить статистику по определению связи.
        /// </summary>
        /// <returns>Коллекция элементов статистики.</returns>
        IReadOnlyList<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStatisticItem> Statistic { get; }
        /// <summary>
        /// Направление для проверки совместимости экземпляров.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        Welletec.Polynom.Wrapper.FullMdm.Enums.CompatibilityDirection CompatibilityDirection { get; set; }
        /// <summary>
        /// Обертка для Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefinition
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefinition WrapperLinkDefinition { get; }
        /// <summary>
        /// Переместить.
        /// </summary>
        /// <param name="destinationLinkDefGroup">Группа определений связи для перемещения.</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void MoveTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefGroup destinationLinkDefGroup);
        /// <summary>
        /// Проверить возможность перемещения.
        /// </summary>
        /// <param name="destinationLinkDefGroup">Группа определений связи для перемещения.</param>
        bool CanMoveTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefGroup destinationLinkDefGroup);
        /// <summary>
        /// Добавить условие сравнения.
        /// </summary>
        /// <param name="name">Наименование условия.</param>
        /// <param name="code">Программный код.</param>
        /// <param name="isMandatory">Обязательное условие.</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.IComparingConditionDefinition CreateComparingConditionDefinition(string name, string code = null, bool isMandatory = true);
    }
}
