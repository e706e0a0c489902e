using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using EventLogModel = Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Представляет корневую группу записей (сеанс работы пользователя), наследующуюся
    /// от группы записей по времени.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISessionRecordsGroup :
        ITimedRecordsGroup,
        IRecordsGroup,
        IApiObject,
        IApiEntity,
        INotifyPropertyChanged,
        IPublisher,
        ISubscriptionMember,
        IIdentificable,
        IDeleteableApiObject
    {
        /// <summary>
        /// Получение коллекции групп записей для откатываемых и неоткатываемых транзакций.
        /// </summary>
        IModelCollection<ITransactionRecordsGroup> TransactionRecordsGroups { get; }

        /// <summary>
        /// Показывает результат сессии (успешное или аварийное завершение).
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        SessionRecordsGroupResult SessionResult { get; }

        /// <summary>
        /// Возвращает агента, которому принадлежит сеанс.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IUser User { get; }

        /// <summary>
        /// Имя клиентского приложения.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string ModuleName { get; }

        /// <summary>
        /// Имя компьютера, где запущен клиент.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string MachineName { get; }

        /// <summary>
        /// Выполняет преобразование в wrapper.
        /// </summary>
        EventLogModel.ISessionRecordsGroup WrapperSessionRecordsGroup { get; }
    }
}
