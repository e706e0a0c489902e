/*
 * Exposes a boolean property value read from its proxy on each access; the base class decides
 * equality by hash and signature, and orders same-typed data by this Value.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class BooleanPropertyValueData : PropertyValueData, IBooleanPropertyValueData
{
    private readonly BooleanPropertyValueProxy _proxy;

    public BooleanPropertyValueData(BooleanPropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.Boolean;

    public bool Value => _proxy.Value;
}
