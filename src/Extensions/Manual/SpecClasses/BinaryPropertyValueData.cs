/*
 * Exposes a binary property value, reading bytes and size from the proxy on each access; equality,
 * null state and serialization come from the PropertyValueData base.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class BinaryPropertyValueData : PropertyValueData, IBinaryPropertyValueData
{
    private readonly BinaryPropertyValueProxy _proxy;

    public BinaryPropertyValueData(BinaryPropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.Binary;

    public byte[] Value => _proxy.Value;

    /// <summary>
    /// Emptiness is judged by the proxy's Size alone, so this check does not need to fetch the byte
    /// array.
    /// </summary>
    public bool IsEmpty => _proxy.Size == 0;

    public void Dispose()
    {
    }
}
