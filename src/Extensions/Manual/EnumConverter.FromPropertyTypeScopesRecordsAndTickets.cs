/*
 * Converts enum values between the API types in the Enums namespace and the core types aliased
 * above, in both directions, covering property types, scope trees, session and transaction
 * results, tickets, tree filters and user status. Single-value enums go through switch statements
 * that map each member to the member of the same name; any value not listed throws
 * ArgumentOutOfRangeException, except ToScopeTreeKind, which falls back to ManagedScopes. Flag
 * enums are rebuilt one bit at a time with HasFlag and bitwise OR, starting from None, so bits
 * with no mapping are dropped. The methods keep no state and can be called in any order.
 */
using System;
using CorePropertyType = Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyDefinitionType;
using CoreTicketStatus = Welletec.Polynom.Wrapper.Tickets.TicketStatus;
using CoreTicketNature = Welletec.Polynom.Wrapper.Tickets.TicketNature;
using CoreTicketMessageType = Welletec.Polynom.Wrapper.Tickets.TicketMessageType;
using CoreTicketPriority = Welletec.Polynom.Wrapper.Tickets.TicketPriority;
using CoreTransactionResult = Welletec.Polynom.Wrapper.EventLogRecords.TransactionResultTypes;
using CoreSessionResult = Welletec.Polynom.Wrapper.EventLogRecords.SessionResultTypes;
using CoreUserStatus = Welletec.Polynom.Wrapper.Security.UserStatus;
using CoreScopeTreeOptions = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.ScopesTreeViewOptions;
using CoreScopeTreeKind = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.ScopesTreeViewKind;
using CoreTreeFilterOptions = Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.TreeFilterOptions;


namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public static partial class EnumConverter
    {
        /// <summary>
        /// Maps an API property type to the core property definition type by name; all nineteen
        /// listed members map to their namesakes. No core-to-API counterpart for this type is
        /// declared in this part of the class.
        /// </summary>
        public static CorePropertyType FromPropertyType(Enums.PropertyType apiPropertyType)
        {
            switch (apiPropertyType)
            {
                case Enums.PropertyType.Null:
                    return CorePropertyType.Null;
                case Enums.PropertyType.Double:
                    return CorePropertyType.Double;
                case Enums.PropertyType.String:
                    return CorePropertyType.String;
                case Enums.PropertyType.Boolean:
                    return CorePropertyType.Boolean;
                case Enums.PropertyType.Color:
                    return CorePropertyType.Color;
                case Enums.PropertyType.Optic:
                    return CorePropertyType.Optic;
                case Enums.PropertyType.DateTime:
                    return CorePropertyType.DateTime;
                case Enums.PropertyType.Image:
                    return CorePropertyType.Image;
                case Enums.PropertyType.Rtf:
                    return CorePropertyType.Rtf;
                case Enums.PropertyType.Enum:
                    return CorePropertyType.Enum;
                case Enums.PropertyType.Set:
                    return CorePropertyType.Set;
                case Enums.PropertyType.Integer:
                    return CorePropertyType.Integer;
                case Enums.PropertyType.Binary:
                    return CorePropertyType.Binary;
                case Enums.PropertyType.Guid:
                    return CorePropertyType.Guid;
                case Enums.PropertyType.EnumBool:
                    return CorePropertyType.EnumBool;
                case Enums.PropertyType.EnumDouble:
                    return CorePropertyType.EnumDouble;
                case Enums.PropertyType.EnumInt:
                    return CorePropertyType.EnumInt;
                case Enums.PropertyType.EnumString:
                    return CorePropertyType.EnumString;
                case Enums.PropertyType.Table:
                    return CorePropertyType.Table;
                // Catches integers cast to the enum that match no listed member, such as
                // (Enums.PropertyType)999, and reports the parameter name together with the
                // offending value rather than returning a guessed type.
                default:
                    throw new ArgumentOutOfRangeException("apiPropertyType", apiPropertyType, null);
            }
        }

        /// <summary>
        /// Extension method that translates core scope tree flags into API flags. Each core bit is
        /// tested on its own, so combined inputs come out as combined outputs. Note the name
        /// change: core IncludeChildren becomes API ShowMembers.
        /// </summary>
        public static Enums.ScopeTreeOptions ToScopeTreeOptions(this CoreScopeTreeOptions coreElementScopeTreeOptions)
        {
            // Starting from None means an input with none of the tested bits set yields None.
            Enums.ScopeTreeOptions scopeTreeOptions = Enums.ScopeTreeOptions.None;
            if (coreElementScopeTreeOptions.HasFlag(CoreScopeTreeOptions.IncludeChildren))
                scopeTreeOptions |= Enums.ScopeTreeOptions.ShowMembers;
            if (coreElementScopeTreeOptions.HasFlag(CoreScopeTreeOptions.ShowCatalogs))
                scopeTreeOptions |= Enums.ScopeTreeOptions.ShowCatalogs;
            if (coreElementScopeTreeOptions.HasFlag(CoreScopeTreeOptions.ShowGroups))
                scopeTreeOptions |= Enums.ScopeTreeOptions.ShowGroups;
            // HasFlag on a combined mask is true only when both ShowCatalogs and IncludeChildren
            // are set; in that case the API Default flag is OR-ed in on top of the bits already
            // added. For example, core ShowCatalogs|IncludeChildren gives
            // ShowMembers|ShowCatalogs|Default, while core IncludeChildren|ShowGroups gives
            // ShowMembers|ShowGroups without Default.
            if (coreElementScopeTreeOptions.HasFlag(CoreScopeTreeOptions.ShowCatalogs | CoreScopeTreeOptions.IncludeChildren))
                scopeTreeOptions |= Enums.ScopeTreeOptions.Default;
            return scopeTreeOptions;
        }

        /// <summary>
        /// Reverse of ToScopeTreeOptions: API ShowMembers becomes core IncludeChildren, and
        /// ShowCatalogs and ShowGroups keep their names. Unlike the extension methods beside it,
        /// this is a plain static method taking the API value.
        /// </summary>
        public static CoreScopeTreeOptions FromScopeTreeOptions(Enums.ScopeTreeOptions apiScopeTreeOptions)
        {
            CoreScopeTreeOptions scopeTreeOptions = CoreScopeTreeOptions.None;
            if (apiScopeTreeOptions.HasFlag(Enums.ScopeTreeOptions.ShowMembers))
                scopeTreeOptions |= CoreScopeTreeOptions.IncludeChildren;
            if (apiScopeTreeOptions.HasFlag(Enums.ScopeTreeOptions.ShowCatalogs))
                scopeTreeOptions |= CoreScopeTreeOptions.ShowCatalogs;
            if (apiScopeTreeOptions.HasFlag(Enums.ScopeTreeOptions.ShowGroups))
                scopeTreeOptions |= CoreScopeTreeOptions.ShowGroups;
            // An API Default flag expands to core ShowCatalogs|IncludeChildren. These bits are
            // OR-ed into whatever the earlier checks set, so they never clear anything; API
            // ShowGroups|Default, for example, gives core ShowGroups|ShowCatalogs|IncludeChildren.
            if (apiScopeTreeOptions.HasFlag(Enums.ScopeTreeOptions.Default))
                scopeTreeOptions |= CoreScopeTreeOptions.ShowCatalogs | CoreScopeTreeOptions.IncludeChildren;
            return scopeTreeOptions;
        }

        /// <summary>
        /// Extension method mapping the core scope tree kind to the API kind by name.
        /// </summary>
        public static Enums.ScopeTreeKind ToScopeTreeKind(this CoreScopeTreeKind coreElementScopeTreeKind)
        {
            switch (coreElementScopeTreeKind)
            {
                case CoreScopeTreeKind.ManagedScopes:
                    return Enums.ScopeTreeKind.ManagedScopes;
                case CoreScopeTreeKind.Concepts:
                    return Enums.ScopeTreeKind.Concepts;
                case CoreScopeTreeKind.References:
                    return Enums.ScopeTreeKind.References;
                // Does not throw for an unlisted value, unlike the other converters in this class;
                // any other core value, including an out-of-range integer, comes back as
                // ManagedScopes.
                default:
                    return Enums.ScopeTreeKind.ManagedScopes;
            }
        }

        /// <summary>
        /// Reverse of ToScopeTreeKind. It is strict: an API value outside the three listed kinds
        /// throws instead of falling back.
        /// </summary>
        public static CoreScopeTreeKind FromScopeTreeKind(Enums.ScopeTreeKind apiScopeTreeKind)
        {
            switch (apiScopeTreeKind)
            {
                case Enums.ScopeTreeKind.ManagedScopes:
                    return CoreScopeTreeKind.ManagedScopes;
                case Enums.ScopeTreeKind.Concepts:
                    return CoreScopeTreeKind.Concepts;
                case Enums.ScopeTreeKind.References:
                    return CoreScopeTreeKind.References;
                default:
                    throw new ArgumentOutOfRangeException("apiScopeTreeKind", apiScopeTreeKind, null);
            }
        }

        /// <summary>
        /// Extension method mapping the core session result type to the API session records group
        /// result. Opened, Closed and Failed carry over by name; anything else throws.
        /// </summary>
        public static Enums.SessionRecordsGroupResult ToSessionRecordsGroupResult(this CoreSessionResult coreElementSessionRecordsGroupResult)
        {
            switch (coreElementSessionRecordsGroupResult)
            {
                case CoreSessionResult.Opened:
                    return Enums.SessionRecordsGroupResult.Opened;
                case CoreSessionResult.Closed:
                    return Enums.SessionRecordsGroupResult.Closed;
                case CoreSessionResult.Failed:
                    return Enums.SessionRecordsGroupResult.Failed;
                default:
                    throw new ArgumentOutOfRangeException("coreElementSessionRecordsGroupResult", coreElementSessionRecordsGroupResult, null);
            }
        }

        /// <summary>
        /// Reverse of ToSessionRecordsGroupResult, with the same three members and the same
        /// throwing default.
        /// </summary>
        public static CoreSessionResult FromSessionRecordsGroupResult(Enums.SessionRecordsGroupResult apiSessionRecordsGroupResult)
        {
            switch (apiSessionRecordsGroupResult)
            {
                case Enums.SessionRecordsGroupResult.Opened:
                    return CoreSessionResult.Opened;
                case Enums.SessionRecordsGroupResult.Closed:
                    return CoreSessionResult.Closed;
                case Enums.SessionRecordsGroupResult.Failed:
                    return CoreSessionResult.Failed;
                default:
                    throw new ArgumentOutOfRangeException("apiSessionRecordsGroupResult", apiSessionRecordsGroupResult, null);
            }
        }

        /// <summary>
        /// Extension method mapping a core ticket message type to the API type. None is a real
        /// member that maps to API None, not a fallback.
        /// </summary>
        public static Enums.TicketMessageType ToTicketMessageType(this CoreTicketMessageType coreElementTicketMessageType)
        {
            switch (coreElementTicketMessageType)
            {
                case CoreTicketMessageType.None:
                    return Enums.TicketMessageType.None;
                case CoreTicketMessageType.Comment:
                    return Enums.TicketMessageType.Comment;
                case CoreTicketMessageType.SystemEvent:
                    return Enums.TicketMessageType.SystemEvent;
                default:
                    throw new ArgumentOutOfRangeException("coreElementTicketMessageType", coreElementTicketMessageType, null);
            }
        }

        /// <summary>
        /// Reverse of ToTicketMessageType; an unlisted API value throws ArgumentOutOfRangeException
        /// and is not turned into None.
        /// </summary>
        public static CoreTicketMessageType FromTicketMessageType(Enums.TicketMessageType apiTicketMessageType)
        {
            switch (apiTicketMessageType)
            {
                case Enums.TicketMessageType.None:
                    return CoreTicketMessageType.None;
                case Enums.TicketMessageType.Comment:
                    return CoreTicketMessageType.Comment;
                case Enums.TicketMessageType.SystemEvent:
                    return CoreTicketMessageType.SystemEvent;
                default:
                    throw new ArgumentOutOfRangeException("apiTicketMessageType", apiTicketMessageType, null);
            }
        }

        /// <summary>
        /// Plain static method, not an extension, so callers write
        /// EnumConverter.ToTicketNature(value). None, Addition, Changing and Deletion map by name.
        /// </summary>
        public static Enums.TicketNature ToTicketNature(CoreTicketNature coreElementTicketNature)
        {
            switch (coreElementTicketNature)
            {
                case CoreTicketNature.None:
                    return Enums.TicketNature.None;
                case CoreTicketNature.Addition:
                    return Enums.TicketNature.Addition;
                case CoreTicketNature.Changing:
                    return Enums.TicketNature.Changing;
                case CoreTicketNature.Deletion:
                    return Enums.TicketNature.Deletion;
                default:
                    throw new ArgumentOutOfRangeException("coreElementTicketNature", coreElementTicketNature, null);
            }
        }

        /// <summary>
        /// Reverse of ToTicketNature; an unlisted API value throws.
        /// </summary>
        public static CoreTicketNature FromTicketNature(Enums.TicketNature apiTicketNature)
        {
            switch (apiTicketNature)
            {
                case Enums.TicketNature.None:
                    return CoreTicketNature.None;
                case Enums.TicketNature.Addition:
                    return CoreTicketNature.Addition;
                case Enums.TicketNature.Changing:
                    return CoreTicketNature.Changing;
                case Enums.TicketNature.Deletion:
                    return CoreTicketNature.Deletion;
                default:
                    throw new ArgumentOutOfRangeException("apiTicketNature", apiTicketNature, null);
            }
        }

        /// <summary>
        /// Plain static method mapping the five core ticket priorities, None through Maximum, to
        /// their API namesakes. It works by name, so the order or numeric values of the members
        /// play no part.
        /// </summary>
        public static Enums.TicketPriority ToTicketPriority(CoreTicketPriority coreElementTicketPriority)
        {
            switch (coreElementTicketPriority)
            {
                case CoreTicketPriority.None:
                    return Enums.TicketPriority.None;
                case CoreTicketPriority.Low:
                    return Enums.TicketPriority.Low;
                case CoreTicketPriority.Medium:
                    return Enums.TicketPriority.Medium;
                case CoreTicketPriority.High:
                    return Enums.TicketPriority.High;
                case CoreTicketPriority.Maximum:
                    return Enums.TicketPriority.Maximum;
                default:
                    throw new ArgumentOutOfRangeException("coreElementTicketPriority", coreElementTicketPriority, null);
            }
        }

        /// <summary>
        /// Reverse of ToTicketPriority, again a plain static method rather than an extension.
        /// </summary>
        public static CoreTicketPriority FromTicketPriority(Enums.TicketPriority apiTicketPriority)
        {
            switch (apiTicketPriority)
            {
                case Enums.TicketPriority.None:
                    return CoreTicketPriority.None;
                case Enums.TicketPriority.Low:
                    return CoreTicketPriority.Low;
                case Enums.TicketPriority.Medium:
                    return CoreTicketPriority.Medium;
                case Enums.TicketPriority.High:
                    return CoreTicketPriority.High;
                case Enums.TicketPriority.Maximum:
                    return CoreTicketPriority.Maximum;
                default:
                    throw new ArgumentOutOfRangeException("apiTicketPriority", apiTicketPriority, null);
            }
        }

        /// <summary>
        /// Plain static method mapping each of the seven core ticket statuses by name; a value
        /// outside those seven throws.
        /// </summary>
        public static Enums.TicketStatus ToTicketStatus(CoreTicketStatus coreElementTicketStatus)
        {
            switch (coreElementTicketStatus)
            {
                case CoreTicketStatus.None:
                    return Enums.TicketStatus.None;
                case CoreTicketStatus.Inactive:
                    return Enums.TicketStatus.Inactive;
                case CoreTicketStatus.Canceled:
                    return Enums.TicketStatus.Canceled;
                case CoreTicketStatus.Active:
                    return Enums.TicketStatus.Active;
                case CoreTicketStatus.Returned:
                    return Enums.TicketStatus.Returned;
                case CoreTicketStatus.Rejected:
                    return Enums.TicketStatus.Rejected;
                case CoreTicketStatus.Completed:
                    return Enums.TicketStatus.Completed;
                default:
                    throw new ArgumentOutOfRangeException("coreElementTicketStatus", coreElementTicketStatus, null);
            }
        }

        /// <summary>
        /// Reverse of ToTicketStatus over the same seven members.
        /// </summary>
        public static CoreTicketStatus FromTicketStatus(Enums.TicketStatus apiTicketStatus)
        {
            switch (apiTicketStatus)
            {
                case Enums.TicketStatus.None:
                    return CoreTicketStatus.None;
                case Enums.TicketStatus.Inactive:
                    return CoreTicketStatus.Inactive;
                case Enums.TicketStatus.Canceled:
                    return CoreTicketStatus.Canceled;
                case Enums.TicketStatus.Active:
                    return CoreTicketStatus.Active;
                case Enums.TicketStatus.Returned:
                    return CoreTicketStatus.Returned;
                case Enums.TicketStatus.Rejected:
                    return CoreTicketStatus.Rejected;
                case Enums.TicketStatus.Completed:
                    return CoreTicketStatus.Completed;
                default:
                    throw new ArgumentOutOfRangeException("apiTicketStatus", apiTicketStatus, null);
            }
        }

        /// <summary>
        /// Extension method mapping the core transaction result types to the API transaction
        /// records group result. Undefined is a listed member and maps to API Undefined; only
        /// values outside Undefined, Commited and RolledBack throw.
        /// </summary>
        public static Enums.TransactionRecordsGroupResult ToTransactionRecordsGroupResult(this CoreTransactionResult coreElementTransactionRecordsGroupResult)
        {
            switch (coreElementTransactionRecordsGroupResult)
            {
                case CoreTransactionResult.Undefined:
                    return Enums.TransactionRecordsGroupResult.Undefined;
                case CoreTransactionResult.Commited:
                    return Enums.TransactionRecordsGroupResult.Commited;
                case CoreTransactionResult.RolledBack:
                    return Enums.TransactionRecordsGroupResult.RolledBack;
                default:
                    throw new ArgumentOutOfRangeException("coreElementTransactionRecordsGroupResult", coreElementTransactionRecordsGroupResult, null);
            }
        }

        /// <summary>
        /// Declared as an extension method on the API enum, so it can be called as
        /// value.FromTransactionRecordsGroupResult().
        /// </summary>
        public static CoreTransactionResult FromTransactionRecordsGroupResult(this Enums.TransactionRecordsGroupResult apiTransactionRecordsGroupResult)
        {
            switch (apiTransactionRecordsGroupResult)
            {
                case Enums.TransactionRecordsGroupResult.Undefined:
                    return CoreTransactionResult.Undefined;
                case Enums.TransactionRecordsGroupResult.Commited:
                    return CoreTransactionResult.Commited;
                case Enums.TransactionRecordsGroupResult.RolledBack:
                    return CoreTransactionResult.RolledBack;
                default:
                    throw new ArgumentOutOfRangeException("apiTransactionRecordsGroupResult", apiTransactionRecordsGroupResult, null);
            }
        }

        /// <summary>
        /// Extension method that copies core tree filter flags bit by bit into API flags, so core
        /// Name|Code gives API Name|Code. Bits with no check here are not carried over.
        /// </summary>
        public static Enums.TreeFilterOptions ToTreeFilterOptions(this CoreTreeFilterOptions coreElementTreeFilterOptions)
        {
            Enums.TreeFilterOptions treeFilterOptions = Enums.TreeFilterOptions.None;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.Name))
                treeFilterOptions |= Enums.TreeFilterOptions.Name;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.Description))
                treeFilterOptions |= Enums.TreeFilterOptions.Description;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.Code))
                treeFilterOptions |= Enums.TreeFilterOptions.Code;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.AbsoluteCode))
                treeFilterOptions |= Enums.TreeFilterOptions.AbsoluteCode;
            // The names differ across this boundary: core ClassId corresponds to API
            // ClassIdentifier.
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.ClassId))
                treeFilterOptions |= Enums.TreeFilterOptions.ClassIdentifier;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.Name))
                treeFilterOptions |= Enums.TreeFilterOptions.Name;
            return treeFilterOptions;
        }

        /// <summary>
        /// Extension method on the API tree filter flags that rebuilds the core flags one bit at a
        /// time; an input of None gives core None.
        /// </summary>
        public static CoreTreeFilterOptions FromTreeFilterOptions(this Enums.TreeFilterOptions apiTreeFilterOptions)
        {
            CoreTreeFilterOptions treeFilterOptions = CoreTreeFilterOptions.None;
            if (apiTreeFilterOptions.HasFlag(Enums.TreeFilterOptions.Name))
                treeFilterOptions |= CoreTreeFilterOptions.Name;
            if (apiTreeFilterOptions.HasFlag(Enums.TreeFilterOptions.Description))
                treeFilterOptions |= CoreTreeFilterOptions.Description;
            if (apiTreeFilterOptions.HasFlag(Enums.TreeFilterOptions.Code))
                treeFilterOptions |= CoreTreeFilterOptions.Code;
            if (apiTreeFilterOptions.HasFlag(Enums.TreeFilterOptions.AbsoluteCode))
                treeFilterOptions |= CoreTreeFilterOptions.AbsoluteCode;
            // API ClassIdentifier becomes core ClassId, the reverse of the renaming in
            // ToTreeFilterOptions.
            if (apiTreeFilterOptions.HasFlag(Enums.TreeFilterOptions.ClassIdentifier))
                treeFilterOptions |= CoreTreeFilterOptions.ClassId;
            if (apiTreeFilterOptions.HasFlag(Enums.TreeFilterOptions.Name))
                treeFilterOptions |= CoreTreeFilterOptions.Name;
            return treeFilterOptions;
        }

        /// <summary>
        /// Extension method mapping core user status to the API status; Normal, Blocked and
        /// Dismissed map by name.
        /// </summary>
        public static Enums.UserStatus ToUserStatus(this CoreUserStatus coreElementUserStatus)
        {
            switch (coreElementUserStatus)
            {
                case CoreUserStatus.Normal:
                    return Enums.UserStatus.Normal;
                case CoreUserStatus.Blocked:
                    return Enums.UserStatus.Blocked;
                case CoreUserStatus.Dismissed:
                    return Enums.UserStatus.Dismissed;
                // Any other core user status, such as an out-of-range cast integer, throws rather
                // than falling back to Normal.
                default:
                    throw new ArgumentOutOfRangeException("coreElementUserStatus", coreElementUserStatus, null);
            }
        }
    }
}
