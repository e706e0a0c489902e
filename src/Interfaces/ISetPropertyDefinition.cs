using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using SetModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set;
using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Представляет определение свойства типа перечень.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISetPropertyDefinition :
        ISimpleRowPropertyDefinition,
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
        /// Возвращает коллекцию элементов, описывающих строки определения свойства типа "перечень".
        /// </summary>
        IModelCollection<ISetPropertyDefinitionItem> Items { get; }

        /// <summary>
        /// Выполняет преобразование в wrapper.
        /// </summary>
        SetModel.ISetPropertyDefinition WrapperSetPropertyDefinition { get; }


        /// <summary>
        /// Добавляет новый элемент в список строк определения свойства.
        /// </summary>
        /// <param name="item">Значение строки <see cref="ISetPropertyDefinitionItem"/>.</param>
        ISetPropertyDefinitionItem AddItem(string item);


        /// <summary>
        /// Назначает свойству значение типа перечень с заранее заданными параметрами.
        /// </summary>
        /// <param name="owner">Владелец присваиваемого значения свойства.</param>
        /// <param name="contract">Контракт назначаемого значения свойства.</param>
        /// <param name="value">Множество строк.</param>
        ISetPropertyValue AssignSetPropertyValue(IPropertyValueOwner owner, IContract contract, ISet<string> value);

        /// <summary>
        /// Назначает свойству значение типа перечень с заранее заданными параметрами.   
        /// </summary>
        /// <param name="wideOperation">Широкомасштабное изменение.</param>
        /// <param name="owner">Владелец присваиваемого значения свойства.</param>
        /// <param name="contract">Контракт назначаемого значения свойства.</param>
        /// <param name="value">Множество строк.</param>
        void AssignSetPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, ISet<string> value);

        /// <summary>
        /// Назначает свойству значение типа перечень.
        /// </summary>
        /// <param name="owner">Владелец присваиваемого значения свойства.</param>
        /// <param name="contract">Контракт назначаемого значения свойства.</param>
        /// <param name="data">Данные для нового значения свойства.</param>
        ISetPropertyValue AssignSetPropertyValue(IPropertyValueOwner owner, IContract contract, ISetPropertyValueData data);

        /// <summary>
        /// Создает модель для изменения значения определения свойства типа "перечень" в виде строкового перечисления.
        /// </summary>
        /// <param name="value">Множество строк.</param>
        ISetPropertyValueData CreateSetPropertyValueData(ISet<string> value);
    }
}
