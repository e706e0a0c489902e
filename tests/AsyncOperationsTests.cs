/*
 * Exercises the asynchronous operations that the session and its objects return. The host's
 * operation manager records each operation as soon as it is created. Each operation is then run
 * either synchronously through Execute or through Start, Wait and RethrowException. The checks
 * cover state changes, the percent and switch events, a repeated full-text index load, the unique
 * flag of a property source including aborts, and measure unit changes over property values held
 * by elements.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class AsyncOperationsTests
{
    [Fact]
    public void LoadFullTextIndexOperationIsHandedToTheHostAndRuns()
    {
        using var host = FullMdmHost.Open();
        // The cast exposes the host's own manager, so the test can see that creating the
        // operation, before any Start, already registers it.
        var operations = ((FullMdmHost.OperationManager)host.Registry.OperationManager).Operations;

        var operation = host.Session.LoadFullTextIndexAsync();
        Assert.Same(operation, Assert.Single(operations));
        // Creating the operation alone leaves the search engine uninitialized and the state New;
        // only running it changes either.
        Assert.False(host.Registry.SearchEngineRegistry.Initialized);
        Assert.Equal(AsyncOperationState.New, operation.OperationState);

        operation.Start();
        operation.Wait();
        operation.RethrowException();

        Assert.True(operation.IsDone);
        Assert.Equal(AsyncOperationState.Done, operation.OperationState);
        Assert.Equal(ObjectType.LoadFullTextIndexAsyncOperation, operation.Id.ObjectType);
        Assert.Equal(ObjectType.LoadFullTextIndexAsyncOperation, operation.ObjectType);
        Assert.True(host.Registry.SearchEngineRegistry.Initialized);
    }

    [Fact]
    public void PercentIsZeroWithoutMaxAndWholeAfterwards()
    {
        using var host = FullMdmHost.Open();
        var operation = host.Session.LoadFullTextIndexAsync();
        // Setting Current before Execute still gives a Percent of 0, as the test name says there
        // is no maximum yet.
        operation.Current = 40;
        Assert.Equal(0, operation.Percent);

        operation.Execute();
        var percentChanges = 0;
        var switches = 0;
        operation.PercentChanged += () => percentChanges++;
        operation.SwitchChanged += () => switches++;
        // The second assignment of the same value 30 fires SwitchChanged again but not
        // PercentChanged, which gives the tuple (1, 2).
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

        // The index is already initialized, so this load keeps the same full-text manager and
        // reports no progress: its Percent stays 0 even with Current preset to 50.
        var again = host.Session.LoadFullTextIndexAsync();
        again.Current = 50;
        again.Execute();

        Assert.Same(manager, host.Registry.SearchEngineRegistry.FullTextManager);
        Assert.Equal(0, again.Percent);
    }

    /// <summary>
    /// The two ways an operation can be run, Execute alone or Start, Wait and RethrowException; the
    /// tests loop over both so each behaviour is checked under each.
    /// </summary>
    private static readonly Action<IAsyncOperation>[] Runs = { o => o.Execute(), o => { o.Start(); o.Wait(); o.RethrowException(); } };

    // A source of a concept whose elements hold the given markings.
    private static IContractPropertySource Marking(FullMdmHost host, params string[] markings)
    {
        var objects = host.Session.Objects;
        var marking = objects.PropDefCatalog.CreatePropDefGroup("Bolt data").CreateStringPropertyDefinition("Marking", "MRK");
        var concept = objects.CreateConcept("Bolt", "BLT");
        concept.CreatePropertySource(marking);
        var bolts = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        foreach (var text in markings)
        {
            var element = bolts.CreateElement(text);
            element.RealizeContract(concept);
            // Each value is the element's own name, so the markings are distinct, and setting the
            // unique flag over them can succeed.
            element.AssignPropertyValue(marking, concept, marking.CreateStringPropertyValueData(text));
        }
        return concept.GetConceptPropertySource("MRK");
    }

    [Fact]
    public void SettingIsUniqueShowsTheProgressOfItsSetStep()
    {
        using var host = FullMdmHost.Open();
        var marking = Marking(host, "M8", "M10", "M12");

        foreach (var run in Runs)
        {
            var set = marking.SetIsUniqueAsync();
            run(set);
            // Three elements give Current 3 at the end of the set step, shown as 100 percent; the
            // reset that follows returns the source to non-unique for the next run.
            Assert.Equal((3, 100), (set.Current, set.Percent));
            marking.ResetIsUniqueAsync().Execute();
        }
    }

    [Fact]
    public void AbortedIsUniqueOperationsLeaveTheSourceAsItWas()
    {
        using var host = FullMdmHost.Open();
        var marking = Marking(host, "M8", "M10", "M12");

        foreach (var run in Runs)
        {
            var set = marking.SetIsUniqueAsync();
            // An operation aborted before it runs is still run, and leaves IsUnique unchanged
            // either way: an aborted set keeps it false, an aborted reset keeps it true, and the
            // closing reset restores false for the next pass.
            set.Abort();
            run(set);
            Assert.False(marking.IsUnique);
            marking.SetIsUniqueAsync().Execute();
            var reset = marking.ResetIsUniqueAsync();
            reset.Abort();
            run(reset);
            Assert.True(marking.IsUnique);
            marking.ResetIsUniqueAsync().Execute();
        }
    }

    [Fact]
    public void OperationsOverTheValuesOfOwnersEndAtFullPercent()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var length = objects.CreateMeasureEntity("Length", code: "LEN");
        var metre = length.CreateMeasureUnit("Metre", code: "M");
        var inch = objects.CreateMeasureEntity("Imperial length").CreateMeasureUnit("Inch");
        var size = objects.PropDefCatalog.CreatePropDefGroup("Bolt data").CreateDoublePropertyDefinition("Size", "SIZE", length);
        var concept = objects.CreateConcept("Bolt", "BLT");
        concept.CreatePropertySource(size);
        var bolts = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        foreach (var name in new[] { "M8", "M10" })
        {
            var element = bolts.CreateElement(name);
            element.RealizeContract(concept);
            // Two elements each hold 0.04 metres, so the operations below work over two owner
            // values.
            element.AssignPropertyValue(size, concept, size.CreateDoublePropertyValueSimpleData(0.04, metre));
        }
        var source = concept.GetConceptPropertySource("SIZE");
        source.DefaultMeasureUnit = metre;

        foreach (var run in Runs)
        {
            var toInch = size.ChangeMeasureEntityAsync(inch.MeasureEntity, inch);
            var (subscribed, unsubscribed) = (0, 0);
            toInch.SubscribeToChanged += _ => subscribed++;
            toInch.UnsubscribeEventsChanged += () => unsubscribed++;
            run(toInch);
            // SubscribeToChanged fires once per affected value, two here, and
            // UnsubscribeEventsChanged fires once.
            Assert.Equal((2, 1), (subscribed, unsubscribed));
            // Converting back to length and metre restores the definition, so the next pass
            // through Runs repeats the same conversion.
            var back = size.ChangeMeasureEntityAsync(length, metre);
            run(back);
            // Uses the metre unit set as the source's default; like the conversions, it returns an
            // operation that must be run.
            var defaultUnit = source.SetDefaultMeasureUnitForAllValues();
            run(defaultUnit);
            Assert.Equal((2, 100, 100, 100), (toInch.Current, toInch.Percent, back.Percent, defaultUnit.Percent));
        }
    }
}
