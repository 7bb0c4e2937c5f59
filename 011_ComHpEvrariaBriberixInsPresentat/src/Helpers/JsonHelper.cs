/*
 * Deserializes JSON by encoding the string as UTF-8 into a memory stream and reading it with
 * DataContractJsonSerializer; the stream is disposed after the read.
 */
namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Helpers
{
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Text;

    /// <summary>
    /// Reads JSON text into objects.
    /// </summary>
    public static class JsonHelper
    {
        public static T JsonDeserialize<T>(string jsonString)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }
    }
}
