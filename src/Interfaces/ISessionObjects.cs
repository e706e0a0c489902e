using System;
using System.Collections.Generic;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Представляет сеанс в рамках которого производится работа с системой Polynom MDM.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISessionObjects :
        IApiObject,
        IApiEntity,
        INotifyPropertyChanged,
        IPublisher,
        ISubscriptionMember,
        IIdentificable
    {
        /// <summary>
        /// Доступ к поставщику свойств объекта уровня представления экземплярных данных.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IPropDefCatalog PropDefCatalog { get; }

        /// <summary>
        /// Доступ к провайдеру типов линков.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        ILinkDefCatalog LinkDefCatalog { get; }

        /// <summary>
        /// Доступ к провайдеру формул.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IFormulaCatalog FormulaCatalog { get; }

        /// <summary>
        /// Доступ к корню системы журналирования событий.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IEventLogRoot EventLogRoot { get; }

        /// <summary>
        /// Доступ к поставщику метаинформации.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IFullMetaInformation FullMetaInformation { get; }

        /// <summary>
        /// Доступ к диспетчеру билетов.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        ITicketsManager TicketsManager { get; }


        /// <summary>
        /// Возвращает коллекцию элементов, являющихся корневыми для проекции
        /// концептов в область видимости текущей сессии.
        /// </summary>
        IModelCollection<IConcept> RootConcepts { get; }

        /// <summary>
        /// Возвращает коллекцию концептов, доступных для текущей сессии.
        /// </summary>
        IModelCollection<IConcept> AllConcepts { get; }

        /// <summary>
        /// Возвращает коллекцию экземпляров единиц измерений, доступных для текущей сессии.
        /// </summary>
        IModelCollection<IMeasureEntity> AllMeasureEntities { get; }

        /// <summary>
        /// Возвращает коллекцию справочников, доступных для текущей сессии.
        /// </summary>
        IModelCollection<IReference> AllReferences { get; }

        /// <summary>
        /// Возвращает коллекцию определений свойств, доступных для текущей сессии.
        /// </summary>
        IModelCollection<IPropertyDefinition> AllPropertyDefinitions { get; }

        /// <summary>
        /// Возвращает коллекцию определений линков, доступных для текущей сессии.
        /// </summary>
        IModelCollection<ILinkDefinition> AllLinkDefinitions { get; }


        /// <summary>
        /// Выполняет проверку наличия изменений.
        /// </summary>
        bool CheckModified();

        /// <summary>
        /// Получение концепта по заранее заданному типу.
        /// </summary>
        /// <param name="conceptKind">Тип концепта.</param>
        IConcept GetKnownConcept(KnownConceptKind conceptKind);

        /// <summary>
        /// Получение определения свойств объекта по заранее заданному типу.
        /// </summary>
        /// <param name="definitionKind">Тип определения свойств объекта.</param>
        IPropertyDefinition GetKnownPropertyDefinition(KnownPropertyDefinitionKind definitionKind);

        /// <summary>
        /// Получение определения типа линка по заранее заданному типу.
        /// </summary>
        /// <param name="linkKind">Тип определения типа линка.</param>
        ILinkDefinition GetKnownLinkDefinition(KnownLinkDefinitionKind linkKind);

        /// <summary>
        /// Получение роли по заранее заданному типу.
        /// </summary>
        /// <param name="roleKind">Тип роли.</param>
        IRole GetKnownRole(KnownRoleKind roleKind);

        /// <summary>
        /// Получение разрешения по заранее заданному типу.
        /// </summary>
        /// <param name="permissionKind">Тип разрешения.</param>
        IPermission GetKnownPermission(KnownPermissionKind permissionKind);


        /// <summary>
        /// Возвращает объект, соответствующий заданному абсолютному коду
        /// с необходимыми опциями.
        /// </summary>
        /// <param name="location">Абсолютный код запрашиваемого объекта с префиксом
        /// Root. или без.</param>
        /// <param name="options">Опции выборки объекта.</param>
        ILocateableApiObject Locate(
            string location,
            LocateOptions options = LocateOptions.None);

        /// <summary>
        /// Compares two object locations, returning a value indicating whether a location
        /// precedes another one in the ordering.
        /// </summary>
        /// <param name="locationA">The first location for comparison.</param>
        /// <param name="locationB">The second location for comparison.</param>
        int CompareLocations(string locationA, string locationB);

        /// <summary>
        /// Возвращает коллекцию объектов, соответствующих заданным абсолютным кодам
        /// с необходимыми опциями.
        /// </summary>
        /// <param name="locations">Абсолютный код запрашиваемых объектов с префиксом
        /// Root. или без.</param>
        /// <param name="options">Опции выборки объектов</param>
        IReadOnlyList<ILocateableApiObject> LocateObjects(
            IEnumerable<string> locations,
            LocateOptions options = LocateOptions.None);

        /// <summary>
        /// Проверяет, можно ли с помощью заданной локации указать на какой-нибудь объект системы.
        /// </summary>
        /// <param name="location">Проверяемая локация.</param>
        bool IsValidLocation(string location);

        /// <summary>
        /// Возвращает исправленную локацию.
        /// </summary>
        /// <param name="location">Локация.</param>
        string RepairLocation(string location);


        /// <summary>
        /// Возвращает объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Конкретный тип загружаемого объекта.</typeparam>
        /// <param name="objectId">Идентификатор искомого объекта.</param>
        T Get<T>(Guid objectId) where T : class, IAbleToHaveId;

        /// <summary>
        /// Возвращает объект по его идентификатору.
        /// </summary>
        /// <typeparam name="T">Конкретный тип загружаемого объекта.</typeparam>
        /// <param name="objectIdenitifier">Идентификатор объекта.</param>
        T Get<T>(ApiObjectIdentifier objectIdenitifier) where T : class, IApiObject;

        /// <summary>
        /// Возвращает объект по его идентификатору.
        /// </summary>
        /// <param name="objectIdentifier">Идентификатор объекта.</param>
        IApiObject Get(ApiObjectIdentifier objectIdentifier);

        /// <summary>
        /// Возвращает коллекцию объектов по их идентификаторам.
        /// </summary>
        /// <param name="objectIdentifiers">Идентификаторы объектов.</param>
        IReadOnlyList<IApiObject> GetObjects(IEnumerable<ApiObjectIdentifier> objectIdentifiers);

        /// <summary>
        /// Возвращает коллекцию объектов по их идентификаторам.
        /// </summary>
        /// <typeparam name="T">
        /// Конкретный тип загружаемых объектов, который должен унаследоваться от <see cref="IAbleToHaveId">IAbleToHaveId</see>.
        /// </typeparam>
        /// <param name="objectIds">Идентификаторы объектов.</param>
        IReadOnlyList<T> GetObjects<T>(IEnumerable<Guid> objectIds)
            where T : class, IAbleToHaveId;

        /// <summary>
        /// Возвращает коллекцию объектов по их абсолютным кодам, разделенным точками.
        /// </summary>
        /// <param name="absoluteCodes">Абсолютные коды запрашиваемых объектов.</param>
        IReadOnlyList<T> GetObjects<T>(IEnumerable<string> absoluteCodes)
            where T : class, IAbsoluteCodeableApiObject;


        /// <summary>
        /// Возвращает объект по абсолютному коду.
        /// </summary>
        /// <param name="absoluteCode">Абсолютный код запрашиваемого объекта.</param>
        T Get<T>(string absoluteCode) where T : class, IAbsoluteCodeableApiObject;

        /// <summary>
        /// Возвращает объект по коду.
        /// </summary>
        /// <param name="code">Код запрашиваемого объекта.</param>
        T GetByCode<T>(string code) where T : class, ICodeableApiObject;


        /// <summary>
        /// Возвращает объект по уникальному идентификатору.
        /// </summary>
        /// <param name="uniqueId">Уникальный идентификатор.</param>
        IElement GetByUniqueId(string uniqueId);


        /// <summary>
        /// Выполняет простой полнотекстовый поиск элементов.
        /// </summary>
        /// <param name="searchText">Строка для поиска, разделенная пробелами,
        /// которая может содержать маски <c>*</c>.</param>
        /// <returns>Возвращает контейнер со списком найденных элементов.</returns>
        IPropertyOwnerScope Search(string searchText);

        /// <summary>
        /// Выполняет обновление ранее полученных из одного сеанса объектов до "актуального" состояния,
        /// если в другом сеансе над ними были произведены какие-либо действия.
        /// </summary>
        void Refresh();


        #region Create object

        /// <summary>
        /// Создает новый справочник.
        /// </summary>
        /// <param name="name">Название справочника.</param>
        /// <param name="iconCode">Код иконки справочника.</param>
        /// <param name="id">Идентификатор создаваемого справочника. Если задан, то именно
        /// он будет определять идентификатор создаваемого справочника, в противном случае
        /// создать идентификатор будет выполнено сервером автоматически.</param>
        /// <param name="storageType">Хранилище, где будет создан справочник.</param>
        /// <param name="documentCatalogId">Идентификатор корневого каталога модели документа.</param>
        /// <param name="viewpointCatalogId">Идентификатор корневого каталога модели композиций.</param>
        IReference CreateReference(string name,
                                   int? iconCode = null,
                                   Guid? id = null,
                                   ObjectStorageType storageType = ObjectStorageType.Persistent,
                                   Guid? documentCatalogId = null,
                                   Guid? viewpointCatalogId = null);

        /// <summary>
        /// Создает новое сложное условие.
        /// </summary>
        /// <param name="intersectionType">Тип пересечения.</param>
        /// <param name="conditions">Условия для объединения.</param>
        /// <param name="id">Идентификатор создаваемого условия. Если задан, то именно
        /// он будет определять идентификатор создаваемого
        /// условия, в противном случае создать идентификатор будет выполнено сервером автоматически.</param>
        /// <param name="storageType">Хранилище, где будет создано условие.</param>
        IComplexCondition CreateComplexCondition(IntersectionType intersectionType,
                                                 IEnumerable<ICondition> conditions = null,
                                                 Guid? id = null,
                                                 ObjectStorageType storageType = ObjectStorageType.Transient);

        /// <summary>
        /// Создает новый концепт.
        /// </summary>
        /// <param name="name">Наименование концепта.</param>
        /// <param name="code">Код концепта.</param>
        /// <param name="superConcept">Надконцепт.</param>
        /// <param name="description">Описание концепта.</param>
        /// <param name="id">Идентификатор создаваемого концепта. Если задан, то именно
        /// он будет определять идентификатор создаваемого концепта, в противном случае
        /// создать идентификатор будет выполнено сервером автоматически.</param>
        /// <param name="storageType">Хранилище, где будет создан объект.</param>
        IConcept CreateConcept(string name,
                               string code = null,
                               IConcept superConcept = null,
                               string description = null,
                               Guid? id = null,
                               ObjectStorageType storageType = ObjectStorageType.Persistent);

        /// <summary>
        /// Создает провайдер дерева классификации.
        /// </summary>
        /// <param name="options">Опции дерева классификации.</param>
        IClassificationTree CreateClassificationTree(ClassificationTreeOptions options = ClassificationTreeOptions.Default);

        /// <summary>
        /// Создает провайдер дерева формул.
        /// </summary>
        /// <param name="options">Опции дерева формул.</param>
        IFormulaTree CreateFormulaTree(FormulaTreeOptions options = FormulaTreeOptions.ShowFormulas);

        /// <summary>
        /// Создает провайдер классификации для иерархии существительных.
        /// </summary>
        /// <param name="options">Опции дерева классификатора отношений.</param>
        IConceptClassificationTree CreateConceptClassificationTree(
            ConceptClassificationTreeOptions options = ConceptClassificationTreeOptions.ShowNameAndDescription);

        /// <summary>
        /// Создает провайдер дерева сущностей, предоставляющих свойства.
        /// </summary>
        /// <param name="scopes">Коллекция областей видимости со свойствами.</param>
        /// <param name="options">Опции дерева сущностей, предоставляющих свойства.</param>
        /// <param name="exceptConcepts">Исключаемые концепты.</param>
        /// <param name="allowedPropertyTypes">Разрешённые типы свойств.</param>
        IConceptPropertySourceTree CreateConceptPropertySourceTree(IEnumerable<IPropertyOwnerScope> scopes = null,
                                                                   ConceptPropertySourcesTreeOptions options = ConceptPropertySourcesTreeOptions.None,
                                                                   IEnumerable<IConcept> exceptConcepts = null,
                                                                   IEnumerable<PropertyType> allowedPropertyTypes = null);

        /// <summary>
        /// Создает провайдер дерева линкуемых концов определения линка.
        /// </summary>
        /// <param name="scopes">Коллекция областей видимости.</param>
        /// <param name="options">Опции дерева линкуемых концов определения линка.</param>
        /// <param name="showMultiplicities">Показываемые кратности.</param>
        ILinkableEndsTree CreateLinkableEndsTree(IEnumerable<IPropertyOwnerScope> scopes,
                                                 LinkDefClassificationTreeOptions options = LinkDefClassificationTreeOptions.None,
                                                 ISet<LinkEndMultiplicity> showMultiplicities = null);

        /// <summary>
        /// Создаёт дерево линков.
        /// </summary>
        /// <param name="scopes">Коллекция областей видимости.</param>
        /// <param name="linkDefinitionEnds">Коллекция концов определения линка.</param>
        /// <param name="options">Опции дерева линков.</param>
        IElementLinksTree CreateLinksTree(IEnumerable<IPropertyOwnerScope> scopes,
                                          IEnumerable<ILinkDefinitionEnd> linkDefinitionEnds = null,
                                          ElementLinksTreeOptions options = ElementLinksTreeOptions.None);

        /// <summary>
        /// Создает именованную область видимости со множеством владельцев.
        /// </summary>
        /// <param name="owners">Коллекция владельцев.</param>
        /// <param name="name">Название области видимости.</param>
        INamedPropertyOwnerScope CreateNamedPropertyOwnerScope(IEnumerable<IPropertyOwner> owners,
            string name = null);

        /// <summary>
        /// Создает именованную область видимости из существующей области видимости.
        /// </summary>
        /// <param name="scope">Существующая область видимости.</param>
        /// <param name="name">Название области видимости.</param>
        INamedPropertyOwnerScope CreateNamedPropertyOwnerScope(IPropertyOwnerScope scope,
            string name = null);

        /// <summary>
        /// Создает провайдер определений линков.
        /// </summary>
        /// <param name="options">Опции дерева.</param>
        /// <param name="showMultiplicities">Показываемые кратности.</param>
        ILinkDefClassificationTree CreateLinkDefClassificationTree(
            LinkDefClassificationTreeOptions options = LinkDefClassificationTreeOptions.None,
            ISet<LinkEndMultiplicity> showMultiplicities = null);

        /// <summary>
        /// Создает провайдер классификации единиц измерений.
        /// </summary>
        IMeasureClassificationTree CreateMeasureClassificationTree();

        /// <summary>
        /// Создает новую единицу измерения.
        /// </summary>
        /// <param name="name">Название единицу измерения.</param>
        /// <param name="code">Код.</param>
        /// <param name="description">Описание.</param>
        /// <param name="id">Идентификатор создаваемого экземпляра единицы измерения. Если задан, то именно
        /// он будет определять идентификатор создаваемого единицы измерения, в противном случае
        /// создать идентификатор будет выполнено сервером автоматически.</param>
        /// <param name="storageType">Хранилище, где будет создан объект.</param>
        IMeasureEntity CreateMeasureEntity(string name,
                                           string code = null,
                                           string description = null,
                                           Guid? id = null,
                                           ObjectStorageType storageType = ObjectStorageType.Persistent);

        /// <summary>
        /// Создает провайдер классификации определений свойств.
        /// </summary>
        /// <param name="options">Опции классификации определений свойств.</param>
        /// <param name="allowedPropertyTypes">Разрешённые типы свойств.</param>
        IPropDefClassificationTree CreatePropDefClassificationTree(PropDefClassificationTreeOptions options = PropDefClassificationTreeOptions.None,
                                                                   IEnumerable<PropertyType> allowedPropertyTypes = null);

        /// <summary>
        /// Создает дерево классификации объектов, входящих в области видимости со свойствами.
        /// </summary>
        /// <param name="scopes">Коллекция областей видимости.</param>
        /// <param name="options">Опции дерева.</param>
        IScopeClassificationTree CreateScopeClassificationTree(IEnumerable<IPropertyOwnerScope> scopes,
                                                               ClassificationTreeOptions options = ClassificationTreeOptions.ShowElements);

        /// <summary>
        /// Создаёт дерево областей видимости.
        /// </summary>
        /// <param name="kind">Тип дерева.</param>
        /// <param name="linkDefinitionEnd">Конец определения линка.</param>
        /// <param name="options">Опции дерева.</param>
        IScopeTree CreateScopeTree(ScopeTreeKind kind,
                                   ILinkDefinitionEnd linkDefinitionEnd = null,
                                   ScopeTreeOptions options = ScopeTreeOptions.Default);

        /// <summary>
        /// Создает провайдер дерева прав.
        /// </summary>
        ISecurityTree CreateSecurityTree();

        /// <summary>
        /// Создает дерево журнала событий.
        /// </summary>
        IEventLogTree CreateEventLogTree();

        /// <summary>
        /// Создает новое простое условие.
        /// </summary>
        /// <param name="contract">Контракт свойства.</param>
        /// <param name="definition">Определение свойства.</param>
        /// <param name="operation">Операция над значением свойства.</param>
        /// <param name="data">Данные для создания значения свойства.</param>
        /// <param name="linkDefinitionEnd">Конец определения линка.</param>
        /// <param name="options">Опции простого условия.</param>
        /// <param name="id">Идентификатор создаваемого простого условия. Если задан, то именно
        /// он будет определять идентификатор создаваемого простого условия, в противном случае
        /// создать идентификатор будет выполнено сервером автоматически.</param>
        /// <param name="storageType">Хранилище, где будет создано простое условие.</param>
        ISimpleCondition CreateSimpleCondition(IContract contract,
                                               IPropertyDefinition definition,
                                               int operation,
                                               IPropertyValueData data,
                                               ILinkDefinitionEnd linkDefinitionEnd = null,
                                               int options = 0,
                                               Guid? id = null,
                                               ObjectStorageType storageType = ObjectStorageType.Transient);

        /// <summary>
        /// Создает новое простое условие.
        /// </summary>
        /// <param name="searchConditionTargetQualifier">Квалификатор цели условия поиска.</param>
        /// <param name="operation">Операция над значением свойства.</param>
        /// <param name="data">Данные для создания значения свойства.</param>
        /// <param name="options">Опции простого условия.</param>
        /// <param name="id">Идентификатор создаваемого простого условия. Если задан, то именно
        /// он будет определять идентификатор создаваемого простого условия, в противном случае
        /// создать идентификатор будет выполнено сервером автоматически.</param>
        /// <param name="storageType">Хранилище, где будет создано простое условие.</param>
        ISimpleCondition CreateSimpleCondition(ISearchConditionTargetQualifier searchConditionTargetQualifier,
                                               int operation,
                                               IPropertyValueData data,
                                               int options = 0,
                                               Guid? id = null,
                                               ObjectStorageType storageType = ObjectStorageType.Transient);

        #endregion

        /// <summary>
        /// Начинает транзакцию.
        /// </summary>
        ITransaction StartTransaction();

        /// <summary>
        /// Возвращает активную транзакцию текущего сеанса, если таковая имеется, иначе возвращает null.
        /// </summary>
        ITransaction GetActiveTransaction();

        /// <summary>
        /// Возвращает коллекцию деревьев областей видимости.
        /// </summary>
        /// <param name="options">Опции деревьев областей видимости.</param>
        IReadOnlyList<IScopeTree> GetScopeTrees(ScopeTreeOptions options);

        /// <summary>
        /// Создает новую операцию с множеством объектов.
        /// </summary>
        IWideOperation CreateWideOperation();

        /// <summary>
        /// Получает список sql-логинов СУБД.
        /// </summary>
        IReadOnlyList<UserFromSqlData> GetSqlLogins();

        /// <summary>
        /// Отделяет TCS-префикс от локации.
        /// </summary>
        /// <param name="location">Локация.</param>
        /// <returns>Часть кода без TCS-префикса.</returns>
        string SplitTcsLocation(string location);

        /// <summary>
        /// Выполняет поиск значений свойства.
        /// </summary>
        /// <param name="propertyOwners">Владельцы свойства.</param>
        /// <param name="propertyQualifiers">Определения свойств.</param>
        /// <returns>Словарь, в котором ключом выступает владелец свойства,
        /// а значением снова словарь, в котором ключом выступает определение свойства,
        /// а значением – само свойство.</returns>
        IReadOnlyDictionary<IPropertyOwner, IReadOnlyDictionary<IPropertyQualifier, IPropertyValue>> GetPropertyValues(
            IEnumerable<IPropertyOwner> propertyOwners, IEnumerable<IPropertyQualifier> propertyQualifiers);

        /// <summary>
        /// Проверяет, существует ли владелец свойства с такими же названием в той же папке.
        /// </summary>   
        /// <param name="propertyOwner">Владелец, название которого нужно проверить.</param>
        /// <param name="name">Предполагаемое название владельца.</param>
        bool CheckSimilarName(IPropertyOwner propertyOwner, string name);

        /// <summary>
        /// Выполняет подготовку к подписке на события.
        /// </summary>
        public void PrepareSubscribe();

        /// <summary>
        /// Выполняет завершение подписки на события.
        /// </summary>
        public void CompleteSubscribe();

        /// <summary>
        /// Создает модельную коллекцию из перечисления.
        /// </summary>
        /// <param name="enumerable">Перечисление.</param>
        IModelCollection<T> ToCollectionFromEnumerable<T>(IEnumerable<T> enumerable)
            where T : class, IApiObject;

        /// <summary>
        /// Возвращает коллекцию контрактов свойств индексируемых источниках свойств.
        /// </summary>
        IModelCollection<IContractPropertySource> AllIndexableContractPropertySources { get; }

        /// <summary>
        /// Возвращает коллекцию контрактов свойств публичных источниках свойств.
        /// </summary>
        IModelCollection<IContractPropertySource> AllPublicContractPropertySources { get; }

        /// <summary>
        /// Создает новый объект условия с элементом.
        /// </summary>
        /// <param name="linkDefinitionEnd">Конец определения линка.</param>
        /// <param name="element">Элемент для условия.</param>
        ICompatibilityConditionForElement CreateCompatibilityCondition(
            ILinkDefinitionEnd linkDefinitionEnd,
            IElement element);

        /// <summary>
        /// Создает новый объект условия с значением свойства.
        /// </summary>
        /// <param name="linkDefinitionEnd"> Конец определения линка.</param>
        ICompatibilityConditionForPropValue CreateCompatibilityCondition(ILinkDefinitionEnd linkDefinitionEnd);


        /// <summary>
        /// Создает новый список ограничения значений.
        /// </summary>
        /// <param name="name">Название списка.</param>
        /// <param name="code">Код списка.</param>
        IRestrictedList CreateRestrictedList(string name, string code = null);

        /// <summary>
        /// Возвращает коллекцию списков ограничений значений.
        /// </summary>
        IModelCollection<IRestrictedList> AllRestrictedLists { get; }

        /// <summary>
        /// Корневой объект подсистемы уведомлений.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        INotificationSystem NotificationSystem { get; }
    }
}
