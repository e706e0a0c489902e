using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using SimilarCharactersModel = Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Пользовательский объект, представляющий связку символов.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISimilarCharacters :
        IApiObject,
        IApiEntity,
        INotifyPropertyChanged,
        IPublisher,
        ISubscriptionMember,
        IIdentificable
    {
        /// <summary>
        /// Получает или задает исходный символ.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        char SourceSymbol { get; set; }

        /// <summary>
        /// Получает или задает эквивалентный символ.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        char SimilarSymbol { get; set; }

        /// <summary>
        /// Выполняет преобразование в wrapper.
        /// </summary>
        SimilarCharactersModel.ISimilarCharacters WrapperSimilarCharacters { get; }
    }
}
