using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using SetModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Представляет описание одной строки определения свойства типа перечень.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISetPropertyDefinitionItem :
        ISimpleRowPropertyDefinitionItem,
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
        /// Выполняет преобразование в wrapper.
        /// </summary>
        SetModel.ISetPropertyDefinitionItem WrapperSetPropertyDefinitionItem { get; }
    }
}
