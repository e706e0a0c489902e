using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{// Code generation rules:
 // For Collection<Element>  -> property should return ICollection<T>
 //     getter: should create a collection that extends probably wrapped (T==Element) or manual (T!= Element) implemetation, which encapsulates collection returning by wrapped object
 // For Element              -> property should return T
 //     getter: should return returning from wrapped element object wrapped/encapsulated by T class                                                                    
 //For attributes - should be taken from the implementation class

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    class ElementLinksTree: Tree, IElementLinksTree
    {// Code generation rules:

     // For Collection<Element>  -> property should return ICollection<T>
     //     getter: should create a collection that extends probably wrapped (T==Element) or manual (T!= Element) implemetation, which encapsulates collection returning by wrapped object

     // For Element              -> property should return T
     //     getter: should return returning from wrapped element object wrapped/encapsulated by T class                                                                    

     //For attributes - should be taken from the implementation class

     // At first we define members for this object

     private readonly IFullMdmFactory _factory;

     //constructor
     public ElementLinksTree(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.ElementLinksTree wrapperElementLinksTree, 
            IFullMdmFactory factory, IFullMdmRegistry registry,
            Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperElementLinksTree, factory, registry, subscriptionsManager, objectIdMapper)
     {
         // The base constructor already received the same object as a Tree. This keeps a reference
         // typed as ElementLinksTree for the members below.
         WrapperElementLinksTree = wrapperElementLinksTree;
         _factory = factory;
         // The subscription must come after WrapperElementLinksTree is assigned, because it reads
         // that property.
         MainPropertySubscriber.SubscribeTo(WrapperElementLinksTree);
         ObjectType elementTp;
         // If "ElementLinksTree" is not an ObjectType value, Identifier keeps whatever the base
         // Tree constructor set.
         if (Enum.TryParse("ElementLinksTree", out elementTp))
             Identifier = new Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier(elementTp, WrapperElementLinksTree.ObjectId);

     }

     [MetaMemberType(MemberTypes.Attribute)]
    public ElementLinksTreeOptions Options
    {
        get
        {
           // The getter and setter convert between the API and wrapped options enums on every
           // access. Nothing is cached here.
           return EnumConverter.ToElementLinksTreeOptions(WrapperElementLinksTree.Options); 
        }
        set
        {
           WrapperElementLinksTree.Options = EnumConverter.FromElementLinksTreeOptions(value); 
        }
    }



    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView.ElementLinksTree WrapperElementLinksTree { get; }
    /// <summary>
    /// Exposes the same wrapped object as ITree, so tree-level code can reach it without the
    /// concrete type.
    /// </summary>
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree
    {
        get {return WrapperElementLinksTree;}

    }

     /// <summary>
     /// Write access is read live from the wrapped tree each time.
     /// </summary>
     public override bool WrapperWriteAccess => WrapperElementLinksTree.WriteAccess;

    }
}
