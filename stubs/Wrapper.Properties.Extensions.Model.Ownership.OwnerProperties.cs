// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties
{
    public interface IConceptualProperty { }
    public interface IProperty { }
    [Flags] public enum OwnerPropertiesOptions { ConceptProperties = 1, Default = 2, DefaultIfEmpty = 4, DisplayedForSelection = 8, DynamicProperties = 16, DynamicWithValue = 32, DynamicWithoutValue = 64, Hidden = 128, IgnoreEvents = 256, IgnorePropertyValues = 512, Indexable = 1024, LinkedProperties = 2048, Mandatory = 4096, NonLinkedProperties = 8192, None = 0, OnlyPropertySources = 16384, OwnProperties = 32768, SetBeforeApplying = 65536, Special = 131072, Unique = 262144, UseExpandingOfLinks = 524288, UseFlattening = 1048576, WithValue = 2097152, WithoutValue = 4194304 }
    public enum PropertyValueDifference { Definition, DisplayName, Owner, Value, WriteAccess }
}
