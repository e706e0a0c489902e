/*
 * Adapts an underlying wrapper element factory to the FullMdm API. The wrapper is held, subscribed
 * to for property changes, and its code, group and three collections are exposed through members
 * that an injected factory builds on demand. Create and delete calls are routed through the
 * registry's event loggers, which receive the wrapper operation as a delegate and return its
 * result; new wrapper objects are then wrapped as API objects. Liveness, write access and storage
 * type are read directly from the wrapper.
 */
using System;
using Welletec.Polynom.Common.Messages;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Tools.ErrorHandling;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Work;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class ElementFactory : ApiObject, IElementFactory, IDeleteableApiObject, ICodeableApiObject, IAbsoluteCodeableApiObject
{
    private readonly IFullMdmFactory _factory;
    public ElementFactory(Properties.Extensions.Model.ElementFactories.IElementFactory wrapperElementFactory, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper): base(subscriptionsManager, objectIdMapper, registry)
    {
        WrapperElementFactory = wrapperElementFactory;
        _factory = factory;
        // The wrapper is subscribed with priority Custom4 as soon as it is stored, before the
        // identifier is set.
        MainPropertySubscriber.SubscribeTo(WrapperElementFactory, new SubscriptionInfo(SubscriptionPriority.Custom4));
        // The literal is parsed into ObjectType; if no member has that name, Identifier is left
        // unassigned.
        if (Enum.TryParse<ObjectType>("ElementFactory", out var id))
        {
            Identifier = new ApiObjectIdentifier(id, WrapperElementFactory.ObjectId);
        }
    }

    [MetaMemberType(MemberTypes.Role)]
    public IGroup? Group => _factory.Create(WrapperElementFactory.Group) as IGroup;

    private ICollectionWrappingMember<IElementFactoryTable>? _elementFactoryTablesMember;
    /// <summary>
    /// `??=` builds the wrapping member on first access and reuses it afterwards, so every read
    /// returns the same Collection; nameof passes the property's own name. The next two collections
    /// follow the same pattern.
    /// </summary>
    public IModelCollection<IElementFactoryTable> ElementFactoryTables => (_elementFactoryTablesMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.ElementFactories.IElementFactoryTable, IElementFactoryTable>(WrapperElementFactory.ElementFactoryTables, this, nameof(ElementFactoryTables))).Collection;

    private ICollectionWrappingMember<IViewpointTableDefinition>? _templateViewpointTableDefinitionsMember;
    public IModelCollection<IViewpointTableDefinition> TemplateViewpointTableDefinitions => (_templateViewpointTableDefinitionsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.ElementFactories.IViewpointTableDefinition, IViewpointTableDefinition>(WrapperElementFactory.TemplateViewpointTableDefinitions, this, nameof(TemplateViewpointTableDefinitions))).Collection;

    private ICollectionWrappingMember<IContractPropertySource>? _locationContractPropertySourcesMember;
    public IModelCollection<IContractPropertySource> LocationContractPropertySources => (_locationContractPropertySourcesMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Contracts.IContractPropertySource, IContractPropertySource>(WrapperElementFactory.LocationContractPropertySources, this, nameof(LocationContractPropertySources))).Collection;

    public string AbsoluteCode => WrapperElementFactory.AbsoluteCode;

    public string Code
    {
        get => WrapperElementFactory.Code;
        set => WrapperElementFactory.Code = value;
    }

    public Properties.Extensions.Model.ElementFactories.IElementFactory WrapperElementFactory { get; }
    public IDeleteable WrapperDeleteableApiObject => WrapperElementFactory;
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperElementFactory;
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperElementFactory;

    public override ObjectStorageType WrapperStorageType => WrapperElementFactory.StorageType.ToObjectStorageType();
    public override bool WrapperWriteAccess => WrapperElementFactory.WriteAccess;

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void AddLocationContractPropertySource(IContractPropertySource cps)
    {
        // A null argument reaches the wrapper as null rather than raising an exception here.
        WrapperElementFactory.AddLocationContractPropertySource(cps?.WrapperContractPropertySource);
    }

    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void RemoveLocationContractPropertySource(IContractPropertySource cps)
    {
        WrapperElementFactory.RemoveLocationContractPropertySource(cps?.WrapperContractPropertySource);
    }

    public override bool WrapperIsAlive()
    {
        // Returns false both when the wrapper is null and when IsAlive is not true.
        return WrapperElementFactory?.IsAlive == true;
    }

    public override void WrapperSignAllDerived()
    {
        // The base class is signed first, then the wrapper.
        base.WrapperSignAllDerived();
        WrapperElementFactory?.SignAllDerived();
    }

    public IElementFactoryTable CreateElementFactoryTable(string nameTable)
    {
        // The wrapper table is created inside the logger, which returns the created object, so the
        // name can be adjusted afterwards.
        var eft = Registry.EventLoggersSource.ElementFactoryTableLogger.LogCreating(() => WrapperElementFactory.CreateElementFactoryTable(), WrapperElementFactory);
        // The name is assigned only when it differs, so a table created with the requested name
        // gets no extra write.
        if (eft.Name != nameTable)
        {
            eft.Name = nameTable;
        }
        // Unlike the other members, wrapping goes through Registry.Factory with no cast, so the
        // result is typed directly.
        return Registry.Factory.CreateElementFactoryTable(eft);
    }

    /// <summary>
    /// The deletion is passed to the logger as a delegate.
    /// </summary>
    public void Delete() => Registry.EventLoggersSource.ElementFactoryLogger.LogDeleting(() => WrapperElementFactory.Delete(), WrapperElementFactory);

    public IViewpointTableDefinition? CreateTemplateViewpointTableDefinition()
    {
        var wrapperViewpointTableDefinition = Registry.EventLoggersSource.ViewpointTableDefinitionLogger.LogCreating(() => WrapperElementFactory.CreateTemplateViewpointTableDefinition(), WrapperElementFactory);
        // Returns null when the factory's result is not an IViewpointTableDefinition.
        return _factory.Create(wrapperViewpointTableDefinition) as IViewpointTableDefinition;
    }
}
