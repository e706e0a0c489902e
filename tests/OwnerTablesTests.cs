using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class OwnerTablesTests
{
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

        var operation = bolts.CreateTableAsync();
        var table = Fill(operation);

        Assert.True(operation.IsDone);
        Assert.Same(table, operation.Result);
        Assert.True(table.WrapperTable.Initialized);
        Assert.Empty(table.Columns);
        Assert.Empty(table.Rows);
        Assert.Equal(0, table.RowsCount);
    }
}
