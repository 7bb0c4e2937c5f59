/*
 * Declares a contract, with no implementation or state, for file and directory access, base64
 * decoding, checksum and MD5 strings, and reading or writing ConfigService and Icc collections at
 * given paths.
 */
using IccSyncCommon.Models;
using System.Collections.Generic;

namespace IccSyncService.Contracts
{
    public interface IFileService
    {
        byte[] Base64Decode(string base64EncodedData);

        string ByteArrayChecksum(byte[] byteArray);

        bool ByteArrayToFile(byte[] arrayProfile, string path);

        bool CreateDirectory(string folderPath);

        string FileCheckSum(string filename);

        bool FileExists(string path);

        /// <summary>
        /// Overloaded: one version takes raw bytes, the other a string.
        /// </summary>
        string GenerateMD5(byte[] byteArray);

        string GenerateMD5(string yourString);

        ConfigService GetConfigServiceFromXml(string path);

        string GetFileAsText(string filePath);

        IEnumerable<Icc> GetIccListFromXml(string path);

        IEnumerable<Icc> GetLocalProfiles(string path, string extension);

        /// <summary>
        /// Callers that omit searchPattern pass ".*".
        /// </summary>
        IEnumerable<string> ReadFiles(string path, string searchPattern = ".*");

        bool SaveConfigService(ConfigService cnf, string path);

        bool SaveIccs(IEnumerable<Icc> iccs, string path);

    }
}
