using FullMdm.Example;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Xunit;

namespace FullMdm.Tests;

public class TransactionsTests
{
    [Fact]
    public void TransactionStartsAndRollsBack()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var transaction = objects.StartTransaction();
        Assert.Equal(transaction, objects.GetActiveTransaction());
        transaction.Rollback();
        Assert.Null(objects.GetActiveTransaction());
    }

    [Fact]
    public void OnlyTheActiveTransactionCanBeEnded()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var outer = objects.StartTransaction();
        var inner = objects.StartTransaction();
        Assert.Throws<WrappersException>(() => outer.Rollback());
        inner.Rollback();
        outer.Rollback();
        Assert.Throws<WrappersException>(() => outer.Rollback());
    }

    [Fact]
    public void RollbackTakesBackWhatTheTransactionChangedAndAnInnerCommitDoesNot()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Kept");

        var outer = objects.StartTransaction();
        var inner = objects.StartTransaction();
        var label = group.CreateStringPropertyDefinition("Label", "LBL");
        inner.Commit();
        group.Name = "Renamed";
        outer.Rollback();

        Assert.Equal("Kept", group.Name);
        Assert.False(label.IsAlive());
        Assert.Empty(group.PropertyDefinitions);
        Assert.DoesNotContain(objects.AllPropertyDefinitions, d => d.Code == "LBL");
    }
}
