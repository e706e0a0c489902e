using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using SimpleRowModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Представляет определение свойства простой строковый.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISimpleRowPropertyDefinition :
        IRowPropertyDefinition,
        IPropertyDefinition,
        IDeleteableApiObject,
        IApiObject,
        IApiEntity,
        INotifyPropertyChanged,
        IPublisher,
        ISubscriptionMember,
        IIdentificable,
        ICodeableApiObject,
        IAbsoluteCodeableApiObject,
        IBaseGroupMember,
        IPropertyQualifier,
        IAbleToHaveId,
        IAbleToHaveChangeableName,
        IAbleToHaveName,
        IAbleToHaveDescription
    {
        /// <summary>
        /// Возвращает коллекцию элементов, описывающих строки определения свойства простого строкового типа.
        /// </summary>
        IModelCollection<ISimpleRowPropertyDefinitionItem> Items { get; }

        /// <summary>
        /// Выполняет преобразование в wrapper.
        /// </summary>
        SimpleRowModel.ISimpleRowPropertyDefinition WrapperSimpleRowPropertyDefinition { get; }


        /// <summary>
        /// Определяет, содержится ли в определении свойства заданная строка.
        /// </summary>
        /// <param name="item">Проверяемое выражение на наличие в описаниях строки определения
        /// свойства простого строкового типа.</param>
        bool Contains(string item);

        /// <summary>
        /// Выполняет добавление строки в определение свойства.
        /// </summary>
        /// <param name="item">Строковое выражение.</param>
        ISimpleRowPropertyDefinitionItem AddItem(string item);

        /// <summary>
        /// Выполняет удаление строки из определения свойства простого строкового типа.
        /// </summary>
        /// <param name="item">Определяет строку для удаления.</param>
        bool RemoveItem(string item);
    }
}
