using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of the items of a integer list property definition.
    /// </summary>
    public class EnumIntItemLogger : EnumItemLogger<IEnumIntItem, IEnumIntPropertyDefinition, int>
    {
        public EnumIntItemLogger(EventLogger logger, PropertyDefinitionLogger propertyDefinitionLogger)
            : base(logger, propertyDefinitionLogger.LogRemovingEnumIntItem)
        {
        }
    }
}
