/*
 * Wraps a table cell value as a pair of property definition and property value, both mapped to API
 * objects by the factory on each read. The constructor stores the wrapped value and sets the
 * identifier without subscribing to changes. Values here get no double-specific measure unit
 * handling.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class TableCellValue : ApiObject, FullMdm.Interfaces.ITableCellValue
	{
	    
		public TableCellValue(Properties.Extensions.Model.Ownership.OwnersTable.ITableCellValue wrapperTableCellValue, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
            base(subscriptionsManager, objectIdMapper, registry)
		{
		    _factory = factory;
			WrapperTableCellValue = wrapperTableCellValue;
			
		   // Identifier is set only when ObjectType has a member named TableCellValue.
		   if (System.Enum.TryParse("TableCellValue", out FullMdm.Enums.ObjectType _))

          {
            Identifier = new ApiObjectIdentifier(FullMdm.Enums.ObjectType.TableCellValue, WrapperTableCellValue.ObjectId);

          }
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
		public IPropertyDefinition  PropertyDefinition
		{ 
			get 
			{ 
				// Each as cast yields null when the factory's object has another type.
				return  _factory.Create(WrapperTableCellValue.PropertyDefinition) as IPropertyDefinition;
			} 
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
		public IPropertyValue  PropertyValue
		{ 
			get 
			{ 
				return _factory.Create(WrapperTableCellValue.PropertyValue) as IPropertyValue;
			} 
		}	    
	    
	    public Properties.Extensions.Model.Ownership.OwnersTable.ITableCellValue WrapperTableCellValue { get; }

		public override bool WrapperWriteAccess
		{ 
			get 
			{ 
				// The wrapped value must implement IStoreable, or this throws
				// NullReferenceException.
				return (WrapperTableCellValue as IStoreable).WriteAccess;
			} 
		}
	
	    private readonly IFullMdmFactory _factory;
	}
}
