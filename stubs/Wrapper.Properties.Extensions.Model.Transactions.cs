// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions
{
    // What the last commit of a transaction changed: the objects changed automatically, the properties set by hand
    // per object, and the serial number owners to number with the numbers each one needs (a parallel list).
    public class BeforeLastCommitEventArgs : EventArgs
    {
        public BeforeLastCommitEventArgs(ISet<IModelObject> autoModifiedObjectSet, IDictionary<IModelObject, HashSet<IModelObject>> manualModifiedObjectSet,
            IList<ISerialNumberOwner> autoSerialNumberOwners, IList<SerialNumberFlags> autoSerialNumberFlags, ISet<ISerialNumberOwner> manualSerialNumberOwners)
        {
            AutoModifiedObjectSet = autoModifiedObjectSet;
            ManualModifiedObjectSet = manualModifiedObjectSet;
            AutoSerialNumberOwners = autoSerialNumberOwners;
            AutoSerialNumberFlags = autoSerialNumberFlags;
            ManualSerialNumberOwners = manualSerialNumberOwners;
        }

        public ISet<IModelObject> AutoModifiedObjectSet { get; }

        public IDictionary<IModelObject, HashSet<IModelObject>> ManualModifiedObjectSet { get; }

        public IList<ISerialNumberOwner> AutoSerialNumberOwners { get; }

        public IList<SerialNumberFlags> AutoSerialNumberFlags { get; }

        public ISet<ISerialNumberOwner> ManualSerialNumberOwners { get; }
    }

    // One transaction of the manager; it stays active until it is committed or rolled back.
    public class Transaction : IIdentificable
    {
        public Transaction(int objectId, short typeId)
        {
            ObjectId = objectId;
            TypeId = typeId;
            IsActive = true;
        }

        public int ObjectId { get; }

        public short TypeId { get; }

        public bool IsActive { get; internal set; }
    }

    // Nested transactions held on a stack. The outermost commit raises BeforeLastCommit with what was registered
    // while it was open; a rollback of the outermost transaction drops it. Each transaction keeps the undo steps of the
    // changes made in it: a rollback runs them backwards, a commit hands them to the enclosing transaction. Each one
    // also keeps a snapshot of the store taken when it began, which its rollback restores after the undo steps.
    public class TransactionManager : IKeptOnRollback
    {
        private readonly Stack<Transaction> _transactions = new Stack<Transaction>();
        private readonly HashSet<IModelObject> _autoModifiedObjects = new HashSet<IModelObject>();
        private readonly Dictionary<IModelObject, HashSet<IModelObject>> _manualModifiedObjects = new Dictionary<IModelObject, HashSet<IModelObject>>();
        private readonly Stack<List<Action>> _undoSteps = new Stack<List<Action>>();
        private readonly Stack<StoreSnapshot> _snapshots = new Stack<StoreSnapshot>();
        private readonly short _typeId;
        private int _lastObjectId;
        private bool _undoing;

        public TransactionManager(short typeId = 0)
        {
            _typeId = typeId;
        }

        public event EventHandler<BeforeLastCommitEventArgs> BeforeLastCommit;

        public bool IsImporter { get; set; }

        // The store whose objects a rollback takes back.
        public CommonModelRegistry Store { get; set; }

        // Whether the open transactions changed the store (compared with it when the outermost one began).
        internal bool HasChanges => _snapshots.Count > 0 && _snapshots.Last()?.Differs() == true;

        public Transaction StartTransaction()
        {
            var transaction = new Transaction(++_lastObjectId, _typeId);
            _transactions.Push(transaction);
            _undoSteps.Push(new List<Action>());
            _snapshots.Push(Store?.TakeSnapshot());
            if (Store != null)
            {
                Store.OpenSnapshots = () => _snapshots;
            }
            return transaction;
        }

        public Transaction GetActiveTransaction() => _transactions.Count > 0 ? _transactions.Peek() : null;

        public void PreCommitTransaction()
        {
            if (_transactions.Count == 0)
            {
                throw new InvalidOperationException("There is no active transaction.");
            }
        }

        public void CommitTransaction()
        {
            PreCommitTransaction();
            if (_transactions.Count == 1)
            {
                // Owners made in the transaction get all four numbers, unless some were set by hand already.
                var numbered = _autoModifiedObjects.OfType<ISerialNumberOwner>().Where(IsCreated).ToList();
                BeforeLastCommit?.Invoke(this, new BeforeLastCommitEventArgs(
                    new HashSet<IModelObject>(_autoModifiedObjects),
                    _manualModifiedObjects.ToDictionary(pair => pair.Key, pair => new HashSet<IModelObject>(pair.Value)),
                    numbered,
                    numbered.Select(_ => SerialNumberFlags.ModVault | SerialNumberFlags.ModReference | SerialNumberFlags.ModCatalog | SerialNumberFlags.ModGroup).ToList(),
                    new HashSet<ISerialNumberOwner>(numbered.Where(owner => owner.SerialNumbers is OwnerSerialNumbers { IsSet: true }))));
                ClearRegistered();
            }

            _transactions.Pop().IsActive = false;
            _snapshots.Pop();
            var undoSteps = _undoSteps.Pop();
            if (_undoSteps.Count > 0)
            {
                _undoSteps.Peek().AddRange(undoSteps);
            }
        }

        public void RollbackTransaction()
        {
            PreCommitTransaction();
            _transactions.Pop().IsActive = false;
            var undoSteps = _undoSteps.Pop();
            _undoing = true;
            try
            {
                for (var i = undoSteps.Count - 1; i >= 0; i--)
                {
                    undoSteps[i]();
                }
                _snapshots.Pop()?.Restore();
            }
            finally
            {
                _undoing = false;
            }
            if (_transactions.Count == 0)
            {
                ClearRegistered();
            }
        }

        public void Clear()
        {
            while (_transactions.Count > 0)
            {
                _transactions.Pop().IsActive = false;
            }

            _undoSteps.Clear();
            _snapshots.Clear();
            ClearRegistered();
        }

        // How to take back a change made in the open transaction (changes outside a transaction and the undoing itself keep none).
        internal void RegisterUndo(Action undo)
        {
            if (_undoSteps.Count > 0 && !_undoing)
            {
                _undoSteps.Peek().Add(undo);
            }
        }

        // What changes outside a transaction is in the store at once: it waits for no commit.
        internal void RegisterAutoModifiedObject(IModelObject modifiedObject)
        {
            if (_transactions.Count > 0)
            {
                _autoModifiedObjects.Add(modifiedObject);
            }
        }

        // An object made while a transaction is open counts as created until the last commit or rollback.
        private readonly HashSet<IModelObject> _createdObjects = new HashSet<IModelObject>();

        internal void RegisterCreatedObject(IModelObject createdObject)
        {
            if (_transactions.Count > 0)
            {
                _createdObjects.Add(createdObject);
            }
        }

        internal bool IsCreated(IModelObject modelObject) => _createdObjects.Contains(modelObject) || _snapshots.Count > 0 && _snapshots.Last()?.IsMadeSince(modelObject) == true;

        internal void RegisterManualModifiedObject(IModelObject modifiedObject, IModelObject propertyDefinition)
        {
            if (_transactions.Count == 0)
            {
                return;
            }
            if (!_manualModifiedObjects.TryGetValue(modifiedObject, out var definitions))
            {
                definitions = new HashSet<IModelObject>();
                _manualModifiedObjects.Add(modifiedObject, definitions);
            }

            definitions.Add(propertyDefinition);
        }

        private void ClearRegistered()
        {
            _createdObjects.Clear();
            _autoModifiedObjects.Clear();
            _manualModifiedObjects.Clear();
        }
    }
}
