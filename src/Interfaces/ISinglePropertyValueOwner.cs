using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using OwnershipModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Определяет интерфейс любого объекта, который выступает владельцем одного свойства.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISinglePropertyValueOwner :
        IPropertyValueOwner,
        IApiObject,
        IApiEntity,
        INotifyPropertyChanged,
        IPublisher,
        ISubscriptionMember,
        IIdentificable
    {
        /// <summary>
        /// Выполняет преобразование в wrapper.
        /// </summary>
        OwnershipModel.ISinglePropertyValueOwner WrapperSinglePropertyValueOwner { get; }

        /// <summary>
        /// Возвращает определение свойства объекта-владельца, то есть его описание.
        /// </summary>
        IPropertyDefinition GetPropertyDefinition();

        /// <summary>
        /// Присваивает значение свойства объекту-владельцу.
        /// </summary>
        /// <param name="data">Данные для нового значения свойства.</param>
        IPropertyValue AssignPropertyValue(IPropertyValueData data);
    }
}
