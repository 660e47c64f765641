using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// XML through XmlSerializer, kept in UTF-8 files. DeSerializeObject lets XmlSerializer's
    /// InvalidOperationException through for text that is not a valid document of the type.
    /// </summary>
    public static class DataSerializer
    {
        public static string SerializeObject(object obj, Type type)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(ms, new UTF8Encoding(false)))
                {
                    new XmlSerializer(type).Serialize(writer, obj);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static object DeSerializeObject(string xml, Type type)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        /// <summary>
        /// Creates the file or overwrites it.
        /// </summary>
        public static void CreateXML(string path, string xml)
        {
            File.WriteAllText(path, xml, new UTF8Encoding(false));
        }

        public static string LoadXML(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }
    }
}
