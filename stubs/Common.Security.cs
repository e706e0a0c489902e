// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Security.

using System.Security.Cryptography;
using System.Text;

namespace Welletec.Polynom.Common.Security
{
    public enum PasswordHashAlgorithmType { Pbkdf2Sha256 }

    // A salted password hash; made from a password it salts and hashes it, made from stored parts
    // it keeps them.
    public class PasswordHash
    {
        private const int DefaultIterationsCount = 10000;

        public PasswordHash(string password)
            : this(RandomNumberGenerator.GetBytes(16), PasswordHashAlgorithmType.Pbkdf2Sha256, DefaultIterationsCount)
        {
            Hash = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password ?? string.Empty), Salt, IterationsCount, HashAlgorithmName.SHA256, 32);
        }

        public PasswordHash(byte[] salt, PasswordHashAlgorithmType algorithm, int iterationsCount)
        {
            Salt = salt;
            Algorithm = algorithm;
            IterationsCount = iterationsCount;
        }

        public byte[] Salt { get; }
        public PasswordHashAlgorithmType Algorithm { get; }
        public int IterationsCount { get; }
        public byte[] Hash { get; set; }
    }
}
