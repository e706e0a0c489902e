using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;
using System;
using System.Globalization;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of the items of a real number list property definition. Records are keyed to the
    /// property definition the item belongs to; deleting an item is logged by the property
    /// definition logger, as removing the item from its definition.
    /// </summary>
    public class EnumDoubleItemLogger
    {
        private readonly EventLogger _logger;

        private readonly PropertyDefinitionLogger _propertyDefinitionLogger;

        public EnumDoubleItemLogger(EventLogger logger, PropertyDefinitionLogger propertyDefinitionLogger)
        {
            _logger = logger;
            _propertyDefinitionLogger = propertyDefinitionLogger;
        }

        /// <summary>
        /// A new value of an item is logged as a change of the definition's row from the old value
        /// to the new one.
        /// </summary>
        public void LogValueChanging(Action action, IEnumDoubleItem owner, IEnumDoublePropertyDefinition member, double oldValue, double newValue)
        {
            var propertyDefinitionName = member.Name;
            var oldValueText = oldValue.ToString(CultureInfo.InvariantCulture);
            var newValueText = newValue.ToString(CultureInfo.InvariantCulture);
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
        public void LogDeleting(Action<IEnumDoublePropertyDefinition, IEnumDoubleItem> deletingAction, IEnumDoubleItem owner, IEnumDoublePropertyDefinition member)
        {
            _propertyDefinitionLogger.LogRemovingEnumDoubleItem(deletingAction, member, owner);
        }
    }
}
