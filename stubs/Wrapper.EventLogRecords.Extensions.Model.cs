// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model
{
    public interface IEventRecord : IModelObject
    {
        string Message { get; }
        EventRecordTypes Type { get; }
        DateTime DateTime { get; }
        int LoggedObjectId { get; }
        short LoggedTypeId { get; }
        IModelObject LoggedObject { get; }
        IModelObject Reference { get; }
    }

    public interface IRecordWithUser
    {
        IUser User { get; }
    }

    public interface IRecordWithResult
    {
        TransactionResultTypes Result { get; }
    }

    public interface IRecordsGroup : IModelObject
    {
        IModelCollection<ITimedRecordsGroup> Children { get; }
        IModelCollection<IEventRecord> EventRecords { get; }
    }

    public interface ITimedRecordsGroup : IRecordsGroup
    {
        DateTime OpeningDateTime { get; }
        DateTime ClosingDateTime { get; set; }
    }

    public interface ISessionRecordsGroup : ITimedRecordsGroup, IRecordWithUser, IDeleteable
    {
        string ModuleName { get; }
        string MachineName { get; }
        SessionResultTypes SessionResult { get; set; }
        IModelCollection<ITransactionRecordsGroup> TransactionRecordsGroups { get; }
    }

    public interface ITransactionRecordsGroup : ITimedRecordsGroup, IRecordWithUser, IRecordWithResult, IDeleteable
    {
        string Name { get; }
        TransactionResultTypes TransactionResult { get; set; }
        IModelCollection<ITransactionRecordsGroup> TransactionRecordsGroups { get; }
    }

    public interface IEventLogRoot : IRecordsGroup
    {
        int AutoClearHistoryStorageTimeInDays { get; set; }
        bool IsLoggingEnabledGlobal { get; set; }
        bool IsAutoClearEnabled { get; set; }
        void ClearLog();
        IEnumerable<IEventRecord> FindEventRecordsContainsMessage(string message);
        IEnumerable<IEventRecord> FindEventRecordsContainsMessage(string message, DateTime startDateTime, DateTime finishDateTime);
    }

    // The records registry: the event loggers write their groups and records into it.
    public interface IEventLogRecordsModelRegistry : IModelRegistry
    {
        IEventLogRoot EventLogRoot { get; }
        void Update();
        ISessionRecordsGroup CreateSessionRecordsGroup(IEventLogRoot root, string moduleName, string machineName, int userId, short userTypeId, DateTime openingDateTime, DateTime closingDateTime, SessionResultTypes result);
        ITransactionRecordsGroup CreateTransactionRecordsGroup(ITimedRecordsGroup parent, DateTime openingDateTime, DateTime closingDateTime, TransactionResultTypes result);
        IEventRecord CreateEventRecord(ITimedRecordsGroup parent, string message, DateTime dateTime, int loggedObjectId, short loggedTypeId, EventRecordTypes type, Guid referenceId);
    }

    public enum EventKind
    {
        AccessControlConceptRightAdded, AccessControlConceptRightAddingFailed,
        AccessControlConceptRightOverridingAllowed, AccessControlConceptRightOverridingAllowingFailed,
        AccessControlConceptRightOverridingDenied, AccessControlConceptRightOverridingDenyingFailed,
        AccessControlConceptRightRemoved, AccessControlConceptRightRemovingFailed, AccessControlConceptRightSetting,
        AccessControlConceptRightSettingFailed, AccessControlRightAdded, AccessControlRightAdding,
        AccessControlRightAddingFailed, AccessControlRightRemoved, AccessControlRightRemoving,
        AccessControlRightRemovingFailed, AccessControlRightSetting, AccessControlRightSettingFailed,
        AddAppointedConceptForLinkDefinition, AddAppointedConceptForLinkDefinitionWithError, AddDynamicProperty,
        AddDynamicPropertyException, AddOwnContractFinishedWithError, AddOwnContractStarted,
        AddViewViewpointGroupConceptRight, AddViewViewpointGroupConceptRightError, AddViewpointFactoryTableError,
        AddViewpointFactoryTableRowError, AddedDinamicProperty, AddedExtraPlacement, AddedOwnContract,
        AddingAppointedFormula, AddingAppointedFormulaWithException,
        AddingDynamicPropertyQualifierNameContractNameForObjectIdObjectTypeIdObjectName,
        AddingGroupToConceptNotSucceed, AddingGroupToConceptSucceed, AppointFormulaFinishedWithError,
        AppointFormulaStarted, AppointedConceptAdd, AppointedConceptAddWithException,
        AppointedConceptPropertyChanging, AppointedConceptPropertyChangingWithException, AppointedConceptRemove,
        AppointedConceptRemoveWithException, AssignedRelatedDocumentToElement, AssignedRelatedViewpointToElement,
        CatalogCreated, CatalogCreationError, ChangeFormulaFinishedWithError, ChangeFormulaStarted,
        ChangeFormulaToPropertyFinishedWithError, ChangeFormulaToPropertyStarted, ChangePropertyValueOfViewpoint,
        ChangePropertyValueOfViewpointException, ChangeUnitOfMeasureOfPropertyOfViewpoint,
        ChangeUnitOfMeasureOfPropertyOfViewpointException, ChangedItemProperty, ChangedItemPropertyWithoutValues,
        ChangedProperty, ChangedPropertyMeasureUnit, ChangedPropertyValue, ChangedPropertyValueAndMeasureUnit,
        ChangingAppointedConceptPropertyNotSucceed, ChangingAppointedConceptPropertySucceed,
        ChangingAppointedFormula, ChangingAppointedFormulaWithException,
        ChangingPropertyValueForObjectIdObjectTypeIdObjectNameFromValueTo,
        ChangingPropertyValueForObjectIdObjectTypeIdObjectNameWithoutValues, ComparingConditionDefinitionCreated,
        ComparingConditionDefinitionCreationError, ComparingConditionDefinitionDeleted,
        ComparingConditionDefinitionDeletionError, ComparingConditionDefinitionEndPropertyAdded,
        ComparingConditionDefinitionEndPropertyAddingError, ComparingConditionDefinitionEndPropertyRemoved,
        ComparingConditionDefinitionEndPropertyRemovingError, ComparingConditionDefinitionPropertyChanged,
        ComparingConditionDefinitionPropertyChangingError, ConceptCreated, ConceptCreationError, ConceptDeleted,
        ConceptDeletionError, ConceptPropertyChanged, ConceptPropertyChangedWithoutValues,
        ConceptPropertyChangingError, ConceptPropertyChangingWithoutValuesError, ConceptPropertySourceAdded,
        ConceptPropertySourceAddingError, ConceptPropertySourcePropertyChanged,
        ConceptPropertySourcePropertyChangingError, ConceptPropertySourceRemoved, ConceptPropertySourceRemovingError,
        ConnectingDocumentToGroupNotSucceed, ConnectingDocumentToGroupSucceed, CopiedItem, CopyViewpoint,
        CopyViewpointException, Copying, CopyingCommandGroup, CopyingCommandGroupExceptional, CopyingWithException,
        CreateMeasureEntity, CreateMeasureUnit, CreateOneToManyLinkInstance, CreateOneToManyLinkInstanceWithError,
        CreateOneToOneLinkInstance, CreateOneToOneLinkInstanceWithError, CreateViewpoint, CreateViewpointException,
        CreateViewpointTableDefinition, CreateViewpointTableDefinitionException, CreatedItem, CreatingCommandGroup,
        CreatingCommandGroupExceptional, CreatingDocumentGroup, CreatingDocumentGroupWithException,
        CreatingLinkDefinition, CreatingLinkDefinitionWithError, DefaultMeasureUnitForAllValuesSet,
        DefaultMeasureUnitForAllValuesSettingError, DeleteLinkDefinition, DeleteLinkDefinitionWithError,
        DeleteMeasureEntity, DeleteMeasureUnit, DeleteOneToManyLinkInstance, DeleteOneToManyLinkInstanceWithError,
        DeleteOneToOneLinkInstance, DeleteOneToOneLinkInstanceWithError, DeleteViewpoint, DeleteViewpointException,
        DeleteViewpointTableDefinition, DeleteViewpointTableDefinitionException, DeletedItem, DeletedOwnContract,
        Deleting, DeletingCommandGroup, DeletingCommandGroupExceptional, DeletingGroupFromConceptCompleted,
        DeletingGroupFromConceptError, DeletingWithException, DepartmentCreated, DepartmentDeleted, DepartmentMoved,
        DerealizeContractOfViewpoint, DerealizeContractOfViewpointException, DocumentAddingDynamicProperty,
        DocumentAddingDynamicPropertyError, DocumentContractDerealizing, DocumentContractDerealizingError,
        DocumentContractRealizing, DocumentContractRealizingError, DocumentCopying, DocumentCopyingError,
        DocumentCreating, DocumentCreatingError, DocumentDeleting, DocumentDeletingError,
        DocumentGroupAddCharacteristicsPropertyRight, DocumentGroupAddCharacteristicsPropertyRightError,
        DocumentGroupAddCharacteristicsPropertyRightLevel, DocumentGroupAddCharacteristicsPropertyRightLevelError,
        DocumentGroupAddRight, DocumentGroupAddRightError, DocumentGroupAllowOverrideCharacteristicsPropertyRight,
        DocumentGroupAllowOverrideCharacteristicsPropertyRightError, DocumentGroupAllowOverrideRight,
        DocumentGroupAllowOverrideRightError, DocumentGroupPreventOverridingCharacteristicsPropertyRight,
        DocumentGroupPreventOverridingCharacteristicsPropertyRightError, DocumentGroupPreventOverridingRight,
        DocumentGroupPreventOverridingRightError, DocumentGroupRemoveCharacteristicsPropertyRight,
        DocumentGroupRemoveCharacteristicsPropertyRightError, DocumentMoving, DocumentMovingError,
        DocumentPropertyEditing, DocumentPropertyEditingError, DocumentPropertyEditingWithoutValues,
        DocumentPropertyEditingWithoutValuesError, DocumentPropertyValueChangingError,
        DocumentPropertyValueChangingMultipleValues, DocumentPropertyValueChangingSingleValue,
        DocumentPropertyValueChangingWithoutValues, DocumentPropertyValueEvaluating,
        DocumentPropertyValueEvaluatingWithoutValues, DocumentSettingFormulaToProperty,
        DocumentSettingFormulaToPropertyError, DocumentSettingUsePropertyValue, DocumentSettingUsePropertyValueError,
        EditLinkDefinitionEndProperty, EditLinkDefinitionEndPropertyWithError,
        EditLinkDefinitionEndPropertyWithoutValues, EditLinkDefinitionEndPropertyWithoutValuesWithError,
        EditLinkDefinitionProperty, EditLinkDefinitionPropertyWithError, EditLinkDefinitionPropertyWithoutValues,
        EditLinkDefinitionPropertyWithoutValuesWithError, EditPropertyOfViewpoint, EditPropertyOfViewpointException,
        EditingCommandAppointedConceptAdding, EditingCommandAppointedConceptAddingExceptional,
        EditingCommandAppointedConceptPropertyChanging, EditingCommandAppointedConceptPropertyChangingExceptional,
        EditingCommandAppointedConceptRemoving, EditingCommandAppointedConceptRemovingExceptional,
        EditingCommandAppointedFormulaAdding, EditingCommandAppointedFormulaAddingExceptional,
        EditingCommandAppointedFormulaChanging, EditingCommandAppointedFormulaChangingExceptional,
        EditingCommandAppointedFormulaRemoving, EditingCommandAppointedFormulaRemovingExceptional,
        EditingCommandProperty, EditingCommandPropertyExceptional, EditingCommandPropertyWithoutValues,
        EditingCommandPropertyWithoutValuesExceptional, ElementCopying, ElementCopyingError, ElementFactoryCreating,
        ElementFactoryCreatingError, ElementFactoryDeleting, ElementFactoryDeletingError,
        ElementFactoryTableCreating, ElementFactoryTableCreatingError, ElementFactoryTableDeleting,
        ElementFactoryTableDeletingError, ElementFactoryTableRowCreating, ElementFactoryTableRowCreatingError,
        ElementFactoryTableRowDeleting, ElementFactoryTableRowDeletingError,
        ErrorAddingDynamicPropertyQualifierNameContractNameForObjectIdObjectTypeIdObjectName,
        ErrorAddingRoleInPosition, ErrorAddingUserInPosition, ErrorChangingPermissionForRole,
        ErrorChangingPropertyValue, ErrorChangingPropertyValueForObjectIdObjectTypeIdObjectNameFromValueTo,
        ErrorChangingPropertyValueForObjectIdObjectTypeIdObjectNameWithoutValues,
        ErrorChangingPropertyValueWithoutValues, ErrorChangingValueInDepartment, ErrorChangingValueInPermission,
        ErrorChangingValueInPermissionWithoutValues, ErrorChangingValueInPosition, ErrorCopyingGroupForPropDef,
        ErrorCreatingDepartment, ErrorCreatingGroupForPropDef, ErrorCreatingMeasureEntity, ErrorCreatingMeasureUnit,
        ErrorCreatingPermission, ErrorCreatingPosition, ErrorDeleteMeasureEntity, ErrorDeleteMeasureUnit,
        ErrorDeletingDepartment, ErrorDeletingGroupForPropDef, ErrorDeletingPermission, ErrorDeletingPosition,
        ErrorDeletingRoleInPosition, ErrorDeletingUserInPosition, ErrorDocumentPropertyValueEvaluating,
        ErrorEvaluatingValueOfPropertyQualifierForObjectIdObjectTypeIdObjectName,
        ErrorFormulaSettingToPropertyForObjectIdObjectTypeIdObjectNameFromNameToNameOnContractNameContractNameObject,
        ErrorFormulaUsePropertyValueSettingFromNameToNameToPropertyQualifierNameOnContractNameForObjectIdObjectTypeIdObjectName,
        ErrorInFileAdding, ErrorInFileAddingDynamicProperty, ErrorInFileDeleting, ErrorInFileDerealizingOwnContract,
        ErrorInFilePropertyEditing, ErrorInFilePropertyEditingWithoutValues, ErrorInFilePropertyValueChanging,
        ErrorInFilePropertyValueChangingWithoutValues, ErrorInFilePropertyValueEvaluating,
        ErrorInFileRealizingOwnContract, ErrorInFileSettingFormulaToProperty,
        ErrorInFileSettingUsePropertyValueForEvaluationOfProperty, ErrorMovingDepartment, ErrorMovingGroupForPropDef,
        ErrorMovingPosition, ErrorOnAddingDinamicProperty, ErrorOnAddingExtraPlacement, ErrorOnAddingOwnContract,
        ErrorOnAssigningRelatedDocumentElement, ErrorOnAssigningRelatedViewpointToElement,
        ErrorOnChangingItemProperty, ErrorOnChangingItemPropertyWithoutValues, ErrorOnCopyingItem,
        ErrorOnCreatingItem, ErrorOnDeletingItem, ErrorOnDeletingOwnContract, ErrorOnEvaluatingPropertyValue,
        ErrorOnMovingItem, ErrorOnRemovingExtraPlacement, ErrorOnRemovingRelatedDocumentFromElement,
        ErrorOnRemovingRelatedViewpointFromElement, ErrorOnSettingFormulaToProperty,
        ErrorOnSettingUsePropertyValueForEvaluationOfProperty, ErrorOwnContractProperties,
        ErrorOwnContractPropertiesDerealizingMethod, ErrorPropertyMeasureEntityChanging,
        ErrorPropertyMeasureEntityChangingWithoutValues, ErrorPropertyMeasureUnitChanging,
        ErrorPropertyMeasureUnitChangingWithoutValues, EvaluateValueOfPropertyOfViewpoint,
        EvaluateValueOfPropertyOfViewpointException, EvaluateValueOfPropertyOfViewpointWithoutValues,
        EvaluatedPropertyValue, EvaluatedPropertyValueToStrings,
        EvaluationValueOfPropertyQualifierForObjectIdObjectTypeIdObjectNameFromOldValueToNew,
        EvaluationValueOfPropertyQualifierForObjectIdObjectTypeIdObjectNameWithoutValues, ExclusiveStateReset,
        ExclusiveStateResettingError, ExclusiveStateSet, ExclusiveStateSettingError, FGCopyingErrorEventKind,
        FGCopyingEventKind, FGCreatingErrorEventKind, FGCreatingEventKind, FGDeletingErrorEventKind,
        FGDeletingEventKind, FGMovingErrorEventKind, FGMovingEventKind, FileAdding, FileAddingDynamicProperty,
        FileDeleting, FileDerealizingOwnContract, FilePropertyEditing, FilePropertyEditingWithoutValues,
        FilePropertyValueChanging, FilePropertyValueChangingWithoutValues, FilePropertyValueEvaluating,
        FilePropertyValueEvaluatingWithoutValues, FileRealizingOwnContract, FileSettingFormulaToProperty,
        FileSettingUsePropertyValueForEvaluationOfProperty, FormulaCreatingErrorEventKind, FormulaCreatingEventKind,
        FormulaDeletingErrorEventKind, FormulaDeletingEventKind, FormulaEvaluationForAllCompletedEventKind,
        FormulaEvaluationForAllErrorEventKind, FormulaEvaluationForAllStartedEventKind, FormulaMovingErrorEventKind,
        FormulaMovingEventKind, FormulaPropertyEditingErrorEventKind, FormulaPropertyEditingEventKind,
        FormulaPropertyWithoutValuesEditingErrorEventKind, FormulaPropertyWithoutValuesEditingEventKind,
        FormulaSettingToPropertyForObjectIdObjectTypeIdObjectNameFromNameToNameOnContractNameContractNameObject,
        FormulaUsePropertyValueSettingFromNameToNameToPropertyQualifierNameOnContractNameForObjectIdObjectTypeIdObjectName,
        General, GrouMoving, GrouMovingError, GroupConceptRightAdded, GroupConceptRightAdding_Error,
        GroupConceptRightRemoved, GroupConceptRightRemoving_Error, GroupConceptRoleRightAssigned,
        GroupConceptRoleRightAssigning_Error, GroupConceptRoleRightExcluded, GroupConceptRoleRightExcluding_Error,
        GroupConceptRoleRightIncluded, GroupConceptRoleRightIncluding_Error, GroupCreating, GroupCreatingError,
        GroupDeletning, GroupDeletningError, GroupForPropDefCopied, GroupForPropDefCreated, GroupForPropDefDeleted,
        GroupForPropDefMoved, GroupPropertyAdding, GroupPropertyAddingWithError, GroupPropertyEditingError,
        GroupPropertyEditingFinishedWithError, GroupPropertyEditingStarted, GroupPropertyEditingStartedWithoutValues,
        GroupPropertyEvaluated, GroupPropertyEvaluatedWithoutValues, GroupPropertyNotEvaluated,
        GroupPropertyValueChanging, GroupPropertyValueChangingError, GroupPropertyValueChangingItem,
        GroupPropertyValueChangingItem2, GroupRecusivePropertyEvaluatingFinished,
        GroupRecusivePropertyEvaluatingFinishedWithError, GroupRecusivePropertyEvaluatingStarted,
        GroupRoleRightAsigned, GroupRoleRightAsigning_Error, GroupRoleRightExcluded, GroupRoleRightExcluding_Error,
        GroupRoleRightIncluded, GroupRoleRightIncluding_Error, GroupSettingFormulaUsingFinishedWithError,
        GroupSettingFormulaUsingStarted, IsUniqueChanged, IsUniqueChangingError, LinkDefEndAddingLinkScope,
        LinkDefEndAddingLinkScopeWithError, LinkDefEndRemovingLinkScope, LinkDefEndRemovingLinkScopeWithError,
        LinkDefEndScopeAddingProperty, LinkDefEndScopeAddingPropertyWithError, LinkDefEndScopeRemovingProperty,
        LinkDefEndScopeRemovingPropertyWithError, LinkDefGroupClassificationMoved,
        LinkDefGroupClassificationMoving_Error, LinkDefGroupCopied, LinkDefGroupCopying_Error, LinkDefGroupCreated,
        LinkDefGroupCreating_Error, LinkDefGroupDeleted, LinkDefGroupDeleting_Error, LinkDefGroupPropertyModified,
        LinkDefGroupPropertyModifiedWithoutValues, LinkDefGroupPropertyModifyingWithoutValues_Error,
        LinkDefGroupPropertyModifying_Error, MoveLinkDefinitionInGroup, MoveLinkDefinitionInGroupWithError,
        MoveViewpointInCatalogTree, MoveViewpointInCatalogTreeException, MovedItem, Moving, MovingCommandGroup,
        MovingCommandGroupExceptional, MovingWithException, MultiCatalogItemAddingInGroupFinishedWithError,
        MultiCatalogItemAddingInGroupStarted, MultiCatalogItemRemovingInGroup,
        MultiCatalogItemRemovingInGroupWithError, MultiClassificationElementAdding,
        MultiClassificationElementAddingWithException, MultiClassificationElementRemoving,
        MultiClassificationElementRemovingWithException, OverriddenViewViewpointGroupConceptRightGranted,
        OverriddenViewViewpointGroupConceptRightRevoked, OverrideViewViewpointGroupConceptRightGrantingError,
        OverrideViewViewpointGroupConceptRightRevocationError, OwnContractProperties,
        OwnContractPropertiesDerealizingMethod, PGInfoEditingErrorEventKind, PGInfoEditingEventKind,
        PGInfoWithoutValuesEditingErrorEventKind, PGInfoWithoutValuesEditingEventKind, PermissionCreated,
        PermissionDeleted, PermissionForRoleChanged, PositionCreated, PositionDeleted, PositionMoved,
        PropertiesEvaluationGroupExceptional, PropertiesEvaluationGroupFinished, PropertiesEvaluationGroupStarted,
        PropertyDefinitionBoolEnumItemAdded, PropertyDefinitionBoolEnumItemAddedError,
        PropertyDefinitionBoolEnumItemRemoved, PropertyDefinitionBoolEnumItemRemovedError, PropertyDefinitionCreated,
        PropertyDefinitionCreatedError, PropertyDefinitionDeleted, PropertyDefinitionDeletedError,
        PropertyDefinitionMeasureUnitChanged, PropertyDefinitionMeasureUnitChangedFinished,
        PropertyDefinitionMeasureUnitChangedFinishedError, PropertyDefinitionMoved, PropertyDefinitionMovedError,
        PropertyDefinitionPropertyEdited, PropertyDefinitionPropertyEditedError,
        PropertyDefinitionPropertyEditedWithoutValues, PropertyDefinitionPropertyEditedWithoutValuesError,
        PropertyDefinitionRowAdded, PropertyDefinitionRowAddedError, PropertyDefinitionRowChanged,
        PropertyDefinitionRowChangedError, PropertyDefinitionRowRemoved, PropertyDefinitionRowRemovedError,
        PropertyDefinitionTypeChanged, PropertyDefinitionTypeChangedError, PropertyEditing,
        PropertyEditingWithException, PropertyEditingWithoutValues, PropertyEditingWithoutValuesWithException,
        PropertyMeasureEntityChanged, PropertyMeasureEntityChangedWithoutValues, PropertyMeasureUnitChanged,
        PropertyMeasureUnitChangedWithoutValues, PropertyValueChanged, PropertyValueChangedWithoutValues,
        RealizeContractOfViewpoint, RealizeContractOfViewpointException, RecursivePropertyEvaluatingEnd,
        RecursivePropertyEvaluatingStart, RecursivePropertyEvaluatingWithException, ReferenceAssignedRoleAdminAdded,
        ReferenceAssignedRoleAdminAdding, ReferenceAssignedRoleAdminAddingError, ReferenceAssignedRoleAdminRemoved,
        ReferenceAssignedRoleAdminRemoving, ReferenceAssignedRoleAdminRemovingError, ReferenceCopied,
        ReferenceCopyingError, ReferenceCreated, ReferenceCreationError, ReferenceDeleted, ReferenceDeletionError,
        ReferencePropertyChanged, ReferencePropertyChangedWithoutValues, ReferencePropertyChangingError,
        ReferencePropertyChangingWithoutValuesError, RemoveAppointedConceptForLinkDefinition,
        RemoveAppointedConceptForLinkDefinitionWithError, RemoveOwnContractStarted, RemoveOwnContractWithError,
        RemoveViewViewpointGroupConceptRight, RemoveViewViewpointGroupConceptRightError, RemovedExtraPlacement,
        RemovedRelatedDocumentFromElement, RemovedRelatedViewpointFromElement, RemovingAppointedFormula,
        RemovingAppointedFormulaWithException, RestrictedListCreated, RestrictedListCreationError,
        RestrictedListDeleted, RestrictedListDeletionError, RestrictedListForMetadataValueChanged,
        RestrictedListForMetadataValueChangingError, RestrictedListForReferenceValueChanged,
        RestrictedListForReferenceValueChangingError, RestrictedListForRoleValueChanged,
        RestrictedListForRoleValueChangingError, RestrictedListPropertyChanged,
        RestrictedListPropertyChangedWithoutValues, RestrictedListPropertyChangingError,
        RestrictedListPropertyChangingWithoutValuesError, RoleCreated, RoleCreationError, RoleDeleted,
        RoleDeletionError, RoleInPositionAdded, RoleInPositionDeleted, RolePropertyChanged,
        RolePropertyChangingError, ScopeEditLinkDefinitionEndBasicProperty,
        ScopeEditLinkDefinitionEndBasicPropertyWithoutValues, ScopeEditLinkDefinitionEndProperty,
        ScopeEditLinkDefinitionEndPropertyWithoutValues, ScopeIntersectionChangingLinkDefinitionEndScope,
        ScopeIntersectionChangingLinkDefinitionEndScopeWithError, SetFormulaToProperty,
        SetFormulaToPropertyOfViewpoint, SetFormulaToPropertyOfViewpointException,
        SetUseFormulaValueForEvaluationPropertyValue, SetUseFormulaValueForEvaluationPropertyValueException,
        SetUsePropertyValueForEvaluationOfProperty, SimilarCharactersPropertyChanged,
        SimilarCharactersPropertyChangingError, SimilarCharactersTablePropertyChanged,
        SimilarCharactersTablePropertyChangingError, StorageBkChanged, StorageBkChangingError,
        TablePropertySourceAdded, TablePropertySourceAddingError, UnappointFormulaFinishedWithError,
        UnappointFormulaStarted, UnlinkingDocumentToGroupNotSucceed, UnlinkingDocumentToGroupSucceed,
        UserAddedToRole, UserAddingToRoleError, UserCreated, UserCreationError, UserDeleted, UserDeletionError,
        UserInPositionAdded, UserInPositionDeleted, UserPasswordChanged, UserPasswordChangingError,
        UserPropertyChanged, UserPropertyChangedWithoutValues, UserPropertyChangingError,
        UserPropertyChangingWithoutValuesError, UserRemovedFromRole, UserRemovingFromRoleError,
        ValueChangedInDepartment, ValueChangedInPermission, ValueChangedInPermissionWithoutValues,
        ValueChangedInPosition, ViewGrantOverridingRightError, ViewOverridenRightGranted, ViewOverridenRightRevoked,
        ViewPointCatalogSecurityRightAddFinish, ViewPointCatalogSecurityRightAddStart,
        ViewPointCatalogSecurityRightErrorAdd, ViewPointCatalogSecurityRightErrorRemove,
        ViewPointCatalogSecurityRightErrorSet, ViewPointCatalogSecurityRightRemoveFinish,
        ViewPointCatalogSecurityRightRemoveStart, ViewPointCatalogSecurityRightSetFinish,
        ViewRevokeOverridingRightError, ViewRightLevelChangeError, ViewRightLevelChanged,
        ViewViewpointGroupConceptRightLevelChangeError, ViewViewpointGroupConceptRightLevelChanged,
        ViewpointCatalogConceptRightAdded, ViewpointCatalogConceptRightAddedError,
        ViewpointCatalogConceptRightOverridingFalse, ViewpointCatalogConceptRightOverridingFalseError,
        ViewpointCatalogConceptRightOverridingTrue, ViewpointCatalogConceptRightOverridingTrueError,
        ViewpointCatalogConceptRightRemoved, ViewpointCatalogConceptRightRemovedError,
        ViewpointCatalogConceptRightSetting, ViewpointCatalogConceptRightSettingError, ViewpointFactoryTableCreated,
        ViewpointFactoryTableDelete, ViewpointFactoryTableDeleteError, ViewpointFactoryTableRowCreated,
        ViewpointFactoryTableRowDelete, ViewpointFactoryTableRowDeleteError
    }

    // The in-memory event log: a root holding session groups, which hold transaction groups and records.
    public class EventLogRecordsModelRegistry : IEventLogRecordsModelRegistry
    {
        private readonly CommonModelRegistry _common;

        private EventLogRecordsModelRegistry(IObjectSpace eventLogObjectSpace, IObjectIdGenerator objectIdGenerator)
        {
            _common = new CommonModelRegistry(objectIdGenerator, eventLogObjectSpace.SubscriptionsManager);
            EventLogRoot = new EventLogRoot(_common);
        }

        public static IEventLogRecordsModelRegistry Create(IObjectSpace eventLogObjectSpace, IObjectIdGenerator objectIdGenerator) =>
            new EventLogRecordsModelRegistry(eventLogObjectSpace, objectIdGenerator);

        public IEventLogRoot EventLogRoot { get; }

        // The records live in memory only, so there is nothing to write back.
        public void Update() { }

        public IModelObject GetObject(CoreObjectIdentifier identifier) => _common.GetObject(identifier);

        public ISessionRecordsGroup CreateSessionRecordsGroup(IEventLogRoot root, string moduleName, string machineName, int userId, short userTypeId, DateTime openingDateTime, DateTime closingDateTime, SessionResultTypes result)
        {
            var group = new SessionRecordsGroup(_common, moduleName, machineName, userId, userTypeId, openingDateTime, closingDateTime, result);
            ((RecordsGroup)root).AddChild(group);
            return group;
        }

        public ITransactionRecordsGroup CreateTransactionRecordsGroup(ITimedRecordsGroup parent, DateTime openingDateTime, DateTime closingDateTime, TransactionResultTypes result)
        {
            var group = new TransactionRecordsGroup(_common, openingDateTime, closingDateTime, result);
            ((RecordsGroup)parent).AddChild(group);
            return group;
        }

        public IEventRecord CreateEventRecord(ITimedRecordsGroup parent, string message, DateTime dateTime, int loggedObjectId, short loggedTypeId, EventRecordTypes type, Guid referenceId)
        {
            var record = new EventRecord(_common, message, dateTime, loggedObjectId, loggedTypeId, type, referenceId);
            ((RecordsGroup)parent).AddRecord(record);
            return record;
        }
    }

    // A record points at the logged object by its type and object ids and at a reference by its id; the
    // user and the result are those of the groups it is written in.
    public class EventRecord : ModelObject, IEventRecord, IRecordWithUser, IRecordWithResult
    {
        private readonly Guid _referenceId;

        public EventRecord(CommonModelRegistry registry, string message, DateTime dateTime, int loggedObjectId, short loggedTypeId, EventRecordTypes type, Guid referenceId)
            : base(registry, "EventRecord")
        {
            Message = message;
            DateTime = dateTime;
            LoggedObjectId = loggedObjectId;
            LoggedTypeId = loggedTypeId;
            Type = type;
            _referenceId = referenceId;
        }

        public RecordsGroup Group { get; set; }
        public string Message { get; }
        public EventRecordTypes Type { get; }
        public DateTime DateTime { get; }
        public int LoggedObjectId { get; }
        public short LoggedTypeId { get; }

        public IModelObject LoggedObject => LoggedObjectId == 0
            ? null
            : Registry.SharedStores.Select(store => store.GetObject(CoreObjectIdentifier.Create(LoggedTypeId, LoggedObjectId))).FirstOrDefault(o => o != null);

        public IModelObject Reference => _referenceId == Guid.Empty
            ? null
            : Registry.SharedStores.SelectMany(store => store.GetObjects<Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IReference>())
                .FirstOrDefault(reference => reference.Id == _referenceId);

        public IUser User => (Group as TimedRecordsGroup)?.User;
        public TransactionResultTypes Result => (Group as TimedRecordsGroup)?.Result ?? TransactionResultTypes.Undefined;

        // The text a tree node shows for the record.
        public override string ToString() => Message;
    }

    public abstract class RecordsGroup : ModelObject, IRecordsGroup
    {
        protected RecordsGroup(CommonModelRegistry registry, string kind) : base(registry, kind)
        {
            Children = new ModelCollection<ITimedRecordsGroup>(registry.SubscriptionsManager);
            EventRecords = new ModelCollection<IEventRecord>(registry.SubscriptionsManager);
        }

        public RecordsGroup Parent { get; private set; }
        public IModelCollection<ITimedRecordsGroup> Children { get; }
        public IModelCollection<IEventRecord> EventRecords { get; }

        public virtual void AddChild(ITimedRecordsGroup child)
        {
            ((RecordsGroup)child).Parent = this;
            ((ModelCollection<ITimedRecordsGroup>)Children).Assign(Children.Append(child));
        }

        public void AddRecord(EventRecord record)
        {
            record.Group = this;
            ((ModelCollection<IEventRecord>)EventRecords).Assign(EventRecords.Append(record));
        }

        public IEnumerable<IEventRecord> AllEventRecords => EventRecords.Concat(Children.OfType<RecordsGroup>().SelectMany(c => c.AllEventRecords));

        protected override void OnDeleted()
        {
            foreach (var child in Children.ToList())
            {
                ((ModelObject)child).Delete();
            }
            foreach (var record in EventRecords.ToList())
            {
                ((ModelObject)record).Delete();
            }
            if (Parent != null)
            {
                ((ModelCollection<ITimedRecordsGroup>)Parent.Children).Assign(Parent.Children.Where(c => c != this));
                if (Parent is TimedRecordsGroup timedParent)
                {
                    ((ModelCollection<ITransactionRecordsGroup>)timedParent.TransactionRecordsGroups).Assign(timedParent.Children.OfType<ITransactionRecordsGroup>());
                }
            }
        }
    }

    public class EventLogRoot : RecordsGroup, IEventLogRoot
    {
        public EventLogRoot(CommonModelRegistry registry) : base(registry, "EventLogRoot") { }

        public int AutoClearHistoryStorageTimeInDays { get; set; }
        public bool IsLoggingEnabledGlobal { get; set; } = true;
        public bool IsAutoClearEnabled { get; set; }

        public void ClearLog()
        {
            foreach (var child in Children.ToList())
            {
                ((ModelObject)child).Delete();
            }
        }

        public IEnumerable<IEventRecord> FindEventRecordsContainsMessage(string message) =>
            AllEventRecords.Where(r => r.Message != null && r.Message.Contains(message ?? string.Empty, StringComparison.OrdinalIgnoreCase)).ToList();

        public IEnumerable<IEventRecord> FindEventRecordsContainsMessage(string message, DateTime startDateTime, DateTime finishDateTime) =>
            FindEventRecordsContainsMessage(message).Where(r => r.DateTime >= startDateTime && r.DateTime <= finishDateTime).ToList();
    }

    public abstract class TimedRecordsGroup : RecordsGroup, ITimedRecordsGroup
    {
        protected TimedRecordsGroup(CommonModelRegistry registry, string kind, DateTime openingDateTime, DateTime closingDateTime) : base(registry, kind)
        {
            OpeningDateTime = openingDateTime;
            ClosingDateTime = closingDateTime;
            TransactionRecordsGroups = new ModelCollection<ITransactionRecordsGroup>(registry.SubscriptionsManager);
        }

        public DateTime OpeningDateTime { get; }
        public DateTime ClosingDateTime { get; set; }
        public virtual IUser User => (Parent as TimedRecordsGroup)?.User;
        public virtual TransactionResultTypes Result => (Parent as TimedRecordsGroup)?.Result ?? TransactionResultTypes.Undefined;
        public IModelCollection<ITransactionRecordsGroup> TransactionRecordsGroups { get; }

        public override void AddChild(ITimedRecordsGroup child)
        {
            base.AddChild(child);
            ((ModelCollection<ITransactionRecordsGroup>)TransactionRecordsGroups).Assign(Children.OfType<ITransactionRecordsGroup>());
        }
    }

    // The user is kept by object id (and type id, when given) and looked up among the users of the model.
    public class SessionRecordsGroup : TimedRecordsGroup, ISessionRecordsGroup
    {
        private readonly int _userId;
        private readonly short _userTypeId;

        public SessionRecordsGroup(CommonModelRegistry registry, string moduleName, string machineName, int userId, short userTypeId, DateTime openingDateTime, DateTime closingDateTime, SessionResultTypes result)
            : base(registry, "SessionRecordsGroup", openingDateTime, closingDateTime)
        {
            ModuleName = moduleName;
            MachineName = machineName;
            _userId = userId;
            _userTypeId = userTypeId;
            SessionResult = result;
        }

        public string ModuleName { get; }
        public string MachineName { get; }
        public SessionResultTypes SessionResult { get; set; }
        public override string ToString() => $"{ModuleName} ({MachineName})";

        public override IUser User => _userId == 0
            ? null
            : Registry.SharedStores.SelectMany(store => store.GetObjects<IUser>())
                .FirstOrDefault(user => user.ObjectId == _userId && (_userTypeId == 0 || user.TypeId == _userTypeId));
    }

    public class TransactionRecordsGroup : TimedRecordsGroup, ITransactionRecordsGroup
    {
        public TransactionRecordsGroup(CommonModelRegistry registry, DateTime openingDateTime, DateTime closingDateTime, TransactionResultTypes result)
            : base(registry, "TransactionRecordsGroup", openingDateTime, closingDateTime)
        {
            TransactionResult = result;
        }

        public string Name => OpeningDateTime.ToString("s");
        public TransactionResultTypes TransactionResult { get; set; }
        public override TransactionResultTypes Result => TransactionResult;
        public override string ToString() => Name;
    }
}
