/*
 * Wraps an ownership-layer table row so that its owner and cells can be reached through FullMdm
 * interfaces. Unlike the table value and column wrappers, its constructor subscribes to nothing:
 * it only stores the wrapped row and factory and builds the identifier. Cells asks the registry
 * for a collection wrapping member on every read rather than keeping one in a field. The owner is
 * wrapped anew through the factory each time it is read.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// This base constructor receives no wrapped row, so all row data is read through
    /// WrapperTableRow.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class TableRow : ApiObject, ITableRow
    {
        #region Fields

        /// <summary>
        /// Factory
        /// </summary>
        private readonly Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory _factory;

        private ICollectionWrappingMember<ITableCell> _cellsMember;

        #endregion

        #region Ctors

        /// <summary>
        /// TableRow
        /// </summary>
        /// <param name="wrapperTableRow">wrapperTableProperty <see cref="ITableRow"/></param>
        /// <param name="factory">factory <see cref="IFullMdmFactory"/></param>
        /// <param name="registry">registry <see cref="IFullMdmRegistry"/></param>
        /// <param name="subscriptionsManager">subscriptionsManager</param>
        public TableRow(Properties.Extensions.Model.Ownership.OwnersTable.ITableRow wrapperTableRow, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            // Assigned first because the identifier below reads its ObjectId.
            WrapperTableRow = wrapperTableRow;
            // Used only by Owner to wrap the row's owner on each read.
            _factory = factory;
            // If "TableRow" does not parse as an ObjectType, Identifier is not set here.
            if (Enum.TryParse("TableRow", out Enums.ObjectType type))
            {
                // The identifier pairs the parsed type with the wrapped row's ObjectId.
                Identifier = new ApiObjectIdentifier(type, WrapperTableRow.ObjectId);
            }
        }
        #endregion

        /// <summary>
        /// Owner
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        public IPropertyOwner Owner => _factory.Create(WrapperTableRow.Owner) as IPropertyOwner;

        /// <summary>
        /// Cells
        /// </summary>
        public Common.Extensions.Model.IModelCollection<ITableCell> Cells => (Registry.CreateCollectionWrappingMember<Properties.Extensions.Model.Ownership.OwnersTable.ITableCell, ITableCell>(WrapperTableRow.Cells, this, nameof(Cells))).Collection;

        #region Wrappers

        /// <summary>
        /// WrapperTableRow
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableRow WrapperTableRow { get; }
        /// <summary>
        /// WrapperWriteAccess
        /// </summary>
        public override bool WrapperWriteAccess => WrapperTableRow.WriteAccess;
        #endregion

    }
}
