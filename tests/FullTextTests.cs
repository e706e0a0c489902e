/*
 * Checks the session's full-text index. Searches answer only once the index is loaded. After that
 * they match owners by the words of their indexable property values. Each test opens its own host
 * and loads the index by executing LoadFullTextIndexAsync.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class FullTextTests
{
    [Fact]
    public void IndexAnswersOnlyOnceLoaded()
    {
        using var host = FullMdmHost.Open();
        host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts").CreateElement("M8x40");

        // Before loading, both the index and Objects.Search return null rather than an empty
        // scope.
        Assert.False(host.Session.FullTextIndex.CheckIsLoaded());
        Assert.Null(host.Session.FullTextIndex.Search("M8x40"));
        Assert.Null(host.Session.Objects.Search("M8x40"));

        host.Session.LoadFullTextIndexAsync().Execute();

        Assert.True(host.Session.FullTextIndex.CheckIsLoaded());
        // After loading, the search returns a scope, but an element's name on its own does not
        // match.
        var scope = host.Session.FullTextIndex.Search("M8x40");
        Assert.IsAssignableFrom<IFullTextSearchScope>(scope);
        Assert.Empty(scope.GetEnumerable<IElement>());
    }

    [Fact]
    public void IndexFindsOwnersByTheWordsOfTheirIndexableValues()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var group = objects.CreateReference("Parts").CreateCatalog("Fasteners").CreateGroup("Bolts");
        var bolt = group.CreateElement("M8x40");
        var other = group.CreateElement("M8x50");
        var label = objects.PropDefCatalog.CreatePropDefGroup("Texts").CreateStringPropertyDefinition("Label", "LBL");
        var part = objects.CreateConcept("Part", "PRT");
        var source = part.CreatePropertySource(label);
        // Only sources marked IsIndexable on the concept feed the index.
        part.GetConceptPropertySource(source).IsIndexable = true;
        group.AddAppointedConcept(part);
        label.AssignStringPropertyValue(bolt, part, "Zinc plated hex bolt");
        label.AssignStringPropertyValue(other, part, "Brass bolt");
        host.Session.LoadFullTextIndexAsync().Execute();

        // Words match by prefix and ignore case, so zin BOLT finds the zinc plated bolt. Every
        // word must match, so zinc brass finds nothing.
        Assert.Equal(new[] { "M8x40" }, host.Session.FullTextIndex.Search("zin BOLT").GetEnumerable<IElement>().Select(e => e.Name));
        Assert.Equal(2, host.Session.Objects.Search("bolt").GetEnumerable<IElement>().Count());
        Assert.Empty(host.Session.FullTextIndex.Search("zinc brass").GetEnumerable<IElement>());
        // Scope items also carry the matched properties, here the single Label value.
        var found = Assert.Single(host.Session.FullTextIndex.Search("zinc").GetPropertyOwnerScopeItems<IElement>());
        Assert.Same(label, Assert.Single(found.Properties).Definition);

        // Reassigning the value updates the index at once, without reloading.
        label.AssignStringPropertyValue(bolt, part, "Steel bolt");
        Assert.Empty(host.Session.FullTextIndex.Search("zinc").GetEnumerable<IElement>());
    }
}
