/*
 * Tests the trees that the object model builds: classification, concept, measure, security, event
 * log, property definition, property source, scope and favorites-free trees. Each test builds a
 * small model, creates a tree, and walks it by display name with `Child` or scans a subtree with
 * `AllNodes`. It then checks each node's `NodeObject`, its parent and tree links, and the effect
 * of options, filters, node searches and live updates after the model changes.
 */
using FullMdm.Example;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class TreesTests
{
    /// <summary>
    /// Returns the node followed by each child's subtree in child order, giving a depth-first
    /// pre-order. The recursion is lazy and runs only when enumerated.
    /// </summary>
    private static IEnumerable<ITreeNode> AllNodes(ITreeNode node) => node.Children.SelectMany(AllNodes).Prepend(node);

    /// <summary>
    /// Fails the test unless exactly one direct child has the given display name, and returns that
    /// child.
    /// </summary>
    private static ITreeNode Child(ITreeNode node, string name) => Assert.Single(node.Children, n => n.DisplayName == name);

    [Fact]
    public void ClassificationTreeShowsReferencesCatalogsGroupsAndElements()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var element = bolts.CreateElement("M8x40");

        var tree = objects.CreateClassificationTree(ClassificationTreeOptions.ShowElements);

        // The walk goes root, then reference, then catalog, then group, each step matched by
        // display name.
        var groupNode = Child(Child(Child(tree.RootNode, "Parts"), "Fasteners"), "Bolts");
        Assert.Same(bolts, groupNode.NodeObject);
        Assert.Equal("Fasteners", groupNode.Parent.DisplayName);
        Assert.Same(tree, groupNode.Tree);
        var elementNode = Assert.Single(groupNode.Children);
        Assert.Same(element, elementNode.NodeObject);
        Assert.Equal(ClassificationTreeOptions.ShowElements, tree.Options);
        Assert.Empty(Child(Child(Child(objects.CreateClassificationTree(ClassificationTreeOptions.None).RootNode, "Parts"), "Fasteners"), "Bolts").Children);
    }

    [Fact]
    public void ConceptMeasureSecurityAndEventLogTreesShowTheirObjects()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var security = host.Session.SecurityManager;
        objects.CreateConcept("Machine", "M").CreateSubConcept("Pump", "P");
        objects.CreateMeasureEntity("Length").CreateMeasureUnit("Metre");
        var design = security.CreateDepartment("Design");
        design.CreateSubDepartment("Bureau");
        var engineer = design.CreatePosition("Engineer");
        objects.EventLogRoot.AddRecord("hello tree", EventRecordType.Event);

        // Each tree lists sub-items under their parent node: the sub-concept under its concept,
        // and the unit under its measure entity.
        Assert.Equal("Pump", Assert.Single(Child(objects.CreateConceptClassificationTree().RootNode, "Machine").Children).DisplayName);
        Assert.Equal("Metre", Assert.Single(Child(objects.CreateMeasureClassificationTree().RootNode, "Length").Children).DisplayName);
        var departmentNode = Child(objects.CreateSecurityTree().RootNode, "Design");
        // The security tree lists the sub-department before the position, in exactly this order.
        // That is why index 1 below is the position "Engineer".
        Assert.Equal(new[] { "Bureau", "Engineer" }, departmentNode.Children.Select(n => n.DisplayName));
        Assert.Same(engineer, departmentNode.Children[1].NodeObject);
        // The event log root has exactly one child. The record added above lies somewhere in that
        // child's subtree, so `AllNodes` searches all depths.
        var sessionNode = Assert.Single(objects.CreateEventLogTree().RootNode.Children);
        Assert.Contains(AllNodes(sessionNode), n => n.NodeObject is IEventRecord r && r.Message == "hello tree");
    }

    [Fact]
    public void NodeFollowsNewAndDeletedChildrenAndTellsItsSubscribers()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        // The tree is built while the catalog holds one group. The node is then observed as the
        // model changes, without building the tree again.
        var catalogNode = Child(Child(objects.CreateClassificationTree(ClassificationTreeOptions.None).RootNode, "Parts"), "Fasteners");
        Assert.Single(catalogNode.Children);
        var changes = new List<string>();
        // Records the `PropertyName` of every `PropertyEvent` the node raises. Other event types
        // add null to the list.
        new Subscriber(host.Registry.SubscriptionsManager) { EventProcessing = (_, _, _, e) => changes.Add((e as PropertyEvent)?.PropertyName) }
            .SubscribeTo(catalogNode);

        catalog.CreateGroup("Nuts");
        // Creating a group in the model raises a "Children" change on the existing node. The new
        // child is added after the existing one.
        Assert.Contains("Children", changes);
        Assert.Equal(new[] { "Bolts", "Nuts" }, catalogNode.Children.Select(n => n.DisplayName));

        bolts.Delete();
        Assert.Equal("Nuts", Assert.Single(catalogNode.Children).DisplayName);
        // After the delete, the remaining child reports index 0, so indexes follow the current
        // child list.
        Assert.Equal(0, Assert.Single(catalogNode.Children).GetIndex());
    }

    [Fact]
    public void NodesAreFoundByObjectByLocationAndUnderANode()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var reference = objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var element = bolts.CreateElement("M8x40");
        var tree = objects.CreateClassificationTree(ClassificationTreeOptions.ShowElements);
        var referenceNode = Child(tree.RootNode, "Parts");

        // `FindNodeRecursive` returns a collection of matches at any depth, while `FindNode`
        // searches only direct children, so `bolts` is not found from the reference node.
        Assert.Same(element, Assert.Single(tree.FindNodeRecursive(element)).NodeObject);
        Assert.Same(bolts, Assert.Single(referenceNode.FindNodeRecursive(bolts)).NodeObject);
        Assert.Same(catalog, referenceNode.FindNode(catalog).NodeObject);
        Assert.Null(referenceNode.FindNode(bolts));
        // A null object gives null rather than an empty collection.
        Assert.Null(tree.FindNodeRecursive(null));
        // A node can also be found from the object's default location.
        Assert.Same(bolts, tree.FindNode(bolts.GetDefaultLocation()).NodeObject);
        // Searching from the reference's own node does not return that node, so the search covers
        // only the nodes below it.
        Assert.Empty(Child(objects.CreateClassificationTree(ClassificationTreeOptions.ShowElements).RootNode, "Parts").FindNodeRecursive(reference));
    }

    [Fact]
    public void FilterFindsSuitableNodesForwardAndBack()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        catalog.CreateGroup("Hex bolts");
        catalog.CreateGroup("Nuts");
        catalog.CreateGroup("Carriage bolts");
        var tree = objects.CreateClassificationTree(ClassificationTreeOptions.None);
        Assert.False(tree.IsFiltered);

        // With no options given, the filter searches names and ignores case: "BOLT" matches "Hex
        // bolts" and "Carriage bolts".
        tree.Filter("BOLT");
        Assert.True(tree.IsFiltered);
        Assert.Equal(("BOLT", TreeFilterOptions.Name), (tree.FilterString, tree.FilterOptions));
        // Starting after the root, the search moves forward in tree order and skips "Nuts", which
        // does not match. After the last match it returns null, and the previous-search goes back
        // to "Hex bolts".
        var first = tree.GetNextFilterSuitableTreeNode(tree.RootNode);
        Assert.Equal("Hex bolts", first.DisplayName);
        var second = tree.GetNextFilterSuitableTreeNode(first);
        Assert.Equal("Carriage bolts", second.DisplayName);
        Assert.Null(tree.GetNextFilterSuitableTreeNode(second));
        Assert.Equal("Hex bolts", tree.GetPreviousFilterSuitableTreeNode(second).DisplayName);

        tree.ClearFilter();
        Assert.False(tree.IsFiltered);
        // With the filter cleared, every node qualifies, so the first node after the root is the
        // reference "Parts".
        Assert.Equal("Parts", tree.GetNextFilterSuitableTreeNode(tree.RootNode).DisplayName);
    }

    [Fact]
    public void FilterOptionsChooseWhichTextsOfTheNodesAreSearched()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        objects.CreateConcept("Machine", "MCH", description: "Rotating parts").CreateSubConcept("Pump", "PMP", description: "Moves water");
        var tree = objects.CreateConceptClassificationTree();
        Assert.Contains(TreeFilterOptions.Description, tree.GetAvailableTreeFilterOptions());

        // The description option finds Pump by "Moves water". The default name search then finds
        // nothing for the same text.
        tree.Filter("water", TreeFilterOptions.Description);
        Assert.Equal("Pump", tree.GetNextFilterSuitableTreeNode(tree.RootNode).DisplayName);
        tree.Filter("water");
        Assert.Null(tree.GetNextFilterSuitableTreeNode(tree.RootNode));
        // The absolute code joins the parent's and the child's codes with a dot. Lower-case input
        // still matches "MCH" and "PMP".
        tree.Filter("mch.pmp", TreeFilterOptions.AbsoluteCode);
        Assert.Equal("Pump", tree.GetNextFilterSuitableTreeNode(tree.RootNode).DisplayName);
        // Options are flags and can be combined. The tree keeps the combination exactly as given.
        tree.Filter("PMP", TreeFilterOptions.Name | TreeFilterOptions.Code);
        Assert.Equal(TreeFilterOptions.Name | TreeFilterOptions.Code, tree.FilterOptions);
        Assert.Equal("Pump", tree.GetNextFilterSuitableTreeNode(tree.RootNode).DisplayName);
    }

    [Fact]
    public void OptionsChooseEntriesDocumentsAndViewpointsUnderAReference()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var reference = objects.CreateReference("Parts");
        reference.CreateCatalog("Fasteners", isEntry: true);
        reference.CreateCatalog("Drafts");
        var drawings = reference.DocumentCatalog.CreateDocumentGroup("Drawings");
        drawings.CreateDocument("Gearbox");

        // By default a reference shows four children: its two catalogs, its document catalog and
        // its viewpoint catalog.
        var byDefault = Child(objects.CreateClassificationTree().RootNode, "Parts").Children.Select(n => n.NodeObject).ToList();
        Assert.Equal(4, byDefault.Count);
        Assert.Contains(reference.DocumentCatalog, byDefault);
        Assert.Contains(reference.ViewpointCatalog, byDefault);
        // `ShowOnlyEntries` keeps only the catalog created with `isEntry: true`.
        Assert.Equal(new[] { "Fasteners" }, Child(objects.CreateClassificationTree(ClassificationTreeOptions.ShowOnlyEntries).RootNode, "Parts").Children.Select(n => n.DisplayName));
        // These options leave the document catalog as the only child, and `ShowDocuments` lists
        // the document under its group.
        var documentCatalogNode = Assert.Single(Child(objects.CreateClassificationTree(ClassificationTreeOptions.ShowOnlyDocumentCatalog | ClassificationTreeOptions.ShowDocuments).RootNode, "Parts").Children);
        Assert.Equal("Gearbox", Assert.Single(Child(documentCatalogNode, "Drawings").Children).DisplayName);
    }

    [Fact]
    public void EventLogTreeShowsOnlyGroupsOpenedWithinTheFilterDates()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        objects.EventLogRoot.AddRecord("hello tree", EventRecordType.Event);
        var tree = objects.CreateEventLogTree();
        Assert.Single(tree.RootNode.Children);

        // The first argument is left null. A start date of tomorrow hides today's group and sets
        // `FilteredFrom`.
        tree.Filter(null, DateTime.Now.AddDays(1), null);
        Assert.Empty(tree.RootNode.Children);
        Assert.NotNull(tree.FilteredFrom);

        // A range from yesterday to tomorrow includes today's group, so it appears again.
        tree.Filter(null, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
        Assert.Single(tree.RootNode.Children);
    }

    [Fact]
    public void ConceptPropertySourceTreeShowsTheSourcesOfTheAllowedTypesAndLeavesOutTheExceptedConcepts()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var sizes = objects.PropDefCatalog.CreatePropDefGroup("Sizes");
        var pump = objects.CreateConcept("Pump", "PMP");
        pump.CreatePropertySource(sizes.CreateStringPropertyDefinition("Thread", "THR"));
        pump.CreatePropertySource(sizes.CreateIntegerPropertyDefinition("Length", "LEN"));

        // By default both property sources appear under the concept.
        Assert.Equal(2, Child(objects.CreateConceptPropertySourceTree().RootNode, "Pump").Children.Count);
        // `allowedPropertyTypes` keeps only the integer source, and `exceptConcepts` drops the
        // concept node altogether.
        var onlyIntegers = objects.CreateConceptPropertySourceTree(allowedPropertyTypes: new[] { PropertyType.Integer });
        Assert.Same(pump.GetConceptPropertySource("LEN"), Assert.Single(Child(onlyIntegers.RootNode, "Pump").Children).NodeObject);
        Assert.DoesNotContain(objects.CreateConceptPropertySourceTree(exceptConcepts: new[] { pump }).RootNode.Children, n => n.DisplayName == "Pump");
    }

    [Fact]
    public void PropDefTreeShowsGroupsAndDefinitionsOfTheAllowedTypes()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var sizes = objects.PropDefCatalog.CreatePropDefGroup("Sizes");
        sizes.CreateStringPropertyDefinition("Thread", "THR");
        sizes.CreateIntegerPropertyDefinition("Length", "LEN");

        var tree = objects.CreatePropDefClassificationTree();
        var groupNode = Child(tree.RootNode, "Sizes");
        // Definitions appear in creation order. Finding by the node's `Location` returns the group
        // node again.
        Assert.Equal(new[] { "Thread", "Length" }, groupNode.Children.Select(n => n.DisplayName));
        Assert.Same(sizes, tree.FindNode(groupNode.Location).NodeObject);
        var onlyStrings = objects.CreatePropDefClassificationTree(allowedPropertyTypes: new[] { PropertyType.String });
        Assert.Equal("Thread", Assert.Single(Child(onlyStrings.RootNode, "Sizes").Children).DisplayName);
    }

    [Fact]
    public void ConceptsAndReferencesScopeTreesListTheirObjects()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        objects.CreateConcept("Machine", "M").CreateSubConcept("Pump", "P");
        var bolts = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");

        Assert.Equal("Pump", Assert.Single(Child(objects.CreateScopeTree(ScopeTreeKind.Concepts).RootNode, "Machine").Children).DisplayName);
        var references = objects.CreateScopeTree(ScopeTreeKind.References);
        Assert.Same(bolts, Child(Child(Child(references.RootNode, "Parts"), "Fasteners"), "Bolts").NodeObject);
        // With `ScopeTreeOptions.None`, the reference node shows no catalogs under it, while the
        // default options show the whole path down to the group.
        Assert.Empty(Child(objects.CreateScopeTree(ScopeTreeKind.References, options: ScopeTreeOptions.None).RootNode, "Parts").Children);
    }

    [Fact]
    public void ConceptPropertySourceTreeShowsNestedSourcesAndOnlyTheConceptsOfItsScopes()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var sizes = objects.PropDefCatalog.CreatePropDefGroup("Sizes");
        var threads = sizes.CreateTablePropertyDefinition("Threads", "THR");
        ((IContract)threads).CreatePropertySource(sizes.CreateStringPropertyDefinition("Pitch", "PIT"));
        var pump = objects.CreateConcept("Pump", "PMP");
        var vanePump = pump.CreateSubConcept("Vane pump", "VP");
        pump.CreatePropertySource(threads);
        vanePump.CreatePropertySource(sizes.CreateIntegerPropertyDefinition("Vanes", "VAN"));

        // With nested sources shown, the table's source gets a child for the column. It is named
        // with the parent's and the column's names joined by a dot.
        var tree = objects.CreateConceptPropertySourceTree(options: ConceptPropertySourcesTreeOptions.ShowNestedContractPropertySources);
        var threadsNode = Assert.Single(Child(tree.RootNode, "Pump").Children);
        Assert.Equal("Threads.Pitch", Assert.Single(threadsNode.Children).DisplayName);
        var nested = (INestedContractPropertySourceWrapper)Assert.Single(threadsNode.Children).NodeObject;
        Assert.Same(threads.Columns[0], nested.NestedItem);
        Assert.Equal("Threads.Pitch", nested.DisplayName);
        // Scoped to the sub-concept, the tree shows only that concept with its own source. The
        // parent's table source does not appear.
        var scoped = objects.CreateConceptPropertySourceTree(new IPropertyOwnerScope[] { vanePump });
        Assert.Same(vanePump.GetConceptPropertySource("VAN"), Assert.Single(Assert.Single(scoped.RootNode.Children).Children).NodeObject);
    }
}
