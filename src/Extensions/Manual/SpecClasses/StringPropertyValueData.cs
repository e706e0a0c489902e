/*
 * Exposes a string property value read from its proxy; Value is the raw value the base CompareTo
 * orders same-typed data by, which for strings means string's culture-sensitive CompareTo.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class StringPropertyValueData : PropertyValueData, IStringPropertyValueData
{
    private readonly StringPropertyValueProxy _proxy;
    public StringPropertyValueData(StringPropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.String;

    public string Value => _proxy.Value;
}
