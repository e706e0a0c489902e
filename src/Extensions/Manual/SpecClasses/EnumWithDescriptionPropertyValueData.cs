/*
 * Abstract base for enum-with-description property data: its constructor only forwards proxy,
 * flag, hash and signature to PropertyValueData, and each derived class must supply the item that
 * Value returns.
 */
using Welletec.Polynom.Common.Values.EnumWithDescription;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public abstract class EnumWithDescriptionPropertyValueData : PropertyValueData, IEnumWithDescriptionPropertyValueData
{
    protected EnumWithDescriptionPropertyValueData(
        PropertyValueProxy proxy,
        bool needUseProxy,
        int hash,
        Guid signature) : base(proxy, needUseProxy, hash, signature)
    {
        
    }
        
    public abstract IEnumWithDescriptionItem Value { get; }
    
}
