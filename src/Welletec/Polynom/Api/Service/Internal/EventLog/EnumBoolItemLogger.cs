using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of the items of a boolean list property definition. Records are keyed to the
    /// property definition the item belongs to; deleting an item is logged by the property
    /// definition logger, as removing the item from its definition.
    /// </summary>
    public class EnumBoolItemLogger
    {
        private readonly EventLogger _logger;

        private readonly PropertyDefinitionLogger _propertyDefinitionLogger;

        public EnumBoolItemLogger(EventLogger logger, PropertyDefinitionLogger propertyDefinitionLogger)
        {
            _logger = logger;
            _propertyDefinitionLogger = propertyDefinitionLogger;
        }

        /// <summary>
        /// A new value of an item is logged as a change of the definition's row from the old value
        /// to the new one.
        /// </summary>
        public void LogValueChanging(Action action, IEnumBoolItem owner, IEnumBoolPropertyDefinition member, bool oldValue, bool newValue)
        {
            var propertyDefinitionName = member.Name;
            var oldValueText = oldValue.ToString();
            var newValueText = newValue.ToString();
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
        public void LogDeleting(Action<IEnumBoolPropertyDefinition, IEnumBoolItem> deletingAction, IEnumBoolItem owner, IEnumBoolPropertyDefinition member)
        {
            _propertyDefinitionLogger.LogRemovingEnumBoolItem(deletingAction, member, owner);
        }
    }
}
