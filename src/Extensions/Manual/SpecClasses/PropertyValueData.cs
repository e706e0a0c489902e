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

    public abstract PropertyType Type { get; }

    /// <summary>
    /// Data built from a proxy stands apart from any definition.
    /// </summary>
    public IPropertyDefinition Definition => null;

    public bool IsNull => Proxy == null;

    public byte[] ToBytes() => Proxy.ToBytes();

    /// <summary>
    /// Equal data has the same hash and signature; SameAs compares the values the proxies hold.
    /// </summary>
    public bool Equals(IPropertyValueData other) => other != null && Hash == other.Hash && Signature == other.Signature;

    public bool SameAs(IPropertyValueData other) => Equals(Proxy, other?.Proxy);

    /// <summary>
    /// Data of different types is ordered by type; data of one type by its raw value, or by the
    /// proxy's text where the value is not comparable.
    /// </summary>
    public int CompareTo(IPropertyValueData other) => other == null ? 1 : Type != other.Type ? Type.CompareTo(other.Type) : Comparer<object>.Default.Compare(RawValue(this), RawValue(other));

    public int CompareTo(object obj) => CompareTo(obj as IPropertyValueData);

    private static object RawValue(IPropertyValueData data) => data switch
    {
        IBooleanPropertyValueData d => d.Value,
        IDateTimePropertyValueData d => d.Value,
        IDoublePropertyValueData d => d.Value,
        IGuidPropertyValueData d => d.Value,
        IIntegerPropertyValueData d => d.Value,
        IStringPropertyValueData d => d.Value,
        IEnumPropertyValueData d => d.Value,
        _ => data.Proxy?.ToString()
    };
}
