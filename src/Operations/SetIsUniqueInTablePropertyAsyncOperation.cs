/*
 * Makes a table property column unique within its table, first resetting column-wide uniqueness
 * when the column already has it. The constructor creates the set operation and, when needed, the
 * reset operation, subscribing to each. Execute runs the reset and then the set under one
 * cancellation token, which OnAbort cancels. Progress from both is summed, so Current and Max
 * cover the two phases as one.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.AsyncOperations;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Operations.Exceptions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Frameworks;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Models;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using System.Linq;
using System.Threading;

namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    public class SetIsUniqueInTablePropertyAsyncOperation : AsyncOperation<Interfaces.ITablePropertyDefinitionColumn>
    {
        private readonly ISetIsUniquePropertyAsyncOperation _setIsUniqueInTableModelAsyncOperation;
        /// <summary>
        /// Null when the column was not unique at construction; every use below allows for that.
        /// </summary>
        private readonly IResetIsUniquePropertyAsyncOperation _resetIsUniqueModelAsyncOperation;
        private readonly CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// A column whose values are unique across all owners gets the reset of that uniqueness as
        /// well, because a value cannot be unique both ways.
        /// </summary>
        public SetIsUniqueInTablePropertyAsyncOperation(Interfaces.ITablePropertyDefinitionColumn tablePropertyDefinitionColumn, ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
            : base(Enums.ObjectType.SetIsUniqueInTablePropertyAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            _setIsUniqueInTableModelAsyncOperation = tablePropertyDefinitionColumn.WrapperTablePropertyDefinitionColumn.CreateSetIsUniqueInTableAsyncOperation();
            MainPropertySubscriber.SubscribeTo(_setIsUniqueInTableModelAsyncOperation);
            // IsUnique is read once, here, so a change to the column after construction neither
            // adds nor drops the reset step.
            if (tablePropertyDefinitionColumn.IsUnique)
            {
                _resetIsUniqueModelAsyncOperation = tablePropertyDefinitionColumn.WrapperContractPropertySource.CreateResetIsUniqueAsyncOperation();
                MainPropertySubscriber.SubscribeTo(_resetIsUniqueModelAsyncOperation);
            }
        }

        public override void Execute()
        {
            try
            {
                var cancellationToken = _cancellationTokenSource.Token;
                // The reset runs first, and the set starts only if no abort arrived in the
                // meantime, so an abort during the reset leaves the set step unrun.
                _resetIsUniqueModelAsyncOperation?.Execute(cancellationToken);

                if (!cancellationToken.IsCancellationRequested)
                {
                    _setIsUniqueInTableModelAsyncOperation.Execute(cancellationToken);
                }
            }
            catch (OperationAbortedException)
            {

            }
        }

        protected override void OnAbort()
        {
            // Cancelling the shared token reaches whichever model operation is running and also
            // keeps the set step from starting.
            _cancellationTokenSource.Cancel();
        }

        protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
        {
            base.OnEventProcessingOverride(publisher, @event);

            // Both branches recompute the combined totals instead of copying one value, because
            // each total depends on both operations.
            if (@event is PropertyChangedEvent propertyChangedEvent && Equals(publisher, _setIsUniqueInTableModelAsyncOperation))
            {
                switch (propertyChangedEvent.PropertyName)
                {
                    case nameof(ISetIsUniquePropertyAsyncOperation.Current):
                        UpdateCurrent();
                        break;
                    case nameof(ISetIsUniquePropertyAsyncOperation.Max):
                        UpdateMax();
                        break;
                }
            }

            // When there is no reset operation, this Equals against null does not match a non-null
            // publisher, so only the set operation's events are handled.
            if (@event is PropertyChangedEvent propertyChangedEvent1 && Equals(publisher, _resetIsUniqueModelAsyncOperation))
            {
                switch (propertyChangedEvent1.PropertyName)
                {
                    case nameof(IResetIsUniquePropertyAsyncOperation.Current):
                        UpdateCurrent();
                        break;
                    case nameof(IResetIsUniquePropertyAsyncOperation.Max):
                        UpdateMax();
                        break;
                }
            }
        }

        /// <summary>
        /// Current is the sum of both operations' progress, with a missing reset counting as zero.
        /// For example, a reset at 40 and a set at 15 give 55, and without a reset the set's 15
        /// stands alone.
        /// </summary>
        private void UpdateCurrent()
        {
            int setCurrent = _setIsUniqueInTableModelAsyncOperation.Current;
            int? resetCurrent = _resetIsUniqueModelAsyncOperation?.Current;
            int? total = setCurrent + (resetCurrent ?? 0);

            Current = total ?? 0;
        }

        /// <summary>
        /// Max is summed the same way, so the progress range spans both phases. For example, a
        /// reset Max of 100 and a set Max of 60 give 160.
        /// </summary>
        private void UpdateMax()
        {
            int setMax = _setIsUniqueInTableModelAsyncOperation.Max;
            int? resetMax = _resetIsUniqueModelAsyncOperation?.Max;
            int? total = setMax + (resetMax ?? 0);

            Max = total ?? 0;
        }
    }
}
