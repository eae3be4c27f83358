namespace UpdateLib.WebReference {
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetVersionDescriptionCompletedEventHandler(object sender, GetVersionDescriptionCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetActualVersionCompletedEventHandler(object sender, GetActualVersionCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetFileCompletedEventHandler(object sender, GetFileCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void AddToLogCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class GetVersionDescriptionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetVersionDescriptionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public XmlDocumentResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((XmlDocumentResult)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class GetActualVersionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetActualVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public VersionInfoResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((VersionInfoResult)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class GetFileCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObjectResult)(this.results[0]));
            }
        }
    }
}
