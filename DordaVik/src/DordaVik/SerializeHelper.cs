/*
 * Deep-copies an object by writing it as XML to a memory stream and reading it back. Any exception
 * makes the method return null.
 */
using System.IO;

namespace DordaVik
{
    public class SerializeHelper
    {
        public T CloneObject<T>(T objToClone) where T : class
        {
            T Result = null;
            try
            {
                System.Xml.Serialization.XmlSerializer x = 
                    new System.Xml.Serialization.XmlSerializer(typeof(T));
                using (MemoryStream stream = new MemoryStream()) {
                    x.Serialize(stream, objToClone);
                    // Serialize leaves the stream position at the end, so the stream must be
                    // rewound before Deserialize reads it.
                    stream.Seek(0, SeekOrigin.Begin);
                    Result = (T)x.Deserialize(stream);
                }
            }
            catch{
            }
            return Result;
        }
    }
}
