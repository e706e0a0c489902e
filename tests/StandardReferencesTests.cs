using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Xunit;

namespace FullMdm.Tests;

public class StandardReferencesTests
{
    [Fact]
    public void ReferenceHoldsCatalogsAndGroups()
    {
        using var host = MeasurementsTests.Open();
        var objects = host.Session.Objects;

        var reference = objects.CreateReference("Parts", iconCode: 3);
        var catalog = reference.CreateCatalog("Fasteners", isEntry: true);
        var bolts = catalog.CreateGroup("Bolts");
        var hexBolts = bolts.CreateGroup("Hex bolts");

        Assert.Contains(objects.AllReferences, r => r.Name == "Parts" && r.IconCode == 3);
        Assert.Equal("Fasteners", Assert.Single(reference.Catalogs).Name);
        Assert.True(catalog.IsEntry);
        Assert.Single(reference.Entries);
        Assert.Equal("Bolts", Assert.Single(catalog.Groups).Name);
        Assert.Equal("Bolts", hexBolts.ParentGroup.Name);
        Assert.Equal("Fasteners", hexBolts.ParentCatalog.Name);
    }

    [Fact]
    public void ElementIsCreatedMovedCopiedAndDeleted()
    {
        using var host = MeasurementsTests.Open();
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var nuts = catalog.CreateGroup("Nuts");

        var element = bolts.CreateElement("M8x40", protection: Protection.None);
        Assert.Equal("M8x40", Assert.Single(bolts.Elements).Name);
        Assert.True(catalog.Contains(element));

        element.OwnerGroup = nuts;
        Assert.Empty(bolts.Elements);
        Assert.Equal("Nuts", element.OwnerGroup.Name);

        var copy = element.CopyTo(bolts, "M8x50");
        Assert.Equal("M8x50", Assert.Single(bolts.Elements).Name);
        Assert.Equal("Bolts", copy.OwnerGroup.Name);

        element.Delete();
        Assert.False(element.IsAlive());
        Assert.Empty(nuts.Elements);
    }
}
