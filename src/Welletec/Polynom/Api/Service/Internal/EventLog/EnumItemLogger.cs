using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// The shared part of the loggers of the items of a list property definition. Records are
    /// keyed to the property definition the item belongs to; deleting an item is logged by the
    /// property definition logger, as removing the item from its definition.
    /// </summary>
    public abstract class EnumItemLogger<TItem, TDefinition, TValue>
        where TDefinition : IEnumWithDescriptionPropertyDefinition
    {
        private readonly EventLogger _logger;

        private readonly Action<Action<TDefinition, TItem>, TDefinition, TItem> _logRemovingItem;

        protected EnumItemLogger(EventLogger logger, Action<Action<TDefinition, TItem>, TDefinition, TItem> logRemovingItem)
        {
            _logger = logger;
            _logRemovingItem = logRemovingItem;
        }

        /// <summary>
        /// A new value of an item is logged as a change of the definition's row from the old value
        /// to the new one.
        /// </summary>
        public void LogValueChanging(Action action, TItem owner, TDefinition member, TValue oldValue, TValue newValue)
        {
            var propertyDefinitionName = member.Name;
            var oldValueText = FormatValue(oldValue);
            var newValueText = FormatValue(newValue);
            try
            {
                action();
                _logger.AddEventRecord(EventKind.PropertyDefinitionRowChanged, [propertyDefinitionName, oldValueText, newValueText],
                    member.ObjectId, member.TypeId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.PropertyDefinitionRowChangedError, [propertyDefinitionName, oldValueText, newValueText, ex.Message],
                    member.ObjectId, member.TypeId);
                throw;
            }
        }

        /// <summary>
        /// The action gets the definition and the item, and deletes the item it is given.
        /// </summary>
        public void LogDeleting(Action<TDefinition, TItem> deletingAction, TItem owner, TDefinition member)
        {
            _logRemovingItem(deletingAction, member, owner);
        }

        protected virtual string FormatValue(TValue value)
        {
            return value?.ToString();
        }
    }
}
