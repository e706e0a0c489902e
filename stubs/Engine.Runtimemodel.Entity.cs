// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Runtimemodel.Entity.

using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Engine.Runtimemodel.Entity
{
    // A class of the model: its id comes from the process-wide type-id table, so it matches what
    // an object id generator gives for the same name.
    public class RunTimeClass : IRunTimeClass
    {
        private readonly List<IRunTimeClass> _implementors = new List<IRunTimeClass>();
        private readonly Dictionary<string, IRunTimeRole> _roles = new Dictionary<string, IRunTimeRole>();

        private RunTimeClass(string name, short shortClassId)
        {
            Name = name;
            ShortClassId = shortClassId;
            _implementors.Add(this);
        }

        public string Name { get; }
        public short ShortClassId { get; }
        public IEnumerable<IRunTimeClass> Implementors
        {
            get
            {
                lock (_implementors)
                {
                    return _implementors.ToList();
                }
            }
        }
        public IRunTimeRole this[string memberName] => _roles[memberName];

        // Gives the one class of this name, creating and registering it in the full model the first time.
        public static RunTimeClass Ensure(string name)
        {
            lock (RunTimeModelManager.Full)
            {
                var id = new ObjectIdGenerator().EnsureTypeId(name);
                if (RunTimeModelManager.Full.TryGetClass(id, out var known))
                {
                    return (RunTimeClass)known;
                }
                var created = new RunTimeClass(name, id);
                RunTimeModelManager.Full.Register(created);
                return created;
            }
        }

        public void AddImplementor(IRunTimeClass implementor)
        {
            lock (_implementors)
            {
                if (!_implementors.Contains(implementor))
                {
                    _implementors.Add(implementor);
                }
            }
        }

        public RunTimeRole AddRole(string name)
        {
            var role = new RunTimeRole(name, this);
            _roles[name] = role;
            return role;
        }
    }

    public class RunTimeRole : IRunTimeRole
    {
        public RunTimeRole(string name, IRunTimeClass owner)
        {
            Name = name;
            Owner = owner;
        }

        public string Name { get; }
        public IRunTimeClass Owner { get; }
    }

    public class RunTimeModelManager : IRunTimeModelManager
    {
        public static readonly RunTimeModelManager Full = new RunTimeModelManager();

        private readonly Dictionary<short, IRunTimeClass> _classes = new Dictionary<short, IRunTimeClass>();

        public void Register(IRunTimeClass runTimeClass)
        {
            lock (_classes)
            {
                _classes[runTimeClass.ShortClassId] = runTimeClass;
            }
        }

        public bool TryGetClass(short shortClassId, out IRunTimeClass runTimeClass)
        {
            lock (_classes)
            {
                return _classes.TryGetValue(shortClassId, out runTimeClass);
            }
        }

        public bool TryGetClassifier(short shortClassId, out IRunTimeClassifier classifier)
        {
            var found = TryGetClass(shortClassId, out var runTimeClass);
            classifier = runTimeClass;
            return found;
        }
    }
}
