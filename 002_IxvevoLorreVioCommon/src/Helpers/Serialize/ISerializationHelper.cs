/*
 * Writes objects to files and reads them back as binary, XML or JSON; Serialize reports success.
 */
namespace Ixvevo.LorreVio.Common.Helpers.Serialize
{
    public enum DataFormat { Binary, Xml, Json }

    public interface ISerializationHelper
    {
        bool Serialize<T>(T objectToSerialize, string filePath, DataFormat dataFormat) where T : class;
        T Deserialize<T>(string filePath, DataFormat dataFormat) where T : class;
    }
}
