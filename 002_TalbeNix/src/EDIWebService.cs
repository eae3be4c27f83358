/*
 * Client proxy for a SOAP web service whose operations send a document, list documents, receive
 * one document, read relationships and change a document status, each returning a RetRes with two
 * string fields. The constructor reads the base URL, a timeout and proxy settings from SharedData
 * once. Every synchronous call then rebuilds Url from that saved base plus a fresh GUID query,
 * sets Timeout, writes a DEBUG log entry and passes its arguments to Invoke. The Begin/End pairs
 * run the same operations through BeginInvoke and EndInvoke, but leave Url and Timeout as the
 * constructor or the last synchronous call set them.
 */
namespace TalbeNix {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The class attributes bind the proxy to the SOAP binding named EDIWebServiceSoap, and the
    /// debugger steps over its members.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EDIWebServiceSoap", Namespace="http://www.dalnerix.com/")]
    public class EDIWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Base service URL saved at construction. Each call builds Url from this value rather than
        /// from the current Url, so GUID query strings never pile up across calls.
        /// </summary>
        private string url1;
        
        /// <summary>
        /// Sets the URL, the timeout in milliseconds and the proxy. SharedData is read only here,
        /// so later changes there do not reach an existing instance.
        /// </summary>
        public EDIWebService() {
            url1 = SharedData.authorization_EDIWebServiceURL;
            this.Url = SharedData.authorization_EDIWebServiceURL;
            // A ServiceTimeout of 0 falls back to 60000 ms. Any other value gets 2000 ms added, so
            // 30000 becomes 32000.
            if (SharedData.ServiceTimeout == 0)
                this.Timeout = 60000;
            else
                this.Timeout = SharedData.ServiceTimeout + 2000;
            // The log call runs while holding the lock on the ECLogger type object, the same
            // pattern every logging call in this class uses.
            lock (typeof( ECLogger ))
            {
                ECLogger.logActivities("DEBUG", "EDIWebService.EDIWebService", "ECLogger.Activities.EdiWebService1", new string[]{Timeout.ToString()});
            }
            // When the proxy is disabled, the else branch installs an empty proxy, so requests
            // connect directly instead of through any default proxy.
            if (SharedData.authorization_proxy_enabled)
            {
                // The false argument is bypassOnLocal, so requests to local addresses also go
                // through the proxy server.
                System.Net.WebProxy myProxy = 
                    new System.Net.WebProxy(SharedData.authorization_proxy_server, false); 
                // Credentials are built from user and password only when both are non-null and
                // non-empty. If either is missing, the proxy gets an empty NetworkCredential
                // instead.
                if(SharedData.authorization_proxy_user != null && SharedData.authorization_proxy_user.Length>0 &&
                    SharedData.authorization_proxy_pass != null && SharedData.authorization_proxy_pass.Length>0)
                {
                    
                    System.Net.NetworkCredential myNetworkCredential = 
                        new System.Net.NetworkCredential(SharedData.authorization_proxy_user,SharedData.authorization_proxy_pass); 

                    myProxy.Credentials = myNetworkCredential;
                }
                else
                {
                    System.Net.NetworkCredential myNetworkCredential = 
                        new System.Net.NetworkCredential(); 
                    myProxy.Credentials = myNetworkCredential;
                }

                this.Proxy = myProxy;
                
            }
            else
                this.Proxy=System.Net.GlobalProxySelection.GetEmptyWebProxy();

        }
        
        /// <summary>
        /// The SOAP action and namespaces here also govern BeginSend, because Invoke and
        /// BeginInvoke find the operation by the method name string "Send". Renaming this method
        /// would break both calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.dalnerix.com/Send", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, RequestNamespace="http://www.dalnerix.com/", ResponseNamespace="http://www.dalnerix.com/")]
        public RetRes Send(string Name, string Password, string PartnerIln, string DocumentType, string DocumentVersion, string DocumentStandard, string DocumentTest, string ControlNumber, string DocumentContent, int Timeout) {
            // A new GUID as the myparam query value gives every request a distinct URL. It is
            // built from url1, so the query of an earlier call is dropped.
            this.Url = url1 + "?myparam=" + System.Guid.NewGuid().ToString();
            lock (typeof( ECLogger ))
            {
                ECLogger.logActivities("DEBUG","EDIWebService.Send", "ECLogger.Activities.EdiWebService2", new string[]{this.Url});
            }
            // The HTTP timeout is twice the Timeout argument, e.g. 45000 gives 90000 ms. The
            // argument itself is sent unchanged as the last SOAP parameter, so the client waits
            // longer than the value it passes to the service.
            this.Timeout = Timeout * 2;
            // Invoke serializes the arguments in this order as the wrapped request elements, so
            // the order must match the parameter list. The first element of the returned array is
            // the operation's return value.
            object[] results = this.Invoke("Send", new object[] {
                        Name,
                        Password,
                        PartnerIln,
                        DocumentType,
                        DocumentVersion,
                        DocumentStandard,
                        DocumentTest,
                        ControlNumber,
                        DocumentContent,
                        Timeout});
            // The cast throws InvalidCastException if results[0] is not a RetRes; a null return
            // value comes back as null.
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Starts Send asynchronously with the same argument order. Url and Timeout are not rebuilt
        /// here, so the request goes to the Url the instance currently holds, possibly with an
        /// earlier call's GUID, and uses the current Timeout.
        /// </summary>
        public System.IAsyncResult BeginSend(string Name, string Password, string PartnerIln, string DocumentType, string DocumentVersion, string DocumentStandard, string DocumentTest, string ControlNumber, string DocumentContent, int Timeout, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Send", new object[] {
                        Name,
                        Password,
                        PartnerIln,
                        DocumentType,
                        DocumentVersion,
                        DocumentStandard,
                        DocumentTest,
                        ControlNumber,
                        DocumentContent,
                        Timeout}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started with BeginSend. EndInvoke rethrows any failure of the request,
        /// and the first result is cast to RetRes.
        /// </summary>
        public RetRes EndSend(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Same pattern as Send, with date and item ranges passed as strings exactly as given; no
        /// format is checked on this side.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.dalnerix.com/ListPB", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, RequestNamespace="http://www.dalnerix.com/", ResponseNamespace="http://www.dalnerix.com/")]
        public RetRes ListPB(string Name, string Password, string PartnerIln, string DocumentType, string DocumentVersion, string DocumentStandard, string DocumentTest, string DateFrom, string DateTo, string ItemFrom, string ItemTo, int Timeout) {
            this.Url = url1 + "?myparam=" + System.Guid.NewGuid().ToString();
            lock (typeof( ECLogger ))
            {
                ECLogger.logActivities("DEBUG","EDIWebService.ListPB", "ECLogger.Activities.EdiWebService2", new string[]{this.Url});
            }
            // Doubled as in Send, so 30000 becomes a 60000 ms HTTP timeout.
            this.Timeout = Timeout * 2;
            object[] results = this.Invoke("ListPB", new object[] {
                        Name,
                        Password,
                        PartnerIln,
                        DocumentType,
                        DocumentVersion,
                        DocumentStandard,
                        DocumentTest,
                        DateFrom,
                        DateTo,
                        ItemFrom,
                        ItemTo,
                        Timeout});
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous ListPB with no URL or timeout update, as with BeginSend.
        /// </summary>
        public System.IAsyncResult BeginListPB(string Name, string Password, string PartnerIln, string DocumentType, string DocumentVersion, string DocumentStandard, string DocumentTest, string DateFrom, string DateTo, string ItemFrom, string ItemTo, int Timeout, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListPB", new object[] {
                        Name,
                        Password,
                        PartnerIln,
                        DocumentType,
                        DocumentVersion,
                        DocumentStandard,
                        DocumentTest,
                        DateFrom,
                        DateTo,
                        ItemFrom,
                        ItemTo,
                        Timeout}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginListPB and casts the first result to RetRes.
        /// </summary>
        public RetRes EndListPB(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// ListPB plus OrderBy, which is sent between ItemTo and Timeout; the argument array below
        /// must keep that position.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.dalnerix.com/ListPBEx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, RequestNamespace="http://www.dalnerix.com/", ResponseNamespace="http://www.dalnerix.com/")]
        public RetRes ListPBEx(string Name, string Password, string PartnerIln, string DocumentType, string DocumentVersion, string DocumentStandard, string DocumentTest, string DateFrom, string DateTo, string ItemFrom, string ItemTo, string OrderBy, int Timeout) {
            this.Url = url1 + "?myparam=" + System.Guid.NewGuid().ToString();
            lock (typeof( ECLogger ))
            {
                ECLogger.logActivities("DEBUG","EDIWebService.ListPBEx", "ECLogger.Activities.EdiWebService2", new string[]{this.Url});
            }
            this.Timeout = Timeout * 2;
            object[] results = this.Invoke("ListPBEx", new object[] {
                        Name,
                        Password,
                        PartnerIln,
                        DocumentType,
                        DocumentVersion,
                        DocumentStandard,
                        DocumentTest,
                        DateFrom,
                        DateTo,
                        ItemFrom,
                        ItemTo,
                        OrderBy,
                        Timeout});
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Same argument order as ListPBEx, with Url and Timeout left unchanged.
        /// </summary>
        public System.IAsyncResult BeginListPBEx(string Name, string Password, string PartnerIln, string DocumentType, string DocumentVersion, string DocumentStandard, string DocumentTest, string DateFrom, string DateTo, string ItemFrom, string ItemTo, string OrderBy, int Timeout, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListPBEx", new object[] {
                        Name,
                        Password,
                        PartnerIln,
                        DocumentType,
                        DocumentVersion,
                        DocumentStandard,
                        DocumentTest,
                        DateFrom,
                        DateTo,
                        ItemFrom,
                        ItemTo,
                        OrderBy,
                        Timeout}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginListPBEx; failures surface here from EndInvoke.
        /// </summary>
        public RetRes EndListPBEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Takes a DocumentStatus filter instead of date and item ranges. URL rebuilding, timeout
        /// doubling and logging match Send.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.dalnerix.com/ListMB", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, RequestNamespace="http://www.dalnerix.com/", ResponseNamespace="http://www.dalnerix.com/")]
        public RetRes ListMB(string Name, string Password, string PartnerIln, string DocumentType, string DocumentVersion, string DocumentStandard, string DocumentTest, string DocumentStatus, int Timeout) {
            this.Url = url1 + "?myparam=" + System.Guid.NewGuid().ToString();
            lock (typeof( ECLogger ))
            {
                ECLogger.logActivities("DEBUG","EDIWebService.ListMB", "ECLogger.Activities.EdiWebService2", new string[]{this.Url});
            }
            this.Timeout = Timeout * 2;
            object[] results = this.Invoke("ListMB", new object[] {
                        Name,
                        Password,
                        PartnerIln,
                        DocumentType,
                        DocumentVersion,
                        DocumentStandard,
                        DocumentTest,
                        DocumentStatus,
                        Timeout});
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous ListMB using the instance's current Url and Timeout.
        /// </summary>
        public System.IAsyncResult BeginListMB(string Name, string Password, string PartnerIln, string DocumentType, string DocumentVersion, string DocumentStandard, string DocumentTest, string DocumentStatus, int Timeout, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListMB", new object[] {
                        Name,
                        Password,
                        PartnerIln,
                        DocumentType,
                        DocumentVersion,
                        DocumentStandard,
                        DocumentTest,
                        DocumentStatus,
                        Timeout}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginListMB and casts the first result to RetRes.
        /// </summary>
        public RetRes EndListMB(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Identifies one document by TrackingId and passes ChangeDocumentStatus through as a
        /// string. The HTTP timeout is again twice the Timeout argument.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.dalnerix.com/Receive", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, RequestNamespace="http://www.dalnerix.com/", ResponseNamespace="http://www.dalnerix.com/")]
        public RetRes Receive(string Name, string Password, string PartnerIln, string DocumentType, string TrackingId, string DocumentStandard, string ChangeDocumentStatus, int Timeout) {
            this.Url = url1 + "?myparam=" + System.Guid.NewGuid().ToString();
            lock (typeof( ECLogger ))
            {
                ECLogger.logActivities("DEBUG","EDIWebService.Receive", "ECLogger.Activities.EdiWebService2", new string[]{this.Url});
            }
            this.Timeout = Timeout * 2;
            object[] results = this.Invoke("Receive", new object[] {
                        Name,
                        Password,
                        PartnerIln,
                        DocumentType,
                        TrackingId,
                        DocumentStandard,
                        ChangeDocumentStatus,
                        Timeout});
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous Receive with the same argument order, without a new URL or timeout.
        /// </summary>
        public System.IAsyncResult BeginReceive(string Name, string Password, string PartnerIln, string DocumentType, string TrackingId, string DocumentStandard, string ChangeDocumentStatus, int Timeout, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Receive", new object[] {
                        Name,
                        Password,
                        PartnerIln,
                        DocumentType,
                        TrackingId,
                        DocumentStandard,
                        ChangeDocumentStatus,
                        Timeout}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginReceive; failures surface here from EndInvoke.
        /// </summary>
        public RetRes EndReceive(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Unlike the other calls, this one uses the Timeout argument as the HTTP timeout without
        /// doubling, so 45000 stays 45000. It also sets the timeout before rebuilding the URL.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.dalnerix.com/Relationships", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, RequestNamespace="http://www.dalnerix.com/", ResponseNamespace="http://www.dalnerix.com/")]
        public RetRes Relationships(string Name, string Password, int Timeout) {
            this.Timeout = Timeout;
            this.Url = url1 + "?myparam=" + System.Guid.NewGuid().ToString();
            lock (typeof( ECLogger ))
            {
                ECLogger.logActivities("DEBUG","EDIWebService.Relationships", "ECLogger.Activities.EdiWebService2", new string[]{this.Url});
            }
            object[] results = this.Invoke("Relationships", new object[] {
                        Name,
                        Password,
                        Timeout});
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous Relationships. The Timeout argument is only sent to the service and is not
        /// applied to the HTTP timeout here.
        /// </summary>
        public System.IAsyncResult BeginRelationships(string Name, string Password, int Timeout, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Relationships", new object[] {
                        Name,
                        Password,
                        Timeout}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginRelationships and casts the first result to RetRes.
        /// </summary>
        public RetRes EndRelationships(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Has no Timeout parameter and never lowers the instance timeout. It raises values below
        /// 300000 ms to 300000, leaves higher values such as 360000 as they are, and the raised
        /// value stays on the instance for later Begin calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.dalnerix.com/ChangeDocumentStatus", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, RequestNamespace="http://www.dalnerix.com/", ResponseNamespace="http://www.dalnerix.com/")]
        public RetRes ChangeDocumentStatus(string Name, string Password, string TrackingId, string Status) {
            if (this.Timeout < 300000)
                this.Timeout = 300000;
            // The GUID is appended as a bare query string, without the myparam= name the other
            // calls use.
            this.Url = url1 + "?" + System.Guid.NewGuid().ToString();
            lock (typeof( ECLogger ))
            {
                ECLogger.logActivities("DEBUG","EDIWebService.ChangeDocumentStatus", "ECLogger.Activities.EdiWebService2", new string[]{this.Url});
            }
            object[] results = this.Invoke("ChangeDocumentStatus", new object[] {
                        Name,
                        Password,
                        TrackingId,
                        Status});
            return ((RetRes)(results[0]));
        }
        
        /// <summary>
        /// Does not apply the 300000 ms minimum of the synchronous form; it runs with whatever
        /// Timeout the instance holds.
        /// </summary>
        public System.IAsyncResult BeginChangeDocumentStatus(string Name, string Password, string TrackingId, string Status, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ChangeDocumentStatus", new object[] {
                        Name,
                        Password,
                        TrackingId,
                        Status}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginChangeDocumentStatus; failures surface here from EndInvoke.
        /// </summary>
        public RetRes EndChangeDocumentStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RetRes)(results[0]));
        }
    }
    
    /// <summary>
    /// Reply of every operation: two strings deserialized from elements in the service namespace.
    /// Nothing in this class reads or checks them.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.dalnerix.com/")]
    public class RetRes {
        
        public string Res;
        
        public string Cnt;
    }
}
