/*
 * Checks the document and viewpoint side of a reference, where each reference has a document
 * catalog and a viewpoint catalog. Each catalog holds nested groups, and those groups hold
 * documents or viewpoints. Each test opens and disposes its own host, builds a small tree through
 * the session's objects, and then verifies the resulting links. These cover ownership, files,
 * links to elements and groups, moving and copying under option flags, and appointed concepts
 * inherited down the tree. They also cover name similarity, location and serial numbers,
 * favorites, restricted lists, security rights and table settings.
 */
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

        // Passing isEntry: true places this top group in the reference's Entries.
        var drawings = catalog.CreateDocumentGroup("Drawings", isEntry: true);
        var assemblies = drawings.CreateDocumentGroup("Assemblies");
        var document = assemblies.CreateDocument("Gearbox");

        Assert.Same(drawings, Assert.Single(catalog.DocumentGroups));
        Assert.Contains(drawings, reference.Entries);
        Assert.Same(drawings, assemblies.ParentGroup);
        // A nested group reports both its parent group and the catalog, and Contains finds a
        // document two levels down.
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
        // Size follows the byte count of Body: 3 for three bytes, and 0 after an empty array,
        // which also makes IsEmpty true.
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

        // The link is made from both sides, from the element and from the document toward the
        // group, so the document ends with two owners.
        element.LinkDocument(document);
        document.LinkDocumentOwner(bolts);

        Assert.Same(document, Assert.Single(element.Documents));
        Assert.Same(document, Assert.Single(element.AllDocuments).Document);
        Assert.Same(document, Assert.Single(bolts.Documents));
        Assert.Equal(2, document.DocumentOwners.Count);
        Assert.Same(element, Assert.Single(document.Elements));

        // Unlinking returns true the first time and false once the link is gone, leaving the group
        // as the single owner.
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
        // The icon code given at creation is read back here.
        Assert.Equal(2, models.IconCode);

        // Assigning OwnerGroup moves the viewpoint, so it leaves Models and appears in Archive.
        viewpoint.OwnerGroup = archive;
        Assert.Empty(models.Viewpoints);
        Assert.Same(archive, viewpoint.OwnerGroup);

        var copy = viewpoint.CopyTo(models, "Bolt 3D copy", ClassificationItemCopyingOptions.ViewpointElements);
        Assert.Equal("Bolt 3D copy", Assert.Single(models.Viewpoints).Name);
        // Because the copy was made with ViewpointElements, it keeps the element link, and the
        // element now sees two viewpoints.
        Assert.Equal(2, element.Viewpoints.Count);

        viewpoint.UnlinkElement(element);
        viewpoint.Delete();
        // After unlinking and deleting the original, the copy is the element's only viewpoint and
        // Archive is empty.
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

        // Ids given at creation become the catalog ids, while a reference created without them
        // gets a different document catalog id.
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

        // AddDocument places an existing document in a second group and returns an item naming
        // that group.
        var item = standards.AddDocument(document);
        Assert.Equal("Standards", item.MultiGroup.Name);
        Assert.Equal(2, document.ParentGroups.Count);

        // Removing the document from one of its two groups keeps it alive, with the remaining
        // group as owner.
        Assert.True(drawings.RemoveDocument(document));
        Assert.True(document.IsAlive());
        Assert.Same(standards, document.OwnerGroup);

        // Removing the document from its last group deletes it, so IsAlive turns false.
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

        // A group cannot move under its own child. Moving to the catalog makes it a top group with
        // no parent group, and moving it back restores the parent.
        Assert.False(drawings.CanMoveTo(assemblies));
        Assert.True(assemblies.CanMoveTo(catalog));
        assemblies.MoveTo(catalog);
        Assert.Equal(2, catalog.DocumentGroups.Count);
        Assert.Null(assemblies.ParentGroup);
        assemblies.MoveTo(drawings);
        Assert.Same(drawings, assemblies.ParentGroup);

        // Structure copies the nested groups and Documents copies their documents, so the copy
        // holds Assemblies with Gearbox inside.
        var copy = drawings.CopyTo(catalog, "Drawings 2", ClassificationCopyingOptions.Structure | ClassificationCopyingOptions.Documents);
        Assert.Equal("Gearbox", Assert.Single(Assert.Single(copy.DocumentGroups).Documents).Name);
        Assert.Equal("Assemblies 2", assemblies.CopyTo(drawings, "Assemblies 2").Name);
        // The copy of Assemblies placed under Drawings gives Drawings two child groups.
        Assert.Equal(2, drawings.DocumentGroups.Count);

        var models = reference.ViewpointCatalog.CreateViewpointGroup("Models");
        var parts = models.CreateViewpointGroup("Parts");
        // Viewpoint groups follow the same moving rules as document groups.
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

        // A copy without options has no files, while the full copy keeps the file bytes and the
        // designation GB-01.
        Assert.Empty(document.CopyTo(drawings, "Plain copy").Files);
        var copy = document.CopyTo(drawings, "Full copy", ClassificationItemCopyingOptions.Files | ClassificationItemCopyingOptions.Documents);
        Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(copy.Files).Body);
        Assert.Equal("GB-01", copy.Designation);

        var models = reference.ViewpointCatalog.CreateViewpointGroup("Models");
        var viewpoint = models.CreateViewpoint("Gearbox 3D");
        viewpoint.LinkElement(reference.CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement("M8x40"));
        // A viewpoint copied without options has no elements.
        Assert.Empty(viewpoint.CopyTo(models, "Plain copy").Elements);
        // The viewpoint's copying options are translated flag by flag: a combination is taken whole.
        Assert.Single(viewpoint.CopyTo(models, "Full copy", ClassificationItemCopyingOptions.ViewpointElements | ClassificationItemCopyingOptions.Files).Elements);
    }

    [Fact]
    public void EvaluatingADocumentsPropertyLogsItsContractBeforeItsProperty()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var flowDefinition = objects.PropDefCatalog.CreatePropDefGroup("Pump data").CreateDoublePropertyDefinition("Flow", "FLOW");
        var pump = objects.CreateConcept("Pump", "PMP");
        pump.CreatePropertySource(flowDefinition);
        var drawings = objects.CreateReference("Parts").DocumentCatalog.CreateDocumentGroup("Drawings");
        // The Flow property gets a formula appointed on the Drawings group, so a pump document
        // created there has a value to evaluate.
        pump.ContractPropertySources.Single().AddAppointedFormula(drawings, objects.FormulaCatalog.CreateFormulaGroup("Pumps").CreateFormula("Flow", "3"));
        var document = drawings.CreateDocument("Gearbox");
        document.RealizeContract(pump);

        document.Evaluate();

        var record = Assert.Single(objects.EventLogRoot.FindEventRecordsContainsMessage("DocumentPropertyValueEvaluating"));
        // The message starts with the concept name in quotes, then the property, then the document
        // name; StartsWith leaves the rest unchecked.
        Assert.StartsWith("DocumentPropertyValueEvaluating: \"Pump\"; Flow; Gearbox; ", record.Message);
    }

    [Fact]
    public void DocumentAndViewpointCatalogsAndGroupsAppointConceptsToTheGroupsBelow()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var reference = objects.CreateReference("Parts");
        var drawings = reference.DocumentCatalog.CreateDocumentGroup("Drawings");
        var assemblies = drawings.CreateDocumentGroup("Assemblies");
        var models = reference.ViewpointCatalog.CreateViewpointGroup("Models");
        var sheet = objects.CreateConcept("Sheet", "SHT");
        var scale = objects.CreateConcept("Scale", "SCL");

        // A concept appointed on a catalog reaches the groups below it. Assemblies sees Sheet from
        // the catalog and Scale from its parent, with the nearer appointment first, and a new
        // document inherits both in that order.
        var appointed = reference.DocumentCatalog.AddAppointedConcept(sheet);
        var own = drawings.AddAppointedConcept(scale);
        Assert.Same(appointed, assemblies.GetAppointedConcept(sheet));
        Assert.Equal(new[] { own, appointed }, assemblies.EffectiveAppointedConcepts);
        Assert.Equal(new[] { scale, sheet }, assemblies.CreateDocument("Gearbox").InheritedConcepts);
        // Removing works only where the concept was appointed: Drawings returns false for Sheet,
        // while the catalog returns true.
        Assert.False(drawings.RemoveAppointedConcept(sheet));
        Assert.True(reference.DocumentCatalog.RemoveAppointedConcept(sheet));
        Assert.Equal(new[] { own }, assemblies.EffectiveAppointedConcepts);

        // The viewpoint catalog passes Scale down to Models, and to a new viewpoint there, in the
        // same way.
        var viewpointAppointed = reference.ViewpointCatalog.AddAppointedConcept(scale);
        Assert.Same(viewpointAppointed, models.GetAppointedConcept(scale));
        Assert.Equal(new[] { viewpointAppointed }, models.EffectiveAppointedConcepts);
        Assert.Equal(new[] { scale }, models.CreateViewpoint("Bolt 3D").InheritedConcepts);
    }

    [Fact]
    public void SimilarNamesOfDocumentsIgnoreCaseAndOfViewpointsDoNot()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var reference = objects.CreateReference("Parts");
        var drawings = reference.DocumentCatalog.CreateDocumentGroup("Drawings");
        var sheet = drawings.CreateDocument("Spec sheet");
        var gearbox = drawings.CreateDocument("Gearbox");
        var models = reference.ViewpointCatalog.CreateViewpointGroup("Models");
        models.CreateViewpoint("Bolt 3D");
        var nut = models.CreateViewpoint("Nut 3D");

        // Documents compare names without case, so SPEC SHEET matches the other document Spec
        // sheet, while an object's own name does not count.
        Assert.True(objects.CheckSimilarName(gearbox, "SPEC SHEET"));
        Assert.False(objects.CheckSimilarName(sheet, "Spec sheet"));
        // Viewpoints need an exact match, so Bolt 3D matches and BOLT 3D does not.
        Assert.True(objects.CheckSimilarName(nut, "Bolt 3D"));
        Assert.False(objects.CheckSimilarName(nut, "BOLT 3D"));
    }

    [Fact]
    public void DocumentIsMovedLocatedNumberedListedAndCounted()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").DocumentCatalog;
        var drawings = catalog.CreateDocumentGroup("Drawings");
        var standards = catalog.CreateDocumentGroup("Standards");
        var document = drawings.CreateDocument("Gearbox");
        var item = standards.AddDocument(drawings.CreateDocument("Shaft"));

        document.OwnerGroup = standards;
        // After the move, each default location resolves back to the same object through Locate;
        // this holds for the document, for the item made by AddDocument, and for the group itself.
        Assert.Same(document, objects.Locate(document.GetDefaultLocation()));
        Assert.Same(item, objects.Locate(item.GetDefaultLocation()));
        Assert.Same(standards, objects.Locate(standards.GetDefaultLocation()));
        Assert.Contains<object>(standards, document.Scopes);

        // The four numbers set vault, reference, catalog and group in that order, and the later
        // assignment replaces only the group number, turning 4 into 7.
        document.DirectSetSerialNumbers(1, 2, 3, 4);
        document.SerialNumbers.GroupNumber = 7;
        Assert.Equal((1, 2, 3, 7), (document.SerialNumbers.VaultNumber, document.SerialNumbers.ReferenceNumber, document.SerialNumbers.CatalogNumber, document.SerialNumbers.GroupNumber));

        var favorites = host.Session.SecurityManager.CurrentUser.Options.FavoritesCatalog;
        Assert.True(favorites.AddFavorite(document));
        Assert.True(document.IsInFavorites);
        // Adding the document as an owner of a restricted list gives it one restricted list item.
        objects.CreateRestrictedList("Preferred", "PREF").AddOwner(document);
        Assert.Single(document.RestrictedListItems);

        // Standards counts Gearbox after the move and Shaft through AddDocument, giving 2.
        // Drawings counts only Shaft, giving 1.
        Assert.Contains(standards.Statistic, s => s.Count == 2 && s.Message == "Document");
        Assert.Contains(drawings.Statistic, s => s.Count == 1 && s.Message == "Document");
    }

    [Fact]
    public void DocumentAndViewpointCatalogsKeepRightsAndTableSettingsAsStandardOnes()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var drawings = reference.DocumentCatalog.CreateDocumentGroup("Drawings");
        var models = reference.ViewpointCatalog.CreateViewpointGroup("Models");
        var designers = host.Session.SecurityManager.CreateRole("Designers");

        // Each AddRightAsync call returns an operation that is started and waited on before the
        // rights are checked.
        foreach (var operation in new[] { reference.DocumentCatalog.Security.AddRightAsync(designers), reference.ViewpointCatalog.Security.AddRightAsync(designers) })
        {
            operation.Start();
            operation.Wait();
            operation.RethrowException();
        }
        Assert.Same(designers, Assert.Single(reference.DocumentCatalog.Security.Rights).Subject);
        // A right granted on a catalog also shows on the groups below it, so Drawings and Models
        // each list Designers.
        Assert.Same(designers, Assert.Single(drawings.Security.Rights).Subject);
        Assert.Same(designers, Assert.Single(models.Security.Rights).Subject);

        // Models takes its table settings from its viewpoint catalog.
        Assert.Equal(reference.ViewpointCatalog, models.TableSettings.InheritedFrom);
        // Turning on the override for the current user lists that user in
        // UsersWithOwnTableSettings.
        reference.DocumentCatalog.TableSettingsAreOverriddenForCurrentUser = true;
        Assert.Same(host.Session.SecurityManager.CurrentUser, Assert.Single(reference.DocumentCatalog.UsersWithOwnTableSettings));
    }

    [Fact]
    public void ViewpointIsLocatedNumberedAndGivesThePathsOfItsFiles()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var models = objects.CreateReference("Parts").ViewpointCatalog.CreateViewpointGroup("Models");
        var viewpoint = models.CreateViewpoint("Bolt 3D");

        Assert.Same(viewpoint, objects.Locate(viewpoint.GetDefaultLocation()));
        Assert.Same(models, objects.Locate(models.GetDefaultLocation()));
        Assert.Contains<object>(models, viewpoint.Scopes);
        viewpoint.SerialNumbers.CatalogNumber = 5;
        Assert.Equal(5, viewpoint.SerialNumbers.CatalogNumber);
        Assert.True(host.Session.SecurityManager.CurrentUser.Options.FavoritesCatalog.AddFavorite(viewpoint));
        Assert.True(viewpoint.IsInFavorites);

        // The preview path ends in preview.png and the STL path ends in model.stl, while the IGES
        // path lies in the same directory as the preview.
        Assert.EndsWith("preview.png", viewpoint.GetPreviewPath());
        Assert.EndsWith("model.stl", viewpoint.GetSpecificFormatPath(ViewpointFileFormat.Stl));
        Assert.Equal(Path.GetDirectoryName(viewpoint.GetPreviewPath()), Path.GetDirectoryName(viewpoint.GetSpecificFormatPath(ViewpointFileFormat.Iges)));
    }
}
