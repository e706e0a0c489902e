/*
 * Wraps each change to a viewpoint group so that the caller's delegate runs first and an event
 * record is written only after it returns. If the delegate throws, an error record carrying the
 * exception message is written and the same exception is rethrown. Records are tied to the group's
 * object id and type id, and to a reference id that GetReferenceId finds through the group's
 * viewpoint catalog. GetReferenceId is called before the try block in every method that uses it,
 * so a failed lookup or cast propagates without writing any record. Names are mostly read before
 * the delegate runs, so records show the names as they were before the change. The exceptions are
 * LogCreating, which reads the new node's name, and LogCopying, which reads names after the copy.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// The group-specific logger for viewpoint groups. Besides the BaseGroupLogger overrides, it
    /// adds methods for appointed concepts and appointed formulas, which only viewpoint groups
    /// handle here.
    /// </summary>
    public class ViewpointGroupLogger : BaseGroupLogger
    {
        /// <summary>
        /// Receives every success and error record. The constructor stores it as given.
        /// </summary>
        private readonly EventLogger _logger;

        public ViewpointGroupLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Resolves the reference that owns the group's catalog. The catalog must be an
        /// IViewpointCatalog and its Reference must implement IAbleToHaveId; otherwise the casts
        /// throw InvalidCastException.
        /// </summary>
        private static Guid GetReferenceId(IBaseGroup baseGroup)
        {
            var viewpointCatalog = (IViewpointCatalog)baseGroup.BaseCatalog;
            var reference = viewpointCatalog.Reference;
            return ((IAbleToHaveId) reference).Id;
        }

        /// <summary>
        /// The catalog node must also be an IBaseGroup, because the reference id comes from its
        /// catalog. Its name is read before the edit, so an edit that renames the node is logged
        /// under the old name.
        /// </summary>
        public override void LogPropertyEditing<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
        {
            var name = catalogNode.Name;
            var referenceId = GetReferenceId((IBaseGroup)catalogNode);
            try
            {
                propertyEditingAction.Invoke(catalogNode, oldValue, newValue);
                // This write is inside the try block. If adding the success record throws, the
                // catch block also writes an error record for an edit that did succeed, then
                // rethrows.
                _logger.AddEventRecord(
                    EventKind.EditingCommandProperty,
                    new[] { displayPropertyName, name, oldValue?.ToString(), newValue?.ToString() },
                    catalogNode.ObjectId, catalogNode.TypeId, referenceId);
            }
            catch (System.Exception e)
            {
                // Repeats the success arguments and appends e.Message as a fifth entry.
                _logger.AddErrorRecord(
                    EventKind.EditingCommandPropertyExceptional,
                    new[] { displayPropertyName, name, oldValue?.ToString(), newValue?.ToString(), e.Message },
                    catalogNode.ObjectId, catalogNode.TypeId, referenceId);
                // A bare throw keeps the original stack trace for the caller after the error
                // record is written.
                throw;
            }
        }
        /// <summary>
        /// Follows the same flow as LogPropertyEditing. The values still reach the action, but the
        /// record holds only the property display name and the node name.
        /// </summary>
        public override void LogPropertyEditingWithoutValues<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
        {
            var name = catalogNode.Name;
            var referenceId = GetReferenceId((IBaseGroup)catalogNode);
            try
            {
                propertyEditingAction.Invoke(catalogNode, oldValue, newValue);
                _logger.AddEventRecord(
                    EventKind.EditingCommandPropertyWithoutValues,
                    new[] { displayPropertyName, name },
                    catalogNode.ObjectId, catalogNode.TypeId, referenceId);
            }
            catch (System.Exception e)
            {
                _logger.AddErrorRecord(
                    EventKind.EditingCommandPropertyWithoutValuesExceptional,
                    new[] { displayPropertyName, name, e.Message },
                    catalogNode.ObjectId, catalogNode.TypeId, referenceId);
                throw;
            }
        }
        /// <summary>
        /// The group must implement IAbleToHaveChangeableName. Its name and reference id are read
        /// before deletion, so the record uses values from before the group is removed.
        /// </summary>
        public override void LogDeleting(Action deletingAction, IBaseGroup baseGroup)
        {
            var name = ((IAbleToHaveChangeableName)baseGroup).Name;
            var referenceId = GetReferenceId(baseGroup);
            try
            {
                deletingAction.Invoke();
                _logger.AddEventRecord(
                                  EventKind.DeletingCommandGroup,
                                  new[] { name },
                                  baseGroup.ObjectId, baseGroup.TypeId, referenceId);
            }
            catch (System.Exception e)
            {
                _logger.AddErrorRecord(
                                  EventKind.DeletingCommandGroupExceptional,
                                  new[] { name, e.Message },
                                  baseGroup.ObjectId, baseGroup.TypeId, referenceId);
                throw;
            }
        }
        /// <summary>
        /// The parent names are passed in by the caller and logged as given; this method never
        /// reads them from the node. The action receives the node being moved.
        /// </summary>
        public override void LogMoving<TCatalogNode>(Action<TCatalogNode> action, TCatalogNode catalogNode, string oldParentName, string newParentName)
        {
            var name = catalogNode.Name;
            var referenceId = GetReferenceId((IBaseGroup)catalogNode);
            try
            {
                action.Invoke(catalogNode);
                _logger.AddEventRecord(
                    EventKind.MovingCommandGroup,
                    new[] { name, oldParentName, newParentName },
                    catalogNode.ObjectId, catalogNode.TypeId, referenceId);
            }
            catch (System.Exception e)
            {
                _logger.AddErrorRecord(
                    EventKind.MovingCommandGroupExceptional,
                    new[] { name, oldParentName, newParentName, e.Message },
                    catalogNode.ObjectId, catalogNode.TypeId, referenceId);
                throw;
            }
        }
        /// <summary>
        /// No group exists yet, so the reference id comes straight from the reference argument
        /// instead of from GetReferenceId. The reference must implement IAbleToHaveId.
        /// </summary>
        public override TCatalogNode LogCreating<TCatalogNode>(Func<TCatalogNode> creatingFunc, IReference reference)
        {
            try
            {
                var invokeTv = creatingFunc.Invoke();
                // The name and ids come from the node the function returned, so they describe the
                // created node.
                _logger.AddEventRecord(
                    EventKind.CreatingCommandGroup,
                    new[] { invokeTv.Name },
                    invokeTv.ObjectId, invokeTv.TypeId, ((IAbleToHaveId)reference).Id);
                return invokeTv;
            }
            catch (System.Exception e)
            {
                // Creation failed, so there is no node to describe. Object id and type id are
                // logged as 0, and the only argument is the exception message.
                _logger.AddErrorRecord(
                    EventKind.CreatingCommandGroupExceptional,
                    new[] { e.Message },
                    0, 0, ((IAbleToHaveId)reference).Id);
                throw;
            }
        }
        /// <summary>
        /// The reference id comes from the source group and is used for both outcomes. On success,
        /// the ids come from the copy.
        /// </summary>
        public override IBaseGroup LogCopying(Func<IBaseGroup, IBaseGroup> copyingFunc, IBaseGroup baseGroup)
        {
            var referenceId = GetReferenceId(baseGroup);
            try
            {
                var result = copyingFunc.Invoke(baseGroup);
                _logger.AddEventRecord(
                    EventKind.CopyingCommandGroup,
                    new[] { ((IAbleToHaveChangeableName)baseGroup).Name, ((IAbleToHaveChangeableName)result).Name },
                    result.ObjectId, result.TypeId, referenceId);
                return result;
            }
            catch (System.Exception e)
            {
                // No copy exists when this runs, so the record falls back to the source group's
                // ids.
                _logger.AddErrorRecord(
                    EventKind.CopyingCommandGroupExceptional,
                    new[] { ((IAbleToHaveChangeableName)baseGroup).Name, e.Message },
                    baseGroup.ObjectId, baseGroup.TypeId, referenceId);
                throw;
            }
        }
        public override IMultiCatalogedItem LogMultiClassificationElementAdding(Func<IMultiCatalogedItem> action, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner)
        {
            return null;
        }
        public override void LogMultiClassificationElementRemoving(Action action, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner)
        {
        }
        /// <summary>
        /// Logs the viewpoint group's name first, then the concept's name. The concept must
        /// implement IAbleToHaveChangeableName.
        /// </summary>
        public void LogAddAppointedConcept(System.Action action, IViewpointGroup viewpointGroup, IConcept concept)
        {
            var vpgName = ((IAbleToHaveChangeableName) viewpointGroup).Name;
            var conceptName = ((IAbleToHaveChangeableName) concept).Name;
            var referenceId = GetReferenceId(viewpointGroup);
            try
            {
                action.Invoke();
                _logger.AddEventRecord(
                    EventKind.EditingCommandAppointedConceptAdding,
                    new[] { vpgName, conceptName },
                    viewpointGroup.ObjectId, viewpointGroup.TypeId, referenceId);
            }
            catch (System.Exception e)
            {
                _logger.AddErrorRecord(
                    EventKind.EditingCommandAppointedConceptAddingExceptional,
                    new[] { vpgName, conceptName, e.Message },
                    viewpointGroup.ObjectId, viewpointGroup.TypeId, referenceId);
                throw;
            }
        }
        /// <summary>
        /// The function reports whether a removal took place. A success record is written only when
        /// it returns true. For example, if the concept was not appointed and the function returns
        /// false, nothing is logged and false is returned.
        /// </summary>
        public bool LogRemoveAppointedConcept(System.Func<bool> func, IViewpointGroup viewpointGroup, IConcept concept)
        {
            var vpgName = ((IAbleToHaveChangeableName) viewpointGroup).Name;
            var conceptName = ((IAbleToHaveChangeableName) concept).Name;
            var referenceId = GetReferenceId(viewpointGroup);
            try
            {
                var removed = func.Invoke();
                if (removed)
                {
                    _logger.AddEventRecord(
                        EventKind.EditingCommandAppointedConceptRemoving,
                        new[] { vpgName, conceptName },
                        viewpointGroup.ObjectId, viewpointGroup.TypeId, referenceId);
                }
                return removed;
            }
            catch (System.Exception e)
            {
                // The error record is written whether or not a removal happened before the throw.
                _logger.AddErrorRecord(
                    EventKind.EditingCommandAppointedConceptRemovingExceptional,
                    new[] { vpgName, conceptName, e.Message },
                    viewpointGroup.ObjectId, viewpointGroup.TypeId, referenceId);
                throw;
            }
        }
        /// <summary>
        /// The record arguments start with the concept name and then the group name, which is the
        /// reverse of the add and remove records. They continue with the property name and both
        /// values, with null values logged as null entries.
        /// </summary>
        public void LogAppointedConceptPropertyChanging(System.Action action, IViewpointGroup viewpointGroup, IConcept concept, string propertyName, Object oldValue, Object newValue)
        {
            var vpgName = ((IAbleToHaveChangeableName)viewpointGroup).Name;
            var conceptName = ((IAbleToHaveChangeableName)concept).Name;
            var referenceId = GetReferenceId(viewpointGroup);
            try
            {
                action.Invoke();
                _logger.AddEventRecord(
                    EventKind.EditingCommandAppointedConceptPropertyChanging,
                    new[] { conceptName, vpgName, propertyName, oldValue?.ToString(), newValue?.ToString() },
                    viewpointGroup.ObjectId, viewpointGroup.TypeId, referenceId);
            }
            catch (System.Exception e)
            {
                _logger.AddErrorRecord(
                    EventKind.EditingCommandAppointedConceptPropertyChangingExceptional,
                    new[] { conceptName, vpgName, propertyName, oldValue?.ToString(), newValue?.ToString(), e.Message },
                    viewpointGroup.ObjectId, viewpointGroup.TypeId, referenceId);
                throw;
            }
        }
        /// <summary>
        /// The Started record is written before the try block. If writing it fails, the action
        /// never runs and no error record is added.
        /// </summary>
        public override void LogRecursivePropertiesEvaluating(System.Action action, IBaseGroup baseGroup)
        {
            var name = ((IAbleToHaveChangeableName) baseGroup).Name;
            var referenceId = GetReferenceId(baseGroup);
            // A successful run leaves a Started record followed by Finished. A failed run leaves
            // Started followed by Exceptional, which includes the exception message.
            _logger.AddEventRecord(
                EventKind.PropertiesEvaluationGroupStarted,
                new[] { name },
                baseGroup.ObjectId, baseGroup.TypeId, referenceId);
            try
            {
                action.Invoke();
                _logger.AddEventRecord(
                    EventKind.PropertiesEvaluationGroupFinished,
                    new[] { name },
                    baseGroup.ObjectId, baseGroup.TypeId, referenceId);
            }
            catch (System.Exception e)
            {
                _logger.AddErrorRecord(
                    EventKind.PropertiesEvaluationGroupExceptional,
                    new[] { name, e.Message },
                    baseGroup.ObjectId, baseGroup.TypeId, referenceId);
                throw;
            }
            
        }
        /// <summary>
        /// Every name and id is captured in locals before the try block, so both records use
        /// identical values. The same captured locals keep the two records identical even when
        /// addingFunc changes the group or the formula.
        /// </summary>
        public IAppointedFormula LogAddingAppointedFormula(Func<IFormulaTargetQualifier, IFormulaAppointer, IFormula, IAppointedFormula> addingFunc, IFormulaTargetQualifier formulaTargetQualifier, IViewpointGroup viewpointGroup, IFormula formula)
        {
            var vpgName = ((IAbleToHaveChangeableName) viewpointGroup).Name;
            var formulaTargetQualifierName = formulaTargetQualifier.DisplayName;
            // The contract name is reached through the qualifier's Contract, which must implement
            // IAbleToHaveChangeableName.
            var contractName = ((IAbleToHaveChangeableName) formulaTargetQualifier.Contract).Name;
            var vpgId = viewpointGroup.ObjectId;
            var vpgTypeId = viewpointGroup.TypeId;
            var referenceId = GetReferenceId(viewpointGroup);
            var formulaName = ((IAbleToHaveChangeableName) formula).Name;
            try
            {
                // This cast is inside the try block. If the group is not an IFormulaAppointer, the
                // resulting InvalidCastException is logged as a failed adding and then rethrown.
                var invoke = addingFunc.Invoke(formulaTargetQualifier, (IFormulaAppointer)viewpointGroup, formula);
                _logger.AddEventRecord(
                    EventKind.EditingCommandAppointedFormulaAdding,
                    new[]{vpgName, formulaName, formulaTargetQualifierName, contractName},
                    vpgId, vpgTypeId, referenceId);
                // Returns the appointed formula created by addingFunc without changing it.
                return invoke;
            }
            catch (System.Exception e)
            {
                _logger.AddErrorRecord(
                    EventKind.EditingCommandAppointedFormulaAddingExceptional,
                    new[]{vpgName, formulaName, formulaTargetQualifierName, contractName, e.Message},
                    vpgId, vpgTypeId, referenceId);
                throw;
            }
        }
        /// <summary>
        /// Mirrors LogAddingAppointedFormula with the same four record arguments. The only
        /// difference is that the action returns nothing.
        /// </summary>
        public void LogRemovingAppointedFormula(Action<IFormulaTargetQualifier, IFormulaAppointer, IFormula> removingAction, IFormulaTargetQualifier formulaTargetQualifier, IViewpointGroup viewpointGroup, IFormula formula)
        {
            var vpgName = ((IAbleToHaveChangeableName) viewpointGroup).Name;
            var formulaTargetQualifierName = formulaTargetQualifier.DisplayName;
            var contractName = ((IAbleToHaveChangeableName) formulaTargetQualifier.Contract).Name;
            var vpgId = viewpointGroup.ObjectId;
            var vpgTypeId = viewpointGroup.TypeId;
            var referenceId = GetReferenceId(viewpointGroup);
            var formulaName = ((IAbleToHaveChangeableName) formula).Name;
            try
            {
                removingAction.Invoke(formulaTargetQualifier, (IFormulaAppointer)viewpointGroup, formula);
                _logger.AddEventRecord(
                    EventKind.EditingCommandAppointedFormulaRemoving,
                    new[]{vpgName, formulaName, formulaTargetQualifierName, contractName},
                    vpgId, vpgTypeId, referenceId);
            }
            catch (System.Exception e)
            {
                _logger.AddErrorRecord(
                    EventKind.EditingCommandAppointedFormulaRemovingExceptional,
                    new[]{vpgName, formulaName, formulaTargetQualifierName, contractName, e.Message},
                    vpgId, vpgTypeId, referenceId);
                throw;
            }
        }
        /// <summary>
        /// The qualifier and its contract are taken from the existing appointed formula rather than
        /// passed in. oldFormula is used only for logging; the action receives only
        /// appointedFormula and newFormula.
        /// </summary>
        public void LogChangingAppointedFormula(Action<IAppointedFormula, IFormula> changingAction, IAppointedFormula appointedFormula, IViewpointGroup viewpointGroup, IFormula oldFormula, IFormula newFormula)
        {
            var vpgName = ((IAbleToHaveChangeableName) viewpointGroup).Name;
            var formulaTargetQualifier = appointedFormula.FormulaTargetQualifier;
            var formulaTargetQualifierName = formulaTargetQualifier.DisplayName;
            var contractName = ((IAbleToHaveChangeableName) formulaTargetQualifier.Contract).Name;
            var vpgId = viewpointGroup.ObjectId;
            var vpgTypeId = viewpointGroup.TypeId;
            var referenceId = GetReferenceId(viewpointGroup);
            // A null oldFormula yields a null entry in the record. newFormula has no such guard,
            // so it must be non-null, or reading its name throws before the change is attempted.
            var oldFormulaName = ((IAbleToHaveChangeableName) oldFormula)?.Name;
            var newFormulaName = ((IAbleToHaveChangeableName) newFormula).Name;
            try
            {
                changingAction.Invoke(appointedFormula, newFormula);
                _logger.AddEventRecord(
                    EventKind.EditingCommandAppointedFormulaChanging,
                    new[]{vpgName, formulaTargetQualifierName, contractName, oldFormulaName, newFormulaName},
                    vpgId, vpgTypeId, referenceId);
            }
            catch (System.Exception e)
            {
                // Appends e.Message to the five success arguments, making six entries in the error
                // record.
                _logger.AddErrorRecord(
                    EventKind.EditingCommandAppointedFormulaChangingExceptional,
                    new[]{vpgName, formulaTargetQualifierName, contractName, oldFormulaName, newFormulaName, e.Message},
                    vpgId, vpgTypeId, referenceId);
                throw;
            }
        }
    }
}
