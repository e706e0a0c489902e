/*
 * Wraps changes to link definitions, their ends, scopes, appointed concepts and link instances in
 * event-log entries. The caller passes the change as a delegate along with the objects it touches.
 * Most methods run that delegate inside a try block. On success they add a record of the matching
 * EventKind to a shared EventLogger. On an exception they add the paired WithError kind, with the
 * exception message as the last argument, and rethrow. Where the target already exists, display
 * names are read before the delegate runs. Methods whose delegate returns bool log success only on
 * true and hand the flag back. One method hands the whole job to PropertyOwnerLogger.
 */
using System;
using System.Collections.Generic;

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Holds no state of its own beyond the two injected collaborators, so one instance can serve
    /// many operations; every public method is a self-contained run-then-record step that the
    /// caller uses in place of calling the change directly.
    /// </summary>
    public class LinkDefinitionLogger
    {
        #region Поля

        /// <summary>
        /// Sink for both success records (AddEventRecord) and failure records (AddErrorRecord);
        /// every method writes through it, and it is also handed on to PropertyOwnerLogger when
        /// scope property values change.
        /// </summary>
        private readonly EventLogger _logger;
        /// <summary>
        /// Used only when a link-end scope property value changes, where it is passed through to
        /// PropertyOwnerLogger.LogPropertyValueChanging; no other method reads it.
        /// </summary>
        private readonly ICommonModelRegistry _commonModelRegistry;

        #endregion Поля

        #region Конструкторы

        /// <summary>
        /// Stores both dependencies as given, with no null checks, so a null logger only surfaces
        /// when the first method tries to write a record.
        /// </summary>
        public LinkDefinitionLogger(EventLogger logger, ICommonModelRegistry commonModelRegistry)
        {
            _logger = logger;
            _commonModelRegistry = commonModelRegistry;
        }

        #endregion Конструкторы

        #region Методы

        /// <summary>
        /// Runs the factory and, once it returns, logs the new definition's name against its own
        /// ObjectId and TypeId, then returns the same instance to the caller.
        /// </summary>
        public ILinkDefinition LogCreating(Func<ILinkDefinition> creatingFunc)
        {
            // The logging call sits inside the try too, so an exception thrown while writing the
            // success record, or while reading Name from a null result, is also logged as a
            // creation error and rethrown.
            try
            {
                var linkDefinition = creatingFunc();
                _logger.AddEventRecord(EventKind.CreatingLinkDefinition, [linkDefinition.Name], linkDefinition.ObjectId, linkDefinition.TypeId);
                return linkDefinition;
            }
            catch(Exception ex)
            {
                // The error record uses the overload without an object id, because if the factory
                // throws there is no created object to attach the entry to.
                _logger.AddErrorRecord(EventKind.CreatingLinkDefinitionWithError, [ex.Message]);
                // A bare throw keeps the original stack trace, so callers see the exception
                // exactly as the factory raised it.
                throw;
            }
        }

        /// <summary>
        /// Applies a property change to a link definition and logs the property's display name, the
        /// definition name and both values. The record is attached to the definition itself.
        /// </summary>
        public void LogPropertyEditing<T>(Action<ILinkDefinition, T, T> propertyEditingAction,
                                                    ILinkDefinition linkDefinition,
                                                    string displayPropertyName,
                                                    T oldValue,
                                                    T newValue)
        {
            // Read before the action runs, so if the action renames the definition, the record
            // still shows the name it had beforehand.
            string linkDefinitionName = linkDefinition.Name;
            try
            {
                propertyEditingAction(linkDefinition, oldValue, newValue);
                // Values are turned into text by string interpolation, so a null value becomes an
                // empty string. For example, old 5 and new 7 give the arguments "5" and "7" after
                // the property and definition names.
                _logger.AddEventRecord(EventKind.EditLinkDefinitionProperty, [displayPropertyName, linkDefinitionName, $"{oldValue}", $"{newValue}"],
                                                    linkDefinition.ObjectId, linkDefinition.TypeId);
            }
            catch(Exception ex)
            {
                // The failure record keeps the same argument order as the success record and
                // appends the exception message, so both kinds can share one layout.
                _logger.AddErrorRecord(EventKind.EditLinkDefinitionPropertyWithError, [displayPropertyName, linkDefinitionName, $"{oldValue}", $"{newValue}", ex.Message],
                                                    linkDefinition.ObjectId, linkDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Same flow as LogPropertyEditing, but oldValue and newValue only reach the action and are
        /// left out of the record. Only the display property name and the definition name are
        /// logged.
        /// </summary>
        public void LogPropertyEditingWithoutValues<T>(Action<ILinkDefinition, T, T> propertyEditingAction,
                                        ILinkDefinition linkDefinition,
                                        string displayPropertyName,
                                        T oldValue,
                                        T newValue)
        {
            string linkDefinitionName = linkDefinition.Name;
            try
            {
                propertyEditingAction(linkDefinition, oldValue, newValue);
                _logger.AddEventRecord(EventKind.EditLinkDefinitionPropertyWithoutValues, [displayPropertyName, linkDefinitionName],
                                                    linkDefinition.ObjectId, linkDefinition.TypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.EditLinkDefinitionPropertyWithoutValuesWithError, [displayPropertyName, linkDefinitionName, ex.Message],
                                                    linkDefinition.ObjectId, linkDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Edits a property on one end of a link definition. The change is applied to the end, but
        /// the record is filed under the owning definition's ObjectId and TypeId, not the end's.
        /// </summary>
        public void LogLinkDefEndPropertyEditing<T>(Action<ILinkDefinitionEnd, T, T> propertyEditingAction,
                                                    ILinkDefinition linkDefinition,
                                                    ILinkDefinitionEnd linkDefinitionEnd,
                                                    string displayPropertyName,
                                                    T oldValue,
                                                    T newValue)
        {
            // Both names are captured before the action, so renaming the end or the definition
            // inside the action does not alter what is logged.
            string linkDefinitionName = linkDefinition.Name;
            string linkDefinitionEndName = linkDefinitionEnd.Name;
            try
            {
                propertyEditingAction(linkDefinitionEnd, oldValue, newValue);
                // Argument order is property, end name, definition name, old value, new value; the
                // end name comes before the definition name here.
                _logger.AddEventRecord(EventKind.EditLinkDefinitionEndProperty, [displayPropertyName, linkDefinitionEndName, linkDefinitionName, $"{oldValue}", $"{newValue}"],
                                                                     linkDefinition.ObjectId, linkDefinition.TypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.EditLinkDefinitionEndPropertyWithError,
                        [displayPropertyName, linkDefinitionEndName, linkDefinitionName, $"{oldValue}", $"{newValue}", ex.Message], linkDefinition.ObjectId, linkDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Same as LogLinkDefEndPropertyEditing, minus the values in the record; old and new values
        /// are still forwarded to the action.
        /// </summary>
        public void LogLinkDefEndPropertyEditingWithoutValues<T>(Action<ILinkDefinitionEnd, T, T> propertyEditingAction,
                                                    ILinkDefinition linkDefinition,
                                                    ILinkDefinitionEnd linkDefinitionEnd,
                                                    string displayPropertyName,
                                                    T oldValue,
                                                    T newValue)
        {
            string linkDefinitionName = linkDefinition.Name;
            string linkDefinitionEndName = linkDefinitionEnd.Name;
            try
            {
                propertyEditingAction(linkDefinitionEnd, oldValue, newValue);
                _logger.AddEventRecord(EventKind.EditLinkDefinitionEndPropertyWithoutValues,
                        [displayPropertyName, linkDefinitionEndName, linkDefinitionName], linkDefinition.ObjectId, linkDefinition.TypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.EditLinkDefinitionEndPropertyWithoutValuesWithError,
                        [displayPropertyName, linkDefinitionEndName, linkDefinitionName, ex.Message], linkDefinition.ObjectId, linkDefinition.TypeId);
                throw;
            }
        }


        /// <summary>
        /// Captures the name first because the definition may no longer be usable for reads once
        /// the delete action has run. The record is then filed under the deleted definition's id
        /// and type.
        /// </summary>
        public void LogDeleting(Action deletingAction, ILinkDefinition linkDefinition)
        {
            string linkDefinitionName = linkDefinition.Name;
            try
            {
                deletingAction();
                _logger.AddEventRecord(EventKind.DeleteLinkDefinition, [linkDefinitionName],
                        linkDefinition.ObjectId, linkDefinition.TypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.DeleteLinkDefinitionWithError, [linkDefinitionName, ex.Message],
                        linkDefinition.ObjectId, linkDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Moves a definition between groups and logs the definition name with the old and new
        /// group names, attached to the definition.
        /// </summary>
        public void LogMoving(Action<ILinkDefinition, ILinkDefGroup, ILinkDefGroup> movingAction,
                                            ILinkDefinition linkDefinition,
                                            ILinkDefGroup oldOwner,
                                            ILinkDefGroup newOwner)
        {
            string linkDefinitionName = linkDefinition.Name;
            // The old owner may be null, in which case a null name is placed in the record
            // arguments. The new owner is dereferenced directly, so it must be non-null.
            string oldOwnerName = oldOwner?.Name;
            string newOwnerName = newOwner.Name;
            try
            {
                movingAction(linkDefinition, oldOwner, newOwner);
                _logger.AddEventRecord(EventKind.MoveLinkDefinitionInGroup,
                        [linkDefinitionName, oldOwnerName, newOwnerName], linkDefinition.ObjectId, linkDefinition.TypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.MoveLinkDefinitionInGroupWithError,
                        [linkDefinitionName, oldOwnerName, newOwnerName, ex.Message], linkDefinition.ObjectId, linkDefinition.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Logs the creation of links from one source element to several destinations. The record
        /// is attached to the source element.
        /// </summary>
        public void LogOneToManyLinkInstanceCreating(Action linkCreatingFunc, ILinkDefinitionEnd linkDefinitionEnd, IElement source, IList<IElement> destinationObjects)
        {
            // Despite the variable name, this holds the name of the end's owning definition, not
            // of the end itself.
            string linkDefinitionEndName = linkDefinitionEnd.Definition.Name;
            string sourceName = source.Name;

            // Builds one comma-separated string of destination names. For example, names A, B and
            // C give "A, B, C". An empty list gives an empty string. A separator is added only
            // once the text so far is non-empty, so leading empty names add nothing.
            string destinationObjectsString = string.Empty;
            foreach(IElement destinationObject in destinationObjects)
            {
                destinationObjectsString += string.IsNullOrEmpty(destinationObjectsString) ? string.Empty : ", ";
                destinationObjectsString += destinationObject.Name;
            }

            try
            {
                // The destination list is joined before the action runs, so changes the action
                // makes to the list or to the names are not reflected in the record.
                linkCreatingFunc();
                _logger.AddEventRecord(EventKind.CreateOneToManyLinkInstance,
                        [linkDefinitionEndName, sourceName, destinationObjectsString], source.ObjectId, source.TypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.CreateOneToManyLinkInstanceWithError,
                        [linkDefinitionEndName, sourceName, destinationObjectsString, ex.Message], source.ObjectId, source.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Creates a single link between two linkable objects and returns the created instance.
        /// Names and ids come from each side's LinkedElement.
        /// </summary>
        public ILinkInstance LogOneToOneLinkInstanceCreating(Func<ILinkInstance> linkCreatingFunc, ILinkDefinitionEnd linkDefinitionEnd, ILinkable source, ILinkable destination)
        {
            string linkDefinitionEndName = linkDefinitionEnd.Definition.Name;
            // The record is attached to the source's LinkedElement rather than to the ILinkable
            // itself, unlike the removal method below.
            IElement sourceElement = source.LinkedElement;
            IElement destinationElement = destination.LinkedElement;

            string sourceName = sourceElement.Name;
            string destinationName = destinationElement.Name;

            try
            {
                // The result is returned only after the success record is written, so a failure
                // while logging turns into an error record and a rethrow even though the link was
                // already created.
                var result = linkCreatingFunc();
                _logger.AddEventRecord(EventKind.CreateOneToOneLinkInstance,
                        [linkDefinitionEndName, sourceName, destinationName], sourceElement.ObjectId, sourceElement.TypeId);
                return result;
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.CreateOneToOneLinkInstanceWithError,
                        [linkDefinitionEndName, sourceName, destinationName, ex.Message], sourceElement.ObjectId, sourceElement.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Removes a single link and logs the definition name with both linked element names. The
        /// record is filed under the source ILinkable's own ObjectId and TypeId.
        /// </summary>
        public void LogOneToOneLinkInstanceRemoving(Action linkRemovingAction, ILinkDefinitionEnd linkDefinitionEnd, ILinkable source, ILinkable destination)
        {
            string linkDefinitionEndName = linkDefinitionEnd.Definition.Name;
            string sourceName = source.LinkedElement.Name;
            string destinationName = destination.LinkedElement.Name;
            try
            {
                linkRemovingAction();
                _logger.AddEventRecord(EventKind.DeleteOneToOneLinkInstance,
                        [linkDefinitionEndName, sourceName, destinationName], source.ObjectId, source.TypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.DeleteOneToOneLinkInstanceWithError,
                        [linkDefinitionEndName, sourceName, destinationName, ex.Message], source.ObjectId, source.TypeId);
                throw;
            }
        }

        /// <summary>
        /// Removes the source's links for this definition end. Only the definition name and the
        /// source name are recorded, since no destinations are passed in.
        /// </summary>
        public void LogOneToManyLinkInstanceRemoving(Action linkRemovingAction, ILinkDefinitionEnd linkDefinitionEnd, ILinkable source)
        {
            string linkDefinitionEndName = linkDefinitionEnd.Definition.Name;
            string sourceName = source.LinkedElement.Name;
            try
            {
                linkRemovingAction();
                _logger.AddEventRecord(EventKind.DeleteOneToManyLinkInstance,
                        [linkDefinitionEndName, sourceName], source.ObjectId, source.TypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.DeleteOneToManyLinkInstanceWithError,
                        [linkDefinitionEndName, sourceName, ex.Message], source.ObjectId, source.TypeId);
                throw;
            }
        }

        /// <summary> Залогировать добавление скоупа </summary>
        /// <param name="addingLinkScopeAction"> Действие, которое необходимо выполнить </param>
        /// <param name="linkDefinitionEnd"> Окончание связи, куда добавится скоуп </param>
        /// <param name="linkScope"> Добавляемый скоуп </param>
        /// <returns> Был ли добавлен скоуп </returns>
        public bool LogAddingLinkScope(Func<bool> addingLinkScopeAction, ILinkDefinitionEnd linkDefinitionEnd, ILinkScope linkScope)
        {
            var linkDefinition = linkDefinitionEnd.Definition;
            string linkDefinitionName = linkDefinition.Name;
            string linkDefinitionEndName = linkDefinitionEnd.Name;
            // A scope that does not expose a name falls back to ToString, so any scope can be
            // logged here without a cast failure.
            string linkScopeName = linkScope is IAbleToHaveName linkScopeWithName
                ? linkScopeWithName.Name
                : linkScope.ToString();
            // Scope changes are recorded against the owning link definition, not against the end
            // that receives the scope.
            var toLogOnOwnerId = linkDefinition.ObjectId;
            var toLogOnOwnerTypeId = linkDefinition.TypeId;

            try
            {
                bool addingResult = addingLinkScopeAction();

                if(addingResult)
                {
                    _logger.AddEventRecord(EventKind.LinkDefEndAddingLinkScope,
                        [linkDefinitionEndName, linkDefinitionName, linkScopeName], toLogOnOwnerId, toLogOnOwnerTypeId);
                }
                // The delegate's flag is returned unchanged so the caller can still react to a
                // scope that was not added, for example because it was already present.
                return addingResult;
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.LinkDefEndAddingLinkScopeWithError,
                    [linkDefinitionEndName, linkDefinitionName, linkScopeName, ex.Message],
                     toLogOnOwnerId, toLogOnOwnerTypeId);
                throw;
            }
        }

        /// <summary> Залогировать удаление скоупа </summary>
        /// <param name="removingLinkScopeAction"> Действие, которое необходимо выполнить </param>
        /// <param name="linkDefinitionEnd"> Окончание связи, откуда удалится скоуп </param>
        /// <param name="linkScope"> Удаляемый скоуп </param>
        /// <returns> Был ли удален скоуп </returns>
        public bool LogRemovingLinkScope(Func<bool> removingLinkScopeAction, ILinkDefinitionEnd linkDefinitionEnd, ILinkScope linkScope)
        {
            var linkDefinition = linkDefinitionEnd.Definition;
            string linkDefinitionName = linkDefinition.Name;
            string linkDefinitionEndName = linkDefinitionEnd.Name;
            // This cast runs before the try block, so a scope without IAbleToHaveName throws
            // InvalidCastException before the action runs and without writing any error record.
            string linkScopeName = ((IAbleToHaveName)linkScope).Name; // скоупы определяются через IDescriptor, а значит они везде уже хотя бы IAbleToHaveName
            var toLogOnOwnerId = linkDefinition.ObjectId;
            var toLogOnOwnerTypeId = linkDefinition.TypeId;

            try
            {
                bool removingResult = removingLinkScopeAction();

                if(removingResult)
                {
                    _logger.AddEventRecord(EventKind.LinkDefEndRemovingLinkScope,
                        [linkDefinitionEndName, linkDefinitionName, linkScopeName], toLogOnOwnerId, toLogOnOwnerTypeId);
                }
                return removingResult;
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.LinkDefEndRemovingLinkScopeWithError,
                    [linkDefinitionEndName, linkDefinitionName, linkScopeName, ex.Message],
                    toLogOnOwnerId, toLogOnOwnerTypeId);
                throw;
            }
        }

        /// <summary> Залогировать добавление свойства ограничения конца связи </summary>
        /// <param name="addingPropertyAction"> Действие, которое необходимо выполнить </param>
        /// <param name="linkDefinitionEnd"> Конец связи, в который добавилось свойство </param>
        /// <param name="simpleCondition"> Добавленное свойство </param>
        public void LogLinkDefinitionEndScopeAddingProperty(Action addingPropertyAction, ILinkDefinitionEnd linkDefinitionEnd, ISimpleCondition simpleCondition)
        {
            string linkDefinitionName = linkDefinitionEnd.Definition.Name;
            string linkDefinitionEndName = linkDefinitionEnd.Name;
            // Both display strings are produced by PropertyOwnerLogger's static formatters, so
            // property and concept names here read the same as in property-owner records.
            string conceptName = PropertyOwnerLogger.FormatContractPart(simpleCondition.Contract);
            string propertyName = PropertyOwnerLogger.FormatPropertyDisplayName(simpleCondition.Definition);

            var toLogOnId = linkDefinitionEnd.ObjectId;
            var toLogOnTypeId = linkDefinitionEnd.TypeId;

            try
            {
                addingPropertyAction();
                // Argument order is end name, definition name, property name, concept name; the
                // error variant appends the exception message.
                _logger.AddEventRecord(EventKind.LinkDefEndScopeAddingProperty,
                        [linkDefinitionEndName, linkDefinitionName, propertyName, conceptName], toLogOnId, toLogOnTypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.LinkDefEndScopeAddingPropertyWithError,
                        [linkDefinitionEndName, linkDefinitionName, propertyName, conceptName, ex.Message], toLogOnId, toLogOnTypeId);
                throw;
            }
        }

        /// <summary> Залогировать удаление свойства ограничения конца связи </summary>
        /// <param name="removingPropertyAction"> Действие, которое необходимо выполнить </param>
        /// <param name="linkDefinitionEnd"> Конец связи, из которого удалилось свойство </param>
        /// <param name="simpleCondition"> Удаляемое свойство </param>
        /// <returns> Было ли удалено свойство </returns>
        public bool LogLinkDefinitionEndScopeRemovingProperty(Func<bool> removingPropertyAction, ILinkDefinitionEnd linkDefinitionEnd, ISimpleCondition simpleCondition)
        {
            string linkDefinitionName = linkDefinitionEnd.Definition.Name;
            string linkDefinitionEndName = linkDefinitionEnd.Name;
            string conceptName = PropertyOwnerLogger.FormatContractPart(simpleCondition.Contract);
            string propertyName = PropertyOwnerLogger.FormatPropertyDisplayName(simpleCondition.Definition);

            var toLogOnId = linkDefinitionEnd.ObjectId;
            var toLogOnTypeId = linkDefinitionEnd.TypeId;

            try
            {
                bool removingResult = removingPropertyAction();

                if(removingResult)
                {
                    _logger.AddEventRecord(EventKind.LinkDefEndScopeRemovingProperty,
                        [linkDefinitionEndName, linkDefinitionName, propertyName, conceptName], toLogOnId, toLogOnTypeId);
                }
                return removingResult;
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.LinkDefEndScopeRemovingPropertyWithError,
                        [linkDefinitionEndName, linkDefinitionName, propertyName, conceptName, ex.Message], toLogOnId, toLogOnTypeId);
                throw;
            }
        }


        /// <summary> Залогировать изменение свойства скоупа конца связи </summary>
        /// <param name="changingAction"> Действие, которое необходимо выполнить </param>
        /// <param name="simpleCondition"> Скоуп конца связи </param>
        /// <param name="propertyQualifier"> Полное свойство </param>
        /// <param name="oldValue"> Старое значение </param>
        /// <param name="oldMeasureUnit"> Старая единица измерения </param>
        /// <param name="newValue"> Новое значение </param>
        /// <param name="newMeasureUnit"> Новая единица измерения </param>
        public void LogLinkDefinitionEndScopeChangingPropertyValue(Action<IPropertyValueOwner, IPropertyQualifier, IPropertyValueProxy, IMeasureUnit> changingAction,
                                                                    ISimpleCondition simpleCondition,
                                                                    IPropertyQualifier propertyQualifier,
                                                                    IPropertyValueProxy oldValue,
                                                                    IMeasureUnit oldMeasureUnit,
                                                                    IPropertyValueProxy newValue,
                                                                    IMeasureUnit newMeasureUnit)
        {
            // Either link in the chain may be missing; the null-conditional access turns a
            // detached condition into a null end.
            var linkDefinitionEnd = simpleCondition.ComplexCondition?.LinkDefinitionEnd;
            if(linkDefinitionEnd is null)
            {
                // Only the new value and unit reach the action on this path. The old value and
                // unit are ignored, and no record of any kind is written.
                changingAction(simpleCondition, propertyQualifier, newValue, newMeasureUnit);
                return;
            }

            string linkDefinitionEndName = linkDefinitionEnd.Name;
            string linkDefinitionName = linkDefinitionEnd.Definition.Name;
            // Builds a label such as "Parent" ConnectionType "Hierarchy" from the end and
            // definition names, with ConnectionType taken from the resources. It serves as the
            // concept name in every record written by the helper.
            string conceptName = $"\"{linkDefinitionEndName}\" {StringResources.ConnectionType} \"{linkDefinitionName}\"";

            // The as-cast yields null when the contract is not an IConcept, and that null is
            // passed on as is.
            IConcept concept = simpleCondition.Contract as IConcept; // ограничения концов связей могут быть только на концепты

            // The four event kinds are passed in a fixed order: full property, basic property, and
            // their without-values forms. The helper picks among them, so the order must match
            // what LogPropertyValueChanging expects.
            PropertyOwnerLogger.LogPropertyValueChanging(changingAction, simpleCondition, propertyQualifier,
                                                                  oldValue, oldMeasureUnit, newValue, newMeasureUnit,
                                                                  Guid.Empty, conceptName, linkDefinitionEnd,
                                                                  [EventKind.ScopeEditLinkDefinitionEndProperty,
                                                                   EventKind.ScopeEditLinkDefinitionEndBasicProperty,
                                                                   EventKind.ScopeEditLinkDefinitionEndPropertyWithoutValues,
                                                                   EventKind.ScopeEditLinkDefinitionEndBasicPropertyWithoutValues], _logger,
                                                                   concept, true/*можно обойтись без записи в _allowedOwnership_*/, _commonModelRegistry);
        }

        /// <summary> Залогировать изменение скоуп установку настройки для ограничения концов связей, что можно использовать только пересечение условий ограничений </summary>
        /// <param name="action"> Действие, которое необходимо выполнить </param>
        /// <param name="linkDefinitionEnd"> Конец связи </param>
        /// <param name="oldValue"> Старое значение</param>
        /// <param name="newValue"> Новое значение </param>
        public void LogLinkDefinitionEndScopePropertiesIntersectionChanging(Action action, ILinkDefinitionEnd linkDefinitionEnd, bool oldValue, bool newValue)
        {
            string linkDefinitionName = linkDefinitionEnd.Definition.Name;
            string linkDefinitionEndName = linkDefinitionEnd.Name;
            var toLogOnId = linkDefinitionEnd.ObjectId;
            var toLogOnTypeId = linkDefinitionEnd.TypeId;

            // bool.ToString yields "True" or "False", so the record shows, for example, "False"
            // then "True" when the setting is switched on.
            string oldValueStr = oldValue.ToString();
            string newValueStr = newValue.ToString();

            try
            {
                // The record is written whenever the action completes, even when oldValue equals
                // newValue.
                action();
                _logger.AddEventRecord(EventKind.ScopeIntersectionChangingLinkDefinitionEndScope,
                     [linkDefinitionEndName, linkDefinitionName, oldValueStr, newValueStr], toLogOnId, toLogOnTypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ScopeIntersectionChangingLinkDefinitionEndScopeWithError,
                    [linkDefinitionEndName, linkDefinitionName, oldValueStr, newValueStr, ex.Message],
                     toLogOnId, toLogOnTypeId);
                throw;
            }
        }

        /// <summary> Залогировать добавление согласованного концепта </summary>
        /// <param name="action"> Действие, которое необходимо выполнить </param>
        /// <param name="linkDefinition"> Определение связи </param>
        /// <param name="concept"> Согласованный концепт </param>
        public void LogAddAppointedConcept(Action action, ILinkDefinition linkDefinition, IConcept concept)
        {
            string linkDefinitionName = linkDefinition.Name;
            string conceptName = concept.Name;
            try
            {
                action();
                _logger.AddEventRecord(EventKind.AddAppointedConceptForLinkDefinition,
                     [linkDefinitionName, conceptName], linkDefinition.ObjectId, linkDefinition.TypeId);
            }
            catch(Exception ex)
            {
                _logger.AddErrorRecord(EventKind.AddAppointedConceptForLinkDefinitionWithError,
                     [linkDefinitionName, conceptName, ex.Message], linkDefinition.ObjectId, linkDefinition.TypeId);
                throw;
            }
        }

        /// <summary> Залогировать удаление согласованного концепта </summary>
        /// <param name="func"> Действие, которое необходимо выполнить, с возвращением флага, было ли удалено, был ли он найден в списке </param>
        /// <param name="linkDefinition"> Определение связи </param>
        /// <param name="concept"> Концепт </param>
        public bool LogRemoveAppointedConcept(Func<bool> func, ILinkDefinition linkDefinition, IConcept concept)
        {
            string linkDefinitionName = linkDefinition.Name;
            string conceptName = concept.Name;
            try
            {
                bool result = func();
                if(result)
                {
                    _logger.AddEventRecord(EventKind.RemoveAppointedConceptForLinkDefinition,
                         [linkDefinitionName, conceptName], linkDefinition.ObjectId, linkDefinition.TypeId);
                }
                return result;
            }
            catch(Exception ex)
            {
                // An exception from the delegate still produces an error record with both names,
                // whether or not a removal had happened before the failure.
                _logger.AddErrorRecord(EventKind.RemoveAppointedConceptForLinkDefinitionWithError,
                     [linkDefinitionName, conceptName, ex.Message], linkDefinition.ObjectId, linkDefinition.TypeId);
                throw;
            }
        }
        #endregion Методы
    }
}
