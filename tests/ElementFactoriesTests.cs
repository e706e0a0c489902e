/*
 * Checks how a group's element factory holds its tables, rows, viewpoint tables and template
 * definitions, and what deleting them removes. Each test opens its own FullMdmHost and builds a
 * reference, catalog and group chain. It turns HasElementFactory on before reading ElementFactory,
 * and the deletion test shows the factory is gone once that flag is cleared. Further tests cover
 * core and location contract property sources, contracts and values held by rows and by viewpoint
 * rows, and per-user table settings and appointed concepts on a factory table.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Xunit;

namespace FullMdm.Tests;

public class ElementFactoriesTests
{
    [Fact]
    public void GroupFactoryHoldsTablesRowsAndViewpointTables()
    {
        using var host = FullMdmHost.Open();
        var bolts = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");

        // Setting this flag is what gives the group a factory; the deletion test shows
        // ElementFactory reads null once the flag is cleared again.
        bolts.HasElementFactory = true;
        var factory = bolts.ElementFactory;
        // The factory code becomes the prefix of its tables' absolute codes, which the last
        // assertion checks as a start of "EF.".
        factory.Code = "EF";
        var table = factory.CreateElementFactoryTable("Hex bolts");
        var row = table.CreateElementFactoryTableRow();
        var viewpointTable = row.CreateViewpointFactoryTable();
        var template = factory.CreateTemplateViewpointTableDefinition();

        Assert.Same(bolts, factory.Group);
        // Assert.Single checks that exactly one item is present and returns it, so each line
        // proves the collection holds only the object just created, as the same instance.
        Assert.Same(table, Assert.Single(factory.ElementFactoryTables));
        Assert.Same(row, Assert.Single(table.ElementFactoryTableRows));
        Assert.Same(viewpointTable, Assert.Single(row.ViewpointFactoryTables));
        Assert.Same(template, Assert.Single(factory.TemplateViewpointTableDefinitions));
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

        // Deleting a table cascades: its rows and their viewpoint tables stop being alive, not
        // merely detached from the table.
        table.Delete();
        Assert.Empty(factory.ElementFactoryTables);
        Assert.False(row.IsAlive());
        Assert.False(viewpointTable.IsAlive());

        // Clearing the flag deletes the factory itself, so the held factory reference is dead and
        // the group's property becomes null.
        bolts.HasElementFactory = false;
        Assert.False(factory.IsAlive());
        Assert.Null(bolts.ElementFactory);
    }

    [Fact]
    public void CoreSourcesGiveEachContractOnceAndLocationSourcesComeAndGo()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Bolt data");
        var bolt = objects.CreateConcept("Bolt", "BLT");
        // Each definition becomes a property source on the concept and is then fetched back by its
        // code, for use as a contract property source of the table.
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
        // Two sources of the same concept count as two sources but give a single core contract,
        // since CoreContracts lists concepts, not sources.
        Assert.Equal(2, table.CoreContractPropertySources.Count);
        Assert.Same(bolt, Assert.Single(table.CoreContracts));

        // Adding and then removing the same source leaves the factory's location source list
        // empty, so removal undoes the addition.
        factory.AddLocationContractPropertySource(length);
        factory.RemoveLocationContractPropertySource(length);
        Assert.Empty(factory.LocationContractPropertySources);
    }

    [Fact]
    public void RowsHoldTheirOwnContractsAndValues()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var marking = objects.PropDefCatalog.CreatePropDefGroup("Bolt data").CreateStringPropertyDefinition("Marking", "MRK");
        var bolt = objects.CreateConcept("Bolt", "BLT");
        bolt.CreatePropertySource(marking);
        var bolts = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        bolts.HasElementFactory = true;
        var row = bolts.ElementFactory.CreateElementFactoryTable("Hex bolts").CreateElementFactoryTableRow();
        var viewpointRow = row.CreateViewpointFactoryTable().CreateViewpointFactoryTableRow();

        // The row realizes the concept first, and the value is then assigned with the definition,
        // the contract it comes through and the value data; the viewpoint row does the same with
        // its own value.
        row.RealizeContract(bolt);
        row.AssignPropertyValue(marking, bolt, marking.CreateStringPropertyValueData("M8"));
        viewpointRow.RealizeContract(bolt);
        viewpointRow.AssignPropertyValue(marking, bolt, marking.CreateStringPropertyValueData("Front"));

        Assert.Same(bolt, Assert.Single(row.RealizedContracts));
        // GetPropertyValue by code returns general value data, cast to the string form to read its
        // text.
        Assert.Equal("M8", ((IStringPropertyValueData)row.GetPropertyValue("MRK")).Value);
        Assert.Contains(row.Properties, p => p.Definition == marking && p.Value != null);
        Assert.Equal("Front", ((IStringPropertyValueData)viewpointRow.GetProperty("MRK", bolt).Value).Value);
        Assert.Empty(row.Scopes);
        // Adding the marking source as a core contract source of the row's own table makes the
        // row's value appear as its single core property.
        row.ElementFactoryTable.AddCoreContractPropertySource(bolt.GetConceptPropertySource("MRK"));
        Assert.Equal("M8", ((IStringPropertyValueData)Assert.Single(row.CoreProperties).Value).Value);
        // DerealizeContract returns true here and removes the row's value for that contract, while
        // the viewpoint row keeps "Front", so the two hold separate contracts and values.
        Assert.True(row.DerealizeContract(bolt));
        Assert.Null(row.GetPropertyValue("MRK"));
        Assert.Equal("Front", ((IStringPropertyValueData)viewpointRow.GetPropertyValue("MRK")).Value);
    }

    [Fact]
    public void FactoryTableKeepsItsOwnAndItsUsersTableSettingsAndAppointsConcepts()
    {
        using var host = FullMdmHost.Open();
        var bolts = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        bolts.HasElementFactory = true;
        var table = bolts.ElementFactory.CreateElementFactoryTable("Hex bolts");
        var user = host.Session.SecurityManager.CreateUser("petrov", "secret", false);

        // A new factory table starts with its own overridden settings and no per-user settings;
        // creating settings for a user lists that user, while the session's current user still has
        // none of its own.
        Assert.True(table.TableSettings.IsOverridden);
        Assert.Null(table.GetTableSettingsForUser(user));
        var settings = table.CreateTableSettingsForUser(user);
        Assert.Same(settings, table.GetTableSettingsForUser(user));
        Assert.Same(user, Assert.Single(table.UsersWithOwnTableSettings));
        Assert.False(table.TableSettingsAreOverriddenForCurrentUser);
        // AddAppointedConcept returns the appointment, which is then the single entry of
        // EffectiveAppointedConcepts.
        var appointed = table.AddAppointedConcept(host.Session.Objects.CreateConcept("Bolt", "BLT"));
        Assert.Same(appointed, Assert.Single(table.EffectiveAppointedConcepts));
    }
}
