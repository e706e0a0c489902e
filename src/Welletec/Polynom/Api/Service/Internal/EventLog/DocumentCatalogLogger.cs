using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of document catalogs: property edits, appointed concepts and formulas.
    /// </summary>
    public class DocumentCatalogLogger : BaseCatalogLogger<IDocumentCatalog>
    {
        public DocumentCatalogLogger(EventLogger logger)
            : base(logger)
        {
        }

        protected override IReference GetReference(IDocumentCatalog catalog)
        {
            return catalog.Reference;
        }
    }
}
