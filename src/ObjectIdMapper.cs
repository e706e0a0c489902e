/*
 * Translates object identifiers between the API form, which pairs an ObjectType with an object id,
 * and the core form, which pairs a numeric class id with the same object id. The constructor
 * builds both lookup tables once: it fills the ObjectType-to-class-id table, adds the scope and
 * search entries, and then builds the reverse table from it, rejecting any class id claimed by two
 * ObjectTypes. After construction, the conversion methods only read these tables. Empty
 * identifiers pass through as the matching Empty value on either side. Any non-empty identifier
 * whose type is absent from a table makes the indexer lookup throw KeyNotFoundException.
 */
namespace Welletec.Polynom.Wrapper.FullMdm;

using System;
using System.Collections.Generic;
using Welletec.Polynom.Common.Extensions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.EventLogRecords;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.Measurements;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Security;
using Welletec.Polynom.Wrapper.Storage;
using Welletec.Polynom.Wrapper.Tickets;

/// <summary>
/// Сопоставитель объектов в ядре <-> api объекты
/// </summary>
public class ObjectIdMapper : IObjectIdMapper
{
    #region Fields

    /// <summary>
    /// Cловарь соответствия типов <c>ApiObjectType</c> и идентификаторов классов
    /// </summary>
    private Dictionary<ObjectType, short> _apiToCoreDictionary;

    /// <summary>
    /// Cловарь соответствия идентификаторов классов и типов <c>ApiObjectType</c>
    /// </summary>
    private readonly Dictionary<int, ObjectType> _coreToApiDictionary;
    
    #endregion

    #region Ctor

    /// <summary>
    /// Конструктор
    /// </summary>
    public ObjectIdMapper(IObjectIdGenerator objectIdGenerator)
    {
        // This must run first, because it is the only place that creates the _apiToCoreDictionary
        // instance that the following Add calls write into. If the Adds ran earlier, they would
        // dereference a null field and throw NullReferenceException. Because the field is assigned
        // inside a private method rather than in the constructor body, C# does not allow it to be
        // declared readonly. _coreToApiDictionary is assigned here in the constructor and can be
        // readonly. Any duplicate ObjectType key inside the initializer makes construction fail
        // with ArgumentException.
        FillApiToCoreDictionary(objectIdGenerator);
        // Each scope type is resolved by passing its name as a string to
        // objectIdGenerator.EnsureTypeId, which returns the class id as a short. Dictionary.Add
        // throws ArgumentException if FillApiToCoreDictionary already put the same ObjectType key
        // in the table. Adding an ObjectType here therefore needs its own unique key, and its
        // resolved id must also differ from every other entry, or the reverse-table loop below
        // rejects it.
        _apiToCoreDictionary.Add(ObjectType.NamedPropertyOwnerScope, objectIdGenerator.EnsureTypeId("NamedPropertyOwnerScope"));
        _apiToCoreDictionary.Add(ObjectType.IntersectPropertyOwnerScope, objectIdGenerator.EnsureTypeId("IntersectPropertyOwnerScope"));
        _apiToCoreDictionary.Add(ObjectType.ExceptPropertyOwnerScope, objectIdGenerator.EnsureTypeId("ExceptPropertyOwnerScope"));
        _apiToCoreDictionary.Add(ObjectType.UnionPropertyOwnerScope, objectIdGenerator.EnsureTypeId("UnionPropertyOwnerScope"));
        _apiToCoreDictionary.Add(ObjectType.LinkedWithPropertyOwnerScope, objectIdGenerator.EnsureTypeId("LinkedWithPropertyOwnerScope"));
        _apiToCoreDictionary.Add(ObjectType.FullTextSearchScope, objectIdGenerator.EnsureTypeId("FullTextSearchScope"));
        // Unlike the six scope entries above, which are resolved by name through the generator,
        // this entry takes its id from the ShortClassId of the runtime class returned by
        // AllStandardReferencesData.RunTimeClass(). Both sources produce a short, so they land in
        // the same table. Uniqueness is still checked only against every other resolved id, in the
        // loop below.
        _apiToCoreDictionary.Add(ObjectType.AllStandardReferences, AllStandardReferencesData.RunTimeClass().ShortClassId);

        // The reverse table is keyed by int while the forward table stores short values. Each
        // short is widened implicitly when it is added, so a class id of 42 is stored under the
        // int key 42. Lookups in ToFullMdmApiObjectIdentifier use the core TypeId as the key. The
        // table is built only after every forward entry exists, including the seven added above,
        // so the two tables always cover the same set of ids.
        _coreToApiDictionary = new Dictionary<int, ObjectType>();
        // Walks every ObjectType-to-class-id pair and inverts it. The forward dictionary already
        // guarantees unique ObjectType keys, so the only conflict this loop can meet is two
        // different ObjectTypes resolving to the same class id. In that case the mapping could not
        // be reversed without losing one of them.
        foreach (var dictItem in _apiToCoreDictionary)
        {
            // TryGetValue is used instead of letting Add throw, so that the error can name both
            // clashing ObjectTypes. For example, if Table and TableRow both resolved to 17, the
            // first one seen is stored under key 17. When the second arrives, this lookup finds
            // the stored type in existingValue.
            if (_coreToApiDictionary.TryGetValue(dictItem.Value, out var existingValue))
            {
                // Construction stops entirely on the first clash, so no mapper exists with an
                // ambiguous reverse table. The message lists the class id, then the ObjectType
                // already stored for it, then the ObjectType being added. For the example above it
                // reads "Duplicates for ShortClassId 17 are Table, TableRow", or the two names in
                // the opposite order, depending on which one the loop reached first.
                throw new ArgumentException($"Duplicates for ShortClassId {dictItem.Value} are {existingValue}, {dictItem.Key}");
            }
            
            // Reached only when the class id is not yet present, so this Add cannot throw for a
            // duplicate key. After the loop, each class id in the reverse table maps back to
            // exactly one ObjectType. Together the two tables then form a one-to-one pairing.
            _coreToApiDictionary.Add(dictItem.Value, dictItem.Key);
        }
    }

    #endregion
    
    #region Public methods
    
    /// <summary>
    /// Попытаться получить идентификатор класса
    /// </summary>
    /// <param name="apiObjectType">Тип API объекта</param>
    /// <param name="shortClassId">Идентификатор класса</param>
    /// <returns>Возвращает <c>True</c>, если получилось найти идентификатор класса. Иначе <c>False</c></returns>
    public bool TryGetShortClassId(ObjectType apiObjectType, out short shortClassId)
    {
        // This is the non-throwing lookup into the forward table. It returns false for an
        // ObjectType that has no entry, and shortClassId then receives the default value 0.
        // Callers must check the returned flag rather than the out value, since 0 is not marked as
        // invalid anywhere in this class.
        return _apiToCoreDictionary.TryGetValue(apiObjectType, out shortClassId);
    }
    
    /// <summary>
    /// Преобразовать объект API в <c>CoreObjectIdentifier</c>
    /// </summary>
    /// <param name="apiObjectIdentifier">Объект API</param>
    /// <returns>Core объект <c>CoreObjectIdentifier</c></returns>
    public CoreObjectIdentifier ToCoreIdentifier(ApiObjectIdentifier apiObjectIdentifier)
    {
        // An empty API identifier maps straight to CoreObjectIdentifier.Empty without consulting
        // the table, so an empty value with an unmapped type still converts. Otherwise the
        // ObjectType is replaced by its class id and the object id is passed through unchanged.
        // For example, if Session resolved to 42, the API pair (Session, 7) becomes
        // CoreObjectIdentifier.Create(42, 7). An ObjectType missing from the table throws
        // KeyNotFoundException from the indexer instead of returning a value.
        return apiObjectIdentifier.IsEmpty
            ? CoreObjectIdentifier.Empty
            : CoreObjectIdentifier.Create(
                _apiToCoreDictionary[apiObjectIdentifier.ObjectType], apiObjectIdentifier.ObjectId);
    }

    /// <summary>
    /// Получить <c>ApiObjectIdentifier</c> по <c>IIdentificable</c>
    /// </summary>
    /// <param name="identificable">Ядерный объект</param>
    /// <returns><c>ApiObjectIdentifier</c></returns>
    public ApiObjectIdentifier GetFullMdmApiObjectIdentifier(IIdentificable identificable)
    {
        // Builds the core identifier from the object with CoreObjectIdentifier.Create and then
        // reuses ToFullMdmApiObjectIdentifier. The empty check and the reverse-table lookup
        // therefore apply to it exactly as they do to a direct call.
        return ToFullMdmApiObjectIdentifier(CoreObjectIdentifier.Create(identificable));
    }

    /// <summary>
    /// Преобразовать <c>CoreObjectIdentifier</c> в объект API
    /// </summary>
    /// <param name="coreObjectIdentifier"><c>CoreObjectIdentifier</c> объект</param>
    /// <returns>API объект <c>ApiObjectIdentifier</c></returns>
    public ApiObjectIdentifier ToFullMdmApiObjectIdentifier(CoreObjectIdentifier coreObjectIdentifier)
    {
        // This is the inverse of ToCoreIdentifier. An empty core identifier becomes
        // ApiObjectIdentifier.Empty, and otherwise TypeId is looked up in the reverse table while
        // ObjectId is copied as is. Continuing the example, (42, 7) becomes (Session, 7), so a
        // round trip through both methods returns the original pair. A TypeId that no ObjectType
        // resolved to throws KeyNotFoundException.
        return coreObjectIdentifier.IsEmpty 
            ? ApiObjectIdentifier.Empty 
            : new ApiObjectIdentifier(_coreToApiDictionary[coreObjectIdentifier.TypeId], coreObjectIdentifier.ObjectId);
    }
    
    #endregion
    
    #region Private methods

    /// <summary>
    /// Заполнить словарь
    /// </summary>
    /// <param name="objectIdGenerator"><c>IObjectIdGenerator</c></param>
    private void FillApiToCoreDictionary(IObjectIdGenerator objectIdGenerator)
    {
        // Creates the forward table in a single collection initializer, which is why it must be
        // called before anything else writes to the field. Each entry takes its class id from one
        // of two sources. One is XData.RunTimeClass().ShortClassId; the other is
        // objectIdGenerator.EnsureTypeId with a type name string. The string, not the ObjectType
        // member name, decides the id: RestrictedListRole is resolved as "RestrictedListRoleItem"
        // and TreeNode as "TreeElement". Likewise some data classes carry different names, such as
        // AdditionalUserOptions using PropertiesAdditionalUserOptionsData. A repeated ObjectType
        // key anywhere in the initializer throws ArgumentException.
        _apiToCoreDictionary = new Dictionary<ObjectType, short>{{ ObjectType.AccountableSecurityElementsContainer, objectIdGenerator.EnsureTypeId("AccountableSecurityElementsContainer") }, { ObjectType.AdditionalUserOptions, PropertiesAdditionalUserOptionsData.RunTimeClass().ShortClassId }, { ObjectType.AppointedConcept, AppointedConceptData.RunTimeClass().ShortClassId }, { ObjectType.AppointedFormula, AppointedFormulaData.RunTimeClass().ShortClassId }, { ObjectType.ApprovementStage, objectIdGenerator.EnsureTypeId("ApprovementStage") }, { ObjectType.BaseCatalog, BaseCatalogData.RunTimeClass().ShortClassId }, { ObjectType.BaseGroup, BaseGroupData.RunTimeClass().ShortClassId }, { ObjectType.BinaryPropertyDefinition, BinaryPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.BinaryPropertyValue, BinaryPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.BooleanPropertyDefinition, BooleanPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.BooleanPropertyValue, BooleanPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.BrokerConfiguration, BrokerConfigurationData.RunTimeClass().ShortClassId }, { ObjectType.BusinessProcessCommand, objectIdGenerator.EnsureTypeId("BusinessProcessCommand") }, { ObjectType.BusinessProcessDisplayItem, objectIdGenerator.EnsureTypeId("BusinessProcessDisplayItem") }, { ObjectType.Catalog, CatalogData.RunTimeClass().ShortClassId }, { ObjectType.CatalogSecurity, objectIdGenerator.EnsureTypeId("CatalogSecurity") }, { ObjectType.ClassificationTree, objectIdGenerator.EnsureTypeId("ClassificationTree") }, { ObjectType.ColorPropertyDefinition, ColorPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.ColorPropertyValue, ColorPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.ComparingCondition, ComparingConditionData.RunTimeClass().ShortClassId }, { ObjectType.ComparingConditionDefinition, ComparingConditionDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.ComparingConditionDefinitionEnd, ComparingConditionDefinitionEndData.RunTimeClass().ShortClassId }, { ObjectType.ComparingConditionForElement, ComparingConditionForPropertyOwnerData.RunTimeClass().ShortClassId }, { ObjectType.ComparingConditionForPropValue, ComparingConditionForPropValueData.RunTimeClass().ShortClassId }, { ObjectType.CompatibilityCondition, CompatibilityConditionData.RunTimeClass().ShortClassId }, { ObjectType.CompatibilityConditionForElement, CompatibilityConditionForPropertyOwnerData.RunTimeClass().ShortClassId }, { ObjectType.CompatibilityConditionForPropValue, CompatibilityConditionForPropValueData.RunTimeClass().ShortClassId }, { ObjectType.ComplexCondition, ComplexConditionData.RunTimeClass().ShortClassId }, { ObjectType.Concept, ConceptData.RunTimeClass().ShortClassId }, { ObjectType.ConceptClassificationTree, objectIdGenerator.EnsureTypeId("ConceptClassificationTree") }, { ObjectType.ConceptPropertySource, ConceptPropertySourceData.RunTimeClass().ShortClassId }, { ObjectType.ConceptPropertySourceTree, objectIdGenerator.EnsureTypeId("ConceptPropertySourceTree") }, { ObjectType.Condition, objectIdGenerator.EnsureTypeId("Condition") }, { ObjectType.ContractPropertySource, ContractPropertySourceData.RunTimeClass().ShortClassId }, { ObjectType.ContractRealization, ContractRealizationData.RunTimeClass().ShortClassId }, { ObjectType.DataPatch, DataPatchData.RunTimeClass().ShortClassId }, { ObjectType.DateTimePropertyDefinition, DateTimePropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.DateTimePropertyValue, DateTimePropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.Department, DepartmentData.RunTimeClass().ShortClassId }, { ObjectType.Document, DocumentData.RunTimeClass().ShortClassId }, { ObjectType.DocumentCatalog, DocumentCatalogData.RunTimeClass().ShortClassId }, { ObjectType.DocumentGroup, DocumentGroupData.RunTimeClass().ShortClassId }, { ObjectType.DoublePropertyDefinition, DoublePropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.DoublePropertyValue, DoublePropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.Element, ElementData.RunTimeClass().ShortClassId }, { ObjectType.ElementFactory, ElementFactoryData.RunTimeClass().ShortClassId }, { ObjectType.ElementFactoryTable, ElementFactoryTableData.RunTimeClass().ShortClassId }, { ObjectType.ElementFactoryTableRow, ElementFactoryTableRowData.RunTimeClass().ShortClassId }, { ObjectType.ElementLinksTree, objectIdGenerator.EnsureTypeId("ElementLinksTree") }, { ObjectType.EnumBoolItem, EnumBoolItemData.RunTimeClass().ShortClassId }, { ObjectType.EnumBoolPropertyDefinition, EnumBoolPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.EnumBoolPropertyValue, EnumBoolPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.EnumDoubleItem, EnumDoubleItemData.RunTimeClass().ShortClassId }, { ObjectType.EnumDoublePropertyDefinition, EnumDoublePropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.EnumDoublePropertyValue, EnumDoublePropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.EnumIntItem, EnumIntItemData.RunTimeClass().ShortClassId }, { ObjectType.EnumIntPropertyDefinition, EnumIntPropertyDefinitionData.RunTimeClass().ShortClassId }, {
            ObjectType.EnumIntPropertyValue,
            EnumIntPropertyValueData.RunTimeClass().ShortClassId
        }, { ObjectType.EnumPropertyDefinition, EnumPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.EnumPropertyDefinitionItem, EnumPropertyDefinitionItemData.RunTimeClass().ShortClassId }, { ObjectType.EnumPropertyValue, EnumPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.EnumStringItem, EnumStringItemData.RunTimeClass().ShortClassId }, { ObjectType.EnumStringPropertyDefinition, EnumStringPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.EnumStringPropertyValue, EnumStringPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.EnumWithDescriptionItem, EnumWithDescriptionItemData.RunTimeClass().ShortClassId }, { ObjectType.EnumWithDescriptionPropertyDefinition, EnumWithDescriptionPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.EnumWithDescriptionPropertyValue, EnumWithDescriptionPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.EvaluationPropertyInfo, objectIdGenerator.EnsureTypeId("EvaluationPropertyInfo") }, { ObjectType.EventLogRoot, EventLogRootData.RunTimeClass().ShortClassId }, { ObjectType.EventLogTree, objectIdGenerator.EnsureTypeId("EventLogTree") }, { ObjectType.EventRecord, EventRecordData.RunTimeClass().ShortClassId }, { ObjectType.ExternalAuthorization, ExternalAuthorizationData.RunTimeClass().ShortClassId }, { ObjectType.FavoritesCatalog, FavoritesCatalogData.RunTimeClass().ShortClassId }, { ObjectType.FavoritesGroup, FavoritesGroupData.RunTimeClass().ShortClassId }, { ObjectType.FavoritesTree, objectIdGenerator.EnsureTypeId("FavoritesTree") }, { ObjectType.File, FileData.RunTimeClass().ShortClassId }, { ObjectType.Formula, FormulaData.RunTimeClass().ShortClassId }, { ObjectType.FormulaCatalog, FormulaCatalogData.RunTimeClass().ShortClassId }, { ObjectType.FormulaGroup, FormulaGroupData.RunTimeClass().ShortClassId }, { ObjectType.FormulaParameter, FormulaParameterData.RunTimeClass().ShortClassId }, { ObjectType.FormulaTree, objectIdGenerator.EnsureTypeId("FormulaTree") }, { ObjectType.FullMetaInformation, objectIdGenerator.EnsureTypeId("FullMetaInformation") }, { ObjectType.Group, GroupData.RunTimeClass().ShortClassId }, { ObjectType.GroupRight, objectIdGenerator.EnsureTypeId("GroupRight") }, { ObjectType.GroupSecurity, objectIdGenerator.EnsureTypeId("GroupSecurity") }, { ObjectType.GuidPropertyDefinition, GuidPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.GuidPropertyValue, GuidPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.HierarchicalTableSettings, objectIdGenerator.EnsureTypeId("HierarchicalTableSettings") }, { ObjectType.ImagePropertyDefinition, ImagePropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.ImagePropertyValue, ImagePropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.IntegerPropertyDefinition, IntegerPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.IntegerPropertyValue, IntegerPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.JoinPointsCount, JoinPointsCountData.RunTimeClass().ShortClassId }, { ObjectType.Link, LinkData.RunTimeClass().ShortClassId }, { ObjectType.LinkableEndsTree, objectIdGenerator.EnsureTypeId("LinkableEndsTree") }, { ObjectType.LinkDefCatalog, LinkDefCatalogData.RunTimeClass().ShortClassId }, { ObjectType.LinkDefClassificationTree, objectIdGenerator.EnsureTypeId("LinkDefClassificationTree") }, { ObjectType.LinkDefGroup, LinkDefGroupData.RunTimeClass().ShortClassId }, { ObjectType.LinkDefinition, LinkDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.LinkDefinitionEnd, LinkDefinitionEndData.RunTimeClass().ShortClassId }, { ObjectType.LinkedPropertyInfo, objectIdGenerator.EnsureTypeId("LinkedPropertyInfo") }, { ObjectType.LinkInstance, LinkInstanceData.RunTimeClass().ShortClassId }, { ObjectType.MailNotificationSystem, MailNotificationSystemData.RunTimeClass().ShortClassId }, { ObjectType.MeasureClassificationTree, objectIdGenerator.EnsureTypeId("MeasureClassificationTree") }, { ObjectType.MeasureEntity, MeasureEntityData.RunTimeClass().ShortClassId }, { ObjectType.MeasureUnit, MeasureUnitData.RunTimeClass().ShortClassId }, { ObjectType.MultiCatalog, MultiCatalogData.RunTimeClass().ShortClassId }, { ObjectType.MultiCatalogedItem, MultiCatalogedItemData.RunTimeClass().ShortClassId }, { ObjectType.MultiGroup, MultiGroupData.RunTimeClass().ShortClassId }, { ObjectType.NestedContractPropertySourceWrapper, NestedContractPropertySourceWrapperData.RunTimeClass().ShortClassId }, { ObjectType.NotificationSystem, NotificationSystemData.RunTimeClass().ShortClassId }, { ObjectType.Numerator, NumeratorData.RunTimeClass().ShortClassId }, { ObjectType.OpticPropertyDefinition, OpticPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.OpticPropertyValue, OpticPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.OverlappedAppointedConcept, OverlappedAppointedConceptData.RunTimeClass().ShortClassId }, { ObjectType.OwnedDocument, OwnedDocumentData.RunTimeClass().ShortClassId }, { ObjectType.Permission, PermissionData.RunTimeClass().ShortClassId }, { ObjectType.PermissionItem, objectIdGenerator.EnsureTypeId("PermissionItem") }, { ObjectType.Position, PositionData.RunTimeClass().ShortClassId }, { ObjectType.PropDefCatalog, PropDefCatalogData.RunTimeClass().ShortClassId }, { ObjectType.PropDefClassificationTree, objectIdGenerator.EnsureTypeId("PropDefClassificationTree") }, { ObjectType.PropDefGroup, PropDefGroupData.RunTimeClass().ShortClassId }, { ObjectType.Property, objectIdGenerator.EnsureTypeId("Property") }, { ObjectType.PropertyDefinition, PropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.PropertyOwnerScopeItem, objectIdGenerator.EnsureTypeId("PropertyOwnerScopeItem") }, { ObjectType.PropertySource, PropertySourceData.RunTimeClass().ShortClassId }, { ObjectType.PropertyValue, objectIdGenerator.EnsureTypeId("PropertyValue") }, { ObjectType.RabbitMqConfiguration, RabbitMqConfigurationData.RunTimeClass().ShortClassId }, { ObjectType.RawPropertyValue, objectIdGenerator.EnsureTypeId("RawPropertyValue") }, { ObjectType.RecordsGroup, RecordsGroupData.RunTimeClass().ShortClassId }, { ObjectType.Reference, ReferenceData.RunTimeClass().ShortClassId }, { ObjectType.ReferenceRight, ReferenceRightData.RunTimeClass().ShortClassId }, { ObjectType.ReferenceSecurity, ReferenceSecurityData.RunTimeClass().ShortClassId }, { ObjectType.RestrictedList, RestrictedListData.RunTimeClass().ShortClassId }, { ObjectType.RestrictedListGroupPropertyOwnerItem, objectIdGenerator.EnsureTypeId("RestrictedListGroupPropertyOwnerItem") }, { ObjectType.RestrictedListRole, objectIdGenerator.EnsureTypeId("RestrictedListRoleItem") }, { ObjectType.Role, RoleData.RunTimeClass().ShortClassId }, { ObjectType.RowPropertyDefinition, RowPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.RowPropertyDefinitionItem, RowPropertyDefinitionItemData.RunTimeClass().ShortClassId }, { ObjectType.RtfPropertyDefinition, RtfPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.RtfPropertyValue, RtfPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.RunTimeClassifierReflection, objectIdGenerator.EnsureTypeId("RunTimeClassifierReflection") }, { ObjectType.ScopeClassificationTree, objectIdGenerator.EnsureTypeId("ScopeClassificationTree") }, { ObjectType.ScopeTree, objectIdGenerator.EnsureTypeId("ScopeTree") }, { ObjectType.SecurityAccessSubject, objectIdGenerator.EnsureTypeId("SecurityAccessSubject") }, { ObjectType.SecurityElement, objectIdGenerator.EnsureTypeId("SecurityElement") }, { ObjectType.SecurityManager, objectIdGenerator.EnsureTypeId("SecurityManager") }, { ObjectType.SecurityTree, objectIdGenerator.EnsureTypeId("SecurityTree") }, { ObjectType.SerialNumbers, SerialNumbersData.RunTimeClass().ShortClassId }, { ObjectType.SessionRecordsGroup, SessionRecordsGroupData.RunTimeClass().ShortClassId }, { ObjectType.SetPropertyDefinition, SetPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.SetPropertyDefinitionItem, SetPropertyDefinitionItemData.RunTimeClass().ShortClassId }, { ObjectType.SetPropertyValue, SetPropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.SimilarCharacters, SimilarCharactersData.RunTimeClass().ShortClassId }, { ObjectType.SimilarCharactersTable, SimilarCharactersTableData.RunTimeClass().ShortClassId }, { ObjectType.SimpleCondition, SimpleConditionData.RunTimeClass().ShortClassId }, { ObjectType.SimpleRowPropertyDefinition, SimpleRowPropertyDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.SimpleRowPropertyDefinitionItem, SimpleRowPropertyDefinitionItemData.RunTimeClass().ShortClassId }, { ObjectType.SslConfiguration, SslConfigurationData.RunTimeClass().ShortClassId }, { ObjectType.StatisticItem, objectIdGenerator.EnsureTypeId("StatisticItem") }, { ObjectType.Storage, StorageData.RunTimeClass().ShortClassId }, { ObjectType.StoredCondition, StoredConditionData.RunTimeClass().ShortClassId }, { ObjectType.StringAttribute, StringAttributeData.RunTimeClass().ShortClassId }, { ObjectType.StringPropertyDefinition, StringPropertyDefinitionData.RunTimeClass().ShortClassId }, {
            ObjectType.StringPropertyValue,
            StringPropertyValueData.RunTimeClass().ShortClassId
        }, { ObjectType.StructureConceptRight, objectIdGenerator.EnsureTypeId("StructureConceptRight") }, { ObjectType.StructureConceptSecurity, StructureConceptSecurityData.RunTimeClass().ShortClassId }, { ObjectType.StructureRight, objectIdGenerator.EnsureTypeId("StructureRight") }, { ObjectType.StructureSecurity, objectIdGenerator.EnsureTypeId("StructureSecurity") }, { ObjectType.Table, objectIdGenerator.EnsureTypeId("Table") }, { ObjectType.TableCell, objectIdGenerator.EnsureTypeId("TableCell") }, { ObjectType.TableCellValue, objectIdGenerator.EnsureTypeId("TableCellValue") }, { ObjectType.TableColumn, objectIdGenerator.EnsureTypeId("TableColumn") }, { ObjectType.TableColumnDefinition, TableColumnDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.TablePropertyDefinition, TablePropertyDefinitionData.RunTimeClass().ShortClassId }, {
            ObjectType.TablePropertyDefinitionColumn,
            TablePropertyDefinitionColumnData.RunTimeClass().ShortClassId
        }, { ObjectType.TablePropertyRow, TablePropertyRowData.RunTimeClass().ShortClassId }, { ObjectType.TablePropertyValue, TablePropertyValueData.RunTimeClass().ShortClassId }, { ObjectType.TablePropertyValueColumn, objectIdGenerator.EnsureTypeId("TablePropertyValueColumn") }, { ObjectType.TableRow, objectIdGenerator.EnsureTypeId("TableRow") }, { ObjectType.TableSettings, TableSettingsData.RunTimeClass().ShortClassId }, { ObjectType.Ticket, TicketData.RunTimeClass().ShortClassId }, { ObjectType.TicketMessage, TicketMessageData.RunTimeClass().ShortClassId }, {
            ObjectType.TicketConceptAppointer,
            TicketConceptAppointerData.RunTimeClass().ShortClassId
        }, { ObjectType.TicketsLog, objectIdGenerator.EnsureTypeId("TicketsLog") }, { ObjectType.TicketsLogRecord, TicketsLogRecordData.RunTimeClass().ShortClassId }, { ObjectType.TicketsManager, TicketsManagerData.RunTimeClass().ShortClassId }, { ObjectType.TicketStructureItemContextStorage, objectIdGenerator.EnsureTypeId("TicketStructureItemContextStorage") }, { ObjectType.TimedRecordsGroup, TimedRecordsGroupData.RunTimeClass().ShortClassId }, { ObjectType.Transaction, objectIdGenerator.EnsureTypeId("Transaction") }, { ObjectType.TransactionRecordsGroup, TransactionRecordsGroupData.RunTimeClass().ShortClassId }, { ObjectType.Tree, objectIdGenerator.EnsureTypeId("Tree") }, { ObjectType.TreeNode, objectIdGenerator.EnsureTypeId("TreeElement") }, { ObjectType.User, UserData.RunTimeClass().ShortClassId }, { ObjectType.UserOptions, UserOptionsData.RunTimeClass().ShortClassId }, { ObjectType.UserOptionsForRestrictedList, objectIdGenerator.EnsureTypeId("UserOptionsForRestrictedList") }, { ObjectType.UserTableSettings, UserTableSettingsData.RunTimeClass().ShortClassId }, { ObjectType.Viewpoint, ViewpointData.RunTimeClass().ShortClassId }, { ObjectType.ViewpointCatalog, ViewpointCatalogData.RunTimeClass().ShortClassId }, { ObjectType.ViewpointFactoryTable, ViewpointFactoryTableData.RunTimeClass().ShortClassId }, { ObjectType.ViewpointFactoryTableRow, ViewpointFactoryTableRowData.RunTimeClass().ShortClassId }, { ObjectType.ViewpointGroup, ViewpointGroupData.RunTimeClass().ShortClassId }, { ObjectType.ViewpointTableDefinition, ViewpointTableDefinitionData.RunTimeClass().ShortClassId }, { ObjectType.AddCatalogRightAsyncOperation, objectIdGenerator.EnsureTypeId("AddCatalogRightAsyncOperation") }, { ObjectType.AddReferenceRightAsyncOperation, objectIdGenerator.EnsureTypeId("AddReferenceRightAsyncOperation") }, { ObjectType.ChangeMeasureEntityOfPropertyDefinitionAsyncOperation, objectIdGenerator.EnsureTypeId("ChangeMeasureEntityOfPropertyDefinitionAsyncOperation") }, { ObjectType.CreateTableAsyncOperation, objectIdGenerator.EnsureTypeId("CreateTableAsyncOperation") }, { ObjectType.EvaluateFormulaAsyncOperation, objectIdGenerator.EnsureTypeId("EvaluateFormulaAsyncOperation") }, { ObjectType.EvaluateAppointerFormulaAsyncOperation, objectIdGenerator.EnsureTypeId("EvaluateAppointerFormulaAsyncOperation") }, { ObjectType.LoadFullTextIndexAsyncOperation, objectIdGenerator.EnsureTypeId("LoadFullTextIndexAsyncOperation") }, { ObjectType.RecalculateAllRightsAsyncOperation, objectIdGenerator.EnsureTypeId("RecalculateAllRightsAsyncOperation") }, { ObjectType.RemoveCatalogRightAsyncOperation, objectIdGenerator.EnsureTypeId("RemoveCatalogRightAsyncOperation") }, { ObjectType.RemoveReferenceRightAsyncOperation, objectIdGenerator.EnsureTypeId("RemoveReferenceRightAsyncOperation") }, { ObjectType.ResetIsUniquePropertyAsyncOperation, objectIdGenerator.EnsureTypeId("ResetIsUniquePropertyAsyncOperation") }, { ObjectType.SetContractPropertySourceDefaultMeasureUnitForAllValuesAsyncOperation, objectIdGenerator.EnsureTypeId("SetContractPropertySourceDefaultMeasureUnitForAllValuesAsyncOperation") }, { ObjectType.SetIsUniqueInTablePropertyAsyncOperation, objectIdGenerator.EnsureTypeId("SetIsUniqueInTablePropertyAsyncOperation") }, { ObjectType.SetIsUniquePropertyAsyncOperation, objectIdGenerator.EnsureTypeId("SetIsUniquePropertyAsyncOperation") }, { ObjectType.UpdateTableAsyncOperation, objectIdGenerator.EnsureTypeId("UpdateTableAsyncOperation") }, { ObjectType.Session, objectIdGenerator.EnsureTypeId("Session") }, { ObjectType.FullTextIndex, objectIdGenerator.EnsureTypeId("FullTextIndex") }, { ObjectType.SessionObjects, objectIdGenerator.EnsureTypeId("SessionObjects") }, { ObjectType.SessionMetadata, objectIdGenerator.EnsureTypeId("SessionMetadata") }};
    }
    
    #endregion
}
