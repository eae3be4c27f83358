/*
 * Defines the XML shape of a version info document: an info root with main and minor attributes
 * and any number of infoFile elements, each naming a file and its three version parts.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections;

namespace UpdateLib {
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class info {
        
        /// <summary>
        /// The typeof argument tells XmlSerializer that the untyped ArrayList holds infoFile
        /// objects, written as repeated infoFile elements directly under the root.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("infoFile", typeof(infoFile))]
        public System.Collections.ArrayList file;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string main;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string minor;
    }

    public class infoFile {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MajorVersion;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MinorVersion;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BuildNumber;
    }
}
