/*
 * Xunit tests that open a fresh FullMdmHost for each test and build a small bolt model with the
 * nested Bolts fixture. They then assign, read, share, convert, copy and delete property values on
 * elements and on other owners. In most tests the fixture creates the definitions, a concept with
 * a property source for each one, and a target group. Elements then realize the concept, and
 * values are assigned with that concept as the qualifier. Reads go by property code (MRK, CNT,
 * SIZE, KND) and are cast to the typed value-data interfaces. Long operations go through Run,
 * which starts the operation, waits for it and rethrows its failure.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class PropertyValuesTests
{
    /// <summary>
    /// Builds the shared model for one host. It creates a Length measure entity with Metre and
    /// Millimetre units, four property definitions in one group, and a Bolt concept with a property
    /// source for each definition. It also creates the Parts/Fasteners/Bolts group where the tests
    /// create their elements.
    /// </summary>
    private sealed class Bolts
    {
        public Bolts(FullMdmHost host)
        {
            var objects = host.Session.Objects;
            var group = objects.PropDefCatalog.CreatePropDefGroup("Bolt data");
            var length = objects.CreateMeasureEntity("Length", code: "LEN");
            Metre = length.CreateMeasureUnit("Metre", code: "M");
            // The factor of 1000 is what makes 40 Millimetre convert to 0.04 Metre in the first
            // test, and 0.04 Metre read back as 40 Millimetre after the default-unit operation.
            Millimetre = length.CreateMeasureUnit("Millimetre", fromBasicFactor: 1000, code: "MM");
            Marking = group.CreateStringPropertyDefinition("Marking", "MRK");
            Count = group.CreateIntegerPropertyDefinition("Count", "CNT");
            // Size is bound to the Length entity, so its values carry Metre or Millimetre until
            // ChangeMeasureEntityAsync moves the definition to another entity.
            Size = group.CreateDoublePropertyDefinition("Size", "SIZE", length);
            Kind = group.CreateEnumPropertyDefinition("Kind", "KND", items: new[] { "hex", "round" });
            Concept = objects.CreateConcept("Bolt", "BLT");
            // A definition can only take values through the concept once it has a property source
            // there. Later tests also look these sources up by code with GetConceptPropertySource.
            foreach (var definition in new IPropertyDefinition[] { Marking, Count, Size, Kind })
            {
                Concept.CreatePropertySource(definition);
            }
            Group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        }

        public IMeasureUnit Metre { get; }
        public IMeasureUnit Millimetre { get; }
        public IStringPropertyDefinition Marking { get; }
        public IIntegerPropertyDefinition Count { get; }
        public IDoublePropertyDefinition Size { get; }
        public IEnumPropertyDefinition Kind { get; }
        public IConcept Concept { get; }
        public IGroup Group { get; }

        /// <summary>
        /// Creates an element and realizes the concept on it, which must happen before values can
        /// be assigned through the concept. Tests that need an element without the realization call
        /// Group.CreateElement instead.
        /// </summary>
        public IElement Bolt(string name)
        {
            var element = Group.CreateElement(name);
            element.RealizeContract(Concept);
            return element;
        }
    }

    [Fact]
    public void ValuesOfEveryKindAreAssignedReadBackAndDeleted()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        var element = bolts.Bolt("M8x40");

        // Each definition makes its own value data. The concept passed as the second argument
        // picks the property source the value is stored under.
        element.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));
        element.AssignPropertyValue(bolts.Count, bolts.Concept, bolts.Count.CreateIntegerPropertyValueData(4));
        // The value is stored as 40 in Millimetre and is not turned into the basic unit, as the
        // read-back of value and unit name shows.
        element.AssignPropertyValue(bolts.Size, bolts.Concept, bolts.Size.CreateDoublePropertyValueSimpleData(40, bolts.Millimetre));
        element.AssignPropertyValue(bolts.Kind, bolts.Concept, bolts.Kind.CreateEnumPropertyValueData("hex"));

        Assert.True(element.Realizes(bolts.Concept));
        Assert.Equal("M8", ((IStringPropertyValueData)element.GetPropertyValue("MRK")).Value);
        // GetProperty with the concept reaches the same stored value as GetPropertyValue by code
        // alone.
        Assert.Equal(4, ((IIntegerPropertyValueData)element.GetProperty("CNT", bolts.Concept).Value).Value);
        var size = (IDoublePropertyValueData)element.GetPropertyValue("SIZE");
        Assert.Equal((40, "Millimetre"), (size.Value, size.MeasureUnit.Name));
        // 40 with Millimetre's factor of 1000 gives 0.04 Metre, compared to nine decimal places.
        Assert.Equal(0.04, size.MeasureUnit.ConvertTo(bolts.Metre, size.Value), 9);
        Assert.Equal("hex", ((IEnumPropertyValueData)element.GetPropertyValue("KND")).Value);
        Assert.Contains(element.Properties, p => p.Definition == bolts.Kind && p.Value != null);

        // Assigning null removes the stored value instead of storing an empty one, so the read by
        // code returns null.
        element.AssignPropertyValue(bolts.Count, bolts.Concept, null);
        Assert.Null(element.GetPropertyValue("CNT"));
        // With Count removed, three of the four concept properties still hold a value.
        Assert.Equal(3, element.GetProperties(Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyCollectionOptions.WithValue).Count(p => p.Contract == bolts.Concept));
    }

    [Fact]
    public void EqualValuesOfOneDefinitionAreOneStoredValue()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        var first = bolts.Bolt("M8x40");
        var second = bolts.Bolt("M8x50");

        first.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));
        second.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));

        // Equal data for the same definition is stored once, so both elements point to the same
        // wrapper value object.
        Assert.Same(first.GetPropertyValue("MRK").WrapperPropertyValue, second.GetPropertyValue("MRK").WrapperPropertyValue);
        // Reassigning the second element gives it a new stored value and leaves the first
        // element's shared M8 as it was.
        second.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M10"));
        Assert.NotSame(first.GetPropertyValue("MRK").WrapperPropertyValue, second.GetPropertyValue("MRK").WrapperPropertyValue);
        Assert.Equal("M8", ((IStringPropertyValueData)first.GetPropertyValue("MRK")).Value);
    }

    [Fact]
    public void AContractThatTheOwnerDoesNotRealizeTakesNoValueAndDerealizingDropsTheValues()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        // The element is created straight in the group, so the concept is not realized on it.
        var element = bolts.Group.CreateElement("M8x40");

        Assert.False(element.Realizes(bolts.Concept));
        // Assigning through a concept the owner does not realize throws.
        Assert.ThrowsAny<Exception>(() => element.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8")));

        var realization = element.RealizeContract(bolts.Concept);
        // A second RealizeContract call returns the existing realization instead of creating
        // another.
        Assert.Same(realization, element.RealizeContract(bolts.Concept));
        Assert.Same(realization, element.GetContractRealization(bolts.Concept));
        // A new realization owns its values. The default-value test below switches this off to
        // show the source default instead.
        Assert.True(realization.OwnPropertyValues);
        element.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));

        // DerealizeContract returns true only when it removed a realization, so the second call
        // finds none and returns false.
        Assert.True(element.DerealizeContract(bolts.Concept));
        Assert.False(element.DerealizeContract(bolts.Concept));
        // Removing the realization also removes the values assigned through it and ends the
        // realization object itself.
        Assert.Null(element.GetPropertyValue("MRK"));
        Assert.False(realization.IsAlive());
        Assert.Empty(element.RealizedContracts);
    }

    [Fact]
    public void ConceptAppointedToTheGroupGivesItsPropertiesToTheElements()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        var element = bolts.Group.CreateElement("M8x40");

        // Appointing the concept to the group makes the group's elements inherit it, so values can
        // be assigned without realizing the concept on the element.
        bolts.Group.AddAppointedConcept(bolts.Concept);
        element.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));

        Assert.Contains(bolts.Concept, element.InheritedConcepts);
        Assert.Contains(bolts.Concept, element.AllContracts);
        // The concept reaches the element only by inheritance, so it is absent from the realized
        // contracts and cannot be derealized there.
        Assert.Empty(element.RealizedContracts);
        Assert.False(element.CanDerealizeContract(bolts.Concept));
        Assert.Equal("M8", ((IStringPropertyValueData)element.GetPropertyValue("MRK")).Value);
    }

    [Fact]
    public void OwnPropertyIsAValueOfTheDefinitionItselfAndTheElementNameIsAValueToo()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        var element = bolts.Group.CreateElement("M8x40");

        // An own property is attached to the element directly, without any concept, and already
        // holds a value once created.
        element.CreateOwnProperty(bolts.Count);
        var own = element.GetProperty("CNT");
        Assert.True(own.IsOwn);
        Assert.NotNull(own.Value);
        // Deleting returns false when the own property is already gone.
        Assert.True(element.DeleteOwnProperty(bolts.Count));
        Assert.False(element.DeleteOwnProperty(bolts.Count));

        // The element name is also exposed as a string property value under the code Name.
        element.Name = "M8x45";
        Assert.Equal("M8x45", ((IStringPropertyValueData)element.GetPropertyValue("Name")).Value);
    }

    [Fact]
    public void DeletedElementLetsGoOfItsValuesAndDocuments()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var bolts = new Bolts(host);
        var element = bolts.Bolt("M8x40");
        var document = objects.CreateReference("Docs").DocumentCatalog.CreateDocumentGroup("Drawings").CreateDocument("Bolt drawing");
        element.LinkDocument(document);
        element.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));

        // The delete runs inside an explicit transaction. The checks after Commit expect the
        // document link and the value to be released.
        var transaction = objects.StartTransaction();
        element.Delete();
        transaction.Commit();

        Assert.Empty(document.DocumentOwners);
        // HasValues turns false because the only element holding a Marking value was deleted.
        Assert.False(bolts.Marking.HasValues);
    }

    /// <summary>
    /// Starts the operation, blocks until it ends, and rethrows the exception it recorded, so a
    /// failed operation surfaces as an ordinary exception inside Assert.ThrowsAny. The rethrow only
    /// has something to report after the wait.
    /// </summary>
    private static void Run(IAsyncOperation operation)
    {
        operation.Start();
        operation.Wait();
        operation.RethrowException();
    }

    [Fact]
    public void LongOperationGivesEveryValueOfASourceInItsDefaultUnit()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        var element = bolts.Bolt("M8x40");
        var source = bolts.Concept.GetConceptPropertySource("SIZE");
        // The value is stored as 0.04 Metre before the source default unit changes.
        element.AssignPropertyValue(bolts.Size, bolts.Concept, bolts.Size.CreateDoublePropertyValueSimpleData(0.04, bolts.Metre));

        source.DefaultMeasureUnit = bolts.Millimetre;
        // The long operation rewrites the source's existing values in the new default unit, so
        // 0.04 Metre times 1000 reads back as 40 Millimetre.
        Run(source.SetDefaultMeasureUnitForAllValues());

        var size = (IDoublePropertyValueData)element.GetPropertyValue("SIZE");
        Assert.Equal("Millimetre", size.MeasureUnit.Name);
        Assert.Equal(40, size.Value, 9);
    }

    [Fact]
    public void SourceBecomesUniqueOnlyWhenItsValuesDifferAndChangingTheEntityKeepsTheNumbers()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var bolts = new Bolts(host);
        var first = bolts.Bolt("M8x40");
        var second = bolts.Bolt("M8x50");
        var marking = bolts.Concept.GetConceptPropertySource("MRK");
        first.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));
        second.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));

        // Both elements hold M8, so making the source unique fails with a message containing "not
        // unique" and leaves the flag false.
        Assert.Contains("not unique", Assert.ThrowsAny<Exception>(() => Run(marking.SetIsUniqueAsync())).Message);
        Assert.False(marking.IsUnique);
        // Once the values are M8 and M10 the same operation succeeds. ResetIsUniqueAsync then
        // clears the flag again.
        second.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M10"));
        Run(marking.SetIsUniqueAsync());
        Assert.True(marking.IsUnique);
        Run(marking.ResetIsUniqueAsync());
        Assert.False(marking.IsUnique);

        first.AssignPropertyValue(bolts.Size, bolts.Concept, bolts.Size.CreateDoublePropertyValueSimpleData(40, bolts.Millimetre));
        // Inch is created in a new entity without a factor.
        var inch = objects.CreateMeasureEntity("Imperial length").CreateMeasureUnit("Inch");
        // Moving Size to another measure entity keeps the stored number 40 and relabels it with
        // the given unit, without converting the number.
        Run(bolts.Size.ChangeMeasureEntityAsync(inch.MeasureEntity, inch));
        var size = (IDoublePropertyValueData)first.GetPropertyValue("SIZE");
        Assert.Equal((40, "Inch"), (size.Value, size.MeasureUnit.Name));
        Assert.Equal("Imperial length", bolts.Size.MeasureEntity.Name);
    }

    [Fact]
    public void TableValueHoldsRowsWhoseCellsAreValuesOfTheColumns()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var bolts = new Bolts(host);
        var threads = objects.PropDefCatalog.CreatePropDefGroup("Tables").CreateTablePropertyDefinition("Threads", "THR");
        // The table definition is also a contract, and the property sources created on it become
        // the table's two columns.
        var columns = (IContract)threads;
        columns.CreatePropertySource(bolts.Marking);
        columns.CreatePropertySource(bolts.Count);
        // The table definition becomes a source of the concept, so an element realizing the
        // concept can hold a table value.
        bolts.Concept.CreatePropertySource(threads);
        var element = bolts.Bolt("M8x40");

        // EnsurePropertyValue creates the table value on the first call and returns that same
        // value on later calls.
        var table = threads.EnsurePropertyValue(bolts.Concept, element);
        Assert.Same(table, threads.EnsurePropertyValue(bolts.Concept, element));
        Assert.Equal(2, threads.Columns.Count);
        Assert.Equal(2, table.Columns.Count);
        var row = table.AddRow();
        // Cells are assigned with the table contract as qualifier, not the bolt concept.
        row.AssignPropertyValue(bolts.Marking, columns, bolts.Marking.CreateStringPropertyValueData("M8x1.25"));
        row.AssignPropertyValue(bolts.Count, columns, bolts.Count.CreateIntegerPropertyValueData(2));

        // A row's owner is the element that holds the table, not the table itself.
        Assert.Same(element, row.Owner);
        Assert.Equal("M8x1.25", ((IStringPropertyValueData)Assert.Single(table.Rows).GetPropertyValue("MRK")).Value);
        Assert.Same(table, element.GetPropertyValue("THR"));
        Assert.True(threads.HasValues);

        // RemovePropertyValue returns false once nothing is left. Removing the table also ends its
        // rows.
        Assert.True(threads.RemovePropertyValue(bolts.Concept, element));
        Assert.False(threads.RemovePropertyValue(bolts.Concept, element));
        Assert.Null(element.GetPropertyValue("THR"));
        Assert.False(row.IsAlive());
    }

    [Fact]
    public void RealizationWithoutOwnValuesShowsTheDefaultValueOfTheSource()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        var standard = bolts.Bolt("Standard");
        var element = bolts.Group.CreateElement("M8x40");
        var realization = element.RealizeContract(bolts.Concept);
        var source = bolts.Concept.GetConceptPropertySource("MRK");
        // The source default is a value assigned to another element, and AssignPropertyValue
        // returns that stored value.
        source.DefaultPropertyValue = standard.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));
        element.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M10"));

        // With OwnPropertyValues off, the element shows the source default M8. Switching it back
        // shows the element's own M10, which was kept meanwhile.
        realization.OwnPropertyValues = false;
        Assert.Equal("M8", ((IStringPropertyValueData)element.GetProperty("MRK", bolts.Concept).Value).Value);
        realization.OwnPropertyValues = true;
        Assert.Equal("M10", ((IStringPropertyValueData)element.GetProperty("MRK", bolts.Concept).Value).Value);
        Assert.Equal("M8", ((IStringPropertyValueData)source.DefaultPropertyValue).Value);
    }

    [Fact]
    public void CopyTakesRealizedContractsAndValuesOnlyWhenAsked()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        var element = bolts.Bolt("M8x40");
        element.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));
        element.CreateOwnProperty(bolts.Count);

        // With no options the copy neither realizes the concept nor takes the own Count property.
        var bare = element.CopyTo(bolts.Group, "Bare");
        // PropertyValues alone copies the own Count property. It does not copy M8, which was
        // assigned through the concept realization that is not copied.
        var values = element.CopyTo(bolts.Group, "Values", Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationItemCopyingOptions.PropertyValues);
        // Both flags together bring the realization and its M8 value along. The copy takes the
        // name passed in.
        var full = element.CopyTo(bolts.Group, "Full", Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationItemCopyingOptions.PropertyValues
            | Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationItemCopyingOptions.RealizedContracts);

        Assert.False(bare.Realizes(bolts.Concept));
        Assert.Null(bare.GetPropertyValue("CNT"));
        Assert.Null(values.GetPropertyValue("MRK"));
        Assert.NotNull(values.GetPropertyValue("CNT"));
        Assert.Equal("M8", ((IStringPropertyValueData)full.GetPropertyValue("MRK")).Value);
        Assert.Equal("Full", full.Name);
    }

    [Fact]
    public void SessionGivesTheValuesOfManyOwnersAndEveryValueWhenNoQualifierIsGiven()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        var first = bolts.Bolt("M8x40");
        var second = bolts.Bolt("M8x50");
        first.AssignPropertyValue(bolts.Marking, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));
        first.AssignPropertyValue(bolts.Count, bolts.Concept, bolts.Count.CreateIntegerPropertyValueData(4));
        var marking = bolts.Concept.GetConceptPropertySource("MRK");

        // A null qualifier list returns every value of each owner, including the Name value. That
        // is why the second element, with nothing assigned, still has an entry holding M8x50.
        var all = host.Session.Objects.GetPropertyValues(new IPropertyOwner[] { first, second }, null);
        // With a qualifier only matching values come back, and owners with no match get no
        // dictionary entry.
        var asked = host.Session.Objects.GetPropertyValues(new IPropertyOwner[] { first, second }, new IPropertyQualifier[] { marking });

        Assert.Contains(all[first].Values, v => v is IIntegerPropertyValueData { Value: 4 });
        Assert.Contains(all[second].Values, v => v is IStringPropertyValueData { Value: "M8x50" });
        Assert.Equal("M8", ((IStringPropertyValueData)Assert.Single(asked[first]).Value).Value);
        Assert.False(asked.ContainsKey(second));
    }

    [Fact]
    public void DoubleAssignedWithoutAUnitReadsBackInTheDefaultUnitOfItsSource()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        var element = bolts.Bolt("M8x40");
        // The default unit is set before the assignment, so data built without a unit takes
        // Millimetre.
        bolts.Concept.GetConceptPropertySource("SIZE").DefaultMeasureUnit = bolts.Millimetre;

        // No unit is passed, yet the value reads back as 16 Millimetre both by code and through
        // the concept.
        element.AssignPropertyValue(bolts.Size, bolts.Concept, bolts.Size.CreateDoublePropertyValueSimpleData(16));

        var size = (IDoublePropertyValueData)element.GetPropertyValue("SIZE");
        Assert.Equal((16, "Millimetre"), (size.Value, size.MeasureUnit?.Name));
        Assert.Equal("Millimetre", ((IDoublePropertyValueData)element.GetProperty("SIZE", bolts.Concept).Value).MeasureUnit?.Name);
    }

    [Fact]
    public void ToleranceBinaryAndDescribedItemValuesReadBackAsAssigned()
    {
        using var host = FullMdmHost.Open();
        var bolts = new Bolts(host);
        var group = host.Session.Objects.PropDefCatalog.CreatePropDefGroup("More bolt data");
        var drawing = group.CreateBinaryPropertyDefinition("Drawing", "DRW");
        var grade = group.CreateEnumIntPropertyDefinition("Grade", "GRD");
        bolts.Concept.CreatePropertySource(drawing);
        bolts.Concept.CreatePropertySource(grade);
        var element = bolts.Bolt("M8x40");

        // This overload stores 40 Millimetre with a lower tolerance of 0.1 and an upper tolerance
        // of 0.2, and the read-back reports Tolerance mode.
        bolts.Size.AssignDoublePropertyValue(element, bolts.Concept, 40, 0.1, 0.2, bolts.Millimetre);
        element.AssignPropertyValue(drawing, bolts.Concept, drawing.CreateBinaryPropertyValueData(new byte[] { 1, 2, 3 }));
        // AddItem registers the integer 8 with the description 8.8. The read-back returns that
        // item with its description.
        element.AssignPropertyValue(grade, bolts.Concept, grade.CreateEnumIntPropertyValueData(grade.AddItem(8, "8.8")));

        var size = (IDoublePropertyValueData)element.GetPropertyValue("SIZE");
        Assert.Equal((DoublePropertyMode.Tolerance, 0.1, 0.2), (size.Mode, size.LowerTolerance, size.UpperTolerance));
        Assert.False(((IBinaryPropertyValueData)element.GetPropertyValue("DRW")).IsEmpty);
        Assert.Equal("8.8", ((IEnumWithDescriptionPropertyValueData)element.GetPropertyValue("GRD")).Value.Description);
    }

    [Fact]
    public void ItemInASecondGroupFileAndLinkInstanceAnswerAsPropertyOwners()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var bolts = new Bolts(host);
        var element = bolts.Group.CreateElement("M8x40");
        // AddElement places the element in a second group and returns an item. A value assigned
        // through that item reads back on the element itself.
        var item = objects.CreateReference("Stock").CreateCatalog("Shelves").CreateGroup("Shelf 1").AddElement(element);
        var file = objects.CreateReference("Docs").DocumentCatalog.CreateDocumentGroup("Drawings").CreateDocument("Bolt drawing").CreateFile("bolt.txt", new byte[] { 1 });
        var definition = objects.LinkDefCatalog.CreateLinkDefGroup("Assembly").CreateLinkDefinition("Bolts", "Nuts");
        var instance = definition.Destination.CreateLink(element, bolts.Group.CreateElement("M8"));

        element.RealizeContract(bolts.Concept);
        bolts.Marking.AssignPropertyValue((IPropertyValueOwner)item, bolts.Concept, bolts.Marking.CreateStringPropertyValueData("M8"));
        file.RealizeContract(bolts.Concept);
        file.AssignPropertyValue(bolts.Count, bolts.Concept, bolts.Count.CreateIntegerPropertyValueData(2));
        instance.RealizeContract(bolts.Concept);
        instance.AssignPropertyValue(bolts.Count, bolts.Concept, bolts.Count.CreateIntegerPropertyValueData(3));

        Assert.Equal("M8", ((IStringPropertyValueData)element.GetPropertyValue("MRK")).Value);
        // Files and link instances have no scopes, yet they take realizations and values.
        // GetPropertyValues returns exactly one value for each of them.
        Assert.Empty(file.Scopes);
        Assert.Empty(instance.Scopes);
        var values = objects.GetPropertyValues(new IPropertyOwner[] { file, instance }, null);
        Assert.Equal(2, ((IIntegerPropertyValueData)Assert.Single(values[file]).Value).Value);
        Assert.Equal(3, ((IIntegerPropertyValueData)Assert.Single(values[instance]).Value).Value);
    }
}
