/*
 * Converts values between paired enum types in both directions: each To method takes the type its
 * parameter names as core-side and returns the matching type of this layer, and each From method
 * goes back. Single-choice enums go through a switch that pairs members by name and throws
 * ArgumentOutOfRangeException for any value without a case. Flag enums are rebuilt bit by bit: the
 * result starts at zero, each known source flag is tested with HasFlag, and its counterpart is
 * ORed in, so unrecognised bits are dropped rather than rejected. The methods share no state, so
 * no call order is required between them.
 */
using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.EventLogRecords;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView;
using CoreElementEnums = Welletec.Polynom.Engine.Core.Entity;
using CorePropertiesEnums = Welletec.Polynom.Wrapper.Properties;
using LinkDefinitionEndMultiplicity = Welletec.Polynom.Wrapper.Properties.LinkDefinitionEndMultiplicity;
using CoreElementFavoritesTreeOptions = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView.FavoritesTreeOptions;
using CoreLinkedWithOptions = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.LinkedWithOptions;
using CoreOrderType = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.OrderType;
using CorePropDefClassificationTreeOptions = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.TreeView.PropDefClassificationTreeOptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    /// <summary>
    /// Методы расширения для конвертации перечислений.
    /// </summary>
    public static partial class EnumConverter
    {
        /// <summary>
        /// Получить <see cref="ElementLinksTreeOptions"/> из <see cref="CoreElementLinksTreeOptions"/>.
        /// </summary>
        /// <param name="coreElementElementLinksTreeOptions">Элемент типа <see cref="CoreElementLinksTreeOptions"/></param>
        public static ElementLinksTreeOptions ToElementLinksTreeOptions(
            CoreElementLinksTreeOptions coreElementElementLinksTreeOptions)
        {
            // The result starts empty, so only the flags tested below can reach the output and any
            // other bit in the input is lost. For example, an input with AsListView set returns
            // AsListView, and an input with no known bits returns None. The parameter has no this
            // modifier, so this is called as EnumConverter.ToElementLinksTreeOptions(x), not as an
            // extension method.
            var result = ElementLinksTreeOptions.None;
            // HasFlag is true when every bit of the tested flag is set in the value, so AsListView
            // is carried over even when other bits are set alongside it.
            if (coreElementElementLinksTreeOptions.HasFlag(CoreElementLinksTreeOptions.AsListView))
                result |= ElementLinksTreeOptions.AsListView;

            if (coreElementElementLinksTreeOptions.HasFlag(CoreElementLinksTreeOptions.None))
                result |= ElementLinksTreeOptions.None;

            return result;
        }

        /// <summary>
        /// Получить <see cref="CoreElementLinksTreeOptions"/> из <see cref="ElementLinksTreeOptions"/>.
        /// </summary>
        /// <param name="apiElementLinksTreeOptions">Элемент типа <see cref="ElementLinksTreeOptions"/>.</param>
        public static CoreElementLinksTreeOptions FromElementLinksTreeOptions(
            ElementLinksTreeOptions apiElementLinksTreeOptions)
        {
            // Mirrors ToElementLinksTreeOptions. Only AsListView survives a round trip, so a value
            // holding other bits comes back with just AsListView or nothing.
            var result = CoreElementLinksTreeOptions.None;
            // AsListView is the only flag tested, so this is the only bit of the input that can
            // reach the returned value.
            if (apiElementLinksTreeOptions.HasFlag(ElementLinksTreeOptions.AsListView))
                result |= CoreElementLinksTreeOptions.AsListView;

            if (apiElementLinksTreeOptions.HasFlag(ElementLinksTreeOptions.None))
                result |= CoreElementLinksTreeOptions.None;

            return result;
        }

        /// <summary>
        /// Получить <see cref="EventRecordType"/> из <see cref="EventRecordTypes"/>.
        /// </summary>
        /// <param name="coreElementEventRecordType">Элемент типа <see cref="EventRecordTypes"/></param>
        public static EventRecordType ToEventRecordType(EventRecordTypes coreElementEventRecordType)
        {
            // Members are paired by name rather than cast by number, so the two enums may use
            // different underlying values without breaking the conversion. Only Event and Error
            // are accepted. Like the other To methods, this one is not an extension method and
            // must be called through the class.
            switch (coreElementEventRecordType)
            {
                case EventRecordTypes.Event:
                    return EventRecordType.Event;
                case EventRecordTypes.Error:
                    return EventRecordType.Error;
                default:
                    // Any value with no case, such as (EventRecordTypes)99 or a member added to
                    // the enum later, ends up here. The exception carries the offending value as
                    // its ActualValue, so a new member shows up as a failure at conversion time
                    // rather than as a silently wrong event type.
                    throw new ArgumentOutOfRangeException(nameof(coreElementEventRecordType),
                        coreElementEventRecordType, null);
            }
        }

        /// <summary>
        /// Получить <see cref="EventRecordTypes"/> из <see cref="EventRecordType"/>.
        /// </summary>
        /// <param name="apiEventRecordType">Элемент типа <see cref="EventRecordType"/>.</param>
        public static EventRecordTypes FromEventRecordType(this EventRecordType apiEventRecordType)
        {
            // This is an extension method on EventRecordType, so callers can write
            // value.FromEventRecordType(). It accepts the same two members as ToEventRecordType,
            // so the two methods round-trip each other exactly.
            switch (apiEventRecordType)
            {
                case EventRecordType.Event:
                    return EventRecordTypes.Event;
                case EventRecordType.Error:
                    return EventRecordTypes.Error;
                default:
                    // A new EventRecordType member needs a case here and in ToEventRecordType;
                    // otherwise it is rejected in this direction.
                    throw new ArgumentOutOfRangeException(nameof(apiEventRecordType),
                        apiEventRecordType, null);
            }
        }

        /// <summary>
        /// Получить <see cref="FavoritesTreeOptions"/> из <see cref="CoreElementFavoritesTreeOptions"/>.
        /// </summary>
        /// <param name="coreElementFavoritesTreeOptions">Элемент типа <see cref="CoreElementFavoritesTreeOptions"/></param>
        public static FavoritesTreeOptions ToFavoritesTreeOptions(
            this CoreElementFavoritesTreeOptions coreElementFavoritesTreeOptions)
        {
            // Only one source flag is examined. Whatever else is set in the input is dropped, and
            // an input without that flag returns None.
            var result = FavoritesTreeOptions.None;
            // The pairing is across different names: the core ShowCategories flag is what sets
            // ShowFavorites on this side. Anyone renaming or adding members in either enum must
            // keep this pairing in step with FromFavoritesTreeOptions.
            if (coreElementFavoritesTreeOptions.HasFlag(CoreElementFavoritesTreeOptions.ShowCategories))
                result |= FavoritesTreeOptions.ShowFavorites;

            if (coreElementFavoritesTreeOptions.HasFlag(CoreElementFavoritesTreeOptions.ShowCategories))
                result |= FavoritesTreeOptions.ShowFavorites;

            return result;
        }

        /// <summary>
        /// Получить <see cref="CoreElementFavoritesTreeOptions"/> из <see cref="FavoritesTreeOptions"/>.
        /// </summary>
        /// <param name="apiFavoritesTreeOptions">Элемент типа <see cref="FavoritesTreeOptions"/>.</param>
        public static CoreElementFavoritesTreeOptions FromFavoritesTreeOptions(
            FavoritesTreeOptions apiFavoritesTreeOptions)
        {
            // default(T) of an enum is numeric zero, so the result starts with no bits set whether
            // or not the core enum names a zero member.
            var result = default(CoreElementFavoritesTreeOptions);
            // This is the reverse pairing, ShowFavorites to ShowCategories. A round trip
            // ShowCategories → ShowFavorites → ShowCategories keeps that one bit, and every other
            // bit is lost in both directions.
            if (apiFavoritesTreeOptions.HasFlag(FavoritesTreeOptions.ShowFavorites))
                result |= CoreElementFavoritesTreeOptions.ShowCategories;

            if (apiFavoritesTreeOptions.HasFlag(FavoritesTreeOptions.ShowFavorites))
                result |= CoreElementFavoritesTreeOptions.ShowCategories;

            return result;
        }

        /// <summary>
        /// Получить <see cref="FormulaTreeOptions"/> из <see cref="FormulaTreeViewOptions"/>.
        /// </summary>
        /// <param name="coreElementFormulaTreeOptions">Элемент типа <see cref="FormulaTreeViewOptions"/></param>
        public static FormulaTreeOptions ToFormulaTreeOptions(
            this FormulaTreeViewOptions coreElementFormulaTreeOptions)
        {
            // This follows the same pattern as the favorites conversion. It is an extension on
            // FormulaTreeViewOptions, and only one source flag is translated.
            var result = FormulaTreeOptions.None;
            // The core ShowCategories flag sets ShowFormulas on this side. The two names differ,
            // so the pairing is fixed only here and in FromFormulaTreeOptions.
            if (coreElementFormulaTreeOptions.HasFlag(FormulaTreeViewOptions.ShowCategories))
                result |= FormulaTreeOptions.ShowFormulas;

            if (coreElementFormulaTreeOptions.HasFlag(FormulaTreeViewOptions.ShowCategories))
                result |= FormulaTreeOptions.ShowFormulas;

            return result;
        }

        /// <summary>
        /// Получить <see cref="FormulaTreeViewOptions"/> из <see cref="FormulaTreeOptions"/>.
        /// </summary>
        /// <param name="apiFormulaTreeOptions">Элемент типа <see cref="FormulaTreeOptions"/>.</param>
        public static FormulaTreeViewOptions FromFormulaTreeOptions(
            FormulaTreeOptions apiFormulaTreeOptions)
        {
            // The result starts from the zero value of FormulaTreeViewOptions. If ShowFormulas is
            // absent, the method returns zero.
            var result = default(FormulaTreeViewOptions);
            // ShowFormulas maps back to ShowCategories, which closes the pairing used by
            // ToFormulaTreeOptions. No other bit of the input is carried across.
            if (apiFormulaTreeOptions.HasFlag(FormulaTreeOptions.ShowFormulas))
                result |= FormulaTreeViewOptions.ShowCategories;

            if (apiFormulaTreeOptions.HasFlag(FormulaTreeOptions.ShowFormulas))
                result |= FormulaTreeViewOptions.ShowCategories;

            return result;
        }

        /// <summary>
        /// Получить <see cref="LinkedWithOptions"/> из <see cref="CoreLinkedWithOptions"/>.
        /// </summary>
        /// <param name="coreElementLinkedWithOptions">Элемент типа <see cref="CoreLinkedWithOptions"/></param>
        public static LinkedWithOptions ToLinkedWithOptions(CoreLinkedWithOptions coreElementLinkedWithOptions)
        {
            // There are two accepted members, Any and All, matched by name. Any other numeric
            // value throws rather than falling back to one of them.
            switch (coreElementLinkedWithOptions)
            {
                case CoreLinkedWithOptions.Any:
                    return LinkedWithOptions.Any;
                case CoreLinkedWithOptions.All:
                    return LinkedWithOptions.All;
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementLinkedWithOptions),
                        coreElementLinkedWithOptions, null);
            }
        }

        /// <summary>
        /// Получить <see cref="CoreLinkedWithOptions"/> из <see cref="LinkedWithOptions"/>.
        /// </summary>
        /// <param name="apiLinkedWithOptions">Элемент типа <see cref="LinkedWithOptions"/>.</param>
        public static CoreLinkedWithOptions FromLinkedWithOptions(LinkedWithOptions apiLinkedWithOptions)
        {
            // This is the inverse of ToLinkedWithOptions with the same two cases, so a valid value
            // survives a round trip unchanged.
            switch (apiLinkedWithOptions)
            {
                case LinkedWithOptions.Any:
                    return CoreLinkedWithOptions.Any;
                case LinkedWithOptions.All:
                    return CoreLinkedWithOptions.All;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiLinkedWithOptions),
                        apiLinkedWithOptions, null);
            }
        }

        /// <summary>
        /// Получить <see cref="LinkEndMultiplicity"/> из <see cref="LinkDefinitionEndMultiplicity"/>.
        /// </summary>
        /// <param name="coreElementLinkEndMultiplicity">Элемент типа <see cref="LinkDefinitionEndMultiplicity"/></param>
        public static LinkEndMultiplicity ToLinkEndMultiplicity(
            this LinkDefinitionEndMultiplicity coreElementLinkEndMultiplicity)
        {
            // Five members are mapped one to one. None is one of them, so it is a valid input here
            // rather than an error. Because this is a switch and not flag handling, combined or
            // unnamed values throw instead of being partly translated.
            switch (coreElementLinkEndMultiplicity)
            {
                case LinkDefinitionEndMultiplicity.None:
                    return LinkEndMultiplicity.None;
                case LinkDefinitionEndMultiplicity.One:
                    return LinkEndMultiplicity.One;
                case LinkDefinitionEndMultiplicity.ZeroOrOne:
                    return LinkEndMultiplicity.ZeroOrOne;
                case LinkDefinitionEndMultiplicity.OneOrMany:
                    return LinkEndMultiplicity.OneOrMany;
                case LinkDefinitionEndMultiplicity.ZeroOrMany:
                    return LinkEndMultiplicity.ZeroOrMany;
                default:
                    // This is also reached for any value added to LinkDefinitionEndMultiplicity
                    // without a matching LinkEndMultiplicity case.
                    throw new ArgumentOutOfRangeException(nameof(coreElementLinkEndMultiplicity),
                        coreElementLinkEndMultiplicity, null);
            }
        }

        /// <summary>
        /// Получить <see cref="LinkDefinitionEndMultiplicity"/> из <see cref="LinkEndMultiplicity"/>.
        /// </summary>
        /// <param name="apiLinkEndMultiplicity">Элемент типа <see cref="LinkEndMultiplicity"/>.</param>
        public static LinkDefinitionEndMultiplicity FromLinkEndMultiplicity(
            this LinkEndMultiplicity apiLinkEndMultiplicity)
        {
            // This is the exact inverse of ToLinkEndMultiplicity over the same five names. Adding
            // a multiplicity requires a case in both methods and a member in both enums.
            switch (apiLinkEndMultiplicity)
            {
                case LinkEndMultiplicity.None:
                    return LinkDefinitionEndMultiplicity.None;
                case LinkEndMultiplicity.One:
                    return LinkDefinitionEndMultiplicity.One;
                case LinkEndMultiplicity.ZeroOrOne:
                    return LinkDefinitionEndMultiplicity.ZeroOrOne;
                case LinkEndMultiplicity.OneOrMany:
                    return LinkDefinitionEndMultiplicity.OneOrMany;
                case LinkEndMultiplicity.ZeroOrMany:
                    return LinkDefinitionEndMultiplicity.ZeroOrMany;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiLinkEndMultiplicity),
                        apiLinkEndMultiplicity, null);
            }
        }

        /// <summary>
        /// Получить <see cref="LocateOptions"/> из <see cref="LocateWrapperOptions"/>.
        /// </summary>
        /// <param name="coreElementLocateOptions">Элемент типа <see cref="LocateWrapperOptions"/></param>
        public static LocateOptions ToLocateOptions(LocateWrapperOptions coreElementLocateOptions)
        {
            // Three flags are translated independently and in any combination. For example,
            // NoException|NoCheckCompLib yields NoException|NoCheckCompLib. The order of the
            // checks does not matter, because |= only adds bits.
            var result = LocateOptions.None;
            // Each check tests a single named flag, so a combined input sets every matching output
            // bit in turn.
            if (coreElementLocateOptions.HasFlag(LocateWrapperOptions.NoException))
                result |= LocateOptions.NoException;

            if (coreElementLocateOptions.HasFlag(LocateWrapperOptions.BaseObject))
                result |= LocateOptions.BaseObject;

            if (coreElementLocateOptions.HasFlag(LocateWrapperOptions.NoCheckCompLib))
                result |= LocateOptions.NoCheckCompLib;

            return result;
        }

        /// <summary>
        /// Получить <see cref="LocateWrapperOptions"/> из <see cref="LocateOptions"/>.
        /// </summary>
        /// <param name="apiLocateOptions">Элемент типа <see cref="LocateOptions"/>.</param>
        public static LocateWrapperOptions FromLocateOptions(LocateOptions apiLocateOptions)
        {
            // The result starts at zero and only the three named flags are carried back, so a
            // round trip through ToLocateOptions keeps exactly those three bits and drops any
            // others.
            var result = default(LocateWrapperOptions);
            if (apiLocateOptions.HasFlag(LocateOptions.NoException))
                result |= LocateWrapperOptions.NoException;

            if (apiLocateOptions.HasFlag(LocateOptions.BaseObject))
                result |= LocateWrapperOptions.BaseObject;

            if (apiLocateOptions.HasFlag(LocateOptions.NoCheckCompLib))
                result |= LocateWrapperOptions.NoCheckCompLib;

            return result;
        }

        /// <summary>
        /// Получить <see cref="MailAuthenticationMechanism"/> из <see cref="CorePropertiesEnums.MailAuthenticationMechanism"/>.
        /// </summary>
        /// <param name="coreElementMailAuthenticationMechanism">Элемент типа <see cref="CorePropertiesEnums.MailAuthenticationMechanism"/></param>
        public static MailAuthenticationMechanism ToMailAuthenticationMechanism(
            this CorePropertiesEnums.MailAuthenticationMechanism coreElementMailAuthenticationMechanism)
        {
            // The CorePropertiesEnums alias qualifies the source type, while the unqualified
            // MailAuthenticationMechanism is the return type resolved through the other usings.
            // Three mechanisms are accepted; any other value throws.
            switch (coreElementMailAuthenticationMechanism)
            {
                case CorePropertiesEnums.MailAuthenticationMechanism.NoAuthentication:
                    return MailAuthenticationMechanism.NoAuthentication;
                case CorePropertiesEnums.MailAuthenticationMechanism.PasswordWithoutProtected:
                    return MailAuthenticationMechanism.PasswordWithoutProtected;
                case CorePropertiesEnums.MailAuthenticationMechanism.PasswordWithSasl:
                    return MailAuthenticationMechanism.PasswordWithSasl;
                default:
                    // A mechanism added to the source enum without a case here is rejected at this
                    // point instead of being mapped to a default.
                    throw new ArgumentOutOfRangeException(nameof(coreElementMailAuthenticationMechanism),
                        coreElementMailAuthenticationMechanism, null);
            }
        }

        /// <summary>
        /// Получить <see cref="CorePropertiesEnums.MailAuthenticationMechanism"/> из <see cref="MailAuthenticationMechanism"/>.
        /// </summary>
        /// <param name="apiMailAuthenticationMechanism">Элемент типа <see cref="MailAuthenticationMechanism"/>.</param>
        public static CorePropertiesEnums.MailAuthenticationMechanism FromMailAuthenticationMechanism(
            this MailAuthenticationMechanism apiMailAuthenticationMechanism)
        {
            // This is the inverse of ToMailAuthenticationMechanism with the same three names. It
            // is an extension on the unqualified type, so it can be called as
            // value.FromMailAuthenticationMechanism().
            switch (apiMailAuthenticationMechanism)
            {
                case MailAuthenticationMechanism.NoAuthentication:
                    return CorePropertiesEnums.MailAuthenticationMechanism.NoAuthentication;
                case MailAuthenticationMechanism.PasswordWithoutProtected:
                    return CorePropertiesEnums.MailAuthenticationMechanism.PasswordWithoutProtected;
                case MailAuthenticationMechanism.PasswordWithSasl:
                    return CorePropertiesEnums.MailAuthenticationMechanism.PasswordWithSasl;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiMailAuthenticationMechanism),
                        apiMailAuthenticationMechanism, null);
            }
        }

        /// <summary>
        /// Получить <see cref="MailBodyEncoding"/> из <see cref="CorePropertiesEnums.MailBodyEncoding"/>.
        /// </summary>
        /// <param name="coreElementMailBodyEncoding">Элемент типа <see cref="CorePropertiesEnums.MailBodyEncoding"/></param>
        public static MailBodyEncoding ToMailBodyEncoding(
            this CorePropertiesEnums.MailBodyEncoding coreElementMailBodyEncoding)
        {
            // Four encodings are mapped by name. None is an ordinary member passed through as is,
            // not treated as missing input.
            switch (coreElementMailBodyEncoding)
            {
                case CorePropertiesEnums.MailBodyEncoding.None:
                    return MailBodyEncoding.None;
                case CorePropertiesEnums.MailBodyEncoding.Windows1251:
                    return MailBodyEncoding.Windows1251;
                case CorePropertiesEnums.MailBodyEncoding.KOI8R:
                    return MailBodyEncoding.KOI8R;
                case CorePropertiesEnums.MailBodyEncoding.Utf8:
                    return MailBodyEncoding.Utf8;
                default:
                    // Unnamed or newly added encodings throw here, so the two encoding enums must
                    // gain members together.
                    throw new ArgumentOutOfRangeException(nameof(coreElementMailBodyEncoding),
                        coreElementMailBodyEncoding, null);
            }
        }

        /// <summary>
        /// Получить <see cref="CorePropertiesEnums.MailBodyEncoding"/> из <see cref="MailBodyEncoding"/>.
        /// </summary>
        /// <param name="apiMailBodyEncoding">Элемент типа <see cref="MailBodyEncoding"/>.</param>
        public static CorePropertiesEnums.MailBodyEncoding FromMailBodyEncoding(
            this MailBodyEncoding apiMailBodyEncoding)
        {
            // This mirrors ToMailBodyEncoding case for case, so any of the four values round-trips
            // unchanged.
            switch (apiMailBodyEncoding)
            {
                case MailBodyEncoding.None:
                    return CorePropertiesEnums.MailBodyEncoding.None;
                case MailBodyEncoding.Windows1251:
                    return CorePropertiesEnums.MailBodyEncoding.Windows1251;
                case MailBodyEncoding.KOI8R:
                    return CorePropertiesEnums.MailBodyEncoding.KOI8R;
                case MailBodyEncoding.Utf8:
                    return CorePropertiesEnums.MailBodyEncoding.Utf8;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiMailBodyEncoding),
                        apiMailBodyEncoding, null);
            }
        }

        /// <summary>
        /// Получить <see cref="MailSecureSocketOptions"/> из <see cref="CorePropertiesEnums.MailSecureSocketOptions"/>.
        /// </summary>
        /// <param name="coreElementMailSecureSocketOptions">Элемент типа <see cref="CorePropertiesEnums.MailSecureSocketOptions"/></param>
        public static MailSecureSocketOptions ToMailSecureSocketOptions(
            this CorePropertiesEnums.MailSecureSocketOptions coreElementMailSecureSocketOptions)
        {
            // Five socket options are mapped by name, including None and Auto. Because these go
            // through a switch, a value built by ORing members together matches no case and
            // throws.
            switch (coreElementMailSecureSocketOptions)
            {
                case CorePropertiesEnums.MailSecureSocketOptions.None:
                    return MailSecureSocketOptions.None;
                case CorePropertiesEnums.MailSecureSocketOptions.Auto:
                    return MailSecureSocketOptions.Auto;
                case CorePropertiesEnums.MailSecureSocketOptions.SslOnConnect:
                    return MailSecureSocketOptions.SslOnConnect;
                case CorePropertiesEnums.MailSecureSocketOptions.StartTls:
                    return MailSecureSocketOptions.StartTls;
                case CorePropertiesEnums.MailSecureSocketOptions.StartTlsWhenAvailable:
                    return MailSecureSocketOptions.StartTlsWhenAvailable;
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementMailSecureSocketOptions),
                        coreElementMailSecureSocketOptions, null);
            }
        }

        /// <summary>
        /// Получить <see cref="CorePropertiesEnums.MailSecureSocketOptions"/> из <see cref="MailSecureSocketOptions"/>.
        /// </summary>
        /// <param name="apiMailSecureSocketOptions">Элемент типа <see cref="MailSecureSocketOptions"/>.</param>
        public static CorePropertiesEnums.MailSecureSocketOptions FromMailSecureSocketOptions(
            this MailSecureSocketOptions apiMailSecureSocketOptions)
        {
            // This is the inverse of ToMailSecureSocketOptions over the same five members. A
            // member present in only one of the two enums fails in one direction.
            switch (apiMailSecureSocketOptions)
            {
                case MailSecureSocketOptions.None:
                    return CorePropertiesEnums.MailSecureSocketOptions.None;
                case MailSecureSocketOptions.Auto:
                    return CorePropertiesEnums.MailSecureSocketOptions.Auto;
                case MailSecureSocketOptions.SslOnConnect:
                    return CorePropertiesEnums.MailSecureSocketOptions.SslOnConnect;
                case MailSecureSocketOptions.StartTls:
                    return CorePropertiesEnums.MailSecureSocketOptions.StartTls;
                case MailSecureSocketOptions.StartTlsWhenAvailable:
                    return CorePropertiesEnums.MailSecureSocketOptions.StartTlsWhenAvailable;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiMailSecureSocketOptions),
                        apiMailSecureSocketOptions, null);
            }
        }

        /// <summary>
        /// Получить <see cref="NotificationTypes"/> из <see cref="CorePropertiesEnums.NotificationTypes"/>.
        /// </summary>
        /// <param name="coreElementNotificationTypes">Элемент типа <see cref="CorePropertiesEnums.NotificationTypes"/></param>
        public static NotificationTypes ToNotificationTypes(
            this CorePropertiesEnums.NotificationTypes coreElementNotificationTypes)
        {
            // This is treated as a flag set, so no input throws. Only Email is translated, so any
            // other bit in the source is dropped and an input without Email returns None.
            var result = NotificationTypes.None;
            if (coreElementNotificationTypes.HasFlag(CorePropertiesEnums.NotificationTypes.Email))
                result |= NotificationTypes.Email;

            return result;
        }

        /// <summary>
        /// Получить <see cref="CorePropertiesEnums.NotificationTypes"/> из <see cref="NotificationTypes"/>.
        /// </summary>
        /// <param name="apiNotificationTypes">Элемент типа <see cref="NotificationTypes"/>.</param>
        public static CorePropertiesEnums.NotificationTypes FromNotificationTypes(
            this NotificationTypes apiNotificationTypes)
        {
            // The result starts at the zero value of the core enum, and only Email is carried
            // back. A round trip therefore keeps only the Email bit.
            var result = default(CorePropertiesEnums.NotificationTypes);
            if (apiNotificationTypes.HasFlag(NotificationTypes.Email))
                result |= CorePropertiesEnums.NotificationTypes.Email;

            return result;
        }

        /// <summary>
        /// Получить <see cref="ObjectStorageType"/> из <see cref="CoreElementEnums.CoreObjectStorageType"/>.
        /// </summary>
        /// <param name="coreElementObjectStorageType">Элемент типа <see cref="CoreElementEnums.CoreObjectStorageType"/></param>
        public static ObjectStorageType ToObjectStorageType(this CoreElementEnums.CoreObjectStorageType coreElementObjectStorageType)
        {
            // Three storage kinds are accepted: Persistent, Transient and Permanent. Any other
            // value, including one that matches none of the three names, throws.
            switch (coreElementObjectStorageType)
            {
                case CoreElementEnums.CoreObjectStorageType.Persistent:
                    return ObjectStorageType.Persistent;
                case CoreElementEnums.CoreObjectStorageType.Transient:
                    return ObjectStorageType.Transient;
                case CoreElementEnums.CoreObjectStorageType.Permanent:
                    return ObjectStorageType.Permanent;
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementObjectStorageType), coreElementObjectStorageType, null);
            }
        }

        /// <summary>
        /// Получить <see cref="CoreElementEnums.CoreObjectStorageType"/> из <see cref="ObjectStorageType"/>.
        /// </summary>
        /// <param name="apiObjectStorageType">Элемент типа <see cref="ObjectStorageType"/>.</param>
        public static CoreElementEnums.CoreObjectStorageType FromObjectStorageType(this ObjectStorageType apiObjectStorageType)
        {
            // This is the inverse of ToObjectStorageType with the same three cases, so the two
            // enums must be extended together.
            switch (apiObjectStorageType)
            {
                case ObjectStorageType.Persistent:
                    return CoreElementEnums.CoreObjectStorageType.Persistent;
                case ObjectStorageType.Transient:
                    return CoreElementEnums.CoreObjectStorageType.Transient;
                case ObjectStorageType.Permanent:
                    return CoreElementEnums.CoreObjectStorageType.Permanent;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiObjectStorageType), apiObjectStorageType, null);
            }
        }

        /// <summary>
        /// Получить <see cref="OrderType"/> из <see cref="CoreOrderType"/>.
        /// </summary>
        /// <param name="coreElementOrderType">Элемент типа <see cref="CoreOrderType"/></param>
        public static OrderType ToOrderType(this CoreOrderType coreElementOrderType)
        {
            // None is a valid ordering value here and maps to None, alongside Asc and Desc.
            // Anything else throws.
            switch (coreElementOrderType)
            {
                case CoreOrderType.None:
                    return OrderType.None;
                case CoreOrderType.Asc:
                    return OrderType.Asc;
                case CoreOrderType.Desc:
                    return OrderType.Desc;
                default:
                    throw new ArgumentOutOfRangeException(nameof(coreElementOrderType), coreElementOrderType, null);
            }
        }

        /// <summary>
        /// Получить <see cref="CoreOrderType"/> из <see cref="OrderType"/>.
        /// </summary>
        /// <param name="apiOrderType">Элемент типа <see cref="OrderType"/>.</param>
        public static CoreOrderType FromOrderType(this OrderType apiOrderType)
        {
            // This mirrors ToOrderType, so each of the three members round-trips unchanged.
            switch (apiOrderType)
            {
                case OrderType.None:
                    return CoreOrderType.None;
                case OrderType.Asc:
                    return CoreOrderType.Asc;
                case OrderType.Desc:
                    return CoreOrderType.Desc;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiOrderType), apiOrderType, null);
            }
        }

        /// <summary>
        /// Получить <see cref="PropDefClassificationTreeOptions"/> из <see cref="CorePropDefClassificationTreeOptions"/>.
        /// </summary>
        /// <param name="coreElementPropDefClassificationTreeOptions">Элемент типа <see cref="CorePropDefClassificationTreeOptions"/></param>
        public static PropDefClassificationTreeOptions ToPropDefClassificationTreeOptions(
            CorePropDefClassificationTreeOptions coreElementPropDefClassificationTreeOptions)
        {
            // The result starts empty and only one source flag is examined. The parameter has no
            // this modifier, so this method is called through the class rather than as an
            // extension.
            var result = PropDefClassificationTreeOptions.None;
            // The pairing is across different names: the core ShowCategories flag sets
            // ShowTablePropertyDefinitionColumns on this side. Any other bit set in the input does
            // not reach the result.
            if (coreElementPropDefClassificationTreeOptions.HasFlag(CorePropDefClassificationTreeOptions
                .ShowCategories))
                result |= PropDefClassificationTreeOptions.ShowTablePropertyDefinitionColumns;

            if (coreElementPropDefClassificationTreeOptions.HasFlag(CorePropDefClassificationTreeOptions.None))
                result |= PropDefClassificationTreeOptions.None;

            // The returned value holds ShowTablePropertyDefinitionColumns when the source had
            // ShowCategories, and None otherwise.
            return result;
        }
    }
}
