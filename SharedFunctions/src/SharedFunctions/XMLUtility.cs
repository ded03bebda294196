using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SharedFunctions
{
    /// <summary>
    /// Each instance wraps one XmlDocument, which CreateRootNode, CreateSingleXMLEntry and
    /// GetXMLText all act on. The serialize and deserialize methods do not touch it.
    /// </summary>
    public class XMLUtility : object
    {
        //  ==============================================================
        //  Class XMLUtility
        //
        //  Supports XML related methods
        //  ==============================================================

        /// <summary>
        /// The XML document to work with
        /// </summary>
        XmlDocument XmlDoc;

        /// <summary>
        /// Constructor to create the XmlDocument
        /// </summary>
        public XMLUtility()
        {
            XmlDoc = new XmlDocument();
        }

        /// <summary>
        /// Method to create a single XML entry for the given node
        /// </summary>
        /// <param name="nodeToAddTo">Node to add the entry to</param>
        /// <param name="attribute">XML attribute to add</param>
        /// <param name="value">The value to add</param>
        public void CreateSingleXMLEntry(XmlElement nodeToAddTo, string attribute, string value)
        {
            // The element has no prefix or namespace, and value becomes its text, escaped on
            // output. nodeToAddTo must belong to this instance's document, because a node from
            // another XmlDocument makes AppendChild throw ArgumentException.
            XmlElement entryElement = XmlDoc.CreateElement(string.Empty, attribute, string.Empty);
            XmlText entryText = XmlDoc.CreateTextNode(value);
            entryElement.AppendChild(entryText);
            nodeToAddTo.AppendChild(entryElement);
        }

        /// <summary>
        /// Gets teh XML document in a string representation
        /// </summary>
        /// <returns>The XML document</returns>
        public string GetXMLText()
        {
            String xmlString = String.Empty;

            using (var stringWriter = new StringWriter())
            {
                // XmlTextWriter defaults to no indentation, so the document comes back
                // unformatted.
                var xmlTextWriter = new XmlTextWriter(stringWriter);
                XmlDoc.WriteTo(xmlTextWriter);
                xmlString = stringWriter.ToString();
            }

            return xmlString;
        }

        /// <summary>
        /// CReate the root node for an XML document
        /// </summary>
        /// <param name="rootName">Name of the node</param>
        /// <returns>The newly added root node</returns>
        public XmlElement CreateRootNode(string rootName)
        {
            XmlDeclaration xmldecl;
            // Call this once per instance. A second call tries to add another document element,
            // which XmlDocument rejects with an exception.
            xmldecl = XmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root;
            root = XmlDoc.DocumentElement;
            // On a fresh document DocumentElement is null, and InsertBefore with a null reference
            // appends. So the declaration lands first, ahead of the root appended next.
            XmlDoc.InsertBefore(xmldecl, root);

            XmlElement newRoot = XmlDoc.CreateElement(string.Empty, rootName, string.Empty);
            XmlDoc.AppendChild(newRoot);

            return newRoot;
        }

        /// <summary>
        /// Serializes an object into, and from an xml object and adds it to the fileName
        /// specified.  Uses the xml file name for the schema
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serializableObject"></param>
        /// <param name="fileName"></param>

        public void SerializeObjectAsXML<T>(T serializableObject, string fileName)
        {
            //  If object is null, immediately get out of here.
            if (serializableObject == null) { return; }

            // A null object returns before this point, writing nothing and leaving any existing
            // file untouched.
            XmlDocument xmlDocument = new XmlDocument();
            // Built from the runtime type, so an object of a derived type passed as T is written
            // with its own members. The output is parsed into an XmlDocument and saved from there.
            XmlSerializer serializer = new XmlSerializer(serializableObject.GetType());

            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, serializableObject);
                stream.Position = 0;
                xmlDocument.Load(stream);
                // Save overwrites fileName. A serializer or file error throws to the caller.
                xmlDocument.Save(fileName);
            }
        }

        /// <summary>
        /// Serializes an object into, and from an xml object and adds it to the fileName
        /// as the xml file name for the schema
        /// specified.  Serializes to the XslFile structure
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serializableObject"></param>
        /// <param name="fileName"></param>
        /// <param name="processInstruction"></param>
        public void SerializeObjectAsXML<T>(T serializableObject, string fileName, string processInstruction)
        {
            //  If object is null, immediately get out of here.
            if (serializableObject == null) { return; }

            // Uses the declared T rather than the runtime type used by the two-argument overload.
            // A serializer or file error throws to the caller.
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using (XmlWriter writer = XmlWriter.Create(fileName))
            {
                // The stylesheet instruction has to precede the root element, and an empty string
                // skips it. For example, type="text/xsl" href="report.xsl" gives
                // <?xml-stylesheet type="text/xsl" href="report.xsl"?>.
                if (processInstruction != "")
                {
                    // Write the stylesheet processing instruction to use the respective .XSL
                    writer.WriteProcessingInstruction("xml-stylesheet", processInstruction);
                }

                serializer.Serialize(writer, serializableObject);
            }
        }

        /// <summary>
        /// Method to take an XML document in string form and to deserialize this to an object
        /// </summary>
        /// <typeparam name="T">Instance of object of type T to serialize to</typeparam>
        /// <param name="fileName">Full path and filename of the document to deserialize</param>
        /// <param name="error">Error returned by the deserialization</param>
        /// <returns>Generic object with deserialized XML contents</returns>
        public T DeSerializeObjectAsXML<T>(string fileName, ref string error)
        {
            // A null or empty path returns default(T) and leaves error untouched.
            if (string.IsNullOrEmpty(fileName)) return default(T);

            T objectOfT = default(T);

            try
            {
                var xmlDoc = new System.Xml.XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(fileName);

                // The loaded text is parsed a second time by the serializer, whose reader also has
                // no resolver.
                using (var sr = new StringReader(xmlDoc.OuterXml))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));

                    using (XmlReader reader = new XmlTextReader(sr) { XmlResolver = null })
                    {
                        objectOfT = (T)serializer.Deserialize(reader);
                    }
                }

            }
            catch (Exception ex)
            {
                // error is set only on failure, as "message-inner exception", and the result is
                // then default(T). On success error keeps whatever the caller passed in, so reset
                // it before calling.
                error = string.Format("{0}-{1}", ex.Message, ex.InnerException);
            }

            return objectOfT;
        }
    }
}
