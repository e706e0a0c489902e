using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using SimilarCharactersModel = Welletec.Polynom.Wrapper.Storage.Extensions.Model.SimilarCharacters;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Пользовательский объект, представляющий таблицу связанных символов.
    /// Данная таблица необходима для выполнения операции поиска при условии разных символов в коде,
    /// но с одинаковым внешним видом, например: английская 'c' и русская 'с'.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISimilarCharactersTable :
        IApiObject,
        IApiEntity,
        INotifyPropertyChanged,
        IPublisher,
        ISubscriptionMember,
        IIdentificable
    {
        /// <summary>
        /// Возвращает таблицу связанных символов.
        /// </summary>
        IModelCollection<ISimilarCharacters> SimilarCharactersItems { get; }

        /// <summary>
        /// Получает или задает применять использование таблицы связанных символов.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool UseTable { get; set; }

        /// <summary>
        /// Выполняет преобразование в wrapper.
        /// </summary>
        SimilarCharactersModel.ISimilarCharactersTable WrapperSimilarCharactersTable { get; }


        /// <summary>
        /// Добавляет связки символов.
        /// </summary>
        /// <param name="source"> Исходный символ. </param>
        /// <param name="similar"> Эквивалентный символ. </param>
        void AddSimilarCharacters(char source, char similar);

        /// <summary>
        /// Выполняет удаление связок символов.
        /// </summary>
        /// <param name="source"> Исходный символ. </param>
        void DeleteSimilarCharacters(char source);
    }
}
