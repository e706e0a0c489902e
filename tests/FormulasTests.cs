/*
 * Exercises formulas through a host opened fresh in each test. Groups and formulas are built in
 * the formula catalog. Formulas are then appointed to catalog, document and viewpoint groups for a
 * concept's property source. Elements and tickets are evaluated from them. The using on each host
 * ends its session when the test returns, so tests share nothing. Async operations go through Run,
 * which starts, waits and rethrows, so an error inside the operation fails the test.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class FormulasTests
{
    [Fact]
    public void FormulaIsMovedAndCopiedBetweenGroups()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.FormulaCatalog;
        var first = catalog.CreateFormulaGroup("First");
        var second = catalog.CreateFormulaGroup("Second");
        // The code SUM is what GetByCode finds later. The copy made below is left without a code,
        // so the code stays with the original formula.
        var formula = first.CreateFormula("Sum", "x + 1", "SUM");
        formula.CreateParameter("x", "2");

        // Moving into the group it already sits in leaves it as the single formula there: a
        // repeated MoveTo neither duplicates nor drops it.
        formula.MoveTo(first);
        Assert.Equal(new[] { formula }, first.Formulas);
        formula.MoveTo(second);
        // CopyTo takes a new name. The asserts below show that the body and parameters are copied,
        // each parameter as a new object, while the code is left null.
        var copy = formula.CopyTo(first, "Sum copy");

        Assert.Equal(new[] { formula }, second.Formulas);
        Assert.Equal(new[] { copy }, first.Formulas);
        Assert.Equal(("Sum copy", "x + 1", null), (copy.WrapperFormula.Name, copy.Body, copy.Code));
        Assert.Equal("2", Assert.Single(copy.Parameters).Body);
        Assert.NotSame(formula.Parameters[0], copy.Parameters[0]);
        Assert.Same(formula, host.Session.Objects.GetByCode<IFormula>("SUM"));
        // CanMoveTo is false for the group the formula is already in and true for another one.
        Assert.False(formula.CanMoveTo(second));
        Assert.True(formula.CanMoveTo(first));

        // Groups nest too: second goes under first, and after that first may not move under its
        // own child.
        second.MoveTo(first);
        Assert.Same(first, second.ParentGroup);
        Assert.False(first.CanMoveTo(second));
        // Moving to the catalog itself makes the group top-level again, with a null ParentGroup,
        // and the catalog lists first before second.
        second.MoveTo(catalog);
        Assert.Null(second.ParentGroup);
        Assert.Equal(new[] { first, second }, catalog.FormulaGroups);
    }

    [Fact]
    public void FormulaAppointedToAGroupReachesItsSubGroupsUntilOverridden()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var formulas = objects.FormulaCatalog.CreateFormulaGroup("Pumps");
        var flow = formulas.CreateFormula("Flow", "1");
        var other = formulas.CreateFormula("Other flow", "2");
        var catalog = objects.CreateReference("Parts").CreateCatalog("Pumps");
        var pumps = catalog.CreateGroup("Pumps");
        var vanePumps = pumps.CreateGroup("Vane pumps");
        var pump = objects.CreateConcept("Pump", "PMP");
        pump.CreatePropertySource(objects.PropDefCatalog.CreatePropDefGroup("Pump data").CreateDoublePropertyDefinition("Flow", "FLOW_PD"));
        var source = pump.ContractPropertySources.Single();

        // The appointment links three things: the formula, the appointing group and the target
        // source. Sub-groups see it through AllAppointedFormulas but not through their own
        // AppointedFormulas.
        var appointed = source.AddAppointedFormula(pumps, flow);

        Assert.Same(flow, appointed.Formula);
        Assert.Same(pumps, appointed.FormulaAppointer);
        Assert.Same(source, appointed.FormulaTargetQualifier);
        Assert.Equal(new[] { appointed }, pumps.AppointedFormulas);
        Assert.Equal(new[] { appointed }, vanePumps.AllAppointedFormulas);
        Assert.Empty(vanePumps.AppointedFormulas);
        Assert.Equal(new IFormulaAppointer[] { pumps }, flow.AllAppointers);
        // GetAppointedFormula answers only for the group the appointment was made on, so vanePumps
        // gets null even though it inherits the appointment.
        Assert.Same(appointed, source.GetAppointedFormula(pumps));
        Assert.Null(source.GetAppointedFormula(vanePumps));
        // A group holds one appointment per source. A second formula for the same source on pumps
        // is refused, and Add returns null rather than throwing.
        Assert.False(pumps.CanAddAppointedFormula(source, other));
        Assert.Null(pumps.AddAppointedFormula(source, other));

        // An appointment on the nearer group overrides the inherited one, so vanePumps then sees
        // only its own.
        var overriding = vanePumps.AddAppointedFormula(source, other);
        Assert.Equal(new[] { overriding }, vanePumps.AllAppointedFormulas);

        // Swapping the formula of an appointment moves the appointer over. flow loses pumps, and
        // other is now appointed by vanePumps directly and by pumps through the swap.
        appointed.Formula = other;
        Assert.Empty(flow.AllAppointers);
        Assert.Equal(new IFormulaAppointer[] { vanePumps, pumps }, other.AllAppointers);

        // Deleting a formula deletes its appointments. The appointing group and its sub-groups are
        // all left empty.
        other.Delete();
        Assert.False(appointed.IsAlive());
        Assert.Empty(pumps.AppointedFormulas);
        Assert.Empty(vanePumps.AllAppointedFormulas);
    }

    [Fact]
    public void AppointmentsGoWithTheirGroupAndFollowAGroupThatMoves()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var flow = objects.FormulaCatalog.CreateFormulaGroup("Pumps").CreateFormula("Flow", "1");
        var catalog = objects.CreateReference("Parts").CreateCatalog("Pumps");
        var pumps = catalog.CreateGroup("Pumps");
        var valves = catalog.CreateGroup("Valves");
        var small = pumps.CreateGroup("Small");
        var pump = objects.CreateConcept("Pump", "PMP");
        pump.CreatePropertySource(objects.PropDefCatalog.CreatePropDefGroup("Pump data").CreateDoublePropertyDefinition("Flow", "FLOW_PD"));
        // small inherits the appointment made on its parent pumps.
        var appointed = pump.ContractPropertySources.Single().AddAppointedFormula(pumps, flow);
        Assert.Equal(new[] { appointed }, small.AllAppointedFormulas);

        // Inheritance follows the current parent: under valves, which has no appointment, small
        // sees none.
        small.MoveTo(valves);
        Assert.Empty(small.AllAppointedFormulas);

        // Deleting the appointing group deletes its appointment, and the formula no longer lists
        // that group as an appointer.
        pumps.Delete();
        Assert.False(appointed.IsAlive());
        Assert.Empty(flow.AllAppointers);
    }

    [Fact]
    public void DocumentAndViewpointGroupsAppointFormulasToo()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var flow = objects.FormulaCatalog.CreateFormulaGroup("Pumps").CreateFormula("Flow", "1");
        var reference = objects.CreateReference("Parts");
        var drawings = reference.DocumentCatalog.CreateDocumentGroup("Drawings");
        var assemblies = drawings.CreateDocumentGroup("Assemblies");
        var views = reference.ViewpointCatalog.CreateViewpointGroup("Views");
        var pump = objects.CreateConcept("Pump", "PMP");
        pump.CreatePropertySource(objects.PropDefCatalog.CreatePropDefGroup("Pump data").CreateDoublePropertyDefinition("Flow", "FLOW_PD"));
        var source = pump.ContractPropertySources.Single();

        // Document and viewpoint groups act as appointers like catalog groups do, and the nested
        // assemblies group inherits from drawings.
        var onDrawings = source.AddAppointedFormula(drawings, flow);
        var onViews = source.AddAppointedFormula(views, flow);

        Assert.Equal(new[] { onDrawings }, assemblies.AllAppointedFormulas);
        Assert.Equal(new[] { onViews }, views.AppointedFormulas);
        Assert.Equal(new IFormulaAppointer[] { drawings, views }, flow.AllAppointers);
    }

    [Fact]
    public void FormulaTreeShowsGroupsAndTheirFormulasOnlyWhenAsked()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var pumps = objects.FormulaCatalog.CreateFormulaGroup("Pumps");
        var flows = pumps.CreateFormulaGroup("Flows");
        var flow = pumps.CreateFormula("Flow", "1");

        // The default tree lists each group's sub-groups and then its formulas.
        // FormulaTreeOptions.None leaves the formulas out and keeps the groups.
        var tree = objects.CreateFormulaTree();
        var pumpsNode = Assert.Single(tree.RootNode.Children);
        Assert.Equal(new object[] { flows, flow }, pumpsNode.Children.Select(n => n.NodeObject));
        var groupsOnly = objects.CreateFormulaTree(FormulaTreeOptions.None);
        Assert.Equal(new object[] { flows }, Assert.Single(groupsOnly.RootNode.Children).Children.Select(n => n.NodeObject));
    }

    [Fact]
    public void AppointedFormulaEvaluatesAnElementsPropertyFromItsParameters()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var data = objects.PropDefCatalog.CreatePropDefGroup("Pump data");
        var speedDefinition = data.CreateDoublePropertyDefinition("Speed", "SPEED");
        var flowDefinition = data.CreateDoublePropertyDefinition("Flow", "FLOW");
        var pump = objects.CreateConcept("Pump", "PMP");
        pump.CreatePropertySource(speedDefinition);
        pump.CreatePropertySource(flowDefinition);
        var flowSource = pump.ContractPropertySources.Single(s => s.DisplayName == "Flow");
        var formulas = objects.FormulaCatalog.CreateFormulaGroup("Pumps");
        // Parameters supply the names used in the body. area is its own expression, 2 * (1 + 2) =
        // 6. speed reads the Speed property, which is set to 4 below. Flow is therefore 6 * 4 / 2
        // = 12.
        var flow = formulas.CreateFormula("Flow", "area * speed / 2");
        flow.CreateParameter("area", "2 * (1 + 2)");
        flow.CreateParameter("speed", "Speed");
        var group = objects.CreateReference("Parts").CreateCatalog("Pumps").CreateGroup("Pumps");
        // The appointment is made on the group before the element exists, and the element created
        // in the group picks it up.
        flowSource.AddAppointedFormula(group, flow);
        var element = group.CreateElement("P-1");
        element.RealizeContract(pump);
        element.AssignPropertyValue(speedDefinition, pump, speedDefinition.CreateDoublePropertyValueData(4));

        // Evaluate writes the result into the element's FLOW property and records which appointed
        // formula produced it.
        element.Evaluate();

        Assert.Equal(12.0, ((IDoublePropertyValue)element.GetProperty("FLOW", pump).Value).Value);
        Assert.Same(flow, element.GetProperty("FLOW", pump).EvaluationPropertyInfo.AppointedFormula.Formula);
    }

    [Fact]
    public void FormulaSetOnATicketsPropertyEvaluatesItsParametersAndOwnValue()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var data = objects.PropDefCatalog.CreatePropDefGroup("Counts");
        var count = data.CreateIntegerPropertyDefinition("Count", "COUNT");
        var label = data.CreateStringPropertyDefinition("Label", "LABEL");
        var counter = objects.CreateConcept("Counter", "CNT");
        counter.CreatePropertySource(count);
        counter.CreatePropertySource(label);
        var countSource = counter.ContractPropertySources.Single(s => s.DisplayName == "Count");
        var labelSource = counter.ContractPropertySources.Single(s => s.DisplayName == "Label");
        var formulas = objects.FormulaCatalog.CreateFormulaGroup("Counts");
        var ticket = objects.TicketsManager.CreateTicket(objects.CreateReference("Parts").GetDefaultLocation());
        ticket.RealizeContract(counter);
        ticket.AssignPropertyValue(count, counter, count.CreateIntegerPropertyValueData(5));
        var countProperty = ticket.GetProperty("COUNT", counter);
        // With Count assigned 5, step is [Count] / 5 = 1, so Next gives (5 + 1) * 2 - 1 = 11.
        // count in the body needs the property's own value, as the failing call below shows.
        var next = formulas.CreateFormula("Next", "(count + step) * 2 - 1");
        next.CreateParameter("step", "[Count] / 5");
        var text = formulas.CreateFormula("Text", "\"No. \" + Count");

        // Evaluating directly on the property fails with a message about its own value. At this
        // point the formula is not yet set on the ticket and UsePropertyValue is off.
        Assert.Contains("own value", Assert.ThrowsAny<Exception>(() => next.Evaluate(countProperty)).Message);
        // SetFormula ties each formula to this ticket's property, and the ticket's owner then
        // appears in the formula's InOwnerFormulas.
        countSource.SetFormula(ticket, next);
        labelSource.SetFormula(ticket, text);
        // UsePropertyValue lets the formula read the stored 5 as its own value.
        countProperty.EvaluationPropertyInfo.UsePropertyValue = true;
        countProperty.Evaluate();
        // LABEL is evaluated after COUNT, so Count in its body already reads 11 and the label
        // becomes No. 11.
        ticket.GetProperty("LABEL", counter).Evaluate();

        Assert.Equal(11, ((IIntegerPropertyValue)countProperty.Value).Value);
        Assert.Equal("No. 11", ((IStringPropertyValue)ticket.GetProperty("LABEL", counter).Value).Value);
        Assert.Same(next, countProperty.EvaluationPropertyInfo.Formula);
        Assert.Same(ticket.WrapperPropertyOwner, Assert.Single(next.WrapperFormula.InOwnerFormulas).FormulaOwner);
    }

    [Fact]
    public void AppointerAndFormulaOperationsEvaluateTheElementsBelow()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var data = objects.PropDefCatalog.CreatePropDefGroup("Pump data");
        var speed = data.CreateDoublePropertyDefinition("Speed", "SPEED");
        var pump = objects.CreateConcept("Pump", "PMP");
        pump.CreatePropertySource(speed);
        pump.CreatePropertySource(data.CreateDoublePropertyDefinition("Flow", "FLOW"));
        var flow = objects.FormulaCatalog.CreateFormulaGroup("Pumps").CreateFormula("Flow", "Speed * 2");
        var catalog = objects.CreateReference("Parts").CreateCatalog("Pumps");
        // Appointed on the catalog itself, the formula reaches the element two group levels down.
        pump.ContractPropertySources.Single(s => s.DisplayName == "Flow").AddAppointedFormula(catalog, flow);
        var element = catalog.CreateGroup("Pumps").CreateGroup("Small").CreateElement("P-1");
        element.RealizeContract(pump);
        element.AssignPropertyValue(speed, pump, speed.CreateDoublePropertyValueData(3));

        // EvaluateFormulasAsync on the appointer evaluates the elements below it: Speed 3 gives
        // Flow 3 * 2 = 6.
        Run(catalog.EvaluateFormulasAsync());
        Assert.Equal(6.0, ((IDoublePropertyValue)element.GetProperty("FLOW", pump).Value).Value);

        element.AssignPropertyValue(speed, pump, speed.CreateDoublePropertyValueData(5));
        // Evaluating from the formula side reaches the same element, and with Speed now 5 the
        // result is 10.
        Run(flow.EvaluateAsync());
        Assert.Equal(10.0, ((IDoublePropertyValue)element.GetProperty("FLOW", pump).Value).Value);
    }

    /// <summary>
    /// RethrowException raises any error the operation ended with, so a failed run fails the test.
    /// Start has to come before Wait.
    /// </summary>
    private static void Run(IAsyncOperation operation)
    {
        operation.Start();
        operation.Wait();
        operation.RethrowException();
    }
}
