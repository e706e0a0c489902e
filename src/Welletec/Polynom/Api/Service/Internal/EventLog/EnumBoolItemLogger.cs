using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of the items of a boolean list property definition.
    /// </summary>
    public class EnumBoolItemLogger : EnumItemLogger<IEnumBoolItem, IEnumBoolPropertyDefinition, bool>
    {
        public EnumBoolItemLogger(EventLogger logger, PropertyDefinitionLogger propertyDefinitionLogger)
            : base(logger, propertyDefinitionLogger.LogRemovingEnumBoolItem)
        {
        }
    }
}
