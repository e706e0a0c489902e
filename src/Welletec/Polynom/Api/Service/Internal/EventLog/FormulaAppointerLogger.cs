/*
 * Routes the add, remove and change operations on an appointed formula to the event logger that
 * matches the kind of formula appointer, so each operation is logged by the logger for that
 * appointer's kind. Every method tests the appointer against six interfaces in a fixed order. The
 * caller's operation delegate is handed unchanged to the first matching logger from the shared
 * EventLoggersSource, and that logger is responsible for running it. When no interface matches,
 * the delegate runs directly with no logging. Adding returns whatever the chosen path returns;
 * removing and changing return nothing.
 */
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    public class FormulaAppointerLogger
    {
        /// <summary>
        /// The constructor stores this as given; a null source fails only once an appointer matches
        /// one of the six interfaces, because the unmatched path never reads it.
        /// </summary>
        readonly EventLoggersSource _source;


        public FormulaAppointerLogger(EventLoggersSource source)
        {
            _source = source;
        }


        /// <summary>
        /// Checks run top to bottom and the first match wins, so an appointer implementing both
        /// ICatalog and IDocumentCatalog goes to CatalogLogger. Reordering these tests changes
        /// which logger records the event. The result of addingFunc, as passed back by the chosen
        /// logger, is what the caller receives.
        /// </summary>
        public IAppointedFormula LogAddingAppointedFormula(Func<IFormulaTargetQualifier, IFormulaAppointer, IFormula, IAppointedFormula> addingFunc, IFormulaTargetQualifier formulaTargetQualifier, IFormulaAppointer formulaAppointer, IFormula formula)
        {
            if (formulaAppointer is ICatalog catalogFormulaAppointer)
                return _source.CatalogLogger.LogAddingAppointedFormula(addingFunc, formulaTargetQualifier, catalogFormulaAppointer, formula);
            if (formulaAppointer is IGroup groupFormulaAppointer)
                return _source.GroupLogger.LogAddingAppointedFormula(addingFunc, formulaTargetQualifier, groupFormulaAppointer, formula);
            if (formulaAppointer is IDocumentCatalog documentCatalogFormulaAppointer)
                return _source.DocumentCatalogLogger.LogAddingAppointedFormula(addingFunc, formulaTargetQualifier, documentCatalogFormulaAppointer, formula);
            if (formulaAppointer is IDocumentGroup documentGroupFormulaAppointer)
                return _source.DocumentGroupLogger.LogAddingAppointedFormula(addingFunc, formulaTargetQualifier, documentGroupFormulaAppointer, formula);
            if (formulaAppointer is IViewpointCatalog viewpointCatalogFormulaAppointer)
                return _source.ViewpointCatalogLogger.LogAddingAppointedFormula(addingFunc, formulaTargetQualifier, viewpointCatalogFormulaAppointer, formula);
            if (formulaAppointer is IViewpointGroup viewpointGroupFormulaAppointer)
                return _source.ViewpointGroupLogger.LogAddingAppointedFormula(addingFunc, formulaTargetQualifier, viewpointGroupFormulaAppointer, formula);
            // Appointers of any other kind still get the formula added, just without an event
            // record.
            return addingFunc(formulaTargetQualifier, formulaAppointer, formula);
        }


        /// <summary>
        /// Uses the same interface order as the adding path, so a given appointer reaches the same
        /// logger for adding and for removing.
        /// </summary>
        public void LogRemovingAppointedFormula(Action<IFormulaTargetQualifier, IFormulaAppointer, IFormula> removingAction, IFormulaTargetQualifier formulaTargetQualifier, IFormulaAppointer formulaAppointer, IFormula formula)
        {
            if (formulaAppointer is ICatalog catalogFormulaAppointer)
                _source.CatalogLogger.LogRemovingAppointedFormula(removingAction, formulaTargetQualifier, catalogFormulaAppointer, formula);
            else if (formulaAppointer is IGroup groupFormulaAppointer)
                _source.GroupLogger.LogRemovingAppointedFormula(removingAction, formulaTargetQualifier, groupFormulaAppointer, formula);
            else if (formulaAppointer is IDocumentCatalog documentCatalogFormulaAppointer)
                _source.DocumentCatalogLogger.LogRemovingAppointedFormula(removingAction, formulaTargetQualifier, documentCatalogFormulaAppointer, formula);
            else if (formulaAppointer is IDocumentGroup documentGroupFormulaAppointer)
                _source.DocumentGroupLogger.LogRemovingAppointedFormula(removingAction, formulaTargetQualifier, documentGroupFormulaAppointer, formula);
            else if (formulaAppointer is IViewpointCatalog viewpointCatalogFormulaAppointer)
                _source.ViewpointCatalogLogger.LogRemovingAppointedFormula(removingAction, formulaTargetQualifier, viewpointCatalogFormulaAppointer, formula);
            else if (formulaAppointer is IViewpointGroup viewpointGroupFormulaAppointer)
                _source.ViewpointGroupLogger.LogRemovingAppointedFormula(removingAction, formulaTargetQualifier, viewpointGroupFormulaAppointer, formula);
            else
                removingAction(formulaTargetQualifier, formulaAppointer, formula);
        }


        public void LogChangingAppointedFormula(Action<IAppointedFormula, IFormula> changingAction, IAppointedFormula appointedFormula, IFormula oldFormula, IFormula newFormula)
        {
            // The appointer is read from the appointed formula rather than passed in, so a null
            // appointedFormula throws here before changingAction can run.
            var formulaAppointer = appointedFormula.FormulaAppointer;
            // The matched loggers receive both oldFormula and newFormula, while the unlogged
            // fallback at the end passes only newFormula, since changingAction takes no old value.
            if (formulaAppointer is ICatalog catalogFormulaAppointer)
                _source.CatalogLogger.LogChangingAppointedFormula(changingAction, appointedFormula, catalogFormulaAppointer, oldFormula, newFormula);
            else if (formulaAppointer is IGroup groupFormulaAppointer)
                _source.GroupLogger.LogChangingAppointedFormula(changingAction, appointedFormula, groupFormulaAppointer, oldFormula, newFormula);
            else if (formulaAppointer is IDocumentCatalog documentCatalogFormulaAppointer)
                _source.DocumentCatalogLogger.LogChangingAppointedFormula(changingAction, appointedFormula, documentCatalogFormulaAppointer, oldFormula, newFormula);
            else if (formulaAppointer is IDocumentGroup documentGroupFormulaAppointer)
                _source.DocumentGroupLogger.LogChangingAppointedFormula(changingAction, appointedFormula, documentGroupFormulaAppointer, oldFormula, newFormula);
            else if (formulaAppointer is IViewpointCatalog viewpointCatalogFormulaAppointer)
                _source.ViewpointCatalogLogger.LogChangingAppointedFormula(changingAction, appointedFormula, viewpointCatalogFormulaAppointer, oldFormula, newFormula);
            else if (formulaAppointer is IViewpointGroup viewpointGroupFormulaAppointer)
                _source.ViewpointGroupLogger.LogChangingAppointedFormula(changingAction, appointedFormula, viewpointGroupFormulaAppointer, oldFormula, newFormula);
            else 
                changingAction(appointedFormula, newFormula);
        }
    }
}
