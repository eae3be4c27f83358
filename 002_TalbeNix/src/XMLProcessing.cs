/*
 * Reads and rewrites the XML lists that track relations, received documents and document statuses,
 * turning each into a two-dimensional string table with one row per XML item and fixed column
 * positions. The reader methods load a file or string, select items with an absolute XPath, and
 * copy child element texts into columns. On failure they return null, or a one-cell message table,
 * instead of throwing. The two upgrade methods merge a newly fetched table into the current list
 * file, cap its size, and collect rows older than a configured age. They pass those rows to the
 * matching _Archive method, which appends them to the newest file under the archiwum folder. The
 * client-side query methods read those archive files back with filters, and every log call is made
 * while holding a lock on the ECLogger type.
 */
using System;
using System.Xml;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Collections;

namespace TalbeNix
{
	/// <summary>
	/// Has only static members; an instance made with the public constructor has no state of its
	/// own, and the static counter is the only field.
	/// </summary>
	public class XMLProcessing
	{
		/// <summary>
		/// Shared by every call and every thread; only the four-argument getMailboxResponseTable
		/// uses it. Formats 2 and 3 append it after Environment.TickCount so that names made within
		/// the same tick differ, and it is reset to 0 once it exceeds 100000000. Format 4 also
		/// increments it once per readNumber attempt.
		/// </summary>
		private static long counter = 0;

		public XMLProcessing()
		{
		}

		/// <summary>
		/// Builds a 14-column table for the relation file. Columns 0 and 2 to 10 come from the XML.
		/// Columns 1 and 11 to 13 come from SharedData.relations, and each has its own fallback.
		/// Returns null when the name is empty, the file is missing, the file does not parse, or
		/// any relation lacks a required element.
		/// </summary>
		public static string[,] getRelationsTable(string fileName)
		{
			string metodaNazwa = "XMLProcessing.getRelationsTable";

			lock(typeof(ECLogger))
			{
				ECLogger.logActivities("DEBUG", metodaNazwa, "ECLogger.Activities.log.XMLProcessing1", new string[] { fileName });
			}

			string[,] getRelationsTable = null;
			// A null or empty name is rejected before any file access, and the caller gets null
			// rather than an exception.
			if(fileName==null || fileName.Length==0)
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logActivities("ERROR", metodaNazwa, "ECLogger.Activities.log.XMLProcessing2", null);
				}
				getRelationsTable = null;
				return null;
			}
			else
			{
				if(!File.Exists(fileName))
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logActivities("WARNING", metodaNazwa, "ECLogger.Activities.log.XMLProcessing3", new string[] { fileName });
					}
					getRelationsTable = null;
					return null;
				}
				else
				{
					// Setting XmlResolver to null before loading stops the parser from fetching
					// external DTDs or entities that the file refers to.
					XmlDataDocument xmlDoc = new XmlDataDocument();
					xmlDoc.XmlResolver = null;
					// Only XmlException is caught around Load. Other load failures, such as an I/O
					// error, are not caught in this method and reach the caller.
					try
					{
						xmlDoc.Load(fileName);
					}
					catch(System.Xml.XmlException ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("ERROR", metodaNazwa, "ECLogger.Activities.log.XMLProcessing4", new string[] {fileName});
							ECLogger.logActivities("DEBUG", metodaNazwa, "ECLogger.Activities.log.XMLProcessing5", new string[] {ex.Message, ex.StackTrace});
						}
						getRelationsTable = null;
						return null;
					}

					try
					{
						// Items come back in document order, so row i of the table is the i-th
						// relation element. Every child read below except the SharedData lookups
						// is required: SelectSingleNode returns null for a missing element, the
						// InnerText access then throws, and the outer catch turns the whole call
						// into null, which discards any rows already built.
						XmlNodeList items = xmlDoc.SelectNodes("/relation-response/relation");
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", metodaNazwa, "ECLogger.Activities.log.XMLProcessing6", new string[] {items.Count.ToString()}); }
						// Columns: 0 relation-id, 1 path, 2 direction, 3 partner-iln, 4
						// document-type, 5 document-version, 6 document-standard, 7 document-test,
						// 8 test, 9 description, 10 form, 11 blocked flag, 12 encoding, 13
						// end-line setting. A file with no relation elements gives a 0-row table,
						// not null.
						getRelationsTable = new string[items.Count,14];
						int i = 0;
						// SharedData.relations is locked for the whole loop, so all the lookups
						// for the whole table see the settings in one state.
						lock(SharedData.relations)
						{
							foreach(XmlNode xn in items)
							{
								getRelationsTable[i,0] = xn.SelectSingleNode("relation-id").InnerText;
								getRelationsTable[i,2] = xn.SelectSingleNode("direction").InnerText;
								getRelationsTable[i,3] = xn.SelectSingleNode("partner-iln").InnerText;
								getRelationsTable[i,4] = xn.SelectSingleNode("document-type").InnerText;
								getRelationsTable[i,5] = xn.SelectSingleNode("document-version").InnerText;
								getRelationsTable[i,6] = xn.SelectSingleNode("document-standard").InnerText;
								getRelationsTable[i,7] = xn.SelectSingleNode("document-test").InnerText;
								getRelationsTable[i,8] = xn.SelectSingleNode("test").InnerText;
								getRelationsTable[i,9] = xn.SelectSingleNode("description").InnerText;
								getRelationsTable[i,10] = xn.SelectSingleNode("form").InnerText;
								// Column 1 is the value stored in SharedData.relations under the
								// relation id. If that lookup throws, it falls back to
								// relations_basePath, a backslash, then
								// direction_document-type_relation-id. For example, direction in,
								// type ORDERS and id 7 give <base>\in_ORDERS_7. Columns 0, 2 and 4
								// must therefore be filled before this step.
								try
								{
									getRelationsTable[i,1] = SharedData.relations[getRelationsTable[i,0]].ToString();
								}
								catch(Exception ex)
								{
									getRelationsTable[i,1] = SharedData.relations_basePath+@"\"+getRelationsTable[i,2]+"_"+getRelationsTable[i,4]+"_"+getRelationsTable[i,0];
								}
								// Column 11 reads the key <relation-id>_is_blocked; any exception
								// gives the string false, so the column always holds text.
								try
								{
									getRelationsTable[i,11] = SharedData.relations[getRelationsTable[i,0]+"_is_blocked"].ToString();
								}
								catch(Exception ex)
								{
									getRelationsTable[i,11] = "false";
								}
								// Column 12 reads the key <relation-id>_encoding. A stored empty
								// string and a failing lookup both map to UTF-8, so the column is
								// never empty; any other stored value is passed through as it is.
								try
								{
									if(SharedData.relations[getRelationsTable[i,0]+"_encoding"].ToString().Equals(""))
										getRelationsTable[i,12] = "UTF-8";
									else
										getRelationsTable[i,12] = SharedData.relations[getRelationsTable[i,0]+"_encoding"].ToString();
								}
								catch(Exception ex)
								{
									getRelationsTable[i,12] = "UTF-8";
								}
								// Column 13 reads <relation-id>_Endline under the same rule: an
								// empty value or a failing lookup gives 0.
								try
								{
									if(SharedData.relations[getRelationsTable[i,0]+"_Endline"].ToString().Equals(""))
										getRelationsTable[i,13] = "0";
									else
										getRelationsTable[i,13] = SharedData.relations[getRelationsTable[i,0]+"_Endline"].ToString();
								}
								catch(Exception ex)
								{
									getRelationsTable[i,13] = "0";
								}
								lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", metodaNazwa, "ECLogger.Activities.log.XMLProcessing7", new string[]{getRelationsTable[i,0],getRelationsTable[i,1]}); }
								i++;
							}
						}
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", metodaNazwa, "ECLogger.Activities.log.XMLProcessing8", new string[] { fileName }); }
						xmlDoc = null;
						return getRelationsTable;
					}
					catch(Exception ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("WARNING", metodaNazwa, "ECLogger.Activities.log.XMLProcessing9", new string[] {fileName});
							ECLogger.logActivities("DEBUG", metodaNazwa, "ECLogger.Activities.log.XMLProcessing5", new string[] {ex.Message, ex.StackTrace});
						}
						return null;
					}
					finally
					{
						// The return value was evaluated before this finally block runs, so
						// nulling the local here does not change what the caller receives.
						getRelationsTable = null;
						xmlDoc = null;
					}
				}
			}
		}

		/// <summary>
		/// Reads the whole file into a string and hands it to the two-argument
		/// getMailboxResponseTable, so the table layout and the per-item rules are those of that
		/// method. SharedData.am_I_server is checked on each log call: the activities log is used
		/// on the server and the client log otherwise.
		/// </summary>
		public static string[,] getMailboxResponseTableFromFile(string fileName, int fileNameFormat)
		{
			if(SharedData.am_I_server)
			{
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTableFromFile", "ECLogger.Activities.log.XMLProcessing11", new string[] { fileName }); }
			}
			else
			{
				lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getMailboxResponseTableFromFile", "ECLogger.Client.log.XMLProcessing1", new string[] { fileName }); }
			}

			if(fileName==null || fileName.Length==0)
			{
				if(SharedData.am_I_server)
				{
					lock(typeof(ECLogger)) { ECLogger.logActivities("ERROR", "XMLProcessing.getMailboxResponseTableFromFile", "ECLogger.Activities.log.XMLProcessing12", null); }
				}
				else
				{
					lock(typeof(ECLogger)) { ECLogger.logClient("ERROR", "XMLProcessing.getMailboxResponseTableFromFile", "ECLogger.Client.log.XMLProcessing2", null); }
				}
				return null;
			}
			else
			{
				if(!File.Exists(fileName))
				{
					if(SharedData.am_I_server)
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("WARNING", "XMLProcessing.getMailboxResponseTableFromFile", "ECLogger.Activities.log.XMLProcessing13", new string[] { fileName }); }
					}
					else
					{
						lock(typeof(ECLogger)) { ECLogger.logClient("WARNING", "XMLProcessing.getMailboxResponseTableFromFile", "ECLogger.Client.log.XMLProcessing3", new string[] { fileName }); }
					}
					return null;
				}
				else
				{
					FileStream fileStr = null;
					StreamReader streamReader = null;
					string xmlString = null;
				
					try
					{
						// FileShare.ReadWrite lets the file be opened while another handle is
						// writing to it. A StreamReader without an encoding argument detects a
						// byte order mark and otherwise reads UTF-8.
						fileStr = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
						streamReader = new StreamReader(fileStr);
						xmlString = streamReader.ReadToEnd();
					
						// Returning from inside the try still runs the finally block after the
						// table is computed, so the streams are closed on success as well. Any
						// exception while opening or reading becomes null.
						return XMLProcessing.getMailboxResponseTable(xmlString, fileNameFormat);
					}
					catch(Exception ex)
					{
						if(SharedData.am_I_server)
						{
							lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing14", null); }
						}
						else
						{
							lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing4", null); }
						}
						return null;
					}
					finally
					{
						// Reader and stream are closed in separate try blocks, so a failure on one
						// does not skip the other. An example is a null reader when the FileStream
						// constructor threw. Both kinds of failure are ignored.
						try
						{
							streamReader.Close();
						}
						catch(Exception formEx)
						{
						}
						try
						{
							fileStr.Close();
						}
						catch(Exception formEx)
						{
						}
						fileStr = null;
						streamReader = null;
						xmlString = null;
					}
				}
			}
		}

		/// <summary>
		/// Parses mailbox-response XML text into a 12-column table with one row per document-info
		/// element. Unlike the four-argument overload it never makes up a file name: a missing or
		/// blank file-name becomes an empty string.
		/// </summary>
		public static string[,] getMailboxResponseTable(string xmlString, int fileNameFormat)
		{
			XmlDataDocument xmlDoc = null;
			XmlNodeList items = null;
			string[,] resultsArray = null;

			// Null or empty text returns null after a debug log, without creating a document.
			if(xmlString==null || xmlString.Length==0)
			{
				if(SharedData.am_I_server)
				{
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing14", null); }
				}
				else
				{
					lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing14", null); }
				}
				xmlDoc = null;
				items = null;
				resultsArray = null;
				return null;
			}
			else
			{
				xmlDoc = new XmlDataDocument();
				xmlDoc.XmlResolver = null;
				try
				{
					// On a parse error the full input text is written to the error log and the
					// call returns null.
					xmlDoc.LoadXml(xmlString);
				}
				catch(System.Xml.XmlException ex)
				{
					if(SharedData.am_I_server)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("ERROR", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing16", new string[]{xmlString});
							ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing5", new string[] {ex.Message, ex.StackTrace});
						}
					}
					else
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("ERROR", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing5", new string[]{xmlString});
							ECLogger.logClient("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
						}
					}
					xmlDoc = null;
					items = null;
					resultsArray = null;
					return null;
				}

				try
				{
					// Columns: 0 partner-iln, 1 tracking-id, 2 document-type, 3 document-version,
					// 4 document-standard, 5 document-test, 6 document-status, 7 document-number,
					// 8 document-date, 9 document-control-number, 10 receive-date, 11 file-name.
					// Elements 0 to 10 are required: a missing one throws, and the catch below
					// returns null for the whole text.
					items = xmlDoc.SelectNodes("/mailbox-response/document-info");
					resultsArray = new string[items.Count,12];
					int i = 0;

					foreach(XmlNode xn in items)
					{
						resultsArray[i,0] = xn.SelectSingleNode("partner-iln").InnerText;
						resultsArray[i,1] = xn.SelectSingleNode("tracking-id").InnerText;
						resultsArray[i,2] = xn.SelectSingleNode("document-type").InnerText;
						resultsArray[i,3] = xn.SelectSingleNode("document-version").InnerText;
						resultsArray[i,4] = xn.SelectSingleNode("document-standard").InnerText;
						resultsArray[i,5] = xn.SelectSingleNode("document-test").InnerText;
						resultsArray[i,6] = xn.SelectSingleNode("document-status").InnerText;
						resultsArray[i,7] = xn.SelectSingleNode("document-number").InnerText;
						resultsArray[i,8] = xn.SelectSingleNode("document-date").InnerText;
						resultsArray[i,9] = xn.SelectSingleNode("document-control-number").InnerText;
						resultsArray[i,10] = xn.SelectSingleNode("receive-date").InnerText;
						// file-name is optional. When it is absent, SelectSingleNode gives null
						// and the InnerText access throws; the catch leaves null in the cell. Null
						// and whitespace-only names are then both set to an empty string, while
						// other names keep any surrounding spaces.
						try
						{
							resultsArray[i,11] = xn.SelectSingleNode("file-name").InnerText;
						}
						catch(Exception ex)
						{
							resultsArray[i,11] = null;
						}
						if(resultsArray[i,11] == null || resultsArray[i,11].Trim().Length == 0)
							resultsArray[i,11] = "";
						i++;
					}

					if(SharedData.am_I_server)
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing18", null); }
					}
					else
					{
						lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing7", null); }
					}

					return resultsArray;
				}
				catch(Exception ex)
				{
					if(SharedData.am_I_server)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("WARNING", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing19", new string[] {ex.Message});
							ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
						}
					}
					else
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("WARNING", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing8", new string[] {ex.Message});
							ECLogger.logClient("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
						}
					}
					return null;
				}
				finally
				{
					// Runs after the return value is taken, so the caller still gets the table.
					xmlDoc = null;
					items = null;
					resultsArray = null;
				}
			}
		}

		/// <summary>
		/// Same parsing and column layout as the two-argument overload, but a row without a usable
		/// file-name gets a generated one. Its form depends on fileNameFormat: 1, 2, 3, 4, or any
		/// other value. relId and path are used only by format 4, where SharedData.readNumber
		/// supplies the name and util.generateFilename combines it with path.
		/// </summary>
		public static string[,] getMailboxResponseTable(string relId, string path, string xmlString, int fileNameFormat)
		{
			XmlDataDocument xmlDoc = null;
			XmlNodeList items = null;
			string[,] resultsArray = null;

			if(xmlString==null || xmlString.Length==0)
			{
				if(SharedData.am_I_server)
				{
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing14", null); }
				}
				else
				{
					lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing14", null); }
				}
				xmlDoc = null;
				items = null;
				resultsArray = null;
				return null;
			}
			else
			{
				xmlDoc = new XmlDataDocument();
				xmlDoc.XmlResolver = null;
				try
				{
					xmlDoc.LoadXml(xmlString);
				}
				catch(System.Xml.XmlException ex)
				{
					if(SharedData.am_I_server)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("ERROR", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing16", new string[]{xmlString});
							ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing5", new string[] {ex.Message, ex.StackTrace});
						}
					}
					else
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("ERROR", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing5", new string[]{xmlString});
							ECLogger.logClient("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
						}
					}
					xmlDoc = null;
					items = null;
					resultsArray = null;
					return null;
				}

				try
				{
					items = xmlDoc.SelectNodes("/mailbox-response/document-info");
					resultsArray = new string[items.Count,12];
					int i = 0;

					foreach(XmlNode xn in items)
					{
						resultsArray[i,0] = xn.SelectSingleNode("partner-iln").InnerText;
						resultsArray[i,1] = xn.SelectSingleNode("tracking-id").InnerText;
						resultsArray[i,2] = xn.SelectSingleNode("document-type").InnerText;
						resultsArray[i,3] = xn.SelectSingleNode("document-version").InnerText;
						resultsArray[i,4] = xn.SelectSingleNode("document-standard").InnerText;
						resultsArray[i,5] = xn.SelectSingleNode("document-test").InnerText;
						resultsArray[i,6] = xn.SelectSingleNode("document-status").InnerText;
						resultsArray[i,7] = xn.SelectSingleNode("document-number").InnerText;
						resultsArray[i,8] = xn.SelectSingleNode("document-date").InnerText;
						resultsArray[i,9] = xn.SelectSingleNode("document-control-number").InnerText;
						resultsArray[i,10] = xn.SelectSingleNode("receive-date").InnerText;
						try
						{
							resultsArray[i,11] = xn.SelectSingleNode("file-name").InnerText;
						}
						catch(Exception ex)
						{
							resultsArray[i,11] = null;
						}
						// Entered for a missing or whitespace-only file-name. The generated name
						// replaces the empty value in column 11 after these steps, in order: build
						// the base name, replace path characters and add a unique extension, apply
						// the format-4 path step, strip one leading underscore, and pass the
						// result through removeForeignLetters.
						if(resultsArray[i,11] == null || resultsArray[i,11].Trim().Length == 0)
						{
							string fileName;
							string documentNumber;
							string documentDate;
							int ex1;
							int ex2;
							string ex3;
							string ex4;

							// Every format except 4 starts from the current local time in the
							// pattern yyyy-MM-dd-HH-mm-ss-fff. The invariant culture keeps digits
							// and separators independent of the machine's regional settings.
							fileName = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss-fff", DateTimeFormatInfo.InvariantInfo);
							// The counter is reset before use once it exceeds 100000000, so the
							// appended value never has more than nine digits.
							if (counter>100000000)
								counter=0;
							switch(fileNameFormat)
							{
								// Format 1 gives timestamp_partner-iln_tracking-id; for example,
								// partner P and tracking id T give <timestamp>_P_T.
								case 1:
									fileName=fileName+"_"+resultsArray[i,0]+"_"+resultsArray[i,1];
									break;
								// Format 2 gives timestamp_document-number_ followed by TickCount
								// and the counter with no separator between them; a missing number
								// becomes none. With TickCount 5000 and counter 7 the tail is
								// 50007, and the counter then becomes 8.
								case 2:
									documentNumber="none";
									if(resultsArray[i,7]!=null && resultsArray[i,7]!="")
										documentNumber=util.removeForeignLetters(resultsArray[i,7]);
									fileName=fileName+"_"+documentNumber+"_"+Environment.TickCount+""+(counter++);
									break;
								// Format 3 puts the document date between the number and the tick
								// tail, and each defaults to none when empty. Only the number goes
								// through removeForeignLetters at this point; the date is used as
								// it is until the final pass below.
								case 3:
									documentNumber="none";
									documentDate="none";
									if(resultsArray[i,7]!=null && resultsArray[i,7]!="")
										documentNumber=util.removeForeignLetters(resultsArray[i,7]);
									if(resultsArray[i,8]!=null && resultsArray[i,8]!="")
										documentDate=resultsArray[i,8];
									fileName=fileName+"_"+documentNumber+"_"+documentDate+"_"+Environment.TickCount+""+(counter++);
									break;
								// Format 4 drops the timestamp and asks SharedData.readNumber for
								// a name, up to 10 attempts, stopping at the first non-empty
								// result. If all ten attempts return an empty string, the name
								// stays empty and the block that replaces characters and adds an
								// extension is skipped.
								case 4:
									ex1 = 0;
									fileName = "";
									while ((ex1 < 10) && (fileName.Equals("")))
									{
										fileName = SharedData.readNumber(relId);
										counter++;
										ex1++;
									}
									break;
								// Any other format value gives timestamp_tracking-id.
								default:
									fileName=fileName+"_"+resultsArray[i,1];
									break;
							}

							// This block is skipped only for format 4 with an empty name.
							if (fileNameFormat != 4 || !fileName.Equals(""))
							{
								// remove forbidden characters
								for(ex1=0; ex1<System.IO.Path.InvalidPathChars.Length; ex1++)
								{
									// Each character listed in Path.InvalidPathChars is replaced
									// with an underscore; the IndexOf check only avoids a Replace
									// call when the character is absent. Slash and backslash are
									// not in that list, so they are replaced separately next,
									// which keeps the name to a single path segment.
									ex2=fileName.IndexOf(System.IO.Path.InvalidPathChars[ex1]);
									if(ex2!=-1)
										fileName=fileName.Replace(System.IO.Path.InvalidPathChars[ex1],'_');
								}
								fileName=fileName.Replace(@"/","_");
								fileName=fileName.Replace(@"\","_");

								// check if file with the current name already exists
								ex1=0;
								// The extension comes from document-standard (column 4), compared
								// without regard to case: XML gives .xml, EDIFACT gives .edi,
								// FLATFILE gives .ff, and anything else, null included, gives
								// .other.
								ex4=".other";
								if(String.Compare(resultsArray[i,4], "XML", true)==0)
									ex4=".xml";
								else if(String.Compare(resultsArray[i,4], "EDIFACT", true)==0)
									ex4=".edi";
								else if(String.Compare(resultsArray[i,4], "FLATFILE", true)==0)
									ex4=".ff";
								ex3=ex4;
								// Inserts _1, _2 and so on before the extension until no file with
								// that name exists. If name.edi exists, the next candidate is
								// name_1.edi, then name_2.edi. The check uses the bare name, so
								// File.Exists resolves it against the process's current directory.
								while(File.Exists(fileName+ex3))
								{
									ex1++;
									ex3="_"+ex1.ToString()+ex4;
								}
								fileName=fileName+ex3;
							}

							// For format 4, util.generateFilename receives the target path and the
							// name, including an empty name when readNumber returned nothing.
							if (fileNameFormat==4)
							{
								fileName = util.generateFilename(path, fileName);
							}

							// Only one leading underscore is removed; for example, _A_B.xml
							// becomes A_B.xml.
							if(fileName.StartsWith("_"))
								fileName=fileName.Substring(1, fileName.Length-1);

							// removeForeignLetters runs last, over the whole finished name
							// including the extension and any numeric suffix.
							resultsArray[i,11]=util.removeForeignLetters(fileName);
							fileName = null;
						}

						i++;
					}

					if(SharedData.am_I_server)
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing18", null); }
					}
					else
					{
						lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing7", null); }
					}

					return resultsArray;
				}
				catch(Exception ex)
				{
					if(SharedData.am_I_server)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("WARNING", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing19", new string[] {ex.Message});
							ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
						}
					}
					else
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("WARNING", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing8", new string[] {ex.Message});
							ECLogger.logClient("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
						}
					}
					return null;
				}
				finally
				{
					xmlDoc = null;
					items = null;
					resultsArray = null;
				}
			}
		}

		/// <summary>
		/// Rebuilds the received-document list. It loads the current list from archFileName and
		/// sets aside rows older than SharedData.maxStatusesAge days. It then merges tmpTab into
		/// the remaining rows, using tracking-id (column 1) as the key, trims the result to
		/// SharedData.statusesCount rows, and writes it to newFileName. Finally, it passes the
		/// set-aside rows to upgradeReceivedDocumentList_Archive. Exceptions are logged and
		/// swallowed, and the method returns true on every path.
		/// </summary>
		public static bool upgradeReceivedDocumentList(string folder, string[,] tmpTab, string archFileName, string newFileName, int packageCount, int fileNameFormat)
		{
			string[,] oldMbTab = null;
			string[,] newMbTab = null;
			ArrayList docListToArchive = new ArrayList();
			string[] docListEntry = null;
			string dataUsunEnd = null;

			try
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logActivities("DEBUG", "ECLogger.Activities.log.XMLProcessing21", new string[] { archFileName });
				}
				// A missing or unreadable list comes back as null, which is treated as an empty
				// list rather than as an error.
				oldMbTab = XMLProcessing.getMailboxResponseTableFromFile(archFileName, fileNameFormat);
				int oldTabLength = 0;
				if(oldMbTab!=null && oldMbTab.Length>0)
					oldTabLength=oldMbTab.GetLength(0);
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.getMailboxResponseTable", "ECLogger.Activities.log.XMLProcessing22", new string[] {oldTabLength.ToString()}); }

				lock(typeof(ECLogger))  { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing23", new string[] {SharedData.maxStatusesAge.ToString()}); }

				// The cut-off is now minus maxStatusesAge days, formatted as yyyy-MM-dd HH:mm:ss.
				// Rows are compared as strings, which follows time order only when receive-date
				// uses the same zero-padded layout. For example, with maxStatusesAge 30, a row
				// received 31 days ago sorts below the cut-off and is archived.
				System.DateTime today = System.DateTime.Now;
				// get extreme (the oldest) allowable date
				today = today.AddDays(-SharedData.maxStatusesAge);
				// convert that date to string
				dataUsunEnd = today.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);

				int itemToArchCount = 0;
				if(oldMbTab!=null && oldMbTab.GetLength(0)>0)
				{
					for(int i=0; i<oldMbTab.GetLength(0); i++)
					{
						// When packageCount is 1, every loaded row has its document-status (column
						// 6) set to R before the age check, so archived copies carry R as well.
						if(packageCount == 1)
							oldMbTab[i,6] = "R";
						// String.Compare with ignoreCase true is culture-aware; for digit-only
						// date strings this matches character order. A row before the cut-off is
						// copied into a new 12-element array for the archive list, and its
						// tracking-id is set to null as a marker that the compaction step below
						// uses to drop it.
						if(String.Compare(oldMbTab[i,10], dataUsunEnd, true) < 0)
						{
							docListEntry = new string[12];
							for(int j=0; j<12; j++)
								docListEntry[j]=oldMbTab[i,j];
							docListToArchive.Add(docListEntry);
							oldMbTab[i,1] = null;
							itemToArchCount++;
						}
					}
				}
				dataUsunEnd = null;
				lock(typeof(ECLogger))  { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing24", new string[] {itemToArchCount.ToString()}); }
				if(itemToArchCount>0)
				{
					int newMbIndex = 0;
					// Compaction keeps exactly the rows whose tracking-id is still set, in their
					// original order. The size, loaded rows minus itemToArchCount, matches because
					// each archived row was marked once.
					newMbTab = new string[oldMbTab.GetLength(0)-itemToArchCount,12];
					for(int i=0; i<oldMbTab.GetLength(0); i++)
						if(oldMbTab[i,1] != null)
						{
							for(int j=0; j<12; j++)
								newMbTab[newMbIndex,j]=oldMbTab[i,j];
							newMbIndex++;
						}
				
					oldMbTab = newMbTab;
				}

				// The merge path is taken only when both tables have rows. Both are sorted by
				// receive-date (column 10) with util.sortTables before matching.
				if(oldMbTab!=null && oldMbTab.GetLength(0)>0 && tmpTab!=null && tmpTab.GetLength(0)>0)
				{
					lock(typeof(ECLogger)) ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing25", null);
					lock(typeof(ECLogger)) ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing26", null);
					oldMbTab = util.sortTables(oldMbTab, 10);
					tmpTab = util.sortTables(tmpTab, 10);
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing27", null); }

					int replaceNumber = 0;

					// zamien duplikaty z tmpTab
					for(int i=0; i<tmpTab.GetLength(0); i++)
					{
						// Each incoming row whose tracking-id already appears in the current table
						// overwrites that row in place, all 12 columns. Its own tracking-id is
						// then set to null so it is not appended again. findRow returns only the
						// first match, so duplicate ids in the current table update just one row.
						// Rows parsed from XML never hold null there, since InnerText returns a
						// string.
						int foundIndex = XMLProcessing.findRow(oldMbTab, tmpTab[i,1], 1);
						if(foundIndex != -1)
						{
							for(int j=0; j<12; j++)
							{
								oldMbTab[foundIndex,j]=tmpTab[i,j];
							}
							tmpTab[i,1] = null;
							replaceNumber++;
						}
					}


					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing28", new string[] {replaceNumber.ToString()}); }
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing29", new string[] {SharedData.statusesCount.ToString()}); }

					// no. of different documents from new table
					int differentDocuments = tmpTab.GetLength(0)-replaceNumber;
					// no. of current documents
					int currDocuments = oldMbTab.GetLength(0);
					// sum of both fileds
					int allDocuments = differentDocuments+currDocuments;

					// Sizing rule, with C = statusesCount, D = unmatched new rows and K = current
					// rows. If D + K <= C, all rows are kept. If D >= C, no current rows are kept
					// and the table has D rows, which may exceed C. Otherwise the last C - D
					// current rows are kept. Example: C 100, K 90, D 30 gives a total of 120 > 100
					// with D < 100, so the table has 100 rows; current rows 20 to 89 are kept,
					// rows 0 to 19 are archived, and the 30 new rows fill slots 70 to 99.
					bool copyOldDatasets = true;
					bool copyNewDatasets = true;

					if(allDocuments>SharedData.statusesCount)
					{
						if(differentDocuments>=SharedData.statusesCount)
						{
							lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing30", null); }
							copyOldDatasets = false;
							copyNewDatasets = false;
							allDocuments = differentDocuments;
						}
						else
						{
							lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing31", null); }
							copyOldDatasets = true;
							copyNewDatasets = false;
							allDocuments = SharedData.statusesCount;
						}
					}
					else
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing32", null); }
						copyOldDatasets = true;
						copyNewDatasets = true;
					}

					newMbTab = new string[allDocuments,12];
					int newMbIndex2 = 0;
						
					// kopiuj przetworzony plik .xml
					if(copyOldDatasets)
					{
						// copyNewDatasets only decides whether all current rows are copied;
						// unmatched new rows are appended further down in every merge case.
						if(copyNewDatasets)
						{
							lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing33", null); }
							for(int i=0; i<currDocuments; i++)
							{
								for(int j=0; j<12; j++)
								{
									newMbTab[i,j]=oldMbTab[i,j];
								}
							}
							newMbIndex2=currDocuments;
						}
						else
						{
							lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing34", new string[] {(allDocuments-differentDocuments).ToString()}); }
							// i1 is the first current row kept. The rows before it, taken from the
							// start of the table sorted by column 10, go to the archive list
							// instead of being discarded.
							int i1 = currDocuments-(allDocuments-differentDocuments);
							for(int i=i1; i<currDocuments; i++)
							{
								for(int j=0; j<12; j++)
								{
									newMbTab[newMbIndex2,j]=oldMbTab[i,j];
								}
								newMbIndex2++;
							}
							lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing35", new string[] {i1.ToString()}); }
							for(int i=0; i<i1; i++)
							{
								docListEntry = new string[12];
								for(int j=0; j<12; j++)
									docListEntry[j]=oldMbTab[i,j];
								docListToArchive.Add(docListEntry);
							}
						}
					}
					else
					{
						// When the new rows alone reach the limit, every current row is moved to
						// the archive list.
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing36", new string[] {oldMbTab.GetLength(0).ToString()}); }
						for(int i=0; i<oldMbTab.GetLength(0); i++)
						{
							docListEntry = new string[12];
							for(int j=0; j<12; j++)
								docListEntry[j]=oldMbTab[i,j];
							docListToArchive.Add(docListEntry);
						}
					}

					//kopiuj nowy plik .xml
					if(replaceNumber != tmpTab.GetLength(0))
					{
						// Unmatched new rows are those whose tracking-id was not cleared. They are
						// appended after the kept current rows, starting at newMbIndex2, in their
						// sorted order.
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing37", null); }
						for(int i=0; i<tmpTab.GetLength(0); i++)
							if(tmpTab[i,1] != null)
							{
								for(int j=0; j<12; j++)
								{
									newMbTab[newMbIndex2,j]=tmpTab[i,j];
								}
								newMbIndex2++;
							}
					}

				}
				else if(oldMbTab!=null && oldMbTab.GetLength(0)>0)
				{
					// Only current rows exist: they are sorted by column 10 and written, with no
					// change beyond the earlier age check.
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing38", null); }
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing39", null); }
					oldMbTab = util.sortTables(oldMbTab, 10);
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing40", null); }
					newMbTab = oldMbTab;
				}
				else if(tmpTab!=null && tmpTab.GetLength(0)>0)
				{
					// Only new rows exist, which also happens when every current row was archived
					// by age: tmpTab is sorted and written as the whole list.
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing41", null); }
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing42", null); }
					tmpTab = util.sortTables(tmpTab, 10);
					newMbTab = tmpTab;
				}
				else
				{
					// Neither table has rows, yet the file is still rewritten, holding an empty
					// mailbox-response element.
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing43", null); }
					newMbTab=null;
				}
		
				XmlTextWriter textWriter;
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing44", new string[] {newFileName}); }
				// Overwrites the file at newFileName. With a null encoding, XmlTextWriter writes
				// UTF-8, and since WriteStartDocument is not called, no XML declaration is
				// written. Each row becomes a document-info element with the same 12 children that
				// getMailboxResponseTable reads back.
				textWriter = new XmlTextWriter("" + newFileName + "", null);
				textWriter.Formatting = Formatting.Indented;
				textWriter.Indentation = 4;
				textWriter.WriteStartElement("mailbox-response");

				if(newMbTab!=null && newMbTab.GetLength(0)>0)
				{
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing45", new string[] {newMbTab.GetLength(0).ToString()}); }
					for(int i=0; i<newMbTab.GetLength(0); i++)
					{
						textWriter.WriteStartElement("document-info");
						textWriter.WriteElementString("partner-iln", newMbTab[i,0]);
						textWriter.WriteElementString("tracking-id", newMbTab[i,1]);
						textWriter.WriteElementString("document-type", newMbTab[i,2]);
						textWriter.WriteElementString("document-version", newMbTab[i,3]);
						textWriter.WriteElementString("document-standard", newMbTab[i,4]);
						textWriter.WriteElementString("document-test", newMbTab[i,5]);
						textWriter.WriteElementString("document-status", newMbTab[i,6]);
						textWriter.WriteElementString("document-number", newMbTab[i,7]);
						textWriter.WriteElementString("document-date", newMbTab[i,8]);
						textWriter.WriteElementString("document-control-number", newMbTab[i,9]);
						textWriter.WriteElementString("receive-date", newMbTab[i,10]);
						textWriter.WriteElementString("file-name", newMbTab[i,11]);
						textWriter.WriteEndElement();
					}
				}

				textWriter.WriteEndElement();
				textWriter.Close();
				textWriter = null;
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing46", new string[] {newFileName}); }

				// Archiving starts only after the new list is written. The prefix is the
				// util.removePath result for archFileName and relations_basePath, with its last
				// four characters removed; for example, in_ORDERS_7.xml gives in_ORDERS_7. The
				// archive file names are then built from that prefix.
				if(docListToArchive!=null && docListToArchive.Count>0)
				{
					string relPath = util.removePath(archFileName, SharedData.relations_basePath);
					relPath = relPath.Substring(0, relPath.Length-4);
					upgradeReceivedDocumentList_Archive(relPath, docListToArchive, fileNameFormat);
					relPath = null;
				}
			}
			catch(Exception ex)
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logActivities("ERROR", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing47", new string[] {ex.Message});
					ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
				}
			}
			finally
			{
				// The archive list is cleared whether or not an exception occurred.
				if(docListToArchive!=null) docListToArchive.Clear();
				docListToArchive = null;
				oldMbTab = null;
				newMbTab = null;
				docListEntry = null;
				dataUsunEnd = null;
			}
			return true;
		}


		/// <summary>
		/// Appends archived rows to the newest archive file for prefix, or starts a new one.
		/// util.getLastFileName supplies a candidate under relations_basePath\archiwum beginning
		/// with prefix_. Combined rows are sorted by column 10 and written to a temporary file
		/// under relations_basePath\temp. The old file is then backed up, and the temporary file is
		/// copied to the archive name and deleted. Returns false if writing, copying or deleting
		/// fails. Any other exception is caught and ignored, leaving the result true, which is also
		/// the result for a null or empty list.
		/// </summary>
		public static bool upgradeReceivedDocumentList_Archive(string prefix, ArrayList docListToArchive, int fileNameFormat)
		{
			if(docListToArchive != null && docListToArchive.Count>0)
			{
				string[,] allOldDocuments = null;
				string[,] allDocuments = null;
				string[] docListEntry = null;
				string oldFileName = null;
				string archFileName = null;
				string helpFileName = null;
				XmlDataDocument xmlDoc = null;
				XmlNodeList items = null;
				XmlTextWriter textWriter = null;

				try
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logActivities("INFO", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing49", null);
					}
					int oldCount = 0;
					oldFileName = util.getLastFileName(SharedData.relations_basePath+@"\archiwum", prefix+"_");
					if(oldFileName!=null && oldFileName.Length>0)
					{
						xmlDoc = new XmlDataDocument();
						xmlDoc.XmlResolver = null;
						try
						{
							xmlDoc.Load(oldFileName);
							items = xmlDoc.SelectNodes("/mailbox-response/document-info");
							// The candidate is extended only if it holds between 1 and
							// maxEntriesInArchiveFile - 1 entries. A full or empty file is left
							// untouched, and clearing oldFileName also skips the backup step, so
							// the combined rows go to a newly named file.
							if(items!=null && items.Count>0 && items.Count<SharedData.maxEntriesInArchiveFile)
							{
								lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing50", new string[] {oldFileName,items.Count.ToString()}); }
								// The file is parsed a second time through
								// getMailboxResponseTableFromFile to get its 12-column table.
								// oldCount comes from the first parse and sets the size of the
								// combined table.
								allOldDocuments = XMLProcessing.getMailboxResponseTableFromFile(oldFileName, fileNameFormat);
								oldCount = items.Count;
							}
							else
							{
								oldFileName = null;
							}
						}
						catch(System.Xml.XmlException ex)
						{
							// A corrupt old archive is logged and its rows are not carried over.
							// oldFileName stays set, so that file is still backed up below.
							lock(typeof(ECLogger))
							{
								ECLogger.logActivities("ERROR", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing51", new string[]{oldFileName,ex.Message});
								ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
							}
							allOldDocuments = null;
						}
						finally
						{
							xmlDoc = null;
							items = null;
						}
					}

					//combine arrays
					lock(typeof(ECLogger))
					{
						ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing52", new string[] {docListToArchive.Count.ToString()});
					}
					// Old rows come first, then the new ones in list order. Each list entry must
					// be a string array of at least 12 elements, as built by
					// upgradeReceivedDocumentList.
					allDocuments = new string[oldCount+docListToArchive.Count,12];
					int allDocumentsIndex = 0;
					if(allOldDocuments!=null)
					{
						for(int i=0; i<allOldDocuments.GetLength(0); i++)
						{
							for(int j=0; j<12; j++)
							{
								allDocuments[i,j]=allOldDocuments[i,j];
							}
						}
						allDocumentsIndex = allOldDocuments.GetLength(0);
					}
					for(int i=0; i<docListToArchive.Count; i++)
					{
						docListEntry=(string[])docListToArchive[i];
						for(int j=0; j<12; j++)
						{
							allDocuments[allDocumentsIndex,j]=docListEntry[j];
						}
						allDocumentsIndex++;
					}

					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing53", null); }
					// The first and last rows of the sorted table supply the two dates in the
					// archive file name below.
					allDocuments = util.sortTables(allDocuments, 10);

					// The content is written in full to a temporary file, and only then is it
					// copied over the archive name.
					helpFileName=util.getRandomFileName(SharedData.relations_basePath+@"\temp\");
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing54", new string[] {helpFileName}); }
					try
					{
						textWriter = new XmlTextWriter(helpFileName, null);
						textWriter.Formatting = Formatting.Indented;
						textWriter.Indentation = 4;
						textWriter.WriteStartElement("mailbox-response");
						if(allDocuments!=null && allDocuments.GetLength(0)>0)
						{
							lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing55", new string[] {allDocuments.GetLength(0).ToString()}); }
							for(int i=0; i<allDocuments.GetLength(0); i++)
							{
								textWriter.WriteStartElement("document-info");
								textWriter.WriteElementString("partner-iln", allDocuments[i,0]);
								textWriter.WriteElementString("tracking-id", allDocuments[i,1]);
								textWriter.WriteElementString("document-type", allDocuments[i,2]);
								textWriter.WriteElementString("document-version", allDocuments[i,3]);
								textWriter.WriteElementString("document-standard", allDocuments[i,4]);
								textWriter.WriteElementString("document-test", allDocuments[i,5]);
								textWriter.WriteElementString("document-status", allDocuments[i,6]);
								textWriter.WriteElementString("document-number", allDocuments[i,7]);
								textWriter.WriteElementString("document-date", allDocuments[i,8]);
								textWriter.WriteElementString("document-control-number", allDocuments[i,9]);
								textWriter.WriteElementString("receive-date", allDocuments[i,10]);
								textWriter.WriteElementString("file-name", allDocuments[i,11]);
								textWriter.WriteEndElement();
							}
						}
						textWriter.WriteEndElement();
						textWriter.Close();
					}
					catch(Exception ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("ERROR", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing57", new string[] {helpFileName,ex.Message});
							ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
						}
						allOldDocuments = null;
						allDocuments = null;
						docListEntry = null;
						oldFileName = null;
						archFileName = null;
						helpFileName = null;
						return false;
					}
					finally
					{
						textWriter = null;
					}
					lock(typeof(ECLogger))
					{
						ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing59", new string[] {helpFileName});
					}

					// backup
					if(oldFileName!=null)
					{
						// Before it is replaced, the old archive is passed to
						// util.createBackupFiles under its name relative to the archiwum folder. A
						// failed backup is logged as an error, but the copy still goes ahead.
						string relativeOldFileName = util.removePath(oldFileName, SharedData.relations_basePath+@"\archiwum");
						if(util.createBackupFiles(SharedData.relations_basePath+@"\archiwum", relativeOldFileName))
						{
							lock(typeof(ECLogger)) { ECLogger.logActivities("INFO", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing60", new string[] {relativeOldFileName}); }
						}
						else
						{
							lock(typeof(ECLogger)) { ECLogger.logActivities("ERROR", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing61", new string[] {relativeOldFileName}); }
						}
						relativeOldFileName = null;
					}

					// The archive name is <base>\archiwum\<prefix>_<first ten characters of column
					// 10 in the first row>_<the same for the last row>.xml. With values in
					// yyyy-MM-dd HH:mm:ss form, those ten characters are the date part. File.Copy
					// overwrites an existing file of that name. A value shorter than ten
					// characters makes Substring throw, and the method returns false.
					try
					{
						// wstaaw help file do archiwum
						archFileName=SharedData.relations_basePath+@"\archiwum\"+prefix
							+"_"+allDocuments[0,10].Substring(0, 10)+"_"+allDocuments[allDocuments.GetLength(0)-1,10].Substring(0, 10)+".xml";
						File.Copy(helpFileName, archFileName, true);
						lock(typeof(ECLogger)) { ECLogger.logActivities("INFO", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing62", new string[] {archFileName}); }
					}
					catch(Exception ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("ERROR", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing63", new string[] {helpFileName,archFileName,ex.Message});
							ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
						}
						allOldDocuments = null;
						allDocuments = null;
						docListEntry = null;
						oldFileName = null;
						archFileName = null;
						helpFileName = null;
						return false;
					}

					// usuwanie help file
					try
					{
						// The temporary file is deleted only after a successful copy. If deletion
						// fails, the method returns false even though the archive file is already
						// in place.
						File.Delete(helpFileName);
					}
					catch(Exception ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("ERROR", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing65", new string[] {helpFileName,ex.Message});
							ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeReceivedDocumentList_Archive", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
						}
						allOldDocuments = null;
						allDocuments = null;
						docListEntry = null;
						oldFileName = null;
						archFileName = null;
						helpFileName = null;
						return false;
					}
				}
				catch(Exception)
				{
				}
				finally
				{
					allOldDocuments = null;
					allDocuments = null;
					docListEntry = null;
					oldFileName = null;
					archFileName = null;
					helpFileName = null;
					xmlDoc = null;
					items = null;
					textWriter = null;
				}
			}

			return true;
		}

		/// <summary>
		/// Appends the document-status-item rows of a status response to tab and returns how many
		/// were added. It returns 0 for null or empty data, leaving tab untouched, and -1 for a
		/// parse error or a missing child element. tab is replaced only after every row is built,
		/// so on -1 the caller's table is unchanged. A null tab starts a new table.
		/// </summary>
		public static int addStatusesToTmpList(string data, ref string[,] tab)
		{
			string[,] result=null;
			lock(typeof(ECLogger))
			{
				ECLogger.logActivities("DEBUG", "XMLProcessing.addStatusesToTmpList", "ECLogger.Activities.log.XMLProcessing67", null);
			}
			if(data == null || data.Length==0)
			{
				return 0;
			}
			else
			{
			XmlDataDocument xmlDoc = new XmlDataDocument();
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.LoadXml(data);
			}
			catch(System.Xml.XmlException ex)
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logActivities("ERROR", "XMLProcessing.addStatusesToTmpList", "ECLogger.Activities.log.XMLProcessing68", new string[] {data});
					ECLogger.logActivities("DEBUG", "XMLProcessing.addStatusesToTmpList", "ECLogger.Activities.log.XMLProcessing5", new string[] {ex.Message, ex.StackTrace});
				}
				result = null;
				xmlDoc = null;
				return -1;
			}

			try
			{
				XmlNodeList items = xmlDoc.SelectNodes("/document-status-response/document-status-item");

				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.addStatusesToTmpList", "ECLogger.Activities.log.XMLProcessing70", new string[] {items.Count.ToString()}); }

				int j = 0;
				int i = 0;

				if(tab!=null)
				{
					// Existing rows are copied up to tab's own width, so tab must have at most 14
					// columns; new rows start at index tab.GetLength(0). For example, 3 existing
					// rows plus 2 items give a 5-row table with the new items at rows 3 and 4.
					result = new string[tab.GetLength(0)+items.Count, 14];

					for(j = 0; j < tab.GetLength(0); j++)
					{
						for (i = 0; i < tab.GetLength(1); i++)
							result[j, i] = tab[j, i];
					}
					j = tab.GetLength(0);
				}
				else
				{
					result = new string[items.Count, 14];
					j = 0;
				}

				// Status columns: 0 partner-iln, 1 document-type, 2 document-version, 3
				// document-standard, 4 document-test, 5 document-number, 6 document-date, 7
				// document-status, 8 document-status-description, 9 tracking-id, 10
				// submission-date, 11 submission-handle, 12 control-number, 13
				// document-status-date. The status upgrade and archive methods use the same
				// layout. All 14 elements are required.
				foreach(XmlNode xn in items)
				{
					result[j,0] = xn.SelectSingleNode("partner-iln").InnerText;
					result[j,1] = xn.SelectSingleNode("document-type").InnerText;
					result[j,2] = xn.SelectSingleNode("document-version").InnerText;
					result[j,3] = xn.SelectSingleNode("document-standard").InnerText;
					result[j,4] = xn.SelectSingleNode("document-test").InnerText;
					result[j,5] = xn.SelectSingleNode("document-number").InnerText;
					result[j,6] = xn.SelectSingleNode("document-date").InnerText;
					result[j,7] = xn.SelectSingleNode("document-status").InnerText;
					result[j,8] = xn.SelectSingleNode("document-status-description").InnerText;
					result[j,9] = xn.SelectSingleNode("tracking-id").InnerText;
					result[j,10] = xn.SelectSingleNode("submission-date").InnerText;
					result[j,11] = xn.SelectSingleNode("submission-handle").InnerText;
					result[j,12] = xn.SelectSingleNode("control-number").InnerText;
					result[j,13] = xn.SelectSingleNode("document-status-date").InnerText;
					j++;
				}

				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.addStatusesToTmpList", "ECLogger.Activities.log.XMLProcessing71", null); }

				// Because tab is a ref parameter, this assignment is what the caller sees; the
				// finally block only clears the local result.
				tab = result;

				return items.Count;
			}
			catch(Exception ex)
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logActivities("WARNING", "XMLProcessing.addStatusesToTmpList", "ECLogger.Activities.log.XMLProcessing72", new string[] {data});
					ECLogger.logActivities("DEBUG", "XMLProcessing.addStatusesToTmpList", "ECLogger.Activities.log.XMLProcessing5", new string[] {ex.Message, ex.StackTrace});
				}
				return -1;
			}
			finally
			{
				result = null;
				xmlDoc = null;
			}
			}
		}


		/// <summary>
		/// Status counterpart of upgradeReceivedDocumentList, with 14 columns. The age check and
		/// sorting use document-status-date (column 13), and incoming rows match current ones by
		/// submission-handle (column 11). An archFileName that is null, empty, missing or
		/// unparsable is logged and treated as an empty current list, so tmpTab alone is written.
		/// Returns false only when reading items from a parsed file fails; exceptions while writing
		/// are not caught here.
		/// </summary>
		public static bool upgradeStatusesList(string[,] tmpTab, string archFileName, string newFileName)
		{
			string[,] oldMbTab = null;
			string[,] newMbTab = null;
			XmlDataDocument oldMbXmlDoc = null;
			ArrayList docListToArchive = new ArrayList();
			string[] docListEntry;

			lock(typeof(ECLogger))
			{
				ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing74", new string[] {archFileName});
			}

			if(archFileName==null || archFileName.Length==0)
			{
				lock(typeof(ECLogger)) { ECLogger.logActivities("ERROR", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing75", new string[] {archFileName}); }
			}
			else if(!File.Exists(archFileName))
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logActivities("WARNING", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing76", new string[] {archFileName});
				}
			}
			else
			{
				oldMbXmlDoc = new XmlDataDocument();
				oldMbXmlDoc.XmlResolver = null;
				try
				{
					// Load sits inside the outer try, whose catch handles only XmlException. The
					// inner try around row reading returns false on any failure, such as a missing
					// child element.
					oldMbXmlDoc.Load(archFileName);

					try
					{
						// Create table of old statuses items
						XmlNodeList items = oldMbXmlDoc.SelectNodes("/document-status-response/document-status-item");
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing77", new string[] {items.Count.ToString(), archFileName}); }

						// A file with no items leaves oldMbTab null, the same as a missing file.
						if(items.Count!=0)
						{
							oldMbTab = new string[items.Count,14];
							int inc = 0;
							foreach(XmlNode xn in items)
							{
								oldMbTab[inc,0] = xn.SelectSingleNode("partner-iln").InnerText;
								oldMbTab[inc,1] = xn.SelectSingleNode("document-type").InnerText;
								oldMbTab[inc,2] = xn.SelectSingleNode("document-version").InnerText;
								oldMbTab[inc,3] = xn.SelectSingleNode("document-standard").InnerText;
								oldMbTab[inc,4] = xn.SelectSingleNode("document-test").InnerText;
								oldMbTab[inc,5] = xn.SelectSingleNode("document-number").InnerText;
								oldMbTab[inc,6] = xn.SelectSingleNode("document-date").InnerText;
								oldMbTab[inc,7] = xn.SelectSingleNode("document-status").InnerText;
								oldMbTab[inc,8] = xn.SelectSingleNode("document-status-description").InnerText;
								oldMbTab[inc,9] = xn.SelectSingleNode("tracking-id").InnerText;
								oldMbTab[inc,10] = xn.SelectSingleNode("submission-date").InnerText;
								oldMbTab[inc,11] = xn.SelectSingleNode("submission-handle").InnerText;
								oldMbTab[inc,12] = xn.SelectSingleNode("control-number").InnerText;
								oldMbTab[inc,13] = xn.SelectSingleNode("document-status-date").InnerText;

								inc++;
							}
						}
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing78", new string[] {archFileName}); }
					}
					catch(Exception ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("WARNING", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing79", new string[] {archFileName});
							ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing5", new string[] {ex.Message, ex.StackTrace});
						}
						oldMbTab = null;
						newMbTab = null;
						oldMbXmlDoc = null;
						return false;
					}
				}
				catch(System.Xml.XmlException ex)
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logActivities("ERROR", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing81", new string[] {archFileName});
						ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing5", new string[] {ex.Message, ex.StackTrace});
					}
					oldMbTab = null;
					newMbTab = null;
					oldMbXmlDoc = null;
				}
			}
			lock(typeof(ECLogger))  { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing83", new string[] {SharedData.maxStatusesAge.ToString()}); }

			docListToArchive = new ArrayList();

			// Same cut-off as for received documents, compared here with document-status-date.
			System.DateTime today = System.DateTime.Now;
			// get extreme (the oldest) allowable date
			today = today.AddDays(-SharedData.maxStatusesAge);
			// convert that date to string
			string dataUsunEnd = today.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);

			int itemToArchCount = 0;
			if(oldMbTab!=null && oldMbTab.GetLength(0)>0)
			{
				for(int i=0; i<oldMbTab.GetLength(0); i++)
				{
					// Rows whose status date sorts before the cut-off are archived and marked by
					// setting submission-handle (column 11) to null, the same column later used as
					// the merge key.
					if(String.Compare(oldMbTab[i,13],dataUsunEnd, true) < 0)
					{
						docListEntry = new string[14];
						for(int j=0; j<14; j++)
							docListEntry[j]=oldMbTab[i,j];
						docListToArchive.Add(docListEntry);
						oldMbTab[i,11] = null;
						itemToArchCount++;
					}
				}
			}
			dataUsunEnd = null;
			lock(typeof(ECLogger))  { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing84", new string[] {itemToArchCount.ToString()}); }

			if(itemToArchCount>0)
			{
				int newMbIndex = 0;
				// Compaction keeps the rows whose submission-handle is still set, in their
				// original order.
				newMbTab = new string[oldMbTab.GetLength(0)-itemToArchCount,14];
				for(int i=0; i<oldMbTab.GetLength(0); i++)
					if(oldMbTab[i,11] != null)
					{
						for(int j=0; j<14; j++)
							newMbTab[newMbIndex,j]=oldMbTab[i,j];
						newMbIndex++;
					}
				
				oldMbTab = newMbTab;
			}

			if(oldMbTab!=null && oldMbTab.GetLength(0)>0 && tmpTab!=null && tmpTab.GetLength(0)>0)
			{
				lock(typeof(ECLogger)) ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing25", null);
				lock(typeof(ECLogger)) ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing86", null);
				// Both tables are sorted by column 13 before merging. Matching by
				// submission-handle and the sizing rule work as for received documents. For
				// example, a limit of 100 with 90 current rows and 30 unmatched new rows keeps
				// current rows 20 to 89.
				oldMbTab = util.sortTables(oldMbTab, 13);
				tmpTab = util.sortTables(tmpTab, 13);
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing87", null); }

				int replaceNumber = 0;
				for(int i=0; i<tmpTab.GetLength(0); i++)
				{
					int foundIndex = XMLProcessing.findRow(oldMbTab, tmpTab[i,11], 11);
					if(foundIndex != -1)
					{
						for(int j=0; j<14; j++)
						{
							oldMbTab[foundIndex,j]=tmpTab[i,j];
						}
						tmpTab[i,11] = null;
						replaceNumber++;
					}
				}
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing88", new string[] {replaceNumber.ToString()}); }
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing89", new string[] {SharedData.statusesCount.ToString()}); }

				// no. of different documents from new table
				int differentDocuments = tmpTab.GetLength(0)-replaceNumber;
				// no. of current documents
				int currDocuments = oldMbTab.GetLength(0);
				// sum of both fileds
				int allDocuments = differentDocuments+currDocuments;

				bool copyOldDatasets = true;
				bool copyNewDatasets = true;

				if(allDocuments>SharedData.statusesCount)
				{
					if(differentDocuments>=SharedData.statusesCount)
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing30", null); }
						copyOldDatasets = false;
						copyNewDatasets = false;
						allDocuments = differentDocuments;
					}
					else
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing31", null); }
						copyOldDatasets = true;
						copyNewDatasets = false;
						allDocuments = SharedData.statusesCount;
					}
				}
				else
				{
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing32", null); }
					copyOldDatasets = true;
					copyNewDatasets = true;
				}

				newMbTab = new string[allDocuments,14];
				int newMbIndex2 = 0;
						
				// kopiuj przetworzony plik .xml
				if(copyOldDatasets)
				{
					if(copyNewDatasets)
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing40", null); }
						for(int i=0; i<currDocuments; i++)
						{
							for(int j=0; j<14; j++)
							{
								newMbTab[i,j]=oldMbTab[i,j];
							}
						}
						newMbIndex2=currDocuments;
					}
					else
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing34", new string[] {(allDocuments-differentDocuments).ToString()}); }
						// As with received documents, the current rows before i1 go to the archive
						// list.
						int i1 = currDocuments-(allDocuments-differentDocuments);
						for(int i=i1; i<currDocuments; i++)
						{
							for(int j=0; j<14; j++)
							{
								newMbTab[newMbIndex2,j]=oldMbTab[i,j];
							}
							newMbIndex2++;
						}
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing95", new string[] {i1.ToString()}); }
						for(int i=0; i<i1; i++)
						{
							docListEntry = new string[14];
							for(int j=0; j<14; j++)
								docListEntry[j]=oldMbTab[i,j];
							docListToArchive.Add(docListEntry);
						}
					}
				}
				else
				{
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing96", new string[] {oldMbTab.GetLength(0).ToString()}); }
					for(int i=0; i<oldMbTab.GetLength(0); i++)
					{
						docListEntry = new string[14];
						for(int j=0; j<14; j++)
							docListEntry[j]=oldMbTab[i,j];
						docListToArchive.Add(docListEntry);
					}
				}

				//kopiuj nowy plik .xml
				if(replaceNumber != tmpTab.GetLength(0))
				{
					// Unmatched new rows still have a submission-handle and are appended after the
					// kept current rows.
					lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing37", null); }
					for(int i=0; i<tmpTab.GetLength(0); i++)
						if(tmpTab[i,11] != null)
						{
							for(int j=0; j<14; j++)
							{
								newMbTab[newMbIndex2,j]=tmpTab[i,j];
							}
							newMbIndex2++;
						}
				}

			}
			else if(oldMbTab!=null && oldMbTab.GetLength(0)>0)
			{
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing98", null); }
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing99", null); }
				// Only current rows exist: they are sorted by column 13 and written.
				oldMbTab = util.sortTables(oldMbTab, 13);
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing40", null); }
				newMbTab = oldMbTab;
			}
			else if(tmpTab!=null && tmpTab.GetLength(0)>0)
			{
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing101", null); }
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing102", null); }
				tmpTab = util.sortTables(tmpTab, 13);
				newMbTab = tmpTab;
			}
			else
			{
				// With no rows at all, the file still gets an empty document-status-response
				// element.
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing103", null); }
				newMbTab=null;
			}
		
			XmlTextWriter textWriter;
			lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing104", null); }
			// Overwrites newFileName with a document-status-response root. The writer settings
			// match the received-document list: UTF-8 output with no XML declaration.
			textWriter = new XmlTextWriter(newFileName, null);
			textWriter.Formatting = Formatting.Indented;
			textWriter.Indentation = 4;
			textWriter.WriteStartElement("document-status-response");
			if(newMbTab!=null && newMbTab.GetLength(0)>0)
			{
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing105", new string[] {newMbTab.GetLength(0).ToString()}); }
				for(int i=0; i<newMbTab.GetLength(0); i++)
				{
					textWriter.WriteStartElement("document-status-item");
					textWriter.WriteElementString("partner-iln", newMbTab[i,0]);
					textWriter.WriteElementString("document-type", newMbTab[i,1]);
					textWriter.WriteElementString("document-version", newMbTab[i,2]);
					textWriter.WriteElementString("document-standard", newMbTab[i,3]);
					textWriter.WriteElementString("document-test", newMbTab[i,4]);
					textWriter.WriteElementString("document-number", newMbTab[i,5]);
					textWriter.WriteElementString("document-date", newMbTab[i,6]);
					textWriter.WriteElementString("document-status", newMbTab[i,7]);
					textWriter.WriteElementString("document-status-description", newMbTab[i,8]);
					textWriter.WriteElementString("tracking-id", newMbTab[i,9]);
					textWriter.WriteElementString("submission-date", newMbTab[i,10]);
					textWriter.WriteElementString("submission-handle", newMbTab[i,11]);
					textWriter.WriteElementString("control-number", newMbTab[i,12]);
					textWriter.WriteElementString("document-status-date", newMbTab[i,13]);
					textWriter.WriteEndElement();
				}
			}
			textWriter.WriteEndElement();
			textWriter.Close();
			textWriter = null;
			lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList", "ECLogger.Activities.log.XMLProcessing106", new string[] {newFileName}); }

			// Archiving follows the write, and the prefix is built from archFileName as for
			// received documents. Archived rows exist only when a current list was loaded, so
			// archFileName is set whenever this branch runs.
			if(docListToArchive!=null && docListToArchive.Count>0)
			{
				string relPath = util.removePath(archFileName, SharedData.relations_basePath);
				relPath = relPath.Substring(0, relPath.Length-4);
				upgradeStatusesList_Archive(relPath, docListToArchive);
				relPath = null;
			}

			docListToArchive.Clear();
			docListToArchive = null;
			oldMbTab = null;
			newMbTab = null;
			oldMbXmlDoc = null;

			return true;
		}



		/// <summary>
		/// Status counterpart of upgradeReceivedDocumentList_Archive, with 14-column rows parsed
		/// inline and sorting by column 13. It has no catch-all handler. Exceptions outside the
		/// guarded write, copy and delete steps, such as a non-XML error while loading the old file
		/// or a missing child element, reach the caller after the finally block clears the locals.
		/// </summary>
		public static bool upgradeStatusesList_Archive(string prefix, ArrayList docListToArchive)
		{
			if(docListToArchive != null && docListToArchive.Count>0)
			{
				string[,] allOldDocuments = null;
				string[,] allDocuments = null;
				string[] docListEntry = null;
				string oldFileName = null;
				string archFileName = null;
				string helpFileName = null;
				XmlDataDocument xmlDoc = null;
				XmlNodeList items = null;
				XmlTextWriter textWriter = null;

				lock(typeof(ECLogger))
				{
					ECLogger.logActivities("INFO", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing107", null);
				}
				int oldCount = 0;
				oldFileName = util.getLastFileName(SharedData.relations_basePath+@"\archiwum", prefix+"_");
				if(oldFileName!=null && oldFileName.Length>0)
				{
					xmlDoc = new XmlDataDocument();
					xmlDoc.XmlResolver = null;
					try
					{
						xmlDoc.Load(oldFileName);
						items = xmlDoc.SelectNodes("/document-status-response/document-status-item");
						// The candidate is extended only if it holds between 1 and
						// maxEntriesInArchiveFile - 1 items, with its rows read directly into a
						// 14-column table.
						if(items!=null && items.Count>0 && items.Count<SharedData.maxEntriesInArchiveFile)
						{
							lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing108", new string[] {oldFileName,items.Count.ToString()}); }
							allOldDocuments = new string[items.Count,14];
							int j = 0;
							foreach(XmlNode xn in items)
							{
								allOldDocuments[j,0] = xn.SelectSingleNode("partner-iln").InnerText;
								allOldDocuments[j,1] = xn.SelectSingleNode("document-type").InnerText;
								allOldDocuments[j,2] = xn.SelectSingleNode("document-version").InnerText;
								allOldDocuments[j,3] = xn.SelectSingleNode("document-standard").InnerText;
								allOldDocuments[j,4] = xn.SelectSingleNode("document-test").InnerText;
								allOldDocuments[j,5] = xn.SelectSingleNode("document-number").InnerText;
								allOldDocuments[j,6] = xn.SelectSingleNode("document-date").InnerText;
								allOldDocuments[j,7] = xn.SelectSingleNode("document-status").InnerText;
								allOldDocuments[j,8] = xn.SelectSingleNode("document-status-description").InnerText;
								allOldDocuments[j,9] = xn.SelectSingleNode("tracking-id").InnerText;
								allOldDocuments[j,10] = xn.SelectSingleNode("submission-date").InnerText;
								allOldDocuments[j,11] = xn.SelectSingleNode("submission-handle").InnerText;
								allOldDocuments[j,12] = xn.SelectSingleNode("control-number").InnerText;
								allOldDocuments[j,13] = xn.SelectSingleNode("document-status-date").InnerText;
								j++;
							}
							oldCount = items.Count;
						}
						else
						{
							// A full or empty archive is left as it is. Clearing oldFileName skips
							// its backup, and the combined rows get a new archive name.
							oldFileName = null;
						}
					}
					catch(System.Xml.XmlException ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logActivities("ERROR", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing109", new string[]{oldFileName,ex.Message});
							ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
						}
						// After a parse failure oldFileName stays set, so the unreadable file is
						// still backed up below, and oldCount stays 0.
						allOldDocuments = null;
					}
					finally
					{
						xmlDoc = null;
						items = null;
					}
				}

				//combine arrays
				lock(typeof(ECLogger))
				{
					ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing111", new string[] {docListToArchive.Count.ToString()});
				}
				// The combined table holds old rows first, then the archived rows in list order.
				allDocuments = new string[oldCount+docListToArchive.Count,14];
				int allDocumentsIndex = 0;
				if(allOldDocuments!=null)
				{
					for(int i=0; i<allOldDocuments.GetLength(0); i++)
					{
						for(int j=0; j<14; j++)
						{
							allDocuments[i,j]=allOldDocuments[i,j];
						}
					}
					allDocumentsIndex = allOldDocuments.GetLength(0);
				}
				for(int i=0; i<docListToArchive.Count; i++)
				{
					docListEntry=(string[])docListToArchive[i];
					for(int j=0; j<14; j++)
					{
						allDocuments[allDocumentsIndex,j]=docListEntry[j];
					}
					allDocumentsIndex++;
				}
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing112", null); }
				allDocuments = util.sortTables(allDocuments, 13);

				// As for received documents, the content goes to a temporary file under
				// relations_basePath\temp before being copied to the archive name.
				helpFileName=util.getRandomFileName(SharedData.relations_basePath+@"\temp\");
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing54", new string[] {helpFileName}); }
				try
				{
					textWriter = new XmlTextWriter(helpFileName, null);
					textWriter.Formatting = Formatting.Indented;
					textWriter.Indentation = 4;
					textWriter.WriteStartElement("document-status-response");
					if(allDocuments!=null && allDocuments.GetLength(0)>0)
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing45", new string[] {allDocuments.GetLength(0).ToString()}); }
						for(int i=0; i<allDocuments.GetLength(0); i++)
						{
							textWriter.WriteStartElement("document-status-item");
							textWriter.WriteElementString("partner-iln", allDocuments[i,0]);
							textWriter.WriteElementString("document-type", allDocuments[i,1]);
							textWriter.WriteElementString("document-version", allDocuments[i,2]);
							textWriter.WriteElementString("document-standard", allDocuments[i,3]);
							textWriter.WriteElementString("document-test", allDocuments[i,4]);
							textWriter.WriteElementString("document-number", allDocuments[i,5]);
							textWriter.WriteElementString("document-date", allDocuments[i,6]);
							textWriter.WriteElementString("document-status", allDocuments[i,7]);
							textWriter.WriteElementString("document-status-description", allDocuments[i,8]);
							textWriter.WriteElementString("tracking-id", allDocuments[i,9]);
							textWriter.WriteElementString("submission-date", allDocuments[i,10]);
							textWriter.WriteElementString("submission-handle", allDocuments[i,11]);
							textWriter.WriteElementString("control-number", allDocuments[i,12]);
							textWriter.WriteElementString("document-status-date", allDocuments[i,13]);
							textWriter.WriteEndElement();
						}
					}
					textWriter.WriteEndElement();
					textWriter.Close();
				}
				catch(Exception ex)
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logActivities("ERROR", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing57", new string[] {helpFileName,ex.Message});
						ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
					}
					allOldDocuments = null;
					allDocuments = null;
					docListEntry = null;
					oldFileName = null;
					archFileName = null;
					helpFileName = null;
					return false;
				}
				finally
				{
					textWriter = null;
				}
				lock(typeof(ECLogger)) { ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing59", new string[] {helpFileName}); }

				// backup
				if(oldFileName!=null)
				{
					// The old archive is backed up before it is replaced; a failed backup is
					// logged and the copy still goes ahead.
					string relativeOldFileName = util.removePath(oldFileName, SharedData.relations_basePath+@"\archiwum");
					if(util.createBackupFiles(SharedData.relations_basePath+@"\archiwum", relativeOldFileName))
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("INFO", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing118", new string[] {relativeOldFileName}); }
					}
					else
					{
						lock(typeof(ECLogger)) { ECLogger.logActivities("ERROR", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing119", new string[] {relativeOldFileName}); }
					}
					relativeOldFileName = null;
				}

				// Rows were sorted by document-status-date (column 13). The archive name takes the
				// first ten characters of column 10, submission-date, from the first and last
				// sorted rows, and overwrites any file of that name.
				try
				{
					// wstaaw help file do archiwum
					archFileName=SharedData.relations_basePath+@"\archiwum\"+prefix
						+"_"+allDocuments[0,10].Substring(0, 10)+"_"+allDocuments[allDocuments.GetLength(0)-1,10].Substring(0, 10)+".xml";
					File.Copy(helpFileName, archFileName, true);
					lock(typeof(ECLogger)) { ECLogger.logActivities("INFO", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing120", new string[] {archFileName}); }
				}
				catch(Exception ex)
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logActivities("ERROR", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing63", new string[] {helpFileName,archFileName,ex.Message});
						ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
					}
					allOldDocuments = null;
					allDocuments = null;
					docListEntry = null;
					oldFileName = null;
					archFileName = null;
					helpFileName = null;
					return false;
				}

				// usuwanie help file
				try
				{
					// The temporary file is removed only after a successful copy; failure to
					// delete it returns false.
					File.Delete(helpFileName);
				}
				catch(Exception ex)
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logActivities("ERROR", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing65", new string[] {helpFileName,ex.Message});
						ECLogger.logActivities("DEBUG", "XMLProcessing.upgradeStatusesList_Archive", "ECLogger.Activities.log.XMLProcessing20", new string[] {ex.StackTrace});
					}
					allOldDocuments = null;
					allDocuments = null;
					docListEntry = null;
					oldFileName = null;
					archFileName = null;
					helpFileName = null;
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Scans rows in order and returns the index of the first one whose column col equals what,
		/// compared ordinally and with case, or -1 if none does. A null cell in that column throws
		/// a NullReferenceException because Equals is called on the cell; a null what never
		/// matches.
		/// </summary>
		private static int findRow(string[,] tab, string what, int col)
		{
			for(int i=0; i<tab.GetLength(0); i++)
				if(tab[i,col].Equals(what))
					return i;
			return -1;
		}

		/// <summary>
		/// Returns value as an XPath string literal that matches the text exactly.
		/// </summary>
		private static string xpathLiteral(string value)
		{
			// XPath 1.0 literals have no escape character, so the quote style is chosen by
			// content. A value without apostrophes goes in single quotes, one without double
			// quotes goes in double quotes, and one with both is split into a concat call. For
			// example, a'b"c becomes concat('a',"'",'b"c'). A null value throws.
			if(value.IndexOf("'")<0)
				return "'"+value+"'";
			if(value.IndexOf("\"")<0)
				return "\""+value+"\"";
			return "concat('"+value.Replace("'", "',\"'\",'")+"')";
		}

		/// <summary>
		/// Client-side variant of getRelationsTable with the same 14 columns and the same
		/// SharedData.relations fallbacks. Data rows start at index 1 and row 0 is left all null.
		/// Failures return a 1x1 table holding a localized message from ECLogger.getResource, with
		/// $param0$ replaced by the file name and, in the last case, $param1$ by the exception
		/// text. It reads SharedData.relations without locking it.
		/// </summary>
		public static string[,] getRelationsEntries(string fileName)
		{
			lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getRelationsEntries", "ECLogger.Client.log.XMLProcessing1", new string[] {fileName}); }
			string[,] getRelationsTable = null;
			if(fileName==null || fileName.Length==0)
			{
				lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getRelationsEntries", "ECLogger.Client.log.XMLProcessing9", null); }
				getRelationsTable = new string[1,1];
				getRelationsTable[0,0] = ECLogger.getResource("XMLProcessing.GetRelationsEntriesc4");
				return getRelationsTable;
			}
			else
			{
				if(!File.Exists(fileName))
				{
					lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getRelationsEntries", "ECLogger.Client.log.XMLProcessing10", new string[] {fileName}); }
					string[,] result = new string[1,1];
					result[0,0] = ECLogger.getResource("XMLProcessing.GetRelationsEntriesc1").Replace("$param0$",fileName);
					return result;
				}
				else
				{
					XmlDataDocument xmlDoc = new XmlDataDocument();
					xmlDoc.XmlResolver = null;
					try
					{
						xmlDoc.Load(fileName);
					}
					catch(System.Xml.XmlException ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("DEBUG", "XMLProcessing.getRelationsEntries", "ECLogger.Client.log.XMLProcessing11", new string[] {fileName});
							ECLogger.logClient("DEBUG", "XMLProcessing.getRelationsEntries", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
						}
						string[,] result = new string[1,1];
						result[0,0] = ECLogger.getResource("XMLProcessing.GetRelationsEntriesc2").Replace("$param0$",fileName);
						xmlDoc = null;
						return result;
					}

					try
					{
						XmlNodeList items = xmlDoc.SelectNodes("/relation-response/relation");
						lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getRelationsEntries", "ECLogger.Client.log.XMLProcessing12", new string[] {items.Count.ToString()}); }
						// One extra row is allocated. Two relations give a 3-row table with rows 1
						// and 2 filled, and a file with no relations gives one row of 14 nulls,
						// which differs in width from the 1x1 message tables.
						getRelationsTable = new string[items.Count+1,14];

						int i=1;
						foreach(XmlNode xn in items)
						{
							getRelationsTable[i,0] = xn.SelectSingleNode("relation-id").InnerText;
							getRelationsTable[i,2] = xn.SelectSingleNode("direction").InnerText;
							getRelationsTable[i,3] = xn.SelectSingleNode("partner-iln").InnerText;
							getRelationsTable[i,4] = xn.SelectSingleNode("document-type").InnerText;
							getRelationsTable[i,5] = xn.SelectSingleNode("document-version").InnerText;
							getRelationsTable[i,6] = xn.SelectSingleNode("document-standard").InnerText;
							getRelationsTable[i,7] = xn.SelectSingleNode("document-test").InnerText;
							getRelationsTable[i,8] = xn.SelectSingleNode("test").InnerText;
							getRelationsTable[i,9] = xn.SelectSingleNode("description").InnerText;
							getRelationsTable[i,10] = xn.SelectSingleNode("form").InnerText;
							try
							{
								getRelationsTable[i,1] = SharedData.relations[getRelationsTable[i,0]].ToString();
							}
							catch(Exception ex)
							{
								getRelationsTable[i,1] = SharedData.relations_basePath+@"\"+getRelationsTable[i,2]+"_"+getRelationsTable[i,4]+"_"+getRelationsTable[i,0];
							}
							try
							{
								getRelationsTable[i,11] = SharedData.relations[getRelationsTable[i,0]+"_is_blocked"].ToString();
							}
							catch(Exception ex)
							{
								getRelationsTable[i,11] = "false";
							}
							try
							{
								if(SharedData.relations[getRelationsTable[i,0]+"_encoding"].ToString().Equals(""))
									getRelationsTable[i,12] = "UTF-8";
								else
									getRelationsTable[i,12] = SharedData.relations[getRelationsTable[i,0]+"_encoding"].ToString();
							}
							catch(Exception ex)
							{
								getRelationsTable[i,12] = "UTF-8";
							}
							try
							{
								if(SharedData.relations[getRelationsTable[i,0]+"_Endline"].ToString().Equals(""))
									getRelationsTable[i,13] = "0";
								else
									getRelationsTable[i,13] = SharedData.relations[getRelationsTable[i,0]+"_Endline"].ToString();
							}
							catch(Exception ex)
							{
								getRelationsTable[i,13] = "0";
							}
							lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getRelationsEntries", "ECLogger.Client.log.XMLProcessing13", new string[]{getRelationsTable[i,0],getRelationsTable[i,1]}); }

							i++;
						}
						lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getRelationsEntries", "ECLogger.Client.log.XMLProcessing14", new string[] { fileName }); }
						items = null;
						return getRelationsTable;
					}
					catch(Exception ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("DEBUG", "XMLProcessing.getRelationsEntries", "ECLogger.Client.log.XMLProcessing15", new string[] {fileName});
							ECLogger.logClient("DEBUG", "XMLProcessing.getRelationsEntries", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
						}
						getRelationsTable = new string[1,1];
						getRelationsTable[0,0] = ECLogger.getResource("XMLProcessing.GetRelationsEntriesc3").Replace("$param0$",fileName).Replace("$param1$", ex.Message);
						return getRelationsTable;
					}
				}
			}
		}

		/// <summary>
		/// Reads a document-status list and returns the matching items as a 14-column table.
		/// Returns null when the name is empty, the file is missing or unparsable, nothing matches,
		/// or an item lacks a child element. A non-empty document_nr filters by exact
		/// document-number, and document_date is then ignored. Otherwise a non-empty document_date
		/// keeps items whose document-date starts with it, so a year prefix matches the whole year.
		/// </summary>
		public static string[,] getOutEntries(string fileName, string document_nr, string document_date)
		{
			lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getOutEntries", "ECLogger.Client.log.XMLProcessing1", new string[] { fileName }); }
			if(fileName==null || fileName.Length==0)
			{
				lock(typeof(ECLogger)) { ECLogger.logClient("ERROR", "XMLProcessing.getOutEntries", "ECLogger.Client.log.XMLProcessing2", null); }
				return null;
			}
			else
			{
				if(!File.Exists(fileName))
				{
					lock(typeof(ECLogger)) { ECLogger.logClient("WARNING", "XMLProcessing.getOutEntries", "ECLogger.Client.log.XMLProcessing16", new string[] { fileName }); }
					return null;
				}
				else
				{
					XmlDataDocument xmlDoc = new XmlDataDocument();
					xmlDoc.XmlResolver = null;
					try
					{
						xmlDoc.Load(fileName);
					}
					catch(System.Xml.XmlException ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("ERROR", "XMLProcessing.getOutEntries", "ECLogger.Client.log.XMLProcessing11", new string[] { fileName });
							ECLogger.logClient("DEBUG", "XMLProcessing.getOutEntries", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
						}
						xmlDoc = null;
						return null;
					}

					try
					{
						string parameters = "";
						if(document_nr!=null && document_nr.Length>0)
							parameters=parameters+"[document-number="+xpathLiteral(document_nr)+"]";
						else if(document_date!=null && document_date.Length>0)
							parameters=parameters+"[starts-with(document-date, "+xpathLiteral(document_date)+")]";
						XmlNodeList items = xmlDoc.SelectNodes("/document-status-response/document-status-item"+parameters);
						parameters=null;
						lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getOutEntries", "ECLogger.Client.log.XMLProcessing17", new string[] {items.Count.ToString()}); }
						if(items.Count==0)
						{
							items = null;
							return null;
						}
	
						// Column order differs from the stored status layout: 0 document-type, 1
						// partner-iln, 2 document-version, 3 document-standard, 4 document-test, 5
						// document-number, 6 document-date, 7 document-status, 8
						// document-status-description, 9 submission-date, 10 submission-handle, 11
						// control-number, 12 tracking-id, 13 document-status-date.
						string[,] getOutTable = new string[items.Count,14];
						for(int i=0; i<items.Count; i++)
						{
							XmlNode xn = items[i];
							getOutTable[i,0] = xn.SelectSingleNode("document-type").InnerText;
							getOutTable[i,1] = xn.SelectSingleNode("partner-iln").InnerText;
							getOutTable[i,2] = xn.SelectSingleNode("document-version").InnerText;
							getOutTable[i,3] = xn.SelectSingleNode("document-standard").InnerText;
							getOutTable[i,4] = xn.SelectSingleNode("document-test").InnerText;
							getOutTable[i,5] = xn.SelectSingleNode("document-number").InnerText;
							getOutTable[i,6] = xn.SelectSingleNode("document-date").InnerText;
							getOutTable[i,7] = xn.SelectSingleNode("document-status").InnerText;
							getOutTable[i,8] = xn.SelectSingleNode("document-status-description").InnerText;
							getOutTable[i,9] = xn.SelectSingleNode("submission-date").InnerText;
							getOutTable[i,10] = xn.SelectSingleNode("submission-handle").InnerText;
							getOutTable[i,11] = xn.SelectSingleNode("control-number").InnerText;
							getOutTable[i,12] = xn.SelectSingleNode("tracking-id").InnerText;
							getOutTable[i,13] = xn.SelectSingleNode("document-status-date").InnerText;
						}
						lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getOutEntries", "ECLogger.Client.log.XMLProcessing18", new string[] { fileName }); }
						xmlDoc = null;
						items = null;
						return getOutTable;
					}
					catch(System.Threading.ThreadAbortException ex)
					{
						// A thread abort is logged at debug level. The runtime raises
						// ThreadAbortException again when this handler ends unless the abort is
						// reset.
						lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "DataForm.getOutEntries", "ECLogger.Client.log.XMLProcessing19", new string[] {ex.Message}); }
						xmlDoc=null;
						return null;
					}
					catch(Exception ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("WARNING", "XMLProcessing.getOutEntries", "ECLogger.Client.log.XMLProcessing20", new string[] { fileName });
							ECLogger.logClient("DEBUG", "XMLProcessing.getOutEntries", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
						}
						xmlDoc = null;
						return null;
					}
				}
			}
		}

		/// <summary>
		/// Received-document counterpart of getOutEntries, reading a mailbox-response file and
		/// returning 12 columns. The date filter requires document-date to equal document_date
		/// exactly rather than start with it. file-name is required, so an item without it makes
		/// the call return null.
		/// </summary>
		public static string[,] getInEntries(string fileName, string document_nr, string document_date)
		{
			lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getInEntries", "ECLogger.Client.log.XMLProcessing1", new string[] { fileName }); }
			if(fileName==null || fileName.Length==0)
			{
				lock(typeof(ECLogger)) { ECLogger.logClient("ERROR", "XMLProcessing.getInEntries", "ECLogger.Client.log.XMLProcessing2", null); }
				return null;
			}
			else
			{
				if(!File.Exists(fileName))
				{
					lock(typeof(ECLogger)) { ECLogger.logClient("WARNING", "XMLProcessing.getInEntries", "ECLogger.Client.log.XMLProcessing10", new string[] { fileName }); }
					return null;
				}
				else
				{
					XmlDataDocument xmlDoc = new XmlDataDocument();
					xmlDoc.XmlResolver = null;
					try
					{
						xmlDoc.Load(fileName);
					}
					catch(System.Xml.XmlException ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("ERROR", "XMLProcessing.getInEntries", "ECLogger.Client.log.XMLProcessing11", new string[] { fileName });
							ECLogger.logClient("DEBUG", "XMLProcessing.getInEntries", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
						}
						return null;
					}

					try
					{
						string parameters = "";
						if(document_nr!=null && document_nr.Length>0)
							parameters=parameters+"[document-number="+xpathLiteral(document_nr)+"]";
						else if(document_date!=null && document_date.Length>0)
							parameters=parameters+"[document-date="+xpathLiteral(document_date)+"]";
						XmlNodeList items = xmlDoc.SelectNodes("/mailbox-response/document-info"+parameters);
						lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getInEntries", "ECLogger.Client.log.XMLProcessing17", new string[] {items.Count.ToString()}); }
						if(items.Count==0) return null;	

						// Columns: 0 document-type, 1 partner-iln, 2 document-version, 3
						// document-standard, 4 document-test, 5 document-number, 6 document-date,
						// 7 document-status, 8 document-control-number, 9 receive-date, 10
						// tracking-id, 11 file-name.
						string[,] getInTable = new string[items.Count,12];
						for(int i=0; i<items.Count; i++)
						{
							XmlNode xn = items[i];
							getInTable[i,0] = xn.SelectSingleNode("document-type").InnerText;
							getInTable[i,1] = xn.SelectSingleNode("partner-iln").InnerText;
							getInTable[i,2] = xn.SelectSingleNode("document-version").InnerText;
							getInTable[i,3] = xn.SelectSingleNode("document-standard").InnerText;
							getInTable[i,4] = xn.SelectSingleNode("document-test").InnerText;
							getInTable[i,5] = xn.SelectSingleNode("document-number").InnerText;
							getInTable[i,6] = xn.SelectSingleNode("document-date").InnerText;
							getInTable[i,7] = xn.SelectSingleNode("document-status").InnerText;
							getInTable[i,8] = xn.SelectSingleNode("document-control-number").InnerText;
							getInTable[i,9] = xn.SelectSingleNode("receive-date").InnerText;
							getInTable[i,10] = xn.SelectSingleNode("tracking-id").InnerText;
							getInTable[i,11] = xn.SelectSingleNode("file-name").InnerText;
						}
						lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getInEntries", "ECLogger.Client.log.XMLProcessing14", new string[] { fileName }); }
						items = null;
						xmlDoc = null;
						return getInTable;
					}
					catch(System.Threading.ThreadAbortException ex)
					{
						lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "DataForm.getInEntries", "ECLogger.Client.log.XMLProcessing21", new string[] {ex.Message}); }
						xmlDoc=null;
						return null;
					}
					catch(Exception ex)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("WARNING", "XMLProcessing.getInEntries", "ECLogger.Client.log.XMLProcessing20", new string[] { fileName });
							ECLogger.logClient("DEBUG", "XMLProcessing.getInEntries", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
						}
						xmlDoc = null;
						return null;
					}
				}
			}
		}




		/// <summary>
		/// Searches every archive file for the status list named fileName and returns the matches
		/// from all of them as one 14-column table in the getOutEntries layout, or null when
		/// nothing matches. Files come from util.getDirListing under relations_basePath\archiwum,
		/// using the prefix derived from fileName as in the upgrade methods, and are read in
		/// listing order. A file that fails to parse or read is logged and skipped. Each filter
		/// applies only when its flag is set, and an item must pass every active filter.
		/// </summary>
		public static string[,] getOutEntriesFromArchive(string fileName, bool nr, bool date, bool sendReceive, string docNr, string docDateFrom, string docDateTo, string docSendReceiveDateFrom, string docSendReceiveDateTo)
		{
			string[,] allArchs=null;
			string shortFileName=null;
			string archFile=null;
			System.Collections.ArrayList result=new System.Collections.ArrayList();
			string[,] result2=null;


			lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing1", new string[] {fileName}); }
			if(fileName==null || fileName.Length==0)
			{
				lock(typeof(ECLogger)) { ECLogger.logClient("ERROR", "XMLProcessing.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing2", null); }
				return null;
			}
			else
			{
				try
				{
					// The prefix is the util.removePath result without its last four characters. A
					// result shorter than four characters makes Substring throw, and the method
					// then returns null.
					shortFileName = util.removePath(fileName, SharedData.relations_basePath);
					shortFileName = shortFileName.Substring(0, shortFileName.Length - 4);
				}
				catch (Exception ex)
				{
					lock(typeof(ECLogger)) { ECLogger.logClient("ERROR", "XMLProcessing.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing22", null); }
					shortFileName = null;
					return null;
				}

				// Column 0 of the listing holds file names that are joined to the archiwum folder
				// when each file is loaded.
				allArchs=util.getDirListing(SharedData.relations_basePath+@"\archiwum", shortFileName+"_");
				if(allArchs==null || allArchs.Length == 0)
				{
					lock(typeof(ECLogger)) { ECLogger.logClient("WARNING", "XMLProcessing.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing23", new string[] {SharedData.relations_basePath,shortFileName}); }
					return null;
				}
				else
				{
					for(int archNumber=0; archNumber<allArchs.GetLength(0); archNumber++)
					{
						archFile=allArchs[archNumber,0];

						XmlDataDocument xmlDoc = new XmlDataDocument();
						xmlDoc.XmlResolver = null;
						try
						{
							xmlDoc.Load(SharedData.relations_basePath+@"\archiwum"+@"\"+archFile);
						}
						catch(System.Xml.XmlException ex)
						{
							lock(typeof(ECLogger))
							{
								ECLogger.logClient("ERROR", "XMLProcessing.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing11", new string[] { archFile });
								ECLogger.logClient("DEBUG", "XMLProcessing.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
							}
							// After a parse failure xmlDoc is null, so the SelectNodes call below
							// throws. The general catch then logs the file and moves on to the
							// next one.
							xmlDoc = null;
						}

						try
						{
							// A missing child element stops only the current file. Matches already
							// added from earlier items of that file stay in the result.
							XmlNodeList items = xmlDoc.SelectNodes("/document-status-response/document-status-item");
							lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing24", new string[] {items.Count.ToString(), archFile}); }
	
							for(int i=0; i<items.Count; i++)
							{
								XmlNode xn = items[i];
								bool b=true;
								// The number filter is a substring match via IndexOf(string),
								// which is case-sensitive and culture-aware. It is ignored when
								// docNr is null or empty, even if nr is set. For example, docNr 12
								// matches the numbers 12, 312 and 1200.
								if(nr && docNr!=null && docNr.Length>0)
								{
									string dNr = xn.SelectSingleNode("document-number").InnerText;
									if(dNr.IndexOf(docNr)<0)
										b=false;
								}
								// Date filters are inclusive string ranges: an item is dropped
								// when its value sorts before the From bound or after the To bound
								// under culture-aware String.Compare. Values and bounds must share
								// one layout for the range to follow time order.
								if(date)
								{
									string dDate = xn.SelectSingleNode("document-date").InnerText;
									if(String.Compare(dDate, docDateFrom) < 0)
										b=false;
									else if(String.Compare(dDate, docDateTo) > 0)
										b=false;
								}
								// For status items, the send/receive filter checks
								// submission-date.
								if(sendReceive)
								{
									string dDate = xn.SelectSingleNode("submission-date").InnerText;
									if(String.Compare(dDate, docSendReceiveDateFrom) < 0)
										b=false;
									else if(String.Compare(dDate, docSendReceiveDateTo) > 0)
										b=false;
								}

								if(b)
								{
									string[] temp = new string[14];
									temp[0] = xn.SelectSingleNode("document-type").InnerText;
									temp[1] = xn.SelectSingleNode("partner-iln").InnerText;
									temp[2] = xn.SelectSingleNode("document-version").InnerText;
									temp[3] = xn.SelectSingleNode("document-standard").InnerText;
									temp[4] = xn.SelectSingleNode("document-test").InnerText;
									temp[5] = xn.SelectSingleNode("document-number").InnerText;
									temp[6] = xn.SelectSingleNode("document-date").InnerText;
									temp[7] = xn.SelectSingleNode("document-status").InnerText;
									temp[8] = xn.SelectSingleNode("document-status-description").InnerText;
									temp[9] = xn.SelectSingleNode("submission-date").InnerText;
									temp[10] = xn.SelectSingleNode("submission-handle").InnerText;
									temp[11] = xn.SelectSingleNode("control-number").InnerText;
									temp[12] = xn.SelectSingleNode("tracking-id").InnerText;
									temp[13] = xn.SelectSingleNode("document-status-date").InnerText;
									result.Add(temp);
								}
							}
							lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing25", new string[] {archFile, result.Count.ToString()}); }
							xmlDoc=null;
							items = null;
						}
						catch(System.Threading.ThreadAbortException ex)
						{
							lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "DataForm.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing21", new string[] {ex.Message}); }
							xmlDoc=null;
						}
						catch(Exception ex)
						{
							lock(typeof(ECLogger))
							{
								ECLogger.logClient("WARNING", "XMLProcessing.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing15", new string[] { archFile });
								ECLogger.logClient("DEBUG", "XMLProcessing.getOutEntriesFromArchive", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
							}
							xmlDoc = null;
						}
					}

					if(result.Count==0) return null;

					// Matches from all files are copied into one array, ordered by file and then
					// by item position.
					result2=new string[result.Count, 14];
					for(int i=0; i<result.Count; i++)
					{
						for(int j=0; j<14; j++)
							result2[i,j]=((string[])result[i])[j];
					}
					return result2;
				}
			}
		}







		/// <summary>
		/// Received-document counterpart of getOutEntriesFromArchive, reading mailbox-response
		/// archives and returning rows in the 12-column getInEntries layout. The send/receive
		/// filter checks receive-date. file-name is required, so an item without it stops
		/// processing of that file, while matches already added from it remain.
		/// </summary>
		public static string[,] getInEntriesFromArchive(string fileName, bool nr, bool date, bool sendReceive, string docNr, string docDateFrom, string docDateTo, string docSendReceiveDateFrom, string docSendReceiveDateTo)
		{
			string[,] allArchs=null;
			string shortFileName=null;
			string archFile=null;
			System.Collections.ArrayList result=new System.Collections.ArrayList();
			string[,] result2=null;

			lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing1", new string[] { fileName }); }
			if(fileName==null || fileName.Length==0)
			{
				lock(typeof(ECLogger)) { ECLogger.logClient("ERROR", "XMLProcessing.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing2", null); }
				return null;
			}
			else
			{
				try
				{
					shortFileName = util.removePath(fileName, SharedData.relations_basePath);
					shortFileName = shortFileName.Substring(0, shortFileName.Length - 4);
				}
				catch (Exception ex)
				{
					lock(typeof(ECLogger)) { ECLogger.logClient("ERROR", "XMLProcessing.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing22", null); }
					shortFileName = null;
					return null;
				}

				allArchs=util.getDirListing(SharedData.relations_basePath+@"\archiwum", shortFileName+"_");
				if(allArchs==null || allArchs.Length == 0)
				{
					lock(typeof(ECLogger)) { ECLogger.logClient("WARNING", "XMLProcessing.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing23", new string[] { SharedData.relations_basePath, shortFileName }); }
					return null;
				}
				else
				{
					for(int archNumber=0; archNumber<allArchs.GetLength(0); archNumber++)
					{
						archFile=allArchs[archNumber,0];

						XmlDataDocument xmlDoc = new XmlDataDocument();
						xmlDoc.XmlResolver = null;
						try
						{
							xmlDoc.Load(SharedData.relations_basePath+@"\archiwum"+@"\"+archFile);
						}
						catch(System.Xml.XmlException ex)
						{
							lock(typeof(ECLogger))
							{
								ECLogger.logClient("ERROR", "XMLProcessing.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing11", new string[] { archFile });
								ECLogger.logClient("DEBUG", "XMLProcessing.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
							}
							xmlDoc = null;
						}

						try
						{
							XmlNodeList items = xmlDoc.SelectNodes("/mailbox-response/document-info");
							lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing24", new string[] {items.Count.ToString(), archFile}); }
	
							for(int i=0; i<items.Count; i++)
							{
								XmlNode xn = items[i];
								bool b=true;
								if(nr && docNr!=null && docNr.Length>0)
								{
									string dNr = xn.SelectSingleNode("document-number").InnerText;
									if(dNr.IndexOf(docNr)<0)
										b=false;
								}
								if(date)
								{
									string dDate = xn.SelectSingleNode("document-date").InnerText;
									if(String.Compare(dDate, docDateFrom) < 0)
										b=false;
									else if(String.Compare(dDate, docDateTo) > 0)
										b=false;
								}
								if(sendReceive)
								{
									// For received items, the send/receive filter checks
									// receive-date instead of submission-date.
									string dDate = xn.SelectSingleNode("receive-date").InnerText;							
									if(String.Compare(dDate, docSendReceiveDateFrom) < 0)
										b=false;
									else if(String.Compare(dDate, docSendReceiveDateTo) > 0)
										b=false;
								}

								if(b)
								{
									string[] temp = new string[12];
									
									temp[0] = xn.SelectSingleNode("document-type").InnerText;
									temp[1] = xn.SelectSingleNode("partner-iln").InnerText;
									temp[2] = xn.SelectSingleNode("document-version").InnerText;
									temp[3] = xn.SelectSingleNode("document-standard").InnerText;
									temp[4] = xn.SelectSingleNode("document-test").InnerText;
									temp[5] = xn.SelectSingleNode("document-number").InnerText;
									temp[6] = xn.SelectSingleNode("document-date").InnerText;
									temp[7] = xn.SelectSingleNode("document-status").InnerText;
									temp[8] = xn.SelectSingleNode("document-control-number").InnerText;
									temp[9] = xn.SelectSingleNode("receive-date").InnerText;
									temp[10] = xn.SelectSingleNode("tracking-id").InnerText;
									temp[11] = xn.SelectSingleNode("file-name").InnerText;
									result.Add(temp);
								}
							}
							lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "XMLProcessing.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing25", new string[] {archFile, result.Count.ToString()}); }
							xmlDoc=null;
							items = null;
						}
						catch(System.Threading.ThreadAbortException ex)
						{
							lock(typeof(ECLogger)) { ECLogger.logClient("DEBUG", "DataForm.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing19", new string[] {ex.Message}); }
							xmlDoc=null;
						}
						catch(Exception ex)
						{
							lock(typeof(ECLogger))
							{
								ECLogger.logClient("WARNING", "XMLProcessing.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing20", new string[] { archFile });
								ECLogger.logClient("DEBUG", "XMLProcessing.getInEntriesFromArchive", "ECLogger.Client.log.XMLProcessing6", new string[] {ex.Message, ex.StackTrace});
							}
							xmlDoc = null;
						}
					}

					if(result.Count==0) return null;

					// As with the status archive search, the rows are ordered by file and then by
					// item position.
					result2=new string[result.Count, 12];
					for(int i=0; i<result.Count; i++)
					{
						for(int j=0; j<12; j++)
							result2[i,j]=((string[])result[i])[j];
					}
					return result2;
				}
			}
		}

	}
}
