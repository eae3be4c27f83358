/*
 * Keeps a daily acknowledgement report as an XML file of status items and merges new status rows
 * into it. loadFile reads today's file, whose name is built from the current date, into a list of
 * StatusItem objects and returns that name. mergeStatuses then folds rows of a string table into
 * the same list, replacing matches found by Equals2, and rewrites the whole list under that name.
 * Items read from XML use the XmlNode constructor, new rows use the table constructor, and
 * ToString turns either back into a Report-Item element. The report is first written to a .tmp
 * file and is copied over the .xml file only when that write succeeded.
 */
using System;
using System.Collections;
using System.IO;
using System.Security;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace TalbeNix
{
	public class StatusItem
	{
		/// <summary>
		/// Every field starts as an empty string, so unfilled fields serialise and compare as
		/// empty. The table constructor never sets ItemNumber, ItemDate, DocumentSenderILN, Stage,
		/// the two transport control numbers or FileName.
		/// </summary>
		private string ItemNumber = "";
		private string ItemDate = "";
		private string DocumentSenderILN = "";
		private string DocumentReceiverILN = "";
		private string DocumentType = "";
		private string DocumentVersion = "";
		private string DocumentStandard = "";
		private string DocumentTest = "";
		private string DocumentNumber = "";
		private string DocumentDate = "";
		private string Type = "";
		private string Stage = "";
		private string State = "";
		private string Code = "";
		private string Description = "";
		private string SubmissionDate = "";
		private string SubmissionHandle = "";
		private string TrackingGUID = "";
		private string ControlNumber = "";
		private string SentTransportControlNumber = "";
		private string ReceiveTransportControlNumber = "";
		private string FileName = "";

		/// <summary>
		/// Reads row count of the table, which needs at least 13 columns. Column 9 holds the
		/// tracking GUID, and columns 10 to 12 hold the submission date, handle and control number.
		/// </summary>
		public StatusItem(string[,] table, int count)
		{
			DocumentReceiverILN = table[count,0];
			DocumentType = table[count,1];
			DocumentVersion = table[count,2];
			DocumentStandard = table[count,3];
			DocumentTest = table[count,4];
			DocumentNumber = table[count,5];
			DocumentDate = table[count,6];
			// Column 7 packs type, state and code joined by underscores, so "A_B_C" gives Type A,
			// State B and Code C. Any other number of parts, such as "A_B" or "A_B_C_D", leaves
			// all three empty.
			string[] tmp = table[count,7].Split(new Char[] { '_' });
			if(tmp.Length == 3)
			{
				Type = tmp[0];
				State = tmp[1];
				Code = tmp[2];
			}
			Description = table[count,8];
			SubmissionDate = table[count,10];
			SubmissionHandle = table[count,11];
			TrackingGUID = table[count,9];
			ControlNumber = table[count,12];
		}

		/// <summary>
		/// Builds one Report-Item element by string concatenation. ItemNumber is always written as
		/// 1 and ItemDate as today's short date in the current culture, not from the stored fields.
		/// DocumentSenderILN, Stage, the transport numbers and FileName are not written, so they
		/// are lost when a loaded item is saved again.
		/// </summary>
		public override string ToString()
		{
			string result;
			result = "<Report-Item><ItemNumber>1</ItemNumber><ItemDate>" + DateTime.Now.ToShortDateString() + "</ItemDate>";
			result += "<DocumentReceiverILN>" + SecurityElement.Escape(DocumentReceiverILN) + "</DocumentReceiverILN>";
			result += "<DocumentType>" + SecurityElement.Escape(DocumentType) + "</DocumentType>";
			result += "<DocumentVersion>" + SecurityElement.Escape(DocumentVersion) + "</DocumentVersion>";
			result += "<DocumentStandard>" + SecurityElement.Escape(DocumentStandard) + "</DocumentStandard>";
			result += "<DocumentTest>" + SecurityElement.Escape(DocumentTest) + "</DocumentTest>";
			result += "<DocumentNumber>" + SecurityElement.Escape(DocumentNumber) + "</DocumentNumber>";
			result += "<DocumentDate>" + SecurityElement.Escape(DocumentDate) + "</DocumentDate>";
			result += "<Item-Status><Type>" + SecurityElement.Escape(Type) + "</Type><State>" + SecurityElement.Escape(State) + "</State><Code>" + SecurityElement.Escape(Code) + "</Code>";
			// A literal ]]> would end the CDATA section early, so each one is split across two
			// sections. A null description gives an empty section.
			result += "<Description><![CDATA[" + (Description == null ? null : Description.Replace("]]>", "]]]]><![CDATA[>")) + "]]></Description></Item-Status>";
			result += "<SubmissionDate>" + SecurityElement.Escape(SubmissionDate) + "</SubmissionDate>";
			result += "<SubmissionHandle>" + SecurityElement.Escape(SubmissionHandle) + "</SubmissionHandle>";
			result += "<TrackingGUID>" + SecurityElement.Escape(TrackingGUID) + "</TrackingGUID>";
			result += "<ControlNumber>" + SecurityElement.Escape(ControlNumber) + "</ControlNumber></Report-Item>";
			return result;
		}

		/// <summary>
		/// Only non-blank tracking GUIDs can match. If either side's GUID is empty or whitespace
		/// the result is false, even for the same instance. The final comparison is exact and
		/// untrimmed.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is StatusItem && !TrackingGUID.Trim().Equals("") && !((StatusItem)obj).TrackingGUID.Trim().Equals("")) return TrackingGUID.Equals(((StatusItem)obj).TrackingGUID);
			else return false;
		}

		/// <summary>
		/// mergeStatuses uses this to find the item a new row replaces. When both GUIDs are
		/// non-blank, the GUIDs decide alone. Otherwise the items match when submission handle,
		/// control number, document number and date are all equal and this item's GUID is exactly
		/// empty. So a stored item without a GUID is matched by a newer row that carries one, but
		/// not the reverse, and a whitespace-only GUID on this side never matches.
		/// </summary>
		public bool Equals2(object obj)
		{
			if(obj is StatusItem)
			{
				if(!TrackingGUID.Trim().Equals("") && !((StatusItem)obj).TrackingGUID.Trim().Equals(""))
					return TrackingGUID.Equals(((StatusItem)obj).TrackingGUID);
				else if(SubmissionHandle.Equals(((StatusItem)obj).SubmissionHandle) && ControlNumber.Equals(((StatusItem)obj).ControlNumber)
					&& DocumentNumber.Equals(((StatusItem)obj).DocumentNumber) && DocumentDate.Equals(((StatusItem)obj).DocumentDate)
					&& TrackingGUID.Equals("")) return true;
			}
			return false;
		}

		/// <summary>
		/// Folds every row of tmpTab into list in place, so the caller sees the merged list, then
		/// writes the whole list out. The path is joined to fileName with no separator, so it must
		/// end with one.
		/// </summary>
		public static void mergeStatuses(string path, ArrayList list, string[,] tmpTab, string fileName)
		{
			bool ok=true;
			int len = tmpTab.GetLength(0);

			for(int i=0;i<len;i++)
			{
				int position = -1;
				StatusItem tmp = new StatusItem(tmpTab,i);
				// This is a linear search in which the stored item calls Equals2, so the
				// empty-GUID fallback depends on the stored item's GUID. The first match wins. A
				// row that matches an item added earlier in the same call replaces that item too.
				for(int j=0;j<list.Count;j++)
				{
					StatusItem tmpItem = (StatusItem)list[j];
					if(tmpItem.Equals2(tmp)) 
					{
						position = j;
						break;
					}
				}
				if(position < 0) list.Add(tmp);
				else list[position] = tmp;
			}

			string filepath = path + fileName;

			if(!Directory.Exists(path))
				Directory.CreateDirectory(path);

			StreamWriter sw=null;
			try
			{
				// The previous .xml stays intact if any write fails. A failure is logged and
				// clears ok, so the copy below is skipped.
				sw = new StreamWriter(filepath + ".tmp");
				sw.Write("<Partner-Acknowledgement-Report><Report-Date>" + DateTime.Now.ToShortDateString() + "</Report-Date>");
				foreach(StatusItem stat in list)
				{
					sw.Write(stat.ToString());
				}
				sw.Write("</Partner-Acknowledgement-Report>");
			}
			catch(Exception e)
			{
				ECLogger.logActivities("ERROR","StatusItem.mergeStatuses","ECLogger.Activities.Error.Statuses1", new string[] { path, e.Message, e.StackTrace });
				ok = false;
			}
			finally
			{
				// Closing flushes the buffered text. Errors on close are swallowed and do not
				// clear ok.
				try
				{
					if(sw != null) sw.Close();
				}
				catch{}
			}
			if(ok) 
			{
				try
				{
					// Overwrites the existing report. If the copy or the delete fails, the error
					// is logged and the .tmp file can remain.
					File.Copy(filepath + ".tmp", filepath + ".xml",true);
					File.Delete(filepath + ".tmp");
				}
				catch(Exception e)
				{
					ECLogger.logActivities("ERROR","StatusItem.mergeStatuses","ECLogger.Activities.Error.Statuses1", new string[] { path, e.Message, e.StackTrace });
				}
			}
		}

		/// <summary>
		/// Each field takes the inner text of its child element, found by a path relative to node.
		/// Type, Stage, State, Code and Description sit under Item-Status. A missing element or a
		/// failing lookup leaves the field empty and does not stop construction.
		/// </summary>
		public StatusItem(XmlNode node)
		{
			try {ItemNumber = node.SelectSingleNode("ItemNumber") != null ? node.SelectSingleNode("ItemNumber").InnerText : "";}catch{ItemNumber="";}
			try {ItemDate = node.SelectSingleNode("ItemDate") != null ? node.SelectSingleNode("ItemDate").InnerText : "";}catch{ItemDate="";}
			try {DocumentSenderILN = node.SelectSingleNode("DocumentSenderILN") != null ? node.SelectSingleNode("DocumentSenderILN").InnerText : "";}catch{DocumentSenderILN="";}
			try {DocumentReceiverILN = node.SelectSingleNode("DocumentReceiverILN") != null ? node.SelectSingleNode("DocumentReceiverILN").InnerText : "";}catch{DocumentReceiverILN="";}
			try {DocumentType = node.SelectSingleNode("DocumentType") != null ? node.SelectSingleNode("DocumentType").InnerText : "";}catch{DocumentType="";}
			try {DocumentVersion = node.SelectSingleNode("DocumentVersion") != null ? node.SelectSingleNode("DocumentVersion").InnerText : "";}catch{DocumentVersion="";}
			try {DocumentStandard = node.SelectSingleNode("DocumentStandard") != null ? node.SelectSingleNode("DocumentStandard").InnerText : "";}catch{DocumentStandard="";}
			try {DocumentTest = node.SelectSingleNode("DocumentTest") != null ? node.SelectSingleNode("DocumentTest").InnerText : "";}catch{DocumentTest="";}
			try {DocumentNumber = node.SelectSingleNode("DocumentNumber") != null ? node.SelectSingleNode("DocumentNumber").InnerText : "";}catch{DocumentNumber="";}
			try {DocumentDate = node.SelectSingleNode("DocumentDate") != null ? node.SelectSingleNode("DocumentDate").InnerText : "";}catch{DocumentDate="";}
			try {Type = node.SelectSingleNode("Item-Status/Type") != null ? node.SelectSingleNode("Item-Status/Type").InnerText : "";}catch{Type="";}
			try {Stage = node.SelectSingleNode("Item-Status/Stage") != null ? node.SelectSingleNode("Item-Status/Stage").InnerText : "";}catch{Stage="";}
			try {State = node.SelectSingleNode("Item-Status/State") != null ? node.SelectSingleNode("Item-Status/State").InnerText : "";}catch{State="";}
			try {Code = node.SelectSingleNode("Item-Status/Code") != null ? node.SelectSingleNode("Item-Status/Code").InnerText : "";}catch{Code="";}
			try {Description = node.SelectSingleNode("Item-Status/Description") != null ? node.SelectSingleNode("Item-Status/Description").InnerText : "";}catch{Description="";}
			try {SubmissionDate = node.SelectSingleNode("SubmissionDate") != null ? node.SelectSingleNode("SubmissionDate").InnerText : "";}catch{SubmissionDate="";}
			try {SubmissionHandle = node.SelectSingleNode("SubmissionHandle") != null ? node.SelectSingleNode("SubmissionHandle").InnerText : "";}catch{SubmissionHandle="";}
			try {TrackingGUID = node.SelectSingleNode("TrackingGUID") != null ? node.SelectSingleNode("TrackingGUID").InnerText : "";}catch{TrackingGUID="";}
			try {ControlNumber = node.SelectSingleNode("ControlNumber") != null ? node.SelectSingleNode("ControlNumber").InnerText : "";}catch{ControlNumber="";}
			try {SentTransportControlNumber = node.SelectSingleNode("SentTransportControlNumber") != null ? node.SelectSingleNode("SentTransportControlNumber").InnerText : "";}catch{SentTransportControlNumber="";}
			try {ReceiveTransportControlNumber = node.SelectSingleNode("ReceiveTransportControlNumber") != null ? node.SelectSingleNode("ReceiveTransportControlNumber").InnerText : "";}catch{ReceiveTransportControlNumber="";}
			try {FileName = node.SelectSingleNode("FileName") != null ? node.SelectSingleNode("FileName").InnerText : "";}catch{FileName="";}
		}

		/// <summary>
		/// Always returns a fresh list and today's name, "Stats_" followed by year, month and day
		/// joined by underscores, with no zero padding. It returns false only when the file exists
		/// but cannot be loaded, and then the list is empty.
		/// </summary>
		public static bool loadFile(string path, out ArrayList list, out string file_name)
		{
			list = new ArrayList();
			DateTime now = DateTime.Now;
			file_name = "Stats_" + now.Year + "_" + now.Month + "_" + now.Day;
			XmlDocument doc = null;
			doc = new XmlDocument();
			try
			{
				// A missing file leaves the document empty, so the list comes back empty and the
				// first merge starts a new report; an existing file that cannot be read gives false.
				doc.Load(path + file_name + ".xml");
			}
			catch(Exception)
			{
				Console.WriteLine();
				if(File.Exists(path + file_name + ".xml")) return false;
			}
			if(doc != null)
			{
				// The path is absolute from the document root, so a document whose root is not
				// Partner-Acknowledgement-Report yields no items.
				foreach(XmlNode node in doc.SelectNodes("/Partner-Acknowledgement-Report/Report-Item"))
				{
					list.Add(new StatusItem(node));
				}
			}
			return true;
		}
	}
}
