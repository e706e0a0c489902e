// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Helpers.

namespace Welletec.Polynom.Common.Helpers
{
    public static class CombGuidHelper
    {
        // A random guid whose last six bytes carry the time, so guids made later sort later.
        public static Guid NewGuid()
        {
            var bytes = Guid.NewGuid().ToByteArray();
            var ticks = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            var stamp = BitConverter.GetBytes(ticks);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(stamp);
            }
            Array.Copy(stamp, stamp.Length - 6, bytes, bytes.Length - 6, 6);
            return new Guid(bytes);
        }
    }
}
