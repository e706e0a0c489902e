/*
 * These tests cover link definitions, links between elements, and compatibility conditions. Most
 * tests start from OpenWithDefinition, which returns an open host together with one definition and
 * two empty groups, Bolts and Nuts, of a Parts catalog. The caller takes over the host and
 * disposes it through a using declaration. CompareDiameters and Fastener add a double property
 * compared across the two ends and elements holding values of it, so conditions can be checked
 * against numbers. The sections cover moving, editing and appointing definitions, creating and
 * deleting links, scopes and multiplicity, trees over links and ends, and comparisons by number
 * and by text.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class LinksTests
{
    /// <summary>
    /// The multiplicities are passed through, and null leaves each end as CreateLinkDefinition
    /// makes it. The host stays open here, and the caller must dispose it.
    /// </summary>
    private static (FullMdmHost Host, ILinkDefinition Definition, IGroup Bolts, IGroup Nuts) OpenWithDefinition(
        LinkEndMultiplicity? sourceMultiplicity = null, LinkEndMultiplicity? destinationMultiplicity = null)
    {
        var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        // The ends are named Bolts and Nuts. The definition's name is built from them, so renaming
        // the destination to Nut later gives "Bolts - Nut".
        var definition = objects.LinkDefCatalog.CreateLinkDefGroup("Assembly")
            .CreateLinkDefinition("Bolts", "Nuts", sourceMultiplicity, destinationMultiplicity);
        return (host, definition, catalog.CreateGroup("Bolts"), catalog.CreateGroup("Nuts"));
    }

    // 14. Link definitions
    [Fact]
    public void LinkDefinitionIsMadeInAGroupWithTwoEnds()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var group = objects.LinkDefCatalog.CreateLinkDefGroup("Assembly");
        var subGroup = group.CreateLinkDefGroup("Fasteners");
        // A ZeroOrOne source is expected not to be multiple, and a OneOrMany destination is
        // expected to be multiple.
        var definition = subGroup.CreateLinkDefinition("Bolts", "Nuts", LinkEndMultiplicity.ZeroOrOne, LinkEndMultiplicity.OneOrMany);
        definition.Code = "BoltNut";
        // The end's absolute code joins the definition code and the end code, giving BoltNut.Bolt.
        // Both that path and the end's own code find the end.
        definition.Source.Code = "Bolt";

        Assert.Same(definition, Assert.Single(subGroup.LinkDefinitions));
        Assert.Contains(definition, objects.AllLinkDefinitions);
        Assert.Equal("Bolts", definition.Source.Name);
        Assert.False(definition.Source.IsMultiple);
        Assert.True(definition.Destination.IsMultiple);
        Assert.Same(definition.Destination, definition.Source.OtherEnd);
        Assert.Equal("BoltNut.Bolt", definition.Source.AbsoluteCode);
        Assert.Same(definition.Source, objects.Get<ILinkDefinitionEnd>("BoltNut.Bolt"));
        Assert.Same(definition.Source, objects.GetByCode<ILinkDefinitionEnd>("Bolt"));
    }

    [Fact]
    public void DefinitionAndGroupsMoveButNotUnderTheirOwnSubGroup()
    {
        var (host, definition, _, _) = OpenWithDefinition();
        // The discard name takes over the deconstructed host so it is disposed at the end of the
        // test.
        using var _ = host;
        var catalog = host.Session.Objects.LinkDefCatalog;
        var assembly = definition.OwnerGroup;
        var other = catalog.CreateLinkDefGroup("Other");
        var inner = other.CreateLinkDefGroup("Inner");

        // Moving a definition to the group it already sits in is accepted before the real move
        // into inner.
        definition.MoveTo(assembly);
        definition.MoveTo(inner);
        Assert.Empty(assembly.LinkDefinitions);
        Assert.Equal("Inner", definition.OwnerGroup.Name);

        // A group cannot move under its own sub-group. Moving inner to the catalog makes it a
        // top-level group with no parent and empties other.
        Assert.False(other.CanMoveTo(inner));
        inner.MoveTo(catalog);
        Assert.Null(inner.ParentGroup);
        Assert.Contains(inner, catalog.LinkDefGroups);
        Assert.Empty(other.LinkDefGroups);
    }

    [Fact]
    public void DefinitionIsNotMovedIntoTheProtectedGroupOfKnownLinks()
    {
        var (host, definition, _, _) = OpenWithDefinition();
        using var _ = host;
        // The group holding the known ConsistOf definition refuses the move, and the definition
        // stays in Assembly.
        var consistOf = host.Session.Objects.GetKnownLinkDefinition(KnownLinkDefinitionKind.ConsistOf);

        Assert.ThrowsAny<Exception>(() => definition.MoveTo(consistOf.OwnerGroup));
        Assert.Equal("Assembly", definition.OwnerGroup.Name);
    }

    [Fact]
    public void DefinitionDirectionsAreConvertedBothWays()
    {
        var (host, definition, _, _) = OpenWithDefinition();
        using var _ = host;
        // A new definition starts with direction None. Both directions then read back exactly what
        // was set.
        Assert.Equal(LinkDefinitionDirection.None, definition.Direction);

        definition.Direction = LinkDefinitionDirection.Backward;
        definition.CompatibilityDirection = CompatibilityDirection.Forward;

        Assert.Equal(LinkDefinitionDirection.Backward, definition.Direction);
        Assert.Equal(CompatibilityDirection.Forward, definition.CompatibilityDirection);
    }

    [Fact]
    public void EndEditsAreAppliedOnlyWhenTheyChangeSomething()
    {
        var (host, definition, _, _) = OpenWithDefinition();
        using var _ = host;
        var end = definition.Destination;

        end.Name = "Nut";
        end.Description = "Hex nuts";
        end.Multiplicity = LinkEndMultiplicity.ZeroOrOne;

        Assert.Equal("Nut", end.Name);
        Assert.Equal("Hex nuts", end.Description);
        Assert.Equal(LinkEndMultiplicity.ZeroOrOne, end.Multiplicity);
        Assert.Equal("Bolts - Nut", definition.Name);
        var log = host.Session.Objects.EventLogRoot;
        // The edit records are counted after the first edits. Setting the same name and
        // multiplicity again must add none.
        var edits = log.FindEventRecordsContainsMessage("EditLinkDefinitionEndProperty").Count;
        end.Name = "Nut";
        end.Multiplicity = LinkEndMultiplicity.ZeroOrOne;
        Assert.Equal(edits, log.FindEventRecordsContainsMessage("EditLinkDefinitionEndProperty").Count);
    }

    [Fact]
    public void DefinitionAppointsConcepts()
    {
        var (host, definition, _, _) = OpenWithDefinition();
        using var _ = host;
        var concept = host.Session.Objects.CreateConcept("Fastening", "F");

        // Appointing a concept to a definition lists it in Concepts. Removing it answers true once
        // and false after that.
        var appointed = definition.AddAppointedConcept(concept);

        Assert.Same(concept, appointed.Concept);
        Assert.Same(concept, Assert.Single(definition.Concepts));
        Assert.Same(appointed, definition.GetAppointedConcept(concept));
        Assert.True(definition.RemoveAppointedConcept(concept));
        Assert.False(definition.RemoveAppointedConcept(concept));
        Assert.Empty(definition.Concepts);
    }

    // 15. Links between objects
    [Fact]
    public void ElementsAreLinkedThroughAnEnd()
    {
        var (host, definition, bolts, nuts) = OpenWithDefinition();
        using var _ = host;
        var bolt = bolts.CreateElement("M8x40");
        var nut = nuts.CreateElement("M8");
        // Before any link exists, the element has no link for the end and no links at all.
        Assert.Null(bolt.GetLink(definition.Destination));
        Assert.Empty(bolt.Links);

        // CreateLink on the destination end takes the source-side item first, then the
        // destination-side item.
        var instance = definition.Destination.CreateLink(bolt, nut);

        Assert.Equal("M8x40", instance.SourceLinkableItem.LinkedElement.Name);
        Assert.Equal("M8", instance.DestinationLinkableItem.LinkedElement.Name);
        // Each item and end pair has one link object, reachable from the end and from the item.
        // The instance is reachable from either side, and the nut holds a link back to the bolt.
        var boltLink = definition.Destination.GetLink(bolt);
        Assert.Same(boltLink, bolt.GetLink(definition.Destination));
        Assert.Equal("M8", Assert.Single(boltLink.LinkedItems).LinkedElement.Name);
        Assert.Same(instance, boltLink.GetLinkInstance(nut));
        Assert.Same(instance, nut.GetLinkInstance(boltLink));
        Assert.Same(boltLink, instance.SourceLink);
        Assert.Equal("M8x40", Assert.Single(Assert.Single(nut.Links).LinkedItems).LinkedElement.Name);
        Assert.True(boltLink.Contains(nut));
    }

    [Fact]
    public void UnlinkingRemovesTheInstanceAndTheEmptyLinks()
    {
        var (host, definition, bolts, nuts) = OpenWithDefinition();
        using var _ = host;
        var bolt = bolts.CreateElement("M8x40");
        var nut = nuts.CreateElement("M8");
        var lockNut = nuts.CreateElement("M8 lock");
        var end = definition.Destination;
        // Passing an array links the bolt to both nuts in one call, which gives two linked items.
        end.CreateLink(bolt, new ILinkable[] { nut, lockNut });
        Assert.Equal(2, end.GetLink(bolt).LinkedItems.Count);

        // Deleting one pair keeps the other instance. The unlinked nut loses its link back.
        end.DeleteLink(bolt, nut);
        Assert.Equal("M8 lock", Assert.Single(end.GetLink(bolt).LinkedItems).LinkedElement.Name);
        Assert.Empty(nut.Links);

        // DeleteLinks removes the rest, so neither the bolt nor the end keeps links. end.GetLink
        // still answers with an object that has no items.
        end.DeleteLinks(bolt);
        Assert.Empty(bolt.Links);
        Assert.Empty(end.Links);
        Assert.Empty(end.GetLink(bolt).LinkedItems);
    }

    [Fact]
    public void SingleEndTakesOneItemAndCannotBecomeSingleWhenHoldingMore()
    {
        // The destination end takes at most one item per bolt, so a second link throws and the
        // first stays. On the source side, one nut is linked to two bolts, so switching that end
        // to One is refused.
        var (host, definition, bolts, nuts) = OpenWithDefinition(LinkEndMultiplicity.ZeroOrMany, LinkEndMultiplicity.ZeroOrOne);
        using var _ = host;
        var bolt = bolts.CreateElement("M8x40");
        var end = definition.Destination;
        end.CreateLink(bolt, nuts.CreateElement("M8"));

        Assert.ThrowsAny<Exception>(() => end.CreateLink(bolt, nuts.CreateElement("M8 lock")));
        Assert.Single(end.GetLink(bolt).LinkedItems);

        var source = definition.Source;
        var nut = nuts.CreateElement("M10");
        source.CreateLink(nut, bolts.CreateElement("M10x40"));
        source.CreateLink(nut, bolts.CreateElement("M10x50"));
        Assert.ThrowsAny<Exception>(() => source.Multiplicity = LinkEndMultiplicity.One);
        Assert.Equal(LinkEndMultiplicity.ZeroOrMany, source.Multiplicity);
    }

    [Fact]
    public void ItemsOutsideTheEndScopesAreNotLinked()
    {
        var (host, definition, bolts, nuts) = OpenWithDefinition();
        using var _ = host;
        var end = definition.Destination;
        // AddScope answers true for a new scope and false for a repeated one.
        Assert.True(end.AddScope(nuts));
        Assert.False(end.AddScope(nuts));
        Assert.True(end.CanRemoveScope(nuts));
        var bolt = bolts.CreateElement("M8x40");

        // Once the end has a scope, an item outside it is not linked. The failure is logged
        // against the bolt under CreateOneToOneLinkInstanceWithError.
        Assert.ThrowsAny<Exception>(() => end.CreateLink(bolt, bolts.CreateElement("M8x50")));
        Assert.Empty(bolt.Links);
        Assert.Contains(host.Session.Objects.EventLogRoot.FindEventRecordsContainsMessage("CreateOneToOneLinkInstanceWithError"), r => r.LoggedObject == bolt);
        end.CreateLink(bolt, nuts.CreateElement("M8"));
        Assert.Single(bolt.Links);

        // After the scope is removed, CanRemoveScope answers false for it.
        Assert.True(end.RemoveScope(nuts));
        Assert.False(end.CanRemoveScope(nuts));
    }

    [Fact]
    public void LinksTreeShowsTheLinksOfTheItemsInTheScopes()
    {
        var (host, definition, bolts, nuts) = OpenWithDefinition();
        using var _ = host;
        var bolt = bolts.CreateElement("M8x40");
        var holder = nuts.CreateElement("Holder");
        // The holder is linked to the bolt through the source end, and the bolt is linked to M8
        // through the destination end. The holder's source link, which holds the bolt, serves as
        // the scope.
        definition.Source.CreateLink(holder, bolt);
        definition.Destination.CreateLink(bolt, nuts.CreateElement("M8"));
        var scope = definition.Source.GetLink(holder);

        // Over that scope and the destination end, the tree has one node: the bolt's destination
        // link. The test expects two children under it.
        var tree = host.Session.Objects.CreateLinksTree(new IPropertyOwnerScope[] { scope }, new[] { definition.Destination });

        var node = Assert.Single(tree.RootNode.Children);
        Assert.Same(definition.Destination.GetLink(bolt), node.NodeObject);
        Assert.Equal(2, node.Children.Count);

        // The ends tree over the same scope lists only the destination end.
        var ends = host.Session.Objects.CreateLinkableEndsTree(new IPropertyOwnerScope[] { scope });
        Assert.Same(definition.Destination, Assert.Single(ends.RootNode.Children).NodeObject);
    }

    [Fact]
    public void LinkableEndsTreeShowsTheEndsWhoseScopesHoldAnUnlinkedItem()
    {
        var (host, definition, _, nuts) = OpenWithDefinition();
        using var _ = host;
        // The nuts group is a scope of the destination end and holds an unlinked element, so the
        // ends tree over the group lists that end.
        definition.Destination.AddScope(nuts);
        nuts.CreateElement("S8");

        var ends = host.Session.Objects.CreateLinkableEndsTree(new IPropertyOwnerScope[] { nuts });

        Assert.Same(definition.Destination, Assert.Single(ends.RootNode.Children).NodeObject);
    }

    [Fact]
    public void ClassificationTreeShowsGroupsDefinitionsAndTheEndsAsked()
    {
        var (host, definition, _, _) = OpenWithDefinition(LinkEndMultiplicity.One, LinkEndMultiplicity.ZeroOrMany);
        using var _ = host;

        // The source end has multiplicity One and the destination has ZeroOrMany. With only One
        // asked for, only the source end is shown under the definition's node.
        var tree = host.Session.Objects.CreateLinkDefClassificationTree(LinkDefClassificationTreeOptions.ShowLinkDefinitionEnds,
            new HashSet<LinkEndMultiplicity> { LinkEndMultiplicity.One });
        var assembly = tree.RootNode.Children.Single(n => n.NodeObject == definition.OwnerGroup);
        var definitionNode = Assert.Single(assembly.Children);
        Assert.Same(definition.Source, Assert.Single(definitionNode.Children).NodeObject);

        // This definition has no comparing condition, so with this option its group node has no
        // children.
        var withConditions = host.Session.Objects.CreateLinkDefClassificationTree(LinkDefClassificationTreeOptions.ShowOnlyLinksWithCompatibilityConditions);
        Assert.Empty(withConditions.RootNode.Children.Single(n => n.NodeObject == definition.OwnerGroup).Children);
    }

    // 16. Link compatibility conditions
    [Fact]
    public void CompatibilityConditionFindsTheItemsInTheEndScopes()
    {
        var (host, definition, bolts, nuts) = OpenWithDefinition();
        using var _ = host;
        var bolt = bolts.CreateElement("M8x40");
        var nut = nuts.CreateElement("M8");
        definition.Destination.AddScope(nuts);
        // The comparing condition has no property qualifiers, so it narrows nothing.
        definition.CreateComparingConditionDefinition("Thread", "THREAD", isMandatory: false);

        // A condition for an end and an element is transient and has one comparing entry per
        // definition of the link definition. Membership is bounded by the end's scope: the nut is
        // in it, and a new bolt is not.
        var condition = host.Session.Objects.CreateCompatibilityCondition(definition.Destination, bolt);

        Assert.Equal(ObjectStorageType.Transient, condition.StorageType);
        Assert.Same(bolt, condition.Element);
        Assert.Equal("Thread", Assert.Single(condition.ComparingConditions).Name);
        Assert.True(condition.Contains(nut));
        Assert.False(condition.Contains(bolts.CreateElement("M8x50")));
        Assert.Equal(new[] { "M8" }, condition.GetEnumerable<IElement>().Select(e => e.Name));
    }

    [Fact]
    public void CompatibilityConditionForValuesWithoutValuesKeepsToTheEndScopes()
    {
        var (host, definition, bolts, nuts) = OpenWithDefinition();
        using var _ = host;
        definition.Destination.AddScope(nuts);
        definition.CreateComparingConditionDefinition("Thread", "THREAD", isMandatory: false);

        // Without an element, the comparing entry has no value and no property definition, so only
        // the end's scope decides membership.
        var condition = host.Session.Objects.CreateCompatibilityCondition(definition.Destination);

        var comparing = Assert.Single(condition.ComparingConditions);
        Assert.Null(comparing.PropertyValue);
        Assert.Null(comparing.GetPropertyDefinition());
        Assert.True(condition.Contains(nuts.CreateElement("M8")));
        Assert.False(condition.Contains(bolts.CreateElement("M8x40")));
    }

    [Fact]
    public void ComparingConditionDefinitionNeedsANameAndIsDeleted()
    {
        var (host, definition, _, _) = OpenWithDefinition();
        using var _ = host;

        var comparing = definition.CreateComparingConditionDefinition("Thread", "THREAD", isMandatory: true);

        Assert.Same(comparing, Assert.Single(definition.ComparingConditionDefinitions));
        Assert.Same(definition.Source, comparing.Source.LinkDefinitionEnd);
        Assert.Same(definition.Destination, comparing.Destination.LinkDefinitionEnd);
        Assert.Equal(PropertyMixedComparisonType.None, comparing.CurrentType);
        Assert.ThrowsAny<Exception>(() => definition.CreateComparingConditionDefinition(null, null, false));

        comparing.Delete();
        Assert.Empty(definition.ComparingConditionDefinitions);
    }

    [Fact]
    public void MandatoryComparingConditionStaysEnabled()
    {
        var (host, definition, bolts, _) = OpenWithDefinition();
        using var _ = host;
        definition.CreateComparingConditionDefinition("Thread", "THREAD", isMandatory: true);
        definition.CreateComparingConditionDefinition("Coating", "COATING", isMandatory: false);
        var condition = host.Session.Objects.CreateCompatibilityCondition(definition.Destination, bolts.CreateElement("M8x40"));

        var thread = condition.ComparingConditions.Single(c => c.Name == "Thread");
        var coating = condition.ComparingConditions.Single(c => c.Name == "Coating");
        coating.IsEnabled = false;

        Assert.ThrowsAny<Exception>(() => thread.IsEnabled = false);
        Assert.True(thread.IsEnabled);
        Assert.False(coating.IsEnabled);
    }

    // A double "Diameter" on every fastener, compared between the ends of the definition by the comparing condition "Thread".
    private static (IDoublePropertyDefinition Diameter, IConcept Thread, IComparingConditionDefinition Comparing) CompareDiameters(
        ISessionObjects objects, ILinkDefinition definition)
    {
        // Both sides of the comparing condition are qualified by the same source of Thread's
        // diameter, so the comparison reads that value on each element.
        var diameter = objects.PropDefCatalog.CreatePropDefGroup("Sizes").CreateDoublePropertyDefinition("Diameter", "DIAM");
        var thread = objects.CreateConcept("Thread", "THR");
        thread.CreatePropertySource(diameter);
        var source = thread.ContractPropertySources.Single();
        var comparing = definition.CreateComparingConditionDefinition("Thread", "THREAD", isMandatory: false);
        comparing.Source.AddPropertyQualifier(source);
        comparing.Destination.AddPropertyQualifier(source);
        return (diameter, thread, comparing);
    }

    private static IElement Fastener(IGroup group, string name, IDoublePropertyDefinition diameter, IConcept thread, double value)
    {
        // The element realizes thread and then gets its diameter under that contract.
        var element = group.CreateElement(name);
        element.RealizeContract(thread);
        element.AssignPropertyValue(diameter, thread, diameter.CreateDoublePropertyValueData(value));
        return element;
    }

    [Fact]
    public void CompatibilityConditionComparesThePropertyValuesOfBothEnds()
    {
        var (host, definition, bolts, nuts) = OpenWithDefinition();
        using var _ = host;
        var (diameter, thread, comparing) = CompareDiameters(host.Session.Objects, definition);
        definition.Destination.AddScope(nuts);
        var bolt = Fastener(bolts, "M8x40", diameter, thread, 8);
        Fastener(nuts, "M6", diameter, thread, 6);
        Fastener(nuts, "M8", diameter, thread, 8);
        Fastener(nuts, "M10", diameter, thread, 10);
        // Before the operation is changed, only a nut with the bolt's diameter matches: 8 against
        // 6, 8 and 10 gives M8.
        var condition = host.Session.Objects.CreateCompatibilityCondition(definition.Destination, bolt);

        Assert.Equal(new[] { "M8" }, condition.GetEnumerable<IElement>().Select(e => e.Name));

        // With GreaterOrEqual, nuts of 8 and 10 pass against the bolt's 8, and 6 does not. The
        // names are sorted because the order is not asserted.
        comparing.Operation = (int)NumericBasedCompareOperation.GreaterOrEqual;
        Assert.Equal((int)NumericBasedCompareOperation.GreaterOrEqual, comparing.Operation);
        Assert.Equal(new[] { "M10", "M8" }, condition.GetEnumerable<IElement>().Select(e => e.Name).OrderBy(n => n));

        // Disabling the only comparing entry leaves just the scope, so all three nuts match.
        Assert.Single(condition.ComparingConditions).IsEnabled = false;
        Assert.Equal(3, condition.GetEnumerable<IElement>().Count());
    }

    [Fact]
    public void CompatibilityConditionForAPropertyValueFindsTheOwnersHoldingIt()
    {
        var (host, definition, _, nuts) = OpenWithDefinition();
        using var _ = host;
        var (diameter, thread, comparing) = CompareDiameters(host.Session.Objects, definition);
        Fastener(nuts, "M8", diameter, thread, 8);
        Fastener(nuts, "M10", diameter, thread, 10);
        var condition = host.Session.Objects.CreateCompatibilityCondition(definition.Destination);
        var byValue = Assert.Single(condition.ComparingConditions);

        // With a value of 10 assigned to the entry, the entry compares against it: equal gives
        // M10, and after switching to Less, only 8 is below 10, giving M8.
        byValue.AssignPropertyValue(diameter.CreateDoublePropertyValueData(10));

        Assert.Same(diameter, byValue.GetPropertyDefinition());
        Assert.Equal(10.0, ((IDoublePropertyValue)byValue.PropertyValue).Value);
        Assert.Equal(new[] { "M10" }, condition.GetEnumerable<IElement>().Select(e => e.Name));
        comparing.Operation = (int)NumericBasedCompareOperation.Less;
        Assert.Equal(new[] { "M8" }, condition.GetEnumerable<IElement>().Select(e => e.Name));
    }

    [Fact]
    public void LinkInstanceHoldsPropertyValues()
    {
        var (host, definition, bolts, nuts) = OpenWithDefinition();
        using var _ = host;
        var objects = host.Session.Objects;
        var torque = objects.PropDefCatalog.CreatePropDefGroup("Assembly").CreateDoublePropertyDefinition("Torque", "TORQUE");
        var fastening = objects.CreateConcept("Fastening", "FST");
        fastening.CreatePropertySource(torque);
        definition.AddAppointedConcept(fastening);
        var instance = definition.Destination.CreateLink(bolts.CreateElement("M8x40"), nuts.CreateElement("M8"));

        // The concept appointed to the definition becomes a contract of the instance. The value
        // reads back by code alone and by code with contract.
        instance.AssignPropertyValue(torque, fastening, torque.CreateDoublePropertyValueData(25));

        Assert.Contains(fastening, instance.AllContracts);
        Assert.Equal(25.0, ((IDoublePropertyValue)instance.GetPropertyValue("TORQUE")).Value);
        Assert.Equal(25.0, ((IDoublePropertyValue)instance.GetProperty("TORQUE", fastening).Value).Value);
    }

    [Fact]
    public void CompatibilityConditionForValuesHoldsTheValueItComparesAgainst()
    {
        var (host, definition, _, nuts) = OpenWithDefinition();
        using var _ = host;
        var (diameter, thread, _) = CompareDiameters(host.Session.Objects, definition);
        Fastener(nuts, "M8", diameter, thread, 8);
        Fastener(nuts, "M10", diameter, thread, 10);
        var condition = host.Session.Objects.CreateCompatibilityCondition(definition.Destination);

        // The condition itself reports the compared diameter definition. Assigning 8 to it leaves
        // only M8.
        Assert.Same(diameter, condition.GetPropertyDefinition());
        condition.AssignPropertyValue(diameter.CreateDoublePropertyValueData(8));
        Assert.Equal(new[] { "M8" }, condition.GetEnumerable<IElement>().Select(e => e.Name));
    }

    [Fact]
    public void OperationChangeIsLoggedUnderTheNamesOfTheOperations()
    {
        var (host, definition, _, _) = OpenWithDefinition();
        using var _ = host;
        var (_, _, comparing) = CompareDiameters(host.Session.Objects, definition);

        // The expected record joins the condition's name with the old and new operation names.
        // Only the second change, from Less to Equal, gives this text.
        comparing.Operation = (int)NumericBasedCompareOperation.Less;
        comparing.Operation = (int)NumericBasedCompareOperation.Equal;

        Assert.Single(host.Session.Objects.EventLogRoot.FindEventRecordsContainsMessage("Thread; Less; Equal"));
    }

    [Fact]
    public void TextComparingConditionIsTextBasedAndComparesTheStrings()
    {
        var (host, definition, bolts, nuts) = OpenWithDefinition();
        using var _ = host;
        var objects = host.Session.Objects;
        var coating = objects.PropDefCatalog.CreatePropDefGroup("Finish").CreateStringPropertyDefinition("Coating", "COAT");
        var finish = objects.CreateConcept("Finish", "FIN");
        finish.CreatePropertySource(coating);
        var comparing = definition.CreateComparingConditionDefinition("Coating", "COATING", isMandatory: false);
        comparing.Source.AddPropertyQualifier(finish.ContractPropertySources.Single());
        comparing.Destination.AddPropertyQualifier(finish.ContractPropertySources.Single());
        definition.Destination.AddScope(nuts);
        // Coated does for a string property what Fastener does for the diameter.
        IElement Coated(IGroup group, string name, string value)
        {
            var element = group.CreateElement(name);
            element.RealizeContract(finish);
            element.AssignPropertyValue(coating, finish, coating.CreateStringPropertyValueData(value));
            return element;
        }
        var bolt = Coated(bolts, "M8x40", "Zinc");
        Coated(nuts, "M8", "Zinc");
        Coated(nuts, "M10", "Black");

        // A string property makes the comparing condition text based, with Equal as its operation,
        // so the Zinc bolt matches only the Zinc nut.
        Assert.Equal(PropertyMixedComparisonType.TextBased, comparing.CurrentType);
        Assert.Equal((int)TextBasedCompareOperation.Equal, comparing.Operation);
        var condition = objects.CreateCompatibilityCondition(definition.Destination, bolt);
        Assert.Equal(new[] { "M8" }, condition.GetEnumerable<IElement>().Select(e => e.Name));
    }

    [Fact]
    public void FullMetaInformationNamesTheTypesComparedAsNumbers()
    {
        using var host = FullMdmHost.Open();

        // Exactly four property types are expected to be comparable as numbers.
        var types = host.Session.Objects.FullMetaInformation.GetAvailableForMixedComparingTypes(PropertyMixedComparisonType.Numeric);

        Assert.Equal(new HashSet<PropertyType> { PropertyType.Double, PropertyType.EnumDouble, PropertyType.EnumInt, PropertyType.Integer }, types);
    }

    [Fact]
    public void EndsDefinitionsLinksAndConditionsAnswerFromWhatTheyHold()
    {
        var (host, definition, bolts, nuts) = OpenWithDefinition();
        using var _ = host;
        var objects = host.Session.Objects;
        var end = definition.Destination;
        end.AddScope(nuts);
        definition.CreateComparingConditionDefinition("Thread", "THREAD", isMandatory: false);
        var diameter = objects.PropDefCatalog.CreatePropDefGroup("Sizes").CreateDoublePropertyDefinition("Diameter", "DIAM");
        var fastening = objects.CreateConcept("Fastening", "FST");
        // Passing the end makes the source a linked property source, and the requested transient
        // storage is kept.
        Assert.Equal(ObjectStorageType.Transient, fastening.CreatePropertySource(diameter, end, storageType: ObjectStorageType.Transient).StorageType);
        var bolt = bolts.CreateElement("M8x40");
        var nut = nuts.CreateElement("M8");
        var m10 = nuts.CreateElement("M10");

        // Assigning the linked property of the bolt to the nut creates the bolt-to-nut link
        // through the end. The definition's statistic counts it as one link instance.
        fastening.ConceptPropertySources.Single().AssignLinkedProperty(bolt, nut);

        var boltLink = end.GetLink(bolt);
        Assert.Same(nut, Assert.Single(boltLink.LinkedItems));
        Assert.Equal(1, definition.Statistic.Single(item => item.Message == "Link instances").Count);
        // The final scope holds the nut but not the bolt. The restriction condition is the same
        // instance on every read.
        Assert.True(end.FinalScope.Contains(nut));
        Assert.False(end.FinalScope.Contains(bolt));
        Assert.Same(end.ComplexConditionForScopesRestriction, end.ComplexConditionForScopesRestriction);
        // Only the nut, which lies in the end's scope, offers the end for compatibility search.
        Assert.Same(end, Assert.Single(nut.AvailableLinkDefinitionEndsForCompatibilitySearch));
        Assert.Empty(bolt.AvailableLinkDefinitionEndsForCompatibilitySearch);
        // Intersecting the link with the group gives M8. The condition keeps the whole scope, M8
        // and M10, so removing the linked M8 leaves M10.
        Assert.Equal(new[] { "M8" }, boltLink.Intersect(nuts).GetEnumerable<IElement>().Select(e => e.Name));
        var condition = objects.CreateCompatibilityCondition(end, bolt);
        Assert.Equal(new[] { "M10" }, condition.Except(boltLink).GetEnumerable<IElement>().Select(e => e.Name));
        // The group's default location resolves back to the same group.
        Assert.Same(definition.OwnerGroup, objects.Locate(definition.OwnerGroup.GetDefaultLocation()));

        // Once the bolt realizes the concept, its DIAM property names the end and the linked nut.
        // Setting LinkableItem to M10 replaces the nut in the bolt's link.
        bolt.RealizeContract(fastening);
        var info = bolt.GetProperty("DIAM", fastening).LinkedPropertyInfo;
        Assert.Same(end, info.LinkDefinitionEnd);
        Assert.Same(nut, info.LinkableItem);
        info.LinkableItem = m10;
        Assert.Same(m10, Assert.Single(end.GetLink(bolt).LinkedItems));
    }
}
