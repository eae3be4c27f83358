using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;

namespace TalbeNix
{
	/// <summary>
	/// The exchange worker of the service. starterThread keeps the schedule and sets SharedData.goWorker when a run
	/// is due; startWorker waits for goWorker and then runs one exchange pass with the EDI web service: relations,
	/// sending, statuses, mailbox and receiving.
	/// </summary>
	public class Worker
	{
		// Res of every answer of the EDI web service: OK done, AUTH wrong login or password, INVALID document or
		// relation refused, NOTFOUND no document with that tracking id (stubs/EdiService says the same).
		private const string ResOK = "OK";
		private const string ResAuth = "AUTH";
		private const string ResInvalid = "INVALID";
		// the document status of new documents in the mailbox, and of received ones
		private const string statusNew = "N";
		private const string statusReceived = "R";
		// status rows asked for in one call
		private const int pageSize = 100;

		private EDIWebService ws = null;
		private bool errorsOccured;
		// received documents whose status change failed: their status change is retried in the next passes
		private ArrayList statusesToChange = new ArrayList();

		private class AuthorisationException : Exception
		{
		}

		public Worker()
		{
		}

		/// <summary>
		/// Sets goWorker whenever the scheduler's next running time has come, and computes that time anew when the
		/// settings changed (a settings reload or a run-now). Does not return.
		/// </summary>
		public void starterThread()
		{
			SharedData.scheduler_changedSettings = true;
			while (true)
			{
				if (SharedData.scheduler_changedSettings)
				{
					SharedData.scheduler_changedSettings = false;
					DateTime last = SharedData.lastRunningTime > SharedData.lastRunningTimeWithSuccess ? SharedData.lastRunningTime : SharedData.lastRunningTimeWithSuccess;
					SharedData.nextRunningTime = getNextRunningTime(DateTime.Now, last);
					lock (typeof(ECLogger))
						ECLogger.logActivities("DEBUG", "Worker.starterThread", "ECLogger.Activities.log.Worker1", new string[] { SharedData.nextRunningTime.ToString("yyyy-MM-dd HH:mm:ss") });
				}
				if (SharedData.scheduler_active && SharedData.nextRunningTime.Year != 1900 && DateTime.Now >= SharedData.nextRunningTime)
				{
					SharedData.goWorker = true;
					SharedData.nextRunningTime = getNextRunningTime(DateTime.Now, DateTime.Now);
				}
				Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// The next running time after now, for the scheduler's mode: daily at H:M; every H hours M minutes after the
		/// last run (at once when that is past); timer: from hour hoursFrom to hoursTo every interval hours, at each
		/// checked minute mark. Year 1900 (never) when the scheduler is off or the timer has no minute mark.
		/// </summary>
		private static DateTime getNextRunningTime(DateTime now, DateTime last)
		{
			DateTime next = SharedData.ZeroDate;
			if (!SharedData.scheduler_active || SharedData.scheduler_runningMode == null)
				return next;
			DateTime today = now.Date;
			if (SharedData.scheduler_runningMode.Equals("daily"))
			{
				next = today.AddHours(SharedData.scheduler_runningTimeH).AddMinutes(SharedData.scheduler_runningTimeM);
				if (next <= now)
					next = next.AddDays(1);
			}
			else if (SharedData.scheduler_runningMode.Equals("interval"))
			{
				TimeSpan every = new TimeSpan(SharedData.scheduler_runningTimeH, SharedData.scheduler_runningTimeM, 0);
				if (every.Ticks == 0)
					every = new TimeSpan(0, 1, 0);
				next = last.Year == 1900 ? now : last.Add(every);
				if (next < now)
					next = now;
			}
			else if (SharedData.scheduler_runningMode.Equals("timer") && SharedData.timerConfig != null)
			{
				TimerConfig tc = SharedData.timerConfig;
				bool[] marked = { tc.cbMinutes1, tc.cbMinutes2, tc.cbMinutes3, tc.cbMinutes4, tc.cbMinutes5, tc.cbMinutes6 };
				int[] minutes = { tc.tbMinutes1, tc.tbMinutes2, tc.tbMinutes3, tc.tbMinutes4, tc.tbMinutes5, tc.tbMinutes6 };
				int step = tc.interval < 1 ? 1 : tc.interval;
				// hours from hoursFrom to hoursTo, past midnight when hoursTo is the smaller
				int span = (tc.hoursTo - tc.hoursFrom + 24) % 24;
				for (int day = -1; day <= 1; day++)
					for (int h = 0; h <= span; h += step)
						for (int m = 0; m < 6; m++)
						{
							DateTime t = today.AddDays(day).AddHours(tc.hoursFrom + h).AddMinutes(minutes[m]);
							if (marked[m] && t > now && (next.Year == 1900 || t < next))
								next = t;
						}
			}
			return next;
		}

		/// <summary>
		/// Runs an exchange pass each time goWorker is set. Does not return.
		/// </summary>
		public void startWorker()
		{
			while (true)
			{
				if (SharedData.goWorker)
				{
					SharedData.goWorker = false;
					exchange();
				}
				Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// One exchange pass. Ends in "Waiting for task", or in "Authorisation error" (the service refused the login;
		/// no pass runs until the password is changed), "Communication error" (the service did not answer) or
		/// "Errors occurred" (some step failed; the rest of the pass went on).
		/// </summary>
		private void exchange()
		{
			if (SharedData.actualState.Equals(SharedData.stateAuthorizeError))
			{
				lock (typeof(ECLogger))
					ECLogger.logErrors("WARNING", "Worker.exchange", "ECLogger.Error.log.Worker1", null);
				return;
			}
			SharedData.lastRunningTime = DateTime.Now;
			errorsOccured = false;
			lock (typeof(ECLogger))
				ECLogger.logActivities("INFO", "Worker.exchange", "ECLogger.Activities.log.Worker2", null);
			try
			{
				SharedData.actualState = SharedData.stateCheckURL;
				ws = new EDIWebService();

				SharedData.actualState = SharedData.stateAuthorize;
				string[,] rel = readRelations();

				SharedData.actualState = SharedData.stateSendDoc;
				for (int i = 0; i < rel.GetLength(0); i++)
					if (String.Compare(rel[i, 2], "OUT", true) == 0 && String.Compare(rel[i, 11], "true", true) != 0)
						sendDocuments(rel, i);

				SharedData.actualState = SharedData.stateRecvStat;
				for (int i = 0; i < rel.GetLength(0); i++)
					if (String.Compare(rel[i, 2], "OUT", true) == 0)
						getStatuses(rel, i);

				for (int i = 0; i < rel.GetLength(0); i++)
					if (String.Compare(rel[i, 2], "IN", true) == 0)
						receiveDocuments(rel, i);

				if (!errorsOccured)
				{
					SharedData.lastRunningTimeWithSuccess = SharedData.lastRunningTime;
					SharedData.saveLastRunningTimeToConfig();
				}
				deleteOldFiles(rel);
				SharedData.actualState = errorsOccured ? SharedData.stateErrorsOccured : SharedData.stateRunning;
				lock (typeof(ECLogger))
					ECLogger.logActivities("INFO", "Worker.exchange", "ECLogger.Activities.log.Worker3", new string[] { SharedData.actualState });
			}
			catch (AuthorisationException)
			{
				SharedData.actualState = SharedData.stateAuthorizeError;
				lock (typeof(ECLogger))
					ECLogger.logErrors("ERROR", "Worker.exchange", "ECLogger.Error.log.Worker2", new string[] { SharedData.authorization_EDIWebServiceURL });
			}
			catch (WebException e)
			{
				SharedData.actualState = SharedData.stateCommunicationError;
				lock (typeof(ECLogger))
				{
					ECLogger.logErrors("ERROR", "Worker.exchange", "ECLogger.Error.log.Worker3", new string[] { SharedData.authorization_EDIWebServiceURL, e.Message });
					ECLogger.logErrors("DEBUG", "Worker.exchange", "ECLogger.Error.log.Worker4", new string[] { e.Message, e.StackTrace });
				}
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception e)
			{
				SharedData.actualState = SharedData.stateErrorsOccured;
				lock (typeof(ECLogger))
				{
					ECLogger.logErrors("ERROR", "Worker.exchange", "ECLogger.Error.log.Worker5", new string[] { e.Message });
					ECLogger.logErrors("DEBUG", "Worker.exchange", "ECLogger.Error.log.Worker4", new string[] { e.Message, e.StackTrace });
				}
			}
		}

		/// <summary>
		/// The relations of the login: saved as basePath\rel.xml, written to the registry, settings reloaded. Rows of
		/// XMLProcessing.getRelationsTable: 0 id, 1 folder, 2 direction, 3 partner, 4 type, 5 version, 6 standard,
		/// 7 test, 11 blocked, 12 encoding, 13 line ending.
		/// </summary>
		private string[,] readRelations()
		{
			RetRes r = answer(ws.Relationships(SharedData.authorization_loginID, SharedData.authorization_pass, SharedData.ServiceTimeout), "Relationships");
			string relFile = SharedData.relations_basePath + @"\rel.xml";
			if (r.Res != ResOK || !util.createDirectories(SharedData.relations_basePath, true) || !util.saveFile(relFile, r.Cnt))
				throw new Exception(relFile);
			string[,] rel = XMLProcessing.getRelationsTable(relFile);
			if (rel == null || !WorkerConfig.saveRelations(rel))
				throw new Exception(relFile);
			SharedData.readConfigFile();
			lock (typeof(ECLogger))
				ECLogger.logActivities("INFO", "Worker.readRelations", "ECLogger.Activities.log.Worker4", new string[] { rel.GetLength(0).ToString() });
			return rel;
		}

		/// <summary>
		/// Sends every file of an OUT relation's folder and moves it into the folder's archive under its tracking id.
		/// Empty files, files that cannot be read and documents the service refuses go to BadDocuments.
		/// </summary>
		private void sendDocuments(string[,] rel, int i)
		{
			string folder = rel[i, 1];
			util.createDirectories(folder, false);
			foreach (string file in Directory.GetFiles(folder))
			{
				string name = Path.GetFileName(file);
				string content = null;
				if (new FileInfo(file).Length >= SharedData.emptyFileLength)
					content = util.readFile(file, rel[i, 12], rel[i, 6], util.stringToInt(rel[i, 13]));
				RetRes r = null;
				if (content != null)
					r = answer(ws.Send(SharedData.authorization_loginID, SharedData.authorization_pass, rel[i, 3], rel[i, 4], rel[i, 5], rel[i, 6], rel[i, 7],
						util.getRandomControlNumber(), content, SharedData.ServiceTimeout), "Send");
				if (content == null || r.Res == ResInvalid)
				{
					util.moveFile(file, folder + SharedData.errorFolderName + @"\" + name, folder + SharedData.errorFolderName);
					lock (typeof(ECLogger))
						ECLogger.logErrors("WARNING", "Worker.sendDocuments", "ECLogger.Error.log.Worker6", new string[] { file, folder + SharedData.errorFolderName });
				}
				else if (r.Res == ResOK && util.moveFileToArchive(folder, name, r.Cnt))
				{
					lock (typeof(ECLogger))
						ECLogger.logActivities("INFO", "Worker.sendDocuments", "ECLogger.Activities.log.Worker5", new string[] { file, r.Cnt });
				}
				else
					errorsOccured = true;
			}
		}

		/// <summary>
		/// Merges the statuses of the last GetStatusesFromDays days of an OUT relation into its list
		/// basePath\OUT_type_id.xml (and the list's archive); adds them to the day's statistics when they are on.
		/// </summary>
		private void getStatuses(string[,] rel, int i)
		{
			string[,] tab = null;
			string dateTo = DateTime.Now.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
			string dateFrom = DateTime.Now.AddDays(-Math.Max(SharedData.GetStatusesFromDays, 1)).ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
			int count = pageSize;
			for (int item = 1; count == pageSize; item += pageSize)
			{
				RetRes r = answer(ws.ListPBEx(SharedData.authorization_loginID, SharedData.authorization_pass, rel[i, 3], rel[i, 4], rel[i, 5], rel[i, 6], rel[i, 7],
					dateFrom, dateTo, item.ToString(), (item + pageSize - 1).ToString(), "document-status-date", SharedData.ServiceTimeout), "ListPBEx");
				count = r.Res == ResOK ? XMLProcessing.addStatusesToTmpList(r.Cnt, ref tab) : -1;
				if (count < 0)
				{
					errorsOccured = true;
					return;
				}
			}
			string list = listFileName(rel, i);
			string newList = util.getRandomFileName(SharedData.relations_basePath + @"\temp\");
			if (!XMLProcessing.upgradeStatusesList(tab, list, newList) || !util.createBackupFiles(SharedData.relations_basePath, Path.GetFileName(list)) || !util.moveFile(newList, list))
				errorsOccured = true;
			if (tab != null && SharedData.generate_stats != 0)
			{
				ArrayList stats;
				string statsName;
				if (StatusItem.loadFile(SharedData.relations_basePath + @"\", out stats, out statsName))
					StatusItem.mergeStatuses(SharedData.relations_basePath + @"\", stats, tab, statsName);
			}
		}

		/// <summary>
		/// Receives the new documents of an IN relation: each is saved through the folder's buffer into the folder,
		/// with a copy in the folder's archive, its status is changed to received on the service, and the received
		/// documents are merged into the relation's list basePath\IN_type_id.xml.
		/// </summary>
		private void receiveDocuments(string[,] rel, int i)
		{
			string folder = rel[i, 1];
			SharedData.actualState = SharedData.stateRecvList;
			RetRes r = answer(ws.ListMB(SharedData.authorization_loginID, SharedData.authorization_pass, rel[i, 3], rel[i, 4], rel[i, 5], rel[i, 6], rel[i, 7],
				statusNew, SharedData.ServiceTimeout), "ListMB");
			string[,] docs = r.Res == ResOK ? XMLProcessing.getMailboxResponseTable(rel[i, 0], folder, r.Cnt, SharedData.fileNameFormat) : null;
			if (docs == null || !util.createDirectories(folder, false, true))
			{
				errorsOccured = true;
				return;
			}
			SharedData.actualState = SharedData.stateRecvDoc;
			ArrayList received = new ArrayList();
			for (int d = 0; d < docs.GetLength(0); d++)
			{
				ErrorStatus status = new ErrorStatus(rel[i, 0], docs[d, 11], docs[d, 1], rel[i, 3]);
				if (statusesToChange.Contains(status))
					status = (ErrorStatus)statusesToChange[statusesToChange.IndexOf(status)];
				else
				{
					RetRes doc = answer(ws.Receive(SharedData.authorization_loginID, SharedData.authorization_pass, rel[i, 3], rel[i, 4], docs[d, 1], rel[i, 6], "",
						SharedData.ServiceTimeout), "Receive");
					string name = docs[d, 11];
					int endlines = util.stringToInt(rel[i, 13]);
					if (doc.Res != ResOK || !util.saveFile(folder + @"\buffer\" + name, doc.Cnt, rel[i, 12], rel[i, 6], endlines)
						|| !util.moveFileToArchiveEx(folder + @"\archiwum\" + name.Substring(0, 7), name, doc.Cnt, rel[i, 12], rel[i, 6], endlines)
						|| !util.moveFileToArchiveEx2(folder, folder + @"\buffer\" + name, name))
					{
						errorsOccured = true;
						lock (typeof(ECLogger))
							ECLogger.logErrors("ERROR", "Worker.receiveDocuments", "ECLogger.Error.log.Worker7", new string[] { docs[d, 1], folder + @"\" + name });
						continue;
					}
					received.Add(d);
					lock (typeof(ECLogger))
						ECLogger.logActivities("INFO", "Worker.receiveDocuments", "ECLogger.Activities.log.Worker6", new string[] { docs[d, 1], folder + @"\" + name });
				}
				if (answer(ws.ChangeDocumentStatus(SharedData.authorization_loginID, SharedData.authorization_pass, docs[d, 1], statusReceived), "ChangeDocumentStatus").Res == ResOK)
					statusesToChange.Remove(status);
				else
				{
					errorsOccured = true;
					status.counter++;
					if (!statusesToChange.Contains(status))
						statusesToChange.Add(status);
					lock (typeof(ECLogger))
						ECLogger.logErrors("ERROR", "Worker.receiveDocuments", "ECLogger.Error.log.Worker8", new string[] { docs[d, 1], status.counter.ToString() });
				}
			}
			string list = listFileName(rel, i);
			if (received.Count == 0 && File.Exists(list))
				return;
			string[,] tab = new string[received.Count, 12];
			for (int d = 0; d < received.Count; d++)
				for (int c = 0; c < 12; c++)
					tab[d, c] = docs[(int)received[d], c];
			string newList = util.getRandomFileName(SharedData.relations_basePath + @"\temp\");
			if (!XMLProcessing.upgradeReceivedDocumentList(folder, tab, list, newList, 1, SharedData.fileNameFormat)
				|| !util.createBackupFiles(SharedData.relations_basePath, Path.GetFileName(list)) || !util.moveFile(newList, list))
				errorsOccured = true;
		}

		/// <summary>
		/// Deletes the archive months of the relation folders older than documentsDeleteAge months, and the statistics
		/// older than DeleteAdditionaStatusesDays days; 0 keeps them.
		/// </summary>
		private void deleteOldFiles(string[,] rel)
		{
			string oldestMonth = DateTime.Now.AddMonths(-SharedData.documentsDeleteAge).ToString("yyyy-MM", DateTimeFormatInfo.InvariantInfo);
			DateTime month;
			for (int i = 0; i < rel.GetLength(0) && SharedData.documentsDeleteAge > 0; i++)
				if (Directory.Exists(rel[i, 1] + @"\archiwum"))
					foreach (string dir in Directory.GetDirectories(rel[i, 1] + @"\archiwum"))
						if (DateTime.TryParseExact(Path.GetFileName(dir), "yyyy-MM", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out month)
							&& String.CompareOrdinal(Path.GetFileName(dir), oldestMonth) < 0)
							Directory.Delete(dir, true);
			if (SharedData.DeleteAdditionaStatusesDays > 0)
				foreach (string file in Directory.GetFiles(SharedData.relations_basePath, "Stats_*.xml"))
					if (File.GetLastWriteTime(file) < DateTime.Now.AddDays(-SharedData.DeleteAdditionaStatusesDays))
						File.Delete(file);
		}

		/// <summary>
		/// The list of a relation's documents, where the panel reads it: basePath\direction_type_id.xml.
		/// </summary>
		private static string listFileName(string[,] rel, int i)
		{
			return SharedData.relations_basePath + @"\" + rel[i, 2] + "_" + rel[i, 4] + "_" + rel[i, 0] + ".xml";
		}

		/// <summary>
		/// Logs the answer; a refused login ends the pass with "Authorisation error".
		/// </summary>
		private static RetRes answer(RetRes r, string operation)
		{
			lock (typeof(ECLogger))
				ECLogger.logActivities("DEBUG", "Worker.answer", "ECLogger.Activities.log.Worker7", new string[] { operation, r.Res });
			if (r.Res == ResAuth)
				throw new AuthorisationException();
			if (r.Res != ResOK)
				lock (typeof(ECLogger))
					ECLogger.logErrors("WARNING", "Worker.answer", "ECLogger.Error.log.Worker9", new string[] { operation, r.Res });
			return r;
		}
	}
}
