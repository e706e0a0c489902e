/*
 * Wraps a model comparing condition definition and exposes it through the API interface. Role
 * getters (link definition, source, destination, metadata) ask the factory for an API object on
 * every read and cast the result with `as`, so a result of another type comes back as null.
 * Attribute setters read the current value, and only when it differs hand the logger a callback
 * that applies the change, a resource display name and the old and new values. Operation and
 * Options are translated between model and API codes using CurrentType, so one API integer can map
 * to different model values depending on the comparison type.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using EnumConverter = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.EnumConverter;
using ModelAbleToHaveChangeableName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName;
using ModelAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
using ModelCodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject;
// ReSharper disable InconsistentNaming
using WrapperComparingConditionDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionDefinition;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ComparingConditionDefinition : ApiObject, IComparingConditionDefinition
    {
        /// <summary>
        /// Used by every role getter; nothing is cached, so each read calls Create again on the
        /// current wrapped reference.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        #region Конструктор

        public ComparingConditionDefinition(
            WrapperComparingConditionDefinition wrapperComparingConditionDefinition,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper) :
             base(subscriptionsManager, objectIdMapper, registry)
        {
            // Must be assigned before the subscription and the identifier, because both read it.
            WrapperComparingConditionDefinition = wrapperComparingConditionDefinition;
            _factory = factory;
            // Registers the wrapped model object with the base class subscriber at medium
            // priority, so its changes are tracked for this API object.
            MainPropertySubscriber.SubscribeTo(WrapperComparingConditionDefinition, new SubscriptionInfo(SubscriptionPriority.Medium), SubscriptionMode.Default);

            // The string comes from nameof on the same enum member, so the parse finds that member
            // and Identifier is built from the model's ObjectId.
            if (Enum.TryParse(nameof(ObjectType.ComparingConditionDefinition), out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperComparingConditionDefinition.ObjectId);
            }
        }

        #endregion

        #region Методы доступа

        #region Свойства роли

        /// <inheritdoc cref="IComparingConditionDefinition.LinkDefinition"/>
        [MetaMemberType(MemberTypes.Role)]
        public ILinkDefinition LinkDefinition => _factory.Create(WrapperComparingConditionDefinition.LinkDefinition) as ILinkDefinition;

        /// <inheritdoc cref="IComparingConditionDefinition.Source"/>
        [MetaMemberType(MemberTypes.Role)]
        public IComparingConditionDefinitionEnd Source => _factory.Create(WrapperComparingConditionDefinition.Source) as IComparingConditionDefinitionEnd;

        /// <inheritdoc cref="IComparingConditionDefinition.Destination"/>
        [MetaMemberType(MemberTypes.Role)]
        public IComparingConditionDefinitionEnd Destination => _factory.Create(WrapperComparingConditionDefinition.Destination) as IComparingConditionDefinitionEnd;

        #endregion

        #region Производные атрибуты

        /// <inheritdoc cref="IComparingConditionDefinition.CurrentType"/>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public PropertyMixedComparisonType CurrentType => EnumConverter.ToPropertyMixedComparisonType(WrapperComparingConditionDefinition.CurrentType);

        #endregion

        #endregion

        #region Свойства реализации интерфейса IIModelObjectWrapper

        /// <summary>
        /// Single source of truth; the other Wrapper* properties below return this same instance
        /// viewed through narrower interfaces.
        /// </summary>
        public WrapperComparingConditionDefinition WrapperComparingConditionDefinition { get; }

        #endregion

        #region Свойства реализации интерфейса IDeleteableApiObject

        /// <summary>
        /// Exposes the wrapped object as IDeleteable for the deletion interface; no conversion
        /// takes place.
        /// </summary>
        public IDeleteable WrapperDeleteableApiObject => WrapperComparingConditionDefinition;

        #endregion

        #region Свойства реализации интерфейса IAbleToHaveChangeableName

        public ModelAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperComparingConditionDefinition;

        #endregion

        #region Свойства реализации интерфейса IAbleToHaveName

        public ModelAbleToHaveName WrapperAbleToHaveName => WrapperComparingConditionDefinition;

        #endregion

        #region Свойства реализации интерфейса ICodeableApiObject

        public ModelCodeableApiObject WrapperCodeableApiObject => WrapperComparingConditionDefinition;

        #endregion

        #region Свойства реализации класса ApiObject

        /// <inheritdoc cref="ApiObject.WrapperStorageType" />
        public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType((WrapperComparingConditionDefinition as IStoreable).StorageType);

        /// <inheritdoc cref="ApiObject.WrapperWriteAccess" />
        public override bool WrapperWriteAccess => (WrapperComparingConditionDefinition as IStoreable).WriteAccess;

        #endregion

        #region Операции реализации класса ApiObject

        /// <inheritdoc cref="ApiObject.WrapperIsAlive()" />
        public override bool WrapperIsAlive() => (WrapperComparingConditionDefinition as IAbleToDie)?.IsAlive ?? false;

        /// <inheritdoc cref="ApiObject.WrapperSignAllDerived()" />
        public override void WrapperSignAllDerived()
        {
            // The base marks are applied first, then the model's own derived marks; if the wrapped
            // object is not an IModelObject the second call is skipped.
            base.WrapperSignAllDerived();

            (WrapperComparingConditionDefinition as IModelObject)?.SignAllDerived();
        }

        #endregion

        #region Свойства, реализующие методы доступа

        /// <inheritdoc cref="IAbleToHaveChangeableName.Name" />
        public string Name
        {
            // Reads through the changeable-name view of the wrapped object; no local copy is kept.
            get => (WrapperComparingConditionDefinition as ModelAbleToHaveChangeableName).Name;
            set
            {
                // The old value is read through the getter, so the comparison is against what the
                // model holds now.
                var oldValue = Name;
                var newValue = value;
                // Only a real change is logged; setting the same name creates no log entry.
                if (oldValue != newValue)
                {
                    // The callback ignores the old value and writes the new name onto the object
                    // it is given; the wrapped object is passed as that object.
                    ComparingConditionDefinitionLogger.LogPropertyEditing(
                        (comparingConditionDefinition, _, newName) =>
                        {
                            (comparingConditionDefinition as ModelAbleToHaveChangeableName).Name = newName;
                        },
                        WrapperComparingConditionDefinition,
                        StringResources.Name,
                        oldValue,
                        newValue);
                }

                (WrapperComparingConditionDefinition as ModelAbleToHaveChangeableName).Name = value;
            }
        }

        /// <inheritdoc cref="ICodeableApiObject.Code" />
        public string Code
        {
            // Reads through the codeable view of the wrapped object.
            get => (WrapperComparingConditionDefinition as ModelCodeableApiObject).Code;
            set
            {
                var oldValue = Code;
                var newValue = value;
                // As with Name, the logger is only called when the code actually differs.
                if (oldValue != newValue)
                {
                    // Callback writes the new code through the codeable interface of the object it
                    // receives.
                    ComparingConditionDefinitionLogger.LogPropertyEditing(
                        (comparingConditionDefinition, _, newCode) =>
                        {
                            (comparingConditionDefinition as ModelCodeableApiObject).Code = newCode;
                        },
                        WrapperComparingConditionDefinition,
                        StringResources.Code,
                        oldValue,
                        newValue);
                }

                (WrapperComparingConditionDefinition as ModelCodeableApiObject).Code = value;
            }
        }

        /// <inheritdoc cref="IComparingConditionDefinition.IsMandatory"/>
        [MetaMemberType(MemberTypes.Attribute)]
        public bool IsMandatory
        {
            // Plain pass-through of the model flag; no conversion is needed for a bool.
            get => WrapperComparingConditionDefinition.IsMandatory;
            set
            {
                var oldValue = IsMandatory;
                var newValue = value;
                if (oldValue != newValue)
                {
                    // The callback assigns through the model interface directly, with no cast
                    // needed.
                    ComparingConditionDefinitionLogger.LogPropertyEditing(
                        (comparingConditionDefinition, _, newIsMandatory) =>
                        {
                            comparingConditionDefinition.IsMandatory = newIsMandatory;
                        },
                        WrapperComparingConditionDefinition,
                        StringResources.IsMandatory,
                        oldValue,
                        newValue);
                }

                // Written unconditionally after the optional logging step.
                WrapperComparingConditionDefinition.IsMandatory = value;
            }
        }

        /// <inheritdoc cref="IComparingConditionDefinition.Operation"/>
        [MetaMemberType(MemberTypes.Attribute)]
        public int Operation
        {
            // The model operation value is converted to its API code using the current comparison
            // type, so the result depends on CurrentType as well as Operation.
            get => WrapperComparingConditionDefinition.Operation.GetApiCompareOperation(WrapperComparingConditionDefinition.CurrentType);
            set
            {
                // Unlike Name, Code and IsMandatory, this setter writes the model only from inside
                // the logger callback; when old equals new nothing runs at all.
                var oldValueApi = Operation;
                var newValueApi = value;
                if (oldValueApi != newValueApi)
                {
                    // Metadata list of comparison operations, each with a model Value and a
                    // display Name, used here only to build readable log text.
                    var operations = WrapperComparingConditionDefinition.Metadata.ComparisonOperations;

                    // Names are looked up by model value in the metadata list. A value with no
                    // matching entry is logged as null rather than failing.
                    var oldValueString = operations.FirstOrDefault(operation => operation.Value == WrapperComparingConditionDefinition.Operation)?.Name;
                    // The new API value is first converted to a model value with the same
                    // CurrentType, because the metadata list is keyed by model values.
                    var newValueString = operations.FirstOrDefault(operation => operation.Value == newValueApi.GetModelCompareOperation(WrapperComparingConditionDefinition.CurrentType))?.Name;

                    ComparingConditionDefinitionLogger.LogPropertyEditing(
                    (_, _, _) =>
                    {
                        // The callback ignores all its arguments and writes to the captured
                        // wrapped object after converting the API value back to a model operation.
                        WrapperComparingConditionDefinition.Operation = newValueApi.GetModelCompareOperation(WrapperComparingConditionDefinition.CurrentType);
                    },
                    WrapperComparingConditionDefinition,
                    StringResources.Operation,
                    oldValueString,
                    newValueString);
                }
			}
        }

		/// <inheritdoc cref="IComparingConditionDefinition.Options"/>
		[MetaMemberType(MemberTypes.Attribute)]
		public int Options
		{
			// Model option flags are converted to API flags using the current comparison type.
			get => WrapperComparingConditionDefinition.Options.GetApiCompareOptions(WrapperComparingConditionDefinition.CurrentType);
			set
			{
				// Old value comes from the getter, so it is already in API form and comparable
				// with the incoming value.
				var oldValueApi = Options;
				var newValueApi = value;
				if (oldValueApi != newValueApi)
				{
					// Options are described per operation, so the entry for the current model
					// Operation is fetched; First throws InvalidOperationException if no entry
					// matches.
					var operation = WrapperComparingConditionDefinition.Metadata.ComparisonOperations
						.First(operation => operation.Value == WrapperComparingConditionDefinition.Operation);
					// An option counts as selected when OR-ing its value into the flags leaves
					// them unchanged. Example: flags 5 (binary 101) with option 4 gives 5,
					// selected; with option 2 gives 7, not selected. An option with value 0 always
					// matches.
					var oldOptions = operation.Options.Where(option =>
						(oldValueApi | option.Value) == oldValueApi).ToList();
					// Two or more names are joined as "A, B"; exactly one gives that name; none
					// gives null.
					var oldOptionsString = oldOptions.Count > 1 ? oldOptions.Select(option => option.Name).Aggregate((leftOption, rightOption) => leftOption + ", " + rightOption) : oldOptions.Select(option => option.Name).FirstOrDefault();
					var newOptions = operation.Options.Where(option =>
						(newValueApi | option.Value) == newValueApi).ToList();
					// Same matching and joining as for the old flags, applied to the incoming
					// value.
					var newOptionsString = newOptions.Count > 1 ? newOptions.Select(option => option.Name).Aggregate((leftOption, rightOption) => leftOption + ", " + rightOption) : newOptions.Select(option => option.Name).FirstOrDefault();

					ComparingConditionDefinitionLogger.LogPropertyEditing(
						(_, _, _) =>
						{
							// Writes the model only through this callback, converting API flags
							// back with the current comparison type.
							WrapperComparingConditionDefinition.Options = newValueApi.GetModelCompareOptions(WrapperComparingConditionDefinition.CurrentType);
						},
						WrapperComparingConditionDefinition,
						StringResources.Options,
						oldOptionsString,
						newOptionsString);
				}
            }
		}

		/// <inheritdoc cref="IComparingConditionDefinition.Metadata"/>
		[MetaMemberType(MemberTypes.Role)]
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IComparingConditionDefinitionMetadata Metadata => _factory.Create(WrapperComparingConditionDefinition.Metadata) as IComparingConditionDefinitionMetadata;

        #endregion

        #region Операции, чьи методы реализованы

        /// <inheritdoc cref="IDeleteableApiObject.Delete()"/>
        public void Delete()
        {
            // Passes the model's Delete method as the action, together with the object being
            // deleted, so deletion goes through the logger.
            ComparingConditionDefinitionLogger.LogDeleting(
                WrapperComparingConditionDefinition.Delete,
                WrapperComparingConditionDefinition);
        }

        #endregion

		#region Вспомогательные методы

		/// <summary>
		/// Свойство, возвращающий обработчик событий протоколирования.
		/// </summary>
		private ComparingConditionDefinitionLogger ComparingConditionDefinitionLogger => Registry.EventLoggersSource.ComparingConditionDefinitionLogger;

		#endregion
	}
}
