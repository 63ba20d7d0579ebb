using System.Security.Cryptography;

namespace DraneTro.Common.DataModel.Helpers
{
    /// <summary>
    /// Helper methods for generating identifiers.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// One shared generator is created once and reused for every id.
        /// </summary>
        private static RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider();

        /// <summary>
        /// Generates a random 24 character hex identifier shaped like a MongoDb ObjectId.
        /// </summary>
        /// <returns>The generated identifier as a string.</returns>
        public static string GetMongoObjectId()
        {
            // 12 random bytes become 24 hex characters, the same length as a MongoDB ObjectId.
            // Unlike a real ObjectId, it contains no timestamp.
            byte[] bytes = new byte[12];
            rngCsp.GetBytes(bytes);

            return BytesToHex(bytes);
        }

        /// <summary>
        /// Converts a byte array to a hex string.
        /// </summary>
        /// <param name="bytes">The bytes to be converted.</param>
        /// <returns>Hex encoded string.</returns>
        private static string BytesToHex(byte[] bytes)
        {
            // Two hex characters are produced for each byte.
            char[] c = new char[bytes.Length * 2];

            for (int i = 0; i < bytes.Length; ++i)
            {
                // The high nibble, 0 to 15, is written first.
                var b = bytes[i] >> 4;
                // Branch-free lowercase hex. For b below 10, (b-10)>>31 is -1, so 39 is
                // subtracted: 87+b-39 gives '0' to '9'. Otherwise 87+b gives 'a' to 'f'. For
                // example, 0x3C becomes "3c".
                c[i * 2] = (char)(87 + b + (((b - 10) >> 31) & -39));

                // The low nibble fills the second character.
                b = bytes[i] & 0xF;
                c[i * 2 + 1] = (char)(87 + b + (((b - 10) >> 31) & -39));
            }

            return new string(c);
        }
    }
}
