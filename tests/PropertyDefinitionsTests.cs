/*
 * Covers property definitions in the property definition catalog. The tests create every kind in a
 * group and read the known definitions. They move groups and definitions, keep codes unique, edit
 * enum items and change types. They also check where definitions are used and their statistics.
 * The last test builds a table definition whose columns are definitions added as property sources
 * and fills table values on elements. It then checks column uniqueness, formulas appointed to
 * columns and the bytes a table value writes.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Xunit;

namespace FullMdm.Tests;

public class PropertyDefinitionsTests
{
    [Fact]
    public void GroupHoldsEveryKindOfPropertyDefinition()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Sizes");

        var text = group.CreateStringPropertyDefinition("Label", "LBL", "a label");
        group.CreateIntegerPropertyDefinition("Count", "CNT");
        group.CreateDoublePropertyDefinition("Length", "LEN");
        group.CreateBooleanPropertyDefinition("Ready", "RDY");
        group.CreateDateTimePropertyDefinition("Made", "MADE");
        group.CreateGuidPropertyDefinition("Key", "KEY");
        group.CreateBinaryPropertyDefinition("Blob", "BLOB");
        group.CreateImagePropertyDefinition("Picture", "PIC");
        group.CreateRtfPropertyDefinition("Notes", "RTF");
        group.CreateColorPropertyDefinition("Paint", "CLR");
        group.CreateOpticPropertyDefinition("Gloss", "OPT");
        // Duplicate items are dropped: a, b, a gives the items a and b.
        var kind = group.CreateEnumPropertyDefinition("Kind", "KND", items: new[] { "a", "b", "a" });
        var set = group.CreateSetPropertyDefinition("Tags", "TAG", items: new[] { "x", "y" });
        var sizes = group.CreateEnumIntPropertyDefinition("Size", "SZ");
        sizes.AddItem(1, "small");
        group.CreateEnumDoublePropertyDefinition("Ratio", "RAT");
        group.CreateEnumBoolPropertyDefinition("Flag", "FLG");
        group.CreateEnumStringPropertyDefinition("Grade", "GRD");

        // Seventeen definitions were created above, one per call, including the enum kinds with
        // descriptions.
        Assert.Equal(17, group.PropertyDefinitions.Count);
        Assert.Equal("a label", text.Description);
        Assert.Equal(new[] { "a", "b" }, kind.Items.Select(i => i.Value));
        Assert.Equal(2, set.Items.Count);
        Assert.Equal("small", Assert.Single(sizes.Items).Description);
        Assert.Contains(objects.AllPropertyDefinitions, d => d.Code == "LEN");
        Assert.Equal(group, Assert.Single(objects.PropDefCatalog.PropDefGroups, g => g.Name == "Sizes"));
    }

    [Fact]
    public void KnownPropertyDefinitionsExistFromTheStart()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        // Known definitions exist in a fresh session and are fetched by kind, each with a fixed
        // code.
        var name = objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.Name);
        Assert.Equal("Name", name.Name);
        Assert.IsAssignableFrom<IStringPropertyDefinition>(name);
        Assert.Equal("DateOfCreation", Assert.IsAssignableFrom<IDateTimePropertyDefinition>(objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.CreationDate)).Code);
        Assert.Equal("DateOfLastChange", objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.ModificationDate).Code);
        Assert.Equal("Creator", objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.Creator).Code);
        Assert.Equal("Editor", objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.Editor).Code);
    }

    [Fact]
    public void GroupMovesUnderAnotherGroupOrBackToTheCatalogButNotUnderItsOwnSubGroup()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.PropDefCatalog;
        var outer = catalog.CreatePropDefGroup("Outer");
        var inner = outer.CreatePropDefGroup("Inner");

        // A group cannot move under its own sub-group. Once inner is back at the catalog, outer
        // can move under it and then has no sub-groups left.
        Assert.False(outer.CanMoveTo(inner));
        inner.MoveTo(catalog);
        Assert.Null(inner.ParentGroup);
        Assert.Contains(inner, catalog.PropDefGroups);
        outer.MoveTo(inner);
        Assert.Equal(inner, outer.ParentGroup);
        Assert.Empty(outer.PropDefGroups);
    }

    [Fact]
    public void DefinitionMovesBetweenGroupsKeepingItsId()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var first = objects.PropDefCatalog.CreatePropDefGroup("First");
        var second = objects.PropDefCatalog.CreatePropDefGroup("Second");
        // A given id is kept: moving to another group changes OwnerGroup, not Id.
        var definition = first.CreateStringPropertyDefinition("Label", "LBL", id: new Guid("5f0c7a52-0d2b-4c8e-9f5e-0a1b2c3d4e5f"));

        definition.MoveTo(second);
        Assert.Equal(second, definition.OwnerGroup);
        Assert.Empty(first.PropertyDefinitions);
        Assert.Equal(new Guid("5f0c7a52-0d2b-4c8e-9f5e-0a1b2c3d4e5f"), definition.Id);
    }

    [Fact]
    public void TakenCodeIsRefusedAndUnchangedCodeIsKept()
    {
        using var host = FullMdmHost.Open();
        var group = host.Session.Objects.PropDefCatalog.CreatePropDefGroup("Group");
        var first = group.CreateIntegerPropertyDefinition("Count", "CNT");
        var second = group.CreateIntegerPropertyDefinition("Total", "TTL");

        // CNT is taken by first, so a new definition with that code, or renaming second to it,
        // throws. Assigning CNT to first, which already holds it, is allowed and changes nothing.
        Assert.ThrowsAny<Exception>(() => group.CreateBooleanPropertyDefinition("Ready", "CNT"));
        Assert.ThrowsAny<Exception>(() => second.Code = "CNT");
        first.Code = "CNT";
        Assert.Equal("TTL", second.Code);
        Assert.Equal(2, group.PropertyDefinitions.Count);
    }

    [Fact]
    public void EnumItemsKeepTheirOrderAndNamesStayUnique()
    {
        using var host = FullMdmHost.Open();
        var group = host.Session.Objects.PropDefCatalog.CreatePropDefGroup("Group");
        var kind = group.CreateEnumPropertyDefinition("Kind", "KND", items: new[] { "a", "b", "c" });

        // Setting Position moves an item and shifts the others: c to 0 gives c, a, b.
        kind.Items[2].Position = 0;
        Assert.Equal(new[] { "c", "a", "b" }, kind.Items.Select(i => i.Value));
        // Renaming to a value already in the list throws. After d and the new e are in place,
        // deleting index 1 (a) leaves d, b, e.
        Assert.ThrowsAny<Exception>(() => kind.Items[0].Value = "a");
        kind.Items[0].Value = "d";
        kind.AddItem("e");
        kind.Items[1].Delete();
        Assert.Equal(new[] { "d", "b", "e" }, kind.Items.Select(i => i.Value));
    }

    [Fact]
    public void EnumWithDescriptionItemsAreFoundByValueAndGiveDistinctValueData()
    {
        using var host = FullMdmHost.Open();
        var group = host.Session.Objects.PropDefCatalog.CreatePropDefGroup("Group");
        var sizes = group.CreateEnumIntPropertyDefinition("Size", "SZ");
        sizes.AddItem(1, "small");
        sizes.AddItem(2, "big");

        // Contains matches value and description together, so 2 with small is false.
        Assert.True(sizes.Contains(1, "small"));
        Assert.False(sizes.Contains(2, "small"));
        Assert.NotEqual(sizes.CreateEnumIntPropertyValueData(1, "small").Signature, sizes.CreateEnumIntPropertyValueData(2, "big").Signature);
        // Value data can be made only for an existing item.
        Assert.ThrowsAny<Exception>(() => sizes.CreateEnumIntPropertyValueData(3, "huge"));
        // RemoveItem takes the value and reports whether an item was removed, so the second call
        // is false.
        Assert.True(sizes.RemoveItem(1));
        Assert.False(sizes.RemoveItem(1));
        Assert.Equal(2, Assert.Single(sizes.Items).Value);
    }

    [Fact]
    public void TypeChangesOnlyForAnUnusedDefinitionThatIsNotWellKnown()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Group");
        var label = group.CreateStringPropertyDefinition("Label", "LBL");

        // The Name definition refuses type changes. A change to the type a definition already has
        // is refused as well.
        Assert.False(objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.Name).CanChangeType(PropertyType.Integer));
        Assert.False(label.CanChangeType(PropertyType.String));
        // ChangeType returns a new definition object with the same id, and it takes the old one's
        // place in the group. Its metadata reports the new type.
        var changed = label.ChangeType(PropertyType.Integer);

        Assert.IsAssignableFrom<IIntegerPropertyDefinition>(changed);
        Assert.Equal(label.Id, changed.Id);
        Assert.Equal(changed, Assert.Single(group.PropertyDefinitions));
        Assert.Equal(PropertyType.Integer, changed.GetMetadata().PropertyType);
        Assert.True(changed.GetMetadata().IsComparable);
        Assert.Contains(changed.GetMetadata().CompareOperationsMetadata, o => o.IsNullValue);
    }

    [Fact]
    public void ContractsWhereADefinitionIsUsedFollowTheSourcesAndKeepItsTypeFixed()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var flow = objects.PropDefCatalog.CreatePropDefGroup("Pump data").CreateStringPropertyDefinition("Flow", "FLOW");
        var pump = objects.CreateConcept("Pump", "PMP");

        Assert.Empty(flow.ContractsWhereThisPropertyDefinitionIsUsed);
        var source = pump.CreatePropertySource(flow);
        Assert.Equal(new IContract[] { pump }, flow.ContractsWhereThisPropertyDefinitionIsUsed);
        // While a contract uses the definition, its type cannot change. Deleting the source frees
        // it again.
        Assert.False(flow.CanChangeType(PropertyType.Integer));
        pump.DeletePropertySource(source);
        Assert.Empty(flow.ContractsWhereThisPropertyDefinitionIsUsed);
        Assert.True(flow.CanChangeType(PropertyType.Integer));
    }

    [Fact]
    public void StatisticsOfDefinitionsCountTheirContractsAndOwnersAndGroupsHaveALocation()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Tables");
        var pitch = group.CreateStringPropertyDefinition("Pitch", "PIT");
        var threads = group.CreateTablePropertyDefinition("Threads", "THR");
        ((IContract)threads).CreatePropertySource(pitch);
        var bolt = objects.CreateConcept("Bolt", "BLT");
        bolt.CreatePropertySource(threads);
        var element = objects.CreateReference("Parts").CreateCatalog("Bolts").CreateGroup("Bolts").CreateElement("M8");
        element.RealizeContract(bolt);
        // EnsurePropertyValue gives the element's table value for the bolt contract. AddRow adds a
        // row holding the Pitch value.
        threads.EnsurePropertyValue(bolt, element).AddRow().AssignPropertyValue(pitch, (IContract)threads, pitch.CreateStringPropertyValueData("1.25"));

        // Each definition counts one contract and one owner: pitch is used by the table, threads
        // by the bolt.
        Assert.Equal(new[] { ("Contracts", 1), ("Owners", 1) }, pitch.Statistic.Select(i => (i.Message, i.Count)));
        Assert.Equal(new[] { ("Contracts", 1), ("Owners", 1) }, threads.Statistic.Select(i => (i.Message, i.Count)));
        // Locate on a default location gives back the same group or catalog.
        Assert.Same(group, objects.Locate(group.GetDefaultLocation()));
        Assert.Same(objects.PropDefCatalog, objects.Locate(objects.PropDefCatalog.GetDefaultLocation()));
    }

    [Fact]
    public void TableColumnIsMadeUniqueInEachTableAndTableValuesAppointFormulasToTheirColumns()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Tables");
        var pitch = group.CreateStringPropertyDefinition("Pitch", "PIT");
        var count = group.CreateIntegerPropertyDefinition("Count", "CNT");
        var threads = group.CreateTablePropertyDefinition("Threads", "THR");
        var columns = (IContract)threads;
        columns.CreatePropertySource(pitch);
        columns.CreatePropertySource(count);
        var bolt = objects.CreateConcept("Bolt", "BLT");
        bolt.CreatePropertySource(threads);
        var bolts = objects.CreateReference("Parts").CreateCatalog("Bolts").CreateGroup("Bolts");
        // Each call makes an element that realizes the bolt contract and fills its table with one
        // row per pitch.
        ITablePropertyValue Table(string name, params string[] pitches)
        {
            var element = bolts.CreateElement(name);
            element.RealizeContract(bolt);
            var table = threads.EnsurePropertyValue(bolt, element);
            foreach (var value in pitches)
            {
                table.AddRow().AssignPropertyValue(pitch, columns, pitch.CreateStringPropertyValueData(value));
            }
            return table;
        }
        // M8 has pitches 1.25 and 1.0, and M10 has 1.25. Uniqueness is checked per table, so the
        // shared 1.25 does not stop SetIsUniqueInTable.
        var m8 = Table("M8", "1.25", "1.0");
        Table("M10", "1.25");
        var column = threads.Columns[0];

        Run(column.SetIsUniqueInTableAsync());
        Assert.True(column.IsUniqueInTable);
        // An aborted reset leaves the column unique, and Run on it does not throw.
        var aborted = column.ResetIsUniqueInTableAsync();
        aborted.Abort();
        Run(aborted);
        Assert.True(column.IsUniqueInTable);
        // A second 1.0 in M8 makes setting uniqueness fail with a not unique message.
        m8.AddRow().AssignPropertyValue(pitch, columns, pitch.CreateStringPropertyValueData("1.0"));
        Assert.Contains("not unique", Assert.ThrowsAny<Exception>(() => Run(column.SetIsUniqueInTableAsync())).Message);
        Run(column.ResetIsUniqueInTableAsync());
        Assert.False(column.IsUniqueInTable);

        var formula = objects.FormulaCatalog.CreateFormulaGroup("Threads").CreateFormula("Two", "2");
        var appointer = (IFormulaAppointer)m8;
        // A table value appoints formulas to its own columns, and evaluating sets Count to 2 in
        // every row of M8.
        var appointed = appointer.AddAppointedFormula(threads.Columns[1], formula);
        Assert.Equal(new[] { appointed }, appointer.AllAppointedFormulas);
        Run(appointer.EvaluateFormulasAsync());
        Assert.All(m8.Rows, row => Assert.Equal(2, ((IIntegerPropertyValueData)row.GetPropertyValue("CNT")).Value));
        // Assigning the column's Formula directly reads back the same formula, and rows are left
        // without scopes.
        m8.Columns[1].Formula = formula;
        Assert.Same(formula, m8.Columns[1].Formula);
        Assert.Empty(m8.Rows[0].Scopes);
        // ToBytes writes rows separated by | and cells by ;. Here that is three rows, each holding
        // a pitch and a count.
        Assert.Equal("1.25;2|1.0;2|1.0;2", System.Text.Encoding.UTF8.GetString(m8.ToBytes()));
    }

    private static void Run(IAsyncOperation operation)
    {
        operation.Start();
        operation.Wait();
        operation.RethrowException();
    }
}
