using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class LinksTests
{
    private static (FullMdmHost Host, ILinkDefinition Definition, IGroup Bolts, IGroup Nuts) OpenWithDefinition(
        LinkEndMultiplicity? sourceMultiplicity = null, LinkEndMultiplicity? destinationMultiplicity = null)
    {
        var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var definition = objects.LinkDefCatalog.CreateLinkDefGroup("Assembly")
            .CreateLinkDefinition("Bolts", "Nuts", sourceMultiplicity, destinationMultiplicity);
        return (host, definition, catalog.CreateGroup("Bolts"), catalog.CreateGroup("Nuts"));
    }

    // 14. Link definitions
    [Fact]
    public void LinkDefinitionIsMadeInAGroupWithTwoEnds()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var group = objects.LinkDefCatalog.CreateLinkDefGroup("Assembly");
        var subGroup = group.CreateLinkDefGroup("Fasteners");
        var definition = subGroup.CreateLinkDefinition("Bolts", "Nuts", LinkEndMultiplicity.ZeroOrOne, LinkEndMultiplicity.OneOrMany);
        definition.Code = "BoltNut";
        definition.Source.Code = "Bolt";

        Assert.Contains(objects.LinkDefCatalog.LinkDefGroups, g => g.Name == "Assembly");
        Assert.Equal("Assembly", subGroup.ParentGroup.Name);
        Assert.Same(definition, Assert.Single(subGroup.LinkDefinitions));
        Assert.Contains(definition, objects.AllLinkDefinitions);
        Assert.Equal("Bolts", definition.Source.Name);
        Assert.Equal(LinkEndMultiplicity.ZeroOrOne, definition.Source.Multiplicity);
        Assert.Equal(LinkEndMultiplicity.OneOrMany, definition.Destination.Multiplicity);
        Assert.False(definition.Source.IsMultiple);
        Assert.True(definition.Destination.IsMultiple);
        Assert.Same(definition.Destination, definition.Source.OtherEnd);
        Assert.Same(definition, objects.GetByCode<ILinkDefinition>("BoltNut"));
        Assert.Equal("BoltNut.Bolt", definition.Source.AbsoluteCode);
    }
}
