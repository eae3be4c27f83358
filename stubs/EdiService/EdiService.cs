// STAND-IN: the EDI document-exchange web service that TalbeNix.EDIWebService calls (its server is not part of
// this code). An https SOAP 1.1 server (HttpListener) for the 7 operations of binding EDIWebServiceSoap, namespace
// http://www.dalnerix.com/, with the client's parameter names. It does the work on a data folder:
//   accounts.xml                     logins, passwords and the relations of each login (the Relationships answer)
//   <login>/inbox/<relation-id>/     documents for an IN relation, dropped in by hand; ListMB takes them in
//   <login>/mailbox.xml, mailbox/    the documents taken in (mailbox-response rows) and their contents
//   <login>/statuses.xml, sent/      status rows (document-status-response) and contents of the sent documents
// Every answer is a RetRes { Res, Cnt }. Res means:
//   "OK"        done; Cnt holds the answer (relation-response, tracking id, document-status-response,
//               mailbox-response, a document, or nothing)
//   "AUTH"      wrong login or password; nothing done
//   "INVALID"   a document or relation the service does not take (an XML document that does not parse, a
//               relation that is not this login's); nothing done
//   "NOTFOUND"  no document with this tracking id
// Usage: mono EdiService.exe PORT DATAFOLDER   (https://localhost:PORT/, TLS files from ~/.config/.mono/httplistener)
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace EdiService
{
	class EdiService
	{
		const string Ns = "http://www.dalnerix.com/";
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		static readonly string[] RelationKey = { "partner-iln", "document-type", "document-version", "document-standard", "document-test" };
		static readonly string[] StatusFields = { "partner-iln", "document-type", "document-version", "document-standard", "document-test",
			"document-number", "document-date", "document-status", "document-status-description", "tracking-id", "submission-date",
			"submission-handle", "control-number", "document-status-date" };
		static readonly string[] MailboxFields = { "partner-iln", "tracking-id", "document-type", "document-version", "document-standard",
			"document-test", "document-status", "document-number", "document-date", "document-control-number", "receive-date" };

		static string data;
		static int counter = 0;

		static void Main(string[] args)
		{
			data = Path.GetFullPath(args[1]);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("https://localhost:" + args[0] + "/");
			listener.Start();
			Console.WriteLine("EDI service stand-in on https://localhost:" + args[0] + "/, data in " + data);
			while (true)
			{
				HttpListenerContext ctx = listener.GetContext();
				string answer;
				try
				{
					XmlDocument request = new XmlDocument();
					request.XmlResolver = null;
					request.Load(ctx.Request.InputStream);
					XmlNamespaceManager nm = new XmlNamespaceManager(request.NameTable);
					nm.AddNamespace("s", SoapNs);
					XmlElement call = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Body/*", nm);
					Hashtable p = new Hashtable();
					foreach (XmlNode n in call.ChildNodes)
						if (n is XmlElement) p[n.LocalName] = n.InnerText;
					string[] result = Dispatch(call.LocalName, p);
					Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + call.LocalName + " " + p["Name"] + ": " + result[0]);
					answer = "<" + call.LocalName + "Response xmlns=\"" + Ns + "\"><" + call.LocalName + "Result><Res>" + Escape(result[0])
						+ "</Res><Cnt>" + Escape(result[1]) + "</Cnt></" + call.LocalName + "Result></" + call.LocalName + "Response>";
				}
				catch (Exception e)
				{
					Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " fault: " + e.Message);
					ctx.Response.StatusCode = 500;
					answer = "<s:Fault><faultcode>s:Client</faultcode><faultstring>" + Escape(e.Message) + "</faultstring></s:Fault>";
				}
				byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"" + SoapNs + "\"><s:Body>"
					+ answer + "</s:Body></s:Envelope>");
				ctx.Response.ContentType = "text/xml; charset=utf-8";
				ctx.Response.ContentLength64 = body.Length;
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
		}

		static string[] Dispatch(string op, Hashtable p)
		{
			XmlElement account = Account((string)p["Name"], (string)p["Password"]);
			if (account == null)
				return new string[] { "AUTH", "" };
			string home = Path.Combine(data, account.GetAttribute("name"));
			switch (op)
			{
				case "Relationships":
					XmlDocument rel = new XmlDocument();
					rel.AppendChild(rel.CreateElement("relation-response"));
					foreach (XmlNode r in account.SelectNodes("relation"))
						rel.DocumentElement.AppendChild(rel.ImportNode(r, true));
					return Ok(rel.OuterXml);
				case "Send":
					return Send(account, home, p);
				case "ListPB":
				case "ListPBEx":
					return ListPB(home, p);
				case "ListMB":
					return ListMB(account, home, p);
				case "Receive":
					return Receive(home, p);
				case "ChangeDocumentStatus":
					XmlDocument mailbox = Load(home, "mailbox.xml", "mailbox-response");
					XmlElement row = Find(mailbox, "document-info", (string)p["TrackingId"]);
					if (row == null)
						return new string[] { "NOTFOUND", "" };
					row["document-status"].InnerText = (string)p["Status"];
					mailbox.Save(Path.Combine(home, "mailbox.xml"));
					return Ok("");
			}
			throw new ArgumentException("unknown operation " + op);
		}

		// The login's element of accounts.xml, or null when the login or its password is wrong.
		static XmlElement Account(string name, string password)
		{
			XmlDocument accounts = new XmlDocument();
			accounts.Load(Path.Combine(data, "accounts.xml"));
			foreach (XmlElement a in accounts.SelectNodes("/accounts/account"))
				if (a.GetAttribute("name") == name && a.GetAttribute("password") == password)
					return a;
			return null;
		}

		// The login's relation of the given direction whose partner, type, version, standard and test flag are the request's.
		static XmlElement Relation(XmlElement account, string direction, Hashtable p)
		{
			string[] param = { "PartnerIln", "DocumentType", "DocumentVersion", "DocumentStandard", "DocumentTest" };
			foreach (XmlElement r in account.SelectNodes("relation"))
			{
				bool same = String.Compare(r["direction"].InnerText, direction, true) == 0;
				for (int i = 0; i < param.Length; i++)
					same = same && r[RelationKey[i]].InnerText == (string)p[param[i]];
				if (same)
					return r;
			}
			return null;
		}

		static string[] Send(XmlElement account, string home, Hashtable p)
		{
			string content = (string)p["DocumentContent"];
			if (Relation(account, "OUT", p) == null || content == null || content.Length == 0)
				return new string[] { "INVALID", "" };
			if ((string)p["DocumentStandard"] == "XML")
			{
				try { new XmlDocument().LoadXml(content); }
				catch (XmlException) { return new string[] { "INVALID", "" }; }
			}
			string trackingId = NewTrackingId(home);
			Directory.CreateDirectory(Path.Combine(home, "sent"));
			File.WriteAllText(Path.Combine(home, "sent", trackingId), content);
			string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			string[] number = DocumentNumberAndDate(content);
			XmlDocument statuses = Load(home, "statuses.xml", "document-status-response");
			XmlElement row = statuses.CreateElement("document-status-item");
			string[] values = { (string)p["PartnerIln"], (string)p["DocumentType"], (string)p["DocumentVersion"], (string)p["DocumentStandard"],
				(string)p["DocumentTest"], number[0], number[1], "DELIVERY_DELIVERED_0", "Delivered to the mailbox of " + p["PartnerIln"],
				trackingId, now, trackingId + "-1", (string)p["ControlNumber"], now };
			for (int i = 0; i < StatusFields.Length; i++)
				row.AppendChild(statuses.CreateElement(StatusFields[i])).InnerText = values[i];
			statuses.DocumentElement.AppendChild(row);
			statuses.Save(Path.Combine(home, "statuses.xml"));
			return Ok(trackingId);
		}

		// Status rows of the relation whose status date lies in DateFrom..DateTo (yyyy-MM-dd, both included), sorted by
		// OrderBy (an element name, " desc" for descending; document-status-date when empty), rows ItemFrom..ItemTo
		// (counted from 1, both included; empty for all).
		static string[] ListPB(string home, Hashtable p)
		{
			XmlDocument statuses = Load(home, "statuses.xml", "document-status-response");
			ArrayList rows = new ArrayList();
			foreach (XmlElement r in statuses.DocumentElement.SelectNodes("document-status-item"))
			{
				string day = r["document-status-date"].InnerText.Substring(0, 10);
				if (SameRelation(r, p) && String.CompareOrdinal(day, (string)p["DateFrom"] ?? "") >= 0
					&& String.CompareOrdinal(day, (string)p["DateTo"] ?? "9999") <= 0)
					rows.Add(r);
			}
			string order = ((string)p["OrderBy"] ?? "").Trim();
			bool desc = order.ToLower().EndsWith(" desc");
			string field = order.Split(' ')[0].Length > 0 ? order.Split(' ')[0] : "document-status-date";
			rows.Sort(new RowOrder(field, desc));
			int from = Number((string)p["ItemFrom"], 1), to = Number((string)p["ItemTo"], rows.Count);
			XmlDocument answer = new XmlDocument();
			answer.AppendChild(answer.CreateElement("document-status-response"));
			for (int i = Math.Max(from, 1); i <= Math.Min(to, rows.Count); i++)
				answer.DocumentElement.AppendChild(answer.ImportNode((XmlNode)rows[i - 1], true));
			return Ok(answer.OuterXml);
		}

		// Takes the files of the relation's inbox folder into the mailbox (status N), then lists the relation's
		// mailbox documents that have the status asked for (all when DocumentStatus is empty).
		static string[] ListMB(XmlElement account, string home, Hashtable p)
		{
			XmlElement relation = Relation(account, "IN", p);
			if (relation == null)
				return new string[] { "INVALID", "" };
			XmlDocument mailbox = Load(home, "mailbox.xml", "mailbox-response");
			string inbox = Path.Combine(home, "inbox", relation["relation-id"].InnerText);
			if (Directory.Exists(inbox))
			{
				string[] files = Directory.GetFiles(inbox);
				Array.Sort(files);
				foreach (string file in files)
				{
					string content = File.ReadAllText(file);
					// XML documents travel without their declaration, as the client sends them.
					if ((string)p["DocumentStandard"] == "XML")
						content = Regex.Replace(content, @"^\s*<\?xml[^>]*\?>\s*", "");
					string trackingId = NewTrackingId(home);
					string[] number = DocumentNumberAndDate(content);
					string[] values = { (string)p["PartnerIln"], trackingId, (string)p["DocumentType"], (string)p["DocumentVersion"],
						(string)p["DocumentStandard"], (string)p["DocumentTest"], "N", number[0], number[1], Guid.NewGuid().ToString(),
						DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
					XmlElement row = mailbox.CreateElement("document-info");
					for (int i = 0; i < MailboxFields.Length; i++)
						row.AppendChild(mailbox.CreateElement(MailboxFields[i])).InnerText = values[i];
					mailbox.DocumentElement.AppendChild(row);
					Directory.CreateDirectory(Path.Combine(home, "mailbox"));
					File.WriteAllText(Path.Combine(home, "mailbox", trackingId), content);
					File.Delete(file);
				}
				mailbox.Save(Path.Combine(home, "mailbox.xml"));
			}
			string status = (string)p["DocumentStatus"] ?? "";
			XmlDocument answer = new XmlDocument();
			answer.AppendChild(answer.CreateElement("mailbox-response"));
			foreach (XmlElement r in mailbox.DocumentElement.SelectNodes("document-info"))
				if (SameRelation(r, p) && (status.Length == 0 || r["document-status"].InnerText == status))
					answer.DocumentElement.AppendChild(answer.ImportNode(r, true));
			return Ok(answer.OuterXml);
		}

		// The document's content; its status becomes ChangeDocumentStatus when that is not empty.
		static string[] Receive(string home, Hashtable p)
		{
			XmlDocument mailbox = Load(home, "mailbox.xml", "mailbox-response");
			XmlElement row = Find(mailbox, "document-info", (string)p["TrackingId"]);
			if (row == null || row["partner-iln"].InnerText != (string)p["PartnerIln"] || row["document-type"].InnerText != (string)p["DocumentType"])
				return new string[] { "NOTFOUND", "" };
			string content = File.ReadAllText(Path.Combine(home, "mailbox", row["tracking-id"].InnerText));
			string change = (string)p["ChangeDocumentStatus"];
			if (change != null && change.Length > 0)
			{
				row["document-status"].InnerText = change;
				mailbox.Save(Path.Combine(home, "mailbox.xml"));
			}
			return Ok(content);
		}

		static bool SameRelation(XmlElement row, Hashtable p)
		{
			string[] param = { "PartnerIln", "DocumentType", "DocumentVersion", "DocumentStandard", "DocumentTest" };
			for (int i = 0; i < param.Length; i++)
				if (row[RelationKey[i]].InnerText != (string)p[param[i]])
					return false;
			return true;
		}

		static XmlElement Find(XmlDocument doc, string rowName, string trackingId)
		{
			foreach (XmlElement r in doc.DocumentElement.SelectNodes(rowName))
				if (r["tracking-id"].InnerText == trackingId)
					return r;
			return null;
		}

		static XmlDocument Load(string home, string file, string root)
		{
			XmlDocument doc = new XmlDocument();
			if (File.Exists(Path.Combine(home, file)))
				doc.Load(Path.Combine(home, file));
			else
			{
				Directory.CreateDirectory(home);
				doc.AppendChild(doc.CreateElement(root));
			}
			return doc;
		}

		// A tracking id starts with the month (yyyy-MM), which names the client's archive folder of the document.
		static string NewTrackingId(string home)
		{
			string id;
			do
				id = DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + "-" + (++counter).ToString("0000");
			while (File.Exists(Path.Combine(home, "sent", id)) || File.Exists(Path.Combine(home, "mailbox", id)));
			return id;
		}

		// The document's number and date: the text of an XML element named ...Number / ...Date, or an EDIFACT BGM and DTM+137.
		static string[] DocumentNumberAndDate(string content)
		{
			Match number = Regex.Match(content, @"<\w*Number>\s*([^<]+?)\s*</");
			Match date = Regex.Match(content, @"<\w*Date>\s*([^<]+?)\s*</");
			if (!number.Success)
				number = Regex.Match(content, @"BGM\+[^+']*\+([^+':]+)");
			if (!date.Success)
				date = Regex.Match(content, @"DTM\+137:([^:']+)");
			return new string[] { number.Success ? WebUtility.HtmlDecode(number.Groups[1].Value) : "", date.Success ? WebUtility.HtmlDecode(date.Groups[1].Value) : "" };
		}

		static int Number(string s, int empty)
		{
			int n;
			return Int32.TryParse(s, out n) ? n : empty;
		}

		static string[] Ok(string content)
		{
			return new string[] { "OK", content };
		}

		static string Escape(string s)
		{
			return s == null ? "" : s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\r", "&#13;");
		}

		class RowOrder : IComparer
		{
			string field;
			bool desc;
			public RowOrder(string field, bool desc) { this.field = field; this.desc = desc; }
			public int Compare(object a, object b)
			{
				XmlElement x = ((XmlElement)a)[field], y = ((XmlElement)b)[field];
				int c = String.CompareOrdinal(x == null ? "" : x.InnerText, y == null ? "" : y.InnerText);
				return desc ? -c : c;
			}
		}
	}
}
