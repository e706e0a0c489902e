/*
 * Resolves location strings to model objects in the properties model. PreprocessLocation removes a
 * leading bracketed prefix. For part-library locations, given directly or inside a three-piece
 * BoSimple location, it appends repaired and original variants joined by the additional-locations
 * delimiter. GetLocationableObject later splits that string, tries every piece but the last
 * against each known format in turn, and uses the last piece only for its not-found error. The
 * Is... methods only parse strings, while the GetBy... methods also look objects up through the
 * registry, and repaired part-library locations are memoised in a cache shared by all calls on one
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Common.Cache;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;
using Welletec.Polynom.Tools;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using WDocument = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocument;
using WElement = Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IElement;
using WFile = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IFile;
using WViewpoint = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpoint;

namespace Welletec.Polynom.Wrapper.FullMdm
{
    internal partial class LocationHelper
    {
        /// <summary>
        /// Source of the properties model registry used for every object lookup.
        /// </summary>
        private readonly IFullMdmRegistry _registry;

        /// <summary>
        /// Maps an input part-library location to the pair (repaired location, input location),
        /// created with a five-minute lifetime, so a repeated location can be served from the cache
        /// instead of calling RepairLoc again.
        /// </summary>
        private readonly ObjectCache<string, Tuple<string, string>> _locationsCache =
            new ObjectCache<string, Tuple<string, string>>(TimeSpan.FromMinutes(5));

        public LocationHelper(IFullMdmRegistry registry)
        {
            _registry = registry;
        }

        /// <summary>
        /// Returns the input unchanged, the input with its leading prefix removed, or a
        /// delimiter-joined candidate list for part-library locations.
        /// </summary>
        public string PreprocessLocation(string location, Enums.LocateOptions options)
        {
            // Empty input or the NoCheckCompLib flag skips all rewriting and returns the location
            // exactly as passed.
            if (string.IsNullOrEmpty(location) || options.HasFlag(Enums.LocateOptions.NoCheckCompLib))
            {
                return location;
            }

            // Strips a prefix opened by the first of these strings and closed by one of the
            // others; when none matches, firstLocation stays equal to the input and the parsed
            // prefix is discarded.
            TryParseLocation(location, new[] { "\u0003", "\u00030;", "\u0003" }, out var firstLocation,
                out _);

            // Can only be empty here when nothing follows the closing prefix.
            if (string.IsNullOrEmpty(firstLocation))
            {
                return firstLocation;
            }

            // Candidates are collected in lookup order; the last entry added is the part-library
            // location that was handed to the repair, which GetLocationableObject treats as a
            // name, not a candidate.
            var ret = new List<string> { firstLocation };

            if (IsOldPartLibLocation(firstLocation))
            {
                // Example: for PART:x that repairs to PART:y, ret becomes [PART:x, PART:y,
                // PART:x]; if the repair yields nothing new, ret is [PART:x, PART:x].
                var firstName = GetNewOldPartLibLocation(firstLocation, out var originalLocation);

                if (!string.IsNullOrEmpty(firstName))
                {
                    ret.Add(firstName);
                }

                ret.Add(originalLocation);
            }
            else if (IsBoSimpleOldPartLibLocation(firstLocation, out var plLocation))
            {
                // For a three-piece BoSimple location the whole string stays first, so it is still
                // tried as a BoSimple unique-id lookup before its embedded part-library location
                // and that location's repaired form.
                ret.Add(plLocation);

                var name = GetNewOldPartLibLocation(plLocation, out var originalLocation);

                if (!string.IsNullOrEmpty(name))
                {
                    ret.Add(name);
                }

                ret.Add(originalLocation);
            }

            // With no extra candidates the single location is returned without a delimiter, and
            // GetLocationableObject then returns null for it instead of throwing.
            return ret.Count > 1
                ? string.Join(GlobalConsts.AdditionLocationsDelimiter, ret) // с приписками мы разберёмся при locate
                : firstLocation;
        }

        /// <summary>
        /// Resolves a location or a PreprocessLocation candidate list to an object, optionally
        /// lifting it to its owning group.
        /// </summary>
        public ILocateableApiObject GetLocationableObject(string aLocation, Enums.LocateOptions options)
        {
            if (string.IsNullOrEmpty(aLocation))
            {
                return null;
            }

            // StringSplitOptions.None keeps empty pieces, so positions match the order
            // PreprocessLocation joined them in.
            var locations = aLocation.Split(new[] { GlobalConsts.AdditionLocationsDelimiter }, StringSplitOptions.None);
            // With more than one piece the last is skipped, since it is the trailing name appended
            // by PreprocessLocation; a single piece is tried itself.
            var realLocations = locations.Length > 1 ? locations.Take(locations.Length - 1) : locations;
            var locateWrapperOptions = Wrapper.FullMdm.Extensions.Manual.EnumConverter.FromLocateOptions(options);

            // Formats are tried in a fixed order for each piece, and the first recognised one
            // returns. A parsed Polynom, old unirefer or old material location ends the search
            // even when no object was found. The part-library, BoSimple and extra checks fall
            // through to the next format when nothing is found.
            foreach (var loc in realLocations)
            {
                if (IsPolynomLocation(loc))
                {
                    var parsedLocation = new Location(loc, _registry.PropertiesModelRegistry);
                    // With the Group flag the parsed location's item object is returned, otherwise
                    // its target object.
                    return locateWrapperOptions.HasFlag(LocateWrapperOptions.Group) ?
                        parsedLocation.ItemObject : parsedLocation.TargetObject as ILocateableApiObject;
                }

                if (GetByOldUnireferLocation(loc, out var modelObject))
                {
                    return (ILocateableApiObject)GetLocatedObject(modelObject, locateWrapperOptions);
                }

                if (GetByOldMaterialLocation(loc, out modelObject))
                {
                    return (ILocateableApiObject)GetLocatedObject(modelObject, locateWrapperOptions);
                }

                if (GetByOldPartLibLocation(loc, out modelObject))
                {
                    return (ILocateableApiObject)GetLocatedObject(modelObject, locateWrapperOptions);
                }

                if (GetByBoSimpleLocation(loc, out modelObject))
                {
                    return (ILocateableApiObject)GetLocatedObject(modelObject, locateWrapperOptions);
                }

                if (GetByExtraLocation(loc, out modelObject))
                {
                    return (ILocateableApiObject)GetLocatedObject(modelObject, locateWrapperOptions);
                }
            }

            // No piece resolved: a lone location never throws, and NoException suppresses the
            // error for joined ones.
            if (locateWrapperOptions.HasFlag(LocateWrapperOptions.NoException) || locations.Length == 1)
            {
                return null;
            }

            var last = locations.Last();
            // The last piece, the name appended by PreprocessLocation, is passed as both the first
            // and third format argument.
            throw new Exception(string.Format(ErrorResources.StandardItemNotFound, last, string.Empty, last));
        }

        /// <summary>
        /// The model object itself, located without options; null when the single location
        /// resolves to nothing.
        /// </summary>
        public IModelObject GetLocationableObject(string aLocation)
        {
            return GetLocationableObject(aLocation, Enums.LocateOptions.None) as IModelObject;
        }

        public bool IsPolynomLocation(string location)
        {
            // Uses the case-sensitive, culture-sensitive StartsWith overload, so only this exact
            // lower-case opening is recognised.
            return location != null && location.StartsWith("<location"); // от регистра возможны траблы
        }

        public bool IsOldUnireferLocation(string oldLocation, out Guid objGuid)
        {
            // objGuid stays Guid.Empty on every false return, so callers must rely on the boolean,
            // not the out value.
            objGuid = Guid.Empty;

            if (string.IsNullOrEmpty(oldLocation))
            {
                return false;
            }

            // Expects exactly one '='; the text before it is not checked, and the text after it
            // must be exactly 22 characters before conversion.
            var split = oldLocation.Split('=');

            if (split.Length != 2)
            {
                return false;
            }

            var unireferGuidStr = split[1];

            if (string.IsNullOrEmpty(unireferGuidStr) || unireferGuidStr.Length != 22)
            {
                return false;
            }

            objGuid = GuidParse.ConvertUnireferenceGuid(split[1]);
            return true;
        }

        public bool IsOldMaterialLocation(string oldLocation, out Guid objGuid)
        {
            objGuid = Guid.Empty;

            if (string.IsNullOrEmpty(oldLocation))
            {
                return false;
            }

            // Only the text after the first '^' is examined; it must split on ':' into exactly two
            // parts, the second 33 characters long and starting with 'V', e.g. a^b:V followed by
            // 32 more characters.
            var indStr = oldLocation.IndexOf("^", StringComparison.Ordinal);

            if (indStr < 0)
            {
                return false;
            }

            var onlyEndLocation = oldLocation.Substring(indStr + 1, oldLocation.Length - indStr - 1);

            if (string.IsNullOrEmpty(onlyEndLocation))
            {
                return false;
            }

            var oldLocationSplit = onlyEndLocation.Split(':');

            if (oldLocationSplit.Length != 2)
            {
                return false;
            }

            var materialPart = oldLocationSplit[1];

            if (materialPart.Length != 33 || materialPart[0] != 'V')
            {
                return false;
            }

            objGuid = GuidParse.ConvertMaterialsGuid(materialPart);
            return true;
        }

        public bool IsBoSimpleLocation(string location, out string uniqueId)
        {
            uniqueId = null;

            if (string.IsNullOrEmpty(location))
            {
                return false;
            }

            if (!location.StartsWith(GlobalConsts.BoSimple))
            {
                return false;
            }

            // Empty entries are dropped, so repeated delimiters add no pieces; two or three pieces
            // are accepted and the second is the unique id, as in [prefix, id] or [prefix, id,
            // PART:x].
            var split = location.Split(new[] { GlobalConsts.BoSimpleLocationDelimiter },
                StringSplitOptions.RemoveEmptyEntries);

            if (split.Length < 2 || split.Length > 3)
            {
                return false;
            }

            uniqueId = split[1];
            return true;
        }

        public bool IsOldPartLibLocation(string oldLocation, out Guid objGuid)
        {
            objGuid = Guid.Empty;
            if (string.IsNullOrEmpty(oldLocation))
            {
                return false;
            }

            // Both prefixes are accepted, and the whole string, prefix included, goes to the GUID
            // conversion.
            var isOldLocation = oldLocation.StartsWith(@"PART:") || oldLocation.StartsWith(@"SHORTLOC:");

            if (!isOldLocation)
            {
                return false;
            }

            objGuid = GuidParse.ConvertPartLibGuid(oldLocation);
            return true;
        }

        public bool GetByOldUnireferLocation(string oldLocation, out IModelObject coreObject)
        {
            coreObject = null;

            if (!IsOldUnireferLocation(oldLocation, out Guid oldLocationUnireferId))
            {
                return false;
            }

            // Searches only element and group classes, and returns true once the format matches,
            // leaving coreObject null when no object has that id.
            coreObject = _registry.PropertiesModelRegistry.GetAbleToHaveIdObject(oldLocationUnireferId,
                new IRunTimeClass[] { Properties.ElementData.RunTimeClass(), Properties.GroupData.RunTimeClass() });
            return true;
        }

        public bool GetByOldMaterialLocation(string oldLocation, out IModelObject coreObject)
        {
            coreObject = null;

            if (!IsOldMaterialLocation(oldLocation, out Guid oldMatId))
            {
                return false;
            }

            coreObject =
                _registry.PropertiesModelRegistry.GetAbleToHaveIdObject(oldMatId,
                    new IRunTimeClass[] { Properties.ElementData.RunTimeClass(), Properties.GroupData.RunTimeClass() });
            return true;
        }

        public bool GetByOldPartLibLocation(string oldLocation, out IModelObject modelObject)
        {
            modelObject = null;

            if (!IsOldPartLibLocation(oldLocation, out Guid oldLocationPartLibId))
            {
                return false;
            }

            // Part-library ids are searched among elements and viewpoints, not groups, and success
            // here requires an object to be found.
            modelObject = _registry.PropertiesModelRegistry.GetAbleToHaveIdObject(oldLocationPartLibId,
                    new IRunTimeClass[] { Properties.ElementData.RunTimeClass(), Properties.ViewpointData.RunTimeClass() });
            return modelObject != null;
        }

        public IModelObject GetLocatedObject(IModelObject modelObject, LocateWrapperOptions options)
        {
            // Without the Group flag the found object is returned unchanged.
            if (!options.HasFlag(LocateWrapperOptions.Group))
            {
                return modelObject;
            }

            // Cases are tested top to bottom, so an object matching several wrapper interfaces
            // takes the first. Elements, documents and viewpoints yield their owning group and a
            // file its files owner; anything else, including null, falls to default unchanged.
            switch (modelObject)
            {
                case WElement element:
                    return element.OwnerGroup;
                case WDocument document:
                    return document.OwnerGroup;
                case WViewpoint viewpoint:
                    return viewpoint.OwnerGroup;
                case WFile file:
                    return file.FilesOwner;
                default:
                    return modelObject;
            }
        }

        public bool GetByBoSimpleLocation(string location, out IModelObject coreObject)
        {
            coreObject = null;

            if (!IsBoSimpleLocation(location, out var uniqueId))
            {
                return false;
            }

            coreObject = GetClassificationItemByUniqueId(uniqueId);
            return coreObject != null;
        }

        /// <summary>
        /// The same lookup as ISessionObjects.GetByUniqueId; null when no item has the unique id.
        /// </summary>
        public IModelObject GetClassificationItemByUniqueId(string uniqueId)
        {
            return _registry.PropertiesModelRegistry.StandardReferencesPackageRegistry
                .GetClassificationItemByUniqueId(uniqueId);
        }

        public bool GetByExtraLocation(string location, out IModelObject coreObject)
        {
            // Does no format check of its own; the string goes straight to the extra-location
            // lookup, the last format GetLocationableObject tries.
            coreObject = _registry.PropertiesModelRegistry.StandardReferencesPackageRegistry
                .GetClassificationItemByExtraLocation(location);
            return coreObject != null;
        }

        /// <summary>
        /// Prefix-only variant of the overload above, with no GUID conversion; PreprocessLocation
        /// uses it to decide whether to repair.
        /// </summary>
        public bool IsOldPartLibLocation(string location)
        {
            if (string.IsNullOrEmpty(location))
            {
                return false;
            }

            return location.StartsWith(@"PART:") || location.StartsWith(@"SHORTLOC:");
        }

        public bool IsBoSimpleOldPartLibLocation(string location, out string partLibLocation)
        {
            partLibLocation = null;
            if (string.IsNullOrEmpty(location))
            {
                return false;
            }

            if (!location.StartsWith(GlobalConsts.BoSimple))
            {
                return false;
            }

            var split = location.Split(new[] { GlobalConsts.BoSimpleLocationDelimiter },
                StringSplitOptions.RemoveEmptyEntries);

            // Requires exactly three pieces, so a two-piece BoSimple location is a unique-id
            // location but not a part-library one; the third piece is the part-library location.
            if (split.Length != 3)
            {
                return false;
            }

            partLibLocation = split[2];
            return true;
        }

        /// <summary>
        /// Возвращает новый PARTLIB лоокейшн (полученный из Компас API). Срабатывает также для локейшнов без префикса PART:
        /// </summary>
        public string GetNewOldPartLibLocation(string location, out string name)
        {
            string corrected;

            // name always comes back as the cached input location, which PreprocessLocation
            // appends as the trailing candidate.
            try
            {
                (corrected, name) = _locationsCache.GetOrCreate(location,
                    () => new Tuple<string, string>(RepairPartlibLocation.RepairLoc(location), location));
            }
            catch (Exception)
            {
                throw;
            }

            // Returns the repaired location only when it is non-empty and differs from the input;
            // null tells PreprocessLocation to add no separate candidate.
            if (!string.IsNullOrEmpty(corrected) && location != corrected)
            {
                return corrected;
            }

            return null;
        }

        /// <summary>
        /// Пробегаемся по префиксам окружным закрывающимися, которые лежат в начале строки. Возвращаем true, если нашёлся закрывающий префикс.
        /// </summary>
        public bool TryParseLocation(string inputLocation, string[] prefixes, out string location, out string prefix)
        {
            // location defaults to the input, so callers get the original string back on every
            // false return.
            location = inputLocation;
            prefix = null;
            if (string.IsNullOrEmpty(inputLocation))
            {
                return false;
            }

            var first = prefixes.Length > 0 ? prefixes[0] : null;
            if (prefixes.Length == 0 || !inputLocation.StartsWith(first, StringComparison.Ordinal))
            {
                return false;
            }

            foreach (var it in prefixes.Skip(1))
            {
                // Each closing string is searched from just after the opening one, in array order,
                // and the first one found wins even if another occurs earlier in the text.
                var endIndex = inputLocation.IndexOf(it, first.Length, StringComparison.Ordinal);

                if (endIndex == -1)
                {
                    continue;
                }

                // The prefix skips exactly one leading character, and the location is everything
                // after the closing string; e.g. with prefixes [A, B] the input AxyBrest gives
                // prefix xy and location rest.
                prefix = inputLocation.Substring(1, endIndex - 1);
                var startIndex = endIndex + it.Length;
                location = inputLocation.Substring(startIndex, inputLocation.Length - startIndex);

                return true;
            }

            return false;
        }
    }
}
