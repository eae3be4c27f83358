#pragma warning disable 1591

namespace UpdateLib.WebReference {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LogInfo {
        
        public LogType type;
        
        /// <summary>
        /// Serialized as an xs:dateTime element.
        /// </summary>
        public System.DateTime date;
        
        public string method;
        
        public string message;
        
        public string stack;
        
        public string majorVersion;
        
        public string minorVersion;
        
        public string buildNumber;
        
        public string filename;
        
        public string sesionguid;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ObjectResult {
        
        /// <summary>
        /// Declared as object, so XmlSerializer writes an xsi:type attribute naming the actual
        /// type, and a type it does not know makes serialization fail.
        /// </summary>
        public object value;
        
        public string errorCode;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class XmlDocumentResult {
        
        /// <summary>
        /// The whole document is carried inline as the content of the value element.
        /// </summary>
        public System.Xml.XmlDocument value;
        
        public string errorCode;
    }
}

#pragma warning restore 1591
