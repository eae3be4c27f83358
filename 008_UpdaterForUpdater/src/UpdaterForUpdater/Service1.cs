/*
 * SOAP client for a remote service, built on SoapHttpClientProtocol, together with the data types
 * its messages carry. Each operation has a blocking form and a Begin/End pair, and all of them
 * send their arguments in the declared order to the client's URL. A blocking call casts the first
 * element of the reply to its result type. GetActualVersion, GetVersionDescription and GetFile
 * return a wrapper holding a value and an errorCode string, while AddToLog returns nothing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace UpdaterForUpdater {
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public class Service1 : SoapHttpClientProtocol {
        /// <summary>
        /// Uses a fixed default endpoint; the other constructor takes the URL instead.
        /// </summary>
        public Service1( ) {
            this.Url = "http://203.0.113.34/MelrenexUpdaterServ/Service1.asmx";
        }

        /// <summary>
        /// Loger builds its clients with this constructor, passing the service address it was
        /// given.
        /// </summary>
        public Service1( string s ) {
            this.Url = s;
        }

        /// <summary>
        /// The SOAP action and the request and response namespaces must match the service's
        /// description for the call to be understood. Wrapped literal style puts the parameters
        /// inside one element named after the method.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetActualVersion", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public VersionInfoResult GetActualVersion( string group, string client ) {
            object[] results = this.Invoke("GetActualVersion", new object[] { group, client });
            return (VersionInfoResult)results[0];
        }

        public IAsyncResult BeginGetActualVersion( string group, string client, AsyncCallback callback, object asyncState ) {
            return this.BeginInvoke("GetActualVersion", new object[] { group, client }, callback, asyncState);
        }

        /// <summary>
        /// Takes the IAsyncResult from the matching Begin call. It blocks until the reply arrives
        /// and rethrows any error from the call.
        /// </summary>
        public VersionInfoResult EndGetActualVersion( IAsyncResult asyncResult ) {
            object[] results = this.EndInvoke(asyncResult);
            return (VersionInfoResult)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetVersionDescription", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlDocumentResult GetVersionDescription( string group, string client ) {
            object[] results = this.Invoke("GetVersionDescription", new object[] { group, client });
            return (XmlDocumentResult)results[0];
        }

        public IAsyncResult BeginGetVersionDescription( string group, string client, AsyncCallback callback, object asyncState ) {
            return this.BeginInvoke("GetVersionDescription", new object[] { group, client }, callback, asyncState);
        }

        public XmlDocumentResult EndGetVersionDescription( IAsyncResult asyncResult ) {
            object[] results = this.EndInvoke(asyncResult);
            return (XmlDocumentResult)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetFile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ObjectResult GetFile( string group, string client, string file, VersionInfo version ) {
            object[] results = this.Invoke("GetFile", new object[] { group, client, file, version });
            return (ObjectResult)results[0];
        }

        public IAsyncResult BeginGetFile( string group, string client, string file, VersionInfo version, AsyncCallback callback, object asyncState ) {
            return this.BeginInvoke("GetFile", new object[] { group, client, file, version }, callback, asyncState);
        }

        public ObjectResult EndGetFile( IAsyncResult asyncResult ) {
            object[] results = this.EndInvoke(asyncResult);
            return (ObjectResult)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/AddToLog", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void AddToLog( string group, string client, LogInfo log ) {
            this.Invoke("AddToLog", new object[] { group, client, log });
        }

        /// <summary>
        /// Starts the call without waiting. The callback runs on completion, and asyncState comes
        /// back through the IAsyncResult.
        /// </summary>
        public IAsyncResult BeginAddToLog( string group, string client, LogInfo log, AsyncCallback callback, object asyncState ) {
            return this.BeginInvoke("AddToLog", new object[] { group, client, log }, callback, asyncState);
        }

        public void EndAddToLog( IAsyncResult asyncResult ) {
            this.EndInvoke(asyncResult);
        }
    }

    /// <summary>
    /// The result types use the operations' XML namespace, and their public fields map to XML
    /// elements of the same name.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class VersionInfoResult {
        public VersionInfo value;
        public string errorCode;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class VersionInfo {
        public string majorVersion;
        public string minorVersion;
        public string buildNumber;
    }

    /// <summary>
    /// Mirrors LogStruct for sending. Logit copies the fields across, with myMessage going into
    /// message.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class LogInfo {
        public LogType type;
        public DateTime date;
        public string method;
        public string message;
        public string stack;
        public string majorVersion;
        public string minorVersion;
        public string buildNumber;
        public string filename;
        public string sesionguid;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class ObjectResult {
        public object value;
        public string errorCode;
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class XmlDocumentResult {
        public XmlDocument value;
        public string errorCode;
    }
}
