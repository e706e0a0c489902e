using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class PropertyDefinitionsTests
{
    [Fact]
    public void GroupHoldsEveryKindOfPropertyDefinition()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.PropDefCatalog.CreatePropDefGroup("Sizes");

        var text = group.CreateStringPropertyDefinition("Label", "LBL", "a label");
        group.CreateIntegerPropertyDefinition("Count", "CNT");
        group.CreateDoublePropertyDefinition("Length", "LEN");
        group.CreateBooleanPropertyDefinition("Ready", "RDY");
        group.CreateDateTimePropertyDefinition("Made", "MADE");
        group.CreateGuidPropertyDefinition("Key", "KEY");
        group.CreateBinaryPropertyDefinition("Blob", "BLOB");
        group.CreateImagePropertyDefinition("Picture", "PIC");
        group.CreateRtfPropertyDefinition("Notes", "RTF");
        group.CreateColorPropertyDefinition("Paint", "CLR");
        group.CreateOpticPropertyDefinition("Gloss", "OPT");
        var kind = group.CreateEnumPropertyDefinition("Kind", "KND", items: new[] { "a", "b", "a" });
        var set = group.CreateSetPropertyDefinition("Tags", "TAG", items: new[] { "x", "y" });
        var sizes = group.CreateEnumIntPropertyDefinition("Size", "SZ");
        sizes.AddItem(1, "small");
        group.CreateEnumDoublePropertyDefinition("Ratio", "RAT");
        group.CreateEnumBoolPropertyDefinition("Flag", "FLG");
        group.CreateEnumStringPropertyDefinition("Grade", "GRD");

        Assert.Equal(17, group.PropertyDefinitions.Count);
        Assert.Equal("a label", text.WrapperPropertyDefinition.Description);
        Assert.Equal(new[] { "a", "b" }, kind.Items.Select(i => i.Value));
        Assert.Equal(2, set.Items.Count);
        Assert.Equal("small", Assert.Single(sizes.Items).Description);
        Assert.Contains(objects.AllPropertyDefinitions, d => d.Code == "LEN");
        Assert.Equal(group, Assert.Single(objects.PropDefCatalog.PropDefGroups, g => g.Name == "Sizes"));
    }

    [Fact]
    public void KnownPropertyDefinitionsExistFromTheStart()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;

        var name = objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.Name);
        Assert.Equal("Name", name.Code);
        Assert.IsAssignableFrom<IStringPropertyDefinition>(name);
        Assert.IsAssignableFrom<IDateTimePropertyDefinition>(objects.GetKnownPropertyDefinition(KnownPropertyDefinitionKind.CreationDate));
        Assert.Contains(objects.AllPropertyDefinitions, d => d.Code == "Creator");
    }
}
