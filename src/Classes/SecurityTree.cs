/*
 * Wraps a security tree view model as an API tree object, passing it to the Tree base class and
 * keeping a typed reference for security-specific use. Write access and the API identifier both
 * come from the wrapped tree.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    // ReSharper disable once RedundantUsingDirective; Нужен для корректного формирования XML-описаний.
    using System;
    using System.Drawing.Design;

    using Welletec.Polynom.Api.Service;
    using Welletec.Polynom.Api.Service.Extensions;
    using Welletec.Polynom.Common;
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Engine.Common;
    using Welletec.Polynom.Engine.Common.Interfaces;
    using Welletec.Polynom.Engine.Concurrency.Diagnostics;
    using Welletec.Polynom.Engine.Concurrency.Interfaces;
    using Welletec.Polynom.Engine.Core;
    using Welletec.Polynom.Engine.Core.Entity;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.Security.Extensions.Model.TreeView;
    using Welletec.Polynom.Wrapper.Storage.Extensions.Model;

    /// <summary>
    /// The base Tree receives the same wrapped object, so WrapperTree and WrapperSecurityTree refer
    /// to one instance.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class SecurityTree : Tree, ISecurityTree
    {
        // Поля
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Основное представление дерева
        /// </summary>
        public Welletec.Polynom.Wrapper.Security.Extensions.Model.TreeView.SecurityTree WrapperSecurityTree { get; }
        /// <summary>
        /// Exposes the typed tree through the general ITree interface by a plain reference
        /// conversion.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree => WrapperSecurityTree;
        /// <summary>
        /// Дает признак доступности объекта для записи.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperSecurityTree.WriteAccess;


        /// <summary>
        /// The base constructor runs first with the wrapped tree; the assignments below must
        /// precede the subscription and identifier lines, which read WrapperSecurityTree.
        /// </summary>
        public SecurityTree(Welletec.Polynom.Wrapper.Security.Extensions.Model.TreeView.SecurityTree wrapperSecurityTree, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperSecurityTree, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperSecurityTree = wrapperSecurityTree;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperSecurityTree);
            // Identifier is set only if ObjectType defines a member named SecurityTree; otherwise
            // it is left unchanged.
            if (Enum.TryParse("SecurityTree", out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperSecurityTree.ObjectId);
        }
    }
}
