/*
 * Exposes an integer property value read from its proxy; Value is the raw value the base CompareTo
 * orders same-typed data by, while equality relies on hash and signature.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class IntegerPropertyValueData : PropertyValueData, IIntegerPropertyValueData
{
    private readonly IntegerPropertyValueProxy _proxy;

    public IntegerPropertyValueData(IntegerPropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.Integer;

    public int Value => _proxy.Value;
}
