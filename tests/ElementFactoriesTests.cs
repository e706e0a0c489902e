using FullMdm.Example;
using Xunit;

namespace FullMdm.Tests;

public class ElementFactoriesTests
{
    [Fact]
    public void GroupFactoryHoldsTablesRowsAndViewpointTables()
    {
        using var host = FullMdmHost.Open();
        var bolts = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");

        bolts.HasElementFactory = true;
        var factory = bolts.ElementFactory;
        factory.Code = "EF";
        var table = factory.CreateElementFactoryTable("Hex bolts");
        table.Prefix = "HB";
        var row = table.CreateElementFactoryTableRow();
        var viewpointTable = row.CreateViewpointFactoryTable();
        viewpointTable.GroupName = "Models";
        var viewpointRow = viewpointTable.CreateViewpointFactoryTableRow();
        var template = factory.CreateTemplateViewpointTableDefinition();
        template.IsReverseOrder = true;

        Assert.Same(bolts, factory.Group);
        Assert.Same(table, Assert.Single(factory.ElementFactoryTables));
        Assert.Equal("Hex bolts", table.WrapperElementFactoryTable.Name);
        Assert.Equal("HB", table.Prefix);
        Assert.Same(factory, table.ElementFactory);
        Assert.Same(table, Assert.Single(table.ElementFactoryTableRows).ElementFactoryTable);
        Assert.Equal("Models", Assert.Single(row.ViewpointFactoryTables).GroupName);
        Assert.Same(viewpointTable, viewpointRow.ViewpointFactoryTable);
        Assert.Same(row, viewpointTable.ElementFactoryTableRow);
        Assert.True(Assert.Single(factory.TemplateViewpointTableDefinitions).IsReverseOrder);
        Assert.Same(factory, template.ElementFactory);
        Assert.StartsWith("EF.", table.AbsoluteCode);
    }

    [Fact]
    public void DeletingATableOrTheFactoryTakesWhatItHolds()
    {
        using var host = FullMdmHost.Open();
        var bolts = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        bolts.HasElementFactory = true;
        var factory = bolts.ElementFactory;
        var table = factory.CreateElementFactoryTable("Hex bolts");
        var row = table.CreateElementFactoryTableRow();
        var viewpointTable = row.CreateViewpointFactoryTable();

        table.Delete();
        Assert.Empty(factory.ElementFactoryTables);
        Assert.False(row.IsAlive());
        Assert.False(viewpointTable.IsAlive());

        bolts.HasElementFactory = false;
        Assert.False(factory.IsAlive());
        Assert.Null(bolts.ElementFactory);
    }

    [Fact(Skip = "Needs property definitions and values")]
    public void CoreSourcesGiveEachContractOnceAndLocationSourcesComeAndGo()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Bolt data");
        var bolt = objects.CreateConcept("Bolt", "BLT");
        bolt.CreatePropertySource(group.CreateDoublePropertyDefinition("Length", "LEN"));
        bolt.CreatePropertySource(group.CreateDoublePropertyDefinition("Diameter", "DIA"));
        var length = bolt.GetConceptPropertySource("LEN");
        var diameter = bolt.GetConceptPropertySource("DIA");
        var bolts = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        bolts.HasElementFactory = true;
        var factory = bolts.ElementFactory;
        var table = factory.CreateElementFactoryTable("Hex bolts");

        table.AddCoreContractPropertySource(length);
        table.AddCoreContractPropertySource(diameter);
        Assert.Equal(2, table.CoreContractPropertySources.Count);
        Assert.Same(bolt, Assert.Single(table.CoreContracts));

        factory.AddLocationContractPropertySource(length);
        factory.RemoveLocationContractPropertySource(length);
        Assert.Empty(factory.LocationContractPropertySources);
    }
}
