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

    // Counts the numbers it gives out; a number is the counter put into the template ("{0}" stands for it). The
    // counter never gives a number below the start number.
    public class Numerator : ModelObject, INumerator
    {
        private string _numberTemplate = "{0}";
        private ulong _counterStartNumber;

        public Numerator(CommonModelRegistry registry, INumeratorOwner owner) : base(registry, "Numerator")
        {
            Owner = owner;
        }

        public INumeratorOwner Owner { get; }
        public ulong Counter { get; private set; }

        public ulong CounterStartNumber
        {
            get => _counterStartNumber;
            set { _counterStartNumber = value; Changed(nameof(CounterStartNumber)); }
        }

        public string NumberTemplate
        {
            get => _numberTemplate;
            set
            {
                if (string.IsNullOrEmpty(value) || !value.Contains("{0"))
                {
                    throw new WrappersException($"The number template '{value}' has no place for the number.");
                }
                _ = string.Format(value, 0UL);
                _numberTemplate = value;
                Changed(nameof(NumberTemplate));
            }
        }

        public string NextNumber()
        {
            Counter = Math.Max(Counter + 1, CounterStartNumber);
            Changed(nameof(Counter));
            return string.Format(_numberTemplate, Counter);
        }

        public void ResetCounter()
        {
            Counter = CounterStartNumber;
            Changed(nameof(Counter));
        }
    }
}
