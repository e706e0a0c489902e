/*
 * Fills a table with one row per live owner from a row source, sorted by name and handled in
 * blocks. For each block, one registry call fetches the assigned values of the table's column
 * qualifiers for all its owners. A row is then added per owner, and the rows that turn out visible
 * are pushed to the table with UpdateRows at the end of that block. The value maps of all blocks
 * are kept. If the run completes, the table is marked initialized and subscribed with those maps;
 * if it is aborted, the table is reset instead.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welletec.Polynom.Wrapper.FullMdm.Classes;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Engine.Extensions;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
    using Welletec.Polynom.Wrapper.Properties;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.RowSource;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
    using Welletec.Polynom.Common.Subscriptions;
    using ITable = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITable;
    using ITableRow = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableRow;
    using IPropertyOwner = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner;
    using IAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
    using IPropertyQualifier = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier;

    public class CreateTableAsyncOperation : AsyncOperation<ITable>
    {
        private readonly IOwnersTableRowSource _rowSource;
        private readonly ITable _table;

        public CreateTableAsyncOperation(ITable table, IOwnersTableRowSource rowSource, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
            : base(ObjectType.CreateTableAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
            // Result is set to the same table at construction, so callers hold it before execution
            // fills it.
            this._table = table;
            this.Result = this._table;
            this._rowSource = rowSource;
        }

        public override void Execute()
        {
            // The cast requires the given table to be a Classes.Table; any other ITable
            // implementation throws InvalidCastException here.
            Classes.Table table = (Classes.Table)this._table;
            var rows = new List<ITableRow>();
            // Dead owners are skipped. Owners without a name sort under an empty key, which places
            // them before any named owner.
            List<IPropertyOwner> items = this._rowSource.Items.Where(t => t.IsAlive).OrderBy(t =>
            {
                var withName = t as IAbleToHaveName;
                return withName == null ? string.Empty : withName.Name;
            }).ToList();

            // The column qualifiers are read once, so every block is queried for the same columns
            // even if the table changes during the run.
            List<IPropertyQualifier> visibleQualifiers = this._table.WrapperTable.TableColumns.PropertyQualifiers.ToList();

            // Max counts only live owners, which matches the number of Current increments on a
            // full run.
            this.Max = items.Count;

            this.Current = 0;

            // Each block gets a single batched value lookup instead of one lookup per owner.
            IEnumerable<IList<IPropertyOwner>> blocks = items.SplitSequence(1000);
            // Each block's map, keyed by owner data, is kept until the end so the finished table
            // can subscribe to all of them at once.
            var subscriptions = new List<Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>>>();
            // One cache object is shared by every lookup and every AddTableRow call in this run.
            var temporaryCacheInformation = new ScopeTemporaryCacheInformation();
            foreach (IList<IPropertyOwner> items1 in blocks)
            {
                Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>> prVals =
                    this.Registry.PropertiesModelRegistry.OwnershipPackageRegistry.GetAssignedPropValues(
                    items1,
                    visibleQualifiers,
                    temporaryCacheInformation, 
                    this.Registry.Factory.CheckProtectionCallbackFunc());

                subscriptions.Add(prVals);

                foreach (IPropertyOwner owner in items1)
                {
                    // An abort leaves only the inner loop; the rows already gathered for this
                    // block are still flushed below.
                    if (this.Aborted)
                    {
                        break;
                    }

                    Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>> tuple;

                    // An owner missing from the lookup result still gets a row, built from an
                    // empty value dictionary.
                    if (!prVals.TryGetValue(owner.Data, out tuple))
                    {
                        tuple = new Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>(
                            owner,
                            new Dictionary<IPropertyQualifier, IAssignedPropValue>());
                    }

                    ITableRow tableRow = this._table.WrapperTable.AddTableRow(
                        owner,
                        tuple.Item2,
                        temporaryCacheInformation);

                    // Rows that are added but not visible are not sent to UpdateRows.
                    if (this._table.WrapperTable.TableRows.VisibleRows.Contains(tableRow))
                    {
                        rows.Add(this._table.WrapperTable.TableRows[owner]);
                    }

                    this.Current++;
                }

                // Flushing and clearing per block keeps each UpdateRows call to at most one
                // block's rows.
                if (rows.Count > 0)
                {
                    table.UpdateRows(rows);
                    rows.Clear();
                }

                if (this.Aborted)
                {
                    break;
                }
            }

            if (rows.Count > 0)
            {
                table.UpdateRows(rows);
                rows.Clear();
            }

            // An aborted table is reset instead of being left partly filled; Initialized and
            // Subscribe happen only after every block has run.
            if (this.Aborted)
            {
                this._table.WrapperTable.Reset();
            }
            else
            {
                this._table.WrapperTable.Initialized = true;
                this._table.WrapperTable.Subscribe(subscriptions);
            }
        }
    }
}
