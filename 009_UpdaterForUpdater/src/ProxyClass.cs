/*
 * Builds a WebProxy at a given address that authenticates with a login and password through
 * NetworkCredential. The proxy is exposed as IWebProxy so a web client can use it. Dispose only
 * drops the references.
 */
using System;
using System.Net;

namespace UpdaterForUpdater
{
	
	public class ProxyClass : IDisposable
	{
		//Proxy dla dostepu do internetu
		private WebProxy proxy;
		private NetworkCredential nc;
		string adress;
		string login;
		string pass;
		
		/// <param name="adress"></param>
		/// <param name="login"></param>
		/// <param name="pass"></param>
		public ProxyClass(string adress, string login, string pass)
		{ 
			this.adress=adress;
			this.login=login;
			this.pass=pass;
			nc=new NetworkCredential(this.login, this.pass);
			// false means local addresses are not bypassed, so they also go through the proxy.
			proxy=new WebProxy(this.adress, false);
			proxy.Credentials=nc;                 
		}
		
		public IWebProxy MyWebProxy
		{ 
			get
			{ 
				return proxy;
			}
		}
    
		
		public void Dispose()
		{ 
			// Only clears the references; MyWebProxy returns null after Dispose.
			nc=null;
			proxy=null;
		}
	}
}
