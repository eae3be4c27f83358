using System;
using System.Xml.Serialization;


namespace IUpdateLib
{
    /// <summary>
    /// Settings for the updater; the proxy values are read-only and only the getters are used by
    /// RemoteOperations.
    /// </summary>
    public interface IConfig
    {
        String GroupId { get;set; }
        String ExecName { get; set; }
        String ExecNameAlt { get; set; }
        String ClientId { get;set; }
        String ServiceName { get;set; }
        String WebServiceName { get; set; }
        int Interval { get;set; }
        String ReadableProgName { get;set; }
        String BasePath {get; set;}
        String ServiceExecName { get; set; }
        string MELRENEXConnectorProxyPass { get;}
        string MELRENEXConnectorProxyLogin { get; }
        /// <summary>
        /// When true, every web service call goes through MELRENEXConnectorProxy with the login and
        /// password below.
        /// </summary>
        bool MELRENEXConnectorProxyEnabled { get; }
        string MELRENEXConnectorProxy { get;}

        void ReadConfig();
    }
}
