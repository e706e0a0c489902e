// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView
{
    [Flags] public enum TreeFilterOptions { AbsoluteCode = 1, ClassId = 2, ClassIdentifier = 4, Code = 8, Description = 16, Name = 32, None = 0 }

    public interface ITree : IModelObject
    {
        TreeElement RootNode { get; }
        string FilterString { get; }
        TreeFilterOptions FilterOptions { get; }
        bool IsFiltered { get; }
        TreeFilter Filter { get; }
        Tree EnsureCoreTree();
        TreeElement EnsureTreeElement(IModelObject modelObject);
        TreeElement EnsureTreeElementByLocation(Location location);
    }

    // Resolves the objects a location names through the model registry it is given.
    public class CoreObjectInfoResolver
    {
        public CoreObjectInfoResolver(IModelRegistry registry)
        {
            Registry = registry;
        }

        public IModelRegistry Registry { get; }
    }

    // A tree view: its nodes are built, level by level when first read, from the node objects
    // GetChildNodeObjects gives for each parent (null for the root level). A built level follows what
    // it was built from: the parent's object and the collections GetChildNodeObjects passed to Watch.
    public class Tree : ITree
    {
        private static int _lastObjectId;
        private TreeElement _rootNode;
        private List<IPublisher> _watched;

        protected Tree() : this(null)
        {
        }

        protected Tree(ISubscriptionsManager subscriptionsManager)
        {
            SubscriptionsManager = subscriptionsManager;
            TypeId = new ObjectIdGenerator().EnsureTypeId(GetType().Name);
            ObjectId = Interlocked.Increment(ref _lastObjectId);
            Filter = new TreeFilter(this);
        }

        public ISubscriptionsManager SubscriptionsManager { get; protected set; }

        public int ObjectId { get; }

        public short TypeId { get; }

        public Welletec.Polynom.Wrapper.Common.Model.Identifier Identifier => new Welletec.Polynom.Wrapper.Common.Model.Identifier(TypeId, ObjectId);

        public bool IsAlive => true;

        public CoreObjectStorageType StorageType => CoreObjectStorageType.Transient;

        public bool WriteAccess => false;

        public TreeElement RootNode => _rootNode ??= new TreeElement(this, null, null, 0);

        public TreeFilter Filter { get; }

        public TreeFilter CoreFilter => Filter;

        public string FilterString => Filter.FilterString;

        public TreeFilterOptions FilterOptions => Filter.Options;

        public bool IsFiltered => Filter.IsFiltered;

        // Drops the built nodes, so they are built again from the current node objects.
        public void SignAllDerived()
        {
            _rootNode = null;
            Changed(nameof(RootNode));
        }

        internal void Changed(string propertyName) => SubscriptionsManager?.EmitEvent(this, new PropertyChangedEvent(propertyName));

        public Tree EnsureCoreTree() => this;

        public TreeElement EnsureTreeElement(IModelObject modelObject)
        {
            return modelObject == null ? null : Enumerate(RootNode).FirstOrDefault(e => IsSameObject(e.NodeObject, modelObject));
        }

        public TreeElement EnsureTreeElementByLocation(Location location)
        {
            return location == null ? null : EnsureTreeElement(location.TargetObject ?? location.ItemObject);
        }

        public IList<TreeElement> GetChildTreeElementsWithThatInnerObject(TreeElement treeElement, IIdentificable identificable)
        {
            return Enumerate(treeElement ?? RootNode).Skip(1).Where(e => IsSameObject(e.NodeObject, identificable)).ToList();
        }

        protected virtual IEnumerable<object> GetChildNodeObjects(object parent) => Enumerable.Empty<object>();

        // Marks a collection the level being built is taken from: when it changes, the level is built again.
        protected T Watch<T>(T items)
        {
            if (items is IPublisher publisher && _watched != null && !_watched.Contains(publisher))
            {
                _watched.Add(publisher);
            }
            return items;
        }

        internal List<object> ChildNodeObjectsOf(object parent, List<IPublisher> watched)
        {
            _watched = watched;
            try
            {
                return (GetChildNodeObjects(parent) ?? Enumerable.Empty<object>()).ToList();
            }
            finally
            {
                _watched = null;
            }
        }

        // The element and everything below it, parents before children.
        internal static IEnumerable<TreeElement> Enumerate(TreeElement treeElement)
        {
            var stack = new Stack<TreeElement>();
            stack.Push(treeElement);
            while (stack.Count > 0)
            {
                var current = stack.Pop();
                yield return current;
                for (var i = current.Children.Count - 1; i >= 0; i--)
                {
                    stack.Push(current.Children[i]);
                }
            }
        }

        internal static bool IsSameObject(object nodeObject, IIdentificable identificable)
        {
            if (nodeObject == null || identificable == null)
            {
                return false;
            }
            return ReferenceEquals(nodeObject, identificable)
                || nodeObject is IIdentificable node && node.TypeId == identificable.TypeId && node.ObjectId == identificable.ObjectId;
        }
    }

    // A node of a tree view, holding the object it shows.
    public class TreeElement : IModelObject
    {
        private static int _lastObjectId;
        private readonly Tree _tree;
        private List<TreeElement> _children;
        private Subscriber _subscriber;

        internal TreeElement(Tree tree, TreeElement parent, object nodeObject, int index)
        {
            _tree = tree;
            Parent = parent;
            NodeObject = nodeObject;
            Index = index;
            ObjectId = Interlocked.Increment(ref _lastObjectId);
        }

        public ISubscriptionsManager SubscriptionsManager => _tree.SubscriptionsManager;

        public int ObjectId { get; }

        public short TypeId { get; } = new ObjectIdGenerator().EnsureTypeId(nameof(TreeElement));

        public Welletec.Polynom.Wrapper.Common.Model.Identifier Identifier => new Welletec.Polynom.Wrapper.Common.Model.Identifier(TypeId, ObjectId);

        public bool IsAlive => NodeObject is not IAbleToDie ableToDie || ableToDie.IsAlive;

        public CoreObjectStorageType StorageType => CoreObjectStorageType.Transient;

        public bool WriteAccess => false;

        public ITree Tree => _tree;

        public TreeElement Parent { get; }

        public object NodeObject { get; }

        public int Index { get; }

        public IReadOnlyList<TreeElement> Children
        {
            get
            {
                if (_children == null)
                {
                    var path = new List<object>();
                    for (var element = this; element != null; element = element.Parent)
                    {
                        path.Add(element.NodeObject);
                    }
                    var watched = new List<IPublisher>();
                    // An object already on the path to the root is not shown again below itself.
                    _children = _tree.ChildNodeObjectsOf(NodeObject, watched)
                        .Where(child => child != null && !path.Contains(child))
                        .Select((child, index) => new TreeElement(_tree, this, child, index))
                        .ToList();
                    Follow(watched);
                }
                return _children;
            }
        }

        // Once subscribed, a change of the node object is passed on from this node, and a change of a
        // watched collection drops the children so they are built again.
        private void Follow(List<IPublisher> watched)
        {
            if (SubscriptionsManager == null)
            {
                return;
            }
            if (_subscriber == null)
            {
                _subscriber = new Subscriber(SubscriptionsManager) { EventProcessing = OnEvent };
                if (NodeObject is IPublisher nodePublisher)
                {
                    _subscriber.SubscribeTo(nodePublisher);
                }
            }
            foreach (var publisher in watched)
            {
                _subscriber.SubscribeTo(publisher);
            }
        }

        private void OnEvent(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, Welletec.Polynom.Common.Subscriptions.Event anEvent)
        {
            if (ReferenceEquals(publisher, NodeObject))
            {
                SubscriptionsManager.EmitEvent(this, anEvent);
            }
            else if (_children != null)
            {
                _children = null;
                SubscriptionsManager.EmitEvent(this, new PropertyChangedEvent(nameof(Children)));
            }
        }

        public string DisplayName => NodeObject is IAbleToHaveName named ? named.Name : NodeObject?.ToString() ?? string.Empty;

        public int IconCode => NodeObject is IAbleToHaveIcon withIcon ? withIcon.IconCode : 0;

        public string Location => NodeObject is ILocateableApiObject locateable ? locateable.GetDefaultLocation() : null;

        public TreeElement GetChild(CoreObjectIdentifier identifier)
        {
            return Children.FirstOrDefault(child => child.NodeObject is IIdentificable node && Equals(CoreObjectIdentifier.Create(node), identifier));
        }

        public void SignAllDerived()
        {
            _children = null;
        }
    }

    // The filter of a tree: which text it looks for, in which parts of the node objects, and the
    // suitable nodes one after another in the tree's order.
    public class TreeFilter
    {
        private readonly Tree _tree;

        internal TreeFilter(Tree tree)
        {
            _tree = tree;
        }

        public string FilterString { get; private set; }

        public TreeFilterOptions Options { get; private set; } = TreeFilterOptions.Name;

        public bool IsFiltered => !string.IsNullOrEmpty(FilterString);

        public void Filter(string filterString, TreeFilterOptions options)
        {
            FilterString = filterString;
            Options = options;
            _tree.Changed(nameof(Tree.FilterString));
        }

        public void ClearFilter()
        {
            FilterString = null;
            Options = TreeFilterOptions.Name;
            _tree.Changed(nameof(Tree.FilterString));
        }

        public IEnumerable<TreeFilterOptions> GetAvailableTreeFilterOptions()
        {
            return new[] { TreeFilterOptions.Name, TreeFilterOptions.Description, TreeFilterOptions.Code, TreeFilterOptions.AbsoluteCode };
        }

        public TreeElement GetNextFilterSuitableTreeNode(TreeElement treeElement)
        {
            return Suitable(treeElement, Tree.Enumerate(_tree.RootNode).Skip(1).ToList());
        }

        public TreeElement GetPreviousFilterSuitableTreeNode(TreeElement treeElement)
        {
            var elements = Tree.Enumerate(_tree.RootNode).Skip(1).ToList();
            elements.Reverse();
            return Suitable(treeElement, elements);
        }

        private TreeElement Suitable(TreeElement from, List<TreeElement> elements)
        {
            var start = from == null ? 0 : elements.IndexOf(from) + 1;
            return elements.Skip(start).FirstOrDefault(IsSuitable);
        }

        private bool IsSuitable(TreeElement treeElement)
        {
            if (!IsFiltered)
            {
                return true;
            }
            var texts = new List<string>();
            var node = treeElement.NodeObject;
            if (Options.HasFlag(TreeFilterOptions.Name))
            {
                texts.Add(treeElement.DisplayName);
            }
            if (Options.HasFlag(TreeFilterOptions.Description) && node is IAbleToHaveDescription described)
            {
                texts.Add(described.Description);
            }
            if (Options.HasFlag(TreeFilterOptions.Code) && node is ICodeableApiObject codeable)
            {
                texts.Add(codeable.Code);
            }
            if (Options.HasFlag(TreeFilterOptions.AbsoluteCode) && node is IAbsoluteCodeableApiObject absoluteCodeable)
            {
                texts.Add(absoluteCodeable.AbsoluteCode);
            }
            return texts.Any(text => text != null && text.Contains(FilterString, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
