/*
 * Covers measure entities and their units. Each unit stores a factor and an offset from the
 * entity's basic unit, and conversions pass through that basic unit. Further tests find entities
 * and units by code. They also attach an entity to double property definitions, either directly or
 * through an async change, and read usage statistics.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class MeasurementsTests
{
    [Fact]
    public void MeasureEntityWithUnitsConvertsBetweenThem()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var length = objects.CreateMeasureEntity("Length");
        var metre = length.CreateMeasureUnit("Metre");
        // The first unit created becomes the basic unit. Millimetre is 1000 per metre, so 2.5 m
        // converts to 2.5 * 1000 = 2500 mm and back.
        var millimetre = length.CreateMeasureUnit("Millimetre", fromBasicFactor: 1000);

        Assert.Contains(length, objects.AllMeasureEntities);
        Assert.Equal(new[] { metre, millimetre }, length.Units);
        Assert.Same(metre, length.BasicUnit);
        Assert.Equal(2500, length.Convert(metre, millimetre, 2.5));
        Assert.Equal(2.5, millimetre.ConvertTo(metre, 2500));
    }

    [Fact]
    public void ConversionAppliesOffsetBothWaysAndPassesThroughWithoutTarget()
    {
        using var host = FullMdmHost.Open();
        var temperature = host.Session.Objects.CreateMeasureEntity("Temperature");
        var celsius = temperature.CreateMeasureUnit("Celsius");
        // Celsius is the basic unit here. Fahrenheit is value * 1.8 + 32 and Kelvin is value +
        // 273.15. So 212 °F goes back to (212 - 32) / 1.8 = 100 °C and on to 373.15 K.
        var fahrenheit = temperature.CreateMeasureUnit("Fahrenheit", fromBasicFactor: 1.8, fromBasicOffset: 32);
        var kelvin = temperature.CreateMeasureUnit("Kelvin", fromBasicOffset: 273.15);

        // The third argument is the decimal precision of the comparison, since factors like 1.8
        // leave binary rounding.
        Assert.Equal(212, celsius.ConvertTo(fahrenheit, 100), 9);
        Assert.Equal(100, fahrenheit.ConvertTo(celsius, 212), 9);
        Assert.Equal(373.15, fahrenheit.ConvertTo(kelvin, 212), 9);
        // A null target unit returns the value unchanged.
        Assert.Equal(42, kelvin.ConvertTo(null, 42));

        temperature.BasicUnit = kelvin;
        Assert.True(kelvin.IsBasic);
        Assert.False(celsius.IsBasic);
        // The units count from the new basic unit; conversions between them stay as they were.
        Assert.Equal((1, 0), (kelvin.FromBasicFactor, kelvin.FromBasicOffset));
        // Celsius now holds an offset from Kelvin, so 373.15 in the basic unit reads as 100.
        Assert.Equal(100, celsius.ConvertFromBasicUnit(373.15), 9);
        Assert.Equal(212, celsius.ConvertTo(fahrenheit, 100), 9);
    }

    [Fact]
    public void EntitiesAndUnitsAreFoundByCode()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var mass = objects.CreateMeasureEntity("Mass", code: "MASS");
        mass.CreateMeasureUnit("Gram", fromBasicFactor: 1000, code: "G");

        // GetByCode returns the library's own measure interfaces, so the entity is compared
        // through WrapperMeasureEntity on both sides.
        Assert.Same(mass.WrapperMeasureEntity, objects.GetByCode<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureEntity>("MASS").WrapperMeasureEntity);
        Assert.Equal("Gram", objects.GetByCode<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IMeasureUnit>("G").Name);
    }

    [Fact]
    public void DoubleDefinitionMadeWithoutAMeasureEntityTakesOneLater()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Sizes");
        var length = objects.CreateMeasureEntity("Length");
        var metre = length.CreateMeasureUnit("Metre");
        var width = group.CreateDoublePropertyDefinition("Width", "WID");
        var height = group.CreateDoublePropertyDefinition("Height", "HGT");
        var depth = group.CreateDoublePropertyDefinition("Depth", "DPT");
        var element = objects.CreateReference("Parts").CreateCatalog("Bolts").CreateGroup("Bolts").CreateElement("M8");
        // Width gets an owner property before its entity is set, and setting MeasureEntity
        // afterwards still succeeds.
        element.CreateOwnProperty(width);

        width.MeasureEntity = length;
        // The async change takes the entity and a unit, and the unit may be null.
        Run(height.ChangeMeasureEntityAsync(length, metre));
        Run(depth.ChangeMeasureEntityAsync(length, null));

        Assert.Equal(new[] { "Length", "Length", "Length" }, new[] { width, height, depth }.Select(d => d.MeasureEntity.Name));
        // The edit record names the entities.
        width.MeasureEntity = objects.CreateMeasureEntity("Mass");
        // The record message lists the definition, then the old entity, then the new one.
        Assert.Single(objects.EventLogRoot.FindEventRecordsContainsMessage("Width; Length; Mass"));
    }

    private static void Run(IAsyncOperation operation)
    {
        operation.Start();
        operation.Wait();
        operation.RethrowException();
    }

    [Fact]
    public void StatisticsOfAnEntityAndAUnitCountWhatUsesThem()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var length = objects.CreateMeasureEntity("Length");
        var metre = length.CreateMeasureUnit("Metre");
        var millimetre = length.CreateMeasureUnit("Millimetre", fromBasicFactor: 1000);
        var size = objects.PropDefCatalog.CreatePropDefGroup("Sizes").CreateDoublePropertyDefinition("Size", "SIZE", length);
        var element = objects.CreateReference("Parts").CreateCatalog("Bolts").CreateGroup("Bolts").CreateElement("M8");
        // The value is stored in millimetres, which is why millimetre, not metre, counts an owner.
        element.AssignPropertyValue(size, null, size.CreateDoublePropertyValueSimpleData(40, millimetre));

        // Entity statistics count three things: its units, the definitions using it, and the
        // owners holding values in it. An unused unit has no entries at all.
        Assert.Equal(new[] { ("Units", 2), ("Property definitions", 1), ("Owners", 1) }, length.Statistic.Select(i => (i.Message, i.Count)));
        Assert.Equal(new[] { ("Owners", 1) }, millimetre.Statistic.Select(i => (i.Message, i.Count)));
        Assert.Empty(metre.Statistic);
    }
}
