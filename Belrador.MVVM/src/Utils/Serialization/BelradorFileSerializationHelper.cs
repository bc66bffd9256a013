using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Belrador.MVVM.Utils.Serialization
{
    /// <summary>
    /// Writes models of type <typeparamref name="T"/> to XML files and reads them back with
    /// XmlSerializer. No method throws: failures come back in the result objects.
    /// </summary>
    public class BelradorFileSerializationHelper<T> where T : class
    {
        #region Private Fields
        private static readonly Encoding _Utf8WithoutBom = new UTF8Encoding(false);
        #endregion Private Fields

        #region Public Methods
        /// <summary>
        /// Reads the model from the XML file at the path.
        /// </summary>
        public BelradorDeserializationResult<T> Deserialize(string path)
        {
            try
            {
                using (var reader = new StreamReader(path))
                {
                    var model = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                    return new BelradorDeserializationResult<T>(model, model == null ? $"{path} holds no {typeof(T).Name}." : null);
                }
            }
            catch (Exception e)
            {
                return new BelradorDeserializationResult<T>(null, GetMessages(e));
            }
        }

        /// <summary>
        /// Returns the text of the root's Version element (see Interfaces.IVersionable), or an
        /// empty string when the file cannot be read or has none.
        /// </summary>
        public string GetFileVersion(string path)
        {
            try
            {
                return XDocument.Load(path).Root?.Element("Version")?.Value ?? string.Empty;
            }
            catch (Exception)
            {
                // An unreadable file has no version.
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes the model to the file at the path, replacing it. The XML is built in memory
        /// first, so a model that cannot be serialized leaves the existing file as it was.
        /// </summary>
        public BelradorSerializationResult Serialize(string path, T model)
        {
            byte[] content;
            try
            {
                using (var memory = new MemoryStream())
                {
                    using (var writer = new StreamWriter(memory, _Utf8WithoutBom))
                    {
                        new XmlSerializer(typeof(T)).Serialize(writer, model);
                    }
                    content = memory.ToArray();
                }
            }
            catch (Exception e)
            {
                return new BelradorSerializationResult(true, false, GetMessages(e));
            }

            try
            {
                File.WriteAllBytes(path, content);
            }
            catch (Exception e)
            {
                return new BelradorSerializationResult(false, true, GetMessages(e));
            }

            return new BelradorSerializationResult(false, false, null);
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// XmlSerializer wraps the cause in InvalidOperationException, so the inner messages are
        /// kept too.
        /// </summary>
        private static string GetMessages(Exception e)
        {
            var messages = new StringBuilder(e.Message);
            for (var inner = e.InnerException; inner != null; inner = inner.InnerException)
            {
                messages.Append(" ").Append(inner.Message);
            }
            return messages.ToString();
        }
        #endregion Private Methods
    }
}
