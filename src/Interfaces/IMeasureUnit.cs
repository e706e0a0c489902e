using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Единица измерения.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IMeasureUnit : IDeleteableApiObject, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, ICodeableApiObject, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription, IAbleToHaveId
    {
        /// <summary>
        /// Получить признак того, что единица измерения является основной.
        /// </summary>
        /// <returns>true, если единица измерения является основной, иначе false.</returns>
        [MetaMemberType(MemberTypes.DerivedDefaultAttribute)]
        bool IsBasic { get; }
        /// <summary>
        /// Получить обозначение единицы измерения.
        /// </summary>
        /// <returns>Обозначение единицы измерения. Может быть null.</returns>
        [MetaMemberType(MemberTypes.Attribute)]
        string Designation { get; set; }
        /// <summary>
        /// Получить коэффициент перевода из основной единицы измерения в данную.
        /// </summary>
        /// <returns>Коэффициент перевода значения из основной единицы измерения в данную.</returns>
        [MetaMemberType(MemberTypes.Attribute)]
        double FromBasicFactor { get; set; }
        /// <summary>
        /// Получить смещение значения из основной единицы измерения в данную.
        /// </summary>
        /// <returns>Смещение значения из основной единицы измерения в данную.</returns>
        [MetaMemberType(MemberTypes.Attribute)]
        double FromBasicOffset { get; set; }
        /// <summary>
        /// Получить сущность измерения.
        /// </summary>
        /// <returns>Сущность измерения, к которой принадлежит единица измерения.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureEntity MeasureEntity { get; }
        /// <summary>
        /// Программный код единицы измерения.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string CodeOkei { get; set; }
        /// <summary>
        /// Международное обозначение единицы измерения.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string InternationalDesignationOkei { get; set; }
        /// <summary>
        /// Международное буквенное обозначение единицы измерения.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string InternationalLiteralDesignation { get; set; }
        /// <summary>
        /// Полное буквенное обозначение единицы измерения.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string LiteralDesignation { get; set; }
        /// <summary>
        /// Получить статистику по единице измерения.
        /// </summary>
        /// <returns>Коллекция элементов статистики.</returns>
        IReadOnlyList<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStatisticItem> Statistic { get; }
        /// <summary>
        /// Обертка для Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit
        /// </summary>
        Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit WrapperMeasureUnit { get; }
        /// <summary>
        /// Конвертировать заданное значение в целевую единицу измерения.
        /// </summary>
        /// <param name="dstUnit">Целевая единица измерения.</param>
        /// <param name="value">Значение в текущей единице измерения.</param>
        /// <returns>Значение в новой единице измерения.</returns>
        double ConvertTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureUnit dstUnit, double value);
        /// <summary>
        /// Конвертировать заданное значение из целевой единицы измерения в основную.
        /// </summary>
        /// <param name="value">Значение в единице измерения, отличной от основной.</param>
        /// <returns>Значение в основной единице измерения.</returns>
        double ConvertToBasicUnit(double value);
        /// <summary>
        /// Конвертировать заданное значение из основной единицы измерения в целевую.
        /// </summary>
        /// <param name="value">Значение в основной единице измерения.</param>
        /// <returns>Значение в единице измерения, отличной от основной.</returns>
        double ConvertFromBasicUnit(double value);
    }
}
