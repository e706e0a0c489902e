/*
 * Records audit events around operations on viewpoints. Each public method takes the operation as
 * a delegate, captures names and identifiers, and runs the delegate. It then writes a success
 * record through the shared EventLogger, or, on failure, an exception record carrying the
 * exception message before rethrowing. The reference id for each record comes from the viewpoint's
 * owner group, parent catalog and reference, except for creation, where the caller supplies the
 * reference. Property value changes go to PropertyOwnerLogger together with this class's concept,
 * registry and logger, while the other operations are logged here directly.
 */
#nullable enable

using System;
using Welletec.Polynom.Api.Service.Internal.Extensions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Its methods do not change a viewpoint themselves; the passed delegate does the work, and
    /// this class only reads state and records the outcome.
    /// </summary>
    public class ViewpointLogger
    {
        /// <summary>
        /// Shared sink that every method writes its success and exception records through.
        /// </summary>
        private readonly EventLogger _logger;
        /// <summary>
        /// Handed to PropertyOwnerLogger to format the contract part of property messages and for
        /// value-change logging.
        /// </summary>
        private readonly IConcept _ownConcept;
        /// <summary>
        /// Used only when formatting property values and units for value-change and evaluation
        /// records.
        /// </summary>
        private readonly ICommonModelRegistry _commonModelRegistry;

        /// <summary>
        /// Stores the collaborators without null checks, so a null argument only surfaces when a
        /// method first uses it.
        /// </summary>
        public ViewpointLogger(EventLogger logger, IConcept ownConcept, ICommonModelRegistry commonModelRegistry)
        {
            _logger       = logger;
            _ownConcept   = ownConcept;
            _commonModelRegistry = commonModelRegistry;
        }

        /// <summary>
        /// The reference id comes from the caller's reference, because no viewpoint exists yet to
        /// walk up from.
        /// </summary>
        public IViewpoint LogCreating(Func<IViewpoint> creatingFunc, IReference reference)
        {
            // Read before the try block, so a failing reference throws without writing an error
            // record.
            var referenceId = reference.Id;

            try
            {
                // The record is written only after creatingFunc returns, using the new viewpoint's
                // name and ids.
                var viewpoint = creatingFunc();
                _logger.AddEventRecord(EventKind.CreateViewpoint, new string[] { viewpoint.Name },
                                       viewpoint.ObjectId, viewpoint.TypeId, referenceId);

                return viewpoint;
            }
            catch(Exception exception)
            {
                // With no viewpoint created, object id and type id are logged as 0.
                _logger.AddErrorRecord(EventKind.CreateViewpointException, new string[] { exception.Message },
                                       0, 0, referenceId);
                // throw; rethrows the original exception with its stack trace, so callers see the
                // same failure after it is recorded.
                throw;
            }
        }

        /// <summary>
        /// The display name is whatever the caller passes and is not looked up here; the action
        /// receives the viewpoint together with both values.
        /// </summary>
        public void LogPropertyEditing<T>(Action<IViewpoint, T, T> propertyEditingAction, IViewpoint viewpoint, string displayPropertyName,
                                          T oldValue, T newValue)
        {
            // Name and reference id are captured before the edit, so the record keeps the name as
            // it was even when the edited property is the name itself.
            var viewpointName = viewpoint.Name;
            var referenceId = GetReferenceId(viewpoint);

            try
            {
                propertyEditingAction(viewpoint, oldValue, newValue);
                // Null old or new values become null entries in the parameter array through ?. on
                // ToString.
                _logger.AddEventRecord(EventKind.EditPropertyOfViewpoint, new string[] { displayPropertyName, viewpointName,
                                       oldValue?.ToString(), newValue?.ToString() }, viewpoint.ObjectId, viewpoint.TypeId, referenceId);
            }
            catch(Exception exception)
            {
                // The error record repeats the success parameters and appends the exception
                // message as the last element.
                _logger.AddErrorRecord(EventKind.EditPropertyOfViewpointException, new string[]
                                       {
                                           displayPropertyName, viewpointName, oldValue?.ToString(), newValue?.ToString(),
                                           exception.Message
                                       },
                                       viewpoint.ObjectId, viewpoint.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Name and reference id are read before deletingAction runs; ObjectId and TypeId are still
        /// read from the viewpoint after it.
        /// </summary>
        public void LogDeleting(Action deletingAction, IViewpoint viewpoint)
        {
            var viewpointName = viewpoint.Name;
            var referenceId = GetReferenceId(viewpoint);

            try
            {
                deletingAction();
                _logger.AddEventRecord(EventKind.DeleteViewpoint, new[] { viewpointName }, viewpoint.ObjectId, viewpoint.TypeId, referenceId);
            }
            catch(Exception exception)
            {
                _logger.AddErrorRecord(EventKind.DeleteViewpointException, new[] { viewpointName, exception.Message },
                                       viewpoint.ObjectId, viewpoint.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Parent names come from the caller, and records list the viewpoint name, old parent and
        /// new parent in that order.
        /// </summary>
        public void LogMoving(Action movingAction, IViewpoint viewpoint, string oldParentName, string newParentName)
        {
            var viewpointName = viewpoint.Name;
            var referenceId = GetReferenceId(viewpoint);

            try
            {
                movingAction();
                _logger.AddEventRecord(EventKind.MoveViewpointInCatalogTree, new[] { viewpointName, oldParentName, newParentName },
                                       viewpoint.ObjectId, viewpoint.TypeId, referenceId);
            }
            catch(Exception exception)
            {
                _logger.AddErrorRecord(EventKind.MoveViewpointInCatalogTreeException, new[]
                                       {
                                           viewpointName, oldParentName, newParentName, exception.Message
                                       },
                                       viewpoint.ObjectId, viewpoint.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// The success record is tied to the copy's ids, while the error record is tied to the
        /// source viewpoint's ids.
        /// </summary>
        public IViewpoint LogCopying(Func<IViewpoint, IViewpoint> copyingFunc, IViewpoint viewpoint)
        {
            var viewpointName = viewpoint.Name;
            var referenceId = GetReferenceId(viewpoint);

            try
            {
                var copyViewpoint = copyingFunc(viewpoint);

                // Parameters are the source name followed by the copy's name.
                _logger.AddEventRecord(EventKind.CopyViewpoint, new [] { viewpointName, copyViewpoint.Name },
                                       copyViewpoint.ObjectId, copyViewpoint.TypeId, referenceId);

                return copyViewpoint;
            }
            catch(Exception exception)
            {
                _logger.AddErrorRecord(EventKind.CopyViewpointException, new[] { viewpointName, exception.Message },
                                       viewpoint.ObjectId, viewpoint.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Delegates to PropertyOwnerLogger, passing four event kinds in the order value change,
        /// its exception, unit change, its exception, along with this viewpoint's reference id and
        /// name and logPropertyValueAtException set to true.
        /// </summary>
        public void LogPropertyValueChanging(Action<IPropertyValueOwner, IPropertyQualifier, 
                                                    IPropertyValueProxy, IMeasureUnit?> changingAction,
                                             IViewpoint viewpoint, IPropertyQualifier propertyQualifier,
                                             IPropertyValueProxy oldValue, IMeasureUnit? oldMeasureUnit,
                                             IPropertyValueProxy newValue, IMeasureUnit? newMeasureUnit)
        {
            var viewpointName = viewpoint.Name;
            PropertyOwnerLogger.LogPropertyValueChanging(changingAction, viewpoint, 
                                                         propertyQualifier, oldValue, oldMeasureUnit, newValue, newMeasureUnit,
                                                         GetReferenceId(viewpoint), viewpointName, viewpoint,
                                                         new [] 
                                                         { 
                                                             EventKind.ChangePropertyValueOfViewpoint,
                                                             EventKind.ChangePropertyValueOfViewpointException,
                                                             EventKind.ChangeUnitOfMeasureOfPropertyOfViewpoint,
                                                             EventKind.ChangeUnitOfMeasureOfPropertyOfViewpointException
                                                         }, _logger, _ownConcept, logPropertyValueAtException: true,
                                                         commonModelRegistry: _commonModelRegistry);
        }

        public void LogPropertyValueEvaluating(Action evaluatingAction, IConceptualProperty property, IViewpoint viewpoint)
        {
            // Contract part and display name are built outside the try block, so a failure there
            // propagates without an error record.
            var contractPart = PropertyOwnerLogger.FormatContractPart(property.Qualifier, _ownConcept);
            var propertyDisplayName = PropertyOwnerLogger.FormatPropertyDisplayName(property.Qualifier);
            var referenceId = GetReferenceId(viewpoint);

            try
            {
                // The old value is snapshotted as a proxy before the action runs; a null value
                // stays null.
                var oldValue = property.Value?.ToProxy();
                // The unit is read once before evaluation and used to format both the old and the
                // new value.
                var measureUnit = property.MeasureUnit;
                var formattedOldValue = PropertyOwnerLogger.FormatValuePart(oldValue, measureUnit, _commonModelRegistry);

                evaluatingAction();

                var newValue = property.Value?.ToProxy();
                var formattedNewValue = PropertyOwnerLogger.FormatValuePart(newValue, measureUnit, _commonModelRegistry);
                var viewpointName = viewpoint.Name;

                // object.Equals treats two nulls as equal and otherwise uses the proxy's own
                // Equals, so an evaluation that leaves the value unchanged, or null before and
                // after, writes no record.
                if(Equals(oldValue, newValue)) return;

                // Whether values appear is decided from the old value, or from the new one when
                // the old is null; with old null and new 5, the proxy for 5 is checked. If the
                // check fails, the WithoutValues kind is used and both formatted values are
                // dropped.
                var (eventKind, eventParameters) = PropertyOwnerLogger.CanLogPropertyValue(oldValue ?? newValue)
                      ? (EventKind.EvaluateValueOfPropertyOfViewpoint, new[]
                                                                       {
                                                                           propertyDisplayName,
                                                                           contractPart,
                                                                           viewpointName,
                                                                           formattedOldValue,
                                                                           formattedNewValue
                                                                       })
                      : (EventKind.EvaluateValueOfPropertyOfViewpointWithoutValues, new[]
                                                                                {
                                                                                    propertyDisplayName,
                                                                                    contractPart,
                                                                                    viewpointName
                                                                                });
                _logger.AddEventRecord(eventKind, eventParameters,
                                       viewpoint.ObjectId, viewpoint.TypeId, referenceId);
            }
            catch(Exception exception)
            {
                // The name is read again because the variable declared in the try block is not in
                // scope in the catch.
                var viewpointName = viewpoint.Name;

                _logger.AddErrorRecord(EventKind.EvaluateValueOfPropertyOfViewpointException,
                                       new[]
                                       {
                                           propertyDisplayName, contractPart, viewpointName,
                                           exception.Message
                                       },
                                       viewpoint.ObjectId, viewpoint.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Walks owner group, parent catalog and reference; every caller invokes it outside its try
        /// block, so a null link throws NullReferenceException without any error record.
        /// </summary>
        private Guid GetReferenceId(IViewpoint viewpoint)
        {
            return viewpoint.OwnerGroup.ParentCatalog.Reference.Id;
        }

        /// <summary>
        /// Only the new formula is passed to settingAction; the old one is used for the record text
        /// alone.
        /// </summary>
        public void LogSettingFormulaToProperty(Action<IPropertyOwner, IContractPropertySource, IFormula?> settingAction,
                                                IViewpoint viewpoint, IContractPropertySource contractPropertySource,
                                                IFormula? oldFormula, IFormula? newFormula)
        {
            var viewpointName = viewpoint.Name;
            var propertyDisplayName = contractPropertySource.DisplayName;
            var contractName = contractPropertySource.Contract.Name;
            // A missing formula appears as "<Null>" in both records.
            var oldFormulaName = oldFormula?.Name ?? "<Null>";
            var newFormulaName = newFormula?.Name ?? "<Null>";

            // Ids are captured before the action and reused for both the success and the error
            // record.
            var id = viewpoint.ObjectId;
            short typeId = viewpoint.TypeId;
            var referenceId = GetReferenceId(viewpoint);

            try
            {
                settingAction(viewpoint, contractPropertySource, newFormula);

                _logger.AddEventRecord(EventKind.SetFormulaToPropertyOfViewpoint,
                                       new[]
                                       {
                                           viewpointName, propertyDisplayName, contractName, oldFormulaName,
                                           newFormulaName
                                       },
                                       id, typeId, referenceId);
            }
            catch(Exception exception)
            {
                _logger.AddErrorRecord(EventKind.SetFormulaToPropertyOfViewpointException,
                                       new[]
                                       {
                                           viewpointName, propertyDisplayName, contractName, oldFormulaName,
                                           newFormulaName, exception.Message
                                       },
                                       id, typeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Flag texts come from bool.ToString, so records show "True" or "False";
        /// newUseFormulaValueString holds the old flag and useFormulaValueString the new one, so
        /// records list old then new.
        /// </summary>
        public void LogSettingUsePropertyValueForEvaluationOfProperty(
            Action<IPropertyOwner, IContractPropertySource, bool> settingAction, IViewpoint viewpoint,
            IContractPropertySource contractPropertySource, bool oldUsePropertyValue, bool newUseFormulaValue)
        {
            var viewpointName = viewpoint.Name;
            var displayName = contractPropertySource.DisplayName;
            var contractName = contractPropertySource.Contract.Name;
            var newUseFormulaValueString = oldUsePropertyValue.ToString();
            var useFormulaValueString = newUseFormulaValue.ToString();

            var id = viewpoint.ObjectId;
            short typeId = viewpoint.TypeId;
            var referenceId = GetReferenceId(viewpoint);

            try
            {
                // Only the new flag reaches settingAction.
                settingAction(viewpoint, contractPropertySource, newUseFormulaValue);

                _logger.AddEventRecord(EventKind.SetUseFormulaValueForEvaluationPropertyValue,
                                       new[]
                                       {
                                           viewpointName, displayName, contractName, newUseFormulaValueString,
                                           useFormulaValueString
                                       },
                                       id, typeId, referenceId);
            }
            catch(Exception exception)
            {
                _logger.AddErrorRecord(EventKind.SetUseFormulaValueForEvaluationPropertyValueException,
                                       new[]
                                       {
                                           viewpointName, displayName, contractName, newUseFormulaValueString,
                                           useFormulaValueString, exception.Message
                                       },
                                       id, typeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// If the viewpoint already realizes the contract, the existing realization is returned
        /// unchanged and unlogged; otherwise realizingFunc is called, and a record is written only
        /// when it returns non-null.
        /// </summary>
        public IContractRealization? LogRealizingOwnContract(Func<IPropertyOwner, IContract, IContractRealization> realizingFunc,
                                                             IViewpoint viewpoint, IContract contract)
        {
            var viewpointName = viewpoint.Name;
            var contractName = contract.Name;
            var id = viewpoint.ObjectId;
            short typeId = viewpoint.TypeId;
            var referenceId = GetReferenceId(viewpoint);

            try
            {
                // The lookup is inside the try block, so a failure here is recorded as a realize
                // exception.
                var existingRealization = viewpoint.GetContractRealization(contract);

                if(existingRealization != null) return existingRealization;

                var realization = realizingFunc(viewpoint, contract);

                // A null result passes back to the caller without any record.
                if(realization == null) return null;

                _logger.AddEventRecord(EventKind.RealizeContractOfViewpoint, new[] { viewpointName, contractName },
                                       id, typeId, referenceId);

                return realization;
                
            }
            catch(Exception exception)
            {
                _logger.AddEventRecord(EventKind.RealizeContractOfViewpointException,
                                       new[] { viewpointName, contractName, exception.Message },
                                       id, typeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// The outcome follows derealizingFunc's result: false returns false without a record,
        /// while true writes a record and returns true.
        /// </summary>
        public bool LogDerealizingOwnContract(Func<IPropertyOwner, IContract, bool> derealizingFunc, IViewpoint viewpoint, IContract contract)
        {
            var viewpointName = viewpoint.Name;
            var contractName = contract.Name;
            var id = viewpoint.ObjectId;
            short typeId = viewpoint.TypeId;
            var referenceId = GetReferenceId(viewpoint);

            try
            {
                var success = derealizingFunc(viewpoint, contract);

                if(!success) return false;

                _logger.AddEventRecord(EventKind.DerealizeContractOfViewpoint, new[] { viewpointName, contractName },
                                       id, typeId, referenceId);

                return true;
            }
            catch(Exception exception)
            {
                _logger.AddEventRecord(EventKind.DerealizeContractOfViewpointException,
                                       new[] { viewpointName, contractName, exception.Message },
                                       id, typeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Parameters are the viewpoint name, the source's display name and its contract's name;
        /// the error record appends the exception message.
        /// </summary>
        public void LogAddDynamicProperty(Action<IPropertyOwner, IContractPropertySource> addDynamicPropertyAction, 
                                          IViewpoint viewpoint, IContractPropertySource contractPropertySource)
        {
            var viewpointName = viewpoint.Name;
            var displayName = contractPropertySource.DisplayName;
            var contractName = contractPropertySource.Contract.Name;

            var id = viewpoint.ObjectId;
            short typeId = viewpoint.TypeId;
            var referenceId = GetReferenceId(viewpoint);

            try
            {
                addDynamicPropertyAction(viewpoint, contractPropertySource);

                _logger.AddEventRecord(EventKind.AddDynamicProperty,
                                       new[] { viewpointName, displayName, contractName }, id, typeId, referenceId);
            }
            catch(Exception exception)
            {
                _logger.AddEventRecord(EventKind.AddDynamicPropertyException,
                                       new[] { viewpointName, displayName, contractName, exception.Message },
                                       id, typeId, referenceId);
                throw;
            }
        }
    }
}
