using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Xunit;

namespace FullMdm.Tests;

public class AsyncOperationsTests
{
    [Fact]
    public void LoadFullTextIndexOperationIsHandedToTheHostAndRuns()
    {
        using var host = FullMdmHost.Open();
        var operations = ((FullMdmHost.OperationManager)host.Registry.OperationManager).Operations;

        var operation = host.Session.LoadFullTextIndexAsync();
        Assert.Same(operation, Assert.Single(operations));
        Assert.False(host.Registry.SearchEngineRegistry.Initialized);
        Assert.Equal(AsyncOperationState.New, operation.OperationState);

        operation.Start();
        operation.Wait();
        operation.RethrowException();

        Assert.True(operation.IsDone);
        Assert.Equal(AsyncOperationState.Done, operation.OperationState);
        Assert.Equal(ObjectType.LoadFullTextIndexAsyncOperation, operation.Id.ObjectType);
        Assert.True(host.Registry.SearchEngineRegistry.Initialized);
    }

    [Fact]
    public void PercentIsZeroWithoutMaxAndWholeAfterwards()
    {
        using var host = FullMdmHost.Open();
        var operation = host.Session.LoadFullTextIndexAsync();
        operation.Current = 40;
        Assert.Equal(0, operation.Percent);

        operation.Execute();
        var percentChanges = 0;
        var switches = 0;
        operation.PercentChanged += () => percentChanges++;
        operation.SwitchChanged += () => switches++;
        operation.Current = 30;
        operation.Current = 30;

        Assert.Equal(30, operation.Percent);
        Assert.Equal((1, 2), (percentChanges, switches));
    }

    [Fact]
    public void LoadingAgainAfterTheIndexIsInitializedDoesNothing()
    {
        using var host = FullMdmHost.Open();
        host.Session.LoadFullTextIndexAsync().Execute();
        var manager = host.Registry.SearchEngineRegistry.FullTextManager;

        var again = host.Session.LoadFullTextIndexAsync();
        again.Current = 50;
        again.Execute();

        Assert.Same(manager, host.Registry.SearchEngineRegistry.FullTextManager);
        Assert.Equal(0, again.Percent);
    }
}
