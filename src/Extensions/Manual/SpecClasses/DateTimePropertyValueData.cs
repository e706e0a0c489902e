/*
 * Exposes a date-time property value read from its proxy; Value is the raw value the base
 * CompareTo orders same-typed data by.
 */
using PropertyType = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyType;
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class DateTimePropertyValueData : PropertyValueData, IDateTimePropertyValueData
{
    private readonly DateTimePropertyValueProxy _proxy;

    public DateTimePropertyValueData(DateTimePropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
    }

    public override PropertyType Type => PropertyType.DateTime;

    public DateTime Value => _proxy.Value;

    /// <summary>
    /// Whether the time part matters comes from the proxy as a separate flag; Value is returned as
    /// the proxy gives it, not trimmed here when this is false.
    /// </summary>
    public bool UseTime => _proxy.UseTime;
}
