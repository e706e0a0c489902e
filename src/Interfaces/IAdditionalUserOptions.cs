/*
 * Declares per-user options tied to restricted lists. It combines a collection of per-list option
 * entries, two settable flags that speak for all restricted lists at once, and the
 * Properties-layer counterpart of the same options.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс для дополнительных пользовательских настроек
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAdditionalUserOptions : IApiObject
    {
        /// <summary>
        /// Per-list entries, with no MetaMemberType marking, unlike the two flags below.
        /// </summary>
        IModelCollection<IUserOptionsForRestrictedList> UserOptionsForRestrictedLists { get; }

        /// <summary>
        /// <inheritdoc cref="IAdditionalUserOptions.IsSuitableForAllRestrictedLists"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool IsSuitableForAllRestrictedLists { get; set; }

        /// <summary>
        /// <inheritdoc cref="IAdditionalUserOptions.IsWithoutAllRestrictedLists"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool IsWithoutAllRestrictedLists { get; set; }

        /// <summary>
        /// Typed by the IPropertiesAdditionalUserOptions name from the imported Properties security
        /// namespace.
        /// </summary>
        IPropertiesAdditionalUserOptions WrapperAdditionalUserOptions { get; }
    }
}
