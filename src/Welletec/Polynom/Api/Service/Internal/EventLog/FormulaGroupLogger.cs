/*
 * Wraps editing, deleting, moving, creating and copying of groups built on formulas with event-log
 * records. Each of these runs the caller's delegate and then writes a success record through the
 * shared EventLogger; if anything in the try throws, it writes an error record carrying the
 * exception message and rethrows. Records hold display strings such as property, node and parent
 * names and values, plus the node's ObjectId and TypeId. Every record that carries ids uses
 * Guid.Empty as the project id. Names are read before the delegate runs, so a record shows the
 * name the node had before the operation.
 */
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    //Методы этого класса вызываются _в конкретных классах_ для групп кат. ссылок, построенных на формулах
    /* На методах этого класса не должно быть явных зависимостей от типов групп, это нарушает парадигму иерархии групп: классы-наследники своей иерархии,
     * классы-наследники чужой иерархии: по интерфейсу, но не по иерархии.
     * Данная иерархия построена так, что из методов _абстрактной_ реализации протокола нет явных зависимостей от типов групп и их конкретных классов.
     * Если иначе, то невозможно будет реализовать другие иерархии групп, построенных на тех же интерфейсах (например реализация интерфейса WPF окна).
     */
    public class FormulaGroupLogger : IBaseGroupLogger
    {
        /// <summary>
        /// The sink for every record written here; the constructor stores it as given.
        /// </summary>
        readonly EventLogger _logger;


        public FormulaGroupLogger(EventLogger logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// Changing property Precision on node Main from 2 to 3 gives success fields [Precision,
        /// Main, 2, 3], and a null value becomes a null entry through ?.ToString(). The success
        /// record is written inside the try, so if AddEventRecord fails after the edit succeeded,
        /// the catch also writes an error record and rethrows.
        /// </summary>
        public void LogPropertyEditing<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
            where TCatalogNode : IBaseGroup
        {
            // Captured before the action, so if the action renames the node, the record still
            // shows the earlier name.
            string nodeName = catalogNode.Name;
            var projectId = Guid.Empty;
            try
            {
                propertyEditingAction(catalogNode, oldValue, newValue);
                _logger.AddEventRecord(EventKind.PGInfoEditingEventKind, new[] {
                    displayPropertyName,
                    nodeName,
                    oldValue?.ToString(),
                    newValue?.ToString() }, catalogNode.ObjectId, catalogNode.TypeId, projectId);
            }
            catch (Exception exception)
            {
                _logger.AddErrorRecord(EventKind.PGInfoEditingErrorEventKind, new[] {
                    displayPropertyName,
                    nodeName,
                    oldValue?.ToString(),
                    newValue?.ToString(),
                    exception.Message }, catalogNode.ObjectId, catalogNode.TypeId, projectId);
                // A bare throw keeps the original stack trace, and the caller still sees the
                // failure after it has been logged.
                throw;
            }
        }

        /// <summary>
        /// Same flow as LogPropertyEditing, but the values reach only the action. Both records hold
        /// just the property and node names, with the exception message added on error.
        /// </summary>
        public void LogPropertyEditingWithoutValues<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
            where TCatalogNode : IBaseGroup
        {
            string nodeName = catalogNode.Name;
            var projectId = Guid.Empty;

            try
            {
                propertyEditingAction(catalogNode, oldValue, newValue);
                _logger.AddEventRecord(EventKind.PGInfoWithoutValuesEditingEventKind, new[] {
                    displayPropertyName,
                    nodeName, }, catalogNode.ObjectId, catalogNode.TypeId, projectId);
            }
            catch (Exception exception)
            {
                _logger.AddErrorRecord(EventKind.PGInfoWithoutValuesEditingErrorEventKind, new[] {
                    displayPropertyName,
                    nodeName,
                    exception.Message }, catalogNode.ObjectId, catalogNode.TypeId, projectId);
                throw;
            }
        }

        /// <summary>
        /// The delegate takes no arguments, so what it deletes is up to the caller; baseGroup only
        /// supplies the name and ids for the records.
        /// </summary>
        public void LogDeleting(Action deletingAction, IBaseGroup baseGroup)
        {
            // Read before deletingAction runs, so the record does not depend on the node's state
            // after deletion.
            string nodeName = baseGroup.Name;
            var projectId = Guid.Empty;

            try
            {
                deletingAction();
                _logger.AddEventRecord(EventKind.FGDeletingEventKind, new[] { nodeName }, baseGroup.ObjectId, baseGroup.TypeId, projectId);
            }
            catch (Exception exception)
            {
                _logger.AddErrorRecord(EventKind.FGDeletingErrorEventKind, new[] { nodeName, exception.Message }, baseGroup.ObjectId, baseGroup.TypeId, projectId);
                throw;
            }
        }

        /// <summary>
        /// oldParentName and newParentName come from the caller and are logged as given; nothing
        /// here checks them against the node's actual parent.
        /// </summary>
        public void LogMoving<TCatalogNode>(Action<TCatalogNode> action, TCatalogNode catalogNode, string oldParentName, string newParentName) where TCatalogNode : IBaseGroup
        {
            string nodeName = catalogNode.Name;
            var projectId = Guid.Empty;
            try
            {
                action(catalogNode);
                _logger.AddEventRecord(EventKind.FGMovingEventKind, new[] { nodeName, oldParentName, newParentName }, catalogNode.ObjectId, catalogNode.TypeId, projectId);
            }
            catch (Exception exception)
            {
                _logger.AddErrorRecord(EventKind.FGMovingErrorEventKind, new[] { nodeName, oldParentName, newParentName, exception.Message }, catalogNode.ObjectId, catalogNode.TypeId, projectId);
                throw;
            }
        }

        /// <summary>
        /// The node exists only once creatingFunc returns, so its name and ids are taken from the
        /// result.
        /// </summary>
        public TCatalogNode LogCreating<TCatalogNode>(Func<TCatalogNode> creatingFunc, IReference reference) where TCatalogNode : IBaseGroup
        {
            try
            {
                var catalogNode = creatingFunc();

                _logger.AddEventRecord(EventKind.FGCreatingEventKind, new[] { catalogNode.Name }, catalogNode.ObjectId, catalogNode.TypeId, Guid.Empty);

                return catalogNode;
            }
            catch (Exception exception)
            {
                // On failure there is no node, so the error record carries only the exception
                // message and no object ids.
                _logger.AddErrorRecord(EventKind.FGCreatingErrorEventKind, new[] { exception.Message });
                throw;
            }
        }

        /// <summary>
        /// The success record is keyed to the copy's ObjectId and TypeId and lists the source name
        /// before the copy name. With no copy available, the error record is keyed to the source
        /// group.
        /// </summary>
        public IBaseGroup LogCopying(Func<IBaseGroup, IBaseGroup> copyingFunc, IBaseGroup baseGroup)
        {
            var projectId = Guid.Empty;
            try
            {
                var copiedCatalogNode = copyingFunc(baseGroup);
                
                _logger.AddEventRecord(EventKind.FGCopyingEventKind, new[] { baseGroup.Name, copiedCatalogNode.Name }, 
                    copiedCatalogNode.ObjectId, copiedCatalogNode.TypeId, projectId);

                return copiedCatalogNode;
            }
            catch (Exception exception)
            {
                _logger.AddErrorRecord(EventKind.FGCopyingErrorEventKind, new[] { baseGroup.Name, exception.Message }, baseGroup.ObjectId, baseGroup.TypeId, projectId);
                throw;
            }
        }

        public IMultiCatalogedItem LogMultiClassificationElementAdding(Func<IMultiCatalogedItem> func, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner) => null;

        public void LogMultiClassificationElementRemoving(Action action, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner) { }

        public void LogRecursivePropertiesEvaluating(Action action, IBaseGroup baseGroup) { }
    }
}
