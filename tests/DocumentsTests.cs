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

        var drawings = catalog.CreateDocumentGroup("Drawings", isEntry: true);
        var assemblies = drawings.CreateDocumentGroup("Assemblies");
        var document = assemblies.CreateDocument("Gearbox");

        Assert.Same(drawings, Assert.Single(catalog.DocumentGroups));
        Assert.Contains(drawings, reference.Entries);
        Assert.Same(drawings, assemblies.ParentGroup);
        Assert.Same(catalog, assemblies.ParentCatalog);
        Assert.Same(document, Assert.Single(assemblies.Documents));
        Assert.Same(assemblies, document.OwnerGroup);
        Assert.True(catalog.Contains(document));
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

    [Fact]
    public void ReferenceCatalogsAreReplacedWhenIdsAreGiven()
    {
        using var host = FullMdmHost.Open();
        var documentCatalogId = Guid.NewGuid();
        var viewpointCatalogId = Guid.NewGuid();

        var reference = host.Session.Objects.CreateReference("Parts", documentCatalogId: documentCatalogId, viewpointCatalogId: viewpointCatalogId);

        Assert.Equal(documentCatalogId, reference.DocumentCatalog.Id);
        Assert.Equal(viewpointCatalogId, reference.ViewpointCatalog.Id);
        Assert.NotEqual(documentCatalogId, host.Session.Objects.CreateReference("Tools").DocumentCatalog.Id);
    }

    [Fact]
    public void DocumentInTwoGroupsIsRemovedFromOneAndDeletedFromTheLast()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.CreateReference("Parts").DocumentCatalog;
        var drawings = catalog.CreateDocumentGroup("Drawings");
        var standards = catalog.CreateDocumentGroup("Standards");
        var document = drawings.CreateDocument("Gearbox");

        var item = standards.AddDocument(document);
        Assert.Equal("Standards", item.MultiGroup.Name);
        Assert.Equal(2, document.ParentGroups.Count);

        Assert.True(drawings.RemoveDocument(document));
        Assert.True(document.IsAlive());
        Assert.Same(standards, document.OwnerGroup);

        Assert.True(standards.RemoveDocument(document));
        Assert.False(document.IsAlive());
    }

    [Fact]
    public void GroupsMoveUnderGroupsOrToTheirCatalogTopAndCopyIntoEither()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var catalog = reference.DocumentCatalog;
        var drawings = catalog.CreateDocumentGroup("Drawings");
        var assemblies = drawings.CreateDocumentGroup("Assemblies");
        assemblies.CreateDocument("Gearbox");

        Assert.False(drawings.CanMoveTo(assemblies));
        Assert.True(assemblies.CanMoveTo(catalog));
        assemblies.MoveTo(catalog);
        Assert.Equal(2, catalog.DocumentGroups.Count);
        Assert.Null(assemblies.ParentGroup);
        assemblies.MoveTo(drawings);
        Assert.Same(drawings, assemblies.ParentGroup);

        var copy = drawings.CopyTo(catalog, "Drawings 2", ClassificationCopyingOptions.Structure | ClassificationCopyingOptions.Documents);
        Assert.Equal("Gearbox", Assert.Single(Assert.Single(copy.DocumentGroups).Documents).Name);
        Assert.Equal("Assemblies 2", assemblies.CopyTo(drawings, "Assemblies 2").Name);
        Assert.Equal(2, drawings.DocumentGroups.Count);

        var models = reference.ViewpointCatalog.CreateViewpointGroup("Models");
        var parts = models.CreateViewpointGroup("Parts");
        Assert.False(models.CanMoveTo(parts));
        parts.MoveTo(reference.ViewpointCatalog);
        Assert.Equal(2, reference.ViewpointCatalog.ViewpointGroups.Count);
        Assert.Null(parts.ParentGroup);
    }

    [Fact]
    public void CopiesCarryFilesAndElementsOnlyWhenAsked()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var drawings = reference.DocumentCatalog.CreateDocumentGroup("Drawings");
        var document = drawings.CreateDocument("Gearbox", designation: "GB-01");
        document.CreateFile("gearbox.txt", new byte[] { 1, 2, 3 });

        Assert.Empty(document.CopyTo(drawings, "Plain copy").Files);
        var copy = document.CopyTo(drawings, "Full copy", ClassificationItemCopyingOptions.Files | ClassificationItemCopyingOptions.Documents);
        Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(copy.Files).Body);
        Assert.Equal("GB-01", copy.Designation);

        var models = reference.ViewpointCatalog.CreateViewpointGroup("Models");
        var viewpoint = models.CreateViewpoint("Gearbox 3D");
        viewpoint.LinkElement(reference.CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement("M8x40"));
        Assert.Empty(viewpoint.CopyTo(models, "Plain copy").Elements);
        // The viewpoint's copying options are taken one at a time: a combination is refused.
        Assert.Throws<ArgumentOutOfRangeException>(() => viewpoint.CopyTo(models, "Full copy", ClassificationItemCopyingOptions.ViewpointElements | ClassificationItemCopyingOptions.Files));
    }
}
