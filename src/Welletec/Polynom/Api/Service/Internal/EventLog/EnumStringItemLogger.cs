using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of the items of a string list property definition.
    /// </summary>
    public class EnumStringItemLogger : EnumItemLogger<IEnumStringItem, IEnumStringPropertyDefinition, string>
    {
        public EnumStringItemLogger(EventLogger logger, PropertyDefinitionLogger propertyDefinitionLogger)
            : base(logger, propertyDefinitionLogger.LogRemovingEnumStringItem)
        {
        }
    }
}
