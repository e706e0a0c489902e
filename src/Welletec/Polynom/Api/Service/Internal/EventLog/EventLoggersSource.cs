/*
 * Builds one shared EventLogger from the event-log-records registry and the properties registry,
 * then builds a fixed set of per-entity loggers on top of it and exposes each through a get-only
 * property. Most loggers take the shared logger alone. Some also take the registry's own concept
 * and common model registry, and the four enum item loggers also take the property definition
 * logger. PropertyOwnerLogger, AccessControlLogger, ConceptAppointerLogger, DocumentOwnerLogger
 * and FormulaAppointerLogger take this source itself. The logging switch and the general free-text
 * records both pass straight through to the shared logger.
 */
using Welletec.Polynom.Wrapper.EventLogRecords;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    public class EventLoggersSource
    {
        /// <summary>
        /// The single EventLogger created by the constructor. Every logger built here that takes an
        /// EventLogger receives this same instance, so a flag set on it, such as IsLoggingEnabled,
        /// lives on the one object they all share.
        /// </summary>
        private readonly EventLogger _eventLogger;
        /// <summary>
        /// Property assignments run top to bottom. A logger handed an earlier property, or this
        /// whole source, is built while every property assigned further down is still null. If such
        /// a constructor read another logger from the source, it would see only those already
        /// assigned, so reordering these lines changes what those constructors find.
        /// </summary>
        public EventLoggersSource(IEventLogRecordsModelRegistry eventLogRecordsModelRegistryLogWriter,
                                  IPropertiesModelRegistry propertiesModelRegistry)
        {

            // Read once, so the group, element, document, viewpoint, file and link instance
            // loggers all receive the same own-concept object.
            var ownConcept = propertiesModelRegistry.ConceptsPackageRegistry.OwnConcept;

            // Must come before every other assignment, because each logger below is handed
            // _eventLogger, either directly or through this source.
            this._eventLogger = new EventLogger(eventLogRecordsModelRegistryLogWriter, propertiesModelRegistry);


            // SessionLogger is the only logger here given the whole properties registry rather
            // than one of its parts.
            this.SessionLogger = new SessionLogger(_eventLogger, propertiesModelRegistry);
            this.TransactionLogger = new TransactionLogger(_eventLogger);
            this.ReferenceLogger = new ReferenceLogger(_eventLogger);
            this.PropertyDefinitionLogger = new PropertyDefinitionLogger(_eventLogger);
            // ConceptLogger and LinkDefinitionLogger take the common model registry but not the
            // own concept.
            this.ConceptLogger = new ConceptLogger(_eventLogger, propertiesModelRegistry.CommonModelRegistry);
            this.LinkDefinitionLogger = new LinkDefinitionLogger(_eventLogger, propertiesModelRegistry.CommonModelRegistry);
            this.CatalogLogger = new CatalogLogger(_eventLogger);
            this.ComparingConditionDefinitionLogger = new ComparingConditionDefinitionLogger(_eventLogger);
            // GroupLogger uses the triple of shared logger, own concept and common model registry.
            // ElementLogger, DocumentLogger, ViewpointLogger, FileLogger and LinkInstanceLogger
            // are built the same way.
            this.GroupLogger = new GroupLogger(_eventLogger, ownConcept, propertiesModelRegistry.CommonModelRegistry);
            this.DocumentGroupLogger = new DocumentGroupLogger(_eventLogger);
            this.ViewpointGroupLogger = new ViewpointGroupLogger(_eventLogger);
            this.PropDefGroupLogger = new PropDefGroupLogger(_eventLogger);
            this.LinkDefGroupLogger = new LinkDefGroupLogger(_eventLogger);
            this.RoleLogger = new RoleLogger(_eventLogger);
            this.UserLogger = new UserLogger(_eventLogger);
            this.DepartmentLogger = new DepartmentLogger(_eventLogger);
            this.PositionLogger = new PositionLogger(_eventLogger);
            this.ElementLogger = new ElementLogger(_eventLogger, ownConcept, propertiesModelRegistry.CommonModelRegistry);
            this.DocumentLogger = new DocumentLogger(_eventLogger, ownConcept, propertiesModelRegistry.CommonModelRegistry);
            this.ViewpointLogger = new ViewpointLogger(_eventLogger, ownConcept, propertiesModelRegistry.CommonModelRegistry);
            this.FileLogger = new FileLogger(_eventLogger, ownConcept, propertiesModelRegistry.CommonModelRegistry);
            // Receives the source instead of the shared logger. At this point properties from
            // DocumentCatalogLogger onward are not yet assigned.
            this.PropertyOwnerLogger = new PropertyOwnerLogger(this);
            this.AccessControlLogger = new AccessControlLogger(this);
            this.ReferenceSecurityLogger = new ReferenceSecurityLogger(_eventLogger);
            this.CatalogSecurityLogger = new CatalogSecurityLogger(_eventLogger);
            this.DocumentCatalogSecurityLogger = new DocumentCatalogSecurityLogger(_eventLogger);
            this.ViewpointCatalogSecurityLogger = new ViewpointCatalogSecurityLogger(_eventLogger);
            this.GroupSecurityLogger = new GroupSecurityLogger(_eventLogger);
            this.DocumentGroupSecurityLogger = new DocumentGroupSecurityLogger(_eventLogger);
            this.ViewpointGroupSecurityLogger = new ViewpointGroupSecurityLogger(_eventLogger);
            this.DocumentCatalogLogger = new DocumentCatalogLogger(_eventLogger);
            this.ViewpointCatalogLogger = new ViewpointCatalogLogger(_eventLogger);
            // ConceptAppointerLogger and DocumentOwnerLogger also receive the source. By now every
            // property up to ViewpointCatalogLogger is set.
            this.ConceptAppointerLogger = new ConceptAppointerLogger(this);
            this.DocumentOwnerLogger = new DocumentOwnerLogger(this);
            this.MeasureEntityLogger = new MeasureEntityLogger(_eventLogger);
            this.MeasureUnitLogger = new MeasureUnitLogger(_eventLogger);
            // Reads the PropertyDefinitionLogger property, which is assigned earlier in this
            // constructor. If this line moved above that assignment, the enum item loggers would
            // receive null.
            this.EnumBoolItemLogger = new EnumBoolItemLogger(_eventLogger, PropertyDefinitionLogger);
            this.EnumDoubleItemLogger = new EnumDoubleItemLogger(_eventLogger, PropertyDefinitionLogger);
            this.EnumIntItemLogger = new EnumIntItemLogger(_eventLogger, PropertyDefinitionLogger);
            this.EnumStringItemLogger = new EnumStringItemLogger(_eventLogger, PropertyDefinitionLogger);
            this.LinkInstanceLogger = new LinkInstanceLogger(_eventLogger, ownConcept, propertiesModelRegistry.CommonModelRegistry);
            this.StorageLogger = new StorageLogger(_eventLogger);
            this.FormulaGroupLogger = new FormulaGroupLogger(_eventLogger);
            this.FormulaLogger = new FormulaLogger(_eventLogger);
            // FormulaAppointerLogger receives the source after FormulaGroupLogger and
            // FormulaLogger are assigned. Properties from PermissionLogger onward are still null
            // at this point.
            this.FormulaAppointerLogger = new FormulaAppointerLogger(this);
            this.PermissionLogger = new PermissionLogger(_eventLogger);
            this.ElementFactoryLogger = new ElementFactoryLogger(_eventLogger);
            this.ElementFactoryTableLogger = new ElementFactoryTableLogger(_eventLogger);
            this.ElementFactoryTableRowLogger = new ElementFactoryTableRowLogger(_eventLogger);
            this.ViewpointFactoryTableLogger = new ViewpointFactoryTableLogger(_eventLogger);
            this.ViewpointFactoryTableRowLogger = new ViewpointFactoryTableRowLogger(_eventLogger);
            this.ViewpointTableDefinitionLogger = new ViewpointTableDefinitionLogger(_eventLogger);
            this.RestrictedListLogger = new RestrictedListLogger(_eventLogger);
            this.SimilarCharactersTableLogger = new SimilarCharactersTableLogger(_eventLogger);
            this.SimilarCharactersLogger = new SimilarCharactersLogger(_eventLogger);

        }

        /// <summary>
        /// Holds no state of its own. Reading and writing go straight to the shared EventLogger, so
        /// a value set here is the one every logger holding that instance sees.
        /// </summary>
        public bool IsLoggingEnabled
        {
            get 
            { 
                return this._eventLogger.IsLoggingEnabled; 
            }
            set 
            { 
                this._eventLogger.IsLoggingEnabled  = value; 
            }
        }

        /// <summary>
        /// Writes a general record not tied to any object. The message is wrapped in a one-element
        /// array, object and type ids are passed as 0 and 0, and the last argument is Guid.Empty.
        /// For example, AddRecord("started", t) forwards (General, ["started"], 0, 0, t,
        /// Guid.Empty).
        /// </summary>
        public void AddRecord(string message, EventRecordTypes type)
        {
            this._eventLogger.AddRecord(EventKind.General, new string[] { message }, 0,0, type, Guid.Empty);
        }

        /// <summary>
        /// Same as the overload above, except the object and type ids come from
        /// coreObjectIdentifier instead of zeros. For example, ObjectId 42 and TypeId 7 are
        /// forwarded as 42 and 7, with Guid.Empty still in last place.
        /// </summary>
        public void AddRecord(string message, EventRecordTypes type,
                                    Welletec.Polynom.Engine.Common.Identificable.CoreObjectIdentifier coreObjectIdentifier)
        {

            this._eventLogger.AddRecord(EventKind.General, new string[] { message }, 
                                        coreObjectIdentifier.ObjectId, 
                                        coreObjectIdentifier.TypeId,
                                        type, Guid.Empty);
        }


        #region loggers

        /// <summary>
        /// Each logger property is get-only and set only in the constructor, so a source keeps the
        /// same logger instances for its whole lifetime.
        /// </summary>
        public SessionLogger SessionLogger { get; }

        public TransactionLogger TransactionLogger { get; }

        public ReferenceLogger ReferenceLogger { get; }

        public PropertyDefinitionLogger PropertyDefinitionLogger { get; }

        public ConceptLogger ConceptLogger { get; }

        public LinkDefinitionLogger LinkDefinitionLogger { get; }

        public CatalogLogger CatalogLogger { get; }

        public ComparingConditionDefinitionLogger ComparingConditionDefinitionLogger { get; }

        public GroupLogger GroupLogger { get; }

        public DocumentGroupLogger DocumentGroupLogger { get; }

        public ViewpointGroupLogger ViewpointGroupLogger { get; }

        public PropDefGroupLogger PropDefGroupLogger { get; }

        public LinkDefGroupLogger LinkDefGroupLogger { get; }

        public RoleLogger RoleLogger { get; }

        public UserLogger UserLogger { get; }

        public DepartmentLogger DepartmentLogger { get; }

        public PositionLogger PositionLogger { get; }

        public ElementLogger ElementLogger { get; }

        public DocumentLogger DocumentLogger { get; }

        public ViewpointLogger ViewpointLogger { get; }

        public FileLogger FileLogger { get; }

        /// <summary>
        /// Built from this source rather than from the shared logger, like AccessControlLogger
        /// below.
        /// </summary>
        public PropertyOwnerLogger PropertyOwnerLogger { get; }

        public AccessControlLogger AccessControlLogger { get; }

        public ReferenceSecurityLogger ReferenceSecurityLogger { get; }

        public CatalogSecurityLogger CatalogSecurityLogger { get; }

        public DocumentCatalogSecurityLogger DocumentCatalogSecurityLogger { get; }

        public ViewpointCatalogSecurityLogger ViewpointCatalogSecurityLogger { get; }

        public GroupSecurityLogger GroupSecurityLogger { get; }

        public DocumentGroupSecurityLogger DocumentGroupSecurityLogger { get; }

        public ViewpointGroupSecurityLogger ViewpointGroupSecurityLogger { get; }

        public DocumentCatalogLogger DocumentCatalogLogger { get; }

        public ViewpointCatalogLogger ViewpointCatalogLogger { get; }

        public ConceptAppointerLogger ConceptAppointerLogger { get; }

        public DocumentOwnerLogger DocumentOwnerLogger { get; }

        public MeasureEntityLogger MeasureEntityLogger { get; }

        public MeasureUnitLogger MeasureUnitLogger { get; }

        public EnumBoolItemLogger EnumBoolItemLogger { get; }

        public EnumDoubleItemLogger EnumDoubleItemLogger { get; }

        public EnumIntItemLogger EnumIntItemLogger { get; }

        public EnumStringItemLogger EnumStringItemLogger { get; }

        public LinkInstanceLogger LinkInstanceLogger { get; }

        public StorageLogger StorageLogger { get; }

        public FormulaGroupLogger FormulaGroupLogger { get; }

        public FormulaLogger FormulaLogger { get; }

        /// <summary>
        /// Built from this source, like the other appointer loggers.
        /// </summary>
        public FormulaAppointerLogger FormulaAppointerLogger { get; }

        public PermissionLogger PermissionLogger { get; }

        public ElementFactoryLogger ElementFactoryLogger { get; }

        public ElementFactoryTableLogger ElementFactoryTableLogger { get; }

        public ElementFactoryTableRowLogger ElementFactoryTableRowLogger { get; }

        public ViewpointFactoryTableLogger ViewpointFactoryTableLogger { get; }

        public ViewpointFactoryTableRowLogger ViewpointFactoryTableRowLogger { get; }

        public ViewpointTableDefinitionLogger ViewpointTableDefinitionLogger { get; }

        public RestrictedListLogger RestrictedListLogger { get; }

        public SimilarCharactersTableLogger SimilarCharactersTableLogger { get; }

        /// <summary>
        /// Last one assigned in the constructor. A logger given this source can find it non-null
        /// only after the constructor has returned.
        /// </summary>
        public SimilarCharactersLogger SimilarCharactersLogger { get; }



        #endregion

    }
}
