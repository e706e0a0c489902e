/*
 * Exposes a color property value as a System.Drawing Color read from the proxy on each access;
 * Type tags the data so the base CompareTo places it among other types by enum order.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using System.Drawing;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class ColorPropertyValueData : PropertyValueData, IColorPropertyValueData
{
    private readonly ColorPropertyValueProxy _proxy;

    public ColorPropertyValueData(ColorPropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.Color;

    public Color Color => _proxy.Color;
}
