// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Extensions.

namespace Welletec.Polynom.Engine.Extensions
{
    public static class SequenceExtensions
    {
        // Cuts the sequence into consecutive blocks of at most blockSize items, in order.
        public static IEnumerable<IList<T>> SplitSequence<T>(this IEnumerable<T> source, int blockSize)
        {
            if (blockSize <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(blockSize));
            }

            var block = new List<T>(blockSize);
            foreach (var item in source)
            {
                block.Add(item);
                if (block.Count == blockSize)
                {
                    yield return block;
                    block = new List<T>(blockSize);
                }
            }

            if (block.Count > 0)
            {
                yield return block;
            }
        }
    }
}
