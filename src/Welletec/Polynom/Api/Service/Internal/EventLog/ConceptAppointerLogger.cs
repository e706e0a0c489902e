using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Dispatches concept-appointing logging to the logger for the concrete kind of appointer, so
    /// each entry is written by the logger that knows that kind's identity and naming. An
    /// appointer of no listed kind (tables, ticket appointers, ...) still gets the operation run,
    /// but no entry is written for it.
    /// </summary>
    public class ConceptAppointerLogger
    {
        /// <summary>
        /// The source is still being built when this logger is created, so the other loggers are
        /// read from it on every call rather than in the constructor.
        /// </summary>
        private readonly EventLoggersSource _source;

        public ConceptAppointerLogger(EventLoggersSource source)
        {
            _source = source;
        }

        public void LogAddAppointedConcept(Action action, IConceptAppointer conceptAppointer, IConcept concept)
        {
            // Checks run in a fixed order and the first match wins, as in FormulaAppointerLogger.
            if (conceptAppointer is ICatalog catalog)
                _source.CatalogLogger.LogAddAppointedConcept(action, catalog, concept, catalog.Reference);
            else if (conceptAppointer is IGroup group)
                _source.GroupLogger.LogAddAppointedConcept(action, group, concept);
            else if (conceptAppointer is IDocumentCatalog documentCatalog)
                _source.DocumentCatalogLogger.LogAddAppointedConcept(action, documentCatalog, concept, documentCatalog.Reference);
            else if (conceptAppointer is IDocumentGroup documentGroup)
                _source.DocumentGroupLogger.LogAddAppointedConcept(action, documentGroup, concept);
            else if (conceptAppointer is IViewpointCatalog viewpointCatalog)
                _source.ViewpointCatalogLogger.LogAddAppointedConcept(action, viewpointCatalog, concept, viewpointCatalog.Reference);
            else if (conceptAppointer is IViewpointGroup viewpointGroup)
                _source.ViewpointGroupLogger.LogAddAppointedConcept(action, viewpointGroup, concept);
            else if (conceptAppointer is ILinkDefinition linkDefinition)
                _source.LinkDefinitionLogger.LogAddAppointedConcept(action, linkDefinition, concept);
            else
                action();
        }

        /// <summary>
        /// Keeps the order of the adding path, so that an appointment is added and removed through
        /// the same logger. The result of func is returned as is.
        /// </summary>
        public bool LogRemoveAppointedConcept(Func<bool> func, IConceptAppointer conceptAppointer, IConcept concept)
        {
            if (conceptAppointer is ICatalog catalog)
                return _source.CatalogLogger.LogRemoveAppointedConcept(func, catalog, concept, catalog.Reference);
            if (conceptAppointer is IGroup group)
                return _source.GroupLogger.LogRemoveAppointedConcept(func, group, concept);
            if (conceptAppointer is IDocumentCatalog documentCatalog)
                return _source.DocumentCatalogLogger.LogRemoveAppointedConcept(func, documentCatalog, concept, documentCatalog.Reference);
            if (conceptAppointer is IDocumentGroup documentGroup)
                return _source.DocumentGroupLogger.LogRemoveAppointedConcept(func, documentGroup, concept);
            if (conceptAppointer is IViewpointCatalog viewpointCatalog)
                return _source.ViewpointCatalogLogger.LogRemoveAppointedConcept(func, viewpointCatalog, concept, viewpointCatalog.Reference);
            if (conceptAppointer is IViewpointGroup viewpointGroup)
                return _source.ViewpointGroupLogger.LogRemoveAppointedConcept(func, viewpointGroup, concept);
            if (conceptAppointer is ILinkDefinition linkDefinition)
                return _source.LinkDefinitionLogger.LogRemoveAppointedConcept(func, linkDefinition, concept);
            return func();
        }

        /// <summary>
        /// Only the group loggers record changes of an appointment's properties; on any other
        /// appointer the change is run without a record.
        /// </summary>
        public void LogAppointedConceptPropertyChanging(Action action, IConceptAppointer conceptAppointer, IConcept concept,
            string propertyName, object oldValue, object newValue)
        {
            if (conceptAppointer is IGroup group)
                _source.GroupLogger.LogAppointedConceptPropertyChanging(action, group, concept, propertyName, oldValue, newValue);
            else if (conceptAppointer is IDocumentGroup documentGroup)
                _source.DocumentGroupLogger.LogAppointedConceptPropertyChanging(action, documentGroup, concept, propertyName, oldValue, newValue);
            else if (conceptAppointer is IViewpointGroup viewpointGroup)
                _source.ViewpointGroupLogger.LogAppointedConceptPropertyChanging(action, viewpointGroup, concept, propertyName, oldValue, newValue);
            else
                action();
        }
    }
}
