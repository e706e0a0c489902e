/*
 * Exposes a plain enum property value as the string of the proxy's current item; that string is
 * the raw value the base CompareTo orders same-typed data by.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class EnumPropertyValueData : PropertyValueData, IEnumPropertyValueData
{
    private readonly EnumPropertyValueProxy _proxy;

    public EnumPropertyValueData(EnumPropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.Enum;

    public string Value => _proxy.Item.Value;
}
