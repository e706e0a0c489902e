using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Владелец нумератора
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface INumeratorOwner : IApiObject
    {
        #region Роли

        /// <summary>
        /// Нумератор
        /// </summary>
        INumerator Numerator { get; }

        #endregion Роли

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.INumeratorOwner WrapperNumeratorOwner { get; }
    }
}
