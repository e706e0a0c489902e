namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Тип объекта обертки 
/// </summary>
public enum ObjectType
{
    /// <summary>
    /// Неопределенный тип
    /// </summary>
    None,
    /// <summary>
    /// Пользователь
    /// </summary>
    User,
    /// <summary>
    /// Роль
    /// </summary>
    Role,
    /// <summary>
    /// Метакласс
    /// </summary>
    AbstractClass,
    /// <summary>
    /// Концепция
    /// </summary>
    Element,
    /// <summary>
    /// Категория единиц измерения
    /// </summary>
    MeasureEntity,
    /// <summary>
    /// Единица измерения
    /// </summary>
    MeasureUnit,
    /// <summary>
    /// Определение целочисленного свойства
    /// </summary>
    IntegerPropertyDefinition,
    /// <summary>
    /// Определение свойства вещественного типа
    /// </summary>
    DoublePropertyDefinition,
    /// <summary>
    /// Определение свойства строкового типа
    /// </summary>
    StringPropertyDefinition,
    /// <summary>
    /// Определение свойства логического типа
    /// </summary>
    BooleanPropertyDefinition,
    /// <summary>
    /// Определение свойства цветового типа
    /// </summary>
    ColorPropertyDefinition,
    /// <summary>
    /// Определение свойства типа оптики
    /// </summary>
    OpticPropertyDefinition,
    /// <summary>
    /// Определение свойства растрового типа
    /// </summary>
    ImagePropertyDefinition,
    /// <summary>
    /// Определение свойства бинарного типа
    /// </summary>
    BinaryPropertyDefinition,
    /// <summary>
    /// Определение свойства RTF-типа
    /// </summary>
    RtfPropertyDefinition,
    /// <summary>
    /// Определение свойства типа датa/время 
    /// </summary>
    DateTimePropertyDefinition,
    /// <summary>
    /// Определение свойства перечислимого типа
    /// </summary>
    EnumPropertyDefinition,
    /// <summary>
    /// Определение свойства множественного типа
    /// </summary>
    SetPropertyDefinition,
    /// <summary>
    /// Определение абстрактного свойства
    /// </summary>
    PropertyDefinition,
    /// <summary>
    /// Группа определений свойств
    /// </summary>
    PropDefGroup,
    /// <summary>
    /// Должность
    /// </summary>
    Position,
    /// <summary>
    /// Подразделение
    /// </summary>
    Department,
    /// <summary>
    /// Значение свойства целочисленного типа
    /// </summary>
    IntegerPropertyValue,
    /// <summary>
    /// Значение свойства вещественного типа
    /// </summary>
    DoublePropertyValue,
    /// <summary>
    /// Значение свойства строкового типа
    /// </summary>
    StringPropertyValue,
    /// <summary>
    /// Значение свойства логического типа
    /// </summary>
    BooleanPropertyValue,
    /// <summary>
    /// Значение свойства цветового типа
    /// </summary>
    ColorPropertyValue,
    /// <summary>
    /// Значение свойства типа оптики
    /// </summary>
    OpticPropertyValue,
    /// <summary>
    /// Значение свойства бинарного типа
    /// </summary>
    BinaryPropertyValue,
    /// <summary>
    /// Значение свойства растрового типа
    /// </summary>
    ImagePropertyValue,
    /// <summary>
    /// Значение свойства RTF-типа
    /// </summary>
    RtfPropertyValue,
    /// <summary>
    /// Значение свойства перечислимого типа
    /// </summary>
    EnumPropertyValue,
    /// <summary>
    /// Значение свойства множественного типа
    /// </summary>
    SetPropertyValue,
    /// <summary>
    /// Значение свойства типа дата/время 
    /// </summary>
    DateTimePropertyValue,
    /// <summary>
    /// Значение абстрактного свойства
    /// </summary>
    PropertyValue,
    /// <summary>
    /// Концы связи
    /// </summary>
    LinkDefinitionEnd,
    /// <summary>
    /// Связь
    /// </summary>
    LinkDefinition,
    /// <summary>
    /// Корень каталога концепций
    /// </summary>
    Concept,
    /// <summary>
    /// Группа каталога концепций
    /// </summary>
    Group,
    /// <summary>
    /// Каталог концепций
    /// </summary>
    Catalog,
    /// <summary>
    /// Тип для узлов дерева концепций
    /// </summary>
    TreeNode,
    /// <summary>
    /// Дерево концепций и групп
    /// </summary>
    ClassificationTree,
    /// <summary>
    /// Дерево определений
    /// </summary>
    PropDefClassificationTree,
    /// <summary>
    /// Дерево связей
    /// </summary>
    LinkDefClassificationTree,
    /// <summary>
    /// Дерево концепций
    /// </summary>
    ConceptClassificationTree,
    /// <summary>
    /// Дерево единиц измерения
    /// </summary>
    MeasureClassificationTree,
    /// <summary>
    /// Дерево структуры БК
    /// </summary>
    ScopeTree,
    /// <summary>
    /// Элемент справочника
    /// </summary>
    Reference,
    /// <summary>
    /// Тип связи
    /// </summary>
    Link,
    /// <summary>
    /// Группа определений связей определенного класса
    /// </summary>
    LinkDefGroup,
    /// <summary>
    /// Условие для одного свойства
    /// </summary>
    SimpleCondition,
    /// <summary>
    /// Условие для набора свойств
    /// </summary>
    ComplexCondition,
    /// <summary>
    /// Источник свойств
    /// </summary>
    PropertySource,
    /// <summary>
    /// Источник свойств с областью действия концепция (конкретное изделие)
    /// </summary>
    ConceptPropertySource,
    /// <summary>
    /// Транзакция
    /// </summary>
    Transaction,
    /// <summary>
    /// Абстрактное свойство
    /// </summary>
    Property,
    /// <summary>
    /// AppointedConcept and CreateTableAsyncOperation take implicit values 57 and 58, counting on
    /// from None = 0. Inserting a member above them shifts these numbers.
    /// </summary>
    AppointedConcept,
    CreateTableAsyncOperation,
    /// <summary>
    /// Table is pinned to 60, so 59 is unused. Everything after continues implicitly from here up
    /// to the next explicit value.
    /// </summary>
    Table = 60,
    TableColumn,
    TableRow,
    /// <summary>
    /// LinkInstance = 64 leaves 63 unused (TableRow is 62).
    /// </summary>
    LinkInstance = 64,
    LinkableEndsTree,
    ScopeClassificationTree,
    PropDefCatalog,
    LinkDefCatalog,
    DocumentCatalog,
    DocumentGroup,
    Document,
    File,
    /// <summary>
    /// File ends the previous run at 71, so 72 and 73 are unused.
    /// </summary>
    LoadFullTextIndexAsyncOperation = 74,
    Session,
    GuidPropertyDefinition,
    GuidPropertyValue,
    EnumPropertyDefinitionItem,
    StatisticItem,
    OverlappedAppointedConcept,
    SecurityManager,
    SecurityTree,
    ConceptPropertySourceTree,
    Storage,
    ElementLinksTree,
    SessionObjects,
    ReferenceSecurity,
    ReferenceRight,
    StructureSecurity,
    /// <summary>
    /// StructureSecurity is 89, so 90 is skipped.
    /// </summary>
    ViewpointCatalog = 91,
    ViewpointGroup,
    Viewpoint,
    StructureConceptSecurity,
    StructureConceptRight,
    OwnedDocument,
    GroupRight,
    /// <summary>
    /// GroupRight is 97, so 98 and 99 are skipped. StructureRight = 100 and NamedPropertyOwnerScope
    /// = 102 leave 101 unused.
    /// </summary>
    StructureRight = 100,
    NamedPropertyOwnerScope = 102,
    TableCell,
    TableCellValue,
    SetIsUniquePropertyAsyncOperation,
    ResetIsUniquePropertyAsyncOperation,
    AddReferenceRightAsyncOperation,
    RemoveReferenceRightAsyncOperation,
    /// <summary>
    /// RemoveReferenceRightAsyncOperation is 108, so 109 is skipped.
    /// </summary>
    StringAttribute = 110,
    AddCatalogRightAsyncOperation,
    ContractRealization,
    PropertyOwnerScopeItem,
    EventLogRoot,
    TransactionRecordsGroup,
    EventRecord,
    EventLogTree,
    SessionRecordsGroup,
    /// <summary>
    /// SessionRecordsGroup is 118, so 119 is skipped.
    /// </summary>
    WideOperation = 120,
    RemoveCatalogRightAsyncOperation,
    License,
    FormulaCatalog,
    FormulaGroup,
    Formula,
    FormulaTree,
    FullTextIndex,
    AppointedFormula,
    FormulaParameter,
    EvaluationPropertyInfo,
    EvaluateAppointerFormulaAsyncOperation,
    EvaluateFormulaAsyncOperation,
    EnumBoolPropertyDefinition,
    EnumBoolItem,
    /// <summary>
    /// The enum-kind definitions are pinned with gaps 135, 138, 141 and 144 between each
    /// definition/item pair.
    /// </summary>
    EnumDoublePropertyDefinition = 136,
    EnumDoubleItem,
    EnumIntPropertyDefinition = 139,
    EnumIntItem,
    EnumStringPropertyDefinition = 142,
    EnumStringItem,
    HierarchicalTableSettings = 145,
    TableColumnDefinition,
    UserTableSettings,
    UpdateTableAsyncOperation,
    Permission,
    PermissionItem,
    SerialNumbers,
    UserOptions,
    DataPatch,
    RunTimeClassifierReflection,
    RecalculateAllRightsAsyncOperation,
    LinkedPropertyInfo,
    TablePropertyDefinition,
    TablePropertyValue,
    TablePropertyDefinitionColumn,
    TablePropertyRow,
    NestedContractPropertySourceWrapper,
    TablePropertyValueColumn,
    SetIsUniqueInTablePropertyAsyncOperation,
    /// <summary>
    /// SetIsUniqueInTablePropertyAsyncOperation is 163, so 164 is skipped.
    /// </summary>
    SetPropertyDefinitionItem = 165,
    ChangeMeasureEntityOfPropertyDefinitionAsyncOperation,
    SetContractPropertySourceDefaultMeasureUnitForAllValuesAsyncOperation,
    FavoritesCatalog,
    FavoritesGroup,
    FavoritesTree,
    StoredCondition,
    ElementFactory,
    ElementFactoryTable,
    /// <summary>
    /// ElementFactoryTable is 172, so 173 to 175 are unused.
    /// </summary>
    ElementFactoryTableRow = 176,
    ViewpointTableDefinition,
    ViewpointFactoryTable,
    ViewpointFactoryTableRow,
    /// <summary>
    /// This explicit 180 equals the implicit value after ViewpointFactoryTableRow (179). It only
    /// pins the number.
    /// </summary>
    MultiCatalogedItem = 180,
    /// <summary>
    /// Values 181 to 199 are unused. The run from here counts up to RecordsGroup = 258.
    /// </summary>
    FullTextSearchScope = 200,
    CatalogSecurity,
    GroupSecurity,
    AllStandardReferences,
    IntersectPropertyOwnerScope,
    ExceptPropertyOwnerScope,
    UnionPropertyOwnerScope,
    LinkedWithPropertyOwnerScope,
    SessionMetadata,
    ComparingConditionDefinition,
    ComparingConditionDefinitionEnd,
    ComparingConditionForElement,
    ComparingConditionForPropValue,
    CompatibilityConditionForPropValue,
    CompatibilityConditionForElement,
    JoinPointsCount,
    FullMetaInformation,
    TicketsManager,
    Ticket,
    TicketMessage,
    BusinessProcessCommand,
    TicketStructureItemContextStorage,
    AccountableSecurityElementsContainer,
    ApprovementStage,
    RestrictedList,
    RestrictedListRole,
    RestrictedListGroupPropertyOwnerItem,
    AdditionalUserOptions,
    UserOptionsForRestrictedList,
    BusinessProcessDisplayItem,
    Numerator,
    NotificationSystem,
    MailNotificationSystem,
    TicketConceptAppointer,
    SimilarCharactersTable,
    SimilarCharacters,
    TicketsLog,
    TicketsLogRecord,
    RabbitMqConfiguration,
    ExternalAuthorization,
    SslConfiguration,
    BaseCatalog,
    BaseGroup,
    BrokerConfiguration,
    ComparingCondition,
    CompatibilityCondition,
    Condition,
    ContractPropertySource,
    EnumBoolPropertyValue,
    EnumDoublePropertyValue,
    EnumIntPropertyValue,
    EnumStringPropertyValue,
    EnumWithDescriptionItem,
    EnumWithDescriptionPropertyDefinition,
    EnumWithDescriptionPropertyValue,
    MultiCatalog,
    MultiGroup,
    RawPropertyValue,
    RecordsGroup,
    /// <summary>
    /// These explicit values (259, 260, 263, 264, 265) match what implicit counting already gives.
    /// They guard against a member being inserted earlier in the run. TimedRecordsGroup and Tree
    /// follow as 266 and 267.
    /// </summary>
    RowPropertyDefinition = 259,
    RowPropertyDefinitionItem = 260,
    SecurityAccessSubject,
    SecurityElement,
    SimpleRowPropertyDefinition = 263,
    SimpleRowPropertyDefinitionItem = 264,
    TableSettings = 265,
    TimedRecordsGroup,
    Tree,
    /// <summary>
    /// Interface kinds start at 1024, separate from concrete object kinds.
    /// InterfaceSerialNumberOwner ends this run at 1034.
    /// </summary>
    InterfacePropertyOwner = 1024,
    InterfaceDocumentOwner,
    InterfaceBaseCatalog,
    InterfaceBaseGroup,
    InterfaceStructureItemWithSecurity,
    InterfaceCatalogWithSecurity,
    InterfaceGroupWithSecurity,
    InterfaceConceptAppointer,
    InterfaceFormulaAppointer,
    InterfaceLinkScope,
    InterfaceSerialNumberOwner,
    /// <summary>
    /// Pinned to 1037, so 1035 and 1036 are unused.
    /// </summary>
    InterfaceAbleToHaveClassId = 1037,
    InterfaceAbleToHaveUniqueId,
    InterfacePropertyOwnerScope,
    InterfaceContractPropertySource,
    InterfaceAbleToBeRecent,
    InterfaceAbleToBeFavorite,
    InterfaceAbleToHaveId,
    InterfaceContract,
    /// <summary>
    /// InterfaceContract is 1044, so 1045 is skipped. The run continues to
    /// InterfaceViewpointGroupOwner = 1079.
    /// </summary>
    InterfaceAbleToHaveExternalId = 1046,
    InterfaceGroupPropertyOwner,
    InterfaceAbleToHaveChangeableName,
    InterfaceAbleToHaveDescription,
    InterfaceAbleToHaveIcon,
    InterfaceAbleToHaveName,
    InterfaceAbsoluteCodeableApiObject,
    InterfaceAccountableSecurityElementsContainerOwner,
    InterfaceApplicableApiObject,
    InterfaceBaseGroupMember,
    InterfaceBaseGroupOwner,
    InterfaceCodeableApiObject,
    InterfaceDeleteableApiObject,
    InterfaceDepartmentOwner,
    InterfaceDocumentGroupOwner,
    InterfaceFavoritesStructureItem,
    InterfaceFilesOwner,
    InterfaceFormulaGroupOwner,
    InterfaceFormulaTargetQualifier,
    InterfaceGroupOwner,
    InterfaceLinkable,
    InterfaceLinkDefGroupOwner,
    InterfaceLocateableApiObject,
    InterfaceNumeratorOwner,
    InterfacePropDefGroupOwner,
    InterfacePropertyQualifier,
    InterfacePropertyValueOwner,
    InterfaceReferenceEntry,
    InterfaceSearchConditionTargetQualifier,
    InterfaceSinglePropertyValueOwner,
    InterfaceStructureItem,
    InterfaceStructureItemWithTableSettings,
    InterfaceTicketMessagesOwner,
    InterfaceViewpointGroupOwner,
    /// <summary>
    /// Helper kinds start at 0x4000 (16384). Collection through QueryResultGroupingEnumerator take
    /// 16385 to 16391.
    /// </summary>
    SyncOverAsyncOperation = 0x4000,
    Collection,
    Callback,
    CollectionEnumerator,
    ScopeEnumerator,
    ScopeItemEnumerator,
    QueryResultEnumerator,
    QueryResultGroupingEnumerator,
    /// <summary>
    /// Pinned to 0x4010 (16400), leaving 16392 to 16399 unused.
    /// </summary>
    PropertyOwnerScope = 0x4010
}
