using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Xunit;

namespace FullMdm.Tests;

public class StandardReferencesTests
{
    [Fact]
    public void ReferenceHoldsCatalogsAndGroups()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var reference = objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners", isEntry: true);
        var bolts = catalog.CreateGroup("Bolts");
        var hexBolts = bolts.CreateGroup("Hex bolts");

        Assert.Contains(objects.AllReferences, r => r.Name == "Parts");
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
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var nuts = catalog.CreateGroup("Nuts");

        var element = bolts.CreateElement("M8x40", protection: Protection.None);
        Assert.Equal("M8x40", Assert.Single(bolts.Elements).Name);
        Assert.True(catalog.Contains(element));
        Assert.True(bolts.Contains(element));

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

    [Fact]
    public void GroupMovesOnlyWhereItMayAndCopiesItsStructure()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var fasteners = reference.CreateCatalog("Fasteners");
        var tools = reference.CreateCatalog("Tools");
        var bolts = fasteners.CreateGroup("Bolts");
        var hexBolts = bolts.CreateGroup("Hex bolts");
        hexBolts.CreateElement("M8x40");

        Assert.False(bolts.CanMoveTo(hexBolts));
        Assert.False(bolts.MoveTo(hexBolts));
        Assert.False(bolts.MoveTo(null));
        Assert.True(bolts.MoveTo(tools));
        Assert.Empty(fasteners.Groups);
        Assert.Equal("Tools", hexBolts.ParentCatalog.Name);

        var copy = bolts.CopyTo(fasteners, "Bolts 2", ClassificationCopyingOptions.Structure | ClassificationCopyingOptions.Elements);
        Assert.Equal("Bolts 2", Assert.Single(fasteners.Groups).Name);
        Assert.Equal("M8x40", Assert.Single(Assert.Single(copy.Groups).Elements).Name);
    }

    [Fact]
    public void ElementInTwoGroupsIsRemovedFromOneAndDeletedFromTheLast()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var standard = catalog.CreateGroup("Standard");
        var element = bolts.CreateElement("M8x40");

        var item = standard.AddElement(element);
        Assert.Equal("Standard", item.MultiGroup.Name);
        Assert.Equal(2, element.ParentGroups.Count);
        Assert.Single(standard.MultiCatalogedItems);

        Assert.True(bolts.RemoveElement(element));
        Assert.True(element.IsAlive());
        Assert.Equal("Standard", element.OwnerGroup.Name);
        Assert.Empty(standard.MultiCatalogedItems);

        Assert.True(standard.RemoveElement(element));
        Assert.False(element.IsAlive());
    }

    [Fact]
    public void ReferenceCopyCarriesTheStructureAsked()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var reference = objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        catalog.CreateGroup("Bolts").CreateElement("M8x40");

        var copy = reference.Copy("Parts 2", ClassificationCopyingOptions.Structure);
        Assert.Equal("Bolts", Assert.Single(Assert.Single(copy.Catalogs).Groups).Name);
        Assert.Empty(copy.Catalogs[0].Groups[0].Elements);
    }

    [Fact]
    public void SimilarNameIsAnotherElementWithTheSameNameCaseIncluded()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var bolts = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        var first = bolts.CreateElement("M8x40");
        var second = bolts.CreateElement("M8x50");

        Assert.True(objects.CheckSimilarName(second, "M8x40"));
        Assert.False(objects.CheckSimilarName(first, "M8x40"));
        Assert.False(objects.CheckSimilarName(second, "m8x40"));
    }
}
