using System;

namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    /// <summary>
    /// Row keys for the throttling tables:
    /// a random base-62 string as long as the Id column (NVarChar(10)).
    /// </summary>
    internal static class UniqueIdGenerator
    {
        private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        private static readonly Random random = new Random();

        internal static string Base62Random()
        {
            var chars = new char[10];
            lock (random)
            {
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = Alphabet[random.Next(Alphabet.Length)];
            }
            return new string(chars);
        }
    }
}
