using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of viewpoint catalogs (favorites catalogs use it too): property edits,
    /// appointed concepts and formulas.
    /// </summary>
    public class ViewpointCatalogLogger : BaseCatalogLogger<IViewpointCatalog>
    {
        public ViewpointCatalogLogger(EventLogger logger)
            : base(logger)
        {
        }

        protected override IReference GetReference(IViewpointCatalog catalog)
        {
            return catalog.Reference;
        }
    }
}
