/*
 * Provides a SOAP client for an update web service with four operations: fetching the current
 * version, fetching a version description, downloading a file for a given version, and sending a
 * log entry. Each operation has a blocking form and a Begin/End pair; a Begin call must be
 * completed by passing its IAsyncResult to the matching End method. All calls go through the base
 * protocol's Invoke, BeginInvoke and EndInvoke, which send the arguments in the listed order and
 * return the response as an object array. The two data classes define the XML shape of the version
 * reply.
 */
#pragma warning disable 1591

namespace UpdateLib.WebReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Service1Soap", Namespace="http://tempuri.org/")]
    public class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol {


        /// <summary>
        /// Falls back to a fixed default endpoint.
        /// </summary>
        public Service1() {
            this.Url = "http://updates.example/UPDATER_WEBSERVICE/Service1.asmx";
        }

        /// <summary>
        /// Lets callers point the client at another service address.
        /// </summary>
        public Service1(string s) {
            this.Url = s;
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetActualVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public VersionInfoResult GetActualVersion(string group, string client, string session) {
            // The argument order must match the service's parameter order, because the array is
            // sent positionally.
            object[] results = this.Invoke("GetActualVersion", new object[] {
                        group,
                        client,
                        session});
            // The single return value arrives as element 0 and is cast to the reply type; a
            // different reply type makes the cast throw.
            return ((VersionInfoResult)(results[0]));
        }

        public System.IAsyncResult BeginGetActualVersion(string group, string client, string session, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActualVersion", new object[] {
                        group,
                        client,
                        session}, callback, asyncState);
        }

        public VersionInfoResult EndGetActualVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((VersionInfoResult)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetVersionDescription", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public XmlDocumentResult GetVersionDescription(string group, string client, string session) {
            object[] results = this.Invoke("GetVersionDescription", new object[] {
                        group,
                        client,
                        session});
            return ((XmlDocumentResult)(results[0]));
        }

        public System.IAsyncResult BeginGetVersionDescription(string group, string client, string session, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersionDescription", new object[] {
                        group,
                        client,
                        session}, callback, asyncState);
        }

        public XmlDocumentResult EndGetVersionDescription(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((XmlDocumentResult)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ObjectResult GetFile(string group, string client, string file, VersionInfo version, string session) {
            // The version argument is sent as a serialized VersionInfo, so all three of its
            // strings travel with the request.
            object[] results = this.Invoke("GetFile", new object[] {
                        group,
                        client,
                        file,
                        version,
                        session});
            return ((ObjectResult)(results[0]));
        }

        public System.IAsyncResult BeginGetFile(string group, string client, string file, VersionInfo version, string session, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFile", new object[] {
                        group,
                        client,
                        file,
                        version,
                        session}, callback, asyncState);
        }

        public ObjectResult EndGetFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectResult)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddToLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddToLog(string group, string client, LogInfo log, string source) {
            // A one-way style call with no return value; a SOAP fault still surfaces as an
            // exception from Invoke.
            this.Invoke("AddToLog", new object[] {
                        group,
                        client,
                        log,
                        source});
        }

        public System.IAsyncResult BeginAddToLog(string group, string client, LogInfo log, string source, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddToLog", new object[] {
                        group,
                        client,
                        log,
                        source}, callback, asyncState);
        }

        /// <summary>
        /// Must still be called to finish the request and observe any fault, even though nothing is
        /// returned.
        /// </summary>
        public void EndAddToLog(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class VersionInfoResult {

        public VersionInfo value;

        public string errorCode;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class VersionInfo {

        public string majorVersion;

        public string minorVersion;

        public string buildNumber;
    }
}

#pragma warning restore 1591
