/*
 * Checks how the session's object collection fetches objects by id, identifier, code, absolute
 * code and unique id, and how it resolves location strings in the current form and in several
 * older forms. Each test opens its own host and builds parts through the reference, catalog, group
 * and element chain. It then compares what Get, GetObjects, Locate and LocateObjects return,
 * including null or an exception on misses. Helper methods build older location texts from an
 * object id, so one element can be reached by several strings. Further tests cover location
 * validity, comparison, splitting a tcs prefix, repairing bracketed lists and simple-provider
 * locations of component library elements.
 */
using FullMdm.Example;
using BOSimpleProvider = Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class FetchAndLocateTests
{
    /// <summary>
    /// A one-character separator; a location in the tcs form puts a leading part between two of
    /// these characters before the location itself.
    /// </summary>
    private const string Tcs = "\u0003";

    // The location formats of older data, written for an object id.
    private static string UnireferLocation(Guid id) =>
        "ref=" + Convert.ToBase64String(id.ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    /// <summary>
    /// The material form puts the id's 32 hex digits, with no hyphens, after "materials^steel:V";
    /// the validity test shows that an "X" in place of the "V" is rejected.
    /// </summary>
    private static string MaterialLocation(Guid id) => "materials^steel:V" + id.ToString("N");

    /// <summary>
    /// The part-library form appends the id in its hyphenated form, 36 characters, after "PART:".
    /// </summary>
    private static string PartLibLocation(Guid id) => "PART:" + id;

    [Fact]
    public void EveryKnownObjectIsItsOwnObject()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        // One list per known-kind enum, built from every value of that enum, so the checks cover
        // all the members each enum declares.
        var known = new List<IApiObject>[]
        {
            Enum.GetValues<KnownConceptKind>().Select(k => (IApiObject)objects.GetKnownConcept(k)).ToList(),
            Enum.GetValues<KnownRoleKind>().Select(k => (IApiObject)objects.GetKnownRole(k)).ToList(),
            Enum.GetValues<KnownPermissionKind>().Select(k => (IApiObject)objects.GetKnownPermission(k)).ToList(),
            Enum.GetValues<KnownPropertyDefinitionKind>().Select(k => (IApiObject)objects.GetKnownPropertyDefinition(k)).ToList(),
            Enum.GetValues<KnownLinkDefinitionKind>().Select(k => (IApiObject)objects.GetKnownLinkDefinition(k)).ToList(),
        };

        Assert.All(known, list => Assert.All(list, Assert.NotNull));
        // An equal distinct count means no two kinds of the same enum give the same object.
        Assert.All(known, list => Assert.Equal(list.Count, list.Distinct().Count()));
        // A value outside the enum throws ArgumentOutOfRangeException rather than returning null;
        // the property-definition getter is not checked this way here.
        Assert.Throws<ArgumentOutOfRangeException>(() => objects.GetKnownConcept((KnownConceptKind)(-1)));
        Assert.Throws<ArgumentOutOfRangeException>(() => objects.GetKnownRole((KnownRoleKind)(-1)));
        Assert.Throws<ArgumentOutOfRangeException>(() => objects.GetKnownPermission((KnownPermissionKind)(-1)));
        Assert.Throws<ArgumentOutOfRangeException>(() => objects.GetKnownLinkDefinition((KnownLinkDefinitionKind)(-1)));
    }

    [Fact]
    public void ObjectsAreFetchedByIdIdentifierCodeAbsoluteCodeAndUniqueId()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        var element = group.CreateElement("M8x40");
        element.UniqueId = "U-1";
        var vane = objects.CreateConcept("Pump", "P").CreateSubConcept("Vane pump", "V");

        // Get<T> accepts an id, an identifier or a dotted absolute code; GetByCode takes the
        // concept's own code "V", while "P.V" reaches it through its parent's code "P".
        Assert.Same(element, objects.Get<IElement>(element.Id));
        Assert.Same(group, objects.Get<IGroup>(group.Identifier));
        Assert.Same(element, objects.Get(element.Identifier));
        Assert.Same(vane, objects.GetByCode<IConcept>("V"));
        Assert.Same(vane, objects.Get<IConcept>("P.V"));
        Assert.Same(element, objects.GetByUniqueId("U-1"));
    }

    [Fact]
    public void FetchByIdSearchesOnlyTheClassesOfTheAskedType()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        var element = group.CreateElement("M8x40");

        // An element's id asked for as a group gives null, and so do Guid.Empty and an unknown id,
        // rather than throwing.
        Assert.Null(objects.Get<IGroup>(element.Id));
        Assert.Null(objects.Get<IElement>(Guid.Empty));
        Assert.Null(objects.Get<IElement>(Guid.NewGuid()));
        // Interface types search every class that implements them.
        Assert.Same(element, objects.Get<ILocateableApiObject>(element.Id));
        Assert.Same(group, objects.Get<IBaseGroup>(group.Id));
        Assert.Same(element, objects.Get<IAbleToHaveId>(element.Id));
    }

    [Fact]
    public void FetchesOfManyDropWhatDoesNotResolveAndOnlyCodesKeepRepeats()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var element = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement("M8x40");
        var pump = objects.CreateConcept("Pump", "P");
        var gone = objects.CreateConcept("Old pump", "O");
        var goneIdentifier = gone.Identifier;
        gone.Delete();

        // By identifier, the empty identifier and the deleted concept's identifier are dropped and
        // the repeated element appears once, giving element then pump. By id, the element also
        // appears once; only the code overload keeps both "P" entries while dropping "" and the
        // unknown "X".
        Assert.Equal(new IApiObject[] { element, pump },
            objects.GetObjects(new[] { element.Identifier, element.Identifier, ApiObjectIdentifier.Empty, goneIdentifier, pump.Identifier }));
        Assert.Equal(new[] { element }, objects.GetObjects<IElement>(new[] { element.Id, Guid.Empty, element.Id, Guid.NewGuid() }));
        Assert.Equal(new[] { pump, pump }, objects.GetObjects<IConcept>(new[] { "P", "", "X", "P" }));
        Assert.Null(objects.Get(ApiObjectIdentifier.Empty));
        Assert.Null(objects.Get<IConcept>(goneIdentifier));
        // An identifier survives ToString followed by Parse; TryParse on the malformed text
        // returns false and sets the out value to Empty.
        Assert.Same(pump, objects.Get(ApiObjectIdentifier.Parse(pump.Identifier.ToString())));
        Assert.False(ApiObjectIdentifier.TryParse("Concept:x:1", out var unread));
        Assert.Equal(ApiObjectIdentifier.Empty, unread);
    }

    [Fact]
    public void EmptyOrUnknownCodesGiveNullAndTypesWithoutACodeLookupToo()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var pump = objects.CreateConcept("Pump", "P");
        var administrators = objects.GetKnownRole(KnownRoleKind.Administrators);

        // Null, unknown and empty codes give null, as does an absolute code whose last part is
        // unknown; a role has a code, yet GetByCode<IRole> still finds nothing.
        Assert.Null(objects.GetByCode<IConcept>(null));
        Assert.Null(objects.GetByCode<IConcept>("Q"));
        Assert.Null(objects.Get<IConcept>(""));
        Assert.Null(objects.Get<IConcept>("P.Q"));
        Assert.Null(objects.GetByCode<IRole>(administrators.Code));
        Assert.Null(objects.GetByUniqueId(""));
        Assert.Null(objects.GetByUniqueId("U-9"));
        // The general codeable and contract types look for a concept first.
        Assert.Same(pump, objects.Get<IAbsoluteCodeableApiObject>("P"));
        Assert.Same(pump, objects.Get<IContract>("P"));
    }

    [Fact]
    public void ObjectsAreLocatedByTheirDefaultLocation()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var reference = objects.CreateReference("Parts");
        var catalog = reference.CreateCatalog("Fasteners");
        var group = catalog.CreateGroup("Bolts");
        var element = group.CreateElement("M8x40");
        // AddElement puts the existing element into a second group and returns the item linking
        // them, which has a default location of its own that is different from the element's.
        var item = catalog.CreateGroup("Standard").AddElement(element);

        Assert.Same(element, objects.Locate(element.GetDefaultLocation()));
        Assert.Same(item, objects.Locate(item.GetDefaultLocation()));
        Assert.Same(group, objects.Locate(group.GetDefaultLocation()));
        Assert.Same(catalog, objects.Locate(catalog.GetDefaultLocation()));
        Assert.Same(reference, objects.Locate(reference.GetDefaultLocation()));
        // LocateObjects keeps positions, putting null where an entry does not resolve; here
        // "nowhere" yields null instead of an error.
        Assert.Equal(new[] { element, null }, objects.LocateObjects(new[] { element.GetDefaultLocation(), "nowhere" }));
    }

    [Fact]
    public void OldLocationFormatsFindElementsAndGroups()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        var element = group.CreateElement("M8x40");
        element.UniqueId = "U-1";
        // An extra location registers another text that Locate accepts for the element, checked by
        // the last assertion.
        element.CreateExtraLocation("Parts.Old.M8x40");

        // The ref= form is the id's 16 bytes in base64 with "+" and "/" replaced by "-" and "_"
        // and the "==" padding trimmed, leaving 22 characters; it finds groups as well as
        // elements.
        Assert.Same(element, objects.Locate(UnireferLocation(element.Id)));
        Assert.Same(group, objects.Locate(UnireferLocation(group.Id)));
        Assert.Same(element, objects.Locate(MaterialLocation(element.Id)));
        // A bracketed list after the part-library location still resolves to the element.
        Assert.Same(element, objects.Locate(PartLibLocation(element.Id) + "[Detailed;M8]"));
        // The simple-provider form puts the element's unique id between two "***" markers.
        Assert.Same(element, objects.Locate("BOSimple***U-1***"));
        Assert.Same(element, objects.Locate("Parts.Old.M8x40"));
    }

    [Fact]
    public void AnUnresolvedUnireferenceStopsTheSearchButAnUnresolvedPartLibLocationDoesNot()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var element = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement("M8x40");
        // Both locations carry random ids and are also registered as extra locations of the
        // element; only the part-library one reaches it, so an unresolved ref= location returns
        // null without trying the extra locations.
        var unireferLocation = UnireferLocation(Guid.NewGuid());
        var partLibLocation = PartLibLocation(Guid.NewGuid());
        element.CreateExtraLocation(unireferLocation);
        element.CreateExtraLocation(partLibLocation);

        Assert.Null(objects.Locate(unireferLocation));
        Assert.Same(element, objects.Locate(partLibLocation));
    }

    [Fact]
    public void LocationsWithCandidatesTryEachButTheOriginalAndThrowWhenNoneResolves()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var element = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement("M8x40");
        var unknown = PartLibLocation(Guid.NewGuid());

        // A simple-provider location whose unique id is unknown falls back to its part-library location.
        Assert.Same(element, Assert.Single(objects.LocateObjects(new[] { "BOSimple***U-2***" + PartLibLocation(element.Id) })));
        // The last candidate is the original, kept only to name what was not found.
        Assert.Null(objects.Locate("nowhere_|_" + element.GetDefaultLocation(), LocateOptions.NoException));
        // An unresolvable part-library location throws by default, with the location in the
        // message; NoException turns the same miss into a null entry.
        var error = Assert.Throws<Exception>(() => objects.LocateObjects(new[] { unknown }));
        Assert.Contains(unknown, error.Message);
        Assert.Null(Assert.Single(objects.LocateObjects(new[] { unknown }, LocateOptions.NoException)));
    }

    [Fact]
    public void LocationsOfDeletedObjectsAndEmptyLocationsGiveNull()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var element = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement("M8x40");
        var location = element.GetDefaultLocation();
        // Once the element is deleted, its saved location gives null rather than throwing.
        element.Delete();

        Assert.Null(objects.Locate(location));
        Assert.Null(objects.Locate(""));
    }

    [Fact]
    public void ALocationWhoseTargetIsNotLocateableGivesNull()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var document = objects.CreateReference("Parts").DocumentCatalog.CreateDocumentGroup("Drawings").CreateDocument("Gearbox");
        var file = document.CreateFile("gearbox.txt", new byte[] { 1 });
        // The location is built from the document and its file through the simple-provider
        // Location type; it passes IsValidLocation, yet Locate gives null for it.
        var location = new BOSimpleProvider.Location(document.WrapperDocument, file.WrapperFile).ToString();

        Assert.True(objects.IsValidLocation(location));
        Assert.Null(objects.Locate(location));
    }

    [Fact]
    public void CompareLocationsGivesZeroForEqualTextOneForTheSameObjectAndMinusOneOtherwise()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        var element = group.CreateElement("M8x40");
        var location = element.GetDefaultLocation();

        // Two nulls count as equal text and give 0; two different texts reaching the same element
        // give 1; different objects, an empty location or two unresolvable texts give -1.
        Assert.Equal(0, objects.CompareLocations(null, null));
        Assert.Equal(1, objects.CompareLocations(location, UnireferLocation(element.Id)));
        Assert.Equal(-1, objects.CompareLocations(location, group.GetDefaultLocation()));
        Assert.Equal(-1, objects.CompareLocations(location, ""));
        Assert.Equal(-1, objects.CompareLocations("nowhere", "elsewhere"));
    }

    [Fact]
    public void ValidLocationsAreThoseOfAKnownFormat()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        // Validity depends on the form only, since the ids are random and point to nothing; the
        // lowercase "location" tag is accepted while "Location" is not.
        Assert.True(objects.IsValidLocation("<location item=\"1:1\"/>"));
        Assert.True(objects.IsValidLocation(UnireferLocation(Guid.NewGuid())));
        Assert.True(objects.IsValidLocation(MaterialLocation(Guid.NewGuid())));
        Assert.True(objects.IsValidLocation("SHORTLOC:anything"));
        Assert.True(objects.IsValidLocation("BOSimple***U-1***PART:x"));
        // A simple-provider text with an empty unique id, or with an extra "***" section, is
        // rejected.
        Assert.False(objects.IsValidLocation("BOSimple******"));
        Assert.False(objects.IsValidLocation("BOSimple***a***b***c"));
        Assert.False(objects.IsValidLocation("ref=short"));
        Assert.False(objects.IsValidLocation("materials^steel:X" + Guid.NewGuid().ToString("N")));
        Assert.False(objects.IsValidLocation("<Location item=\"1:1\"/>"));
        // Null is reported as invalid rather than throwing.
        Assert.False(objects.IsValidLocation(null));
    }

    [Fact]
    public void TcsPrefixesAreSplitOffTheLocation()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var element = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement("M8x40");
        var location = element.GetDefaultLocation();

        // SplitTcsLocation removes a leading separator, the part up to the next separator and an
        // optional "0;"; text without a second separator, or not starting with one, comes back
        // unchanged, and null gives null.
        Assert.Equal("loc", objects.SplitTcsLocation(Tcs + "doc" + Tcs + "0;loc"));
        Assert.Equal("loc", objects.SplitTcsLocation(Tcs + "doc" + Tcs + "loc"));
        Assert.Equal(Tcs + "doc", objects.SplitTcsLocation(Tcs + "doc"));
        Assert.Equal("doc" + Tcs + "loc", objects.SplitTcsLocation("doc" + Tcs + "loc"));
        Assert.Null(objects.SplitTcsLocation(null));
        // The prefixed text resolves to the element by default but gives null when NoCheckCompLib
        // is passed.
        Assert.Same(element, Assert.Single(objects.LocateObjects(new[] { Tcs + "doc" + Tcs + "0;" + location })));
        Assert.Null(Assert.Single(objects.LocateObjects(new[] { Tcs + "doc" + Tcs + "0;" + location }, LocateOptions.NoCheckCompLib)));
    }

    [Fact]
    public void RepairAddsTheFrontViewBeforeADetailLevelAndLeavesOtherLocationsAlone()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        // Repair inserts "Спереди;" at the start of the bracket list when the list starts with a
        // detail-level entry such as "Упрощенный" or "Расширенный", in both PART: and SHORTLOC:
        // forms, and the fourth case shows a missing closing bracket being added.
        Assert.Equal("PART:lib/angle[Спереди;Упрощенный;50x5]", objects.RepairLocation("PART:lib/angle[Упрощенный;50x5]"));
        Assert.Equal("SHORTLOC:angle[Спереди;Расширенный]", objects.RepairLocation("SHORTLOC:angle[Расширенный]"));
        Assert.Equal("PART:lib/angle[Спереди;Упрощенный;50x5]", objects.RepairLocation("PART:lib/angle[Спереди;Упрощенный;50x5]"));
        Assert.Equal("PART:lib/angle[Спереди;Упрощенный]", objects.RepairLocation("PART:lib/angle[Упрощенный"));
        // A list already starting with another entry, an empty first entry, another prefix or no
        // bracket at all is left as it is, and null gives null.
        Assert.Equal("PART:lib/angle[Сверху ;50x5]", objects.RepairLocation("PART:lib/angle[Сверху ;50x5]"));
        Assert.Equal("PART:lib/angle[;50x5]", objects.RepairLocation("PART:lib/angle[;50x5]"));
        Assert.Equal("OTHER:angle[Упрощенный]", objects.RepairLocation("OTHER:angle[Упрощенный]"));
        Assert.Equal("PART:angle", objects.RepairLocation("PART:angle"));
        Assert.Null(objects.RepairLocation(null));
    }

    [Fact]
    public void ImageDefinitionsAreFetchedByIdAndCodeAsImageDefinitions()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Valve data");
        var photo = group.CreateImagePropertyDefinition("Photo", "PHOTO");
        var dn = group.CreateStringPropertyDefinition("DN", "DN");

        // An image definition is found by id and by code as IImagePropertyDefinition, while a
        // string definition's id gives null for that type.
        Assert.Same(photo, objects.Get<IImagePropertyDefinition>(photo.Id));
        Assert.Same(photo, objects.GetByCode<IImagePropertyDefinition>("PHOTO"));
        Assert.Null(objects.Get<IImagePropertyDefinition>(dn.Id));
    }

    [Fact]
    public void PartLibraryLocationOfAComponentLibraryElementEndsItsSimpleProviderLocation()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var element = objects.CreateReference("Parts").CreateCatalog("Valves").CreateGroup("Ball valves").CreateElement("V-101");
        element.UniqueId = "V-101";
        var library = objects.GetKnownConcept(KnownConceptKind.PartLibComponentLib);
        var partLib = (IStringPropertyDefinition)objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.PartLibLocation);
        var location = PartLibLocation(element.Id);

        // Realizing the known component library concept and assigning its part-library location
        // property makes GetBOSimpleLocation end with that location, after the unique id between
        // "***" markers; Locate resolves this text back to the element.
        element.RealizeContract(library);
        element.AssignPropertyValue(partLib, library, partLib.CreateStringPropertyValueData(location));

        Assert.Equal("BOSimple***V-101***" + location, element.GetBOSimpleLocation());
        Assert.Same(element, objects.Locate(element.GetBOSimpleLocation()));
    }
}
