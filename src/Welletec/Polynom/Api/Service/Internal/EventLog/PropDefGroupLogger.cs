/*
 * Wraps operations on property-definition groups and catalog nodes so each writes a success or
 * error entry to the event log through the shared EventLogger. Most methods run the caller's
 * delegate inside try, then log a record attached to the node's ObjectId and TypeId. If the
 * delegate throws, they log the matching error record with ex.Message and rethrow the original
 * exception. The generic methods are constrained to IBaseGroup, so they can read Name, ObjectId
 * and TypeId while still passing the caller's concrete node type to its delegate and returning
 * that type from LogCreating. LogDeleting is virtual, so a subclass can replace how deletion is
 * logged.
 */
namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    using System;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
    using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

    /// <summary>
    /// Базовый логгер операций над классами свойств и категорий свойств.
    /// </summary>
    public class PropDefGroupLogger : IBaseGroupLogger
    {
        /// <summary>
        /// Set by the constructor; every logging method writes through it.
        /// </summary>
        private readonly EventLogger _logger;

        public PropDefGroupLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Обертка с логгированием для изменения значения свойства группы.
        /// </summary>
        /// <typeparam name="TValue">Тип значения свойства.</typeparam>
        /// <typeparam name="TCatalogNode">Тип объекта группы.</typeparam>
        /// <param name="propertyEditingAction">Функция изменения значения свойства группы.</param>
        /// <param name="catalogNode">Объект группы.</param>
        /// <param name="displayPropertyName">Отображаемое имя свойства.</param>
        /// <param name="oldValue">Старое значение свойства.</param>
        /// <param name="newValue">Новое значение свойства.</param>
        public void LogPropertyEditing<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
            where TCatalogNode : IBaseGroup
        {
            // Captured before the action runs so both records show the name the node had at the
            // start; a null node throws here, outside try, with no error record.
            var catalogerName = catalogNode.Name;
            try
            {
                propertyEditingAction(catalogNode, oldValue, newValue);
                // Values are logged as ToString text, a null becomes a null entry, and equal old
                // and new values are still recorded as a change.
                _logger.AddEventRecord(
                    EventKind.PropertyValueChanged,
                    [displayPropertyName, catalogerName, oldValue?.ToString(), newValue?.ToString()],
                    catalogNode.ObjectId,
                    catalogNode.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorChangingPropertyValue,
                    [displayPropertyName, catalogerName, oldValue?.ToString(), newValue?.ToString(), ex.Message],
                    catalogNode.ObjectId,
                    catalogNode.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Variant for values that are kept out of the log: they still reach the action, but both
        /// records hold only the property and node names.
        /// </summary>
        public void LogPropertyEditingWithoutValues<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
            where TCatalogNode : IBaseGroup
        {
            var catalogerName = catalogNode.Name;
            try
            {
                propertyEditingAction(catalogNode, oldValue, newValue);
                _logger.AddEventRecord(
                    EventKind.PropertyValueChangedWithoutValues,
                    [displayPropertyName, catalogerName],
                    catalogNode.ObjectId,
                    catalogNode.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorChangingPropertyValueWithoutValues,
                    [displayPropertyName, catalogerName, ex.Message],
                    catalogNode.ObjectId,
                    catalogNode.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для удаления группы.
        /// </summary>
        /// <param name="deletingAction">Функция удаления группы.</param>
        /// <param name="baseGroup">Группа.</param>
        public virtual void LogDeleting(Action deletingAction, IBaseGroup baseGroup)
        {
            // The name is captured before deletingAction so the record can still show it after the
            // group is removed.
            var catalogerName = baseGroup.Name;
            try
            {
                deletingAction();

                _logger.AddEventRecord(EventKind.GroupForPropDefDeleted, [catalogerName], baseGroup.ObjectId, baseGroup.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorDeletingGroupForPropDef,
                    [catalogerName, ex.Message],
                    baseGroup.ObjectId,
                    baseGroup.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием для перемещения группы.
        /// </summary>
        /// <param name="action">Функция перемещения группы.</param>
        /// <param name="catalogNode">Объект группы.</param>
        /// <param name="oldParentName">Старое имя родителя.</param>
        /// <param name="newParentName">Новое имя родителя.</param>
        public void LogMoving<TCatalogNode>(Action<TCatalogNode> action, TCatalogNode catalogNode, string oldParentName, string newParentName)
            where TCatalogNode : IBaseGroup
        {
            // Parent names are logged exactly as passed; the node itself is not asked for them.
            var catalogerName = catalogNode.Name;
            try
            {
                action(catalogNode);
                _logger.AddEventRecord(
                    EventKind.GroupForPropDefMoved,
                    [catalogerName, oldParentName, newParentName],
                    catalogNode.ObjectId,
                    catalogNode.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(
                    EventKind.ErrorMovingGroupForPropDef,
                    [catalogerName, oldParentName, newParentName, ex.Message],
                    catalogNode.ObjectId,
                    catalogNode.TypeId);
                throw;
            }
        }

        public TCatalogNode LogCreating<TCatalogNode>(Func<TCatalogNode> creatingFunc, IReference reference)
            where TCatalogNode : IBaseGroup
        {
            try
            {
                // The created node supplies the name and identifiers for the record, and it is
                // returned with its concrete type, so callers need no cast.
                var result = creatingFunc();

                _logger.AddEventRecord(
                    EventKind.GroupForPropDefCreated,
                    [result.Name],
                    result.ObjectId,
                    result.TypeId);

                return result;
            }
            catch (Exception ex)
            {
                // Nothing was created, so no ObjectId or TypeId accompanies the error record.
                _logger.AddErrorRecord(EventKind.ErrorCreatingGroupForPropDef, [ex.Message]);
                throw;
            }
        }

        /// <summary>
        /// Обертка с логгированием копирования группы.
        /// </summary>
        /// <param name="copyingFunc">Функция копирования группы.</param>
        /// <param name="baseGroup">Копируемая группа.</param>
        public IBaseGroup LogCopying(Func<IBaseGroup, IBaseGroup> copyingFunc, IBaseGroup baseGroup)
        {
            try
            {
                // The delegate receives the source group and returns the copy.
                var result = copyingFunc(baseGroup);

                // The success record is attached to the new copy and names both the source and the
                // copy, in that order.
                _logger.AddEventRecord(
                    EventKind.GroupForPropDefCopied,
                    [baseGroup.Name, result.Name],
                    result.ObjectId,
                    result.TypeId);

                return result;
            }
            catch (Exception ex)
            {
                // On failure there is no copy, so the error record is attached to the source group
                // instead.
                _logger.AddErrorRecord(EventKind.ErrorCopyingGroupForPropDef, [baseGroup.Name, ex.Message], baseGroup.ObjectId, baseGroup.TypeId);
                throw;
            }
        }

        public IMultiCatalogedItem LogMultiClassificationElementAdding(Func<IMultiCatalogedItem> func, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner) => null;

        public void LogMultiClassificationElementRemoving(Action action, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner)
        {
        }

        public void LogRecursivePropertiesEvaluating(Action action, IBaseGroup baseGroup)
        {
        }
    }
}
