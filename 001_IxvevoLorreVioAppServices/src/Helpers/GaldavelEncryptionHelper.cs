using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Ixvevo.LorreVio.AppServices.Helpers
{
    /// <summary>
    /// Computes the digest sent with a password, binding the password hash to one session so the
    /// value changes per session.
    /// </summary>
    public static class GaldavelEncryptionHelper
    {
        /// <summary>
        /// Get digest value from a clear text and a session Id value.
        /// </summary>
        /// <param name="clearText">clear text which will be calculated the digest value.</param>
        /// <param name="sessionId">Session Id</param>
        /// <returns>Hashed value.</returns>
        public static string GetDigest(string clearText, string sessionId)
        {
            // A null session id yields a null digest instead of throwing; a null clear text still
            // throws in the UTF-8 encoding.
            if (sessionId == null)
            {
                return null;
            }

            HashAlgorithm hashAlgorithm = new SHA512Managed();
            byte[] clearByteArray = Encoding.UTF8.GetBytes(clearText);
            // Hyphens are stripped, so a session id with and without dashes gives the same digest.
            byte[] sessionByteArray = Encoding.UTF8.GetBytes(sessionId.Replace("-", string.Empty));
            var tempPasswordByteArray = new byte[clearByteArray.Length];
            for (int i = 0; i < clearByteArray.Length; i++)
            {
                tempPasswordByteArray[i] = clearByteArray[i];
            }

            // First pass: SHA-512 of the password bytes alone, always 64 bytes.
            byte[] hashPasswordByte = hashAlgorithm.ComputeHash(tempPasswordByteArray); // Password hashed with SHA 512
            // Buffer is the 64-byte hash followed by the session bytes, e.g. 64 + 32 = 96 for a
            // 32-character id.
            var hashPasswordSessionIdByte = new byte[hashPasswordByte.Length + sessionByteArray.Length];
            for (int i = 0; i < hashPasswordByte.Length; i++)
            {
                hashPasswordSessionIdByte[i] = hashPasswordByte[i];
            }

            for (int i = 0; i < sessionByteArray.Length; i++)
            {
                hashPasswordSessionIdByte[hashPasswordByte.Length + i] = sessionByteArray[i];
            }

            // Second SHA-512 over hash plus session, returned as an 88-character Base64 string.
            return System.Convert.ToBase64String(hashAlgorithm.ComputeHash(hashPasswordSessionIdByte)); // Password|SessionId hashed with SHA512
        }
    }
}
