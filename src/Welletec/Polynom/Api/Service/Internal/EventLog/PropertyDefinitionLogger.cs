using Welletec.Polynom.Api.Service.Common.Serialization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BaseCollections.DictionaryBase;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.LazyLoad;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using System;
using System.Globalization;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Wraps each change to a property definition: runs the given delegate, writes a success record
    /// on return or an error record with the exception message on failure, and always re-throws so
    /// the caller's error handling is unchanged.
    /// </summary>
    public class PropertyDefinitionLogger
    {
        private readonly EventLogger _logger;
        public PropertyDefinitionLogger(EventLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Логирование создания определения свойства
        /// </summary>
        /// <param name="creatingFunc">Метод создания определения свойства</param>
        /// <param name="type">Тип определения свойства</param>
        /// <returns></returns>
        public IPropertyDefinition LogCreating(Func<Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType, IPropertyDefinition> creatingFunc, Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType type)
        {
            try
            {
                // The definition exists only once the function returns, so the error record
                // carries no object or type id and logs just the requested type and the exception
                // message.
                var propertyDefinition = creatingFunc(type);
                _logger.AddEventRecord(EventKind.PropertyDefinitionCreated, new[] { propertyDefinition.Name, type.ToString() }, propertyDefinition.ObjectId,
                    propertyDefinition.TypeId);
                return propertyDefinition;
            }
            catch (Exception e)
            {
                // The error record is written before the exception is re-thrown, so the caller
                // still gets the original failure with its stack trace unchanged while the journal
                // holds the failed attempt.
                _logger.AddErrorRecord(EventKind.PropertyDefinitionCreatedError, new[] { type.ToString(), e.Message });
                throw;
            }
        }

        /// <summary>
        /// Логирование редактирования свойства определения свойства
        /// </summary>
        /// <param name="propertyEditingAction">Метод редактирования свойства определения свойства</param>
        /// <param name="displayPropertyName">Имя свойства определения свойства как его отображать (для логирования)</param>
        /// <param name="propertyDefinition">Редактируемое определение свойства</param>
        /// <param name="oldValue">Старое значение</param>
        /// <param name="newValue">Новое значение</param>
        /// <typeparam name="T">Тип значения свойства</typeparam>
        public void LogPropertyEditing<T>(Action<IPropertyDefinition, T, T> propertyEditingAction, IPropertyDefinition propertyDefinition, string displayPropertyName, T oldValue, T newValue)
        {
            // The name is taken before the edit, so an edit that changes the name itself is still
            // logged under the name the definition had when the call began.
            var propertyDefinitionName = propertyDefinition.Name;
            try
            {
                propertyEditingAction(propertyDefinition, oldValue, newValue);
                // Old and new values are turned to text with the null-conditional operator, so a
                // null value is stored as a null entry in the record arguments instead of
                // throwing.
                _logger.AddEventRecord(EventKind.PropertyDefinitionPropertyEdited, new[] { displayPropertyName, propertyDefinitionName, oldValue?.ToString(), newValue?.ToString() }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionPropertyEditedError, new[] { displayPropertyName, propertyDefinitionName, oldValue?.ToString(), newValue?.ToString(), e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование редактирования свойства определения свойства
        /// </summary>
        /// <param name="propertyEditingAction">Метод редактирования свойства определения свойства</param>
        /// <param name="displayPropertyName">Имя свойства определения свойства как его отображать (для логирования)</param>
        /// <param name="propertyDefinition">Редактируемое определение свойства</param>
        /// <param name="oldValue">Старое значение</param>
        /// <param name="newValue">Новое значение</param>
        /// <typeparam name="T">Тип значения свойства</typeparam>
        /// /// Используется когда нельзя указывать старое и новое значение свойства (например пароль)
        public void LogPropertyEditingWithoutValues<T>(Action<IPropertyDefinition, T, T> propertyEditingAction, IPropertyDefinition propertyDefinition, string displayPropertyName, T oldValue,T newValue)
        {
            // Same flow as the method above, but neither record includes the old or new value, so
            // sensitive values stay out of the journal; the values are still passed on to the
            // editing action.
            var propertyDefinitionName = propertyDefinition.Name;
            try
            {
                propertyEditingAction(propertyDefinition, oldValue, newValue);
                _logger.AddEventRecord(EventKind.PropertyDefinitionPropertyEditedWithoutValues, new[] { displayPropertyName, propertyDefinitionName }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionPropertyEditedWithoutValuesError, new[] { displayPropertyName, propertyDefinitionName, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование удаления определения свойства
        /// </summary>
        /// <param name="deletingAction">Метод удаления</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        public void LogDeleting(Action deletingAction, IPropertyDefinition propertyDefinition)
        {
            // The name is read before deletion so that both records can still name the definition
            // once it has been removed.
            var propertyDefinitionName = propertyDefinition.Name;
            try
            {
                deletingAction();
                _logger.AddEventRecord(EventKind.PropertyDefinitionDeleted, new [] { propertyDefinitionName}, propertyDefinition.ObjectId, propertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionDeletedError, new [] { propertyDefinitionName, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование изменения типа определения свойства
        /// </summary>
        /// <param name="typeChangingFunc">Метод смены типа определения свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="newType">Новый тип определения свойства</param>
        /// <returns></returns>
        public IPropertyDefinition LogTypeChanging(Func<IPropertyDefinition, Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType, IPropertyDefinition> typeChangingFunc, IPropertyDefinition propertyDefinition, Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType newType)
        {
            // The name and old type are captured up front because the type change may replace the
            // definition, and the old type can no longer be read from the result afterwards.
            var propertyDefinitionName = propertyDefinition.Name;
            var oldType = propertyDefinition.Meta.PropertyDefinitionType;
            try
            {
                // The change function returns a definition that may differ from the one passed in,
                // so the success record uses the returned definition's ids while the error record
                // keeps the original's ids, since no new definition exists then.
                var newPropertyDefinition = typeChangingFunc(propertyDefinition, newType);
                _logger.AddEventRecord(EventKind.PropertyDefinitionTypeChanged, new [] { propertyDefinitionName, oldType.ToString(), newType.ToString() }, newPropertyDefinition.ObjectId, newPropertyDefinition.TypeId);
                return newPropertyDefinition;
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionTypeChangedError, new [] { propertyDefinitionName, oldType.ToString(), newType.ToString(), e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование перемещения определения свойства
        /// </summary>
        /// <param name="movingAction">Метод перемещения определения свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="oldOwner">Старая группа определений свойств</param>
        /// <param name="newOwner">Новая группа определений свойств</param>
        public void LogMoving(Action<IPropertyDefinition, IPropDefGroup, IPropDefGroup> movingAction, IPropertyDefinition propertyDefinition, IPropDefGroup oldOwner, IPropDefGroup newOwner)
        {
            // The definition name and both group names are captured before the move, so the
            // records show the groups as they were named when the call began, even if the move
            // changes them.
            var propertyDefinitionName = propertyDefinition.Name;
            var oldOwnerName = oldOwner.Name;
            var newOwnerName = newOwner.Name;
            try
            {
                movingAction(propertyDefinition, oldOwner, newOwner);
                _logger.AddEventRecord(EventKind.PropertyDefinitionMoved, new [] { propertyDefinitionName, oldOwnerName, newOwnerName }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionMovedError, new [] { propertyDefinitionName, oldOwnerName, newOwnerName, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование добавления указанной строки в определение свойства типа список строк
        /// </summary>
        /// <param name="addingFunc">Метод, добавляющий строку в определение свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="newItemName">Добавляемая строка</param>
        /// <returns></returns>
        public IRowPropertyDefinitionItem LogAddingRowItem(Func<ISimpleRowPropertyDefinition, string, IRowPropertyDefinitionItem> addingFunc, ISimpleRowPropertyDefinition propertyDefinition, string newItemName)
        {
            // The name is captured before the add so the same value goes into both the success and
            // the error record.
            var propertyDefinitionName = propertyDefinition.Name;
            try
            {
                var propertyDefinitionItem = addingFunc(propertyDefinition, newItemName);
                _logger.AddEventRecord(EventKind.PropertyDefinitionRowAdded, new [] { propertyDefinitionName, newItemName }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                return propertyDefinitionItem;
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionRowAddedError, new [] { propertyDefinitionName, newItemName, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование удаления указанной строки из определения свойства типа список строк
        /// </summary>
        /// <param name="removingAction">Метод, удаляющий строку из определения свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="itemToRemove">Строка, которую требуется удалить</param>
        public void LogRemovingRowItem(Action<ISimpleRowPropertyDefinition, ISimpleRowPropertyDefinitionItem> removingAction, ISimpleRowPropertyDefinition propertyDefinition, ISimpleRowPropertyDefinitionItem itemToRemove)
        {
            // The item's value is read before removal, because the item may no longer be readable
            // once removing it succeeds or half-succeeds.
            var propertyDefinitionName = propertyDefinition.Name;
            var removingItemValue = itemToRemove.Value;
            try
            {
                removingAction(propertyDefinition, itemToRemove);
                _logger.AddEventRecord(EventKind.PropertyDefinitionRowRemoved, new [] { propertyDefinitionName, removingItemValue }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionRowRemovedError, new [] { propertyDefinitionName, removingItemValue, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование добавления указанного значения и описания в определение свойства типа список логических значений
        /// </summary>
        /// <param name="addingFunc">Метод, добавляющий указанное значения и описание в определение свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="value">Значение добавляемого элемента</param>
        /// <param name="description">Описание добавляемого элемента</param>
        /// <returns></returns>
        public IEnumBoolItem LogAddingEnumBoolItem(Func<IEnumBoolPropertyDefinition, bool, string, IEnumBoolItem> addingFunc, IEnumBoolPropertyDefinition propertyDefinition, bool value, string description)
        {
            // Value and description are logged as passed in, before and regardless of what the
            // adding function stores.
            var propertyDefinitionName = propertyDefinition.Name;
            try
            {
                var propertyDefinitionItem = addingFunc(propertyDefinition, value, description);
                _logger.AddEventRecord(EventKind.PropertyDefinitionBoolEnumItemAdded, new [] { propertyDefinitionName, value.ToString(), description }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                return propertyDefinitionItem;
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionBoolEnumItemAddedError, new [] { propertyDefinitionName, value.ToString(), description, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование удаления указанного значения и описания из определения свойства типа список логических значений
        /// </summary>
        /// <param name="removingAction">Метод, удаляющий указанное значения и описание в определение свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="itemToRemove">Элемент, которые требуется удалить</param>
        public void LogRemovingEnumBoolItem(Action<IEnumBoolPropertyDefinition, IEnumBoolItem> removingAction, IEnumBoolPropertyDefinition propertyDefinition, IEnumBoolItem itemToRemove)
        {
            // Value and description are taken from the item before it is removed, so both records
            // can show what was deleted.
            var propertyDefinitionName = propertyDefinition.Name;
            var value = itemToRemove.Value;
            var description = itemToRemove.Description;
            try
            {
                removingAction(propertyDefinition, itemToRemove);
                _logger.AddEventRecord(EventKind.PropertyDefinitionBoolEnumItemRemoved, new [] { propertyDefinitionName, value.ToString(), description }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionBoolEnumItemRemovedError, new [] { propertyDefinitionName, value.ToString(), description, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование добавления указанного значения и описания в определение свойства типа список вещественных чисел
        /// </summary>
        /// <param name="addingFunc">Метод, добавляющий указанное значения и описание в определение свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="value">Значение добавляемого элемента</param>
        /// <param name="description">Описание добавляемого элемента</param>
        /// <returns></returns>
        public IEnumDoubleItem LogAddingEnumDoubleItem(Func<IEnumDoublePropertyDefinition, double, string, IEnumDoubleItem> addingFunc, IEnumDoublePropertyDefinition propertyDefinition, double value, string description)
        {
            var propertyDefinitionName = propertyDefinition.Name;
            try
            {
                var propertyDefinitionItem = addingFunc(propertyDefinition, value, description);
                // The double is formatted with the invariant culture so the journal text does not
                // depend on the server's regional settings; for example 2.5 is always written as
                // "2.5", never "2,5".
                _logger.AddEventRecord(EventKind.PropertyDefinitionBoolEnumItemAdded, new [] { propertyDefinitionName, value.ToString(CultureInfo.InvariantCulture), description }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                return propertyDefinitionItem;
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionBoolEnumItemAddedError, new [] { propertyDefinitionName, value.ToString(CultureInfo.InvariantCulture), description, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование удаления указанного значения и описания из определения свойства типа список вещественных чисел
        /// </summary>
        /// <param name="removingAction">Метод, удаляющий указанное значения и описание в определение свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="itemToRemove">Элемент, которые требуется удалить</param>
        public void LogRemovingEnumDoubleItem(Action<IEnumDoublePropertyDefinition, IEnumDoubleItem> removingAction, IEnumDoublePropertyDefinition propertyDefinition, IEnumDoubleItem itemToRemove)
        {
            var propertyDefinitionName = propertyDefinition.Name;
            var value = itemToRemove.Value;
            var description = itemToRemove.Description;
            try
            {
                removingAction(propertyDefinition, itemToRemove);
                _logger.AddEventRecord(EventKind.PropertyDefinitionBoolEnumItemRemoved, new [] { propertyDefinitionName, value.ToString(CultureInfo.InvariantCulture), description }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionBoolEnumItemRemovedError, new [] { propertyDefinitionName, value.ToString(CultureInfo.InvariantCulture), description, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование добавления указанного значения и описания в определение свойства типа список целых чисел
        /// </summary>
        /// <param name="addingFunc">Метод, добавляющий указанное значения и описание в определение свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="value">Значение добавляемого элемента</param>
        /// <param name="description">Описание добавляемого элемента</param>
        /// <returns></returns>
        public IEnumIntItem LogAddingEnumIntItem(Func<IEnumIntPropertyDefinition, int, string, IEnumIntItem> addingFunc, IEnumIntPropertyDefinition propertyDefinition, int value, string description)
        {
            var propertyDefinitionName = propertyDefinition.Name;
            try
            {
                var propertyDefinitionItem = addingFunc(propertyDefinition, value, description);
                _logger.AddEventRecord(EventKind.PropertyDefinitionBoolEnumItemAdded, new [] { propertyDefinitionName, value.ToString(), description }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                return propertyDefinitionItem;
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionBoolEnumItemAddedError, new [] { propertyDefinitionName, value.ToString(), description, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование удаления указанного значения и описания из определения свойства типа список целых чисел
        /// </summary>
        /// <param name="removingAction">Метод, удаляющий указанное значения и описание в определение свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="itemToRemove">Элемент, которые требуется удалить</param>
        public void LogRemovingEnumIntItem(Action<IEnumIntPropertyDefinition, IEnumIntItem> removingAction, IEnumIntPropertyDefinition propertyDefinition, IEnumIntItem itemToRemove)
        {
            var propertyDefinitionName = propertyDefinition.Name;
            var value = itemToRemove.Value;
            var description = itemToRemove.Description;
            try
            {
                removingAction(propertyDefinition, itemToRemove);
                _logger.AddEventRecord(EventKind.PropertyDefinitionBoolEnumItemRemoved, new [] { propertyDefinitionName, value.ToString(), description }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionBoolEnumItemRemovedError, new [] { propertyDefinitionName, value.ToString(), description, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование добавления указанного значения и описания в определение свойства типа список строк
        /// </summary>
        /// <param name="addingFunc">Метод, добавляющий указанное значения и описание в определение свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="value">Значение добавляемого элемента</param>
        /// <param name="description">Описание добавляемого элемента</param>
        /// <returns></returns>
        public IEnumStringItem LogAddingEnumStringItem(Func<IEnumStringPropertyDefinition, string, string, IEnumStringItem> addingFunc, IEnumStringPropertyDefinition propertyDefinition, string value, string description)
        {
            var propertyDefinitionName = propertyDefinition.Name;
            try
            {
                var propertyDefinitionItem = addingFunc(propertyDefinition, value, description);
                _logger.AddEventRecord(EventKind.PropertyDefinitionBoolEnumItemAdded, new [] { propertyDefinitionName, value, description }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                return propertyDefinitionItem;
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionBoolEnumItemAddedError, new [] { propertyDefinitionName, value, description, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование удаления указанного значения и описания из определения свойства типа список строк
        /// </summary>
        /// <param name="removingAction">Метод, удаляющий указанное значения и описание в определение свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="itemToRemove">Элемент, которые требуется удалить</param>
        public void LogRemovingEnumStringItem(Action<IEnumStringPropertyDefinition, IEnumStringItem> removingAction, IEnumStringPropertyDefinition propertyDefinition, IEnumStringItem itemToRemove)
        {
            var propertyDefinitionName = propertyDefinition.Name;
            var value = itemToRemove.Value;
            var description = itemToRemove.Description;
            try
            {
                removingAction(propertyDefinition, itemToRemove);
                _logger.AddEventRecord(EventKind.PropertyDefinitionBoolEnumItemRemoved, new [] { propertyDefinitionName, value, description }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionBoolEnumItemRemovedError, new [] { propertyDefinitionName, value, description, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование изменения строки в определении свойства типа список строк
        /// </summary>
        /// <param name="renamingAction">Метод переименовывающий указанную строку в определении свойства</param>
        /// <param name="propertyDefinition">Определение свойства</param>
        /// <param name="itemToRemove">Строка, которую требуется переименовать</param>
        /// <param name="newItemName">Новое значение строки</param>
        public void LogRenamingRowItem(Action<ISimpleRowPropertyDefinition, ISimpleRowPropertyDefinitionItem, string> renamingAction, ISimpleRowPropertyDefinition propertyDefinition, ISimpleRowPropertyDefinitionItem itemToRemove, string newItemName)
        {
            // The old value is captured before renaming, so the records show the value before the
            // change followed by the new one.
            var propertyDefinitionName = propertyDefinition.Name;
            var removingItemValue = itemToRemove.Value;
            try
            {
                renamingAction(propertyDefinition, itemToRemove, newItemName);
                _logger.AddEventRecord(EventKind.PropertyDefinitionRowChanged, new[] { propertyDefinitionName, removingItemValue, newItemName }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionRowChangedError, new[] { propertyDefinitionName, removingItemValue, newItemName, e.Message }, propertyDefinition.ObjectId, propertyDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Логирование смены элемента измерения
        /// </summary>
        /// <param name="changingAction">Метод установки указанного элемента измерения и единицы измерения</param>
        /// <param name="doublePropertyDefinition">Определение свойства</param>
        /// <param name="measureEntity">Устанавливаемый элемент измерения</param>
        /// <param name="oldMeasureEntity">Старый элемент измерения</param>
        /// <param name="measureUnit">Выбранная единица измерения (указанный элемент измерения может содержать несколько единиц измерения)</param>
        public void LogChangingMeasureEntity(Action<IDoublePropertyDefinition, IMeasureEntity, IMeasureUnit> changingAction, IDoublePropertyDefinition doublePropertyDefinition, IMeasureEntity measureEntity, IMeasureEntity oldMeasureEntity, IMeasureUnit measureUnit)
        {
            // All four names are read before the change runs, so both the success and the error
            // record carry the same values whatever state the change leaves the objects in.
            var propertyDefinitionName = doublePropertyDefinition.Name;
            var measureEntityName = measureEntity.Name;
            var oldMeasureEntityName = oldMeasureEntity?.Name;
            var measureUnitName = measureUnit?.Name;
            // The start record is written before the change runs, so the journal shows the attempt
            // even when the change then fails; a successful change therefore leaves two records
            // (start and finished) and a failed one leaves a start record plus a finished-error
            // record.
            _logger.AddEventRecord(EventKind.PropertyDefinitionMeasureUnitChanged, new [] { propertyDefinitionName, measureEntityName, oldMeasureEntityName, measureUnitName }, doublePropertyDefinition.ObjectId, doublePropertyDefinition.TypeId);
            try
            {
                changingAction(doublePropertyDefinition, measureEntity, measureUnit);
                _logger.AddEventRecord(EventKind.PropertyDefinitionMeasureUnitChangedFinished, new [] { propertyDefinitionName, measureEntityName, oldMeasureEntityName, measureUnitName }, doublePropertyDefinition.ObjectId, doublePropertyDefinition.TypeId);
            }
            catch (Exception e)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionMeasureUnitChangedFinishedError, new [] { propertyDefinitionName, measureEntityName, oldMeasureEntityName, measureUnitName, e.Message }, doublePropertyDefinition.ObjectId, doublePropertyDefinition.TypeId);
                throw;
            }
        }
    }
}
