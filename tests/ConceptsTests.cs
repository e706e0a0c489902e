/*
 * Each test opens its own host with FullMdmHost.Open, builds concepts, property definitions,
 * catalogs or formulas through host.Session.Objects, and asserts what the model reports back. The
 * tests cover several areas: concept hierarchies and absolute codes, null lookups, permanent
 * concepts, and blank codes and descriptions. They also cover property sources inherited by
 * sub-concepts, per-concept flags and display names, appointing concepts to groups and template
 * tables, default values, and usage statistics.
 */
using FullMdm.Example;
using Welletec.Polynom.Engine.Core.Exceptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class ConceptsTests
{
    [Fact]
    public void ConceptHierarchyIsCreatedAndReadBack()
    {
        // The using declaration disposes the host when the test ends, including when an assertion
        // fails.
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var root = objects.CreateConcept("Machine", "M");
        var sub = root.CreateSubConcept("Pump", "P");
        // Passing sub as the third argument puts the new concept under it, so the hierarchy has
        // three levels: root, sub, leaf.
        var leaf = objects.CreateConcept("Vane pump", "V", sub);

        Assert.Same(root, sub.SuperConcept);
        // AllSubConcepts is expected to list every descendant, nearest first (sub, then leaf).
        // AllSuperConcepts walks the other way from leaf (sub, then root).
        Assert.Equal(new[] { sub, leaf }, root.AllSubConcepts);
        Assert.Equal(new[] { sub, root }, leaf.AllSuperConcepts);
        // The absolute code joins the codes from the root down with dots: M, P and V give M.P.V.
        Assert.Equal("M.P.V", leaf.AbsoluteCode);
        Assert.True(leaf.IsKindOf(root));
        Assert.False(root.IsKindOf(leaf));
        // Only a concept without a super-concept is expected among RootConcepts.
        Assert.Contains(root, objects.RootConcepts);
        Assert.DoesNotContain(sub, objects.RootConcepts);
    }

    [Fact]
    public void PropertySourceLookupsWithoutAKeyGiveNull()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var concept = objects.CreateConcept("Valve");

        // Each lookup overload answers null for an empty or null key instead of throwing. The
        // casts pick the string, property definition and property source overloads.
        Assert.Null(concept.GetConceptPropertySource(""));
        Assert.Null(concept.GetConceptPropertySource((string)null));
        Assert.Null(concept.GetConceptPropertySource((IPropertyDefinition)null));
        Assert.Null(concept.GetPropertySource(""));
        Assert.Null(concept.GetConceptPropertySource((IPropertySource)null));
    }

    [Fact]
    public void PermanentConceptRefusesPropertySourcesAndDeletion()
    {
        using var host = FullMdmHost.Open();
        // A known concept is expected to be permanent.
        var known = host.Session.Objects.GetKnownConcept(KnownConceptKind.Document);

        // Assert.Throws matches the exact exception type. Creating a source is expected to throw a
        // plain Exception, while deleting a source or the concept throws
        // ChangePermanentObjectException. The concept stays alive after all three calls.
        Assert.Throws<Exception>(() => known.CreatePropertySource(null));
        Assert.Throws<ChangePermanentObjectException>(() => known.DeletePropertySource(null));
        Assert.Throws<ChangePermanentObjectException>(() => known.Delete());
        Assert.True(known.IsAlive());
    }

    [Fact]
    public void BlankCodeAndDescriptionAreLeftOutOnCreationButAnEmptySubConceptDescriptionIsWritten()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var id = Guid.NewGuid();

        // A code and a description made only of blanks are not stored and read back null. The
        // given id is kept.
        var concept = objects.CreateConcept("Tank", "  ", description: " ", id: id);
        // An empty description given to CreateSubConcept is written as it is, so it reads back ""
        // rather than null.
        var sub = concept.CreateSubConcept("Open tank", description: "");

        Assert.Equal(id, concept.Id);
        Assert.Null(concept.Code);
        Assert.Null(concept.Description);
        Assert.Equal("", sub.Description);
        Assert.Null(objects.GetByCode<IConcept>(""));
    }

    [Fact]
    public void PropertySourcesAreInheritedAndSeenThroughConceptPropertySources()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Pump data");
        var flow = group.CreateDoublePropertyDefinition("Flow", "FLOW");
        var vanes = group.CreateIntegerPropertyDefinition("Vanes", "VANES");
        var pump = objects.CreateConcept("Pump", "PMP");
        var vanePump = pump.CreateSubConcept("Vane pump", "VP");

        // Without a storage type, the source is persistent. The second source asks for transient
        // storage explicitly.
        var flowSource = pump.CreatePropertySource(flow);
        var vanesSource = vanePump.CreatePropertySource(vanes, storageType: ObjectStorageType.Transient);

        Assert.Same(pump, flowSource.OwnerContract);
        Assert.Equal((ObjectStorageType.Persistent, ObjectStorageType.Transient), (flowSource.StorageType, vanesSource.StorageType));
        // The sub-concept lists the inherited source before its own. The super-concept sees only
        // its own source.
        Assert.Equal(new[] { flowSource, vanesSource }, vanePump.AllPropertySources);
        Assert.Equal(new[] { flowSource }, pump.AllPropertySources);
        // Looking a definition up through the sub-concept gives a view bound to vanePump that is
        // marked inherited and takes its display name from the definition.
        var inherited = vanePump.GetConceptPropertySource(flow);
        Assert.True(inherited.IsInherited);
        Assert.Same(vanePump, inherited.Concept);
        Assert.Equal("Flow", inherited.DisplayName);
        Assert.False(vanePump.GetConceptPropertySource("VANES").IsInherited);
        // The path made of the concept's absolute code and the definition code, PMP.VP.FLOW,
        // resolves to the very same instance as the lookup.
        Assert.Same(inherited, objects.Get<IConceptPropertySource>("PMP.VP.FLOW"));
        // A source for a definition the concept already inherits is refused.
        // CanCreatePropertySource answers false and CreatePropertySource throws
        // InvalidOperationException.
        Assert.False(vanePump.CanCreatePropertySource(flow));
        Assert.Throws<InvalidOperationException>(() => vanePump.CreatePropertySource(flow));
    }

    [Fact]
    public void ConceptPropertySourceFlagsAndDisplayNameAreKeptPerConcept()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var label = objects.PropDefCatalog.CreatePropDefGroup("Texts").CreateStringPropertyDefinition("Label", "LBL");
        var root = objects.CreateConcept("Part", "PRT");
        var sub = root.CreateSubConcept("Bolt", "BLT");
        var source = root.CreatePropertySource(label);
        // own is the root concept's view of the source, which is where the per-concept flags live.
        var own = root.GetConceptPropertySource(source);

        // These flags stay on the root's view, so the sub-concept's view is not mandatory. The
        // display name set here also reaches the inheritors' views.
        own.IsIndexable = true;
        own.IsMandatory = true;
        own.SetDisplayNameIncludingInheritors("Marking");

        Assert.True(own.IsMandatory);
        Assert.False(sub.GetConceptPropertySource(source).IsMandatory);
        Assert.Equal("Marking", sub.GetConceptPropertySource(source).DisplayName);
        // Setting IsIndexable puts the view into the session-wide list of indexable sources.
        Assert.Equal(new IContractPropertySource[] { own }, objects.AllIndexableContractPropertySources);
        // Deleting the source answers true, drops the inherited views and empties the indexable
        // list. A second delete answers false.
        Assert.True(root.DeletePropertySource(source));
        Assert.Empty(sub.ConceptPropertySources);
        Assert.Empty(objects.AllIndexableContractPropertySources);
        Assert.False(root.DeletePropertySource(source));
    }

    [Fact]
    public void ConceptsAppointedToAGroupReachItsSubGroupsUnlessDisabledThere()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var hexBolts = bolts.CreateGroup("Hex bolts");
        var bolt = objects.CreateConcept("Bolt", "BOLT");

        // Appointing the same concept again returns the first appointment rather than adding
        // another one.
        var appointed = bolts.AddAppointedConcept(bolt);

        Assert.Same(appointed, bolts.AddAppointedConcept(bolt));
        Assert.Same(bolts, appointed.ConceptAppointer);
        // The sub-group hexBolts sees the concept through the appointment on bolts, yet the
        // concept's Appointers list only bolts.
        Assert.Equal(new[] { bolt }, hexBolts.Concepts);
        Assert.Equal(new IConceptAppointer[] { bolts }, bolt.Appointers);
        Assert.Same(appointed, bolt.GetAppointedConcept(hexBolts));
        // The appointing group has no overlapped appointment of its own. A sub-group does have
        // one, and disabling it hides the concept there while AllAppointedConcepts still lists the
        // inherited appointment.
        Assert.Null(appointed.GetOverlappedAppointedConcept(bolts));

        appointed.GetOverlappedAppointedConcept(hexBolts).IsDisabled = true;
        Assert.Empty(hexBolts.Concepts);
        Assert.Equal(new[] { appointed }, hexBolts.AllAppointedConcepts);

        // Removal answers true once and false after that. Afterwards the sub-group has no
        // appointments left either.
        Assert.True(bolts.RemoveAppointedConcept(bolt));
        Assert.False(bolts.RemoveAppointedConcept(bolt));
        Assert.Empty(bolt.Appointers);
        Assert.Empty(hexBolts.AllAppointedConcepts);
    }

    [Fact]
    public void TemplateViewpointTableGivesItsAppointmentsInReverseOrderWhenAsked()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var bolts = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        // HasElementFactory is switched on before ElementFactory is used to make the template
        // table.
        bolts.HasElementFactory = true;
        var template = bolts.ElementFactory.CreateTemplateViewpointTableDefinition();
        template.AddAppointedConcept(objects.CreateConcept("Bolt", "BOLT"));
        template.AddAppointedConcept(objects.CreateConcept("Nut", "NUT"));

        // With IsReverseOrder on, the appointments come back last first: Nut, then Bolt.
        template.IsReverseOrder = true;
        Assert.True(template.IsReverseOrder);
        Assert.Equal(new[] { "Nut", "Bolt" }, template.AllAppointedConcepts.Select(a => a.Concept.Name));
    }

    [Fact]
    public void DefaultValueOfAContractPropertySourceReadsBackHoweverItIsSet()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var number = objects.PropDefCatalog.CreatePropDefGroup("Pump data").CreateStringPropertyDefinition("Number", "NUM");
        var pump = objects.CreateConcept("Pump", "PMP");
        // GetConceptPropertySource turns the source returned by CreatePropertySource into the
        // pump's own view, which carries the default value.
        var source = pump.GetConceptPropertySource(pump.CreatePropertySource(number));

        // AssignPropertyValue makes the value the default and returns it. Assigning that returned
        // object back restores PUMP-01 after PUMP-02 replaced it.
        var first = source.AssignPropertyValue(number.CreateStringPropertyValueData("PUMP-01"));
        Assert.Equal("PUMP-01", ((IStringPropertyValueData)source.DefaultPropertyValue).Value);
        source.AssignPropertyValue(number.CreateStringPropertyValueData("PUMP-02"));
        source.DefaultPropertyValue = first;
        Assert.Equal("PUMP-01", ((IStringPropertyValueData)source.DefaultPropertyValue).Value);
    }

    [Fact]
    public void StatisticsOfAConceptAndItsSourcesCountWhatUsesThem()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var flow = objects.PropDefCatalog.CreatePropDefGroup("Pump data").CreateStringPropertyDefinition("Flow", "FLOW");
        var pump = objects.CreateConcept("Pump", "PMP");
        var vanePump = pump.CreateSubConcept("Vane pump", "VP");
        var source = pump.GetConceptPropertySource(pump.CreatePropertySource(flow));
        var element = objects.CreateReference("Parts").CreateCatalog("Pumps").CreateGroup("Pumps").CreateElement("P-1");
        // The element realizes the sub-concept, so its value for flow is counted against the
        // source on pump.
        element.RealizeContract(vanePump);
        element.AssignPropertyValue(flow, vanePump, flow.CreateStringPropertyValueData("fast"));
        var formula = objects.FormulaCatalog.CreateFormulaGroup("Pumps").CreateFormula("Flow", "1");

        // The expected counts for pump are: one sub-concept, one own property source, and one
        // owner, which is the element realizing vanePump.
        Assert.Equal(new[] { ("Sub-concepts", 1), ("Property sources", 1), ("Owners", 1) }, pump.Statistic.Select(i => (i.Message, i.Count)));
        Assert.Equal(new[] { ("Values", 1) }, source.Statistic.Select(i => (i.Message, i.Count)));
        var inherited = vanePump.GetConceptPropertySource(source.PropertySource);
        // A formula set through the inherited view is listed only on that view, not on the root's
        // view of the same source.
        inherited.SetFormula(element, formula);
        Assert.Equal(new[] { formula }, inherited.AllFormulas);
        Assert.Empty(source.AllFormulas);
    }
}
