/*
 * XML serialization helpers built on XmlSerializer that read objects from a file or stream and
 * write them to a file. Every method catches all exceptions and returns default(T) or false
 * instead, so callers cannot tell a missing file from malformed XML.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Jalvimex.Net
{
    /// <summary>
    /// 序列化结构体为XML
    /// </summary>
    public class SerializeHelper
    {
        public static T XmlDeserialize<T>(string path)
        {
            try
            {
                using (FileStream stm = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer x = new XmlSerializer(typeof(T));
                    return (T)x.Deserialize(stm);
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }
        /// <summary>
        /// XML反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static T XmlDeserialize<T>(Stream stm)
        {
            try
            {
                // The stream is read from its current position and is not closed here; closing it
                // is the caller's job.
                XmlSerializer x = new XmlSerializer(typeof(T));
                return (T)x.Deserialize(stm);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
        /// <summary>
        /// XML序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool XmlSerialize<T>(T obj, string path)
        {
            try
            {
                // StreamWriter replaces any existing file at path. The runtime type of obj, not T,
                // drives the serializer, and a null obj throws inside the try, which yields false.
                using (StreamWriter sw = new StreamWriter(path))
                {
                    //将对象序列化输出到流 
                    XmlSerializer x = new XmlSerializer(obj.GetType());
                    x.Serialize(sw, obj);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
