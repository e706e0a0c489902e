/*
 * Exposes a string enum-with-description item from the proxy's Item on each access. The typed
 * Value returns IEnumStringItem, and an explicit member returns the same item through
 * IEnumWithDescriptionPropertyValueData.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Common.Values.EnumWithDescription;
using Welletec.Polynom.Common.Values.EnumWithDescription.String;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class EnumStringPropertyValueData : PropertyValueData, IEnumStringPropertyValueData
{
    private readonly EnumPropertyValueStringProxy _proxy;
    public EnumStringPropertyValueData(
        EnumPropertyValueStringProxy proxy,
        bool needUseProxy,
        int hash,
        Guid signature) : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.EnumString;

    /// <summary>
    /// Needed because C# does not let the typed property satisfy an interface member whose item
    /// type is wider.
    /// </summary>
    IEnumWithDescriptionItem IEnumWithDescriptionPropertyValueData.Value => Value;

    public IEnumStringItem Value => _proxy.Item;
}
