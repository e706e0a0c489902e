using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of element catalogs: creation, copying and deletion here, property edits,
    /// appointed concepts and formulas in the base.
    /// </summary>
    public class CatalogLogger : BaseCatalogLogger<ICatalog>
    {
        public CatalogLogger(EventLogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// A failed creation has no catalog yet, so its error record carries zero ids.
        /// </summary>
        public ICatalog LogCreating(Func<ICatalog> creatingFunc, IReference reference)
        {
            var referenceName = reference.Name;
            try
            {
                var catalog = creatingFunc();
                _logger.AddEventRecord(EventKind.CatalogCreated, [catalog.Name, referenceName], catalog.ObjectId, catalog.TypeId, reference.Id);
                return catalog;
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.CatalogCreationError, [referenceName, ex.Message], 0, 0, reference.Id);
                throw;
            }
        }

        /// <summary>
        /// On success the record is keyed to the copy; on failure, to the source catalog, since no
        /// copy exists.
        /// </summary>
        public ICatalog LogCopying(Func<ICatalog, ICatalog> copyingFunc, ICatalog catalog)
        {
            var catalogName = catalog.Name;
            try
            {
                var copy = copyingFunc(catalog);
                _logger.AddEventRecord(EventKind.Copying, [catalogName, copy.Name], copy.ObjectId, copy.TypeId, copy.Reference.Id);
                return copy;
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.CopyingWithException, [catalogName, ex.Message], catalog.ObjectId, catalog.TypeId, catalog.Reference.Id);
                throw;
            }
        }

        /// <summary>
        /// The name and reference are read before the deletion, since the catalog may no longer
        /// reach them afterwards.
        /// </summary>
        public void LogDeleting(Action deletingAction, ICatalog catalog)
        {
            var catalogName = catalog.Name;
            var referenceId = catalog.Reference.Id;
            try
            {
                deletingAction();
                _logger.AddEventRecord(EventKind.Deleting, [catalogName], catalog.ObjectId, catalog.TypeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.DeletingWithException, [catalogName, ex.Message], catalog.ObjectId, catalog.TypeId, referenceId);
                throw;
            }
        }

        protected override IReference GetReference(ICatalog catalog)
        {
            return catalog.Reference;
        }
    }
}
