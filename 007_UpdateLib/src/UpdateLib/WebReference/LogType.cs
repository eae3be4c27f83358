/*
 * Lists eight log categories. XmlSerializer writes each one by its member name in the namespace
 * set by the attribute.
 */
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace UpdateLib.WebReference {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum LogType {
        
        ERROR,
        
        INFO,
        
        WARNING,
        
        DOWN,
        
        FILE,
        
        SUCCESS,
        
        START,
        
        SELF,
    }
}
