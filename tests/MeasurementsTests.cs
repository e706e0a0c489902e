using FullMdm.Example;
using Xunit;

namespace FullMdm.Tests;

public class MeasurementsTests
{
    // The event log names the current user through the security registry, which is not in the stand-in yet.
    internal static FullMdmHost Open()
    {
        var host = FullMdmHost.Open();
        host.Registry.EventLoggersSource.IsLoggingEnabled = false;
        return host;
    }

    [Fact]
    public void MeasureEntityWithUnitsConvertsBetweenThem()
    {
        using var host = Open();
        var objects = host.Session.Objects;

        var length = objects.CreateMeasureEntity("Length", code: "LEN", description: "Distance");
        var metre = length.CreateMeasureUnit("Metre", designation: "m", code: "M");
        var millimetre = length.CreateMeasureUnit("Millimetre", fromBasicFactor: 1000, designation: "mm", code: "MM");

        Assert.Contains(objects.AllMeasureEntities, e => e.Name == "Length" && e.Code == "LEN" && e.Description == "Distance");
        Assert.Equal(new[] { "Metre", "Millimetre" }, length.Units.Select(u => u.Name));
        Assert.True(metre.IsBasic);
        Assert.Equal("Metre", length.BasicUnit.Name);
        Assert.Equal("mm", millimetre.Designation);
        Assert.Equal(1000, millimetre.FromBasicFactor);
        Assert.Equal(2500, length.Convert(metre, millimetre, 2.5));
        Assert.Equal(2.5, millimetre.ConvertTo(metre, 2500));
        Assert.Equal("Length", millimetre.MeasureEntity.Name);
    }
}
