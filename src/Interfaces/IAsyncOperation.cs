using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс асинхронной операции
    /// </summary>
    public interface IAsyncOperation : IApiObject
    {
        /// <summary>
        /// Событие, которое вызывается, если изменились <see cref="Percent"/> или <see cref="Current"/> выполнения операции
        /// </summary>
        event System.Action PercentChanged;

        /// <summary>
        /// Событие, которое вызывается при сдвиге операции
        /// </summary>
        event System.Action SwitchChanged;

        /// <summary>
        /// Сдвигает текущее состояние выполнения в <see cref="ISubscriptionMember"/> объекте на нижний слой.
        /// <para>Когда нижний слой отправит <see cref="PercentChanged"/> и <see cref="SwitchChanged"/> событие 
        /// в <see cref="IAsyncOperation"/>, <see cref="IAsyncOperation"/> перепошлет эти события вверх по цепочке.</para>
        /// </summary>
        void OnSwitch();

        /// <summary>
        /// <inheritdoc cref="IAsyncOperation.SubscribeToChanged"/>
        /// </summary>
        event System.Action<IPublisher> SubscribeToChanged;

        /// <summary>
        /// <inheritdoc cref="IAsyncOperation.UnsubscribeEventsChanged"/>
        /// </summary>
        event System.Action UnsubscribeEventsChanged;

        /// <summary>
        /// Событие, при возникновении которого, возникло изменение <see cref="Result"/>
        /// </summary>
        event System.Action ResultChanged;

        /// <summary>
        /// <inheritdoc cref="IAsyncOperation.Id"/>
        /// </summary>
        ApiObjectIdentifier Id { get; }

        /// <summary>
        /// <inheritdoc cref="AsyncOperationState"/>
        /// </summary>
        AsyncOperationState OperationState { get; }

        /// <summary>
        /// Признак того, что <see cref="IAsyncOperation"/> операция запущен
        /// </summary>
        bool IsRunning { get; }

        /// <summary>
        /// Признак того, что <see cref="IAsyncOperation"/> операция завершена
        /// </summary>
        bool IsDone { get; }

        /// <summary>
        /// <inheritdoc cref="IAsyncOperation.Percent"/>
        /// </summary>
        int Percent { get; }
        /// <summary>
        /// Запустит выполнение операции
        /// </summary>
        void Start();

        /// <summary>
        /// Прервет выполнение операции
        /// </summary>
        void Abort();

        /// <summary>
        /// Метод нужен для перебрасывания исключения, возникшего во время выполнения операции.
        /// <para>
        /// Поскольку выполнение <see cref="IAsyncOperation"/> происходит в отдельном потоке, то возникновение <see cref="System.Exception"/> в нем приведет к его неожиданному 
        /// закрытию. Чтобы этого не происходило, все исключения перехватываются и отправляются в <see cref="IAsyncOperation"/>, чтобы в первом же потоке
        /// можно было вызвать этот метод и <see cref="System.Exception"/> не проигнорировался.
        /// </para>
        /// <exception cref="System.Exception">
        /// Сразу отправит запакованное исключение наверх, потеряв часть информации
        /// </exception>
        /// </summary>
        void RethrowException();

        /// <summary>
        /// Blocks until the operation finishes. Call RethrowException afterwards, because failures
        /// on the worker thread are captured rather than thrown here.
        /// </summary>
        void Wait();

        /// <summary>
        /// Runs the operation, kept apart from Start; no threading guarantee is stated for it.
        /// </summary>
        void Execute();

        /// <summary>
        /// <inheritdoc cref="IAsyncOperation.Current"/>
        /// </summary>
        int Current { get; set; }

        /// <summary>
        /// Проверить наличие прерывания
        /// </summary>
        bool Aborted { get; }
    }
}
