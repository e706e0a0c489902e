// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ColumnSource.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ColumnSource
{
    // Gives the qualifiers an owners table shows as columns.
    public interface IOwnersTableColumnSource
    {
        IEnumerable<IPropertyQualifier> PropertyQualifiers { get; }
    }

    // The columns of a group's (or catalog's) table: the column definitions of its table settings.
    public class OwnersTableBaseGroupColumnSource : IOwnersTableColumnSource
    {
        private readonly ISubscriptionsManager _subscriptionsManager;

        public OwnersTableBaseGroupColumnSource(ISubscriptionsManager subscriptionsManager, IConceptAppointer conceptAppointer, TableOptions options)
        {
            _subscriptionsManager = subscriptionsManager;
            ConceptAppointer = conceptAppointer;
            Options = options;
        }

        public IConceptAppointer ConceptAppointer { get; }
        public TableOptions Options { get; }

        public IEnumerable<IPropertyQualifier> PropertyQualifiers
        {
            get
            {
                if (ConceptAppointer is not IStructureItemWithTableSettings withTableSettings)
                {
                    return Enumerable.Empty<IPropertyQualifier>();
                }
                var settings = (ITableSettingsBase)withTableSettings.TableSettingsForCurrentUser ?? withTableSettings.TableSettings;
                if (settings?.TableColumnDefinitions == null)
                {
                    return Enumerable.Empty<IPropertyQualifier>();
                }
                return settings.TableColumnDefinitions
                    .Select(definition => definition.PropertyQualifier)
                    .Where(qualifier => qualifier != null)
                    .ToList();
            }
        }

        // The unit the column definition of the qualifier shows its numbers in.
        public Welletec.Polynom.Wrapper.Measurements.Extensions.Model.IMeasureUnit MeasureUnitOf(IPropertyQualifier qualifier) =>
            ConceptAppointer is IStructureItemWithTableSettings withTableSettings
            && ((ITableSettingsBase)withTableSettings.TableSettingsForCurrentUser ?? withTableSettings.TableSettings)?.TableColumnDefinitions is { } definitions
                ? definitions.FirstOrDefault(definition => definition.PropertyQualifier == qualifier)?.MeasureUnit
                : null;
    }
}
