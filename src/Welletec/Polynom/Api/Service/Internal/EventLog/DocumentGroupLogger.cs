/*
 * Wraps document-group operations so that each one leaves an entry in the event log, whether it
 * succeeds or fails. Every method takes the real work as a delegate together with the objects
 * involved. It first captures names and identifiers, then runs the delegate inside a try block. On
 * success it writes an event record; on failure it writes an error record with the exception
 * message and rethrows. All records go through the one shared EventLogger and carry the document
 * catalog's reference id, so entries can be grouped by the reference they belong to.
 */
using System;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using AbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
using IConcept = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Document-catalog flavour of BaseGroupLogger: the overrides supply event kinds specific to
    /// document groups, and the extra public methods cover appointed concepts and appointed
    /// formulas that only document groups have.
    /// </summary>
    public class DocumentGroupLogger : BaseGroupLogger
    {
        /// <summary>
        /// Every record written by this class goes through this single logger instance.
        /// </summary>
        private readonly EventLogger _logger;

        public DocumentGroupLogger(
            EventLogger logger
            )
        {
            _logger = logger;
        }

        /// <summary>
        /// The cast assumes the group's BaseCatalog is an IDocumentCatalog; any other catalog type
        /// throws InvalidCastException. Every caller invokes this before its try block, so such a
        /// failure propagates without any record being written.
        /// </summary>
        private static Guid GetReferenceId(IBaseGroup baseGroup)
        {
            return ((IDocumentCatalog)baseGroup.BaseCatalog).Reference.Id;
        }

        /// <summary>
        /// The two values are handed to the editing action and are also written as text, so the
        /// record shows both the before and after state of the property.
        /// </summary>
        public override void LogPropertyEditing<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
        {
            // The name is read before the action runs, so the record names the node as it was even
            // when the edit renames it.
            var catalogNodeName = catalogNode.Name;
            var referenceId = GetReferenceId(catalogNode);

            try
            {
                propertyEditingAction(catalogNode, oldValue, newValue);
                // A null old or new value becomes a null entry in the argument array rather than
                // throwing, because the conditional access skips ToString.
                _logger.AddEventRecord(EventKind.PropertyEditing, new string[] { displayPropertyName, catalogNodeName, oldValue?.ToString(), newValue?.ToString() },
                    catalogNode.ObjectId, catalogNode.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                // Runs only when the editing action throws; the record repeats the success
                // arguments and adds the exception message as a fifth entry.
                _logger.AddErrorRecord(EventKind.PropertyEditingWithException,
                    new string[] { displayPropertyName, catalogNodeName, oldValue?.ToString(), newValue?.ToString(), ex.Message },
                    catalogNode.ObjectId, catalogNode.TypeId, referenceId);
                // The bare throw keeps the original stack trace, so callers see the real failure
                // and not the logging layer.
                throw;
            }
        }

        /// <summary>
        /// Same flow as LogPropertyEditing, but only the property and node names are recorded. The
        /// values still reach the action; they just never appear in the log.
        /// </summary>
        public override void LogPropertyEditingWithoutValues<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
        {
            var catalogNodeName = catalogNode.Name;
            var referenceId = GetReferenceId(catalogNode);

            try
            {
                propertyEditingAction(catalogNode, oldValue, newValue);
                _logger.AddEventRecord(EventKind.PropertyEditingWithoutValues, new string[] { displayPropertyName, catalogNodeName },
                    catalogNode.ObjectId, catalogNode.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.PropertyEditingWithoutValuesWithException, new string[] { displayPropertyName, catalogNodeName, ex.Message },
                    catalogNode.ObjectId, catalogNode.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// The name and reference id are captured before deletingAction runs, so they are still
        /// available to the record after the group has been removed.
        /// </summary>
        public override void LogDeleting(Action deletingAction, IBaseGroup baseGroup)
        {
            var baseGroupName = baseGroup.Name;
            var referenceId = GetReferenceId(baseGroup);

            try
            {
                deletingAction();
                _logger.AddEventRecord(EventKind.Deleting, new string[] { baseGroupName }, baseGroup.ObjectId, baseGroup.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.DeletingWithException, new string[] { baseGroupName, ex.Message }, baseGroup.ObjectId, baseGroup.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// The parent names come from the caller as plain strings and are logged exactly as given;
        /// the action receives only the node itself.
        /// </summary>
        public override void LogMoving<TCatalogNode>(Action<TCatalogNode> action, TCatalogNode catalogNode, string oldParentName, string newParentName)
        {
            var catalogNodeName = catalogNode.Name;
            var referenceId = GetReferenceId(catalogNode);
            try
            {
                action(catalogNode);
                _logger.AddEventRecord(EventKind.Moving, new string[] { catalogNodeName, oldParentName, newParentName }, catalogNode.ObjectId, catalogNode.TypeId, referenceId);

            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.MovingWithException, new string[] { catalogNodeName, oldParentName, newParentName, ex.Message }, catalogNode.ObjectId, catalogNode.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// No group exists before creation, so the reference id comes straight from the reference
        /// passed in rather than from a group's catalog.
        /// </summary>
        public override TCatalogNode LogCreating<TCatalogNode>(Func<TCatalogNode> creatingFunc, IReference reference)
        {
            // Casting to AbleToHaveId assumes the reference exposes an Id; otherwise an
            // InvalidCastException escapes before the try block and nothing is logged.
            var referenceId = ((AbleToHaveId)reference).Id;

            try
            {
                var createdBaseGroup = creatingFunc();
                _logger.AddEventRecord(EventKind.CreatingDocumentGroup, new string[] { createdBaseGroup.Name },
                    createdBaseGroup.ObjectId, createdBaseGroup.TypeId, referenceId);

                return createdBaseGroup;
            }
            catch (Exception ex)
            {
                // When creation fails there is no created object to identify, so the object and
                // type ids are written as default values and only the reference id ties the record
                // to a catalog.
                _logger.AddErrorRecord(EventKind.CreatingDocumentGroupWithException, new string[] { ex.Message }, default, default, referenceId);
                throw;
            }
        }

        /// <summary>
        /// The reference id is taken from the source group, so the copy is assumed to belong to the
        /// same document catalog.
        /// </summary>
        public override IBaseGroup LogCopying(Func<IBaseGroup, IBaseGroup> copyingFunc, IBaseGroup baseGroup)
        {
            var referenceId = GetReferenceId(baseGroup);
            try
            {
                var copiedBaseGroup = copyingFunc(baseGroup);
                // A successful copy is logged under the new group's ids, with both the source and
                // copy names. For example, copying group A into A-copy yields the arguments A and
                // A-copy and A-copy's ids.
                _logger.AddEventRecord(EventKind.Copying, new string[] { baseGroup.Name, copiedBaseGroup.Name },
                    copiedBaseGroup.ObjectId, copiedBaseGroup.TypeId, referenceId);

                return copiedBaseGroup;
            }
            catch (Exception ex)
            {
                // If copying fails there is no copy, so the error record falls back to the source
                // group's ids.
                _logger.AddErrorRecord(EventKind.CopyingWithException, new string[] { baseGroup.Name, ex.Message }, baseGroup.ObjectId, baseGroup.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// The record is filed under the property owner's ids, not the multi-group's, while the
        /// reference id still comes from the multi-group's catalog.
        /// </summary>
        public override IMultiCatalogedItem LogMultiClassificationElementAdding(Func<IMultiCatalogedItem> func, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner)
        {
            var multiGroupName = multiGroup.Name;
            var groupPropertyOwnerName = groupPropertyOwner.Name;
            var referenceId = GetReferenceId(multiGroup);

            IMultiCatalogedItem multiCatalogedItem;
            try
            {
                multiCatalogedItem = func();
                // The item from func is stored in a local and returned only after the try block
                // completes, so an exception means nothing is returned.
                _logger.AddEventRecord(EventKind.MultiClassificationElementAdding, new string[] { multiGroupName, groupPropertyOwnerName },
                    groupPropertyOwner.ObjectId, groupPropertyOwner.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.MultiClassificationElementAddingWithException, new string[] { multiGroupName, groupPropertyOwnerName, ex.Message },
                    groupPropertyOwner.ObjectId, groupPropertyOwner.TypeId, referenceId);
                throw;
            }

            return multiCatalogedItem;
        }

        /// <summary>
        /// Mirrors the adding method: the record sits on the property owner, and both names are
        /// captured before the removal.
        /// </summary>
        public override void LogMultiClassificationElementRemoving(Action action, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner)
        {
            var multiGroupName = multiGroup.Name;
            var groupPropertyOwnerName = groupPropertyOwner.Name;
            var referenceId = GetReferenceId(multiGroup);

            try
            {
                action();
                _logger.AddEventRecord(EventKind.MultiClassificationElementRemoving, new string[] { multiGroupName, groupPropertyOwnerName },
                    groupPropertyOwner.ObjectId, groupPropertyOwner.TypeId, referenceId);

            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.MultiClassificationElementRemovingWithException, new string[] { multiGroupName, groupPropertyOwnerName, ex.Message },
                    groupPropertyOwner.ObjectId, groupPropertyOwner.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Records a concept being appointed to a document group; the concept supplies only its
        /// name to the record, while the ids are the group's.
        /// </summary>
        public void LogAddAppointedConcept(Action action, IDocumentGroup documentGroup, IConcept concept)
        {
            var documentGroupName = documentGroup.Name;
            var conceptName = concept.Name;
            var referenceId = GetReferenceId(documentGroup);

            try
            {
                action();
                _logger.AddEventRecord(EventKind.AppointedConceptAdd, new string[] { documentGroupName, conceptName },
                    documentGroup.ObjectId, documentGroup.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.AppointedConceptAddWithException, new string[] { documentGroupName, conceptName, ex.Message },
                    documentGroup.ObjectId, documentGroup.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// The boolean from func is passed back to the caller unchanged.
        /// </summary>
        public bool LogRemoveAppointedConcept(Func<bool> func, IDocumentGroup documentGroup, IConcept concept)
        {
            var documentGroupName = documentGroup.Name;
            var conceptName = concept.Name;
            var referenceId = GetReferenceId(documentGroup);

            try
            {
                bool result = func();
                // A false result writes no record at all; only an actual removal is logged.
                // Failures still produce an error record through the catch block.
                if (result)
                {
                    _logger.AddEventRecord(EventKind.AppointedConceptRemove, new string[] { documentGroupName, conceptName },
                        documentGroup.ObjectId, documentGroup.TypeId, referenceId);
                }

                return result;
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.AppointedConceptRemoveWithException,
                    new string[] { documentGroupName, conceptName, ex.Message },
                    documentGroup.ObjectId, documentGroup.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// The old and new values are objects turned into text only for the record. A null value
        /// yields a null argument entry.
        /// </summary>
        public void LogAppointedConceptPropertyChanging(Action action, IDocumentGroup documentGroup, IConcept concept,
            string propertyName, object oldValue, object newValue)
        {
            var documentGroupName = documentGroup.Name;
            var conceptName = concept.Name;
            var referenceId = GetReferenceId(documentGroup);

            try
            {
                action();
                // This argument order puts the concept name first and the group name second, the
                // reverse of the add and remove methods.
                _logger.AddEventRecord(EventKind.AppointedConceptPropertyChanging,
                    new string[] { conceptName, documentGroupName, propertyName, oldValue?.ToString(), newValue?.ToString() },
                    documentGroup.ObjectId, documentGroup.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.AppointedConceptPropertyChangingWithException,
                    new string[] { conceptName, documentGroupName, propertyName, oldValue?.ToString(), newValue?.ToString(), ex.Message },
                    documentGroup.ObjectId, documentGroup.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Unlike the other methods, this writes a start record before running the action, so the
        /// log brackets the evaluation in time.
        /// </summary>
        public override void LogRecursivePropertiesEvaluating(Action action, IBaseGroup baseGroup)
        {
            var baseGroupName = baseGroup.Name;
            var referenceId = GetReferenceId(baseGroup);

            // Written outside the try block, so it appears even if the action later fails; a
            // failed run therefore shows a start record and an error record but no end record.
            _logger.AddEventRecord(EventKind.RecursivePropertyEvaluatingStart, new string[] { baseGroupName },
                baseGroup.ObjectId, baseGroup.TypeId, referenceId);

            try
            {
                action();
                _logger.AddEventRecord(EventKind.RecursivePropertyEvaluatingEnd, new string[] { baseGroupName },
                    baseGroup.ObjectId, baseGroup.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                // The error record takes the place of the end record, so the log shows which
                // evaluation started but never finished.
                _logger.AddErrorRecord(EventKind.RecursivePropertyEvaluatingWithException,
                    new string[] { baseGroupName, ex.Message },
                    baseGroup.ObjectId, baseGroup.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// The document group is passed to addingFunc in the IFormulaAppointer position, so the
        /// group must convert to that interface.
        /// </summary>
        public IAppointedFormula LogAddingAppointedFormula(Func<IFormulaTargetQualifier, IFormulaAppointer, IFormula,
            IAppointedFormula> addingFunc, IFormulaTargetQualifier formulaTargetQualifier,
            IDocumentGroup documentGroup, IFormula formula)
        {
            var documentGroupName = documentGroup.Name;
            var formulaTargetTypeName = formulaTargetQualifier.DisplayName;
            var parentContractName = formulaTargetQualifier.Contract.Name;
            // Ids and names are captured into locals up front so that the success and error
            // records use identical values whatever addingFunc changes.
            var objectId = documentGroup.ObjectId;
            var typeId = documentGroup.TypeId;
            var referenceId = GetReferenceId(documentGroup);
            var formulaName = formula.Name;
            try
            {
                // The qualifier's display name and its contract's name are recorded alongside the
                // formula, which identifies where the formula applies.
                var appointedFormula = addingFunc.Invoke(formulaTargetQualifier, documentGroup, formula);
                _logger.AddEventRecord(EventKind.AddingAppointedFormula,
                    new string[] {documentGroupName, formulaName, formulaTargetTypeName, parentContractName},
                    objectId, typeId, referenceId);

                return appointedFormula;
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.AddingAppointedFormulaWithException,
                    new string[] {documentGroupName, formulaName, formulaTargetTypeName, parentContractName, ex.Message},
                    objectId, typeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Same capture-then-act flow as the adding method, but the action returns nothing, so
        /// there is no result to pass back.
        /// </summary>
        public void LogRemovingAppointedFormula(Action<IFormulaTargetQualifier, IFormulaAppointer, IFormula>
            removingAction, IFormulaTargetQualifier formulaTargetQualifier, IDocumentGroup documentGroup,
            IFormula formula)
        {
            var documentGroupName = documentGroup.Name;
            var formulaTargetTypeName = formulaTargetQualifier.DisplayName;
            var parentContractName = formulaTargetQualifier.Contract.Name;
            var objectId = documentGroup.ObjectId;
            var typeId = documentGroup.TypeId;
            var referenceId = GetReferenceId(documentGroup);
            var formulaName = formula.Name;
            try
            {
                removingAction(formulaTargetQualifier, documentGroup, formula);
                _logger.AddEventRecord(EventKind.RemovingAppointedFormula,
                    new string[] {documentGroupName, formulaName, formulaTargetTypeName, parentContractName},
                    objectId, typeId, referenceId);

            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.RemovingAppointedFormulaWithException,
                    new string[] {documentGroupName, formulaName, formulaTargetTypeName, parentContractName, ex.Message},
                    objectId, typeId, referenceId);
                throw;
            }

        }

        /// <summary>
        /// oldFormula is used only for the record; changingAction receives the appointed formula
        /// and the new formula alone.
        /// </summary>
        public void LogChangingAppointedFormula(
            Action<IAppointedFormula, IFormula> changingAction, IAppointedFormula appointedFormula,
            IDocumentGroup documentGroup, IFormula oldFormula, IFormula newFormula)
        {
            var documentGroupName = documentGroup.Name;
            // The target qualifier is read from the appointed formula itself rather than passed
            // in, so it reflects the state before the change.
            var formulaTargetQualifier = appointedFormula.FormulaTargetQualifier;
            var formulaTargetTypeName = formulaTargetQualifier.DisplayName;
            var parentContractName = formulaTargetQualifier.Contract.Name;
            var objectId = documentGroup.ObjectId;
            var typeId = documentGroup.TypeId;
            var referenceId = GetReferenceId(documentGroup);
            // oldFormula may be null, for example when no formula was set before, which leaves a
            // null entry in the arguments. newFormula is dereferenced without a check, so it must
            // not be null.
            var oldFormulaName = oldFormula?.Name;
            var newFormulaName = newFormula.Name;
            try
            {
                // The record is written only after changingAction returns. An exception skips it,
                // and the error record captures the same five values plus the message.
                changingAction(appointedFormula, newFormula);
                _logger.AddEventRecord(EventKind.ChangingAppointedFormula,
                    new string[]
                        {documentGroupName, formulaTargetTypeName, parentContractName, oldFormulaName, newFormulaName},
                    objectId, typeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ChangingAppointedFormulaWithException,
                    new string[]
                    {
                        documentGroupName, formulaTargetTypeName, parentContractName, oldFormulaName, newFormulaName,
                        ex.Message
                    }, objectId, typeId, referenceId);
                throw;
            }
        }

    }
}
