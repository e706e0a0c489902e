/*
 * Exposes a rich text property value: Value returns the proxy's RTF string and ToPlainText returns
 * the proxy's own plain-text form, so no conversion happens in this class.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class RtfPropertyValueData : PropertyValueData, IRtfPropertyValueData
{
    private readonly RtfPropertyValueProxy _proxy;

    public RtfPropertyValueData(RtfPropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.Rtf;

    public string Value => _proxy.Value;

    /// <summary>
    /// Each call reads the proxy again; nothing is cached here.
    /// </summary>
    public string ToPlainText() => _proxy.PlainText;
}
