/*
 * Wraps a formula tree view object from the properties model and exposes it as IFormulaTree on top
 * of the Tree base class, which receives the same wrapped tree and services. The constructor
 * stores the wrapped tree, subscribes to it at the lowest priority and builds an identifier from
 * the object type and the wrapped tree's id. Options is read-only and converted from the model's
 * options on each access. WrapperTree and WrapperWriteAccess give the wrapped tree and its write
 * permission.
 */
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class FormulaTree :
                                Tree,
                                IFormulaTree
    {
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// The wrapped tree and the services go to the Tree base class as well as being kept here,
        /// so both levels refer to one underlying tree.
        /// </summary>
        public FormulaTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView.FormulaTree wrapperFormulaTree,
                                 IFullMdmFactory factory,
                                 IFullMdmRegistry registry,
                                 ISubscriptionsManager subscriptionsManager,
                                 IObjectIdMapper objectIdMapper)
                                                 : base(wrapperFormulaTree,
                                                       factory,
                                                       registry,
                                                       subscriptionsManager,
                                                       objectIdMapper)
        {
                // Assigned before the subscription on the line below, which subscribes to this
                // object.
                WrapperFormulaTree = wrapperFormulaTree;
                _factory = factory;

                // Lowest priority with the default mode, the same as the other wrapper classes.
                MainPropertySubscriber.SubscribeTo(WrapperFormulaTree, new SubscriptionInfo(SubscriptionPriority.Lowest), SubscriptionMode.Default);

            // The text parsed is the name of the FormulaTree member itself, so the parse finds it
            // and Identifier is built from that type and the wrapped tree's ObjectId.
            if (Enum.TryParse<Enums.ObjectType>(nameof(Enums.ObjectType.FormulaTree), out var objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperFormulaTree.ObjectId);
            }
        }
        #region PropertyImplementation
        #region !Derived
        #region Attribute
        /// <summary>
        /// Read-only. The model's option value is mapped to the API's FormulaTreeOptions enum on
        /// every read.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public Enums.FormulaTreeOptions Options => WrapperFormulaTree.Options.ToFormulaTreeOptions();
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #region Derived
        #region NotTransient
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #region Transient
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #region ParentsTransient
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #region Service
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #region Assigned 
        #region Attribute
        #endregion
        #region DerivedAttribute
        #endregion
        #region Role
        #region Bundle
        #endregion
        #region 1
        #endregion
        #region 2
        #endregion
        #endregion
        #region Router
        #region WrappingBundle
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region Bag
        #region WrappingBag
        #endregion
        #region WrappingRouter
        #endregion
        #endregion
        #region RoleClassSet
        #endregion
        #endregion
        #endregion
        #region WrappingProperties
        /// <summary>
        /// Keeps the concrete model type of the wrapped tree, set once in the constructor.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.TreeView.FormulaTree WrapperFormulaTree { get; }
        /// <summary>
        /// Declared with new, so it hides the inherited WrapperTree. A call through a reference of
        /// the Tree type uses the base member, while a call through this type returns the wrapped
        /// formula tree.
        /// </summary>
        public new Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree => WrapperFormulaTree;
        /// <summary>
        /// Write permission comes straight from the wrapped formula tree.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperFormulaTree.WriteAccess;
        #endregion
        #endregion
        
    }
}
