/*
 * XML persistence helpers built on XmlSerializer. SaveToFile writes an object using its runtime
 * type, with no namespace declarations, and GetFromFile and GetFromString read an object of a
 * given type back. XmlSerializer does not call IDeserializationCallback, so after reading,
 * CheckForDeserializationCallbacks walks the object graph and calls that callback on each object.
 * The types in VersionAdditionalInfo.cs rely on this walk to restore their parent links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace AddinExpress.AddIns.Publish
{
    public class ReadWriteSerializeHelper
    {
        internal static void SaveToFile(string filePath, bool overwrite, object sender)
        {
            // With overwrite false, an existing file is kept and the CreateNew mode below throws
            // IOException.
            if (File.Exists(filePath))
            {
                if (overwrite)
                {
                    File.Delete(filePath);
                }
            }
            
            var ns = new XmlSerializerNamespaces();
            //Add an empty namespace and empty value
            ns.Add(string.Empty, string.Empty);
            
            // Passed together with ns, the empty prefix mapping keeps the root element free of
            // xmlns:xsi and xmlns:xsd declarations.
            var serializer = new XmlSerializer(sender.GetType());
            using (TextWriter writer = new StreamWriter(new FileStream(filePath, overwrite ? FileMode.Create : FileMode.CreateNew)))
            {
                serializer.Serialize(writer, sender, ns);
            }
        }

        internal static object GetFromFile(string filePath, Type type)
        {
            if (!File.Exists(filePath))
            {
                // A missing file fails here, before any reader is opened.
                throw new FileNotFoundException(filePath);
            }
           var serializer = new XmlSerializer(type);
            var sr = new StreamReader(filePath);
            try
            {
                return serializer.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
        }

        public static void CheckForDeserializationCallbacks(object deserializedObject)
        {
            if (deserializedObject == null)
            {
                return;
            }

            // Each object's callback runs before its children are visited, so a Product sets every
            // Version.Parent before its Versions are walked.
            var deserializationCallback = deserializedObject as IDeserializationCallback;
            if (deserializationCallback != null)
            {
                deserializationCallback.OnDeserialization(deserializedObject);
            }

            // Skipping properties marked XmlIgnore keeps the walk off the parent back-links, and
            // so out of cycles.
            foreach (var prop in deserializedObject.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Where(prop => !Attribute.IsDefined(prop, typeof(XmlIgnoreAttribute))))
            {
                // Properties whose type implements IEnumerable<T> are walked element by element; a
                // null collection or a null value ends its branch.
                if (prop.PropertyType.GetInterface(typeof(IEnumerable<>).FullName) != null)
                {
                    var enumerable = prop.GetValue(deserializedObject, null) as IEnumerable;
                    if (enumerable != null)
                    {
                        foreach (var elt in enumerable)
                        {
                            CheckForDeserializationCallbacks(elt);
                        }
                    }
                }
                else
                {
                    CheckForDeserializationCallbacks(prop.GetValue(deserializedObject, null));
                }
            }

                
        }

        public static object GetFromString(string xmlData, Type type)
        {
            var serializer = new XmlSerializer(type);
            using (TextReader reader = new StringReader(xmlData))
            {
                // A null xmlData throws ArgumentNullException from StringReader.
                return serializer.Deserialize(reader);
            }
        }
    }
}
