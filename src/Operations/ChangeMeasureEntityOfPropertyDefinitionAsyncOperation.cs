/*
 * Changes the measure entity of a double property definition, optionally with a new measure unit,
 * as a tracked asynchronous operation. Progress is followed through the publishers that the
 * wrapped definition returns for this change. The change itself runs inside the property
 * definition logger. The logger gets a callback that performs the change, along with the wrapped
 * definition, the new entity, the entity it currently holds and the unit.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    using System.Collections.Generic;

    using Welletec.Polynom.Wrapper.Common.Extensions.Packages.LogRecords;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
    using Welletec.Polynom.Common.Subscriptions;

    public class ChangeMeasureEntityOfPropertyDefinitionAsyncOperation : AsyncOperationWithProcessingItems<IMeasureEntity>
    {
        /// <summary>
        /// Only its wrapper object is used, both to supply progress publishers and as the target of
        /// the change.
        /// </summary>
        private readonly IDoublePropertyDefinition _doublePropertyDefinition;
        private readonly IMeasureEntity _measureEntity;
        /// <summary>
        /// May be null; execution then passes a null unit to the logger.
        /// </summary>
        private readonly IMeasureUnit _measureUnit;

        public ChangeMeasureEntityOfPropertyDefinitionAsyncOperation(
            IDoublePropertyDefinition doublePropertyDefinition, 
            IMeasureEntity measureEntity, 
            IMeasureUnit measureUnit,
            ISubscriptionsManager subscriptionsManager, 
            IObjectIdMapper objectIdMapper, 
            IFullMdmRegistry registry)
            : base(
                ObjectType.ChangeMeasureEntityOfPropertyDefinitionAsyncOperation,
                subscriptionsManager,
                objectIdMapper,
                registry)
        {
            this._doublePropertyDefinition = doublePropertyDefinition;
            this._measureEntity = measureEntity;
            this._measureUnit = measureUnit;
        }

        /// <summary>
        /// The items to process come from the wrapped definition, so progress tracks that
        /// definition's own change publishers.
        /// </summary>
        protected override IList<IPublisher> GetItemsToProcess()
        {
            return this._doublePropertyDefinition.WrapperDoublePropertyDefinition.GetChangingMeasureEntityProgressPublishers();
        }

        protected override void ExecuteOverride()
        {
            // The current MeasureEntity is read here, before the callback runs, so the logger gets
            // the old entity alongside the new one; the logger decides what it passes to the
            // callback's three parameters.
            this.Registry.EventLoggersSource.PropertyDefinitionLogger.LogChangingMeasureEntity(
                (doublePropertyDefinition, measureEntityLog, measureUnitLog) =>
                {
                    // This is the only place the change is applied; if the logger does not invoke
                    // the callback, nothing changes.
                    doublePropertyDefinition.ChangeMeasureEntity(measureEntityLog, measureUnitLog);
                },
                this._doublePropertyDefinition.WrapperDoublePropertyDefinition,
                this._measureEntity.WrapperMeasureEntity,
                this._doublePropertyDefinition.WrapperDoublePropertyDefinition.MeasureEntity,
                this._measureUnit?.WrapperMeasureUnit);
        }
    }
}
