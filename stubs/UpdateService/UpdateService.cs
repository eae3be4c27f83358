// Stand-in for the updater's web service Service1 (SOAP 1.1, namespace http://tempuri.org/), which is not part of
// this code: a small HttpListener server for the four operations that UpdateLib (007) and UpdaterForUpdater (009)
// call. It serves one release folder: its Deploy.xml is the release's descriptor, whose Program attributes are the
// current version and whose File elements are the files that GetFile hands out; AddToLog appends each entry to a log
// file. `session` and `source` are optional, so the clients of 007 and 009 both work.
// Usage: mono UpdateService.exe PREFIX RELEASEFOLDER LOGFILE, e.g. https://localhost:8444/ bin/UpdateServiceRelease log.txt
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace UpdateService
{
	class Service1
	{
		const string Ns = "http://tempuri.org/";
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";
		static string release, logFile;

		static void Main(string[] args)
		{
			release = Path.GetFullPath(args[1]);
			logFile = Path.GetFullPath(args[2]);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(args[0]);
			listener.Start();
			Console.WriteLine("UpdateService on " + args[0] + " serves " + release + ", logs to " + logFile);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Answer(context);
				}
				catch (Exception ex) // e.g. the client went away
				{
					Console.WriteLine(ex.Message);
				}
			}
		}

		// Reads the call from the SOAP body and writes the response envelope around its result; any failure becomes
		// a SOAP fault, which the clients raise as SoapException.
		static void Answer(HttpListenerContext context)
		{
			byte[] body;
			try
			{
				XmlDocument request = new XmlDocument();
				request.Load(context.Request.InputStream);
				XmlNode call = request.DocumentElement["Body", SoapNs].FirstChild;
				while (call.NodeType != XmlNodeType.Element) call = call.NextSibling;
				body = Envelope((XmlElement)call, null);
			}
			catch (Exception ex)
			{
				context.Response.StatusCode = 500;
				body = Envelope(null, ex.Message);
			}
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		static byte[] Envelope(XmlElement call, string fault)
		{
			MemoryStream body = new MemoryStream();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter w = XmlWriter.Create(body, settings))
			{
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteAttributeString("xmlns", "xsi", null, XsiNs);
				w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
				w.WriteStartElement("Body", SoapNs);
				if (call != null)
					Result(call, w);
				else
				{
					w.WriteStartElement("Fault", SoapNs);
					w.WriteElementString("faultcode", "soap:Server");
					w.WriteElementString("faultstring", fault);
					w.WriteEndElement();
				}
				w.WriteEndDocument();
			}
			return body.ToArray();
		}

		// Writes <method>Response with the result computed from the call's arguments and the release folder.
		static void Result(XmlElement call, XmlWriter w)
		{
			string method = call.LocalName;
			if (method == "AddToLog")
			{
				StringBuilder line = new StringBuilder(DateTime.Now.ToString("s"));
				line.Append("\tgroup=" + Arg(call, "group") + "\tclient=" + Arg(call, "client") + "\tsource=" + Arg(call, "source"));
				foreach (XmlNode field in call["log", Ns].ChildNodes)
					line.Append("\t" + field.LocalName + "=" + field.InnerText.Replace("\r", "").Replace("\n", " "));
				File.AppendAllText(logFile, line + Environment.NewLine);
				w.WriteElementString("AddToLogResponse", Ns, "");
				return;
			}
			XmlElement program = Descriptor();
			byte[] bytes = null;
			string errorCode = "0000";
			if (method == "GetFile")
			{
				// Only a file that the descriptor lists, in the version that it lists, is served.
				XmlElement version = call["version", Ns];
				XmlElement file = (XmlElement)program.SelectSingleNode("Tasks/Task/File[@Source='" + Arg(call, "file").Replace("'", "") + "']");
				if (file == null || version == null || file.GetAttribute("MajorVersion") != Arg(version, "majorVersion")
					|| file.GetAttribute("MinorVersion") != Arg(version, "minorVersion") || file.GetAttribute("BuildNumber") != Arg(version, "buildNumber"))
					errorCode = "0001"; // the release has no such file in that version
				else
					bytes = File.ReadAllBytes(Path.Combine(release, file.GetAttribute("Source")));
			}
			else if (method != "GetActualVersion" && method != "GetVersionDescription")
				throw new Exception("Unknown operation " + method);
			w.WriteStartElement(method + "Response", Ns);
			w.WriteStartElement(method + "Result", Ns);
			if (errorCode == "0000")
			{
				w.WriteStartElement("value", Ns);
				if (method == "GetActualVersion")
				{
					w.WriteElementString("majorVersion", Ns, program.GetAttribute("MajorVersion"));
					w.WriteElementString("minorVersion", Ns, program.GetAttribute("MinorVersion"));
					w.WriteElementString("buildNumber", Ns, program.GetAttribute("BuildNumber"));
				}
				else if (method == "GetVersionDescription")
					program.WriteTo(w);
				else
				{
					w.WriteAttributeString("type", XsiNs, "xsd:base64Binary");
					w.WriteBase64(bytes, 0, bytes.Length);
				}
				w.WriteEndElement();
			}
			w.WriteElementString("errorCode", Ns, errorCode);
			w.WriteEndElement();
			w.WriteEndElement();
		}

		// The release's descriptor, read again for every call so that a new release shows at once.
		static XmlElement Descriptor()
		{
			XmlDocument deploy = new XmlDocument();
			deploy.Load(Path.Combine(release, "Deploy.xml"));
			return deploy.DocumentElement;
		}

		static string Arg(XmlElement parent, string name)
		{
			XmlElement e = parent[name, Ns];
			return e == null ? "" : e.InnerText;
		}
	}
}
