/*
 * Wraps a property-definition catalog as an API object built on BaseCatalog. It exposes the
 * catalog's property-definition groups as a collection member that is created on first read and
 * then cached. It forwards liveness checks and derived signing to the wrapped catalog. New groups
 * are created through the group logger, and the result is then wrapped by the registry's factory.
 */
using System;
using Welletec.Polynom.Common.Helpers;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Tools;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using CommonModel = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using ObjectStorageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType;
using ObjectType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType;
using PropertyDefinitions = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using IPropDefCatalogWrapper = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropDefCatalog;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class PropDefCatalog : BaseCatalog, IPropDefCatalog
{
    private readonly IFullMdmFactory _factory;
    /// <summary>
    /// Null until PropDefGroups is first read; it then holds the factory-built member over the
    /// wrapped catalog's groups.
    /// </summary>
    private ICollectionWrappingMember<IPropDefGroup> _propDefGroupsMember;

    public PropDefCatalog(IPropDefCatalogWrapper wrapperPropDefCatalog, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(wrapperPropDefCatalog,factory,registry,subscriptionsManager,objectIdMapper)
    {
        WrapperPropDefCatalog = wrapperPropDefCatalog;
        _factory = factory;
        MainPropertySubscriber.SubscribeTo(WrapperPropDefCatalog);
        if (Enum.TryParse(nameof(ObjectType.PropDefCatalog), out ObjectType objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, ((IIdentificable)WrapperPropDefCatalog).ObjectId);
        }
    }
    
    /// <summary>
    /// The wrapped catalog is cast to IPropDefGroupOwner to reach its PropDefGroups, and the cast
    /// throws if it is not one.
    /// </summary>
    public CommonModel.IModelCollection<IPropDefGroup> PropDefGroups => (_propDefGroupsMember ??= _factory.CreateCollectionMember<PropertyDefinitions.IPropDefGroup, IPropDefGroup>(((PropertyDefinitions.IPropDefGroupOwner)WrapperPropDefCatalog).PropDefGroups, this, nameof(PropDefGroups))).Collection;

    public IPropDefCatalogWrapper WrapperPropDefCatalog { get; }

    public CommonModel.Catalogization.IBaseCatalog WrapperBaseCatalog => WrapperPropDefCatalog;

    public CommonModel.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperPropDefCatalog;

    public CommonModel.IAbleToHaveId WrapperAbleToHaveId => WrapperPropDefCatalog;

    public CommonModel.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperPropDefCatalog;

    public PropertyDefinitions.IPropDefGroupOwner WrapperPropDefGroupOwner => WrapperPropDefCatalog;

    public CommonModel.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperPropDefCatalog;

    public override ObjectStorageType WrapperStorageType => WrapperPropDefCatalog.StorageType.ToObjectStorageType();

    public override bool WrapperWriteAccess => WrapperPropDefCatalog.WriteAccess;

    public override bool WrapperIsAlive()
    {
        // Reports false when the wrapped catalog is null; otherwise reads IsAlive through
        // IAbleToDie.
        return ((CommonModel.IAbleToDie)WrapperPropDefCatalog)?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // Base signing runs before the wrapped model object's own SignAllDerived.
        base.WrapperSignAllDerived();

        ((CommonModel.IModelObject)WrapperPropDefCatalog)?.SignAllDerived();
    }

    #region PropDefGroups

    public IPropDefGroup CreatePropDefGroup(string name, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
    {
        // The wrapped catalog creates the node inside the creating callback, and the logger
        // returns that node for wrapping.
        var wrapperInstance = Registry.EventLoggersSource.PropDefGroupLogger.LogCreating(
            () => WrapperPropDefCatalog.CreatePropertyDefinitionCatalogNode(
                id.HasId() ? id.Value : CombGuidHelper.NewGuid(),
                name), null);

        // The raw node is turned into the API-level IPropDefGroup by the registry's factory.
        return Registry.Factory.CreatePropDefGroup(wrapperInstance);
    }

    #endregion
}
