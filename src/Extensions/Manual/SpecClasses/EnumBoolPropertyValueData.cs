/*
 * Exposes a boolean enum-with-description item read from the proxy on each access. It derives from
 * PropertyValueData directly rather than the abstract EnumWithDescriptionPropertyValueData, and
 * meets the shared interface through an explicit member.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using Welletec.Polynom.Common.Values.EnumWithDescription;
using Welletec.Polynom.Common.Values.EnumWithDescription.Bool;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class EnumBoolPropertyValueData : PropertyValueData, IEnumBoolPropertyValueData
{
    private readonly EnumPropertyValueBoolProxy _proxy;
    public EnumBoolPropertyValueData(
        EnumPropertyValueBoolProxy proxy,
        bool needUseProxy,
        int hash,
        Guid signature) : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.EnumBool;
    
    /// <summary>
    /// Callers using the general interface get the same item, typed as IEnumWithDescriptionItem.
    /// </summary>
    IEnumWithDescriptionItem IEnumWithDescriptionPropertyValueData.Value => Value;

    public IEnumBoolItem Value => _proxy.Item;
}
