using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Сущность измерения.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IMeasureEntity : IDeleteableApiObject, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, ICodeableApiObject, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription, IAbleToHaveId
    {
        /// <summary>
        /// Получить или установить основную единицу измерения.
        /// </summary>
        /// <returns>Основная единица измерения сущности измерений. Может быть null.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureUnit BasicUnit { get; set; }
        /// <summary>
        /// Получить единицы измерения.
        /// </summary>
        /// <returns>Коллекция единиц измерения.</returns>
        IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureUnit> Units { get; }
        /// <summary>
        /// Получить статистику по сущности измерения.
        /// </summary>
        /// <returns>Коллекция элементов статистики.</returns>
        IReadOnlyList<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStatisticItem> Statistic { get; }
        /// <summary>
        /// Обертка для Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureEntity
        /// </summary>
        Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureEntity WrapperMeasureEntity { get; }
        /// <summary>
        /// Конвертировать исходное значение из исходной единицы измерения в целевую.
        /// </summary>
        /// <param name="srcUnit">Исходная единица измерения.</param>
        /// <param name="dstUnit">Целевая единица измерения.</param>
        /// <param name="value">Значение в исходной единице измерения.</param>
        /// <returns>Значение в целевой единице измерения.</returns>
        double Convert(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureUnit srcUnit, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureUnit dstUnit, double value);
        /// <summary>
        /// Создать единицу измерения и добавить ее в сущность измерения.
        /// </summary>
        /// <param name="name">Наименование единицы измерения.</param>
        /// <param name="fromBasicFactor">Коэффициент перевода из основной единицы измерения в данную.</param>
        /// <param name="fromBasicOffset">Смещение значения из основной единицы измерения в данную.</param>
        /// <param name="designation">Обозначение единицы измерения.</param>
        /// <param name="code">Программный код единицы измерения.</param>
        /// <param name="id">Идентификатор единицы измерения.</param>
        /// <param name="storageType">Тип хранения объекта.</param>
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureUnit CreateMeasureUnit(string name, double fromBasicFactor = 1, double fromBasicOffset = 0, string designation = null, string code = null, System.Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);
    }
}
