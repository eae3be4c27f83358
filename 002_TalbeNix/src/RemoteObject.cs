namespace TalbeNix
{
    using System;
    using System.Collections;
    /// <summary>
    /// RemoteObject class.
    /// </summary>
    public class RemoteObject: MarshalByRefObject
    {

        /// <summary> RemoteObject.eGetStatus</summary>
        public  event dGetStatus    eGetStatus;

        /// <summary> RemoteObject.eRunWorkerNow</summary>
        public  event dRunWorkerNow    eRunWorkerNow;
  
        /// <summary> RemoteObject.eSetParams</summary>
        public  event dSetParams    eSetParams;

        /// <summary> RemoteObject.eSetCulture</summary>
        public  event dSetCulture    eSetCulture;

		/// <summary> RemoteObject.eChangeEncoding</summary>
        public  event dChangeEncoding    eChangeEncoding;

        /// <summary> RemoteObject  constructor.</summary>
        public RemoteObject(){}
        
        /// <summary> RemoteObject.RunWorkerNow </summary>
        public bool RunWorkerNow(string param) {return eRunWorkerNow(param);}

        /// <summary> RemoteObject.GetStatus </summary>
        public Hashtable GetStatus(string param) {return eGetStatus(param);}

        /// <summary> RemoteObject.SetParams</summary>
        public bool SetParams(string param) {if (eSetParams!=null) {return eSetParams(param);} else return false;}

        /// <summary> RemoteObject.SetCulture</summary>
        public bool SetCulture(string param) {return eSetCulture(param);}
        
        /// <summary> RemoteObject.ChangeEncoding</summary>
        public bool ChangeEncoding(string param) {return eChangeEncoding(param);}
        
    }
}
