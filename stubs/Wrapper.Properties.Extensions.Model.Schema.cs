// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Schema.

using System.Runtime.CompilerServices;
using Welletec.Polynom.Engine.Core.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Schema
{
    // The data the wrappers keep for one core object manager.
    public class WrappersData
    {
        public WrappersData(IPropertiesModelRegistry propertiesModelRegistry)
        {
            PropertiesModelRegistry = propertiesModelRegistry;
        }

        public IPropertiesModelRegistry PropertiesModelRegistry { get; }

        public FullTextManager FullTextManager { get; set; }
    }

    public static class WrappersDataEx
    {
        private static readonly ConditionalWeakTable<ICoreObjectManager, WrappersData> Data = new ConditionalWeakTable<ICoreObjectManager, WrappersData>();

        // The first call for a core object manager creates its data; later calls return the same data.
        public static WrappersData EnsureWrappersData(ICoreObjectManager coreObjectManager, IPropertiesModelRegistry propertiesModelRegistry)
        {
            if (coreObjectManager == null)
            {
                throw new ArgumentNullException(nameof(coreObjectManager));
            }
            return Data.GetValue(coreObjectManager, _ => new WrappersData(propertiesModelRegistry));
        }
    }
}
