/*
 * Routes each access-rights change to the security logger that matches the secured object's
 * runtime kind. Every Log method takes the change as an Action and hands it, with the object cast
 * to its matched interface, to the same-named method of that logger, which writes the records;
 * this class writes no record itself. The six security loggers are read from the shared
 * EventLoggersSource at call time. Cases are tried top to bottom, so an object implementing two
 * listed interfaces goes to the first one. GetRightLevelDisplayName supplies the level text that
 * CatalogSecurityLogger puts into its records.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

/// <summary>
/// Dispatches the logging of access rights to the security logger for the concrete kind of
/// secured object: element, document or viewpoint catalog, or a group of one of them. An object of
/// no listed kind still gets the change run, but no entry is written for it.
/// </summary>
public class AccessControlLogger
{
    /// <summary>
    /// The source is still being built when this logger is created (before the security loggers
    /// are), so they are read from it on every call rather than in the constructor.
    /// </summary>
    private readonly EventLoggersSource _source;

    public AccessControlLogger(EventLoggersSource source)
    {
        _source = source;
    }

    /// <summary>
    /// The text a right level is shown with in the log.
    /// </summary>
    public static string GetRightLevelDisplayName(RightLevel rightLevel)
    {
        // Each of the four known levels maps to a resource string. Any other value, such as a
        // number cast to RightLevel, falls to the discard arm and is shown by ToString(), which
        // gives its name or its number, so the method never throws for an unlisted level.
        return rightLevel switch
        {
            RightLevel.None => StringResources.NoAccess,
            RightLevel.Read => StringResources.ReadAccess,
            RightLevel.ReadWrite => StringResources.ReadWriteAccess,
            RightLevel.CreatingDeleting => StringResources.CreateDelete,
            _ => rightLevel.ToString()
        };
    }

    /// <summary>
    /// Only the three catalog kinds are matched. A group, any other base catalog, or a null catalog
    /// (type patterns never match null) takes the default branch.
    /// </summary>
    public void LogBaseCatalogRightAdding(Action action, IBaseCatalog catalog, IRole role)
    {
        switch (catalog)
        {
            // Element catalogs are checked first; CatalogSecurityLogger writes one record before
            // running the action and another after it.
            case ICatalog elementCatalog:
                _source.CatalogSecurityLogger.LogRightAdding(action, elementCatalog, role);
                break;
            // Document catalogs go to their own logger, which receives the object already cast to
            // IDocumentCatalog.
            case IDocumentCatalog documentCatalog:
                _source.DocumentCatalogSecurityLogger.LogRightAdding(action, documentCatalog, role);
                break;
            case IViewpointCatalog viewpointCatalog:
                _source.ViewpointCatalogSecurityLogger.LogRightAdding(action, viewpointCatalog, role);
                break;
            default:
                // An unmatched object still gets the change applied exactly once, with no record
                // and no error handling around it.
                action();
                break;
        }
    }

    /// <summary>
    /// Mirrors LogBaseCatalogRightAdding with the removing methods: the same three kinds and the
    /// same default.
    /// </summary>
    public void LogBaseCatalogRightRemoving(Action action, IBaseCatalog catalog, IRole role)
    {
        switch (catalog)
        {
            case ICatalog elementCatalog:
                _source.CatalogSecurityLogger.LogRightRemoving(action, elementCatalog, role);
                break;
            case IDocumentCatalog documentCatalog:
                _source.DocumentCatalogSecurityLogger.LogRightRemoving(action, documentCatalog, role);
                break;
            case IViewpointCatalog viewpointCatalog:
                _source.ViewpointCatalogSecurityLogger.LogRightRemoving(action, viewpointCatalog, role);
                break;
            default:
                // A removal on an unmatched catalog is applied with no record, just as an
                // unmatched addition is.
                action();
                break;
        }
    }

    /// <summary>
    /// The level a role gets on a catalog or a group.
    /// </summary>
    public void LogStructureRightSetting(Action action, IStructureItemWithSecurity structureItem, IRole role, RightLevel rightLevel)
    {
        // All six secured kinds are matched. Each catalog case is listed before its group case, so
        // an object implementing both a catalog and a group interface is logged as the catalog.
        switch (structureItem)
        {
            case ICatalog catalog:
                // The level itself is passed on; CatalogSecurityLogger turns it into display text
                // through GetRightLevelDisplayName.
                _source.CatalogSecurityLogger.LogRightSetting(action, catalog, role, rightLevel);
                break;
            case IGroup group:
                _source.GroupSecurityLogger.LogRightSetting(action, group, role, rightLevel);
                break;
            case IDocumentCatalog documentCatalog:
                _source.DocumentCatalogSecurityLogger.LogRightSetting(action, documentCatalog, role, rightLevel);
                break;
            case IDocumentGroup documentGroup:
                _source.DocumentGroupSecurityLogger.LogRightSetting(action, documentGroup, role, rightLevel);
                break;
            case IViewpointCatalog viewpointCatalog:
                _source.ViewpointCatalogSecurityLogger.LogRightSetting(action, viewpointCatalog, role, rightLevel);
                break;
            case IViewpointGroup viewpointGroup:
                _source.ViewpointGroupSecurityLogger.LogRightSetting(action, viewpointGroup, role, rightLevel);
                break;
            default:
                // For example, a null item or a type outside the six has its level applied with no
                // record.
                action();
                break;
        }
    }

    /// <summary>
    /// Only groups inherit rights, so only a group's right can be overridden.
    /// </summary>
    public void LogGroupRightOverriding(Action action, IStructureItemWithSecurity structureItem, IRole role, bool newValue)
    {
        // No catalog kind is matched here, so an override on a catalog runs the action without a
        // record.
        switch (structureItem)
        {
            case IGroup group:
                _source.GroupSecurityLogger.LogRightOverriding(action, group, role, newValue);
                break;
            case IDocumentGroup documentGroup:
                _source.DocumentGroupSecurityLogger.LogRightOverriding(action, documentGroup, role, newValue);
                break;
            case IViewpointGroup viewpointGroup:
                _source.ViewpointGroupSecurityLogger.LogRightOverriding(action, viewpointGroup, role, newValue);
                break;
            default:
                // An exception from the action propagates straight out here, because no logger
                // wraps the call.
                action();
                break;
        }
    }

    /// <summary>
    /// Concept rights can be logged on all six kinds, catalogs and groups alike, unlike group-only
    /// overriding. The dispatch order matches LogStructureRightSetting.
    /// </summary>
    public void LogConceptRightAdded(Action action, IStructureItemWithSecurity structureItem, IConcept concept)
    {
        switch (structureItem)
        {
            case ICatalog catalog:
                _source.CatalogSecurityLogger.LogConceptRightAdded(action, catalog, concept);
                break;
            case IGroup group:
                _source.GroupSecurityLogger.LogConceptRightAdded(action, group, concept);
                break;
            case IDocumentCatalog documentCatalog:
                _source.DocumentCatalogSecurityLogger.LogConceptRightAdded(action, documentCatalog, concept);
                break;
            case IDocumentGroup documentGroup:
                _source.DocumentGroupSecurityLogger.LogConceptRightAdded(action, documentGroup, concept);
                break;
            case IViewpointCatalog viewpointCatalog:
                _source.ViewpointCatalogSecurityLogger.LogConceptRightAdded(action, viewpointCatalog, concept);
                break;
            case IViewpointGroup viewpointGroup:
                _source.ViewpointGroupSecurityLogger.LogConceptRightAdded(action, viewpointGroup, concept);
                break;
            default:
                action();
                break;
        }
    }

    /// <summary>
    /// Uses the same dispatch as LogConceptRightAdded, calling the removed-right methods.
    /// </summary>
    public void LogConceptRightRemoved(Action action, IStructureItemWithSecurity structureItem, IConcept concept)
    {
        switch (structureItem)
        {
            case ICatalog catalog:
                _source.CatalogSecurityLogger.LogConceptRightRemoved(action, catalog, concept);
                break;
            case IGroup group:
                _source.GroupSecurityLogger.LogConceptRightRemoved(action, group, concept);
                break;
            case IDocumentCatalog documentCatalog:
                _source.DocumentCatalogSecurityLogger.LogConceptRightRemoved(action, documentCatalog, concept);
                break;
            case IDocumentGroup documentGroup:
                _source.DocumentGroupSecurityLogger.LogConceptRightRemoved(action, documentGroup, concept);
                break;
            case IViewpointCatalog viewpointCatalog:
                _source.ViewpointCatalogSecurityLogger.LogConceptRightRemoved(action, viewpointCatalog, concept);
                break;
            case IViewpointGroup viewpointGroup:
                _source.ViewpointGroupSecurityLogger.LogConceptRightRemoved(action, viewpointGroup, concept);
                break;
            default:
                action();
                break;
        }
    }

    /// <summary>
    /// The role parameter is named subject here and is passed on as the role whose override on the
    /// concept changes; newValue passes through untouched.
    /// </summary>
    public void LogConceptRightOverriding(Action action, IStructureItemWithSecurity securityObject, IConcept concept, IRole subject, bool newValue)
    {
        switch (securityObject)
        {
            case ICatalog catalog:
                _source.CatalogSecurityLogger.LogConceptRightOverriding(action, catalog, concept, subject, newValue);
                break;
            case IGroup group:
                _source.GroupSecurityLogger.LogConceptRightOverriding(action, group, concept, subject, newValue);
                break;
            case IDocumentCatalog documentCatalog:
                _source.DocumentCatalogSecurityLogger.LogConceptRightOverriding(action, documentCatalog, concept, subject, newValue);
                break;
            case IDocumentGroup documentGroup:
                _source.DocumentGroupSecurityLogger.LogConceptRightOverriding(action, documentGroup, concept, subject, newValue);
                break;
            case IViewpointCatalog viewpointCatalog:
                _source.ViewpointCatalogSecurityLogger.LogConceptRightOverriding(action, viewpointCatalog, concept, subject, newValue);
                break;
            case IViewpointGroup viewpointGroup:
                _source.ViewpointGroupSecurityLogger.LogConceptRightOverriding(action, viewpointGroup, concept, subject, newValue);
                break;
            default:
                // An unmatched or null object gets the override change with no record.
                action();
                break;
        }
    }

    /// <summary>
    /// Uses the same six-way dispatch, forwarding the concept, the role and the new level; a null
    /// securityObject still has the change applied, unlogged.
    /// </summary>
    public void LogConceptRightSetting(Action action, IStructureItemWithSecurity securityObject, IConcept concept, IRole subject, RightLevel newRightLevel)
    {
        switch (securityObject)
        {
            case ICatalog catalog:
                _source.CatalogSecurityLogger.LogConceptRightSetting(action, catalog, concept, subject, newRightLevel);
                break;
            case IGroup group:
                _source.GroupSecurityLogger.LogConceptRightSetting(action, group, concept, subject, newRightLevel);
                break;
            case IDocumentCatalog documentCatalog:
                _source.DocumentCatalogSecurityLogger.LogConceptRightSetting(action, documentCatalog, concept, subject, newRightLevel);
                break;
            case IDocumentGroup documentGroup:
                _source.DocumentGroupSecurityLogger.LogConceptRightSetting(action, documentGroup, concept, subject, newRightLevel);
                break;
            case IViewpointCatalog viewpointCatalog:
                _source.ViewpointCatalogSecurityLogger.LogConceptRightSetting(action, viewpointCatalog, concept, subject, newRightLevel);
                break;
            case IViewpointGroup viewpointGroup:
                _source.ViewpointGroupSecurityLogger.LogConceptRightSetting(action, viewpointGroup, concept, subject, newRightLevel);
                break;
            default:
                action();
                break;
        }
    }
}
