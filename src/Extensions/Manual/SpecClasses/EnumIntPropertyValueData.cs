/*
 * Exposes an integer enum-with-description item taken from the proxy's Item on each access; the
 * base class handles equality, null state and serialization, and Type marks it as EnumInt for
 * ordering.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Common.Values.EnumWithDescription;
using Welletec.Polynom.Common.Values.EnumWithDescription.Int;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class EnumIntPropertyValueData : PropertyValueData, IEnumIntPropertyValueData
{
    private readonly EnumPropertyValueIntProxy _proxy;
    public EnumIntPropertyValueData(
        EnumPropertyValueIntProxy proxy,
        bool needUseProxy,
        int hash,
        Guid signature) : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.EnumInt;

    /// <summary>
    /// Explicit implementation so code holding the general enum interface gets this item without
    /// knowing its int type.
    /// </summary>
    IEnumWithDescriptionItem IEnumWithDescriptionPropertyValueData.Value => Value;

    public IEnumIntItem Value => _proxy.Item;
}
