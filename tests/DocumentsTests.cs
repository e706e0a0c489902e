using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class DocumentsTests
{
    [Fact]
    public void DocumentCatalogHoldsGroupsAndDocuments()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var catalog = reference.DocumentCatalog;

        var drawings = catalog.CreateDocumentGroup("Drawings", isEntry: true, iconCode: 4);
        var assemblies = drawings.CreateDocumentGroup("Assemblies");
        var document = assemblies.CreateDocument("Gearbox", description: "Main drawing", designation: "GB-01");

        Assert.Equal("Drawings", Assert.Single(catalog.DocumentGroups).Name);
        Assert.Equal(4, drawings.IconCode);
        Assert.Contains(drawings, reference.Entries);
        Assert.Equal("Drawings", assemblies.ParentGroup.Name);
        Assert.Same(catalog, assemblies.ParentCatalog);
        Assert.Same(document, Assert.Single(assemblies.Documents));
        Assert.Equal("GB-01", document.Designation);
        Assert.Equal("Main drawing", document.Description);
        Assert.Same(assemblies, document.OwnerGroup);
        Assert.True(catalog.Contains(document));
    }

    [Fact(Skip = "Needs property definitions and values")]
    public void DocumentCreationDateIsSetOnCreation()
    {
        using var host = FullMdmHost.Open();
        var group = host.Session.Objects.CreateReference("Parts").DocumentCatalog.CreateDocumentGroup("Drawings");
        var date = new DateTime(2020, 5, 1, 0, 0, 0, DateTimeKind.Utc);

        var document = group.CreateDocument("Gearbox", creationDate: date);

        Assert.Equal(date, document.CreationDate);
    }

    [Fact]
    public void FileKeepsItsBytes()
    {
        using var host = FullMdmHost.Open();
        var document = host.Session.Objects.CreateReference("Parts").DocumentCatalog.CreateDocumentGroup("Drawings").CreateDocument("Gearbox");

        var file = document.CreateFile("gearbox.txt", new byte[] { 1, 2, 3 });
        Assert.Same(file, Assert.Single(document.Files));
        Assert.Equal(new byte[] { 1, 2, 3 }, file.Body);
        Assert.Equal(3, file.Size);
        Assert.Same(document, file.FilesOwner);

        file.Body = Array.Empty<byte>();
        Assert.True(file.IsEmpty);
        Assert.Equal(0, file.Size);

        file.Delete();
        Assert.Empty(document.Files);
    }

    [Fact]
    public void DocumentIsLinkedToElementsAndGroups()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var bolts = reference.CreateCatalog("Fasteners").CreateGroup("Bolts");
        var element = bolts.CreateElement("M8x40");
        var document = reference.DocumentCatalog.CreateDocumentGroup("Standards").CreateDocument("ISO 4014");

        element.LinkDocument(document);
        document.LinkDocumentOwner(bolts);

        Assert.Same(document, Assert.Single(element.Documents));
        Assert.Same(document, Assert.Single(element.AllDocuments).Document);
        Assert.Same(document, Assert.Single(bolts.Documents));
        Assert.Equal(2, document.DocumentOwners.Count);
        Assert.Same(element, Assert.Single(document.Elements));

        Assert.True(element.UnlinkDocument(document));
        Assert.False(element.UnlinkDocument(document));
        Assert.Empty(element.Documents);
        Assert.Single(document.DocumentOwners);
    }

    [Fact]
    public void ViewpointIsCreatedLinkedMovedAndCopied()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var element = reference.CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement("M8x40");
        var models = reference.ViewpointCatalog.CreateViewpointGroup("Models", iconCode: 2);
        var archive = reference.ViewpointCatalog.CreateViewpointGroup("Archive");

        var viewpoint = models.CreateViewpoint("Bolt 3D");
        viewpoint.LinkElement(element);
        Assert.Same(viewpoint, Assert.Single(element.Viewpoints));
        Assert.Same(element, Assert.Single(viewpoint.Elements));
        Assert.Equal(2, models.IconCode);

        viewpoint.OwnerGroup = archive;
        Assert.Empty(models.Viewpoints);
        Assert.Same(archive, viewpoint.OwnerGroup);

        var copy = viewpoint.CopyTo(models, "Bolt 3D copy", ClassificationItemCopyingOptions.ViewpointElements);
        Assert.Equal("Bolt 3D copy", Assert.Single(models.Viewpoints).Name);
        Assert.Equal(2, element.Viewpoints.Count);

        viewpoint.UnlinkElement(element);
        viewpoint.Delete();
        Assert.Same(copy, Assert.Single(element.Viewpoints));
        Assert.Empty(archive.Viewpoints);
    }
}
