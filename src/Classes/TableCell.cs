/*
 * Wraps one table cell, exposing its column and its property value. Unlike Table, the constructor
 * does not subscribe to the wrapped cell and only sets the identifier. The value getter treats
 * double values specially so they carry the cell's measure unit.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable;
using Double =
	Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class TableCell : ApiObject, FullMdm.Interfaces.ITableCell
	{
	    
		public TableCell(Properties.Extensions.Model.Ownership.OwnersTable.ITableCell wrapperTableCell, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
            base(subscriptionsManager, objectIdMapper, registry)
		{
		    _factory = factory;
			WrapperTableCell = wrapperTableCell;
			
		   // Identifier is set only when ObjectType has a member named TableCell.
		   if (System.Enum.TryParse("TableCell", out FullMdm.Enums.ObjectType _))

          {
            Identifier = new ApiObjectIdentifier(FullMdm.Enums.ObjectType.TableCell, WrapperTableCell.ObjectId);

          }
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
		public FullMdm.Interfaces.ITableColumn  Column
		{ 
			get 
			{ 
				return  _factory.Create(WrapperTableCell.Column) as FullMdm.Interfaces.ITableColumn;
			} 
		}	    
	    
	    public Properties.Extensions.Model.Ownership.OwnersTable.ITableCell WrapperTableCell { get; }

		public override bool WrapperWriteAccess
		{ 
			get 
			{ 
				// Throws NullReferenceException if the wrapped cell does not implement IStoreable.
				return (WrapperTableCell as IStoreable).WriteAccess;
			} 
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
		public IPropertyValue  PropertyValue
		{ 
			get 
			{
			    // A double value is wrapped by Registry.Factory together with
			    // WrapperTableCell.MeasureUnit. Any other value goes through the general factory,
			    // and the as cast yields null if the result is not an IPropertyValue.
			    if (WrapperTableCell.PropertyValue is Double.IDoublePropertyValue doublePropertyValue)
			        return Registry.Factory.CreateDoublePropertyValue(doublePropertyValue, WrapperTableCell.MeasureUnit);
				return _factory.Create(WrapperTableCell.PropertyValue) as IPropertyValue;
			} 
		}
	
	    private readonly IFullMdmFactory _factory;
	}
}
