/*
 * Resets the uniqueness setting of a contract property source through a model-level operation,
 * with its progress mirrored and abort supported. Execute does nothing unless uniqueness is both
 * enabled and set. Otherwise it runs the model operation inside the concept logger's call, with a
 * token that OnAbort cancels. The model operation is created and subscribed to in the constructor,
 * and its Current and Max changes are copied into this operation as they arrive.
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
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Frameworks;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Models;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using System.Linq;
using System.Threading;

namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    public class ResetIsUniquePropertyAsyncOperation : AsyncOperation<Interfaces.IContractPropertySource>
    {
        /// <summary>
        /// Kept for the checks in Execute and for the contract and wrapper that are passed to the
        /// logger.
        /// </summary>
        private readonly Interfaces.IContractPropertySource _contractPropertySource;
        private readonly IResetIsUniquePropertyAsyncOperation _modelAsyncOperation;
        private readonly CancellationTokenSource _cancellationTokenSource;

        public ResetIsUniquePropertyAsyncOperation(Interfaces.IContractPropertySource contractPropertySource, ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
            : base(Enums.ObjectType.ResetIsUniquePropertyAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
            _contractPropertySource = contractPropertySource;
            _cancellationTokenSource = new CancellationTokenSource();
            _modelAsyncOperation = contractPropertySource.WrapperContractPropertySource.CreateResetIsUniqueAsyncOperation();
            MainPropertySubscriber.SubscribeTo(_modelAsyncOperation);
        }

        public override void Execute()
        {
            // There is nothing to reset when uniqueness is disabled or not set, so neither logging
            // nor model work happens then.
            if (!_contractPropertySource.IsUniqueEnabled || !_contractPropertySource.IsUnique)
            {
                return;
            }

            // An abort thrown from inside the logged call is caught here, so Execute returns
            // normally after cancellation.
            try
            {
                // The token is read inside the delegate, so it is taken when the logger runs the
                // reset. The arguments after the delegate are the contract, the property source
                // and two flags, passed as they are.
                Registry.EventLoggersSource.ConceptLogger.LogSetIsUniqueAsync(() =>
                {
                    var cancellationToken = _cancellationTokenSource.Token;
                    _modelAsyncOperation.Execute(cancellationToken);
                }, _contractPropertySource.WrapperContractPropertySource.Contract, _contractPropertySource.WrapperContractPropertySource, true, false);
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
            base.OnEventProcessingOverride(publisher, @event);

            // Only the wrapped model operation's Current and Max changes are mirrored, each copied
            // straight across.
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
