using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using SetModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Представляет значение свойства типа перечень.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISetPropertyValue :
        IPropertyValue,
        IApiObject,
        IApiEntity,
        INotifyPropertyChanged,
        IPublisher,
        ISubscriptionMember,
        IIdentificable,
        IPropertyValueData,
        IEquatable<IPropertyValueData>,
        IComparable<IPropertyValueData>,
        IComparable,
        IAbstractValue,
        IEquatable<IPropertyValue>,
        ISetPropertyValueData
    {
        /// <summary>
        /// Выполняет преобразование в wrapper.
        /// </summary>
        SetModel.ISetPropertyValue WrapperSetPropertyValue { get; }
    }
}
