/*
 * Builds tables of property owners for catalog groups. Columns come from the table settings a
 * group inherits from its nearest overriding parent. Rows are the group's live elements. Fill
 * starts an async table build, waits for it, rethrows any error and returns the table. The tests
 * then sort, filter and update that table in place.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class OwnerTablesTests
{
    /// <summary>
    /// Result is read only after Wait and RethrowException, so a failed build fails the test
    /// instead of yielding a table.
    /// </summary>
    private static ITable Fill(IAsyncOperation<ITable> operation)
    {
        operation.Start();
        operation.Wait();
        operation.RethrowException();
        return operation.Result;
    }

    [Fact]
    public void TableOfAnEmptyGroupIsBuiltWithTheColumnsOfItsSettings()
    {
        using var host = FullMdmHost.Open();
        var bolts = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");

        // A group with no elements and no column definitions still yields an initialized table,
        // with no columns and no rows.
        var table = Fill(bolts.CreateTableAsync());

        Assert.True(table.WrapperTable.Initialized);
        Assert.Empty(table.Columns);
        Assert.Equal(0, table.RowsCount);

        var update = table.UpdateAsync();
        update.Start();
        update.Wait();
        update.RethrowException();
        Assert.True(update.IsDone);
    }

    [Fact]
    public void GroupSettingsAreInheritedFromTheNearestOverridingParent()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var hexBolts = bolts.CreateGroup("Hex bolts");

        // A catalog's settings are overridden from the start. Groups below inherit from it until a
        // nearer group overrides.
        Assert.True(catalog.TableSettings.IsOverridden);
        Assert.Equal(catalog, hexBolts.TableSettings.InheritedFrom);
        Assert.True(hexBolts.TableSettings.Inherit);

        // Overriding on bolts makes it the source for hexBolts. Setting Inherit back on bolts
        // returns the inheritance to the catalog.
        bolts.TableSettings.IsOverridden = true;
        Assert.Equal(bolts, hexBolts.TableSettings.InheritedFrom);
        Assert.Equal(bolts, bolts.TableSettings.StructureItem);

        bolts.TableSettings.Inherit = true;
        Assert.Equal(catalog, hexBolts.TableSettings.InheritedFrom);
    }

    [Fact]
    public void ColumnsFollowTheSettingsInTheirOrderAndRowsTheLiveElementsByName()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var sizes = objects.PropDefCatalog.CreatePropDefGroup("Sizes");
        var thread = sizes.CreateStringPropertyDefinition("Thread", "THR");
        var length = sizes.CreateIntegerPropertyDefinition("Length", "LEN");
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        bolts.CreateElement("M8");
        bolts.CreateElement("M10");
        // The deleted M6 gets no row. Rows are ordered by name as strings, so M10 comes before M8.
        bolts.CreateElement("M6").Delete();
        catalog.TableSettings.CreateTableColumnDefinition(thread);
        catalog.TableSettings.CreateTableColumnDefinition(length);

        var table = Fill(bolts.CreateTableAsync());
        Assert.Equal(new[] { "Thread", "Length" }, table.Columns.Select(c => c.DisplayName));
        Assert.Equal(new[] { "M10", "M8" }, table.Rows.Select(r => ((IAbleToHaveName)r.Owner).Name));
        Assert.Equal(2, Assert.IsAssignableFrom<ITableRow>(table.Rows[0]).Cells.Count);

        // SetColumnPosition moves Length to index 0, and a new table is built to see the new
        // order.
        catalog.TableSettings.SetColumnPosition(length, 0);
        Assert.Equal(new[] { "Length", "Thread" }, Fill(bolts.CreateTableAsync()).Columns.Select(c => c.DisplayName));
        // Once overridden, bolts starts with the catalog's two columns. Deleting Thread therefore
        // leaves Length there, while the catalog keeps both.
        bolts.TableSettings.IsOverridden = true;
        bolts.TableSettings.DeleteTableColumnDefinition(thread);
        Assert.Equal(new[] { "Length" }, Fill(bolts.CreateTableAsync()).Columns.Select(c => c.DisplayName));
        Assert.Equal(2, catalog.TableSettings.TableColumnDefinitions.Count);
    }

    [Fact]
    public void RowsAreSortedAndFilteredByTheirCellValues()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var thread = objects.PropDefCatalog.CreatePropDefGroup("Sizes").CreateStringPropertyDefinition("Thread", "THR");
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        bolts.CreateElement("M8").AssignPropertyValue(thread, null, thread.CreateStringPropertyValueData("M8x1.25"));
        bolts.CreateElement("M10").AssignPropertyValue(thread, null, thread.CreateStringPropertyValueData("M10x1.5"));
        bolts.CreateElement("M6");
        catalog.TableSettings.CreateTableColumnDefinition(thread);
        var table = Fill(bolts.CreateTableAsync());
        var column = Assert.Single(table.Columns);
        string ThreadOf(ITableRow row) => (Assert.Single(row.Cells).PropertyValue as IStringPropertyValue)?.Value;

        // UniqueCellValues counts the two distinct threads. M6 has no value and adds none.
        Assert.Equal(2, column.UniqueCellValues.Count);
        // Descending order compares the strings, so M8x1.25 comes before M10x1.5 and the row
        // without a value ends last.
        column.OrderType = OrderType.Desc;
        table.ApplySorting();
        Assert.Equal(new[] { "M8x1.25", "M10x1.5", null }, table.Rows.Select(ThreadOf));

        // The filter value is taken from a cell. After sorting, row 1 holds M10x1.5, so only M10
        // is left, and ResetFilters brings all three rows back.
        column.FilterValue = table.Rows[1].Cells[0].PropertyValue;
        table.ApplyFilters();
        Assert.True(column.IsFiltered);
        Assert.Equal("M10", ((IAbleToHaveName)Assert.Single(table.Rows).Owner).Name);
        table.ResetFilters();
        Assert.Equal(3, table.RowsCount);
    }

    [Fact]
    public void UpdatedTableShowsTheOwnersCurrentValues()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var sizes = objects.PropDefCatalog.CreatePropDefGroup("Sizes");
        var thread = sizes.CreateStringPropertyDefinition("Thread", "THR");
        var length = sizes.CreateIntegerPropertyDefinition("Length", "LEN");
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var m8 = bolts.CreateElement("M8");
        var m10 = bolts.CreateElement("M10");
        var m12 = bolts.CreateElement("M12");
        m8.AssignPropertyValue(thread, null, thread.CreateStringPropertyValueData("M8x1.25"));
        m10.AssignPropertyValue(length, null, length.CreateIntegerPropertyValueData(40));
        catalog.TableSettings.CreateTableColumnDefinition(thread);
        catalog.TableSettings.CreateTableColumnDefinition(length);
        var table = Fill(bolts.CreateTableAsync());
        // Each row shows as Thread/Length, with an empty part where a value is missing. The rows
        // are M10, M12, M8 by name.
        string[] Shown() => table.Rows.Select(r => string.Join("/", r.Cells.Select(c => (c.PropertyValue as IStringPropertyValue)?.Value
            ?? (c.PropertyValue as IIntegerPropertyValue)?.Value.ToString()))).ToArray();

        m10.AssignPropertyValue(length, null, length.CreateIntegerPropertyValueData(50));
        m8.AssignPropertyValue(thread, null, thread.CreateStringPropertyValueData("M8x1.0"));
        // UpdateAsync picks up values changed after the table was built.
        table.UpdateAsync().Execute();
        Assert.Equal(new[] { "/50", "/", "M8x1.0/" }, Shown());

        m12.AssignPropertyValue(length, null, length.CreateIntegerPropertyValueData(60));
        // This update runs without RethrowException and still shows M12's new value.
        var update = table.UpdateAsync();
        update.Start();
        update.Wait();
        Assert.Equal(new[] { "/50", "/60", "M8x1.0/" }, Shown());

        // On update, a deleted owner's row is removed. A new owner's row is added after the others
        // rather than sorted in by name.
        m12.Delete();
        bolts.CreateElement("M6");
        table.UpdateAsync().Execute();
        Assert.Equal(new[] { "M10", "M8", "M6" }, table.Rows.Select(r => ((IAbleToHaveName)r.Owner).Name));
    }

    [Fact]
    public void NumbersShowInTheUnitOfTheColumnDefinitionAndSortByTheirSize()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var length = objects.CreateMeasureEntity("Length");
        var metre = length.CreateMeasureUnit("Metre");
        var millimetre = length.CreateMeasureUnit("Millimetre", fromBasicFactor: 1000);
        var size = objects.PropDefCatalog.CreatePropDefGroup("Sizes").CreateDoublePropertyDefinition("Size", "SIZE", length);
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        bolts.CreateElement("Long").AssignPropertyValue(size, null, size.CreateDoublePropertyValueSimpleData(0.5, metre));
        bolts.CreateElement("Short").AssignPropertyValue(size, null, size.CreateDoublePropertyValueSimpleData(20, millimetre));
        // The column shows values in millimetres: 0.5 m becomes 500 and 20 mm stays 20. Ascending
        // order is therefore Short, then Long.
        catalog.TableSettings.CreateTableColumnDefinition(size).MeasureUnit = millimetre;

        var table = Fill(bolts.CreateTableAsync());
        var column = Assert.Single(table.Columns);
        column.OrderType = OrderType.Asc;
        table.ApplySorting();

        Assert.Equal("Millimetre", column.MeasureUnit?.Name);
        Assert.Equal(new[] { 20d, 500d }, table.Rows.Select(r => ((IDoublePropertyValue)r.Cells[0].PropertyValue).Value));
    }
}
