// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Core.Interfaces.

using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Engine.Orm.Interfaces;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Engine.Core.Interfaces
{
    public interface ICoreObjectManager
    {
        IObjectSpace Owner { get; }
        IRunTimeModelManager ModelManager { get; }
        IDriver Driver { get; }
        bool IsNeedSave { get; }
    }

    public class CoreObjectManager : ICoreObjectManager
    {
        public CoreObjectManager(IObjectSpace owner, IRunTimeModelManager modelManager, IDriver driver)
        {
            Owner = owner;
            ModelManager = modelManager;
            Driver = driver;
        }

        public IObjectSpace Owner { get; }
        public IRunTimeModelManager ModelManager { get; }
        public IDriver Driver { get; }
        public bool IsNeedSave => NeedSave?.Invoke() == true;

        // Tells whether changes wait to be saved (the wrappers over this manager set it).
        public Func<bool> NeedSave { get; set; }
    }
}
