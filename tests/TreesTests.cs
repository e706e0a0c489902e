using FullMdm.Example;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class TreesTests
{
    private static IEnumerable<ITreeNode> AllNodes(ITreeNode node) => node.Children.SelectMany(AllNodes).Prepend(node);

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

        Assert.Equal("Pump", Assert.Single(Child(objects.CreateConceptClassificationTree().RootNode, "Machine").Children).DisplayName);
        Assert.Equal("Metre", Assert.Single(Child(objects.CreateMeasureClassificationTree().RootNode, "Length").Children).DisplayName);
        var departmentNode = Child(objects.CreateSecurityTree().RootNode, "Design");
        Assert.Equal(new[] { "Bureau", "Engineer" }, departmentNode.Children.Select(n => n.DisplayName));
        Assert.Same(engineer, departmentNode.Children[1].NodeObject);
        var sessionNode = Assert.Single(objects.CreateEventLogTree().RootNode.Children);
        Assert.Contains(AllNodes(sessionNode), n => n.NodeObject is IEventRecord r && r.Message == "hello tree");
    }
}
