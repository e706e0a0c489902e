/*
 * Exposes an image property value as raw bytes from the proxy, shaped like the binary data class
 * but tagged with the Image type.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class ImagePropertyValueData : PropertyValueData, IImagePropertyValueData
{
    private readonly ImagePropertyValueProxy _proxy;

    public ImagePropertyValueData(ImagePropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.Image;
    public void Dispose()
    {
        
    }

    public byte[] Value => _proxy.Value;

    /// <summary>
    /// Uses the proxy's Size, so checking emptiness does not fetch the byte array.
    /// </summary>
    public bool IsEmpty => _proxy.Size == 0;
}
