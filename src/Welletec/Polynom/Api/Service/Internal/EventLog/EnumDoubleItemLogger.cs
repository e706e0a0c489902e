/*
 * Logs value changes of the items of a real number list property definition, writing each old and
 * new value with the invariant culture and handing item deletion to the property definition
 * logger.
 */
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;
using System.Globalization;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of the items of a real number list property definition.
    /// </summary>
    public class EnumDoubleItemLogger : EnumItemLogger<IEnumDoubleItem, IEnumDoublePropertyDefinition, double>
    {
        public EnumDoubleItemLogger(EventLogger logger, PropertyDefinitionLogger propertyDefinitionLogger)
            : base(logger, propertyDefinitionLogger.LogRemovingEnumDoubleItem)
        {
        }

        protected override string FormatValue(double value)
        {
            // The invariant culture keeps the log text the same on every machine: 2.5 is written
            // as "2.5", never "2,5" under a culture that uses a decimal comma.
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
