// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators.

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators
{
    public interface INumeratorOwner : IModelObject { }

    public interface INumerator : IModelObject
    {
        ulong Counter { get; }
        ulong CounterStartNumber { get; set; }
        string NumberTemplate { get; set; }
        INumeratorOwner Owner { get; }
        void ResetCounter();
    }
}
