using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Нумератор
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface INumerator : IApiObject
    {
        #region Атрибуты

        /// <summary>
        /// Счетчик
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        ulong Counter { get; }

        /// <summary>
        /// Начальное число счетчика
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        ulong CounterStartNumber { get; set; }

        /// <summary>
        /// Шаблон номера
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string NumberTemplate { get; set; }

        #endregion Атрибуты

        #region Роли

        /// <summary>
        /// Владелец
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        INumeratorOwner Owner { get; }

        #endregion Роли

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.INumerator WrapperNumerator { get; }

        #region Методы

        /// <summary>
        /// Метод, предназначенный для сброса значения счетчика на значение заданное в <see cref="CounterStartNumber"/>.
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void ResetCounter();

        #endregion Методы
    }
}
