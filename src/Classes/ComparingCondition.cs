/*
 * Serves as the abstract base for search comparing conditions, each exposing an underlying
 * condition from the properties search model. The constructor stores the underlying condition and
 * the factory, subscribes to the condition and sets the identifier. The base constructor receives
 * neither the factory nor the underlying condition, so _factory is what turns the condition's
 * related definition and definition end into objects of this layer. Enabled state, mandatory flag,
 * name, storage type and write access are read from the underlying condition, and IsEnabled is
 * also written to it.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using IAbleToHaveName = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToHaveName;
using IBaseGroupMember = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IBaseGroupMember;
using IComparingCondition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IComparingCondition;
using IComparingConditionDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IComparingConditionDefinition;
using IComparingConditionDefinitionEnd = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IComparingConditionDefinitionEnd;
using IPropertyDefinition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition;
using IPropertyValueData = Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData;
#nullable enable
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract class ComparingCondition : ApiObject, IComparingCondition
    {
        /// <summary>
        /// Used by the two role properties to turn the underlying condition's related objects into
        /// objects of this layer.
        /// </summary>
        private readonly IFullMdmFactory _factory; 
        public ComparingCondition(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingCondition wrapperComparingCondition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
        {
            // Assigned before the subscription and the identifier, both of which read it.
            WrapperComparingCondition = wrapperComparingCondition;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperComparingCondition, new SubscriptionInfo(SubscriptionPriority.AfterEverything));
            // If ObjectType has no member named ComparingCondition, TryParse fails and Identifier
            // is not assigned here.
            if (Enum.TryParse<ObjectType>("ComparingCondition", out var type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperComparingCondition.ObjectId);
            }
        }
        /// <summary>
        /// Each read calls the factory on the underlying condition's current definition; the
        /// as-cast gives null if the factory's result does not implement the interface.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IComparingConditionDefinition ComparingConditionDefinition => _factory.Create(WrapperComparingCondition.ComparingConditionDefinition) as IComparingConditionDefinition;
        /// <summary>
        /// The definition end is resolved the same way: through the factory on each read, and null
        /// when the result is of another type.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IComparingConditionDefinitionEnd ComparingConditionDefinitionEnd => _factory.Create(WrapperComparingCondition.ComparingConditionDefinitionEnd) as IComparingConditionDefinitionEnd;
        /// <summary>
        /// Both get and set go straight to the underlying condition, and nothing is stored here.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsEnabled
        {
            get => WrapperComparingCondition.IsEnabled;
            set => WrapperComparingCondition.IsEnabled = value;
        }
        /// <summary>
        /// Read-only on this layer, with no setter.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool IsMandatory => WrapperComparingCondition.IsMandatory;
        public string Name => WrapperComparingCondition.Name;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingCondition WrapperComparingCondition {get;}
        /// <summary>
        /// The explicit cast is checked at run time, so an underlying condition that does not
        /// implement IAbleToHaveName throws InvalidCastException when this is read.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => (Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName)WrapperComparingCondition;
        public override Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperComparingCondition.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperComparingCondition.WriteAccess;
        public override bool WrapperIsAlive()
        {
            // False when the underlying condition is null or not alive.
            return WrapperComparingCondition?.IsAlive == true;
        }
        public override void WrapperSignAllDerived()
        {
            // Inherited signing runs before the underlying condition's; a null condition skips its
            // part.
            base.WrapperSignAllDerived();
            WrapperComparingCondition?.SignAllDerived();
        }
    }
}
