/*
 * Turns strings into Base64 AES-CBC ciphertext and back, using key material tied to the current
 * Windows user. InitializeSeed fills the key bytes once, and both AES methods derive the same
 * 32-byte key and 16-byte IV from those bytes. Text that one user account encrypts therefore
 * decrypts only under that same account.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace Ixvevo.LorreVio.Common.Helpers.Serialize
{
    public class CriptographyService : ICryptographyService
    {
        private byte[] m_IV;

        /// <summary>
        /// Password bytes that both AES methods feed into Rfc2898DeriveBytes; it is null until
        /// InitializeSeed runs.
        /// </summary>
        private byte[] m_Key;

        /// <summary>
        /// Must run before Encrypt or Decrypt, because both read m_Key. Later calls change nothing
        /// once both fields are set.
        /// </summary>
        public void InitializeSeed()
        {
            if (this.m_IV == null || this.m_Key == null)
            {
                NetworkInterface[] allNetworks = NetworkInterface.GetAllNetworkInterfaces();

                this.m_IV = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00,
                                            0x00, 0x00, 0x00, 0x00, 0x00,
                                            0x00, 0x00, 0x00, 0x00, 0x00,
                                            0x00 };

                this.m_Key = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00,
                                            0x00, 0x00, 0x00, 0x00, 0x00,
                                            0x00, 0x00, 0x00, 0x00, 0x00,
                                            0x00 };
                var physicalAdd = PhysicalAddress.None;
                foreach (var nic in allNetworks)
                {
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet && nic.OperationalStatus == OperationalStatus.Up)
                    {
                        if (physicalAdd.Equals(PhysicalAddress.None))
                        {
                            physicalAdd = nic.GetPhysicalAddress();
                            this.m_IV = physicalAdd.GetAddressBytes();
                            break;
                        }
                    }
                }

                var current = WindowsIdentity.GetCurrent();
                // The SID string is plain ASCII, so the active code page of Encoding.Default does
                // not change its bytes. Each account's SID gives it a different key.
                this.m_Key = Encoding.Default.GetBytes(current.User.Value.ToString());
            }
        }

        private byte[] AES_Encrypt(byte[] bytesToBeEncrypted)
        {

            byte[] encryptedBytes = null;

            using (MemoryStream ms = new MemoryStream())
            {
                using (RijndaelManaged AES = new RijndaelManaged())
                {
                    AES.KeySize = 256;
                    AES.BlockSize = 128;
                    byte[] salt = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };

                    // PBKDF2 with 1000 iterations; equal inputs always give equal output, so
                    // decryption rebuilds the encryption key without storing it.
                    var KeyGenerator = new Rfc2898DeriveBytes(this.m_Key, salt, 1000);

                    AES.Key = KeyGenerator.GetBytes(AES.KeySize / 8);
                    // Consecutive GetBytes calls continue one output stream: the key takes the
                    // first 32 bytes and the IV the next 16.
                    AES.IV = KeyGenerator.GetBytes(AES.BlockSize / 8);
                    AES.Mode = CipherMode.CBC;

                    using (var cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                        // Closing the CryptoStream flushes the final padded block into ms before
                        // ToArray; without it the last block would be lost.
                        cs.Close();
                    }

                    encryptedBytes = ms.ToArray();
                }
            }
          
            return encryptedBytes;
        }

        /// <summary>
        /// Reverses AES_Encrypt with the same derivation. A different key or altered ciphertext
        /// usually fails the padding check and throws CryptographicException.
        /// </summary>
        public byte[] AES_Decrypt(byte[] bytesToBeDecrypted)
        {

            byte[] decryptedBytes = null;

            using (MemoryStream ms = new MemoryStream())
            {
                using (RijndaelManaged AES = new RijndaelManaged())
                {
                    AES.KeySize = 256;
                    AES.BlockSize = 128;
                    byte[] salt = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };

                    var KeyGenerator = new Rfc2898DeriveBytes(this.m_Key, salt, 1000);

                    AES.Key = KeyGenerator.GetBytes(AES.KeySize / 8);
                    AES.IV = KeyGenerator.GetBytes(AES.BlockSize / 8);
                    AES.Mode = CipherMode.CBC;

                    using (var cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                        cs.Close();
                    }

                    decryptedBytes = ms.ToArray();
                }
            }
            return decryptedBytes;
        }

        public string Decrypt(string encrypted)
        {
            // Input that is not valid Base64 throws FormatException before any decryption takes
            // place.
            var bytesToBeDecrypted = Convert.FromBase64String(encrypted);
            byte[] bytesDecrypted = this.AES_Decrypt(bytesToBeDecrypted);
            string decrypted = Encoding.UTF8.GetString(bytesDecrypted);
            return decrypted;
        }

        /// <summary>
        /// Encrypt
        /// </summary>
        /// <param name="original">txt original value to encrypt</param>
        /// <returns>encrypted text value</returns>
        public string Encrypt(string original)
        {
            // Example: "abc" is 3 UTF-8 bytes, which padding raises to one 16-byte block, giving
            // 24 Base64 characters; an empty string also becomes one full block.
            var bytesToBeEncrypted = Encoding.UTF8.GetBytes(original);
            string encrypted = Convert.ToBase64String(this.AES_Encrypt(bytesToBeEncrypted));
            return encrypted;
        }
    }
}
