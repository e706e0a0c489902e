/*
 * Wraps changes to a group's security rights in event-log records. The rights can be role rights
 * on the group, rights on a concept, and include or exclude overrides for a role. Each method
 * reads the names it needs and the group's structure item id, then runs the supplied action. If
 * the action succeeds, it writes a success event. If the action throws, it writes an error record
 * with the exception message appended and rethrows. Every record carries the group's ObjectId,
 * TypeId and structure item id, and goes to the EventLogger given to the constructor.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Filters;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
	public class GroupSecurityLogger
	{
		/// <summary>
		/// Receives every success and error record this class writes; it is set once in the
		/// constructor.
		/// </summary>
		private readonly EventLogger _logger;

		public GroupSecurityLogger(EventLogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// The right level is turned into display text before the action runs. The success record
		/// lists role, right level and group, and the error record adds the exception message as a
		/// fourth entry.
		/// </summary>
		public void LogRightSetting(Action action, IGroup group, IRole role, RightLevel rightLevel)
		{
			// Names and the id are read before the action, so both records use the values as they
			// were read at that point.
			string name = group.Name;
			string name2 = role.Name;
			Guid id = group.StructureItemReference.Id;
			string rightLevelDisplayName = AccessControlLogger.GetRightLevelDisplayName(rightLevel);
			try
			{
				action();
				_logger.AddEventRecord(EventKind.GroupRoleRightAsigned, new string[3]
				{
					name2,
					rightLevelDisplayName,
					name
				}, group.ObjectId, group.TypeId, id);
			}
			catch (Exception ex)
			{
				_logger.AddErrorRecord(EventKind.GroupRoleRightAsigning_Error, new string[4]
				{
					name2,
					rightLevelDisplayName,
					name,
					ex.Message
				}, group.ObjectId, group.TypeId, id);
				// A bare rethrow keeps the original stack trace, so the caller still sees the
				// failure after it has been logged.
				throw;
			}
		}

		/// <summary>
		/// newValue chooses the event kind for both outcomes: true logs GroupRoleRightIncluded (or
		/// the Including error), false logs the Excluded pair. The entries are role name then group
		/// name.
		/// </summary>
		public void LogRightOverriding(Action action, IGroup group, IRole role, bool newValue)
		{
			string name = group.Name;
			string name2 = role.Name;
			Guid id = group.StructureItemReference.Id;
			try
			{
				action();
				_logger.AddEventRecord(newValue ? EventKind.GroupRoleRightIncluded : EventKind.GroupRoleRightExcluded, new string[2]
				{
					name2,
					name
				}, group.ObjectId, group.TypeId, id);
			}
			catch (Exception ex)
			{
				_logger.AddErrorRecord(newValue ? EventKind.GroupRoleRightIncluding_Error : EventKind.GroupRoleRightExcluding_Error, new string[3]
				{
					name2,
					name,
					ex.Message
				}, group.ObjectId, group.TypeId, id);
				throw;
			}
		}

		/// <summary>
		/// The success record lists group name then concept name, while the error record lists
		/// concept name, group name and then the message.
		/// </summary>
		public void LogConceptRightAdded(Action action, IGroup group, IConcept concept)
		{
			string name = group.Name;
			string name2 = concept.Name;
			Guid id = group.StructureItemReference.Id;
			try
			{
				action();
				_logger.AddEventRecord(EventKind.GroupConceptRightAdded, new string[2]
				{
					name,
					name2
				}, group.ObjectId, group.TypeId, id);
			}
			catch (Exception ex)
			{
				_logger.AddErrorRecord(EventKind.GroupConceptRightAdding_Error, new string[3]
				{
					name2,
					name,
					ex.Message
				}, group.ObjectId, group.TypeId, id);
				throw;
			}
		}

		/// <summary>
		/// Same flow as adding, with the same entry orders: group then concept on success, and
		/// concept, group, message on error.
		/// </summary>
		public void LogConceptRightRemoved(Action action, IGroup group, IConcept concept)
		{
			string name = group.Name;
			string name2 = concept.Name;
			Guid id = group.StructureItemReference.Id;
			try
			{
				action();
				_logger.AddEventRecord(EventKind.GroupConceptRightRemoved, new string[2]
				{
					name,
					name2
				}, group.ObjectId, group.TypeId, id);
			}
			catch (Exception ex)
			{
				_logger.AddErrorRecord(EventKind.GroupConceptRightRemoving_Error, new string[3]
				{
					name2,
					name,
					ex.Message
				}, group.ObjectId, group.TypeId, id);
				throw;
			}
		}

		/// <summary>
		/// Concept-level counterpart of LogRightOverriding: newValue picks the Included or Excluded
		/// kinds, and the entries are role, concept, group.
		/// </summary>
		public void LogConceptRightOverriding(Action action, IGroup group, IConcept concept, IRole role, bool newValue)
		{
			string name = group.Name;
			string name2 = concept.Name;
			string name3 = role.Name;
			Guid id = group.StructureItemReference.Id;
			try
			{
				action();
				_logger.AddEventRecord(newValue ? EventKind.GroupConceptRoleRightIncluded : EventKind.GroupConceptRoleRightExcluded, new string[3]
				{
					name3,
					name2,
					name
				}, group.ObjectId, group.TypeId, id);
			}
			catch (Exception ex)
			{
				_logger.AddErrorRecord(newValue ? EventKind.GroupConceptRoleRightIncluding_Error : EventKind.GroupConceptRoleRightExcluding_Error, new string[4]
				{
					name3,
					name2,
					name,
					ex.Message
				}, group.ObjectId, group.TypeId, id);
				throw;
			}
		}

		/// <summary>
		/// The success record has four entries (role, right level text, concept, group), and the
		/// error record appends the exception message as a fifth.
		/// </summary>
		public void LogConceptRightSetting(Action action, IGroup group, IConcept concept, IRole role, RightLevel rightLevel)
		{
			string name = group.Name;
			string name2 = concept.Name;
			string name3 = role.Name;
			string rightLevelDisplayName = AccessControlLogger.GetRightLevelDisplayName(rightLevel);
			Guid id = group.StructureItemReference.Id;
			try
			{
				action();
				_logger.AddEventRecord(EventKind.GroupConceptRoleRightAssigned, new string[4]
				{
					name3,
					rightLevelDisplayName,
					name2,
					name
				}, group.ObjectId, group.TypeId, id);
			}
			catch (Exception ex)
			{
				_logger.AddErrorRecord(EventKind.GroupConceptRoleRightAssigning_Error, new string[5]
				{
					name3,
					rightLevelDisplayName,
					name2,
					name,
					ex.Message
				}, group.ObjectId, group.TypeId, id);
				throw;
			}
		}
	}
}
