/*
 * Logs the adding or removing of an administrator role on a reference through the shared
 * EventLogger. Each method writes a first record before running the caller's action. It then
 * writes a second record on success, or an error record with the exception message on failure,
 * after which the exception is rethrown. A failed attempt therefore leaves two records: the
 * starting one and the error.
 */
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
	/// <summary>
	/// Логгер для взаимодействия справочников и ролей.
	/// </summary>
	public class ReferenceSecurityLogger
	{
		private readonly EventLogger _logger;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="ReferenceSecurityLogger" />.
		/// </summary>
		public ReferenceSecurityLogger(EventLogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// Both names are captured up front because all three records use them, including the one
		/// written before the action runs.
		/// </summary>
		public void LogReferenceAdminAdding(Action action, IReference reference, IRole role)
		{
			var referenceName = reference.Name;
			var roleName = role.Name;

			_logger.AddEventRecord(EventKind.ReferenceAssignedRoleAdminAdding, [roleName, referenceName],
				reference.ObjectId, reference.TypeId, reference.Id);

			try
			{
				action.Invoke();

				_logger.AddEventRecord(EventKind.ReferenceAssignedRoleAdminAdded, [roleName, referenceName],
					reference.ObjectId, reference.TypeId, reference.Id);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.ReferenceAssignedRoleAdminAddingError, [roleName, referenceName, exception.Message],
					reference.ObjectId, reference.TypeId, reference.Id);
				throw;
			}
		}

		public void LogReferenceAdminRemoving(Action action, IReference reference, IRole role)
		{
			var referenceName = reference.Name;
			var roleName = role.Name;

			_logger.AddEventRecord(EventKind.ReferenceAssignedRoleAdminRemoving, [roleName, referenceName],
				reference.ObjectId, reference.TypeId, reference.Id);

			try
			{
				action.Invoke();

				_logger.AddEventRecord(EventKind.ReferenceAssignedRoleAdminRemoved, [roleName, referenceName],
					reference.ObjectId, reference.TypeId, reference.Id);
			}
			catch (Exception exception)
			{
				_logger.AddErrorRecord(EventKind.ReferenceAssignedRoleAdminRemovingError, [roleName, referenceName, exception.Message],
					reference.ObjectId, reference.TypeId, reference.Id);
				throw;
			}
		}
	}
}
