// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Runtimemodel.Interfaces.

namespace Welletec.Polynom.Engine.Runtimemodel.Interfaces
{
    public interface IRunTimeModelManager
    {
        bool TryGetClass(short shortClassId, out IRunTimeClass runTimeClass);
        bool TryGetClassifier(short shortClassId, out IRunTimeClassifier classifier);
    }

    public interface IRunTimeClassifier
    {
        short ShortClassId { get; }
        IRunTimeRole this[string memberName] { get; }
    }

    public interface IRunTimeClass : IRunTimeClassifier
    {
        IEnumerable<IRunTimeClass> Implementors { get; }
    }

    public interface IRunTimeRole { }
}
