/*
 * Base class for background operations. The constructor gives each operation a new ObjectId from
 * the registry's per-type generator and registers it with the operation manager. Start runs the
 * subclass's Execute on a thread-pool task and records Done, Abort or Error. Wait blocks on that
 * task, and RethrowException raises a stored failure. Progress is kept as Current against Max, and
 * its changes are reported through the Action events.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

public abstract class AsyncOperation<T> : ApiObject, IAsyncOperation<T> where T : class, IApiObject
{
    private T _result;

    public event Action SwitchChanged;
    public event Action PercentChanged;
    public event Action<IPublisher> SubscribeToChanged;
    public event Action UnsubscribeEventsChanged;
    public event Action ResultChanged;

    protected AsyncOperation(ObjectType objectType, ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper, IFullMdmRegistry registry) : base(subscriptionsManager, objectIdMapper,
        registry)
    {
        // If the generator returned 0, the identifier constructor would change the type to None.
        Identifier = new ApiObjectIdentifier(objectType, registry.PropertiesModelRegistry.CommonModelRegistry.ObjectIdGenerator
            .GetNextObjectId((int) objectType));
        // The operation is registered with the manager when it is created, before Start is ever
        // called.
        Registry.OperationManager.AddOperation(this);
    }

    public ApiObjectIdentifier Id => Identifier;

    private System.Threading.Tasks.Task _task;

    private Exception _exception;

    public AsyncOperationState OperationState { get; private set; } = AsyncOperationState.New;

    public bool IsRunning => OperationState == AsyncOperationState.Run;

    public bool IsDone => OperationState is AsyncOperationState.Done or AsyncOperationState.Abort or AsyncOperationState.Error;

    private int _current;

    protected int Max { get; set; }

    public int Percent
    {
        get
        {
            // This guards the division, so a Max of 0 reports 0 percent.
            if (Max == 0)
            {
                return 0;
            }

            // The multiplication is done in double and the result is truncated: Current 1 of Max 3
            // gives 33, and 2 of 3 gives 66.
            return (int)(100d * _current / Max);
        }
    }

    public void Start()
    {
        // Execute runs on a worker thread; a failure there is kept for RethrowException.
        OperationState = AsyncOperationState.Run;
        _task = System.Threading.Tasks.Task.Run(() =>
        {
            try
            {
                Execute();
                // An Execute that returns normally after Abort counts as Abort; otherwise the
                // state is Done.
                OperationState = Aborted ? AsyncOperationState.Abort : AsyncOperationState.Done;
            }
            catch (Exception exception)
            {
                // The exception is stored instead of rethrown, so the task itself completes
                // without fault and Wait does not throw it.
                _exception = exception;
                OperationState = AsyncOperationState.Error;
            }
        });
    }

    public abstract void Execute();

    public void Abort()
    {
        // Sets the flag and lets the operation cancel work it handed a token to; other running
        // work has to check Aborted itself.
        Aborted = true;
        OnAbort();
    }

    protected virtual void OnAbort()
    {
    }

    public void RethrowException()
    {
        if (_exception != null)
        {
            throw _exception;
        }
    }

    public void Wait()
    {
        // Does nothing if Start has not been called yet.
        _task?.Wait();
    }

    /// <summary>
    /// Текущее значение элемента прогресса.
    /// </summary>
    public int Current
    {
        get => _current;
        set
        {
            // Percent is compared before and after, so PercentChanged fires only when the
            // whole-number percent moves, while SwitchChanged fires on every set.
            var old = Percent;
            _current = value;
            if (old != Percent)
            {
                OnPercentChanged();
            }

            OnSwitch();
        }
    }

    private void OnPercentChanged()
    {
        PercentChanged?.Invoke();
    }

    public void OnSwitch()
    {
        SwitchChanged?.Invoke();
    }

    protected void OnSubscribeToChanged(IPublisher obj)
    {
        SubscribeToChanged?.Invoke(obj);
    }

    protected void OnUnsubscribeEventsChanged()
    {
        UnsubscribeEventsChanged?.Invoke();
    }

    public bool Aborted { get; private set; }

    public T Result
    {
        get => _result;
        protected set
        {
            _result = value;
            ResultChanged?.Invoke();
        }
    }
}
