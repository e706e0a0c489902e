// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Measurements.

using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Wrapper.Measurements
{
    // The runtime class of each model object kind; the class of a kind is named like the kind.
    public static class MeasureEntityData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("MeasureEntity");
    }

    public static class MeasureUnitData
    {
        public static IRunTimeClass RunTimeClass() => Engine.Runtimemodel.Entity.RunTimeClass.Ensure("MeasureUnit");
    }
}
