using Ixvevo.LorreVio.Common.Helpers.Serialize;

namespace Ixvevo.LorreVio.AppServices.Services
{
    /// <summary>
    /// This class have funcions to save and restore the credentials.
    /// </summary>
    public class CredentialsService : ICredentialsService
    {
        /// <summary>
        /// This method can save the credentials.
        /// </summary>
        /// <param name="objectToSerialize">The credentials.</param>
        /// <param name="filePath">The path to save the credentials.</param>
        /// <param name="isNecessaryEncrypt">If <c>true</c> the credentials are encrypted before being saved.</param>
        /// <returns>If <c>true</c> the credentials are saved.</returns>
        public bool SaveCredentials(string objectToSerialize, string filePath, bool isNecessaryEncrypt)
        {
            string objectToSave = string.Empty;
            CriptographyService cs = new CriptographyService();
            SerializationHelper helperSave = new SerializationHelper();

            // When the flag is false the string is written as given, so RestoreCredentials must
            // then be called with isNecessaryDecrypt false as well.
            if (isNecessaryEncrypt)
            {
                // Seeded the same way as in RestoreCredentials before Decrypt, so changes to the
                // seeding must be made on both sides together.
                cs.InitializeSeed();
                objectToSave = cs.Encrypt(objectToSerialize);
            }
            else
            {
                objectToSave = objectToSerialize;
            }

            // The format must match the DataFormat.Binary used by RestoreCredentials when reading
            // the file back.
            return helperSave.Serialize(objectToSave, filePath, DataFormat.Binary);
        }

        /// <summary>
        /// This method can restore the credentials.
        /// </summary>
        /// <param name="filePath">The credentials path.</param>
        /// <param name="isNecessaryDecrypt">If <c>true</c> the credentials are decrypted before being restored.</param>
        /// <returns>The credentials.</returns>
        public string RestoreCredentials(string filePath, bool isNecessaryDecrypt)
        {
            string objectToReturn = string.Empty;
            string serializedObject = string.Empty;
            CriptographyService cs = new CriptographyService();
            SerializationHelper helperRestore = new SerializationHelper();
            serializedObject = helperRestore.Deserialize<string>(filePath, DataFormat.Binary);

            // Null or empty file content skips Decrypt and is returned as read, even when
            // decryption was requested.
            if (!string.IsNullOrEmpty(serializedObject) & isNecessaryDecrypt)
            {
                cs.InitializeSeed();
                objectToReturn = (cs.Decrypt(serializedObject));
            }
            else
            {
                objectToReturn = serializedObject;
            }

            return objectToReturn;
        }
    }
}
