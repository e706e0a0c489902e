/*
 * Sets the default measure unit for all values of a contract property source. GetItemsToProcess
 * takes its list ready-made from the wrapped source. ExecuteOverride makes the change, going
 * through the concept logger only when the source is a concept property source.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Frameworks;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using System;
using System.Collections.Generic;
using IConceptPropertySource = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing.IConceptPropertySource;

namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    public class SetContractPropertySourceDefaultMeasureUnitForAllValuesAsyncOperation : AsyncOperationWithProcessingItems<Interfaces.IContractPropertySource>
    {
        private readonly Interfaces.IContractPropertySource _contractPropertySource;

        public SetContractPropertySourceDefaultMeasureUnitForAllValuesAsyncOperation(Interfaces.IContractPropertySource contractPropertySource, ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
            : base(Enums.ObjectType.SetContractPropertySourceDefaultMeasureUnitForAllValuesAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
            _contractPropertySource = contractPropertySource;
        }

        protected override IList<IPublisher> GetItemsToProcess()
        {
            // The wrapped source supplies the publishers itself; nothing is filtered or added
            // here.
            return _contractPropertySource.WrapperContractPropertySource.GetChangingMeasureUnitProgressPublishers();
        }

        protected override void ExecuteOverride()
        {
            // A single local function, so the logged and unlogged paths perform exactly the same
            // change.
            void Action(Properties.Extensions.Model.Contracts.IContractPropertySource contractPropertySource)
            {
                contractPropertySource.SetDefaultMeasureUnitForAllValues();
            }
            // A concept property source has its change recorded by the concept logger, which
            // receives the action to run. Any other kind of source has the change applied
            // directly, with no logging.
            if (_contractPropertySource.WrapperContractPropertySource is IConceptPropertySource conceptPropertySource)
            {
                Registry.EventLoggersSource.ConceptLogger.LogConceptPropertySourceSettingDefaultMeasureUnitForAllValues(Action, conceptPropertySource);
            }
            else
            {
                Action(_contractPropertySource.WrapperContractPropertySource);
            }
        }
    }
}
