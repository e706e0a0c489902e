// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.

using System.Globalization;
using System.Text.RegularExpressions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider
{
    public interface ILocateableApiObject : IModelObject
    {
        LocationableObjectInfo LocationableObjectInfo { get; }
        string GetDefaultLocation();
    }

    [Flags]
    public enum LocateWrapperOptions { BaseObject = 1, Group = 2, NoCheckCompLib = 4, NoException = 8 }

    public class LocationableObjectInfo
    {
        public LocationableObjectInfo(Location defaultLocation)
        {
            DefaultLocation = defaultLocation;
        }

        public Location DefaultLocation { get; }
    }

    // A location names the item that holds an object and the object itself, as
    // <location item="typeId:objectId" target="typeId:objectId"/>.
    public class Location
    {
        private static readonly Regex AttributePattern = new Regex("(item|target)\\s*=\\s*\"(-?\\d+):(-?\\d+)\"", RegexOptions.CultureInvariant);

        public Location(ILocateableApiObject itemObject, IModelObject targetObject)
        {
            ItemObject = itemObject;
            TargetObject = targetObject ?? itemObject;
            ItemIdentifier = itemObject == null ? CoreObjectIdentifier.Empty : CoreObjectIdentifier.Create(itemObject);
            TargetIdentifier = TargetObject == null ? CoreObjectIdentifier.Empty : CoreObjectIdentifier.Create(TargetObject);
        }

        public Location(string location, IModelRegistry registry)
        {
            if (location == null || !location.StartsWith("<location", StringComparison.Ordinal))
            {
                throw new FormatException($"Not a location: {location}");
            }
            ItemIdentifier = CoreObjectIdentifier.Empty;
            TargetIdentifier = CoreObjectIdentifier.Empty;
            foreach (Match match in AttributePattern.Matches(location))
            {
                var identifier = CoreObjectIdentifier.Create(short.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture),
                    int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture));
                if (match.Groups[1].Value == "item")
                {
                    ItemIdentifier = identifier;
                }
                else
                {
                    TargetIdentifier = identifier;
                }
            }
            if (TargetIdentifier.IsEmpty)
            {
                TargetIdentifier = ItemIdentifier;
            }
            ItemObject = ItemIdentifier.IsEmpty ? null : registry?.GetObject(ItemIdentifier) as ILocateableApiObject;
            TargetObject = TargetIdentifier.IsEmpty ? null : registry?.GetObject(TargetIdentifier);
        }

        private CoreObjectIdentifier ItemIdentifier { get; }

        private CoreObjectIdentifier TargetIdentifier { get; }

        public ILocateableApiObject ItemObject { get; }

        public IModelObject TargetObject { get; }

        public string ToString(CoreObjectInfoResolver resolver) => ToString();

        public override string ToString() => $"<location item=\"{ItemIdentifier}\" target=\"{TargetIdentifier}\"/>";
    }
}
