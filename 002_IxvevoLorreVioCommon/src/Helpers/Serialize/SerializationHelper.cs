/*
 * Writes an object to a file and reads it back, choosing the binary formatter or the XML
 * serializer from the DataFormat value passed to the two public methods. Each public method only
 * dispatches to a private static worker for that format. The binary and XML workers check their
 * arguments, do the file I/O, and turn most failures into a logged error plus a false or null
 * result, so callers must test the return value. Argument faults are different: they throw before
 * any try block and reach the caller. Logging uses the logger fetched from ServiceLocator on each
 * call, so that service must be registered before any method here runs.
 */
using Ixvevo.LorreVio.Common.Services;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;

namespace Ixvevo.LorreVio.Common.Helpers.Serialize
{
    public class SerializationHelper : ISerializationHelper
    {
        public bool Serialize<T>(T objectToSerialize, string filePath, DataFormat dataFormat) where T : class
        {
            bool ret = false;
            // A DataFormat value with no matching case leaves ret false, so Serialize returns
            // false without touching the file.
            switch (dataFormat)
            {
                case DataFormat.Binary:
                    ret = SerializeToBinaryFormat<T>(objectToSerialize, filePath);
                    break;
                case DataFormat.Xml:
                    // Passing false for append makes the StreamWriter overwrite an existing file
                    // rather than add a second XML document after the first.
                    ret = SerializeToXmlFormat<T>(objectToSerialize, filePath, false);
                    break;
                case DataFormat.Json:
                    ret = SerializeToJsonFormat<T>(objectToSerialize, filePath);
                    break;
            }

            return ret;
        }

        public T Deserialize<T>(string filePath, DataFormat dataFormat) where T : class
        {
            T item = default(T); //Initialize with "NULL"

            // A DataFormat value with no matching case returns null.
            switch (dataFormat)
            {
                case DataFormat.Binary:
                    item = DeserializeFromBinaryFormat<T>(filePath);
                    break;
                case DataFormat.Xml:
                    item = DeserializeFromXmlFormat<T>(filePath);
                    break;
                case DataFormat.Json:
                    item = DeserializeFromJsonFormat<T>(filePath);
                    break;
            }

            return item;
        }

        private static bool SerializeToBinaryFormat<T>(T value, string filePath) where T : class
        {
            ServiceLocator.Get<ILoggerService>().Info("APP_INFRASTRUCTURE: Serialize to binary format service started.");
            // These checks sit outside the try, so a null value or an empty path reaches the
            // caller as ArgumentException instead of a false result.
            if (null == value || string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("value or file path null");
            }

            bool serializationOk = false;
            FileStream stream = null;
            try
            {
                // FileMode.Create makes a new file or truncates an existing one at this path
                // before anything is written.
                stream = new FileStream(filePath, FileMode.Create);

                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, value);

                // Setting stream to null after Close means the finally block disposes the stream
                // only when an exception interrupted the steps above.
                stream.Close();
                stream = null;

                // serializationOk becomes true only after the stream closed without error; any
                // exception above is logged and leaves it false, and the method still returns
                // normally.
                serializationOk = true;
            }
            catch (System.Runtime.Serialization.SerializationException se)
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_INFRASTRUCTURE: Serialize error: " + se.Message);
            }
            catch (Exception e)
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_INFRASTRUCTURE: Serialize from binary service error: " + e.Message);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }

            ServiceLocator.Get<ILoggerService>().Info("APP_INFRASTRUCTURE: Serialize to binary format service finalized.");
            return serializationOk;
        }

        private static bool SerializeToXmlFormat<T>(T value, string filePath, bool append) where T : class
        {
            ServiceLocator.Get<ILoggerService>().Info("APP_INFRASTRUCTURE: Serialize to XML format service started.");
            if (null == value || string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("value or file path null");
            }

            bool serializationOk = false;
            TextWriter writer = null;
            try
            {
                // The XmlSerializer constructor is inside the try, so a type it cannot map raises
                // InvalidOperationException, which is logged and gives false.
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                writer = new StreamWriter(filePath, append);
                serializer.Serialize(writer, value);
                serializationOk = true;
            }
            catch (Exception e)
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_INFRASTRUCTURE: Serialize error: " + e.Message);
            }
            finally
            {
                if (writer != null)
                {
                    // Closing the writer flushes the buffered XML text to the file; this happens
                    // on both the success and the failure path.
                    writer.Close();
                }
            }

            ServiceLocator.Get<ILoggerService>().Info("APP_INFRASTRUCTURE: Serialize to XML format service finalized.");
            return serializationOk;
        }

        private static bool SerializeToJsonFormat<T>(T value, string filePath) where T : class
        {
            bool serializationOk = false;
            ServiceLocator.Get<ILoggerService>().Info("APP_INFRASTRUCTURE: Serializer not implemented.");
            return serializationOk;
        }

        private static T DeserializeFromBinaryFormat<T>(string filePath) where T : class
        {
            T item = default(T); //Initialize with "NULL"

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("file path null");
            }

            FileStream stream = null;
            try
            {
                // FileMode.Open throws FileNotFoundException for a missing file, which the general
                // catch below turns into a null result.
                stream = new FileStream(filePath, FileMode.Open);
                // Every type name read from the stream goes through ExpectedTypeBinder, and a
                // refusal there surfaces as the SerializationException caught below.
                BinaryFormatter formatter = new BinaryFormatter { Binder = new ExpectedTypeBinder(typeof(T)) };
                item = (T)formatter.Deserialize(stream);

                stream.Close();
                stream = null;
            }
            catch (System.Runtime.Serialization.SerializationException se)
            {
                item = default(T); //Initialize with "NULL"
                ServiceLocator.Get<ILoggerService>().Error("APP_INFRASTRUCTURE: Deserialize from binary service error: " + se.Message);
            }
            catch (Exception e)
            {
                item = default(T); //Initialize with "NULL"
                ServiceLocator.Get<ILoggerService>().Error("APP_INFRASTRUCTURE: Deserialize exception: " + e.Message);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }

            // A missing file, unreadable data and a refused type all give null here, so callers
            // cannot tell them apart by the return value; only the log says which occurred.
            return item;
        }

        private static T DeserializeFromXmlFormat<T>(string filePath) where T : class
        {
            T item = default(T);

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("file path null");
            }

            FileStream stream = null;
            try
            {
                var ns = new XmlSerializerNamespaces();
                ns.Add(string.Empty, string.Empty);

                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // FileAccess.Read lets a read-only file be opened for deserialization.
                stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                // Setting XmlResolver to null stops the reader from fetching external resources,
                // such as DTDs or entities that the document refers to.
                XmlReader reader = new XmlTextReader(stream) { XmlResolver = null };
                item = (T)serializer.Deserialize(reader);

                stream.Close();
                stream = null;
            }
            catch (FileNotFoundException e)
            {
                item = default(T); //Initialize with "NULL"
                ServiceLocator.Get<ILoggerService>().Error("APP_INFRASTRUCTURE - FileNotFoundException: Deserialize from Xml service error: " + e.Message);
            }
            catch (System.InvalidOperationException e)
            {
                // XmlSerializer reports malformed XML, or a root element that does not match T, as
                // InvalidOperationException, which lands here.
                item = default(T); //Initialize with "NULL"
                ServiceLocator.Get<ILoggerService>().Error("APP_INFRASTRUCTURE - InvalidOperationException: Deserialize from Xml service error: " + e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                // item is assigned only once Deserialize returns, so an exception raised while
                // opening or reading the file leaves it null even without a reset.
                ServiceLocator.Get<ILoggerService>().Error("APP_INFRASTRUCTURE - UnauthorizedAccessException: Deserialize from Xml service error: " + e.Message);
            }
            catch (Exception e)
            {
                item = default(T);          //Initialize with "NULL"
                ServiceLocator.Get<ILoggerService>().Error("APP_INFRASTRUCTURE - Exception: Deserialize from Xml service error: " + e.Message);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }

            return item;
        }

        private static T DeserializeFromJsonFormat<T>(string filePath) where T : class
        {
            T item = default(T); //Initialize with "NULL"

            ServiceLocator.Get<ILoggerService>().Info("APP_INFRASTRUCTURE: Deserializer not implemented.");
            return item;
        }

        /// <summary>
        /// Lets the binary formatter build no type but the one that the caller asked for, so that a
        /// changed file cannot make it create any other object.
        /// </summary>
        private sealed class ExpectedTypeBinder : SerializationBinder
        {
            /// <summary>
            /// The type the caller asked for as T, fixed at construction and compared against every
            /// type name in the stream.
            /// </summary>
            private readonly Type m_expectedType;

            public ExpectedTypeBinder(Type expectedType)
            {
                m_expectedType = expectedType;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the full type name is compared and assemblyName is ignored, so a record
                // naming the same full name from any assembly binds to the expected type. For
                // example, with T as Foo.Bar, a record naming Foo.Bar is accepted, while one
                // naming Foo.BarChild is refused even if that class derives from Foo.Bar.
                if (typeName != m_expectedType.FullName)
                {
                    throw new SerializationException("Unexpected type in binary data: " + typeName);
                }

                return m_expectedType;
            }
        }
    }
}
