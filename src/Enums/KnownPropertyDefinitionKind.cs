namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

/// <summary>
/// Известные определения свойств
/// </summary>
public enum KnownPropertyDefinitionKind
{
    /// <summary>
    /// Имя объекта
    /// </summary>
    Name,
    /// <summary>
    /// Описание объекта
    /// </summary>
    Description,
    /// <summary>
    /// Обозначение объекта
    /// </summary>
    Designation,
    /// <summary>
    /// Дата создания объекта
    /// </summary>
    CreationDate,
    /// <summary>
    /// Дата последнего изменения
    /// </summary>
    ModificationDate,
    /// <summary>
    /// Тип документа
    /// </summary>
    DocumentType,
    /// <summary>
    /// Размер записи
    /// </summary>
    FileSize,
    /// <summary>
    /// Код (внешний идентификатор объекта)
    /// </summary>
    Code,
    /// <summary>
    /// Уникальный идентификатор (текстовый уникальный идентификатор объекта)
    /// </summary>
    UniqueId,
    /// <summary>
    /// Действующее конструкторское исполнение
    /// </summary>
    Applicability,
    /// <summary>
    /// Код структурного элемента библиотеки компонентов
    /// </summary>
    PartLibCode,
    /// <summary>
    /// Относительный путь до файла с моделью структурного элемента БК в системе
    /// </summary>
    PartLibLocation,
    /// <summary>
    /// Относительный путь до файла с методом структурного элемента БК в системе
    /// </summary>
    PartLibMethodLocation,
    /// <summary>
    /// Масса структурного элемента библиотеки компонентов
    /// </summary>
    PartLibMass,
    /// <summary>
    /// Вид продукции структурного элемента библиотеки компонентов
    /// </summary>
    PartLibProductClass,
    /// <summary>
    /// Эскиз структурного элемента библиотеки компонентов
    /// </summary>
    Picture,
    /// <summary>
    /// Обозначение файла структурного элемента БК содержащего данные о составляющей элемента
    /// </summary>
    PartLibDocDesignation,
    /// <summary>
    /// Размерность содержимого файла структурного элемента БК содержащего данные о составляющей элемента
    /// </summary>
    PartLibDimensionType,
    /// <summary>
    /// Тип раздела спецификации
    /// </summary>
    PartLibSpcSection,
    /// <summary>
    /// Признак функционального объединения составных частей
    /// </summary>
    PartLibSpcSubSection,
    /// <summary>
    /// Признак возможности создания разделов
    /// </summary>
    PartLibSpcNestedSection,
    /// <summary>
    /// Признак возможности создания иерархических составных частей
    /// </summary>
    PartLibSpcNestedBlock,
    /// <summary>
    /// Признак объединения иерархических составных частей в одну строку спецификации
    /// </summary>
    PartLibSpcAdditionalBlock,
    /// <summary>
    /// Имя раздела подстановки списка составных частей БК
    /// </summary>
    PartLibSpcSectionName,
    /// <summary>
    /// Идентификаторы колонок для подстановки списка составных частей БК в ГСИИ
    /// </summary>
    PartLibSpcColumns,
    /// <summary>
    /// Атрибут имеет свойство не используется
    /// </summary>
    PartLibView = 26,
    /// <summary>
    /// Детализация отображения для структурного элемента библиотеки компонентов
    /// </summary>
    PartLibDetalization,
    /// <summary>
    /// Идентификатор фрагмента (нужен для загрузки в САЕ)
    /// </summary>
    PartLibFragmentName,
    /// <summary>
    /// Идентификатор прибора (нужен для загрузки в САЕ)
    /// </summary>
    PartLibInstrument,
    /// <summary>
    /// Флаг указывающий необходимо ли отображать оси/плоскости
    /// </summary>
    PartLibShowAxis,
    /// <summary>
    /// Полная ссылка на внешний источник
    /// </summary>
    PartLibUrl,
    /// <summary>
    /// Метод RTF структурного элемента библиотеки компонентов
    /// </summary>
    PartLibMethodBody,
    /// <summary>
    /// Тип представления модели структурного элемента библиотеки компонентов
    /// </summary>
    PartLibPresentationType,
    /// <summary>
    /// Код атрибута в узле данных 'горячих' точек структурного элемента БК
    /// </summary>
    PartLibHotPointAttrCode = 35,
    /// <summary>
    /// Значение атрибута в узле данных 'горячих' точеккомпонента структурного элемента БК
    /// </summary>
    PartLibHotPointAttrValue,
    /// <summary>
    /// Подсказка в узле данных 'горячих' точек структурного элемента БК
    /// </summary>
    PartLibHotPointHint,
    /// <summary>
    /// Составляющая X-й проекции в узле данных 'горячих' точек структурного элемента БК
    /// </summary>
    PartLibHotPointKx,
    /// <summary>
    /// Составляющая Y-й проекции в узле данных 'горячих' точек структурного элемента БК
    /// </summary>
    PartLibHotPointKy,
    /// <summary>
    /// Составляющая Z-й проекции в узле данных 'горячих' точек структурного элемента БК
    /// </summary>
    PartLibHotPointKz,
    /// <summary>
    /// Описание в узле данных 'горячих' точек структурного элемента БК
    /// </summary>
    PartLibHotPointTitle,
    /// <summary>
    /// Видимость в узле данных 'горячих' точек структурного элемента БК
    /// </summary>
    PartLibHotPointVisible,
    /// <summary>
    /// X координата в узле данных 'горячих' точек структурного элемента БК
    /// </summary>
    PartLibHotPointX,
    /// <summary>
    /// Y координата в узле данных 'горячих' точек структурного элемента БК
    /// </summary>
    PartLibHotPointY,
    /// <summary>
    /// Z координата в узле данных 'горячих' точек структурного элемента БК
    /// </summary>
    PartLibHotPointZ,
    /// <summary>
    /// Электронная почта
    /// </summary>
    EMail,
    /// <summary>
    /// Адрес в сети интернет
    /// </summary>
    Website,
    /// <summary>
    /// Почтовый адрес
    /// </summary>
    Address,
    /// <summary>
    /// Эмблема предприятия
    /// </summary>
    Logo,
    /// <summary>
    /// Полное наименование предприятия
    /// </summary>
    FullOrgName,
    /// <summary>
    /// Телефон
    /// </summary>
    Phone,
    /// <summary>
    /// Факс
    /// </summary>
    Fax,
    /// <summary>
    /// Обозначение детали
    /// </summary>
    DesignationK3D,
    /// <summary>
    /// Обозначение с системой вспомогательных средств
    /// </summary>
    DesignationSw,
    /// <summary>
    /// Библиотека 1с
    /// </summary>
    Library1C,
    /// <summary>
    /// Код 1с
    /// </summary>
    Code1C,
    /// <summary>
    /// Наименование 1с
    /// </summary>
    Name1C,
    /// <summary>
    /// Идентификатор конфигурации
    /// </summary>
    PartLibConfiguration,
    /// <summary>
    /// Относительный путь до файла конфигурационного состава
    /// </summary>
    PartLibExchangeFile,
    /// <summary>
    /// Набор внешних параметров
    /// </summary>
    ExternalParameters,
    /// <summary>
    /// Наименование в Loodsman
    /// </summary>
    LoodsmanName,
    /// <summary>
    /// Тип объекта Loodsman
    /// </summary>
    LoodsmanObject,
    /// <summary>
    /// Версия объекта Loodsman
    /// </summary>
    LoodsmanVersion,
    /// <summary>
    /// Тип детали в Loodsman
    /// </summary>
    LoodsmanType,
    /// <summary>
    /// Идентификатор детали в Loodsman
    /// </summary>
    LoodmanNumericID,
    /// <summary>
    /// Деление на составные части
    /// </summary>
    CutIntoSections,
    /// <summary>
    /// Наименование изделия в конструкторской документации Компас
    /// </summary>
    ProductNameInOrder,
    /// <summary>
    /// Вид конструкторского документа
    /// </summary>
    DeliveryDocumentType,
    /// <summary>
    /// Страна происхождения
    /// </summary>
    OriginPlace,
    /// <summary>
    /// Обозначение по документу Компас
    /// </summary>
    DesignationKd,
    /// <summary>
    /// Документ Компас
    /// </summary>
    Picture2,
    /// <summary>
    /// Переключатель Размер бумаги
    /// </summary>
    Picture3,
    /// <summary>
    /// Код ОКП
    /// </summary>
    OkpCode,
    /// <summary>
    /// Код ОКПД2
    /// </summary>
    Okpd2Code,
    /// <summary>
    /// Вариант
    /// </summary>
    Variant,
    /// <summary>
    /// Группа продукции
    /// </summary>
    PartLibProductGroup,
    /// <summary>
    /// Создатель
    /// </summary>
    Creator,
    /// <summary>
    /// Редактор
    /// </summary>
    Editor,
    /// <summary>
    /// Адрес регистрации
    /// </summary>
    PermanentRegistrationAddress,
    /// <summary>
    /// Адрес фактического проживания
    /// </summary>
    ActualResidenceAddress,
    /// <summary>
    /// Адрес электронной почты
    /// </summary>
    EmailAddress,
    /// <summary>
    /// Номер водительского удостоверения
    /// </summary>
    DriverLicense,
    /// <summary>
    /// Гражданство
    /// </summary>
    Citizenship,
    /// <summary>
    /// Тип электронной почты
    /// </summary>
    EmailType,
    /// <summary>
    /// Дата выдачи
    /// </summary>
    IssueDate,
    /// <summary>
    /// Дата регистрации
    /// </summary>
    PermanentRegistrationDate,
    /// <summary>
    /// День, месяц и год рождения
    /// </summary>
    BirthDate,
    /// <summary>
    /// Действителен с
    /// </summary>
    ValidFrom,
    /// <summary>
    /// Вид документа
    /// </summary>
    IdentityDocumentType,
    /// <summary>
    /// Реквизиты документа
    /// </summary>
    IdentityDocument,
    /// <summary>
    /// Имя сотрудника
    /// </summary>
    PersonName,
    /// <summary>
    /// Серия и номер свидетельства ИНН
    /// </summary>
    InnSeriesNumber,
    /// <summary>
    /// Кем выдан
    /// </summary>
    WhomIssued,
    /// <summary>
    /// Код подразделения
    /// </summary>
    SubdivisionCode,
    /// <summary>
    /// Вид контактного лица
    /// </summary>
    ContactType,
    /// <summary>
    /// Место рождения
    /// </summary>
    BirthPlace,
    /// <summary>
    /// Образование
    /// </summary>
    Education,
    /// <summary>
    /// Отчество
    /// </summary>
    PatronymicName,
    /// <summary>
    /// Пол
    /// </summary>
    Sex,
    /// <summary>
    /// Полис медицинского страхования
    /// </summary>
    MedicalInsurancePolicy,
    /// <summary>
    /// Информация об изменении англоязычного имени
    /// </summary>
    InformationChangingName,
    /// <summary>
    /// Полное имя
    /// </summary>
    FullName,
    /// <summary>
    /// Семейное положение
    /// </summary>
    CivilStatus,
    /// <summary>
    /// Серия и номер документа
    /// </summary>
    SeriesNumber,
    /// <summary>
    /// Номер пенсионного страхового свидетельства
    /// </summary>
    Snils,
    /// <summary>
    /// Срок действия
    /// </summary>
    Validity,
    /// <summary>
    /// Телефон контактного лица
    /// </summary>
    ContactPhone,
    /// <summary>
    /// Ученая степень, звание
    /// </summary>
    ScientificDegreeRank,
    /// <summary>
    /// Фамилия
    /// </summary>
    Surname,
    /// <summary>
    /// Фото
    /// </summary>
    Photo,
    /// <summary>
    /// Параметр
    /// </summary>
    Parameter,
    /// <summary>
    /// Европейский артикул
    /// </summary>
    EuropeanArticleNumber,
    /// <summary>
    /// Артикул
    /// </summary>
    ArticleNumber,
    /// <summary>
    /// Высота
    /// </summary>
    Height,
    /// <summary>
    /// Высота упаковки
    /// </summary>
    PackingHeight,
    /// <summary>
    /// Гарантийный срок
    /// </summary>
    GuaranteePeriod,
    /// <summary>
    /// Глубина
    /// </summary>
    Depth,
    /// <summary>
    /// Дата производства
    /// </summary>
    ProductionDate,
    /// <summary>
    /// Длина
    /// </summary>
    Length,
    /// <summary>
    /// Длина упаковки
    /// </summary>
    PackageLength,
    /// <summary>
    /// Код производителя
    /// </summary>
    ManufacturerCode,
    /// <summary>
    /// Комплектность
    /// </summary>
    CompleteSet,
    /// <summary>
    /// Масса брутто
    /// </summary>
    GrossMass,
    /// <summary>
    /// Масса нетто
    /// </summary>
    NetMass,
    /// <summary>
    /// Модель
    /// </summary>
    ModelName,
    /// <summary>
    /// НДС
    /// </summary>
    ValueAddedTax,
    /// <summary>
    /// Объем
    /// </summary>
    Volume,
    /// <summary>
    /// Производитель
    /// </summary>
    Manufacturer,
    /// <summary>
    /// Серийный номер
    /// </summary>
    Series,
    /// <summary>
    /// Срок годности
    /// </summary>
    ExpirationDate,
    /// <summary>
    /// Срок службы
    /// </summary>
    ServiceLife,
    /// <summary>
    /// Страна изготовителя
    /// </summary>
    CountryManufacturer,
    /// <summary>
    /// Температура хранения
    /// </summary>
    StorageTemperature,
    /// <summary>
    /// Цвет
    /// </summary>
    Colour,
    /// <summary>
    /// Цена
    /// </summary>
    Price,
    /// <summary>
    /// Ширина
    /// </summary>
    Width,
    /// <summary>
    /// Ширина упаковки
    /// </summary>
    PackingWidth,
    /// <summary>
    /// Штрихкод
    /// </summary>
    Barcode,
    /// <summary>
    /// Номер
    /// </summary>
    Number,
    /// <summary>
    /// Характер
    /// </summary>
    TicketNature,
    /// <summary>
    /// Инициатор
    /// </summary>
    TicketInitiator,
    /// <summary>
    /// Ответственный
    /// </summary>
    TicketCurrentAccountableUser,
    /// <summary>
    /// Состояние
    /// </summary>
    TicketStatus,
    /// <summary>
    /// Приоритет
    /// </summary>
    TicketPriority,
    /// <summary>
    /// Планируемый срок выполнения
    /// </summary>
    PlannedDateOfCompletion,
    /// <summary>
    /// Пояснение
    /// </summary>
    Note,
    /// <summary>
    /// Распространяет
    /// </summary>
    Distributor,
    /// <summary>
    /// Класс документа
    /// </summary>
    DocumentClass,
    /// <summary>
    /// Обозначение документа
    /// </summary>
    NumberDesignationDocument,
    /// <summary>
    /// Вид извещения
    /// </summary>
    ChangeType,
    /// <summary>
    /// Группа KGS
    /// </summary>
    KgsGroup,
    /// <summary>
    /// Код МКС
    /// </summary>
    MksCode,
    /// <summary>
    /// Код ОКС
    /// </summary>
    OksCode,
    /// <summary>
    /// Утверждающий орган
    /// </summary>
    ApprovingAuthority,
    /// <summary>
    /// Дата и источник публикации
    /// </summary>
    PublicationInfo,
    /// <summary>
    /// Кем разработан
    /// </summary>
    DeveloperDocument,
    /// <summary>
    /// Утверждено
    /// </summary>
    Approved,
    /// <summary>
    /// Дата введения в действие
    /// </summary>
    StartDate,
    /// <summary>
    /// Дата окончания приёмки
    /// </summary>
    FinishDate,
    /// <summary>
    /// Дата внедрения изменения (извещения)
    /// </summary>
    ChangeRevisionDate,
    /// <summary>
    /// Дата окончательной экспертизы и утверждения акта приёмки
    /// </summary>
    AcceptanceApprovalDate,
    /// <summary>
    /// Соответствие другим документам
    /// </summary>
    ComplianceDocument,
    /// <summary>
    /// Изменение взамен
    /// </summary>
    ReplacedByInsteadOf,
    /// <summary>
    /// Документ-аналог
    /// </summary>
    ReplacementDocument,
    /// <summary>
    /// Документ-замена
    /// </summary>
    ReplacementDocuments,
    /// <summary>
    /// Номер изменения
    /// </summary>
    ChangeNumber,
    /// <summary>
    /// Область распространения
    /// </summary>
    ApplicationFeatures,
    /// <summary>
    /// Принадлежность к ДСОП
    /// </summary>
    DsopBelonging,
    /// <summary>
    /// Состояние объекта
    /// </summary>
    DocumentStatus,
    /// <summary>
    /// Степень гармонизации
    /// </summary>
    HarmonizationDegree,
    /// <summary>
    /// Степень соответствия стандарту
    /// </summary>
    DegreeComplianceStandard,
    /// <summary>
    /// Документ, процедуру применения которого регламентирует данный документ
    /// </summary>
    ProcedureApplicationDocument,
    /// <summary>
    /// Документ утвержден
    /// </summary>
    ApprovedDocument,
    /// <summary>
    /// Индекс раздела
    /// </summary>
    DocumentIndex,
    /// <summary>
    /// Файл
    /// </summary>
    LoodsmanDocGuid,
    /// <summary>
    /// Ключевой атрибут Loodsman
    /// </summary>
    LoodsmanDocKeyAttr,
    /// <summary>
    /// Тип документа Loodsman
    /// </summary>
    LoodsmanDocType,
    /// <summary>
    /// Версия документа Loodsman
    /// </summary>
    LoodsmanDocVersion
}
