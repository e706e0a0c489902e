/*
 * Exposes a set property value as a list of item strings taken from the proxy's SetItems.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class SetPropertyValueData : PropertyValueData, ISetPropertyValueData
{
    private readonly SetPropertyValueProxy _proxy;

    public SetPropertyValueData(SetPropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.Set;

    /// <summary>
    /// Builds a new list on every read, in SetItems order, so changing the returned list leaves the
    /// proxy untouched.
    /// </summary>
    public IList<string> Values => _proxy.SetItems.Select(item => item.Value).ToList();
}
