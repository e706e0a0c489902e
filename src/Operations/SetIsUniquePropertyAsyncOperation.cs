/*
 * Background operation that makes a contract property source unique. When the source is a table
 * column that is already unique in its table, it first resets that in-table uniqueness. The
 * constructor creates the model-level set operation, and the reset operation when needed, and
 * subscribes to them. Their property-change events then reach OnEventProcessingOverride and are
 * summed into this operation's Current and Max. Execute hands both model operations to the concept
 * logger as one action that shares a cancellation token, and Abort cancels that token.
 */
using System.Threading;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.AsyncOperations;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Operations;

public partial class SetIsUniquePropertyAsyncOperation : AsyncOperation<IContractPropertySource>
{
    private readonly IContractPropertySource _contractPropertySource;
    private readonly Properties.Extensions.Model.Contracts.ISetIsUniquePropertyAsyncOperation _setIsUniqueModelAsyncOperation;
    private readonly Properties.Extensions.Model.Contracts.IResetIsUniquePropertyAsyncOperation _resetIsUniqueInTableModelAsyncOperation;
    /// <summary>
    /// One token is shared by both model operations; OnAbort cancels it.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;

    /// <summary>
    /// A table column that is unique within its table gets the reset of that uniqueness as well,
    /// because a value cannot be unique both ways.
    /// </summary>
    public SetIsUniquePropertyAsyncOperation(IContractPropertySource contractPropertySource, ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
        : base(ObjectType.SetIsUniquePropertyAsyncOperation, subscriptionsManager, objectIdMapper, registry)
    {
        _contractPropertySource = contractPropertySource;
        _cancellationTokenSource = new CancellationTokenSource();
        _setIsUniqueModelAsyncOperation = contractPropertySource.WrapperContractPropertySource.CreateSetIsUniqueAsyncOperation();
        MainPropertySubscriber.SubscribeTo(_setIsUniqueModelAsyncOperation);
        // The column type and IsUniqueInTable are checked only once, here; when the check fails,
        // the reset field stays null.
        if (contractPropertySource is ITablePropertyDefinitionColumn { IsUniqueInTable: true } tablePropertyDefinitionColumn)
        {
            _resetIsUniqueInTableModelAsyncOperation = tablePropertyDefinitionColumn.WrapperTablePropertyDefinitionColumn.CreateResetIsUniqueInTableAsyncOperation();
            MainPropertySubscriber.SubscribeTo(_resetIsUniqueInTableModelAsyncOperation);
        }
    }

    public override void Execute()
    {
        // Nothing runs when uniqueness is not enabled or is already set, so the state simply ends
        // as Done.
        if (!_contractPropertySource.WrapperContractPropertySource.IsUniqueEnabled ||
            _contractPropertySource.WrapperContractPropertySource.IsUnique)
        {
            return;
        }

        // An OperationAbortedException from inside the logged action is swallowed, so Start
        // records Abort or Done instead of Error.
        try
        {
            Registry.EventLoggersSource.ConceptLogger.LogSetIsUniqueAsync(() =>
            {
                var token = _cancellationTokenSource.Token;
                // The reset runs first, and the set runs only if the token was not cancelled in
                // the meantime.
                _resetIsUniqueInTableModelAsyncOperation?.Execute(token);
                if (!token.IsCancellationRequested)
                {
                    _setIsUniqueModelAsyncOperation.Execute(token);
                }
            },
                _contractPropertySource.WrapperContractPropertySource.Contract, _contractPropertySource.WrapperContractPropertySource, false, true);
        }
        catch (Exceptions.OperationAbortedException)
        {
        }
    }

    protected override void OnAbort()
    {
        // Only the shared token is cancelled; running model work stops only if it observes that
        // token.
        _cancellationTokenSource.Cancel();
    }

    protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
    {
        base.OnEventProcessingOverride(publisher, @event);
        if (@event is PropertyChangedEvent propertyChangedEvent)
        {
            // Both publishers lead to the same handlers, so a change in either one recomputes the
            // combined value.
            if (Equals(publisher, _setIsUniqueModelAsyncOperation))
            {
                switch (propertyChangedEvent.PropertyName)
                {
                    // The cases compare against the strings "Current" and "Max", which are the
                    // property names raised by the model operations.
                    case nameof(Current):
                        UpdateCurrent();
                        break;
                    case nameof(Max):
                        UpdateMax();
                        break;
                }
            }

            if (Equals(publisher, _resetIsUniqueInTableModelAsyncOperation))
            {
                switch (propertyChangedEvent.PropertyName)
                {
                    case nameof(Current):
                        UpdateCurrent();
                        break;
                    case nameof(Max):
                        UpdateMax();
                        break;
                }
            }
        }
    }

    private void UpdateCurrent()
    {
        // For example, set at 30 and reset at 20 give a Current of 50; with both Max values at
        // 100, the sum is 200 and Percent is 25.
        var currentFromSetIsUniqueModel = _setIsUniqueModelAsyncOperation.Current;
        int? currentFromResetIsUniqueModel = _resetIsUniqueInTableModelAsyncOperation?.Current;
        // When there is no reset operation it counts as zero, so the set operation's own value shows.
        Current = currentFromResetIsUniqueModel != null
            ? currentFromSetIsUniqueModel + currentFromResetIsUniqueModel.Value
            : currentFromSetIsUniqueModel;
    }

    private void UpdateMax()
    {
        // Assigning Max does not raise PercentChanged; the displayed percent changes at the next
        // set of Current.
        var maxFromSetIsUniqueModel = _setIsUniqueModelAsyncOperation.Max;
        int? maxFromResetIsUniqueModel = _resetIsUniqueInTableModelAsyncOperation?.Max;
        // Same rule as UpdateCurrent: with no reset operation Max is the set operation's own Max.
        Max = maxFromResetIsUniqueModel != null
            ? maxFromSetIsUniqueModel + maxFromResetIsUniqueModel.Value
            : maxFromSetIsUniqueModel;
    }
}
