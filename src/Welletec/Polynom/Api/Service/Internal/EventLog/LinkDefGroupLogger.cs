/*
 * Logs changes to link-definition groups through the IBaseGroupLogger methods, covering property
 * edits, deletion, moves, creation and copying. Each method runs the supplied delegate and then
 * writes a success event, or on an exception writes an error record with the message and rethrows.
 * Records use the node's ObjectId and TypeId, with Guid.Empty as the third identifier. The
 * creation and copy methods return the node the delegate produced.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

public class LinkDefGroupLogger : IBaseGroupLogger
{
	private readonly EventLogger _logger;

	public LinkDefGroupLogger(EventLogger logger)
	{
		_logger = logger;
	}

	/// <summary>
	/// The old and new values are rendered with the null-conditional ToString, so a null value
	/// becomes a null entry instead of throwing. For example, old 5 and new null give the entries
	/// "5" and null after the property and node names.
	/// </summary>
	public void LogPropertyEditing<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue) where TCatalogNode : IBaseGroup
	{
		string name = catalogNode.Name;
		try
		{
			propertyEditingAction(catalogNode, oldValue, newValue);
			_logger.AddEventRecord(EventKind.LinkDefGroupPropertyModified, new string[4]
			{
				displayPropertyName,
				name,
				oldValue?.ToString(),
				newValue?.ToString()
			}, catalogNode.ObjectId, catalogNode.TypeId, Guid.Empty);
		}
		catch (Exception ex)
		{
			_logger.AddErrorRecord(EventKind.LinkDefGroupPropertyModifying_Error, new string[5]
			{
				displayPropertyName,
				name,
				oldValue?.ToString(),
				newValue?.ToString(),
				ex.Message
			}, catalogNode.ObjectId, catalogNode.TypeId, Guid.Empty);
			throw;
		}
	}

	/// <summary>
	/// Same flow as LogPropertyEditing, but the records carry only the property display name and
	/// node name. The values are still passed to the delegate.
	/// </summary>
	public void LogPropertyEditingWithoutValues<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue) where TCatalogNode : IBaseGroup
	{
		string name = catalogNode.Name;
		try
		{
			propertyEditingAction(catalogNode, oldValue, newValue);
			_logger.AddEventRecord(EventKind.LinkDefGroupPropertyModifiedWithoutValues, new string[2]
			{
				displayPropertyName,
				name
			}, catalogNode.ObjectId, catalogNode.TypeId, Guid.Empty);
		}
		catch (Exception ex)
		{
			_logger.AddErrorRecord(EventKind.LinkDefGroupPropertyModifyingWithoutValues_Error, new string[3]
			{
				displayPropertyName,
				name,
				ex.Message
			}, catalogNode.ObjectId, catalogNode.TypeId, Guid.Empty);
			throw;
		}
	}

	/// <summary>
	/// The name is read before the delete runs, so both records use the name as it was beforehand.
	/// </summary>
	public void LogDeleting(Action deletingAction, IBaseGroup baseGroup)
	{
		string name = baseGroup.Name;
		try
		{
			deletingAction();
			_logger.AddEventRecord(EventKind.LinkDefGroupDeleted, new string[1] { name }, baseGroup.ObjectId, baseGroup.TypeId, Guid.Empty);
		}
		catch (Exception ex)
		{
			_logger.AddErrorRecord(EventKind.LinkDefGroupDeleting_Error, new string[2] { name, ex.Message }, baseGroup.ObjectId, baseGroup.TypeId, Guid.Empty);
			throw;
		}
	}

	/// <summary>
	/// The parent names come from the caller and are not read from the node. The records list node,
	/// old parent and new parent.
	/// </summary>
	public void LogMoving<TCatalogNode>(Action<TCatalogNode> action, TCatalogNode catalogNode, string oldParentName, string newParentName) where TCatalogNode : IBaseGroup
	{
		string name = catalogNode.Name;
		try
		{
			action(catalogNode);
			_logger.AddEventRecord(EventKind.LinkDefGroupClassificationMoved, new string[3] { name, oldParentName, newParentName }, catalogNode.ObjectId, catalogNode.TypeId, Guid.Empty);
		}
		catch (Exception ex)
		{
			_logger.AddErrorRecord(EventKind.LinkDefGroupClassificationMoving_Error, new string[4] { name, oldParentName, newParentName, ex.Message }, catalogNode.ObjectId, catalogNode.TypeId, Guid.Empty);
			throw;
		}
	}

	/// <summary>
	/// The record and its ids are taken from the node the function returns. If the function throws
	/// there is no node, so the error record uses 0 for both ids and holds only the message.
	/// </summary>
	public TCatalogNode LogCreating<TCatalogNode>(Func<TCatalogNode> creatingFunc, IReference reference) where TCatalogNode : IBaseGroup
	{
		try
		{
			TCatalogNode val = creatingFunc();
			_logger.AddEventRecord(EventKind.LinkDefGroupCreated, new string[1] { val.Name }, val.ObjectId, val.TypeId, Guid.Empty);
			return val;
		}
		catch (Exception ex)
		{
			_logger.AddErrorRecord(EventKind.LinkDefGroupCreating_Error, new string[1] { ex.Message }, 0, 0, Guid.Empty);
			throw;
		}
	}

	/// <summary>
	/// A successful copy is logged against the new copy's ids, with the source name and then the
	/// copy name. A failure is logged against the source group.
	/// </summary>
	public IBaseGroup LogCopying(Func<IBaseGroup, IBaseGroup> copyingFunc, IBaseGroup baseGroup)
	{
		try
		{
			IBaseGroup val = copyingFunc(baseGroup);
			_logger.AddEventRecord(EventKind.LinkDefGroupCopied, new string[2] { baseGroup.Name, val.Name }, val.ObjectId, val.TypeId, Guid.Empty);
			return val;
		}
		catch (Exception ex)
		{
			_logger.AddErrorRecord(EventKind.LinkDefGroupCopying_Error, new string[2] { baseGroup.Name, ex.Message }, baseGroup.ObjectId, baseGroup.TypeId, Guid.Empty);
			throw;
		}
	}

	public IMultiCatalogedItem LogMultiClassificationElementAdding(Func<IMultiCatalogedItem> func, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner)
	{
		return null;
	}

	public void LogMultiClassificationElementRemoving(Action action, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner)
	{
	}

	public void LogRecursivePropertiesEvaluating(Action action, IBaseGroup baseGroup)
	{
	}
}
