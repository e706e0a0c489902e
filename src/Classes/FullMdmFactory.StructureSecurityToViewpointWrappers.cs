/*
 * Maps source objects from several wrapper model namespaces (properties, tickets, event log
 * records, the common virtual tree view and security) to FullMdm interface types, with one Create
 * method per source type. Every method follows the same pattern: it passes the source object and a
 * constructor delegate to Ensure. The delegate builds the matching FullMdm class from the source
 * object, this factory, _registry, _subscriptionsManager and _objectIdMapper. Because the factory
 * passes itself in, a wrapper can call back into these Create methods to wrap the objects it
 * reaches. None of these methods checks its argument or keeps state of its own.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    public partial class FullMdmFactory : IFullMdmFactory, IWrappingFactory
    {
        #region -- IFullMdmFactory --

        /// <summary>
        /// The constructor call sits inside a lambda, so a StructureSecurity is built only if
        /// Ensure invokes the delegate. Whether a wrapper made earlier for the same source object
        /// is returned instead is up to Ensure, not this method. The source interface is written
        /// with its full namespace because the FullMdm interface returned here has the same simple
        /// name.
        /// </summary>
        public IStructureSecurity CreateStructureSecurity(Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureSecurity wrapperStructureSecurity) => Ensure(wrapperStructureSecurity, () => new StructureSecurity(wrapperStructureSecurity, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// The owners-table wrappers on this line and the next few lines take their source types
        /// from the Ownership.OwnersTable namespace. Each one receives the same registry,
        /// subscriptions manager and id mapper as every other wrapper in this file.
        /// </summary>
        public ITable CreateTable(Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITable wrapperTable) => Ensure(wrapperTable, () => new Table(wrapperTable, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITableCell CreateTableCell(Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableCell wrapperTableCell) => Ensure(wrapperTableCell, () => new TableCell(wrapperTableCell, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITableCellValue CreateTableCellValue(Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableCellValue wrapperTableCellValue) => Ensure(wrapperTableCellValue, () => new TableCellValue(wrapperTableCellValue, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITableColumn CreateTableColumn(Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableColumn wrapperTableColumn) => Ensure(wrapperTableColumn, () => new TableColumn(wrapperTableColumn, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// Unlike the owners-table methods around it, this source type comes from Ownership.Table,
        /// which is the namespace CreateUserTableSettings also uses.
        /// </summary>
        public ITableColumnDefinition CreateTableColumnDefinition(Wrapper.Properties.Extensions.Model.Ownership.Table.ITableColumnDefinition wrapperTableColumnDefinition) => Ensure(wrapperTableColumnDefinition, () => new TableColumnDefinition(wrapperTableColumnDefinition, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// The TableProperties group of methods starts here and runs through
        /// CreateTablePropertyValueColumn. Each of them takes its source type from
        /// BaseProperties.TableProperties.
        /// </summary>
        public ITablePropertyDefinition CreateTablePropertyDefinition(Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyDefinition wrapperTablePropertyDefinition) => Ensure(wrapperTablePropertyDefinition, () => new TablePropertyDefinition(wrapperTablePropertyDefinition, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITablePropertyDefinitionColumn CreateTablePropertyDefinitionColumn(Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyDefinitionColumn wrapperTablePropertyDefinitionColumn) => Ensure(wrapperTablePropertyDefinitionColumn, () => new TablePropertyDefinitionColumn(wrapperTablePropertyDefinitionColumn, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITablePropertyRow CreateTablePropertyRow(Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyRow wrapperTablePropertyRow) => Ensure(wrapperTablePropertyRow, () => new TablePropertyRow(wrapperTablePropertyRow, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITablePropertyValue CreateTablePropertyValue(Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValue wrapperTablePropertyValue) => Ensure(wrapperTablePropertyValue, () => new TablePropertyValue(wrapperTablePropertyValue, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITablePropertyValueColumn CreateTablePropertyValueColumn(Wrapper.Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValueColumn wrapperTablePropertyValueColumn) => Ensure(wrapperTablePropertyValueColumn, () => new TablePropertyValueColumn(wrapperTablePropertyValueColumn, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITableRow CreateTableRow(Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableRow wrapperTableRow) => Ensure(wrapperTableRow, () => new TableRow(wrapperTableRow, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// The ticket-related methods take their source types from Wrapper.Tickets.Extensions.Model
        /// or its subnamespaces, not from the Properties model used above.
        /// </summary>
        public ITicket CreateTicket(Wrapper.Tickets.Extensions.Model.ITicket wrapperTicket) => Ensure(wrapperTicket, () => new Ticket(wrapperTicket, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITicketMessage CreateTicketMessage(Wrapper.Tickets.Extensions.Model.ITicketMessage wrapperTicketMessage) => Ensure(wrapperTicketMessage, () => new TicketMessage(wrapperTicketMessage, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITicketConceptAppointer CreateTicketConceptAppointer(Wrapper.Tickets.Extensions.Model.ITicketConceptAppointer wrapperTicketConceptAppointer) => Ensure(wrapperTicketConceptAppointer, () => new TicketConceptAppointer(wrapperTicketConceptAppointer, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// Logs and their records are wrapped by separate methods. A TicketsLog wrapper that
        /// exposes records can reach them by calling CreateTicketsLogRecord on the factory it was
        /// given.
        /// </summary>
        public ITicketsLog CreateTicketsLog(Wrapper.Tickets.Extensions.Model.TicketsLogs.ITicketsLog wrapperTicketsLog) => Ensure(wrapperTicketsLog, () => new TicketsLog(wrapperTicketsLog, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITicketsLogRecord CreateTicketsLogRecord(Wrapper.Tickets.Extensions.Model.TicketsLogs.ITicketsLogRecord wrapperTicketsLogRecord) => Ensure(wrapperTicketsLogRecord, () => new TicketsLogRecord(wrapperTicketsLogRecord, this, _registry, _subscriptionsManager, _objectIdMapper));

        public ITicketsManager CreateTicketsManager(Wrapper.Tickets.Extensions.Model.ITicketsManager wrapperTicketsManager) => Ensure(wrapperTicketsManager, () => new TicketsManager(wrapperTicketsManager, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// The source type is nested deeper, under
        /// TicketContexts.StructureItemBasedBusinessProcess. As everywhere else in this file, the
        /// method adds no logic beyond the Ensure call.
        /// </summary>
        public ITicketStructureItemContextStorage CreateTicketStructureItemContextStorage(Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.ITicketStructureItemContextStorage wrapperTicketStructureItemContextStorage) => Ensure(wrapperTicketStructureItemContextStorage, () => new TicketStructureItemContextStorage(wrapperTicketStructureItemContextStorage, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// This is the only parameter in the file that is typed as a concrete class
        /// (Transactions.Transaction) rather than an interface. Any caller must therefore supply
        /// that exact class or a subclass of it.
        /// </summary>
        public ITransaction CreateTransaction(Wrapper.Properties.Extensions.Model.Transactions.Transaction wrapperTransaction) => Ensure(wrapperTransaction, () => new Transaction(wrapperTransaction, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// The source type comes from the EventLogRecords wrapper model, not from the Properties
        /// model used by CreateTransaction.
        /// </summary>
        public ITransactionRecordsGroup CreateTransactionRecordsGroup(Wrapper.EventLogRecords.Extensions.Model.ITransactionRecordsGroup wrapperTransactionRecordsGroup) => Ensure(wrapperTransactionRecordsGroup, () => new TransactionRecordsGroup(wrapperTransactionRecordsGroup, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// The method name says tree node, but the source type is TreeElement from the common
        /// VirtualTreeView model, and the FullMdm class built from it is TreeNode.
        /// </summary>
        public ITreeNode CreateTreeNode(Wrapper.Common.Extensions.Model.VirtualTreeView.TreeElement wrapperTreeNode) => Ensure(wrapperTreeNode, () => new TreeNode(wrapperTreeNode, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// User and UserOptions come from the Security wrapper model. The restricted-list options
        /// two methods down come from Properties.Security instead.
        /// </summary>
        public IUser CreateUser(Wrapper.Security.Extensions.Model.IUser wrapperUser) => Ensure(wrapperUser, () => new User(wrapperUser, this, _registry, _subscriptionsManager, _objectIdMapper));

        public IUserOptions CreateUserOptions(Wrapper.Security.Extensions.Model.IUserOptions wrapperUserOptions) => Ensure(wrapperUserOptions, () => new UserOptions(wrapperUserOptions, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// This wrapper is created separately from CreateUserOptions because its source interface
        /// lives in a different namespace.
        /// </summary>
        public IUserOptionsForRestrictedList CreateUserOptionsForRestrictedList(Wrapper.Properties.Extensions.Model.Security.IUserOptionsForRestrictedList wrapperUserOptionsForRestrictedList) => Ensure(wrapperUserOptionsForRestrictedList, () => new UserOptionsForRestrictedList(wrapperUserOptionsForRestrictedList, this, _registry, _subscriptionsManager, _objectIdMapper));

        public IUserTableSettings CreateUserTableSettings(Wrapper.Properties.Extensions.Model.Ownership.Table.IUserTableSettings wrapperUserTableSettings) => Ensure(wrapperUserTableSettings, () => new UserTableSettings(wrapperUserTableSettings, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// The viewpoint, catalog and group methods share the Properties Viewpoints namespace. The
        /// factory-table methods interleaved with them use ElementFactories instead.
        /// </summary>
        public IViewpoint CreateViewpoint(Wrapper.Properties.Extensions.Model.Viewpoints.IViewpoint wrapperViewpoint) => Ensure(wrapperViewpoint, () => new Viewpoint(wrapperViewpoint, this, _registry, _subscriptionsManager, _objectIdMapper));

        public IViewpointCatalog CreateViewpointCatalog(Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointCatalog wrapperViewpointCatalog) => Ensure(wrapperViewpointCatalog, () => new ViewpointCatalog(wrapperViewpointCatalog, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// The table and its rows have separate Create methods, so a table wrapper can produce its
        /// row wrappers through the factory it was given.
        /// </summary>
        public IViewpointFactoryTable CreateViewpointFactoryTable(Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointFactoryTable wrapperViewpointFactoryTable) => Ensure(wrapperViewpointFactoryTable, () => new ViewpointFactoryTable(wrapperViewpointFactoryTable, this, _registry, _subscriptionsManager, _objectIdMapper));

        public IViewpointFactoryTableRow CreateViewpointFactoryTableRow(Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointFactoryTableRow wrapperViewpointFactoryTableRow) => Ensure(wrapperViewpointFactoryTableRow, () => new ViewpointFactoryTableRow(wrapperViewpointFactoryTableRow, this, _registry, _subscriptionsManager, _objectIdMapper));

        public IViewpointGroup CreateViewpointGroup(Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointGroup wrapperViewpointGroup) => Ensure(wrapperViewpointGroup, () => new ViewpointGroup(wrapperViewpointGroup, this, _registry, _subscriptionsManager, _objectIdMapper));

        /// <summary>
        /// This is the last method of the IFullMdmFactory region in this part of the class. It
        /// follows the same Ensure and constructor-delegate pattern with the same five constructor
        /// arguments.
        /// </summary>
        public IViewpointTableDefinition CreateViewpointTableDefinition(Wrapper.Properties.Extensions.Model.ElementFactories.IViewpointTableDefinition wrapperViewpointTableDefinition) => Ensure(wrapperViewpointTableDefinition, () => new ViewpointTableDefinition(wrapperViewpointTableDefinition, this, _registry, _subscriptionsManager, _objectIdMapper));

        #endregion
    }
}
