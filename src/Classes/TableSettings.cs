/*
 * Exposes a wrapped table-settings object as an API object, forwarding each column-definition
 * operation to the wrapped settings and converting between API-level and wrapper-level column
 * definitions and property qualifiers. The constructor subscribes to the wrapped object and
 * derives an identifier from its object id. The column collection is built through the factory on
 * first read and then cached. Qualifier-based overloads first look up the matching wrapped column
 * by comparing wrapped property qualifiers, then call the same wrapped operation as the
 * definition-based overloads.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyGroup;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using ITableColumnDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITableColumnDefinition;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract class TableSettings : ApiObject, ITableSettings
    {
        public TableSettings(ITableSettingsBase wrapperTableSettings, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            this.WrapperTableSettings = wrapperTableSettings;
            this._factory = factory;
            // Registers the main property subscriber on the wrapped settings at the highest
            // subscription priority.
            this.MainPropertySubscriber.SubscribeTo(this.WrapperTableSettings, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.Highest));

            // The identifier is set only when the literal "TableSettings" parses as an ObjectType
            // member; otherwise this constructor leaves Identifier untouched.
            if(Enum.TryParse("TableSettings", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperTableSettings.ObjectId);
            }
        }

        /// <summary>
        /// On first access the factory builds a collection member over the wrapped column
        /// definitions and stores it in _tableColumnDefinitionsMember, so every later read returns
        /// the Collection of that same member.
        /// </summary>
        public IModelCollection<ITableColumnDefinition> TableColumnDefinitions => (this._tableColumnDefinitionsMember ?? (this._tableColumnDefinitionsMember = this._factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.ITableColumnDefinition, ITableColumnDefinition>(this.WrapperTableSettings.TableColumnDefinitions, this, nameof (TableColumnDefinitions)))).Collection;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.ITableSettingsBase WrapperTableSettings { get; }

        /// <summary>
        /// Write access is taken directly from the wrapped settings rather than tracked here.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperTableSettings.WriteAccess;

        /// <summary>
        /// Adds the column to the wrapped settings first, then wraps the returned wrapped column
        /// through Registry.Factory, not through the _factory field.
        /// </summary>
        public ITableColumnDefinition CreateTableColumnDefinition(IPropertyQualifier propertyQualifier)
        {
            var tableColumnDefinition = WrapperTableSettings.AddTableColumnDefinition(propertyQualifier.WrapperPropertyQualifier);
            return Registry.Factory.CreateTableColumnDefinition(tableColumnDefinition);
        }

        public void DeleteTableColumnDefinition(ITableColumnDefinition tableColumnDefinition)
            => WrapperTableSettings.RemoveTableColumnDefinition(tableColumnDefinition.WrapperTableColumnDefinition);

        /// <summary>
        /// Takes the first wrapped column whose qualifier equals the argument's wrapped qualifier
        /// under ==. If none matches, an ArgumentNullException naming the lookup result is thrown
        /// and nothing is removed.
        /// </summary>
        public void DeleteTableColumnDefinition(IPropertyQualifier propertyQualifier)
        {
            var tableColumnDefinition = WrapperTableSettings.TableColumnDefinitions.FirstOrDefault(definition => definition.PropertyQualifier == propertyQualifier.WrapperPropertyQualifier);
            if(tableColumnDefinition == null)
            {
                throw new ArgumentNullException(nameof(tableColumnDefinition));
            }

            WrapperTableSettings.RemoveTableColumnDefinition(tableColumnDefinition);
        }

        public bool CanDeleteTableColumnDefinition(ITableColumnDefinition tableColumnDefinition)
            => WrapperTableSettings.CanRemoveTableColumnDefinition(tableColumnDefinition.WrapperTableColumnDefinition);

        /// <summary>
        /// Unlike the deleting overload, a qualifier with no matching column yields false instead
        /// of an exception.
        /// </summary>
        public bool CanDeleteTableColumnDefinition(IPropertyQualifier propertyQualifier)
        {
            var tableColumnDefinition = WrapperTableSettings.TableColumnDefinitions.FirstOrDefault(definition => definition.PropertyQualifier == propertyQualifier.WrapperPropertyQualifier);
            if(tableColumnDefinition == null)
            {
                return false;
            }

            return WrapperTableSettings.CanRemoveTableColumnDefinition(tableColumnDefinition);
        }

        public int GetColumnPosition(ITableColumnDefinition tableColumnDefinition)
            => WrapperTableSettings.GetTableColumnDefinitionPosition(tableColumnDefinition.WrapperTableColumnDefinition);

        public void SetColumnPosition(ITableColumnDefinition tableColumnDefinition, int newPosition)
            => WrapperTableSettings.MoveTableColumnDefinition(tableColumnDefinition.WrapperTableColumnDefinition, newPosition);

        /// <summary>
        /// Finds the column by the same first-match qualifier comparison used by the deleting
        /// overload, but passes the result on without checking for null.
        /// </summary>
        public int GetColumnPosition(IPropertyQualifier propertyQualifier)
        {
            var tableColumnDefinition = WrapperTableSettings.TableColumnDefinitions.FirstOrDefault(definition => definition.PropertyQualifier == propertyQualifier.WrapperPropertyQualifier);
            return WrapperTableSettings.GetTableColumnDefinitionPosition(tableColumnDefinition);
        }

        /// <summary>
        /// The new position is handed unchanged to the wrapped move call after the same first-match
        /// lookup.
        /// </summary>
        public void SetColumnPosition(IPropertyQualifier propertyQualifier, int newPosition)
        {
            var tableColumnDefinition = WrapperTableSettings.TableColumnDefinitions.FirstOrDefault(definition => definition.PropertyQualifier == propertyQualifier.WrapperPropertyQualifier);
            WrapperTableSettings.MoveTableColumnDefinition(tableColumnDefinition, newPosition);
        }

        /// <summary>
        /// Stays null until TableColumnDefinitions is first read.
        /// </summary>
        private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<ITableColumnDefinition> _tableColumnDefinitionsMember;

        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Reports the object as alive unconditionally, without consulting the wrapped settings.
        /// </summary>
        public override bool WrapperIsAlive()
            => true;
    }
}
