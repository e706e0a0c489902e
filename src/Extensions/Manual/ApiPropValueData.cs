/*
 * Holds a property type, a value hash and the raw value object, all set once by the constructor.
 */
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

public class ApiPropValueData
{
    public PropertyType PropertyType { get; }
    public object ValueData { get; }
    public ValueHash Hash { get; }
    public ApiPropValueData(PropertyType propertyType, ValueHash hash, object valueData)
    {
        PropertyType = propertyType;
        ValueData = valueData;
        Hash = hash;
    }
}
