using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Collections;
using System.Xml.Serialization;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace TalbeNix
{
	/// <summary>
	/// Summary description for DelegateServer.
	/// </summary>
	[Serializable]
	public class DelegateServer
	{
		/// <summary>
		/// Set when building the channel throws, so the loop tries the next port; cleared once a
		/// channel is built.
		/// </summary>
		private bool reestablishChannell = false;
		/// <summary>
		/// Caps channel attempts: starting at port P, ports P through P+9 are tried before the loop
		/// gives up.
		/// </summary>
		private int maxRetry = 10;
		private int retry = 0;

		public DelegateServer()
		{
			try
			{
				// Lease and renew-on-call times are pushed far out so the lifetime service does
				// not expire the marshaled remote object.
				LifetimeServices.LeaseTime = TimeSpan.FromDays(100000);
				LifetimeServices.RenewOnCallTime = TimeSpan.FromDays(100000);

				BinaryServerFormatterSinkProvider serverProv = null;
				BinaryClientFormatterSinkProvider clientProv = null;
				TcpChannel chan = null;
				// Example: starting at 5000, if two attempts throw, the channel is built on 5002
				// and retry ends at 2.
				int tempPort = SharedData.tcp_portNumber;
				do
				{
					try{

						serverProv = new BinaryServerFormatterSinkProvider();
						serverProv.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

						clientProv = new BinaryClientFormatterSinkProvider();
						System.Collections.IDictionary dicTCP = new Hashtable();
						dicTCP["port"]=tempPort;
						dicTCP["name"]="MELRENEXConnectorChannel";
						// Binding to loopback lets only local clients reach the channel.
						dicTCP["bindTo"]="127.0.0.1";
						chan = new TcpChannel(dicTCP,clientProv,serverProv);
						this.reestablishChannell = false;

					}catch (Exception) {
						this.reestablishChannell = true;
						this.retry++;
						tempPort = 	generatePort(tempPort);
					}
				} while (this.retry<this.maxRetry && this.reestablishChannell);
				
				// The port reached by the loop is stored in SharedData and persisted before the
				// channel is registered.
				writeToRegister(tempPort);

				// A channel already registered under this name is removed first, since registering
				// a duplicate channel name throws.
				if(ChannelServices.GetChannel("MELRENEXConnectorChannel")!=null)
					ChannelServices.UnregisterChannel(ChannelServices.GetChannel("MELRENEXConnectorChannel"));

				ChannelServices.RegisterChannel(chan);

				RemotingConfiguration.ApplicationName = "ECODCONNECTORREEMOTING";
				RemoteObject remo = new RemoteObject();
				RemotingServices.Marshal(remo, "MELRENEXServiceObject", typeof(TalbeNix.RemoteObject));
		
				// Each remote event is wired to a method of this class, so calls on the published
				// object run this process's handlers.
				remo.eGetStatus += new dGetStatus(this.getStatus);
				remo.eChangeEncoding += new dChangeEncoding(this.ChangeEncoding);
				remo.eRunWorkerNow += new dRunWorkerNow(this.RunWorkerNow);
				remo.eSetCulture += new dSetCulture(this.SetCulture);
				remo.eSetParams += new dSetParams(this.setParams);
			}
			catch(Exception e) 
			{
				throw(e);
			}
		}

		public void stop()
		{
		}

		/// <summary>
		/// Returns the shared status table only when the caller passes the expected key; any other
		/// key, a null param (Equals then throws) or a failure in SharedData yields null.
		/// </summary>
		public Hashtable getStatus(string param)
		{
			try
			{
				if(param.Equals("<STATUS_KEY>"))
				{
					Hashtable tempTable = SharedData.getStatus();

					return tempTable;
				}
				else
					return null;
			}
			catch(Exception )
			{
				return null;
			}
		}

		/// <summary>
		/// Same key-check pattern as getStatus: a match reloads the parameters and returns true,
		/// while a mismatch or any exception returns false; the next three methods work the same
		/// way.
		/// </summary>
		public bool setParams(string param)
		{
			try
			{
				if(param.Equals("<PARAMS_KEY>"))
				{
					SharedData.readParamsService();					
					return true; 
				}
				else
					return false;
			}
			catch(Exception )
			{
				return false;
			}
		}
		
		
		public bool SetCulture(string param)
		{
			try
			{
				if(param.Equals("<CULTURE_KEY>"))
				{
					ECMain.getECMainifnotnull().setServiceCulture();
					return true; 
				}
				else
					return false;
			}
			catch(Exception )
			{
				return false;
			}
		}

		public bool ChangeEncoding(string param)
		{
			try
			{
				if(param.Equals("<ENCODING_KEY>")){			
					SharedData.readEncodingService();	
					return true;						
				}else
					return false;
			}
			catch(Exception )
			{
				return false;
			}
		}

		public bool RunWorkerNow(string param)
		{
			try
			{
				if(param.Equals("<RUN_WORKER_KEY>"))
				{
					ECMain service = ECMain.getECMainifnotnull();
					service.runWorkerNow();
					return true; 
				}
				else
					return false;
			}
			catch(Exception )
			{
				return false;
			}
		}
		/// <summary>
		/// The next candidate is one above the current port.
		/// </summary>
		private int generatePort(int currentPort) 
		{
			return currentPort + 1;
		}

		/// <summary>
		/// Returns the result of savePortChangeRequest, which the constructor ignores.
		/// </summary>
		private bool writeToRegister(int currentPort)
		{
			SharedData.tcp_portNumber = currentPort;
			SharedData.saveTCPPortInConf(currentPort);
			return SharedData.savePortChangeRequest(currentPort);
		}
	}
}
