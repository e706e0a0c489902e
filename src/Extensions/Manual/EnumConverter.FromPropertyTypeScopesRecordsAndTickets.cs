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
using GateElement = Welletec.Polynom.Wrapper.FullMdm.Enums;


namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public static partial class EnumConverter
    {
        /// <summary>
        /// Maps a gate property data type to the core definition type one member at a time.
        /// Matching is by member name, not by numeric value, so the two enums may number their
        /// members differently. Any unlisted value throws.
        /// </summary>
        public static CorePropertyType FromPropertyType(GateElement.PropertyType apiPropertyType)
        {
            switch (apiPropertyType)
            {
                case GateElement.PropertyType.Null:
                    return CorePropertyType.Null;
                case GateElement.PropertyType.Double:
                    return CorePropertyType.Double;
                case GateElement.PropertyType.String:
                    return CorePropertyType.String;
                case GateElement.PropertyType.Boolean:
                    return CorePropertyType.Boolean;
                case GateElement.PropertyType.Color:
                    return CorePropertyType.Color;
                case GateElement.PropertyType.Optic:
                    return CorePropertyType.Optic;
                case GateElement.PropertyType.DateTime:
                    return CorePropertyType.DateTime;
                case GateElement.PropertyType.Image:
                    return CorePropertyType.Image;
                case GateElement.PropertyType.Rtf:
                    return CorePropertyType.Rtf;
                case GateElement.PropertyType.Enum:
                    return CorePropertyType.Enum;
                case GateElement.PropertyType.Set:
                    return CorePropertyType.Set;
                case GateElement.PropertyType.Integer:
                    return CorePropertyType.Integer;
                case GateElement.PropertyType.Binary:
                    return CorePropertyType.Binary;
                case GateElement.PropertyType.Guid:
                    return CorePropertyType.Guid;
                case GateElement.PropertyType.EnumBool:
                    return CorePropertyType.EnumBool;
                case GateElement.PropertyType.EnumDouble:
                    return CorePropertyType.EnumDouble;
                case GateElement.PropertyType.EnumInt:
                    return CorePropertyType.EnumInt;
                case GateElement.PropertyType.EnumString:
                    return CorePropertyType.EnumString;
                case GateElement.PropertyType.Table:
                    return CorePropertyType.Table;
                default:
                    // Reached for undefined numeric values cast to the enum. It is also reached
                    // for any member added to the gate enum without a matching case here.
                    throw new ArgumentOutOfRangeException("apiPropertyType", apiPropertyType, null);
            }
        }

        /// <summary>
        /// Translates a core scope tree flag set into the gate flag set one bit at a time. It
        /// starts from None, so a core value with none of the tested flags yields None. Core bits
        /// without a test here are dropped rather than rejected.
        /// </summary>
        public static GateElement.ScopeTreeOptions ToScopeTreeOptions(this CoreScopeTreeOptions coreElementScopeTreeOptions)
        {
            GateElement.ScopeTreeOptions scopeTreeOptions = GateElement.ScopeTreeOptions.None;
            if (coreElementScopeTreeOptions.HasFlag(CoreScopeTreeOptions.IncludeChildren))
                scopeTreeOptions |= GateElement.ScopeTreeOptions.ShowMembers;
            if (coreElementScopeTreeOptions.HasFlag(CoreScopeTreeOptions.ShowCatalogs))
                scopeTreeOptions |= GateElement.ScopeTreeOptions.ShowCatalogs;
            if (coreElementScopeTreeOptions.HasFlag(CoreScopeTreeOptions.ShowGroups))
                scopeTreeOptions |= GateElement.ScopeTreeOptions.ShowGroups;
            // HasFlag with a combined mask is true only when both ShowCatalogs and IncludeChildren
            // are set, so Default is added only for the pair and never for either flag alone. The
            // individual ShowMembers and ShowCatalogs bits have already been added above.
            if (coreElementScopeTreeOptions.HasFlag(CoreScopeTreeOptions.ShowCatalogs | CoreScopeTreeOptions.IncludeChildren))
                scopeTreeOptions |= GateElement.ScopeTreeOptions.Default;
            return scopeTreeOptions;
        }

        /// <summary>
        /// The reverse of ToScopeTreeOptions: ShowMembers maps back to IncludeChildren and the
        /// other flags map by name. It starts from None, so untested gate bits are dropped and no
        /// input throws.
        /// </summary>
        public static CoreScopeTreeOptions FromScopeTreeOptions(GateElement.ScopeTreeOptions apiScopeTreeOptions)
        {
            CoreScopeTreeOptions scopeTreeOptions = CoreScopeTreeOptions.None;
            if (apiScopeTreeOptions.HasFlag(GateElement.ScopeTreeOptions.ShowMembers))
                scopeTreeOptions |= CoreScopeTreeOptions.IncludeChildren;
            if (apiScopeTreeOptions.HasFlag(GateElement.ScopeTreeOptions.ShowCatalogs))
                scopeTreeOptions |= CoreScopeTreeOptions.ShowCatalogs;
            if (apiScopeTreeOptions.HasFlag(GateElement.ScopeTreeOptions.ShowGroups))
                scopeTreeOptions |= CoreScopeTreeOptions.ShowGroups;
            // Default is expanded into both ShowCatalogs and IncludeChildren. A gate value
            // carrying Default therefore gets both core flags even if ShowMembers or ShowCatalogs
            // was not set on its own.
            if (apiScopeTreeOptions.HasFlag(GateElement.ScopeTreeOptions.Default))
                scopeTreeOptions |= CoreScopeTreeOptions.ShowCatalogs | CoreScopeTreeOptions.IncludeChildren;
            return scopeTreeOptions;
        }

        public static GateElement.ScopeTreeKind ToScopeTreeKind(this CoreScopeTreeKind coreElementScopeTreeKind)
        {
            switch (coreElementScopeTreeKind)
            {
                case CoreScopeTreeKind.ManagedScopes:
                    return GateElement.ScopeTreeKind.ManagedScopes;
                case CoreScopeTreeKind.Concepts:
                    return GateElement.ScopeTreeKind.Concepts;
                case CoreScopeTreeKind.References:
                    return GateElement.ScopeTreeKind.References;
                default:
                    // Unlike every other switch in this class, an unknown core tree kind does not
                    // throw. It falls back to ManagedScopes, so callers always get a valid gate
                    // kind.
                    return GateElement.ScopeTreeKind.ManagedScopes;
            }
        }

        /// <summary>
        /// Maps a gate tree kind to the core kind. Any value outside the three named members throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static CoreScopeTreeKind FromScopeTreeKind(GateElement.ScopeTreeKind apiScopeTreeKind)
        {
            switch (apiScopeTreeKind)
            {
                case GateElement.ScopeTreeKind.ManagedScopes:
                    return CoreScopeTreeKind.ManagedScopes;
                case GateElement.ScopeTreeKind.Concepts:
                    return CoreScopeTreeKind.Concepts;
                case GateElement.ScopeTreeKind.References:
                    return CoreScopeTreeKind.References;
                default:
                    // The exception carries the parameter name as a string literal and the
                    // offending value. If the parameter is renamed, this string must be changed by
                    // hand.
                    throw new ArgumentOutOfRangeException("apiScopeTreeKind", apiScopeTreeKind, null);
            }
        }

        /// <summary>
        /// Converts a core session result to the gate result. Only Opened, Closed and Failed are
        /// accepted, and anything else throws ArgumentOutOfRangeException.
        /// </summary>
        public static GateElement.SessionRecordsGroupResult ToSessionRecordsGroupResult(this CoreSessionResult coreElementSessionRecordsGroupResult)
        {
            switch (coreElementSessionRecordsGroupResult)
            {
                case CoreSessionResult.Opened:
                    return GateElement.SessionRecordsGroupResult.Opened;
                case CoreSessionResult.Closed:
                    return GateElement.SessionRecordsGroupResult.Closed;
                case CoreSessionResult.Failed:
                    return GateElement.SessionRecordsGroupResult.Failed;
                default:
                    throw new ArgumentOutOfRangeException("coreElementSessionRecordsGroupResult", coreElementSessionRecordsGroupResult, null);
            }
        }

        /// <summary>
        /// Reverse of ToSessionRecordsGroupResult over the same three members. Keep both switches
        /// in step when a result is added.
        /// </summary>
        public static CoreSessionResult FromSessionRecordsGroupResult(GateElement.SessionRecordsGroupResult apiSessionRecordsGroupResult)
        {
            switch (apiSessionRecordsGroupResult)
            {
                case GateElement.SessionRecordsGroupResult.Opened:
                    return CoreSessionResult.Opened;
                case GateElement.SessionRecordsGroupResult.Closed:
                    return CoreSessionResult.Closed;
                case GateElement.SessionRecordsGroupResult.Failed:
                    return CoreSessionResult.Failed;
                default:
                    throw new ArgumentOutOfRangeException("apiSessionRecordsGroupResult", apiSessionRecordsGroupResult, null);
            }
        }

        /// <summary>
        /// Maps a core ticket message type to the gate type. None is a valid member here and maps
        /// to None rather than being treated as an error.
        /// </summary>
        public static GateElement.TicketMessageType ToTicketMessageType(this CoreTicketMessageType coreElementTicketMessageType)
        {
            switch (coreElementTicketMessageType)
            {
                case CoreTicketMessageType.None:
                    return GateElement.TicketMessageType.None;
                case CoreTicketMessageType.Comment:
                    return GateElement.TicketMessageType.Comment;
                case CoreTicketMessageType.SystemEvent:
                    return GateElement.TicketMessageType.SystemEvent;
                default:
                    throw new ArgumentOutOfRangeException("coreElementTicketMessageType", coreElementTicketMessageType, null);
            }
        }

        /// <summary>
        /// Reverse of ToTicketMessageType. Any value other than None, Comment or SystemEvent
        /// throws.
        /// </summary>
        public static CoreTicketMessageType FromTicketMessageType(GateElement.TicketMessageType apiTicketMessageType)
        {
            switch (apiTicketMessageType)
            {
                case GateElement.TicketMessageType.None:
                    return CoreTicketMessageType.None;
                case GateElement.TicketMessageType.Comment:
                    return CoreTicketMessageType.Comment;
                case GateElement.TicketMessageType.SystemEvent:
                    return CoreTicketMessageType.SystemEvent;
                default:
                    throw new ArgumentOutOfRangeException("apiTicketMessageType", apiTicketMessageType, null);
            }
        }

        /// <summary>
        /// Maps a core ticket nature to the gate nature. None passes through as a real value, and
        /// only values outside the four members throw.
        /// </summary>
        public static GateElement.TicketNature ToTicketNature(CoreTicketNature coreElementTicketNature)
        {
            switch (coreElementTicketNature)
            {
                case CoreTicketNature.None:
                    return GateElement.TicketNature.None;
                case CoreTicketNature.Addition:
                    return GateElement.TicketNature.Addition;
                case CoreTicketNature.Changing:
                    return GateElement.TicketNature.Changing;
                case CoreTicketNature.Deletion:
                    return GateElement.TicketNature.Deletion;
                default:
                    throw new ArgumentOutOfRangeException("coreElementTicketNature", coreElementTicketNature, null);
            }
        }

        /// <summary>
        /// Reverse of ToTicketNature over the same four members.
        /// </summary>
        public static CoreTicketNature FromTicketNature(GateElement.TicketNature apiTicketNature)
        {
            switch (apiTicketNature)
            {
                case GateElement.TicketNature.None:
                    return CoreTicketNature.None;
                case GateElement.TicketNature.Addition:
                    return CoreTicketNature.Addition;
                case GateElement.TicketNature.Changing:
                    return CoreTicketNature.Changing;
                case GateElement.TicketNature.Deletion:
                    return CoreTicketNature.Deletion;
                default:
                    throw new ArgumentOutOfRangeException("apiTicketNature", apiTicketNature, null);
            }
        }

        /// <summary>
        /// Maps a core ticket priority to the gate priority by member name, from None through
        /// Maximum. The ordering of the members is not used, only their identity.
        /// </summary>
        public static GateElement.TicketPriority ToTicketPriority(CoreTicketPriority coreElementTicketPriority)
        {
            switch (coreElementTicketPriority)
            {
                case CoreTicketPriority.None:
                    return GateElement.TicketPriority.None;
                case CoreTicketPriority.Low:
                    return GateElement.TicketPriority.Low;
                case CoreTicketPriority.Medium:
                    return GateElement.TicketPriority.Medium;
                case CoreTicketPriority.High:
                    return GateElement.TicketPriority.High;
                case CoreTicketPriority.Maximum:
                    return GateElement.TicketPriority.Maximum;
                default:
                    throw new ArgumentOutOfRangeException("coreElementTicketPriority", coreElementTicketPriority, null);
            }
        }

        /// <summary>
        /// Reverse of ToTicketPriority. An unlisted priority throws instead of being clamped to the
        /// nearest level.
        /// </summary>
        public static CoreTicketPriority FromTicketPriority(GateElement.TicketPriority apiTicketPriority)
        {
            switch (apiTicketPriority)
            {
                case GateElement.TicketPriority.None:
                    return CoreTicketPriority.None;
                case GateElement.TicketPriority.Low:
                    return CoreTicketPriority.Low;
                case GateElement.TicketPriority.Medium:
                    return CoreTicketPriority.Medium;
                case GateElement.TicketPriority.High:
                    return CoreTicketPriority.High;
                case GateElement.TicketPriority.Maximum:
                    return CoreTicketPriority.Maximum;
                default:
                    throw new ArgumentOutOfRangeException("apiTicketPriority", apiTicketPriority, null);
            }
        }

        /// <summary>
        /// Maps all seven core ticket statuses to the gate statuses of the same name. None is
        /// accepted as a status, and any other value throws.
        /// </summary>
        public static GateElement.TicketStatus ToTicketStatus(CoreTicketStatus coreElementTicketStatus)
        {
            switch (coreElementTicketStatus)
            {
                case CoreTicketStatus.None:
                    return GateElement.TicketStatus.None;
                case CoreTicketStatus.Inactive:
                    return GateElement.TicketStatus.Inactive;
                case CoreTicketStatus.Canceled:
                    return GateElement.TicketStatus.Canceled;
                case CoreTicketStatus.Active:
                    return GateElement.TicketStatus.Active;
                case CoreTicketStatus.Returned:
                    return GateElement.TicketStatus.Returned;
                case CoreTicketStatus.Rejected:
                    return GateElement.TicketStatus.Rejected;
                case CoreTicketStatus.Completed:
                    return GateElement.TicketStatus.Completed;
                default:
                    throw new ArgumentOutOfRangeException("coreElementTicketStatus", coreElementTicketStatus, null);
            }
        }

        /// <summary>
        /// Reverse of ToTicketStatus. Both switches must list the same seven members for a round
        /// trip to return the starting value.
        /// </summary>
        public static CoreTicketStatus FromTicketStatus(GateElement.TicketStatus apiTicketStatus)
        {
            switch (apiTicketStatus)
            {
                case GateElement.TicketStatus.None:
                    return CoreTicketStatus.None;
                case GateElement.TicketStatus.Inactive:
                    return CoreTicketStatus.Inactive;
                case GateElement.TicketStatus.Canceled:
                    return CoreTicketStatus.Canceled;
                case GateElement.TicketStatus.Active:
                    return CoreTicketStatus.Active;
                case GateElement.TicketStatus.Returned:
                    return CoreTicketStatus.Returned;
                case GateElement.TicketStatus.Rejected:
                    return CoreTicketStatus.Rejected;
                case GateElement.TicketStatus.Completed:
                    return CoreTicketStatus.Completed;
                default:
                    throw new ArgumentOutOfRangeException("apiTicketStatus", apiTicketStatus, null);
            }
        }

        /// <summary>
        /// Maps a core transaction result to the gate result. Undefined is a valid member and
        /// passes through. The member name Commited is spelled the same on both sides and must stay
        /// matched.
        /// </summary>
        public static GateElement.TransactionRecordsGroupResult ToTransactionRecordsGroupResult(this CoreTransactionResult coreElementTransactionRecordsGroupResult)
        {
            switch (coreElementTransactionRecordsGroupResult)
            {
                case CoreTransactionResult.Undefined:
                    return GateElement.TransactionRecordsGroupResult.Undefined;
                case CoreTransactionResult.Commited:
                    return GateElement.TransactionRecordsGroupResult.Commited;
                case CoreTransactionResult.RolledBack:
                    return GateElement.TransactionRecordsGroupResult.RolledBack;
                default:
                    throw new ArgumentOutOfRangeException("coreElementTransactionRecordsGroupResult", coreElementTransactionRecordsGroupResult, null);
            }
        }

        /// <summary>
        /// Reverse of ToTransactionRecordsGroupResult over Undefined, Commited and RolledBack.
        /// </summary>
        public static CoreTransactionResult FromTransactionRecordsGroupResult(this GateElement.TransactionRecordsGroupResult apiTransactionRecordsGroupResult)
        {
            switch (apiTransactionRecordsGroupResult)
            {
                case GateElement.TransactionRecordsGroupResult.Undefined:
                    return CoreTransactionResult.Undefined;
                case GateElement.TransactionRecordsGroupResult.Commited:
                    return CoreTransactionResult.Commited;
                case GateElement.TransactionRecordsGroupResult.RolledBack:
                    return CoreTransactionResult.RolledBack;
                default:
                    throw new ArgumentOutOfRangeException("apiTransactionRecordsGroupResult", apiTransactionRecordsGroupResult, null);
            }
        }

        /// <summary>
        /// Builds the gate filter set flag by flag, starting from None. Core ClassId maps to gate
        /// ClassIdentifier, and every other flag maps by name. Core bits with no test here are
        /// silently dropped.
        /// </summary>
        public static GateElement.TreeFilterOptions ToTreeFilterOptions(this CoreTreeFilterOptions coreElementTreeFilterOptions)
        {
            GateElement.TreeFilterOptions treeFilterOptions = GateElement.TreeFilterOptions.None;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.Name))
                treeFilterOptions |= GateElement.TreeFilterOptions.Name;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.Description))
                treeFilterOptions |= GateElement.TreeFilterOptions.Description;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.Code))
                treeFilterOptions |= GateElement.TreeFilterOptions.Code;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.AbsoluteCode))
                treeFilterOptions |= GateElement.TreeFilterOptions.AbsoluteCode;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.ClassId))
                treeFilterOptions |= GateElement.TreeFilterOptions.ClassIdentifier;
            if (coreElementTreeFilterOptions.HasFlag(CoreTreeFilterOptions.Name))
                treeFilterOptions |= GateElement.TreeFilterOptions.Name;
            return treeFilterOptions;
        }

        /// <summary>
        /// Mirror of ToTreeFilterOptions. Gate ClassIdentifier maps back to core ClassId, and
        /// untested bits are dropped rather than rejected. A None input returns None.
        /// </summary>
        public static CoreTreeFilterOptions FromTreeFilterOptions(this GateElement.TreeFilterOptions apiTreeFilterOptions)
        {
            CoreTreeFilterOptions treeFilterOptions = CoreTreeFilterOptions.None;
            if (apiTreeFilterOptions.HasFlag(GateElement.TreeFilterOptions.Name))
                treeFilterOptions |= CoreTreeFilterOptions.Name;
            if (apiTreeFilterOptions.HasFlag(GateElement.TreeFilterOptions.Description))
                treeFilterOptions |= CoreTreeFilterOptions.Description;
            if (apiTreeFilterOptions.HasFlag(GateElement.TreeFilterOptions.Code))
                treeFilterOptions |= CoreTreeFilterOptions.Code;
            if (apiTreeFilterOptions.HasFlag(GateElement.TreeFilterOptions.AbsoluteCode))
                treeFilterOptions |= CoreTreeFilterOptions.AbsoluteCode;
            if (apiTreeFilterOptions.HasFlag(GateElement.TreeFilterOptions.ClassIdentifier))
                treeFilterOptions |= CoreTreeFilterOptions.ClassId;
            if (apiTreeFilterOptions.HasFlag(GateElement.TreeFilterOptions.Name))
                treeFilterOptions |= CoreTreeFilterOptions.Name;
            return treeFilterOptions;
        }

        /// <summary>
        /// Converts a core user status to the gate status. Only Normal, Blocked and Dismissed are
        /// accepted, and anything else throws ArgumentOutOfRangeException.
        /// </summary>
        public static GateElement.UserStatus ToUserStatus(this CoreUserStatus coreElementUserStatus)
        {
            switch (coreElementUserStatus)
            {
                case CoreUserStatus.Normal:
                    return GateElement.UserStatus.Normal;
                case CoreUserStatus.Blocked:
                    return GateElement.UserStatus.Blocked;
                case CoreUserStatus.Dismissed:
                    return GateElement.UserStatus.Dismissed;
                default:
                    throw new ArgumentOutOfRangeException("coreElementUserStatus", coreElementUserStatus, null);
            }
        }
    }
}
