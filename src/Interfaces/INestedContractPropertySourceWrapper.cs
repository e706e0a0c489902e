using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Вложенная обертка для <see cref="IContractPropertySource"/>
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface INestedContractPropertySourceWrapper : IFormulaTargetQualifier
    {
        #region Роли

        /// <summary>
        /// Содержащий объект
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IContractPropertySource ContainingItem { get; }

        /// <summary>
        /// Вложенный договор
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IContractPropertySource NestedItem { get; }

        #endregion Роли

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.INestedContractPropertySourceWrapper WrapperNestedContractPropertySourceWrapper { get; }
    }
}
