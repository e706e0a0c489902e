/*
 * Exposes a double property value with its range, tolerances, mode and unit, each read from the
 * proxy on access. The registry passed to the constructor is used only to turn the proxy's unit id
 * into a FullMdm measure unit.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecClasses;

public class DoublePropertyValueData : PropertyValueData, IDoublePropertyValueData
{
    private readonly DoublePropertyValueProxy _proxy;
    private readonly IFullMdmRegistry _registry;

    public DoublePropertyValueData(DoublePropertyValueProxy proxy, bool needUseProxy, int hash, Guid signature,
        IFullMdmRegistry registry) 
        : base(proxy, needUseProxy, hash, signature)
    {
        _proxy = proxy;
        _registry = registry;
    }

    public override PropertyType Type => PropertyType.Double;

    public double Value => _proxy.Value;

    public double MinValue => _proxy.MinValue;

    public double MaxValue => _proxy.MaxValue;

    public double LowerTolerance => _proxy.LowerTolerance;

    public double UpperTolerance => _proxy.UpperTolerance;

    /// <summary>
    /// Converts the proxy's Kind to the wrapper's DoublePropertyMode on every read.
    /// </summary>
    public DoublePropertyMode Mode => EnumConverter.ToDoublePropertyMode(_proxy.Kind);

    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureUnit MeasureUnit
    {
        get
        {
            // Looks the id up in the measurements model registry, casts the result to the
            // measurements unit type and wraps it through the registry's factory; the lookup and
            // wrapping repeat on each read.
            var id = _proxy.MeasureUnitId;
            var keel = (Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit)((IModelRegistry)_registry.PropertiesModelRegistry.MeasurementsModelRegistry).GetObject(id);
            return _registry.Factory.CreateMeasureUnit(keel);
        }
    }
}
