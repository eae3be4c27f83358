/*
 * A client-side singleton that forwards status, parameter, culture, encoding and worker-run
 * requests to a .NET Remoting RemoteObject on localhost, using the port held in
 * SharedData.tcp_portNumber. Before each call it may probe that port with a raw TCP connection and
 * rebuild the proxy. When a remote call throws, or the retry count reaches MaxValue, it asks
 * SharedData for a temporary port and switches to it. A later successful call through that port
 * writes it back to SharedData. The fields recflag, readportsucceeded, retry and port are shared
 * by every public method, and the forwarding methods return null or false on failure instead of
 * throwing.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Collections;
using System.Xml.Serialization;
using System.Net.Sockets;
using System.Threading;


namespace TalbeNix
{
	/// <summary>
	/// Summary description for DelegateClient.
	/// </summary>
	public class DelegateClient
	{
		/// <summary>
		/// Created on the first getDelegateClient call and reused afterwards.
		/// </summary>
		private static  DelegateClient delegateclient = null;

		/// <summary>
		/// Stays null when the last probe failed; a call on it then throws inside the try and takes
		/// the failure path.
		/// </summary>
		private RemoteObject remo = null;

		/// <summary>
		/// When true, the next reconnect probes the port and rebuilds the proxy; a successful call
		/// clears it.
		/// </summary>
		private bool recflag = false;
		/// <summary>
		/// True while port came from readTempPortValue; it stops the methods from resetting port to
		/// the shared value, and a successful call then copies port into SharedData.
		/// </summary>
		private bool readportsucceeded = false;
		private int MaxValue = 3;
		/// <summary>
		/// Counts failed attempts; once it reaches MaxValue the remote call is skipped.
		/// </summary>
		private int retry = 0;
		private int port = SharedData.tcp_portNumber;
		

		/// <summary>
		/// Probes the shared port once; the proxy is only created if the probe connected.
		/// </summary>
		private DelegateClient()
		{
			bool flagService = true;
			try{
				NetworkStream ns;
				int timeOut = 4000;
				// Send and receive time out after 4000 ms; a refused connection throws and lands
				// in the catch.
				TcpClient tcpc = new TcpClient();
				tcpc.SendTimeout = timeOut;
				tcpc.ReceiveTimeout = timeOut;
				tcpc.Connect("localhost", port);
				ns = tcpc.GetStream();
				// Writes the first five bytes of the converted string, then closes the connection
				// at once.
				ns.Write(SharedData.convertToByteArray("abcdef"),0,5);
				ns.Flush();
				ns.Close();
				tcpc.Close();
			}catch{
				flagService = false;
				this.remo = null;
			}
			// Activator.GetObject only builds a proxy without contacting the server, so the probe
			// above is what detects a missing service.
			if(flagService)
			remo = (RemoteObject)System.Activator.GetObject(typeof(TalbeNix.RemoteObject), "tcp://localhost:"+SharedData.tcp_portNumber+"/ECODCONNECTORREEMOTING/MELRENEXServiceObject");
		}

		/// <summary>
		/// Does nothing unless recflag is set; otherwise it repeats the constructor's probe against
		/// the given port.
		/// </summary>
		private void reconnect(int port) 
		{
			if(recflag)
			{
				bool flagService = true;
				try{
					NetworkStream ns;
					int timeOut = 4000;
					TcpClient tcpc = new TcpClient();
					tcpc.SendTimeout = timeOut;
					tcpc.ReceiveTimeout = timeOut;
					tcpc.Connect("localhost", port);
					ns = tcpc.GetStream();
					ns.Write(SharedData.convertToByteArray("abcdef"),0,5);
					ns.Close();
					tcpc.Close();
				}catch{
					flagService = false;
					this.remo = null;
				}

				if(flagService)
				remo = (RemoteObject)System.Activator.GetObject(typeof(TalbeNix.RemoteObject), "tcp://localhost:"+port+"/ECODCONNECTORREEMOTING/MELRENEXServiceObject");
			}
		}

		/// <summary>
		/// Returns the remote status table, or null when the call was skipped or failed.
		/// </summary>
		public Hashtable getStatus(string param) 
		{
			try
			{
				// A port taken from readTempPortValue is kept; otherwise a change in the shared
				// port is adopted and the retry count restarts.
				if(!readportsucceeded)
					if(port!=SharedData.tcp_portNumber){
						port = SharedData.tcp_portNumber;
						recflag = true;
						retry = 0;
					}

				reconnect(port);

				// Example: with retry at 3 the call is skipped, and a temporary port of 9000 sets
				// port to 9000 and retry to 2, so the next call probes 9000 and tries again.
				if(retry<MaxValue){
					Hashtable result = remo.GetStatus(param);

					if(readportsucceeded && port!=SharedData.tcp_portNumber)
						SharedData.clientSavePort(port);
					// Only reached after a successful call, so the shared port follows the one
					// that worked.
					SharedData.tcp_portNumber = port;
					readportsucceeded = false;
					recflag = false;
					retry = 0;

					return result;
				}
				else
				{
					int tempPort = readTempPortValue();

					if(tempPort>0) {
						recflag = true;
						this.port = tempPort;
						// Lowers retry by one so the next call is allowed to try the new port.
						retry--;
						readportsucceeded = true;
					}else{
						readportsucceeded = false;
						recflag = false;
					}

					return null;
				}
			}
			catch(Exception e)
			{
				// Failures while retry is 0 or 1 are logged as warnings; later ones as errors.
				if(this.retry>1)
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logClient("ERROR",
							"DelegateCLient.getStatus",
							"ECLogger.Client.log.TCPClient4",
							e.Message,
							""
							);
					}
				}
				else
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logClient("WARNING",
							"DelegateCLient.getStatus",
							"ECLogger.Client.log.TCPClient4",
							e.Message,
							""
							);
					}
				}

				// Forces a probe on the next call, using the temporary port if one is available.
				this.recflag = true;
				
				int tempPort = readTempPortValue();

				if(tempPort>0) {
					readportsucceeded  = true;
					this.recflag = true;
					this.port = tempPort;
				}
				else
				{
					// Probing stops only once retry has passed MaxValue with no temporary port
					// available.
					if(this.retry>MaxValue)
						this.recflag = false;
					readportsucceeded = false;
				}
				// Example: three failures in a row with no temporary port raise retry from 0 to 3,
				// after which calls are skipped.
				this.retry++;

				return null;
			}
		}

		/// <summary>
		/// Follows the same retry and port-switching steps as getStatus but returns the remote
		/// bool, and false on any failure; every exception is logged as an error with its stack
		/// trace.
		/// </summary>
		public bool SetParams(string param)
		{
			try 
			{
				if(!readportsucceeded)
					if(port!=SharedData.tcp_portNumber){
						port = SharedData.tcp_portNumber;
						recflag = true;
						retry = 0;
					}

				reconnect(port);

				bool result = false;

				if(retry<MaxValue){
					result = remo.SetParams(param);

					// The new port is saved only when it came from readTempPortValue and differs
					// from the shared value.
					if(readportsucceeded){
						if(port!=SharedData.tcp_portNumber)
						SharedData.clientSavePort(port);
						SharedData.tcp_portNumber = port;
					}
					readportsucceeded = false;
					recflag = false;
					retry = 0;
					
					return result;
				}
				else
				{
					int tempPort = readTempPortValue();

					if(tempPort>0) {
						recflag = true;
						this.port = tempPort;
						retry--;
						readportsucceeded = true;
					}else{
						readportsucceeded = false;
						recflag = false;
					}

					return result;
				}
			}
			catch(Exception e)
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logClient("ERROR",
						"DelegateCLient.SetParams",
						"ECLogger.Client.log.TCPClient4",
						e.Message,
						e.StackTrace
						);
				}

				this.recflag = true;

				int tempPort = readTempPortValue();

				if(tempPort>0) {
					readportsucceeded = true;
					this.recflag = true;
					this.port = tempPort;
				}
				else
				{
					if(this.retry>MaxValue)
						this.recflag = false;
					readportsucceeded = false;
				}
				this.retry++;

				return false;
			}

		}

		/// <summary>
		/// Same flow as SetParams, forwarding to the remote SetCulture.
		/// </summary>
		public bool SetCulture(string param)
		{
			try
			{
				if(!readportsucceeded)
					if(port!=SharedData.tcp_portNumber){
						port = SharedData.tcp_portNumber;
						recflag = true;
						retry = 0;
					}

				reconnect(port);

				bool result = false;

				if(retry<MaxValue){
					result=remo.SetCulture(param);

					if(readportsucceeded){
						if(port!=SharedData.tcp_portNumber)
						SharedData.clientSavePort(port);
						SharedData.tcp_portNumber = port;
					}
					readportsucceeded = false;
					recflag = false;
					retry = 0;
					
					return result;
				}
				else
				{
					int tempPort = readTempPortValue();

					if(tempPort>0) {
						recflag = true;
						this.port = tempPort;
						retry--;
						readportsucceeded = true;
					}else{
						readportsucceeded = false;
						recflag = false;
					}

					return result;
				}
			}
			catch(Exception e)
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logClient("ERROR",
						"DelegateCLient.SetCulture",
						"ECLogger.Client.log.TCPClient4",
						e.Message,
						e.StackTrace
						);
				}

				this.recflag = true;

				int tempPort = readTempPortValue();

				if(tempPort>0) {
					readportsucceeded = true;
					this.recflag = true;
					this.port = tempPort;
				}
				else
				{
					if(this.retry>MaxValue)
						this.recflag = false;
					readportsucceeded = false;
				}
				this.retry++;

				return false;
			}
		}

		/// <summary>
		/// Same flow as SetParams, forwarding to the remote ChangeEncoding.
		/// </summary>
		public bool ChangeEncoding(string param) 
		{
			try
			{
				if(!readportsucceeded)
					if(port!=SharedData.tcp_portNumber){
						port = SharedData.tcp_portNumber;
						recflag = true;
						retry = 0;
					}

				reconnect(port);

				bool result = false;

				if(retry<MaxValue){
					result = remo.ChangeEncoding(param);
					if(readportsucceeded){
						if(port!=SharedData.tcp_portNumber)
						SharedData.clientSavePort(port);
						SharedData.tcp_portNumber = port;
					}
					readportsucceeded = false;
					recflag = false;
					retry = 0;
					
					return result;
				}
				else
				{
					int tempPort = readTempPortValue();

					if(tempPort>0) {
						recflag = true;
						this.port = tempPort;
						retry--;
						readportsucceeded = true;
					}else{
						readportsucceeded = false;
						recflag = false;
					}

					return result;
				}
			}
			catch(Exception e)
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logClient("ERROR",
						"DelegateCLient.ChangeEncoding",
						"ECLogger.Client.log.TCPClient4",
						e.Message,
						e.StackTrace
						);
				}

				this.recflag = true;
				int tempPort = readTempPortValue();

				if(tempPort>0) {
					readportsucceeded = true;
					this.recflag = true;
					this.port = tempPort;
				}
				else
				{
					if(this.retry>MaxValue)
						this.recflag = false;
					readportsucceeded = false;
				}
				this.retry++;

				return false;
			}
		}

		/// <summary>
		/// Same flow as SetParams, forwarding to the remote RunWorkerNow.
		/// </summary>
		public bool runWorkerNow(string param)
		{
			try
			{
				if(!readportsucceeded)
					if(port!=SharedData.tcp_portNumber){
						port = SharedData.tcp_portNumber;
						recflag = true;
						retry = 0;
					}

				reconnect(port);

				bool result = false;

				if(retry<MaxValue){
					result = remo.RunWorkerNow(param);

					if(readportsucceeded){
						if(port!=SharedData.tcp_portNumber)
						SharedData.clientSavePort(port);
						SharedData.tcp_portNumber = port;
					}
					readportsucceeded = false;
					recflag = false;
					retry = 0;
					
					return result;
				}
				else
				{
					int tempPort = readTempPortValue();

					if(tempPort>0) {
						recflag = true;
						this.port = tempPort;
						retry--;
						readportsucceeded = true;
					}else{
						readportsucceeded = false;
						recflag = false;
					}

					return result;
				}
			}
			catch(Exception e)
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logClient("ERROR",
						"DelegateCLient.runWorkerNow",
						"ECLogger.Client.log.TCPClient4",
						e.Message,
						e.StackTrace
						);
				}

				this.recflag = true;

				int tempPort = readTempPortValue();

				if(tempPort>0) {
					readportsucceeded = true;
					this.recflag = true;
					this.port = tempPort;
				}
				else
				{
					if(this.retry>MaxValue)
						this.recflag = false;
					readportsucceeded = false;
				}
				this.retry++;

				return false;
			}
		}

		/// <summary>
		/// Builds the instance on first use, which runs the constructor's probe once.
		/// </summary>
		public static DelegateClient getDelegateClient() 
		{
			if(delegateclient==null) 
				delegateclient = new DelegateClient();

			return delegateclient;
		}

		/// <summary>
		/// Callers treat a result of zero or less as "no alternative port".
		/// </summary>
		private int readTempPortValue()
		{
			return SharedData.readTempPortValue();
		}
	}
}
