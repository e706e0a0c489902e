/*
 * Answers whether another element, document or viewpoint already carries a given name.
 * CheckSimilarName picks one private check by the owner's runtime type. Each check searches the
 * name property of that kind's concept for an exact match and ignores hits belonging to the object
 * being checked. Viewpoint and element names are compared case-sensitively, while document names
 * ignore case. For elements a full-text search engine is used when the name source is indexable
 * and the engine is initialized, otherwise the same object-space search as the others.
 */
using System;
using System.Linq;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using PropertiesDocument = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocument;
using PropertiesElement = Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IElement;
using PropertiesViewpoint = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpoint;
using IConcept = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept;
using IStringPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyDefinition;
using IConceptPropertySource = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing.IConceptPropertySource;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

public class SimilarNameRegistry : ISimilarNameRegistry
{
    private readonly IFullMdmRegistry _registry;

    public SimilarNameRegistry(IFullMdmRegistry registry)
    {
        _registry = registry;
    }

    /// <summary>
    /// Returns true when at least one other object of the same kind has the name. A null owner
    /// matches no type pattern and falls to default, so it returns false like any other unhandled
    /// kind.
    /// </summary>
    public bool CheckSimilarName(IPropertyOwner propertyOwner, string name)
    {
        switch (propertyOwner)
        {
            case IElement element:
                return CheckSimilarNameForElement(element, name);
            case IDocument document:
                return CheckSimilarNameForDocument(document, name);
            case IViewpoint viewpoint:
                return CheckSimilarNameForViewpoint(viewpoint, name);
            default:
                return false;
        }
    }

    private bool CheckSimilarNameForViewpoint(IViewpoint viewpoint, string name)
    {
        IPropertiesModelRegistry r = _registry.PropertiesModelRegistry;
        // The using declaration disposes the search scope when the method returns, after Any has
        // finished enumerating the results.
        using var searchScope = r.SearchPackageRegistry.SearchObjects(r.ConceptsPackageRegistry.ViewpointConcept, r.PropertyDefinitionsPackageRegistry.NamePropDef, null,
            ConditionOperation.Equal, StringComparisonMode.CaseSensitive, new StringPropertyValueProxy(name, _registry.PropertiesModelRegistry.CommonModelRegistry), false);
        // Hits are compared with WrapperViewpoint so that the viewpoint itself, if already stored
        // under this name, does not count as a duplicate.
        return searchScope.Search<PropertiesViewpoint>().Any(t => t.PropertyOwner != viewpoint.WrapperViewpoint);
    }

    private bool CheckSimilarNameForDocument(IDocument document, string name)
    {
        IPropertiesModelRegistry r = _registry.PropertiesModelRegistry;
        // Unlike viewpoints and elements, documents use IgnoreCase, so "Spec" and "SPEC" count as
        // the same name here.
        using var searchScope = r.SearchPackageRegistry.SearchObjects(r.ConceptsPackageRegistry.DocumentConcept, r.PropertyDefinitionsPackageRegistry.NamePropDef, null,
            ConditionOperation.Equal, StringComparisonMode.IgnoreCase, new StringPropertyValueProxy(name, _registry.PropertiesModelRegistry.CommonModelRegistry), false);
        return searchScope.Search<PropertiesDocument>().Any(t => t.PropertyOwner != document.WrapperDocument);
    }

    private bool CheckSimilarNameForElement(IElement element, string name)
    {
        IPropertiesModelRegistry r = _registry.PropertiesModelRegistry;
        IConcept c = r.ConceptsPackageRegistry.ElementConcept;
        IStringPropertyDefinition p = r.PropertyDefinitionsPackageRegistry.NamePropDef;
        // The concept's source for the name property decides the path taken: a null or
        // non-indexable source goes straight to the object-space search below.
        IConceptPropertySource cps = c.GetConceptPropertySource(p.Code);
        if (cps != null && cps.IsIndexable)
        {
            ISearchEngineRegistry s = _registry.SearchEngineRegistry;
            // A missing or uninitialized engine also falls back to the object-space search instead
            // of failing.
            if (s != null && s.Initialized)
            {
                // A full-text hit is kept only if it came through the name property source,
                // belongs to another element, and that element's Name equals the given name under
                // C# string ==, which is ordinal and case-sensitive.
                return s.GetFullTextSearchScope(name)
                    .GetScopeItems<PropertiesElement>()
                    .SelectMany(t => t)
                    .Any(t => t.PropertyQualifiers.Contains(cps) && t.PropertyOwner != element.WrapperElement &&
                              ((PropertiesElement)t.PropertyOwner).Name == name);
            }
        }

        // Fallback path, built like the viewpoint check: exact case-sensitive match on the name
        // property, excluding the element itself.
        using var pcos = r.SearchPackageRegistry.SearchObjects(r.ConceptsPackageRegistry.ElementConcept,
            r.PropertyDefinitionsPackageRegistry.NamePropDef, null, ConditionOperation.Equal, StringComparisonMode.CaseSensitive,
            new StringPropertyValueProxy(name, _registry.PropertiesModelRegistry.CommonModelRegistry), false);
        return pcos.Search<PropertiesElement>().Any(t => t.PropertyOwner != element.WrapperElement);
    }
}
