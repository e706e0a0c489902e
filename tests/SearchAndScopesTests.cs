/*
 * Exercises property owner scopes: named scopes built from picked owners, catalogs, groups and
 * concepts used as scopes, and scopes combined by Union, Except, Intersect and LinkedWith. Most
 * tests build the same fixture with Parts and compare sorted element names through Names. In that
 * fixture a Fasteners catalog has a Bolts group holding M8x40 and M8x50 and a Nuts group holding
 * M8. Conditions are tested as scopes too: complex conditions that join enabled parts by And or
 * Or, and simple conditions that match property values assigned through a concept's property
 * sources. The remaining tests cover scope trees, link definition ends and favorites.
 */
using FullMdm.Example;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Xunit;

namespace FullMdm.Tests;

public class SearchAndScopesTests
{
    /// <summary>
    /// Builds the fixture under a new Parts reference and returns the catalog and both groups. The
    /// tests index elements in creation order, so Elements[0] of Bolts is M8x40.
    /// </summary>
    private static (ICatalog Catalog, IGroup Bolts, IGroup Nuts) Parts(FullMdmHost host)
    {
        var catalog = host.Session.Objects.CreateReference("Parts").CreateCatalog("Fasteners");
        var bolts = catalog.CreateGroup("Bolts");
        var nuts = catalog.CreateGroup("Nuts");
        bolts.CreateElement("M8x40");
        bolts.CreateElement("M8x50");
        nuts.CreateElement("M8");
        return (catalog, bolts, nuts);
    }

    /// <summary>
    /// Reads a scope's elements as names, sorted so that comparisons don't depend on enumeration
    /// order. Owners of other kinds, such as groups, are left out because only IElement is asked
    /// for.
    /// </summary>
    private static string[] Names(IPropertyOwnerScope scope) => scope.GetEnumerable<IElement>().Select(e => e.Name).OrderBy(n => n).ToArray();

    [Fact]
    public void NamedScopeHoldsTheGivenOwners()
    {
        using var host = FullMdmHost.Open();
        var (_, bolts, nuts) = Parts(host);
        var picked = new IPropertyOwner[] { bolts.Elements[0], nuts.Elements[0] };

        // The name given at creation is kept, and membership is exactly the two picked owners:
        // M8x50 stays outside though the other bolt is inside.
        var scope = host.Session.Objects.CreateNamedPropertyOwnerScope(picked, "Picked");

        Assert.Equal("Picked", scope.Name);
        Assert.Equal(new[] { "M8", "M8x40" }, Names(scope));
        Assert.True(scope.Contains(nuts.Elements[0]));
        Assert.False(scope.Contains(bolts.Elements[1]));
        Assert.Equal(ObjectType.NamedPropertyOwnerScope, scope.Identifier.ObjectType);
    }

    [Fact]
    public void CatalogsGroupsAndScopesCombine()
    {
        using var host = FullMdmHost.Open();
        var (catalog, bolts, nuts) = Parts(host);
        var named = host.Session.Objects.CreateNamedPropertyOwnerScope(new IPropertyOwner[] { bolts.Elements[1], nuts.Elements[0] });

        // Each operator returns a new scope. Bolts with Nuts gives all three elements, the catalog
        // minus Bolts leaves M8, and the catalog intersected with the named scope keeps the two
        // picked elements.
        var union = bolts.Union(nuts);
        var except = catalog.Except(bolts);
        var intersect = catalog.Intersect(named);

        Assert.IsAssignableFrom<IUnionPropertyOwnerScope>(union);
        Assert.Equal(new[] { "M8", "M8x40", "M8x50" }, Names(union));
        Assert.Equal(new[] { "M8" }, Names(except));
        Assert.Equal(new[] { "M8", "M8x50" }, Names(intersect));
        // Operators chain on their results: {M8, M8x50} minus Nuts is {M8x50}, and intersecting
        // that with Bolts keeps it.
        Assert.Equal(new[] { "M8x50" }, Names(intersect.Except(nuts).Intersect(bolts)));
    }

    [Fact]
    public void CombinedScopeFollowsLaterChangesAndCollectsItems()
    {
        using var host = FullMdmHost.Open();
        var (catalog, bolts, nuts) = Parts(host);
        // The Except scope is built before the elements change, yet when read it holds the new
        // M10x60 and not the deleted M8x40.
        var except = catalog.Except(nuts);

        bolts.CreateElement("M10x60");
        bolts.Elements.Single(e => e.Name == "M8x40").Delete();

        Assert.Equal(new[] { "M10x60", "M8x50" }, except.ToCollection<IElement>().Select(e => e.Name).OrderBy(n => n));
        // Scope items are objects of their own, of type PropertyOwnerScopeItem, each wrapping one
        // owner in the scope.
        var items = except.GetPropertyOwnerScopeItems<IElement>();
        Assert.All(items, item => Assert.Equal(ObjectType.PropertyOwnerScopeItem, item.Identifier.ObjectType));
        Assert.Equal(new[] { "M10x60", "M8x50" }, items.Select(item => ((IElement)item.PropertyOwner).Name).OrderBy(n => n));
    }

    [Fact]
    public void ScopeOfGroupsGivesGroupsOnlyWhenGroupsAreAskedFor()
    {
        using var host = FullMdmHost.Open();
        var (_, bolts, nuts) = Parts(host);

        // The scope mixes a group and an element. Each read returns only owners of the requested
        // kind, so the elements inside Bolts do not show up as elements.
        var scope = host.Session.Objects.CreateNamedPropertyOwnerScope(new IPropertyOwner[] { bolts, nuts.Elements[0] });

        Assert.Equal(new[] { "Bolts" }, scope.GetEnumerable<IGroup>().Select(g => g.Name));
        Assert.Equal(new[] { "Bolts" }, scope.ToCollection<IGroup>().Select(g => g.Name));
        Assert.Equal(new[] { "Bolts" }, scope.GetPropertyOwnerScopeItems<IGroup>().Select(i => ((IGroup)i.PropertyOwner).Name));
        Assert.Equal(new[] { "M8" }, Names(scope));
        // Asked for any property owner, the scope gives both picked owners.
        Assert.Equal(2, scope.GetPropertyOwnerScopeItems<IPropertyOwner>().Count());
    }

    [Fact]
    public void LinkedWithKeepsTheOwnersLinkedWithAnyOrAllOfTheOtherScope()
    {
        using var host = FullMdmHost.Open();
        var (_, bolts, nuts) = Parts(host);
        // Both bolts are linked to the single nut, and no link runs between two bolts.
        var fits = host.Session.Objects.LinkDefCatalog.CreateLinkDefGroup("Fits").CreateLinkDefinition("Bolt", "Nut");
        fits.Destination.CreateLink(bolts.Elements[0], nuts.Elements[0]);
        fits.Destination.CreateLink(bolts.Elements[1], nuts.Elements[0]);

        // With All, a nut stays only if it is linked with every owner of the other scope; M8 is
        // linked with both bolts. With Any, one link is enough. Bolts linked with bolts is empty
        // because bolts link only to nuts.
        Assert.Equal(new[] { "M8" }, Names(nuts.LinkedWith(bolts, LinkedWithOptions.All)));
        Assert.Equal(new[] { "M8x40", "M8x50" }, Names(bolts.LinkedWith(nuts, LinkedWithOptions.Any)));
        Assert.Empty(Names(bolts.LinkedWith(bolts, LinkedWithOptions.Any)));
    }

    [Fact]
    public void ScopeTreesAreOfferedOfTheManagedKinds()
    {
        using var host = FullMdmHost.Open();

        // With no options the session offers three tree kinds; they are sorted before comparing,
        // so the expected array is in enum order.
        var trees = host.Session.Objects.GetScopeTrees(ScopeTreeOptions.None);

        Assert.Equal(new[] { ScopeTreeKind.ManagedScopes, ScopeTreeKind.Concepts, ScopeTreeKind.References }, trees.Select(t => t.Kind).OrderBy(k => k));
    }

    [Fact]
    public void ScopeClassificationTreeShowsTheElementsOfANamedScope()
    {
        using var host = FullMdmHost.Open();
        var (_, bolts, nuts) = Parts(host);
        var named = host.Session.Objects.CreateNamedPropertyOwnerScope(new IPropertyOwner[] { nuts.Elements[0], bolts }, "Picked");

        // The tree has one root child per scope passed in. Under the named scope only its element
        // M8 appears, not the Bolts group it also holds.
        var tree = host.Session.Objects.CreateScopeClassificationTree(new IPropertyOwnerScope[] { named });

        var root = Assert.Single(tree.RootNode.Children);
        Assert.Same(named, root.NodeObject);
        Assert.Equal("M8", Assert.Single(root.Children).DisplayName);
    }

    [Fact]
    public void ComplexConditionJoinsItsEnabledParts()
    {
        using var host = FullMdmHost.Open();
        var (_, bolts, _) = Parts(host);
        var element = bolts.Elements[0];
        var objects = host.Session.Objects;
        // An And condition with no parts matches the element, and an Or over it matches while that
        // part is enabled.
        var inner = objects.CreateComplexCondition(IntersectionType.And);
        var id = Guid.NewGuid();
        var outer = objects.CreateComplexCondition(IntersectionType.Or, new ICondition[] { inner }, id);

        Assert.Equal(id, outer.Id);
        // Guid.Empty as id yields a fresh id, while a given non-empty id is kept.
        Assert.NotEqual(Guid.Empty, objects.CreateComplexCondition(IntersectionType.And, id: Guid.Empty).Id);
        Assert.Equal(IntersectionType.Or, outer.IntersectionType);
        Assert.Same(inner, Assert.Single(outer.Conditions));
        Assert.True(inner.Contains(element));
        Assert.True(outer.Contains(element));

        // Disabling the only part leaves the Or with nothing that matches, so the element drops
        // out. Switching the outer condition to And makes it match again with no enabled parts.
        inner.Enabled = false;
        Assert.False(outer.Contains(element));

        outer.IntersectionType = IntersectionType.And;
        Assert.True(outer.Contains(element));
        // A condition doubles as a scope and can enumerate the elements it matches.
        Assert.Contains(outer.GetEnumerable<IElement>(), e => e.Name == "M8x40");
    }

    [Fact]
    public void ConditionsAreRemovedAndCannotHoldThemselves()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var inner = objects.CreateComplexCondition(IntersectionType.And);
        var outer = objects.CreateComplexCondition(IntersectionType.And, new ICondition[] { inner });

        // Adding a condition that would contain itself, directly or through the inner one, throws.
        Assert.ThrowsAny<Exception>(() => inner.AddCondition(outer));
        Assert.ThrowsAny<Exception>(() => outer.AddCondition(outer));

        // Deleting a condition removes it from the conditions that held it, so a later
        // RemoveCondition finds nothing and returns false.
        inner.Delete();
        Assert.Empty(outer.Conditions);
        Assert.False(outer.RemoveCondition(inner));
    }

    [Fact]
    public void SimpleConditionFindsTheOwnersWithTheValue()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var (catalog, bolts, nuts) = Parts(host);
        // The string property reaches the elements through a property source on the concept
        // appointed to the catalog. Values are assigned per element and concept, which leaves
        // M8x50 without a label.
        var label = objects.PropDefCatalog.CreatePropDefGroup("Texts").CreateStringPropertyDefinition("Label", "LBL");
        var part = objects.CreateConcept("Part", "PRT");
        part.CreatePropertySource(label);
        catalog.AddAppointedConcept(part);
        label.AssignStringPropertyValue(bolts.Elements[0], part, "Zinc plated");
        label.AssignStringPropertyValue(nuts.Elements[0], part, "zinc");

        // Operation and options are passed as ints cast from the string compare enums, and the
        // value comes as data built by the property definition.
        var condition = objects.CreateSimpleCondition(part, label, (int)StringCompareOperation.StartsWith, label.CreateStringPropertyValueData("ZINC"));

        Assert.Equal((int)StringCompareOperation.StartsWith, condition.Operation);
        // StartsWith ignores case by default, so both the plated bolt and the nut match ZINC.
        Assert.Equal(new[] { "M8", "M8x40" }, Names(catalog.Intersect(condition)));
        // With case sensitivity, no stored value starts with upper-case ZINC, so nothing matches.
        // Back on None, Equal matches only the nut, whose whole value is zinc.
        condition.Options = (int)StringCompareOptions.CaseSensitive;
        Assert.Empty(condition.GetEnumerable<IElement>());
        condition.Options = (int)StringCompareOptions.None;
        condition.Operation = (int)StringCompareOperation.Equal;
        Assert.Equal(new[] { "M8" }, Names(catalog.Intersect(condition)));
        var both = objects.CreateComplexCondition(IntersectionType.Or, new ICondition[] { condition });
        // The second part of the Or matches owners with no value, bringing in M8x50 beside the
        // nut. M8x40 has neither an equal value nor a missing one.
        both.CreateSimpleCondition(part, label, (int)StringCompareOperation.NullValue, null);
        Assert.Equal(new[] { "M8", "M8x50" }, Names(both));
    }

    [Fact]
    public void ConceptScopeHoldsTheOwnersOfTheConceptAndItsSubConcepts()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var (_, bolts, nuts) = Parts(host);
        var part = objects.CreateConcept("Part", "PRT");
        var bolt = part.CreateSubConcept("Bolt", "BLT");
        bolts.AddAppointedConcept(bolt);
        nuts.AddAppointedConcept(part);

        // Nuts is appointed the concept directly and Bolts its sub-concept, so the concept's scope
        // holds all three elements, and removing the sub-concept's scope leaves M8.
        Assert.Equal(new[] { "M8", "M8x40", "M8x50" }, Names(part));
        Assert.Equal(new[] { "M8" }, Names(part.Except(bolt)));
    }

    [Fact]
    public void SetConditionsCompareWholeSetsAndSourceConditionsReadTheirOwnValue()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var (catalog, bolts, nuts) = Parts(host);
        var props = objects.PropDefCatalog.CreatePropDefGroup("Props");
        var finish = props.CreateSetPropertyDefinition("Finish", "FIN", items: new[] { "Zinc", "Oil", "Wax" });
        var price = props.CreateIntegerPropertyDefinition("Price", "PRC");
        var part = objects.CreateConcept("Part", "PRT");
        part.CreatePropertySource(finish);
        part.CreatePropertySource(price);
        catalog.AddAppointedConcept(part);
        finish.AssignSetPropertyValue(bolts.Elements[0], part, new HashSet<string> { "Zinc" });
        finish.AssignSetPropertyValue(bolts.Elements[1], part, new HashSet<string> { "Zinc", "Oil" });
        price.AssignIntegerPropertyValue(bolts.Elements[0], part, 100);
        price.AssignIntegerPropertyValue(nuts.Elements[0], part, 500);
        var zinc = finish.CreateSetPropertyValueData(new HashSet<string> { "Zinc" });

        // Set Equal needs the whole set to match, so only the bolt with Zinc alone passes.
        // Contains needs Zinc among the items, so both bolts pass. Order within the compared set
        // does not matter.
        Assert.Equal(new[] { "M8x40" }, Names(objects.CreateSimpleCondition(part, finish, (int)SetCompareOperation.Equal, zinc)));
        Assert.Equal(new[] { "M8x40", "M8x50" }, Names(objects.CreateSimpleCondition(part, finish, (int)SetCompareOperation.Contains, zinc)));
        Assert.Equal(new[] { "M8x50" }, Names(objects.CreateSimpleCondition(part, finish, (int)SetCompareOperation.Equal, finish.CreateSetPropertyValueData(new HashSet<string> { "Oil", "Zinc" }))));
        // This condition is built from the concept's property source instead of concept and
        // definition. M8x40 at 100 is below 300, M8 at 500 is not, and M8x50 has no price.
        var cheap = objects.CreateSimpleCondition(part.GetConceptPropertySource(price), (int)IntegerCompareOperation.Less, price.CreateIntegerPropertyValueData(300));
        Assert.Equal(new[] { "M8x40" }, Names(cheap));
        Assert.NotNull(cheap.WrapperPropertyValueOwner.Data);
    }

    [Fact]
    public void ConditionsMatchWildcardsAndOrderItemsByTheirValues()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var (catalog, bolts, nuts) = Parts(host);
        var props = objects.PropDefCatalog.CreatePropDefGroup("Props");
        var label = props.CreateStringPropertyDefinition("Label", "LBL");
        var size = props.CreateEnumDoublePropertyDefinition("Size", "SZ");
        var small = size.AddItem(8, "small");
        var part = objects.CreateConcept("Part", "PRT");
        part.CreatePropertySource(label);
        part.CreatePropertySource(size);
        catalog.AddAppointedConcept(part);
        label.AssignStringPropertyValue(bolts.Elements[0], part, "Hex bolt 40");
        label.AssignStringPropertyValue(nuts.Elements[0], part, "Nut");
        size.AssignEnumDoublePropertyValue(bolts.Elements[0], part, small);
        size.AssignEnumDoublePropertyValue(bolts.Elements[1], part, size.AddItem(10, "big"));

        // Match treats * and ? as wildcards and ignores case, so hex*4? fits the label of M8x40.
        Assert.Equal(new[] { "M8x40" }, Names(objects.CreateSimpleCondition(part, label, (int)StringCompareOperation.Match, label.CreateStringPropertyValueData("hex*4?"))));
        // Under the Iso13399 comparison, NUT finds the nut whose label is Nut.
        Assert.Equal(new[] { "M8" }, Names(objects.CreateSimpleCondition(part, label, (int)StringCompareOperation.Iso13399, label.CreateStringPropertyValueData("NUT"))));
        // Enum items compare by their numbers: big at 10 is greater than small at 8, so only M8x50
        // passes, and M8, with no size, is left out.
        Assert.Equal(new[] { "M8x50" }, Names(objects.CreateSimpleCondition(part, size, (int)EnumDoubleCompareOperation.Greater, size.CreateEnumDoublePropertyValueData(small))));
    }

    [Fact]
    public void ManagedScopeTreeShowsTheEndsEachScopeServes()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var (catalog, bolts, _) = Parts(host);
        var part = objects.CreateConcept("Part", "PRT");
        var fits = objects.LinkDefCatalog.CreateLinkDefGroup("Fits").CreateLinkDefinition("Bolt", "Nut");
        fits.Source.AddScope(catalog);
        fits.Source.AddScope(bolts);
        fits.Destination.AddScope(part);

        // The managed scope tree lists the scopes of the given end as root children in the order
        // they were added, each with the end it serves beneath it.
        var tree = objects.CreateScopeTree(ScopeTreeKind.ManagedScopes, fits.Source, ScopeTreeOptions.Default);

        Assert.Equal(ScopeTreeOptions.Default, tree.Options);
        Assert.Equal(new[] { "Fasteners", "Bolts" }, tree.RootNode.Children.Select(n => n.DisplayName));
        Assert.Same(fits.Source, Assert.Single(tree.RootNode.Children[1].Children).NodeObject);
        // A scope knows the link definition ends that use it, and removing the scope from an end
        // clears that link on the scope side too.
        Assert.Same(fits.Source, Assert.Single(catalog.LinkDefinitionEnds));
        Assert.Same(fits.Destination, Assert.Single(part.LinkDefinitionEnds));
        fits.Source.RemoveScope(bolts);
        Assert.Empty(bolts.LinkDefinitionEnds);
    }

    [Fact]
    public void ScopeItemsAnswerForTheirOwnersAndFavoritesAreLocated()
    {
        using var host = FullMdmHost.Open();
        var objects = host.Session.Objects;
        var (catalog, bolts, _) = Parts(host);
        var part = objects.CreateConcept("Part", "PRT");
        catalog.AddAppointedConcept(part);
        var favorites = host.Session.SecurityManager.CurrentUser.Options.FavoritesCatalog;
        var tools = favorites.CreateFavoritesGroup("Tools");

        // Takes the wrapper item of the first element of Bolts, M8x40, to check it against the
        // concept appointed to the catalog above the group.
        var item = bolts.GetPropertyOwnerScopeItems<IElement>().First().WrapperPropertyOwnerScopeItem;

        // The item realizes the catalog's concept contract and carries the same data as its
        // element.
        Assert.True(item.Realizes(part.WrapperContract));
        Assert.Equal(bolts.Elements[0].WrapperPropertyValueOwner.Data, item.Data);
        // The default locations of the favorites catalog and of a group inside it both lead back
        // to those same objects.
        Assert.Same(favorites, objects.Locate(favorites.GetDefaultLocation()));
        Assert.Same(tools, objects.Locate(tools.GetDefaultLocation()));
    }
}
