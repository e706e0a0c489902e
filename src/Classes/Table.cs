/*
 * Wraps an owners table: its rows, columns, default column property qualifiers, row count and
 * constraint scope, plus filtering, sorting and refreshing. Filtering and sorting are forwarded to
 * the wrapped table. ResetFilters clears each column's filter value, reapplies the filters and
 * then raises a change for RowsCount. UpdateAsync gets an update operation from the registry, and
 * UpdateRows only emits a RowsAdded event carrying the given rows.
 */
using System.Collections.Generic;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class Table : ApiObject, FullMdm.Interfaces.ITable
	{
	    
		public Table(Properties.Extensions.Model.Ownership.OwnersTable.ITable wrapperTable, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
            base(subscriptionsManager, objectIdMapper, registry)
		{
		    _factory = factory;
			WrapperTable = wrapperTable;
			
		   MainPropertySubscriber.SubscribeTo(WrapperTable, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.High) , Welletec.Polynom.Common.Subscriptions.SubscriptionMode.Default);
		   // Identifier is set only when ObjectType has a member named Table.
		   if (System.Enum.TryParse("Table", out FullMdm.Enums.ObjectType _))

          {
            Identifier = new ApiObjectIdentifier(FullMdm.Enums.ObjectType.Table, WrapperTable.ObjectId);

          }
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.Role)]
		public IPropertyOwnerScope  ConstraintScope
		{ 
			get 
			{ 
			    return _factory.Create(WrapperTable.ConstraintScope) as IPropertyOwnerScope;
			} 			
			set
			{
				// Assigning null clears the wrapped scope; otherwise the wrapped scope of the
				// given API object is stored.
				WrapperTable.ConstraintScope = value != null ? value.WrapperPropertyOwnerScope : null;
			}
		}

		public IModelCollection<FullMdm.Interfaces.ITableRow> Rows
		{ 
			get 
			{
				// Built over VisibleRows, not all rows, and a new wrapping member is created
				// through the registry on every read.
				return Registry.CreateCollectionWrappingMember<Properties.Extensions.Model.Ownership.OwnersTable.ITableRow, FullMdm.Interfaces.ITableRow>(WrapperTable.VisibleRows, this, "Rows").Collection;
			} 
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.Attribute)]
		public int  RowsCount
		{ 
			get 
			{ 
				return WrapperTable.RowsCount;
			} 
		}

		public IModelCollection<IPropertyQualifier> DefaultColumnsPropertyQualifiers
		{ 
			get 
			{ 
			    // Created on first read and cached, unlike Rows and Columns.
			    return (_defaultColumnsPropertyQualifiersMember ?? (_defaultColumnsPropertyQualifiersMember = _factory.CreateCollectionMember<Properties.Extensions.Model.Ownership.IPropertyQualifier, FullMdm.Interfaces.IPropertyQualifier>( WrapperTable.DefaultColumnsPropertyQualifiers, this, "DefaultColumnsPropertyQualifiers"))).Collection;

			}
		}
	    
	    
	    public Properties.Extensions.Model.Ownership.OwnersTable.ITable WrapperTable { get; }

		public override bool WrapperWriteAccess
		{ 
			get 
			{ 
				return (WrapperTable as IStoreable).WriteAccess;
			} 
		}
	    
	    
	    public void ApplyFilters()
	    {
	        WrapperTable.ApplyFilters();
	    }
	   
	    
	    public void ApplySorting()
	    {
	        WrapperTable.ApplySort();
	    }
	    
	    
	    public IModelCollection<FullMdm.Interfaces.ITableColumn> Columns
	    {
	        get
	        {
	            // A fresh wrapping member over the wrapped Columns is made on each read.
	            return Registry.CreateCollectionWrappingMember<Properties.Extensions.Model.Ownership.OwnersTable.ITableColumn, FullMdm.Interfaces.ITableColumn>(WrapperTable.Columns,
	                                            this, "Columns").Collection;
        
	        }
	    }

        /// <summary>
        /// Sets each FilterCellValue in TableColumns.Columns to null, then reapplies filters so the
        /// visible rows reflect no filter. The RowsCount notification lets listeners re-read the
        /// count.
        /// </summary>
        public void ResetFilters()
        {
            foreach(var column in WrapperTable.TableColumns.Columns)
                column.FilterCellValue = null;

            WrapperTable.ApplyFilters();
            OnPropertyChanged(nameof(RowsCount));
        }

        /// <summary>
        /// The registry creates the operation for this table, and nothing here waits for it.
        /// </summary>
        public IAsyncOperation UpdateAsync()
        { 
            return Registry.AsyncOperationRegistry.CreateUpdateTableAsyncOperation(this);
        }

        /// <summary>
        /// Does not change the table itself; subscribers receive the added rows through the event's
        /// AddedRows.
        /// </summary>
        public void UpdateRows(IList< Properties.Extensions.Model.Ownership.OwnersTable.ITableRow > addedRows )
        {
            EmitEvent(new TableEvent(TableEventReason.RowsAdded, this) { AddedRows = addedRows});
        }

        
	    private readonly IFullMdmFactory _factory;
	    private ICollectionWrappingMember<FullMdm.Interfaces.ITableColumn> _columnsMember;
	    private ICollectionWrappingMember<FullMdm.Interfaces.ITableRow> _rowsMember;
	    private ICollectionWrappingMember<IPropertyQualifier> _defaultColumnsPropertyQualifiersMember;
	}
}
