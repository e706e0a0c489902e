using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

/// <summary>
/// Common base that keeps the proxy, its hash, its signature and the proxy-use flag fixed at
/// construction.
/// </summary>
public abstract class PropertyValueData : IPropertyValueData
{
    protected PropertyValueData(PropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature)
    {
        NeedUseProxy = needUseProxy;
        Hash = hash;
        Signature = signature;
        Proxy = proxy;
    }
    
    
    /// <summary>
    /// These four values are set once in the constructor and have no setters.
    /// </summary>
    public bool NeedUseProxy { get; }
    public int Hash { get; }
    public Guid Signature { get; }
    public PropertyValueProxy Proxy { get; }
}
