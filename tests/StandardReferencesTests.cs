/*
 * Builds small classification trees from a fresh host and checks them. References hold catalogs,
 * and catalogs and groups nest groups that own elements. The checks cover entries, moving and
 * copying under bitwise-combined option flags, elements in several groups, similar names,
 * appointed concepts, document and viewpoint catalogs, numbering, scopes, class ids and links.
 * Each copy check confirms that only the flagged parts are carried over.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class StandardReferencesTests
{
    [Fact]
    public void ReferenceHoldsCatalogsAndGroups()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var reference = objects.CreateReference("Parts");
        // isEntry makes the catalog an entry of the reference, which is why Entries holds one
        // item; AddEntry and RemoveEntry below move that mark to the group.
        var catalog = reference.CreateCatalog("Fasteners", isEntry: true);
        var bolts = catalog.CreateGroup("Bolts");
        var hexBolts = bolts.CreateGroup("Hex bolts");

        Assert.Contains(objects.AllReferences, r => r.Name == "Parts");
        Assert.Equal("Fasteners", Assert.Single(reference.Catalogs).Name);
        Assert.True(catalog.IsEntry);
        Assert.Single(reference.Entries);
        Assert.Equal("Bolts", Assert.Single(catalog.Groups).Name);
        Assert.Equal("Bolts", hexBolts.ParentGroup.Name);
        Assert.Equal("Fasteners", hexBolts.ParentCatalog.Name);

        reference.AddEntry(bolts);
        reference.RemoveEntry(catalog);
        Assert.True(bolts.IsEntry);
        Assert.False(catalog.IsEntry);
    }

    [Fact]
    public void ElementIsCreatedMovedCopiedAndDeleted()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var nuts = catalog.CreateGroup("Nuts");

        var element = bolts.CreateElement("M8x40", protection: Protection.None);
        Assert.Equal("M8x40", Assert.Single(bolts.Elements).Name);
        // The element counts as contained both by its owning group and by the catalog above it.
        Assert.True(catalog.Contains(element));
        Assert.True(bolts.Contains(element));

        // Assigning OwnerGroup moves the element rather than adding a second group, so bolts is
        // left empty.
        element.OwnerGroup = nuts;
        Assert.Empty(bolts.Elements);
        Assert.Equal("Nuts", element.OwnerGroup.Name);

        var copy = element.CopyTo(bolts, "M8x50");
        Assert.Equal("M8x50", Assert.Single(bolts.Elements).Name);
        Assert.Equal("Bolts", copy.OwnerGroup.Name);

        // After Delete the same object reports IsAlive false, so it can still be inspected.
        element.Delete();
        Assert.False(element.IsAlive());
        Assert.Empty(nuts.Elements);
    }

    [Fact]
    public void GroupMovesOnlyWhereItMayAndCopiesItsStructure()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var fasteners = reference.CreateCatalog("Fasteners");
        var tools = reference.CreateCatalog("Tools");
        var bolts = fasteners.CreateGroup("Bolts");
        var hexBolts = bolts.CreateGroup("Hex bolts");
        hexBolts.CreateElement("M8x40");

        // A group may not move into its own subgroup; MoveTo reports this and a null target by
        // returning false rather than throwing.
        Assert.False(bolts.CanMoveTo(hexBolts));
        Assert.False(bolts.MoveTo(hexBolts));
        Assert.False(bolts.MoveTo(null));
        // The whole subtree moves along, so hexBolts now reports Tools as its catalog.
        Assert.True(bolts.MoveTo(tools));
        Assert.Empty(fasteners.Groups);
        Assert.Equal("Tools", hexBolts.ParentCatalog.Name);

        // Structure copies nested groups and Elements copies their elements, so Bolts 2 holds Hex
        // bolts with M8x40; since bolts now sits in Tools, the copy is the only group of
        // fasteners.
        var copy = bolts.CopyTo(fasteners, "Bolts 2", ClassificationCopyingOptions.Structure | ClassificationCopyingOptions.Elements);
        Assert.Equal("Bolts 2", Assert.Single(fasteners.Groups).Name);
        Assert.Equal("M8x40", Assert.Single(Assert.Single(copy.Groups).Elements).Name);
    }

    [Fact]
    public void ElementInTwoGroupsIsRemovedFromOneAndDeletedFromTheLast()
    {
        using var host = FullMdmHost.Open();
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var standard = catalog.CreateGroup("Standard");
        var element = bolts.CreateElement("M8x40");

        // AddElement places an existing element in a second group and returns the item standing
        // for it there.
        var item = standard.AddElement(element);
        Assert.Equal("Standard", item.MultiGroup.Name);
        Assert.Equal(2, element.ParentGroups.Count);
        Assert.Single(standard.MultiCatalogedItems);

        // Removing it from one of two groups keeps it alive and hands ownership to Standard, whose
        // multi-catalogued item then goes away; removing it from the last group deletes it.
        Assert.True(bolts.RemoveElement(element));
        Assert.True(element.IsAlive());
        Assert.Equal("Standard", element.OwnerGroup.Name);
        Assert.Empty(standard.MultiCatalogedItems);

        Assert.True(standard.RemoveElement(element));
        Assert.False(element.IsAlive());
    }

    [Fact]
    public void ReferenceCopyCarriesTheStructureAsked()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var reference = objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        catalog.CreateGroup("Bolts").CreateElement("M8x40");

        // Structure alone copies catalogs and groups without their elements.
        var copy = reference.Copy("Parts 2", ClassificationCopyingOptions.Structure);
        Assert.Equal("Bolts", Assert.Single(Assert.Single(copy.Catalogs).Groups).Name);
        Assert.Empty(copy.Catalogs[0].Groups[0].Elements);
    }

    [Fact]
    public void SimilarNameIsAnotherElementWithTheSameNameCaseIncluded()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var bolts = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        var first = bolts.CreateElement("M8x40");
        var second = bolts.CreateElement("M8x50");

        // The check looks for another element with exactly that name: second finds first, first
        // does not match itself, and the lowercase name matches nothing.
        Assert.True(objects.CheckSimilarName(second, "M8x40"));
        Assert.False(objects.CheckSimilarName(first, "M8x40"));
        Assert.False(objects.CheckSimilarName(second, "m8x40"));
    }

    [Fact]
    public void SimilarNameIsFoundOnceTheElementStandsInASecondGroup()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var first = catalog.CreateGroup("Bolts").CreateElement("M8x40");
        var second = catalog.CreateGroup("Standard").CreateElement("M8x50");
        // With first also standing in Preferred, the expected answers stay the same as with a
        // single group.
        catalog.CreateGroup("Preferred").AddElement(first);

        Assert.True(objects.CheckSimilarName(second, "M8x40"));
        Assert.False(objects.CheckSimilarName(first, "M8x40"));
    }

    [Fact]
    public void CopiesCarryAppointedConceptsWithTheirFlagsAndDocumentAndViewpointCatalogs()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var reference = objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var bolt = objects.CreateConcept("Bolt", "BOLT");
        // The returned appointment is changed in place: mandatory on the catalog, not inheritable
        // on the group.
        catalog.AddAppointedConcept(bolt).IsMandatory = true;
        bolts.AddAppointedConcept(bolt).IsInheritable = false;
        reference.DocumentCatalog.CreateDocumentGroup("Drawings").CreateDocumentGroup("Assemblies");
        reference.ViewpointCatalog.CreateViewpointGroup("Models");

        // AppointedConcepts copies both appointments with their flags; the copy of bolts below
        // gets no flags and no appointments.
        var catalogCopy = catalog.CopyTo(reference, "Fasteners 2", ClassificationCopyingOptions.AppointedConcepts | ClassificationCopyingOptions.Structure);
        Assert.True(Assert.Single(catalogCopy.AppointedConcepts).IsMandatory);
        Assert.False(Assert.Single(catalogCopy.Groups[0].AppointedConcepts).IsInheritable);
        Assert.Empty(bolts.CopyTo(catalog, "Bolts 2").AppointedConcepts);

        // These flags copy the document and viewpoint catalogs with nested groups; a
        // Structure-only copy gets an empty document catalog.
        var copy = reference.Copy("Parts 2", ClassificationCopyingOptions.DocumentCatalog | ClassificationCopyingOptions.ViewpointCatalog);
        Assert.Equal("Assemblies", Assert.Single(Assert.Single(copy.DocumentCatalog.DocumentGroups).DocumentGroups).Name);
        Assert.Equal("Models", Assert.Single(copy.ViewpointCatalog.ViewpointGroups).Name);
        Assert.Empty(reference.Copy("Parts 3", ClassificationCopyingOptions.Structure).DocumentCatalog.DocumentGroups);
    }

    [Fact]
    public void ElementCopyIsLinkedToTheDocumentsAndViewpointsAsked()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var bolts = reference.CreateCatalog("Fasteners").CreateGroup("Bolts");
        var element = bolts.CreateElement("M8x40");
        var document = reference.DocumentCatalog.CreateDocumentGroup("Standards").CreateDocument("ISO 4014");
        var models = reference.ViewpointCatalog.CreateViewpointGroup("Models");
        var viewpoint = models.CreateViewpoint("Bolt 3D");
        element.LinkDocument(document);
        viewpoint.LinkElement(element);
        host.Session.Objects.CreateRestrictedList("Preferred", "PREF").AddOwner(element);

        // The copy links the very same document and viewpoint objects; a copy made without flags
        // gets no documents.
        var copy = element.CopyTo(bolts, "M8x50", ClassificationItemCopyingOptions.Documents | ClassificationItemCopyingOptions.ElementViewpoints | ClassificationItemCopyingOptions.RestrictedLists);
        Assert.Same(document, Assert.Single(copy.Documents));
        Assert.Same(viewpoint, Assert.Single(copy.Viewpoints));
        Assert.Single(copy.RestrictedListItems);
        Assert.Empty(element.CopyTo(bolts, "M8x60").Documents);
        // UniqueName turns a name already taken in the group into one with a counter, here M8x40
        // (2).
        Assert.Equal("M8x40 (2)", element.CopyTo(bolts, "M8x40", ClassificationItemCopyingOptions.UniqueName).Name);

        // ElementViewpointsAsCopies gives the copy a new viewpoint in the same group, so Models
        // ends up with two.
        var asCopies = element.CopyTo(bolts, "M8x70", ClassificationItemCopyingOptions.ElementViewpointsAsCopies);
        Assert.NotSame(viewpoint, Assert.Single(asCopies.Viewpoints));
        Assert.Equal(2, models.Viewpoints.Count);
    }

    [Fact]
    public void ElementsAndGroupsAreNumberedScopedCountedAndClassified()
    {
        using var host = FullMdmHost.Open();
        var reference = host.Session.Objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var hexBolts = bolts.CreateGroup("Hex bolts");
        var element = hexBolts.CreateElement("M8x40");
        bolts.CreateElement("M8x50");

        element.SerialNumbers.ReferenceNumber = 3;
        // The order is vault, reference, catalog, group; the reference number is passed back
        // unchanged, giving 1, 3, 5, 6.
        element.DirectSetSerialNumbers(1, element.SerialNumbers.ReferenceNumber, 5, 6);
        Assert.Equal((1, 3, 5, 6), (element.SerialNumbers.VaultNumber, element.SerialNumbers.ReferenceNumber, element.SerialNumbers.CatalogNumber, element.SerialNumbers.GroupNumber));
        // The element is expected to have four scopes, among them the reference and its owning
        // group, while bolts reports none.
        Assert.Equal(4, element.Scopes.Count);
        Assert.Contains<object>(reference, element.Scopes);
        Assert.Contains<object>(hexBolts, element.Scopes);
        Assert.Empty(bolts.Scopes);
        Assert.Equal(Protection.None, bolts.GetProtection());
        // Statistic counts the subtree: one nested group, and two elements, one in bolts and one
        // in Hex bolts.
        Assert.Contains(bolts.Statistic, s => s.Count == 1 && s.Message == "Group");
        Assert.Contains(bolts.Statistic, s => s.Count == 2 && s.Message == "Element");

        catalog.ClassId = "FST";
        // A group without its own class id reports the nearest one above it, here the catalog's
        // FST.
        Assert.Equal("FST", hexBolts.GetEffectiveClassId());
        hexBolts.ClassId = "HEX";
        // After class ids change, the recalculation rebuilds the element's unique id from its
        // effective class id and its id.
        catalog.RecalculateUniqueIdForInheritors();
        Assert.Equal("HEX." + element.Id, element.UniqueId);
        Assert.Equal("HEX", bolts.CopyTo(catalog, "Bolts 2", ClassificationCopyingOptions.Structure | ClassificationCopyingOptions.ClassId).Groups[0].ClassId);
    }

    [Fact]
    public void ItemInASecondGroupStandsForItsElementInLinks()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var catalog = objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var standard = catalog.CreateGroup("Standard");
        var bolt = catalog.CreateGroup("Bolts").CreateElement("M8x40");
        var nut = catalog.CreateGroup("Nuts").CreateElement("M8");
        var item = standard.AddElement(bolt);
        // Destination is one end of a new link definition named from Bolts and Nuts; CreateLink
        // joins bolt to nut through it.
        var end = objects.LinkDefCatalog.CreateLinkDefGroup("Assembly").CreateLinkDefinition("Bolts", "Nuts").Destination;
        var instance = end.CreateLink(bolt, nut);

        // The item in Standard answers link queries with bolt's links while keeping Standard as
        // its owner.
        Assert.Same(bolt, item.LinkedElement);
        Assert.Same(standard, item.OwnerGroup);
        Assert.Same(bolt.GetLink(end), item.GetLink(end));
        Assert.Same(bolt.GetLink(end), Assert.Single(item.Links));
        Assert.Same(instance, item.GetLinkInstance(nut.Links[0]));
        // The Links flag gives the copy a link whose linked item resolves to the nut.
        Assert.Equal("M8", Assert.Single(Assert.Single(bolt.CopyTo(standard, "M8x50", ClassificationItemCopyingOptions.Links).Links).LinkedItems).LinkedElement.Name);
    }
}
