// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView.

namespace Welletec.Polynom.Wrapper.Measurements.Extensions.Model.MeasureTreeView
{
    public class MeasureClassificationTree { }
}
