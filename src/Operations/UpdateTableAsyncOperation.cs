/*
 * Background operation that refreshes a table's underlying wrapper table. The table is the
 * operation's Result from construction on, and Execute skips the refresh when the wrapper table is
 * not yet initialized.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Operations;

public class UpdateTableAsyncOperation : AsyncOperation<ITable>
{
    private readonly ITable _table;

    public UpdateTableAsyncOperation(ITable table, ISubscriptionsManager subscriptionsManager,
        IObjectIdMapper objectIdMapper, IFullMdmRegistry registry) : base(
        ObjectType.UpdateTableAsyncOperation, subscriptionsManager, objectIdMapper, registry)
    {
        _table = table;
        // ResultChanged fires here, during construction, when no handler can be attached yet.
        Result = _table;
    }

    public override void Execute()
    {
        if (!_table.WrapperTable.Initialized)
        {
            return;
        }

        _table.WrapperTable.Refresh();
    }
}
