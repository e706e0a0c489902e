#pragma warning disable CS1591
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using LinkDefDirection = Welletec.Polynom.Wrapper.Properties.LinkDefDirection;
using LinkDefinitionDirection = Welletec.Polynom.Wrapper.FullMdm.Enums.LinkDefinitionDirection;
using ApplicabilityKind = Welletec.Polynom.Wrapper.Properties.ApplicabilityKind;
using Applicability = Welletec.Polynom.Wrapper.FullMdm.Enums.Applicability;
using CoreCanDoEnum = Welletec.Polynom.Wrapper.Storage.CanDoEnum;
using CanDoEnum = Welletec.Polynom.Wrapper.FullMdm.Enums.CanDoEnum;
using CopyingOptions = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.ClassificationCopyingOptions;
using ClassificationCopyingOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationCopyingOptions;
using CoreCopyingOptions = Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.ClassificationItemCopyingOptions;
using ClassificationItemCopyingOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationItemCopyingOptions;
using CoreClassificationTreeOptions = Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ClassificationTreeOptions;
using ClassificationTreeOptions =  Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationTreeOptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public static partial class EnumConverter
    {
        /// <summary>
        /// Maps each of the four LinkDefDirection members to the LinkDefinitionDirection member of
        /// the same name. It is a plain static call, not an extension method, so callers write
        /// EnumConverter.ToLinkDefinitionDirection(value).
        /// </summary>
        public static LinkDefinitionDirection ToLinkDefinitionDirection(LinkDefDirection direction)
        {
            switch (direction)
            {
                case LinkDefDirection.None:
                    return LinkDefinitionDirection.None;
                case LinkDefDirection.Equal:
                    return LinkDefinitionDirection.Equal;
                case LinkDefDirection.Forward:
                    return LinkDefinitionDirection.Forward;
                case LinkDefDirection.Backward:
                    return LinkDefinitionDirection.Backward;
                default:
                    // Any numeric value outside the four cases reaches this line, for example
                    // (LinkDefDirection)99 produced by a cast. The exception carries the parameter
                    // name and the rejected value, and the null message leaves the framework's
                    // default text.
                    throw new ArgumentOutOfRangeException(nameof(direction), direction, null);
            }
        }

        /// <summary>
        /// Inverse of ToLinkDefinitionDirection. For each of the four named members, converting one
        /// way and then back returns the starting value.
        /// </summary>
        public static LinkDefDirection FromLinkDefinitionDirection(LinkDefinitionDirection direction)
        {
            switch (direction)
            {
                case LinkDefinitionDirection.None:
                    return LinkDefDirection.None;
                case LinkDefinitionDirection.Equal:
                    return LinkDefDirection.Equal;
                case LinkDefinitionDirection.Forward:
                    return LinkDefDirection.Forward;
                case LinkDefinitionDirection.Backward:
                    return LinkDefDirection.Backward;
                default:
                    throw new ArgumentOutOfRangeException(nameof(direction), direction, null);
            }
        }

        /// <summary>
        /// Extension method, so a kind can be converted with kind.ToApplicability(). The three
        /// members map by name, and no value is quietly replaced by a fallback.
        /// </summary>
        public static Applicability ToApplicability(this ApplicabilityKind coreElementApplicability)
        {
            switch (coreElementApplicability)
            {
                case ApplicabilityKind.Forbidden:
                    return Applicability.Forbidden;
                case ApplicabilityKind.PartiallyAllowed:
                    return Applicability.PartiallyAllowed;
                case ApplicabilityKind.Allowed:
                    return Applicability.Allowed;
                default:
                    // An undefined ApplicabilityKind value throws here instead of being treated as
                    // Forbidden or Allowed.
                    throw new ArgumentOutOfRangeException(nameof(coreElementApplicability), coreElementApplicability,
                        null);
            }
        }

        /// <summary>
        /// Reverse of ToApplicability over the same three members. A round trip through both
        /// methods gives back the original value.
        /// </summary>
        public static ApplicabilityKind FromApplicability(this Applicability apiApplicability)
        {
            switch (apiApplicability)
            {
                case Applicability.Forbidden:
                    return ApplicabilityKind.Forbidden;
                case Applicability.PartiallyAllowed:
                    return ApplicabilityKind.PartiallyAllowed;
                case Applicability.Allowed:
                    return ApplicabilityKind.Allowed;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiApplicability), apiApplicability,
                        null);
            }
        }

        /// <summary>
        /// Maps the three-way answer Yes, No and AskUser by name. An unlisted value throws rather
        /// than defaulting to No, so an unknown answer cannot turn into a silent refusal.
        /// </summary>
        public static CanDoEnum ToCanDoEnum(this CoreCanDoEnum coreElementCanDoEnum)
        {
            switch (coreElementCanDoEnum)
            {
                case CoreCanDoEnum.Yes:
                    return CanDoEnum.Yes;
                case CoreCanDoEnum.No:
                    return CanDoEnum.No;
                case CoreCanDoEnum.AskUser:
                    return CanDoEnum.AskUser;
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementCanDoEnum), coreElementCanDoEnum, null);
            }
        }

        /// <summary>
        /// Reverse of ToCanDoEnum. Together the two methods form a lossless pair over Yes, No and
        /// AskUser.
        /// </summary>
        public static CoreCanDoEnum FromCanDoEnum(this CanDoEnum apiCanDoEnum)
        {
            switch (apiCanDoEnum)
            {
                case CanDoEnum.Yes:
                    return CoreCanDoEnum.Yes;
                case CanDoEnum.No:
                    return CoreCanDoEnum.No;
                case CanDoEnum.AskUser:
                    return CoreCanDoEnum.AskUser;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiCanDoEnum), apiCanDoEnum, null);
            }
        }

        /// <summary>
        /// Rebuilds a flag set rather than casting the number across, so the result is right even
        /// if the two enums give a flag different bit values. Example: an input of Elements |
        /// Structure passes only the first and third tests and returns Elements | Structure of the
        /// FullMdm type. This is a plain static method, unlike its reverse.
        /// </summary>
        public static ClassificationCopyingOptions ToClassificationCopyingOptions(
            CopyingOptions coreElementClassificationCopyingOptions)
        {
            // Starting from None means an input with none of the nine known flags returns None
            // instead of throwing.
            ClassificationCopyingOptions res = ClassificationCopyingOptions.None;
            // HasFlag is true only when every bit of the tested flag is present in the input. Each
            // test stands alone, so their order does not change the result.
            if (coreElementClassificationCopyingOptions.HasFlag(CopyingOptions.Elements))
            {
                res |= ClassificationCopyingOptions.Elements;
            }

            if (coreElementClassificationCopyingOptions.HasFlag(CopyingOptions.Documents))
            {
                res |= ClassificationCopyingOptions.Documents;
            }

            if (coreElementClassificationCopyingOptions.HasFlag(CopyingOptions.Structure))
            {
                res |= ClassificationCopyingOptions.Structure;
            }

            if (coreElementClassificationCopyingOptions.HasFlag(CopyingOptions.AppointedConcepts))
            {
                res |= ClassificationCopyingOptions.AppointedConcepts;
            }

            if (coreElementClassificationCopyingOptions.HasFlag(CopyingOptions.GroupDocuments))
            {
                res |= ClassificationCopyingOptions.GroupDocuments;
            }

            if (coreElementClassificationCopyingOptions.HasFlag(CopyingOptions.OwnProperties))
            {
                res |= ClassificationCopyingOptions.OwnProperties;
            }

            if (coreElementClassificationCopyingOptions.HasFlag(CopyingOptions.DocumentCatalog))
            {
                res |= ClassificationCopyingOptions.DocumentCatalog;
            }

            if (coreElementClassificationCopyingOptions.HasFlag(CopyingOptions.ViewpointCatalog))
            {
                res |= ClassificationCopyingOptions.ViewpointCatalog;
            }

            if (coreElementClassificationCopyingOptions.HasFlag(CopyingOptions.ClassId))
            {
                res |= ClassificationCopyingOptions.ClassId;
            }

            // Input bits that match none of the nine tests are dropped without error. Unlike the
            // switch-based converters, this method never throws.
            return res;
        }

        /// <summary>
        /// Extension-method reverse of ToClassificationCopyingOptions over the same nine flags,
        /// each mapped to the flag of the same name.
        /// </summary>
        public static CopyingOptions FromClassificationCopyingOptions(this ClassificationCopyingOptions apiClassificationCopyingOptions)
        {
            // Casting zero gives the empty set without depending on any named member of
            // CopyingOptions.
            CopyingOptions res = (CopyingOptions)0;
            
            if (apiClassificationCopyingOptions.HasFlag(ClassificationCopyingOptions.Elements))
            {
                res |= CopyingOptions.Elements;
            }

            if (apiClassificationCopyingOptions.HasFlag(ClassificationCopyingOptions.Documents))
            {
                res |= CopyingOptions.Documents;
            }

            if (apiClassificationCopyingOptions.HasFlag(ClassificationCopyingOptions.Structure))
            {
                res |= CopyingOptions.Structure;
            }

            if (apiClassificationCopyingOptions.HasFlag(ClassificationCopyingOptions.AppointedConcepts))
            {
                res |= CopyingOptions.AppointedConcepts;
            }

            if (apiClassificationCopyingOptions.HasFlag(ClassificationCopyingOptions.GroupDocuments))
            {
                res |= CopyingOptions.GroupDocuments;
            }

            if (apiClassificationCopyingOptions.HasFlag(ClassificationCopyingOptions.OwnProperties))
            {
                res |= CopyingOptions.OwnProperties;
            }

            if (apiClassificationCopyingOptions.HasFlag(ClassificationCopyingOptions.DocumentCatalog))
            {
                res |= CopyingOptions.DocumentCatalog;
            }

            if (apiClassificationCopyingOptions.HasFlag(ClassificationCopyingOptions.ViewpointCatalog))
            {
                res |= CopyingOptions.ViewpointCatalog;
            }

            if (apiClassificationCopyingOptions.HasFlag(ClassificationCopyingOptions.ClassId))
            {
                res |= CopyingOptions.ClassId;
            }

            return res;
        }
        
        /// <summary>
        /// Same bit-by-bit rebuild for the ten item-copying flags. Example: PropertyValues | Links
        /// becomes PropertyValues | Links of the FullMdm type, and any other bits in the input are
        /// ignored.
        /// </summary>
        public static ClassificationItemCopyingOptions ToClassificationItemCopyingOptions(
            CoreCopyingOptions coreElementClassificationItemCopyingOptions)
        {
            // An input with none of the ten tested flags yields None.
            ClassificationItemCopyingOptions res = ClassificationItemCopyingOptions.None;
            if (coreElementClassificationItemCopyingOptions.HasFlag(CoreCopyingOptions.RealizedContracts))
            {
                res |= ClassificationItemCopyingOptions.RealizedContracts;
            }

            if (coreElementClassificationItemCopyingOptions.HasFlag(CoreCopyingOptions.PropertyValues))
            {
                res |= ClassificationItemCopyingOptions.PropertyValues;
            }

            if (coreElementClassificationItemCopyingOptions.HasFlag(CoreCopyingOptions.Documents))
            {
                res |= ClassificationItemCopyingOptions.Documents;
            }

            if (coreElementClassificationItemCopyingOptions.HasFlag(CoreCopyingOptions.Links))
            {
                res |= ClassificationItemCopyingOptions.Links;
            }

            if (coreElementClassificationItemCopyingOptions.HasFlag(CoreCopyingOptions.Files))
            {
                res |= ClassificationItemCopyingOptions.Files;
            }

            if (coreElementClassificationItemCopyingOptions.HasFlag(CoreCopyingOptions.ViewpointElements))
            {
                res |= ClassificationItemCopyingOptions.ViewpointElements;
            }

            if (coreElementClassificationItemCopyingOptions.HasFlag(CoreCopyingOptions.ElementViewpoints))
            {
                res |= ClassificationItemCopyingOptions.ElementViewpoints;
            }

            if (coreElementClassificationItemCopyingOptions.HasFlag(CoreCopyingOptions.UniqueName))
            {
                res |= ClassificationItemCopyingOptions.UniqueName;
            }

            if (coreElementClassificationItemCopyingOptions.HasFlag(CoreCopyingOptions.RestrictedLists))
            {
                res |= ClassificationItemCopyingOptions.RestrictedLists;
            }

            // ElementViewpointsAsCopies is tested separately from ElementViewpoints, so either one
            // can be carried over without the other.
            if (coreElementClassificationItemCopyingOptions.HasFlag(CoreCopyingOptions.ElementViewpointsAsCopies))
            {
                res |= ClassificationItemCopyingOptions.ElementViewpointsAsCopies;
            }

            return res;
        }

        /// <summary>
        /// Reverse of ToClassificationItemCopyingOptions. It starts from a zero cast and ORs in one
        /// core flag for each of the ten tested FullMdm flags.
        /// </summary>
        public static CoreCopyingOptions FromClassificationItemCopyingOptions(this ClassificationItemCopyingOptions apiClassificationItemCopyingOptions)
        {
            CoreCopyingOptions res = (CoreCopyingOptions) 0;
            if (apiClassificationItemCopyingOptions.HasFlag(ClassificationItemCopyingOptions.RealizedContracts))
            {
                res |= CoreCopyingOptions.RealizedContracts;
            }

            if (apiClassificationItemCopyingOptions.HasFlag(ClassificationItemCopyingOptions.PropertyValues))
            {
                res |= CoreCopyingOptions.PropertyValues;
            }

            if (apiClassificationItemCopyingOptions.HasFlag(ClassificationItemCopyingOptions.Documents))
            {
                res |= CoreCopyingOptions.Documents;
            }

            if (apiClassificationItemCopyingOptions.HasFlag(ClassificationItemCopyingOptions.Links))
            {
                res |= CoreCopyingOptions.Links;
            }

            if (apiClassificationItemCopyingOptions.HasFlag(ClassificationItemCopyingOptions.Files))
            {
                res |= CoreCopyingOptions.Files;
            }

            if (apiClassificationItemCopyingOptions.HasFlag(ClassificationItemCopyingOptions.ViewpointElements))
            {
                res |= CoreCopyingOptions.ViewpointElements;
            }

            if (apiClassificationItemCopyingOptions.HasFlag(ClassificationItemCopyingOptions.ElementViewpoints))
            {
                res |= CoreCopyingOptions.ElementViewpoints;
            }

            if (apiClassificationItemCopyingOptions.HasFlag(ClassificationItemCopyingOptions.UniqueName))
            {
                res |= CoreCopyingOptions.UniqueName;
            }

            if (apiClassificationItemCopyingOptions.HasFlag(ClassificationItemCopyingOptions.RestrictedLists))
            {
                res |= CoreCopyingOptions.RestrictedLists;
            }

            if (apiClassificationItemCopyingOptions.HasFlag(ClassificationItemCopyingOptions.ElementViewpointsAsCopies))
            {
                res |= CoreCopyingOptions.ElementViewpointsAsCopies;
            }

            return res;
        }

        /// <summary>
        /// The names differ between the two sides: each core flag maps to a Show-prefixed
        /// counterpart, for example DocumentsCatalog becomes ShowDocumentCatalog and
        /// ViewpointsCatalog becomes ShowViewpointCatalog. Eight flags are tested, and this
        /// direction never sets Default.
        /// </summary>
        public static ClassificationTreeOptions ToClassificationTreeOptions(this CoreClassificationTreeOptions coreOptions)
        {
            // Starting from None means a core value with none of the eight flags gives None.
            ClassificationTreeOptions res = ClassificationTreeOptions.None;
            
            if (coreOptions.HasFlag(CoreClassificationTreeOptions.Elements))
            {
                res |= ClassificationTreeOptions.ShowElements;
            }

            if (coreOptions.HasFlag(CoreClassificationTreeOptions.OnlyEntries))
            {
                res |= ClassificationTreeOptions.ShowOnlyEntries;
            }

            if (coreOptions.HasFlag(CoreClassificationTreeOptions.DocumentsCatalog))
            {
                res |= ClassificationTreeOptions.ShowDocumentCatalog;
            }

            // OnlyDocumentsCatalog is carried over independently of DocumentsCatalog. Having one
            // set does not imply or clear the other.
            if (coreOptions.HasFlag(CoreClassificationTreeOptions.OnlyDocumentsCatalog))
            {
                res |= ClassificationTreeOptions.ShowOnlyDocumentCatalog;
            }

            if (coreOptions.HasFlag(CoreClassificationTreeOptions.Documents))
            {
                res |= ClassificationTreeOptions.ShowDocuments;
            }

            if (coreOptions.HasFlag(CoreClassificationTreeOptions.Files))
            {
                res |= ClassificationTreeOptions.ShowFiles;
            }

            if (coreOptions.HasFlag(CoreClassificationTreeOptions.ViewpointsCatalog))
            {
                res |= ClassificationTreeOptions.ShowViewpointCatalog;
            }

            if (coreOptions.HasFlag(CoreClassificationTreeOptions.Viewpoints))
            {
                res |= ClassificationTreeOptions.ShowViewpoints;
            }

            return res;
        }

        /// <summary>
        /// Reverse of ToClassificationTreeOptions; a plain static method, not an extension. The
        /// tests run in a different order from the forward method, but OR-ing flags does not depend
        /// on order, so the result is the same.
        /// </summary>
        public static CoreClassificationTreeOptions FromClassificationTreeOptions(ClassificationTreeOptions apiClassificationTreeOptions)
        {
            // Casting zero gives the empty core set. An input with none of the tested flags
            // returns it unchanged.
            CoreClassificationTreeOptions res = (CoreClassificationTreeOptions) 0;
            if (apiClassificationTreeOptions.HasFlag(ClassificationTreeOptions.ShowOnlyEntries))
            {
                res |= CoreClassificationTreeOptions.OnlyEntries;
            }

            if (apiClassificationTreeOptions.HasFlag(ClassificationTreeOptions.ShowElements))
            {
                res |= CoreClassificationTreeOptions.Elements;
            }

            if (apiClassificationTreeOptions.HasFlag(ClassificationTreeOptions.ShowDocumentCatalog))
            {
                res |= CoreClassificationTreeOptions.DocumentsCatalog;
            }

            if (apiClassificationTreeOptions.HasFlag(ClassificationTreeOptions.ShowDocuments))
            {
                res |= CoreClassificationTreeOptions.Documents;
            }

            if (apiClassificationTreeOptions.HasFlag(ClassificationTreeOptions.ShowFiles))
            {
                res |= CoreClassificationTreeOptions.Files;
            }

            if (apiClassificationTreeOptions.HasFlag(ClassificationTreeOptions.ShowOnlyDocumentCatalog))
            {
                res |= CoreClassificationTreeOptions.OnlyDocumentsCatalog;
            }

            if (apiClassificationTreeOptions.HasFlag(ClassificationTreeOptions.ShowViewpointCatalog))
            {
                res |= CoreClassificationTreeOptions.ViewpointsCatalog;
            }

            if (apiClassificationTreeOptions.HasFlag(ClassificationTreeOptions.ShowViewpoints))
            {
                res |= CoreClassificationTreeOptions.Viewpoints;
            }

            // Default is the one FullMdm flag with no core counterpart of its own. When all of its
            // bits are present, Elements is added, and OR-ing it again is harmless if ShowElements
            // already set it. Example: ShowFiles | Default gives Files | Elements.
            if (apiClassificationTreeOptions.HasFlag(ClassificationTreeOptions.Default))
            {
                res |= CoreClassificationTreeOptions.Elements;
            }

            return res;
        }

        /// <summary>
        /// Maps the five comparison kinds, from None through AnyValue, between the MetaInformation
        /// BinaryComparisonOperation and the Enums.CompareOperation type. Any other value throws.
        /// </summary>
        public static Enums.CompareOperation ToCompareOperation(BinaryComparisonOperation coreElementCompareOperation)
        {
            switch (coreElementCompareOperation)
            {
                case BinaryComparisonOperation.None:
                    return Enums.CompareOperation.None;
                case BinaryComparisonOperation.Equal:
                    return Enums.CompareOperation.Equal;
                case BinaryComparisonOperation.NotEqual:
                    return Enums.CompareOperation.NotEqual;
                case BinaryComparisonOperation.NullValue:
                    return Enums.CompareOperation.NullValue;
                case BinaryComparisonOperation.AnyValue:
                    return Enums.CompareOperation.AnyValue;
                default:
                    // An undefined comparison value throws instead of falling back to None, which
                    // could otherwise be read as applying no filter.
                    throw new ArgumentOutOfRangeException(nameof(coreElementCompareOperation), coreElementCompareOperation, null);
            }
        }

        /// <summary>
        /// Reverse of ToCompareOperation. Each of the five named members round-trips to itself, and
        /// any value outside them throws ArgumentOutOfRangeException with the rejected value
        /// attached.
        /// </summary>
        public static BinaryComparisonOperation FromCompareOperation(Enums.CompareOperation apiCompareOperation)
        {
            switch (apiCompareOperation)
            {
                case Enums.CompareOperation.None:
                    return BinaryComparisonOperation.None;
                case Enums.CompareOperation.Equal:
                    return BinaryComparisonOperation.Equal;
                case Enums.CompareOperation.NotEqual:
                    return BinaryComparisonOperation.NotEqual;
                case Enums.CompareOperation.NullValue:
                    return BinaryComparisonOperation.NullValue;
                case Enums.CompareOperation.AnyValue:
                    return BinaryComparisonOperation.AnyValue;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiCompareOperation), apiCompareOperation, null);
            }
        }
    }
}
