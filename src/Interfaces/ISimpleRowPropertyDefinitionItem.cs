using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using SimpleRowModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Представляет описание одной строки определения свойства простой строковый.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISimpleRowPropertyDefinitionItem :
        IRowPropertyDefinitionItem,
        IDeleteableApiObject,
        IApiObject,
        IApiEntity,
        INotifyPropertyChanged,
        IPublisher,
        ISubscriptionMember,
        IIdentificable,
        IAbleToHaveId
    {
        /// <summary>
        /// Получает или задает значение элемента определения свойства.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Value { get; set; }

        /// <summary>
        /// Выполняет преобразование в wrapper.
        /// </summary>
        SimpleRowModel.ISimpleRowPropertyDefinitionItem WrapperSimpleRowPropertyDefinitionItem { get; }
    }
}
