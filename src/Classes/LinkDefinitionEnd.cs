/*
 * Exposes a link definition end from the wrapper model as an API object. Reads are forwarded to
 * the wrapped end, and related wrapper objects are turned into API objects through the factory.
 * Name, Multiplicity, Code and Description edits, link creation and removal, and scope changes are
 * routed through the link definition event logger, which receives a delegate that acts on the
 * wrapped end. The constructor subscribes to the wrapped end and builds the identifier from its
 * object id. The Scopes and Links collection members are created on first read and reused
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Api.Service.Internal.Model;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class LinkDefinitionEnd : ApiObject, ILinkDefinitionEnd
    {
        /// <summary>
        /// Factory that converts wrapper objects returned by the wrapped end into API objects; role
        /// properties call it again on every read rather than caching the result.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Scopes collection member, null until Scopes is first read and then kept for the life of
        /// this object.
        /// </summary>
        private ICollectionWrappingMember<ILinkScope> _scopesMember;
        /// <summary>
        /// Links collection member, null until Links is first read and then kept for the life of
        /// this object.
        /// </summary>
        private ICollectionWrappingMember<ILink> _linksMember;

        public LinkDefinitionEnd(
            Wrapper.Properties.Extensions.Model.Links.ILinkDefinitionEnd wrapperLinkDefinitionEnd,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper
            ) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperLinkDefinitionEnd = wrapperLinkDefinitionEnd;
            _factory = factory;

            // Registers the wrapped end with the main property subscriber at medium priority
            // before the identifier is set.
            MainPropertySubscriber.SubscribeTo(WrapperLinkDefinitionEnd, new SubscriptionInfo(SubscriptionPriority.Medium));

            // The object type is obtained by parsing the enum member's own name; if parsing fails,
            // the constructor returns and Identifier is left unset.
            if (!Enum.TryParse(Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType.LinkDefinitionEnd.ToString(), out Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType objectType)) return;
            Identifier = new ApiObjectIdentifier(objectType, WrapperLinkDefinitionEnd.ObjectId);
        }

        #region Class properties

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.DerivedAttribute)]
        public string FullName => WrapperLinkDefinitionEnd.FullName;

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.DerivedAttribute)]
        public string ShortName => WrapperLinkDefinitionEnd.ShortName;

        public bool IsMultiple => WrapperLinkDefinitionEnd.IsMultiple;

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.Role)]
        public ILinkDefinition Definition => _factory.Create(WrapperLinkDefinitionEnd.Definition) as ILinkDefinition;

        /// <summary>
        /// The ??= creates the collection member once, bound to this object under the name Scopes,
        /// and every later read returns the Collection of that same member.
        /// </summary>
        public IModelCollection<ILinkScope> Scopes =>
            (_scopesMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Scopes.ILinkScope, ILinkScope>(WrapperLinkDefinitionEnd.Scopes, this, nameof(Scopes))).Collection;

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.Role)]
        public ILinkDefinitionEnd OtherEnd => _factory.Create(WrapperLinkDefinitionEnd.OtherEnd) as ILinkDefinitionEnd;

        public IModelCollection<ILink> Links =>
            (_linksMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Links.ILink, ILink>(WrapperLinkDefinitionEnd.Links, this, nameof(Links))).Collection;

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.DerivedAttribute)]
        public bool Aggregate
        {
            get => WrapperLinkDefinitionEnd.Aggregate;
            // Unlike Name, Code and Multiplicity, this setter writes straight to the wrapped end,
            // with no equality check and no logger entry.
            set => WrapperLinkDefinitionEnd.Aggregate = value;
        }

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        public string RefersAs
        {
            get => WrapperLinkDefinitionEnd.RefersAs;
            // Written directly to the wrapped end, with no equality check and no logger entry.
            set => WrapperLinkDefinitionEnd.RefersAs = value;
        }

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        public IJoinPointsCount JoinPointsCount => _factory.Create(WrapperLinkDefinitionEnd.JoinPointsCount) as IJoinPointsCount;

        #endregion
        #region Class implementations
        public string AbsoluteCode => ((Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject)WrapperLinkDefinitionEnd).AbsoluteCode;

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.Role)]
        public IComplexCondition ComplexConditionForScopesRestriction => _factory.Create(WrapperLinkDefinitionEnd.ComplexConditionForScopesRestriction) as IComplexCondition;

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.Role)]
        public IPropertyOwnerScope FinalScope => _factory.Create(WrapperLinkDefinitionEnd.FinalScope) as IPropertyOwnerScope;

        public System.Guid Id => ((Wrapper.Common.Extensions.Model.IAbleToHaveId)WrapperLinkDefinitionEnd).Id;

        public Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperLinkDefinitionEnd;

        public Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperLinkDefinitionEnd;

        public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperLinkDefinitionEnd;

        public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperLinkDefinitionEnd;

        public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperLinkDefinitionEnd;

        public Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperLinkDefinitionEnd;

        /// <summary>
        /// Converts the wrapped end's storage type to ObjectStorageType with the
        /// ToObjectStorageType extension.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperLinkDefinitionEnd.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperLinkDefinitionEnd.WriteAccess;
        /// <summary>
        /// A null concept is forwarded as null through the null-conditional operator rather than
        /// throwing here; CanAddScope and CanRemoveScope handle a null scope the same way.
        /// </summary>
        public bool Contains(IConcept concept) => WrapperLinkDefinitionEnd.Contains(concept?.WrapperConcept);
        public bool CanAddScope(ILinkScope linkScope) => WrapperLinkDefinitionEnd.CanAddScope(linkScope?.WrapperLinkScope);
        public bool CanRemoveScope(ILinkScope linkScope) => WrapperLinkDefinitionEnd.CanRemoveScope(linkScope?.WrapperLinkScope);
        /// <summary>
        /// Reports false when the wrapped end is null, otherwise its IsAlive flag.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperLinkDefinitionEnd?.IsAlive ?? false;
        public override void WrapperSignAllDerived()
        {
            // The base class's derived signing runs first, then the wrapped end's own
            // SignAllDerived, which is skipped if the wrapped end is null.
            base.WrapperSignAllDerived();
            WrapperLinkDefinitionEnd?.SignAllDerived();
        }
        #endregion

        public Wrapper.Properties.Extensions.Model.Links.ILinkDefinitionEnd WrapperLinkDefinitionEnd { get; }
        /// <summary>
        /// Looked up from the registry's event loggers on every access, not cached.
        /// </summary>
        private LinkDefinitionLogger LinkDefinitionLogger => Registry.EventLoggersSource.LinkDefinitionLogger;

        #region Partial Class Extensions

        /// <summary>
        /// Same value as Name, read from the wrapped end.
        /// </summary>
        public string DisplayName => WrapperLinkDefinitionEnd.Name;

        public string Name
        {
            get => WrapperLinkDefinitionEnd.Name;
            set
            {
                // The logger is called only when the value differs, so assigning the current name
                // records nothing. It receives the owning definition, the wrapped end, the
                // property label, both values, and a delegate that assigns the new name.
                var oldValue = Name;
                if (oldValue != value)
                    LinkDefinitionLogger.LogLinkDefEndPropertyEditing(
                        (linkDefinitionEnd, _, newValue) => linkDefinitionEnd.Name = newValue,
                        WrapperLinkDefinitionEnd.Definition,
                        WrapperLinkDefinitionEnd,
                        StringResources.Name,
                        oldValue,
                        value
                    );
            }
        }

        [MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        public LinkEndMultiplicity Multiplicity
        {
            get => WrapperLinkDefinitionEnd.Multiplicity.ToLinkEndMultiplicity();
            set
            {
                // The comparison uses wrapper-level values. The new API value is converted with
                // FromLinkEndMultiplicity first, so the logger and its delegate work with wrapper
                // multiplicities rather than LinkEndMultiplicity values.
                var oldValue = WrapperLinkDefinitionEnd.Multiplicity;
                var newValue = value.FromLinkEndMultiplicity();
                if (oldValue != newValue)
                    LinkDefinitionLogger.LogLinkDefEndPropertyEditing(
                        (linkDefinitionEnd, _, linkDefinitionEndMultiplicity) => linkDefinitionEnd.Multiplicity = linkDefinitionEndMultiplicity,
                        WrapperLinkDefinitionEnd.Definition,
                        WrapperLinkDefinitionEnd,
                        StringResources.Multiplicity,
                        oldValue,
                        newValue
                    );
            }
        }


        public string Code
        {
            get => ((Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject)WrapperLinkDefinitionEnd).Code;
            set
            {
                // Same pattern as Name: an unchanged code causes no logger call.
                var oldValue = Code;
                if (oldValue != value)
                    LinkDefinitionLogger.LogLinkDefEndPropertyEditing(
                        (linkDefinitionEnd, _, newValue) => linkDefinitionEnd.Code = newValue,
                        WrapperLinkDefinitionEnd.Definition,
                        WrapperLinkDefinitionEnd,
                        StringResources.Code,
                        oldValue,
                        value
                    );
            }
        }
        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get => ((Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription)WrapperLinkDefinitionEnd).Description;
            set
            {
                var oldValue = Description;
                // A changed description goes to the logger variant named WithoutValues. Afterwards
                // the value is also assigned directly to the wrapped end, whether or not it
                // changed.
                if (oldValue != value)
                    LinkDefinitionLogger.LogLinkDefEndPropertyEditingWithoutValues(
                        (linkDefinitionEnd, _, newValue) => linkDefinitionEnd.Description = newValue,
                        WrapperLinkDefinitionEnd.Definition,
                        WrapperLinkDefinitionEnd,
                        StringResources.Description,
                        oldValue,
                        value
                    );

                ((Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription)WrapperLinkDefinitionEnd).Description = value;
            }
        }

        /// <summary>
        /// Creates one link between two items. Both are reduced to their wrapper linkables, and the
        /// wrapped end's LinkObjects runs inside the logger's one-to-one creation call. The wrapper
        /// instance it returns is turned into an ILinkInstance by the registry's factory.
        /// </summary>
        public ILinkInstance CreateLink(ILinkable otherEndLinkableItem, ILinkable thisEndLinkableItem)
        {
            // Null arguments throw here, since these dereferences use no null-conditional.
            var otherEndElement = otherEndLinkableItem.WrapperLinkable;
            var thisEndElement = thisEndLinkableItem.WrapperLinkable;
            // A local function, so the scope-check flag is fetched from the registry factory
            // inside the delegate, when LinkObjects runs, rather than when CreateLink is entered.
            bool checkLinkScopes() => Registry.Factory.GetCheckLinkScopesFunc();

            var wrapperLinkInstance = LinkDefinitionLogger.LogOneToOneLinkInstanceCreating(
                () => WrapperLinkDefinitionEnd.LinkObjects(otherEndElement, thisEndElement, new ScopeTemporaryCacheInformation(), checkLinkScopes()),
                WrapperLinkDefinitionEnd,
                otherEndElement,
                thisEndElement
            );

            return Registry.Factory.CreateLinkInstance(wrapperLinkInstance);
        }

        /// <summary>
        /// Links one other-end item to many items in a single logged operation and returns nothing.
        /// Each item is reduced to its LinkedElement's WrapperElement, not the WrapperLinkable used
        /// by the one-to-one overload.
        /// </summary>
        public void CreateLink(ILinkable otherEndLinkableItem, IEnumerable<ILinkable> thisEndLinkableItems)
        {
            var otherEndElement = otherEndLinkableItem.LinkedElement.WrapperElement;
            // ToList materializes the input once so the same list reaches both LinkObjects and the
            // logger; empty input gives an empty list.
            var thisEndElements = thisEndLinkableItems.Select(l => l.LinkedElement.WrapperElement).ToList();

            LinkDefinitionLogger.LogOneToManyLinkInstanceCreating(() => WrapperLinkDefinitionEnd.LinkObjects(otherEndElement, thisEndElements, true),
                WrapperLinkDefinitionEnd, otherEndElement, thisEndElements);
        }

        /// <summary>
        /// Removes the single link between the two items through the wrapped end's UnLinkObjects,
        /// inside the logger's one-to-one removal call.
        /// </summary>
        public void DeleteLink(ILinkable otherEndLinkableItem, ILinkable thisEndLinkableItem)
        {
            var otherEndElement = otherEndLinkableItem.WrapperLinkable;
            var thisEndElement = thisEndLinkableItem.WrapperLinkable;

            LinkDefinitionLogger.LogOneToOneLinkInstanceRemoving(
                () => WrapperLinkDefinitionEnd.UnLinkObjects(otherEndElement, thisEndElement),
                WrapperLinkDefinitionEnd,
                otherEndElement,
                thisEndElement
            );
        }

        public void DeleteLinks(ILinkable otherEndLinkableItem)
        {
            var otherEndElement = otherEndLinkableItem.WrapperLinkable;
            // The items to unlink come from the opposite end's LinkedItem on the wrapper side, not
            // from the caller; the removal logger receives only the wrapped end and the other-end
            // element.
            var thisEndElements = WrapperLinkDefinitionEnd.OtherEnd.LinkedItem;

            LinkDefinitionLogger.LogOneToManyLinkInstanceRemoving(
                () => WrapperLinkDefinitionEnd.UnLinkObjects(otherEndElement, thisEndElements),
                WrapperLinkDefinitionEnd, otherEndElement
            );
        }

        public ILink GetLink(ILinkable linkableItem)
        {
            // A null linkableItem makes the whole chain null, and that null is passed to
            // CreateLink. Otherwise the link comes from the item's role lookup for this wrapped
            // end.
            var wrapperLink = linkableItem?.WrapperLinkable.GetRoleLinkDefEnd(WrapperLinkDefinitionEnd);

            return Registry.Factory.CreateLink(wrapperLink);
        }

        public bool AddScope(ILinkScope linkScope)
        {
            // A null scope is forwarded as null, and the method returns whatever
            // LogAddingLinkScope returns for the delegate that calls the wrapped end's AddScope.
            var scope = linkScope?.WrapperLinkScope;
            return LinkDefinitionLogger.LogAddingLinkScope(() => WrapperLinkDefinitionEnd.AddScope(scope), WrapperLinkDefinitionEnd, scope);
        }

        public bool RemoveScope(ILinkScope linkScope)
        {
            // Mirrors AddScope: returns the result LogRemovingLinkScope gives back for the
            // delegate that calls RemoveScope.
            var scope = linkScope?.WrapperLinkScope;
            return LinkDefinitionLogger.LogRemovingLinkScope(() => WrapperLinkDefinitionEnd.RemoveScope(scope), WrapperLinkDefinitionEnd, scope);
        }
        #endregion
    }
}
