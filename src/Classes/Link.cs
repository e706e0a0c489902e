/*
 * Adapts a link object from the Properties wrapper layer to the FullMdm ILink API. The constructor
 * stores the wrapped link, subscribes to it and sets the identifier. After that, members read
 * straight from WrapperLink, wrap single results through the factory, and build the two collection
 * members lazily. Scope operations (Except, Intersect, Union, LinkedWith) pass the other scope's
 * wrapper to the wrapped link and wrap the resulting scope again. Enumeration and collection
 * conversion go through Registry.PropertyOwnerScopeRegistry.
 */
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using WrapperLinkableList = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkable;
using WrapperLinkInstanceList = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkInstance;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class Link : ApiObject, ILink
    {
        /// <summary>
        /// Factory used for the role properties and for both lazily built collection members; the
        /// other methods use Registry.Factory instead.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Null until LinkedItems is first read; the ??= below then stores the member, so every
        /// later read returns the Collection of this same member.
        /// </summary>
        private ICollectionWrappingMember<ILinkable> _linkedItemsMember;
        private ICollectionWrappingMember<ILinkInstance> _linkedInstancesMember;

        public Link(
            Properties.Extensions.Model.Links.ILink wrapperLink,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperLink = wrapperLink;
            _factory = factory;
            // Subscribes to the wrapped link before any member is read, using a fresh default
            // SubscriptionInfo.
            MainPropertySubscriber.SubscribeTo(WrapperLink, new SubscriptionInfo());
            // Parses the class name into ObjectType; if ObjectType has no member named Link, this
            // constructor does not set Identifier.
            if (Enum.TryParse(nameof(Link), out ObjectType type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperLink.ObjectId);
            }
        }

        public string Name => WrapperLink.Name;

        /// <summary>
        /// Wraps the wrapped link's definition end on every read; the as cast yields null if the
        /// factory result does not implement ILinkDefinitionEnd.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public ILinkDefinitionEnd LinkDefinitionEnd => _factory.Create(WrapperLink.LinkDefinitionEnd) as ILinkDefinitionEnd;

        /// <summary>
        /// Builds the collection member on first access only, passing this link as owner and the
        /// property name, then returns its Collection; WrapperLink.LinkedItems is evaluated just
        /// that once.
        /// </summary>
        public IModelCollection<ILinkable> LinkedItems =>
            (_linkedItemsMember ??= _factory.CreateCollectionMember<WrapperLinkableList, ILinkable>(
                WrapperLink.LinkedItems, this, nameof(LinkedItems))).Collection;

        public IModelCollection<ILinkInstance> LinkedInstances =>
            (_linkedInstancesMember ??= _factory.CreateCollectionMember<WrapperLinkInstanceList, ILinkInstance>(
                WrapperLink.LinkedInstances, this, nameof(LinkedInstances))).Collection;

        /// <summary>
        /// Like LinkDefinitionEnd, this is wrapped anew on each read and becomes null if the result
        /// is not an ILinkable.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public ILinkable SourceLinkedItem => _factory.Create(WrapperLink.SourceLinkedItem) as ILinkable;




        /// <summary>
        /// Both return the same wrapped link, typed as the interfaces that the scope and naming
        /// members expect.
        /// </summary>
        public Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperLink;
        public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperLink;

        public override ObjectStorageType WrapperStorageType => WrapperLink.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperLink.WriteAccess;

        /// <summary>
        /// A null propertyOwner is passed on to the wrapped link as null rather than failing here.
        /// </summary>
        public bool Contains(IPropertyOwner propertyOwner) => WrapperLink.Contains(propertyOwner?.WrapperPropertyOwner);

        /// <summary>
        /// Reports false when no wrapped link is held, and otherwise reports the wrapped link's own
        /// IsAlive.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperLink?.IsAlive ?? false;

        public override void WrapperSignAllDerived()
        {
            // Base signing runs first and the wrapped link's second; the null-conditional skips
            // the second when WrapperLink is null.
            base.WrapperSignAllDerived();
            WrapperLink?.SignAllDerived();
        }
        #region IAbleToHaveName
        /// <summary>
        /// Gives the same value as Name, since both read WrapperLink.Name on every access.
        /// </summary>
        public string DisplayName => WrapperLink.Name;
        #endregion

        public Properties.Extensions.Model.Links.ILink WrapperLink { get; }
        public ILinkInstance GetLinkInstance(ILinkable linkable)
        {
            // Asks the linkable's wrapper for its instance of this wrapped link, then wraps the
            // result; a null linkable throws here.
            var wrapperInstance = linkable.WrapperLinkable.GetLinkInstance(WrapperLink);
            return Registry.Factory.CreateLinkInstance(wrapperInstance);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope)
        {
            // Combines the other scope's wrapper with this link's and casts the factory result. A
            // result that is not an IPropertyOwnerScope throws InvalidCastException, while null
            // passes through. Intersect and Union below follow the same path.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope)
        {
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope)
        {
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options)
        {
            // Same path as Except, except that EnumConverter first converts the options enum to
            // the wrapper's form.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));
        }

        public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner
        {
            // This method and ToCollection both hand WrapperLink to the scope registry, which
            // produces the typed results.
            return Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperLink);
        }

        public IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner
        {
            return Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperLink);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner
        {
            // Passes this API object rather than WrapperLink, so the registry works with the
            // API-level scope; simplify is forwarded unchanged.
            return Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
        }
    }
}
