/*
 * Runs a model-level operation that resets the unique-in-table setting of a table property column,
 * mirroring its progress and letting the caller abort it. The constructor creates the model
 * operation and subscribes to it. Execute runs it synchronously with a token that OnAbort cancels.
 * Property-change events from the model operation copy its Current and Max into this operation.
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
    public class ResetIsUniqueInTablePropertyAsyncOperation : AsyncOperation<Interfaces.ITablePropertyDefinitionColumn>
    {
        private readonly IResetIsUniquePropertyAsyncOperation _modelAsyncOperation;
        /// <summary>
        /// One source per instance; its token is handed to the model operation, so cancelling it
        /// here is how an abort reaches that operation.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// ObjectType has no member of its own for this operation, so it is counted as a
        /// ResetIsUniquePropertyAsyncOperation, like the model operation it wraps.
        /// </summary>
        public ResetIsUniqueInTablePropertyAsyncOperation(Interfaces.ITablePropertyDefinitionColumn tablePropertyDefinitionColumn, ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
            : base(Enums.ObjectType.ResetIsUniquePropertyAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            _modelAsyncOperation = tablePropertyDefinitionColumn.WrapperTablePropertyDefinitionColumn.CreateResetIsUniqueInTableAsyncOperation();
            // Subscribed so that the model operation's events can be matched against it in
            // OnEventProcessingOverride.
            MainPropertySubscriber.SubscribeTo(_modelAsyncOperation);
        }

        public override void Execute()
        {
            // An abort surfaces as OperationAbortedException, which is swallowed so that Execute
            // simply returns; other exceptions propagate.
            try
            {
                var cancellationToken = _cancellationTokenSource.Token;
                _modelAsyncOperation.Execute(cancellationToken);
            }
            catch (OperationAbortedException)
            {

            }
        }

        protected override void OnAbort()
        {
            _cancellationTokenSource.Cancel();
        }

        protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
        {
            // The base handling runs first. The switch then reacts only to Current or Max changes
            // raised by the wrapped model operation and ignores all other publishers and
            // properties.
            base.OnEventProcessingOverride(publisher, @event);

            if (Equals(publisher, _modelAsyncOperation) && @event is PropertyChangedEvent propertyChangedEvent)
            {
                switch (propertyChangedEvent.PropertyName)
                {
                    case nameof(IResetIsUniquePropertyAsyncOperation.Current):
                        Current = _modelAsyncOperation.Current;
                        break;
                    case nameof(IResetIsUniquePropertyAsyncOperation.Max):
                        Max = _modelAsyncOperation.Max;
                        break;
                }
            }
        }
    }
}
