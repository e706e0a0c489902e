/*
 * Exposes a double enum-with-description item, read from the proxy's Item on each access. Like the
 * other typed enum classes it derives from PropertyValueData directly and satisfies the shared
 * enum interface with an explicit member.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Common.Values.EnumWithDescription;
using Welletec.Polynom.Common.Values.EnumWithDescription.Double;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class EnumDoublePropertyValueData : PropertyValueData, IEnumDoublePropertyValueData
{
    private readonly EnumPropertyValueDoubleProxy _proxy;
    public EnumDoublePropertyValueData(
        EnumPropertyValueDoubleProxy proxy,
        bool needUseProxy,
        int hash,
        Guid signature) : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.EnumDouble;

    /// <summary>
    /// Forwards to the typed Value, so both views return the same item from the proxy.
    /// </summary>
    IEnumWithDescriptionItem IEnumWithDescriptionPropertyValueData.Value => Value;

    public IEnumDoubleItem Value => _proxy.Item;
}
