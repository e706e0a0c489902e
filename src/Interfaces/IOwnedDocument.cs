using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Владелец документа
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IOwnedDocument : IApiObject
    {
        #region Роли

        /// <summary>
        /// Документ
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IDocument Document { get; }

        /// <summary>
        /// Владелец
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IDocumentOwner DocumentOwner { get; }

        #endregion Роли

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IOwnedDocument WrapperOwnedDocument { get; }
    }
}
