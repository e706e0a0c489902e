using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Classes;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class FetchAndLocateTests
{
    [Fact]
    public void ObjectsAreFetchedByIdIdentifierCodeAbsoluteCodeAndUniqueId()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        var element = group.CreateElement("M8x40");
        element.UniqueId = "U-1";
        var pump = objects.CreateConcept("Pump", "P");
        var vane = pump.CreateSubConcept("Vane pump", "V");

        Assert.Same(element, objects.Get<IElement>(element.Id));
        Assert.Same(group, objects.Get<IGroup>(group.Id));
        Assert.Same(element, objects.Get(element.Identifier));
        Assert.Same(group, objects.Get<IGroup>(group.Identifier));
        Assert.Same(vane, objects.GetByCode<IConcept>("V"));
        Assert.Same(vane, objects.Get<IConcept>("P.V"));
        Assert.Same(element, objects.GetByUniqueId("U-1"));
        Assert.Equal(new IApiObject[] { element, group }, objects.GetObjects(new[] { element.Identifier, group.Identifier }));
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

        Assert.Same(element, objects.Locate(element.GetDefaultLocation()));
        Assert.Same(group, objects.Locate(group.GetDefaultLocation()));
        Assert.Same(catalog, objects.Locate(catalog.GetDefaultLocation()));
        Assert.Same(reference, objects.Locate(reference.GetDefaultLocation()));
        Assert.True(objects.IsValidLocation(element.GetDefaultLocation()));
    }
}
