/*
 * Exposes the optical parameters of an optic property value as doubles, each read from the proxy
 * on access. No range is checked or converted here, so the numbers come back exactly as the proxy
 * holds them, and the Optic type tag drives the base ordering across types.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class OpticPropertyValueData : PropertyValueData, IOpticPropertyValueData
{
    private readonly OpticalPropertyValueProxy _proxy;
    
    public OpticPropertyValueData(OpticalPropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.Optic;

    public double Ambient => _proxy.Ambient;

    public double Diffuse => _proxy.Diffuse;

    public double Transparency => _proxy.Transparency;

    public double Specularity => _proxy.Specularity;

    public double Shininess => _proxy.Shininess;

    public double Emission => _proxy.Emission;
}
