/*
 * Collects messages into a queue and mails them in batches, as rows of one HTML table, from a
 * single background thread. createInstance builds one shared instance, and its constructor starts
 * the worker. addMessage and clearMessages change the queue under a lock on it, while the worker
 * drains the whole queue into alternating-style rows and sends one mail over SMTP, with up to
 * three attempts, sleeping 10 seconds between passes. Server, sender, recipient and login settings
 * are read from ECLogger on every attempt, and StopMailer ends the worker loop after its current
 * pass.
 */
namespace TalbeNix
{
  using System;
  using System.Collections;
  using System.Threading;

  using System.Web.Mail;
  using System.Text;

  public sealed class MailerThread
    {
      /// <summary>
      /// Send attempts per batch. After this many failures, spaced 10 seconds apart, the batch is
      /// dropped, because its messages were already removed from the queue.
      /// </summary>
      static private int retries = 3;

      /// <summary>
      /// Shared instance; null until the first createInstance call.
      /// </summary>
      static private MailerThread mt = null;
      /// <summary>
      /// Returns the shared instance, creating and starting it on the first call. p_rm is used only
      /// by that first call and ignored afterwards.
      /// </summary>
      static public MailerThread createInstance(CustomResourcesLib p_rm)
      {
          if (mt == null)
              mt = new MailerThread(p_rm);
          return mt;
      }

      /// <summary>
      /// Pending message strings. Additions, clearing and draining all lock on this list.
      /// </summary>
      private ArrayList queue;
      /// <summary>
      /// Loop flag for the worker. startSender sets it, StopMailer clears it, and the worker checks
      /// it once per pass.
      /// </summary>
      private bool go = false;
      private Thread worker = null;
      
      /// <summary>
      /// Resource source for the localized column headings of the mail table.
      /// </summary>
      CustomResourcesLib rm = null;
      
      /// <summary>
      /// The queue is created before startSender because the worker thread reads it as soon as it
      /// starts.
      /// </summary>
      private MailerThread(CustomResourcesLib p_rm)
      {
          rm = p_rm;
          queue = new ArrayList();
          startSender();
      }

      /// <summary>
      /// Does nothing while go is already true. Otherwise it aborts any still-running worker and
      /// starts a new background thread, which does not keep the process alive. Returns true in
      /// every case.
      /// </summary>
      private bool startSender()
      {
          if (!go)
          {
              go = true;
              if(worker != null && worker.IsAlive)
              {
                  try
                  {
                      worker.Abort();
                  }
                  catch
                  {
                  }
                  worker = null;
              }
              worker = new Thread( new ThreadStart(senderThread) );
              worker.IsBackground = true;
              worker.Start();
          }
          return true;
      }
      
      /// <summary>
      /// Worker loop. Each pass either drains and mails the queue or just sleeps. Failures inside a
      /// pass are logged and the loop continues, so the thread ends only when go turns false or the
      /// thread is aborted.
      /// </summary>
      private void senderThread()
      {
          string content="";
          bool done;
          int i;

          try
          {
              while(go)
              {
                  try
                  {
                      i=0;
                      content = "";
                      done = false;
                      if (queue.Count > 0)
                      {
                          try
                          {
                              lock(queue)
                              {
                                  // Row classes alternate, so three queued messages become rows
                                  // styled td1, td2 and td1, matching the two styles defined in
                                  // the mail head.
                                  int tch=1;
                                  // Each message is placed between tr tags as raw HTML, so it
                                  // should supply the row's cells for the four header columns.
                                  foreach(string item in queue)
                                  {
                                      content = content +  "<tr class=\"td" + tch + "\">" + item + "</tr>";

                                      if(tch==1)
                                          tch=2;
                                      else
                                          tch=1;
                                  }
                              
                                  // Clearing inside the same lock means a message added during the
                                  // drain waits for the next pass instead of being lost or mailed
                                  // twice.
                                  queue.Clear();
                              }
                          }
                          catch(ThreadAbortException ex)
                          {
                              // Thread aborts are rethrown so they reach the outermost handler,
                              // which logs the shutdown.
                              throw(ex);
                          }
                          catch
                          {
                              ECLogger.logErrors("WARNING","MailerThread","MailerThread.senderThread1",null);
                          }

                          if(content != null && content.Length>0)
                          {                              

                              // done ends the attempts after the first successful send; otherwise
                              // the loop stops after retries failures.
                              while(!done && i < retries)
                              {
                                  try
                                  {
                      
                                      bool p_mailalerts_Auth = ECLogger.logger_mailalerts_Auth;
                                      string p_mailalerts_login = ECLogger.logger_mailalerts_login;
                                      string p_mailalerts_pass = ECLogger.logger_mailalerts_pass;
                                      
                                      // SmtpMail.SmtpServer is static and process-wide, so it is
                                      // set again before every attempt to pick up changed
                                      // settings.
                                      // The server setting may name a port: "host:port".
                                      string[] server = ECLogger.logger_mailalerts_smtpserver.Split(':');
                                      // Only the host part goes into SmtpServer. With a colon in
                                      // the setting, the text after it lands in server[1] and
                                      // becomes the port field below.
                                      SmtpMail.SmtpServer = server[0];
                                      MailMessage mail = new MailMessage();
                                      mail = new MailMessage();
                                      mail.From = ECLogger.logger_mailalerts_from;
                                      mail.To = ECLogger.logger_mailalerts_to;
                      
                                      mail.Subject = "MELRENEX Connector: Error notifications.";
                                      // HTML format is needed for the table and the td1/td2 style
                                      // classes to render.
                                      mail.BodyFormat = System.Web.Mail.MailFormat.Html;
                                      // Column headings are looked up in the resources with
                                      // ECLogger.ci as the culture.
                                      mail.Body = "<html><HEAD>\n" +
                                          "<style type=\"text/css\">\n" +
                          
                                          " .td1 {color : #ffffff;" +
                                          "background-color : #ff8080;} \n" +
                          
                                          " .td2 {color : #ffffff;" +
                                          "background-color : #ff9090;} </style>" +
                                          " </HEAD><body>\n" + 
                                          "<table BORDER =\"1\">\n" + 
                                          " <tr background =\"red\"><th>" + rm.GetString("MailerThread.Date",ECLogger.ci) + "</th><th>" + rm.GetString("MailerThread.Level",ECLogger.ci) + "</th><th>" + rm.GetString("MailerThread.Source",ECLogger.ci) + "</th><th>" + rm.GetString("MailerThread.Message",ECLogger.ci) + "</th></tr>\n" + 
                                          content + 
                                          "</table></body></html>";
                                      
                                      // The port field is added only when the setting contained a
                                      // colon.
                                      if(server.Length > 1)
                                          mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", server[1]);
                                      // Authentication fields are added only when ECLogger enables
                                      // it, and they carry the login and password read at the
                                      // start of this attempt.
                                      if(p_mailalerts_Auth)
                                      {
                                          mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", "1");
                                          mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", p_mailalerts_login);
                                          mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", p_mailalerts_pass);
                                      }
                                      
                                      SmtpMail.Send(mail);
                                      // Set only after Send returns without throwing.
                                      done = true;
                                  }
                                  catch(ThreadAbortException ex)
                                  {
                                      throw(ex);
                                  }
                                  catch(Exception ex)
                                  {
                                      // A failed attempt is logged with the exception message and
                                      // followed by a 10 second wait before the next try.
                                      ECLogger.logErrors("WARNING","MailerThread","MailerThread.senderThread2",new string[]{ex.Message});
                                      i++;
                                      Thread.Sleep(10000);
                                  }
                              }
                              try
                              {
                              }
                              catch(Exception ex)
                              {
                                  ECLogger.logErrors("WARNING","MailerThread","MailerThread.senderDeleteHtmls",new string[]{ex.Message});
                              }
                          }
                          // After each batch the worker waits 10 seconds, so messages added in
                          // that time go out together in the next mail.
                          Thread.Sleep(10000);
                      }
                      else
                          Thread.Sleep(10000);
                  }
                  catch(ThreadAbortException ex)
                  {
                      throw(ex);
                  }
                  catch(Exception ex)
                  {
                      // Other errors in a pass are logged with the stack trace, and the loop
                      // continues after a 10 second pause.
                      ECLogger.logErrors("WARNING","MailerThread","MailerThread.senderThread3",new string[]{ex.Message,ex.StackTrace});
                      Thread.Sleep(10000);
                  }          
              }
          }
          catch(ThreadAbortException)
          {
              // An abort ends the thread and is logged at INFO level rather than as a warning.
              ECLogger.logErrors("INFO","MailerThread","MailerThread.senderThread5",null);
          }
          catch(Exception ex)
          {
              ECLogger.logErrors("WARNING","MailerThread","MailerThread.senderThread4",new string[]{ex.Message,ex.StackTrace});
          }
      }

      /// <summary>
      /// Empty or whitespace-only messages are ignored; a null message throws
      /// NullReferenceException from Trim.
      /// </summary>
      public void addMessage(string message)
      {
          bool p_mailalerts_Auth = ECLogger.logger_mailalerts_Auth;
          string p_mailalerts_login = ECLogger.logger_mailalerts_login;
          string p_mailalerts_pass = ECLogger.logger_mailalerts_pass;    
          if(message.Trim().CompareTo("") != 0)
          {
              // Locks the queue so the add cannot interleave with the worker's drain.
              lock(queue)
              {
                  queue.Add(message);
                  ECLogger.logErrors("DEBUG","MailerThread","MailerThread.addMessage1",new string[]{message});
              }
          }
      }

      /// <summary>
      /// Discards every pending message not yet drained. A batch the worker has already taken is
      /// still sent.
      /// </summary>
      public void clearMessages()
      {
          lock(queue)
          {
              queue.Clear();
          }
          ECLogger.logErrors("INFO","MailerThread","MailerThread.clearMessages2",null);
      }
    
      /// <summary>
      /// Clears go so the worker leaves its loop at the next check, after any current sleep or send
      /// attempts. In this class only the constructor calls startSender, so afterwards the instance
      /// keeps queueing messages without mailing them.
      /// </summary>
      public void StopMailer()
      {
          go = false;
      }
      /// <summary>
      /// Deletes from disk the file behind each attachment of p_mm; a message with no attachments
      /// deletes nothing.
      /// </summary>
      public void deleteHtmls(MailMessage p_mm)
      {
          foreach (MailAttachment ma in p_mm.Attachments)
              System.IO.File.Delete(ma.Filename);
      }
  }	
}
