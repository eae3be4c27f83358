/*
 * Runs a one-window Windows Forms step that migrates connector settings into the version 2
 * registry tree under HKEY_LOCAL_MACHINE. The constructor picks the UI culture from the registry,
 * localizes the controls, fills default settings and probes for earlier installs. button1_Click
 * then applies the migration the user chose and shows a summary, and a second click closes the
 * app. The read methods fill the form's fields, and writeParamsToRegister writes those fields out
 * while building the summary in textBox1. Most registry methods record failures in regError, which
 * callers show in a message box and then clear.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;
using System.Globalization;
using System.Collections;
using System.IO;
using System.Xml;
using System.Data;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;

namespace MELRENEXInstallation
{
    public class MELRENEXParamsMigrationMain : Form
    {
        /// <summary>
        /// Language code carried from readLangFromRegister to writeLangToRegister; starts as "pl".
        /// </summary>
        private string language="pl";
		private GroupBox groupBox1;
		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
		private GroupBox groupBox2;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label2;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private CustomResources rm = null;
		/// <summary>
		/// Last registry error, already localized; null or empty means none. It is set by the
		/// probe, read and write methods and cleared after it is shown.
		/// </summary>
		private string regError;
        /// <summary>
        /// Command-line arguments; if index 1 equals "APP", the closing click starts the updater.
        /// </summary>
        private string[] parammg;
		/// <summary>
		/// Both flags are set once in the constructor from the registry probes; when both are true,
		/// the version 2 branches win.
		/// </summary>
		private bool isEC2;
		private bool isEC1;
		private string ediWebServiceURL;
		private string pass;
		/// <summary>
		/// Scheduler settings written to the scheduler key; only readParamsOfMELRENEXConnector1
		/// replaces the constructor defaults.
		/// </summary>
		private bool scheduler_active;
		private string scheduler_runningMode;
		private string scheduler_runningTimeH;
		private string scheduler_runningTimeM;
		/// <summary>
		/// Base folder for relations; when migrating from version 1 it is also the root of the
		/// three log folders.
		/// </summary>
		private string relations_basePath;
		/// <summary>
		/// Relation map filled in pairs: "id0", "id1" and so on map to relation ids, and each
		/// relation id maps to its folder, so the entry count is twice the number of relations.
		/// </summary>
		private Hashtable rel;
		private string activitiesPath;
		private string errorsPath;
		private string clientPath;
		
		public MELRENEXParamsMigrationMain(string[] p)
		{
            InitializeComponent();

			CultureInfo ci = null;
			// Any failure here, including a missing Languages key or value, falls through to the
			// en-gb culture.
			try
			{
				RegistryKey rk = Registry.LocalMachine;
				rk = rk.OpenSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2\Languages");
				string lang = (string)rk.GetValue("Language");
				ci = new CultureInfo(lang,true);
				Thread.CurrentThread.CurrentUICulture = ci;
			}
			catch
			{
				ci = new CultureInfo("en-gb",true);
				Thread.CurrentThread.CurrentUICulture = ci;			
			}
			try
			{
				// Controls are localized here first, so the specific texts set in the branches
				// below override these generic keys; an exception leaves any remaining designer
				// texts in place.
				rm = new CustomResources();
				iterateThroughControls(this.Controls);
			}
			catch
			{
			}

			regError=null;
			parammg = p;
			// Defaults used when nothing is imported: an empty password, an inactive daily
			// scheduler at 0:15, and fixed base and log folders.
			ediWebServiceURL = "https://www.edi-platform.example/EdiWebService/EDIservice.asmx";
			pass = "";
			scheduler_active = false;
			scheduler_runningMode = "daily";
			scheduler_runningTimeH = "0";
			scheduler_runningTimeM = "15";
			relations_basePath = @"C:\MELRENEXConnector2\base";
			rel = new Hashtable();
			activitiesPath = @"C:\MELRENEXConnector2\logs\a";
			errorsPath = @"C:\MELRENEXConnector2\logs\e";
			clientPath = @"C:\MELRENEXConnector2\logs\c";

			// The probes run after rm exists because their catch blocks build localized messages
			// through it.
			isEC1 = checkPreviousVersionOfMELRENEXConnector1();
			isEC2 = checkPreviousVersionOfMELRENEXConnector2();

			// Shows an error from the probes before the branches below decide the page.
			if(regError!=null && regError.Length>0)
			{
				MessageBox.Show(rm.GetString("MELRENEXParamsMigrationMain.MessageBox1").Replace("$param0$",regError),rm.GetString("RegistrationForm.MessageBox.Error"),
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				regError=null;
			}

			// Version 2 is checked first; "$param0$" in label1 takes the digit 2, or nothing for
			// the older install.
			if(isEC2)
			{
				label1.Text = rm.GetString("MELRENEXParamsMigrationMain.label1_1.Text").Replace("$param0$","2");
				radioButton1.Text = rm.GetString("MELRENEXParamsMigrationMain.radioButton1_1.Text");
				radioButton2.Text = rm.GetString("MELRENEXParamsMigrationMain.radioButton2_1.Text");
			}
			else if(isEC1)
			{
				label1.Text = rm.GetString("MELRENEXParamsMigrationMain.label1_1.Text").Replace("$param0$","");
				radioButton1.Text = rm.GetString("MELRENEXParamsMigrationMain.radioButton1_2.Text");
				radioButton2.Text = rm.GetString("MELRENEXParamsMigrationMain.radioButton2_2.Text");
			}
			else
			{
				// With no earlier install there is nothing to choose, so defaults are written at
				// once and the form opens on the summary page, where button1 only closes.
				readLangFromRegister();
				writeParamsToRegister(false);
				writePathToRegister();
				writeLangToRegister();
				
				groupBox1.Visible = false;
				groupBox2.Visible = true;
				button2.Enabled = false;
				button1.Text = this.rm.GetString("MELRENEXParamsMigrationMain.button1_1.Text");
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MELRENEXParamsMigrationMain));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Location = new System.Drawing.Point(20, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(435, 175);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(10, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(415, 25);
            this.label1.TabIndex = 2;
            this.label1.Text = "Previous version of MELRENEX Connector 2 has been installed on this PC";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(30, 115);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(385, 20);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "radioButton2";
            // 
            // radioButton1
            // 
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(30, 75);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(385, 20);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "radioButton1";
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.button1.Location = new System.Drawing.Point(365, 205);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Next >";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Location = new System.Drawing.Point(20, 10);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(435, 175);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(15, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(405, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "Set parameters:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(15, 45);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(405, 115);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(275, 205);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // MELRENEXParamsMigrationMain
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(474, 243);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MELRENEXParamsMigrationMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Parameters migration";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main(string[] param)
		{
			// Without arguments, a default pair is passed so that parammg[1] exists but is not
			// "APP", and no updater starts.
			if(param.Length == 0)
			{
				string[] param2 = new string[2];
				param2[0]="i";
				param2[1]="Serv";
				Application.Run(new MELRENEXParamsMigrationMain(param2));
			}
			else
			{	
				Application.Run(new MELRENEXParamsMigrationMain(param));		
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Captured before the pages switch: the first click migrates and shows the summary,
			// and only a later click closes and may start the updater.
			bool closing = !groupBox1.Visible;
			if(groupBox1.Visible)
			{
				if(isEC2)
				{
					if(radioButton1.Checked)
					{
						label2.Text = rm.GetString("MELRENEXParamsMigrationMain.label2_1.Text");
						textBox1.Visible = false;
						//nie wczytuje zadnych parametrow
						//nie pisze do rejestru zadnych parametrow
						writePathToRegister();
					}
					else
					{
						// The language is read before the tree is deleted, because the Languages
						// key lives inside it, and it is written back afterwards.
						readLangFromRegister();
						// Passing true deletes the whole MELRENEXConnector2 tree first, so every old
						// value is replaced by the defaults.
						writeParamsToRegister(true);
						writePathToRegister();
						writeLangToRegister();					
					}
				}
				else if(isEC1)
				{
					if(radioButton1.Checked)
					{
						// Loads the older settings into the fields first, so writeParamsToRegister
						// writes them instead of the defaults.
						readParamsOfMELRENEXConnector1();
						readLangFromRegister();
						writeParamsToRegister(false);
						writePathToRegister();
						writeLangToRegister();
					}
					else
					{
						readLangFromRegister();
						writeParamsToRegister(false);
						writePathToRegister();
						writeLangToRegister();
					}
				}
				else
				{
					readLangFromRegister();
					writeParamsToRegister(true);
					writePathToRegister();
					writeLangToRegister();
				}
				groupBox1.Visible = false;
				groupBox2.Visible = true;
				button2.Enabled = false;
				button1.Text = this.rm.GetString("MELRENEXParamsMigrationMain.button1_1.Text");
				textBox1.Focus();

				// Errors from the migration writes are shown after the summary page is in place.
				if(regError!=null && regError.Length>0)
				{
					MessageBox.Show(rm.GetString("MELRENEXParamsMigrationMain.MessageBox1").Replace("$param0$",regError),rm.GetString("RegistrationForm.MessageBox.Error"),
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					regError=null;
				}
			}
			else
			{
				try
				{
					Application.Exit();
				}
				catch(Exception e2)
				{
				}
				this.Close();
			}
			//apdejt aplikacji
			if(closing && parammg.Length>1)
				if(parammg[1].Equals("APP"))
				{
					// Cuts the file name to get the executable's folder, for example
					// C:\App\tool.exe gives C:\App, and starts UpdateApplication.exe from there.
					string path2 = Application.ExecutablePath;
					path2 = path2.Substring(0,path2.LastIndexOf(Path.DirectorySeparatorChar));
					Process.Start(path2+@"\UpdateApplication.exe");	
				}
		}

		private void button2_Click(object sender, EventArgs e)
		{
			try
			{
				Application.Exit();
			}
			catch(Exception e2)
			{
			}
			this.Close();
		}

		//SOFTWARE/DalneRix/MELRENEXConnector
		private bool checkPreviousVersionOfMELRENEXConnector1()
		{
			try
			{
				RegistryKey rk = Registry.LocalMachine;
				// The older install counts only if its key holds both BaseFilePath and URL.
				rk = rk.OpenSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector");
				if(rk==null)
					return false;
				if((string)rk.GetValue("BaseFilePath")==null)
					return false;
				if((string)rk.GetValue("URL")==null)
					return false;
				return true;
			}
			catch(System.Security.SecurityException)
			{
				// A SecurityException gets its own message, and any other exception is reported
				// with its message and stack trace; both return false, so a failed probe looks
				// like no install.
				regError = rm.GetString("MELRENEXParamsMigrationMain.regError1");
				return false;
			}
			catch(Exception e)
			{
				regError = rm.GetString("MELRENEXParamsMigrationMain.regError2").Replace("$param0$",e.Message).Replace("$param1$",e.StackTrace);
				return false;
			}			
		}

		//SOFTWARE/DalneRix/MELRENEXConnector2
		private bool checkPreviousVersionOfMELRENEXConnector2()
		{
			try
			{
				RegistryKey rk = Registry.LocalMachine;
				// Version 2 needs the authorization key with EDIWebServiceURL and the relations
				// key with basePath; the values read are not kept.
				rk = rk.OpenSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2");
				if(rk==null)
					return false;
				
				RegistryKey rk2 = rk.OpenSubKey(@"authorization");
				if(rk2==null)
					return false;
				string ediWebServiceURL2;
				if((ediWebServiceURL2=(string)rk2.GetValue("EDIWebServiceURL"))==null)
					return false;

				rk2 = rk.OpenSubKey(@"relations");
				if(rk2==null)
					return false;
				if((ediWebServiceURL2=(string)rk2.GetValue("basePath"))==null)
					return false;
				
				return true;
			}
			catch(System.Security.SecurityException)
			{
				regError = rm.GetString("MELRENEXParamsMigrationMain.regError1");
				return false;
			}
			catch(Exception e)
			{
				regError = rm.GetString("MELRENEXParamsMigrationMain.regError2").Replace("$param0$",e.Message).Replace("$param1$",e.StackTrace);
				return false;
			}			
		}

		private bool readParamsOfMELRENEXConnector1()
		{
			/* odczyt ustawien Harmonogramu */
			try
			{
				RegistryKey rk = Registry.LocalMachine;
				rk = rk.OpenSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector");
				if(rk==null)
					return false;
				// TrybAuto "1" turns the scheduler on; then CodziennieEnable "1" picks daily mode,
				// or else CoCzasEnable "1" picks interval mode. Anything not found keeps the
				// defaults.
				string str = (string)rk.GetValue("TrybAuto");
				if(str!=null && str.Equals("1"))//aktywny scheduler
				{
					scheduler_active = true;
					str = (string)rk.GetValue("CodziennieEnable");
					if(str!=null && str.Equals("1"))
					{
						scheduler_runningMode = "daily";
						str = (string)rk.GetValue("Codziennie");
						if(str!=null)
						{
							// The time is stored as H:M, so "6:30" gives hour "6" and minute "30";
							// a value without exactly one colon keeps the previous hour and
							// minute.
							string[] str2 = str.Split(':');
							if(str2.Length==2)
							{
								scheduler_runningTimeH = str2[0];
								scheduler_runningTimeM = str2[1];
							}
						}
					}
					else
					{
						str = (string)rk.GetValue("CoCzasEnable");
						if(str!=null && str.Equals("1"))
						{
							scheduler_runningMode = "interval";
							str = (string)rk.GetValue("CoCzas");
							if(str!=null)
							{
								string[] str2 = str.Split(':');
								if(str2.Length==2)
								{
									scheduler_runningTimeH = str2[0];
									scheduler_runningTimeM = str2[1];
								}
							}
						}
					}						
				}

				/* odczyt parametrow logera */
				str = (string)rk.GetValue("BaseFilePath");
				// A trailing backslash is cut and the path lowercased, so "C:\Data\" becomes
				// "c:\data"; without BaseFilePath the constructor default stays.
				if(str!=null)
					if(str.EndsWith(@"\"))
						relations_basePath = str.Substring(0,str.Length-1).ToLower();
					else
						relations_basePath = str.ToLower();
				// The log folders are always rebuilt under the base path, for example
				// "c:\data\logs\a", even when BaseFilePath was absent.
				activitiesPath = relations_basePath+@"\logs\a";
				errorsPath = relations_basePath+@"\logs\e";
				clientPath = relations_basePath+@"\logs\c";

				/* odczyt ustawien relacji */
				Hashtable locations = new Hashtable();
				// conf.xml under Program Files lists relacja nodes; each id maps to its lowercased
				// folder. Nodes missing a child are skipped, a repeated id keeps the last folder,
				// and a file that fails to load leaves the map empty.
				string path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)+@"\MELRENEXConnector\conf.xml";
				if(System.IO.File.Exists(path))
				{
					XmlDataDocument xmlDoc = new XmlDataDocument();
					try
					{
						xmlDoc.Load(path);
						XmlNodeList nodeList = xmlDoc.SelectNodes("konfiguracja/relacja");
						foreach (XmlNode node in nodeList)
						{
							try
							{
								string id = node.SelectSingleNode("id").InnerText;
								string folderPath = node.SelectSingleNode("folder").InnerText;
								locations[id]=folderPath.ToLower();
							}
							catch(Exception)
							{}
						}
					} 
					catch(Exception)
					{}
				}
				// rel.xml in the base path is read only if conf.xml gave at least one folder.
				if(locations.Count>0)
				{
					path = relations_basePath+@"\rel.xml";
					if(System.IO.File.Exists(path))
					{
						XmlDataDocument xmlDoc = new XmlDataDocument();
						try
						{
							xmlDoc.Load(path);
							XmlNodeList nodeList = xmlDoc.SelectNodes("relation-response/relation");
							int i=0;
							foreach (XmlNode node in nodeList)
							{
								try
								{
									string relationId = node.SelectSingleNode("relation-id").InnerText;
									// The match key joins six child texts with no separator, in
									// this order: partner-iln, direction, document-type,
									// document-version, document-standard and document-test. A
									// relation is kept only if the joined string equals a conf.xml
									// id that has a non-empty folder.
									string hash = node.SelectSingleNode("partner-iln").InnerText+node.SelectSingleNode("direction").InnerText+node.SelectSingleNode("document-type").InnerText+node.SelectSingleNode("document-version").InnerText+node.SelectSingleNode("document-standard").InnerText+node.SelectSingleNode("document-test").InnerText;
									if(locations.ContainsKey(hash) && locations[hash].ToString().Length>0)
									{
										// i counts only matched relations, so the "idN" keys run
										// without gaps from 0, which the loop in
										// writeParamsToRegister depends on.
										rel["id"+i] = relationId;
										rel[relationId] = locations[hash].ToString();
										i++;
									}
								}
								catch(Exception)
								{}
							}
						} 
						catch(Exception)
						{}
					}
				}
				return true;
			}
			catch(System.Security.SecurityException)
			{
				regError = rm.GetString("MELRENEXParamsMigrationMain.regError1");
				return false;
			}
			catch(Exception e)
			{
				regError = rm.GetString("MELRENEXParamsMigrationMain.regError2").Replace("$param0$",e.Message).Replace("$param1$",e.StackTrace);
				return false;
			}			
		}
		
		public bool writePathToRegister()
		{
			try
			{
				RegistryKey rk = Registry.LocalMachine;
				// The group name comes from ReadableProgName in the Updater key; if that key is
				// missing, an exception is raised and reported through regError4.
				rk=rk.OpenSubKey(@"SOFTWARE\DalneRix\Updater");
				if(rk == null)
					throw new Exception("Cannot read group name from updater!!!");
				string groupName = (string)rk.GetValue("ReadableProgName");
		
				RegistryKey rg = Registry.LocalMachine;
				rg=rg.CreateSubKey(@"SOFTWARE\DalneRix");

				string path = Application.ExecutablePath;
				path = path.Substring(0,path.LastIndexOf(Path.DirectorySeparatorChar));
				// Stores the executable's folder with a trailing separator, for example "C:\App\",
				// under the value name <group>_basepath.
				rg.SetValue(groupName+"_basepath",path + Path.DirectorySeparatorChar);
				return true;
			}
			catch(Exception e)
			{
				regError = rm.GetString("MELRENEXParamsMigrationMain.regError4").Replace("$param0$",e.Message).Replace("$param1$",e.StackTrace);
				return false;
			}
		}
		
		//ustawia language
		public void readLangFromRegister()
		{
			try
			{
				//	WYBOR LANGUAGUE - rejestr lub domyslnie pl
				RegistryKey rl = Registry.LocalMachine;
				// If the key is missing, language keeps its current value; any exception resets it
				// to "pl".
				rl=rl.OpenSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2\Languages");
				if(rl!=null)
					language = (string)rl.GetValue("Language");
				if(rl != null)
					rl.Close();
			}
			catch
			{
				language="pl";
			}
		}

		//zapisuje parametr language do rejestru
		public bool writeLangToRegister()
		{
			try
			{
				RegistryKey rl = Registry.LocalMachine;
				// CreateSubKey also opens an existing key, so this restores the language after
				// writeParamsToRegister has deleted the tree.
				rl = rl.CreateSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2\Languages");
				rl.SetValue("Language",language);
				if(rl != null)
					rl.Close();
				return true;
			}
			catch(Exception e)
			{
				regError = rm.GetString("MELRENEXParamsMigrationMain.regError4").Replace("$param0$",e.Message).Replace("$param1$",e.StackTrace);
				return false;
			}
		}

		public bool writeParamsToRegister(bool remOld)
		{
			try
			{
				RegistryKey rk = Registry.LocalMachine;
                // With remOld, the whole version 2 tree, Languages included, is removed first. If
                // that tree does not exist, the call throws and nothing is written; the error goes
                // to regError4. Without remOld, values are written over existing ones and
                // unrelated values stay.
                if(remOld)
					rk.DeleteSubKeyTree(@"SOFTWARE\DalneRix\MELRENEXConnector2");
				rk=rk.CreateSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2");				
				//	AUTORYZACJA
				textBox1.Text = "-----\r\n";
				RegistryKey rk2 = rk.CreateSubKey(@"authorization");
				rk2.SetValue("EDIWebServiceURL",ediWebServiceURL);
				// The ID is always written empty and the proxy turned off; only the URL and the
				// password come from fields.
				rk2.SetValue("ID",@"");
				textBox1.Text += rm.GetString("MELRENEXParamsMigrationMain.textBox1_1.Text").Replace("$param0$",ediWebServiceURL);
				textBox1.Text += "-----\r\n";
				rk2.SetValue("pass",pass);
				// SetValue stores a bool as the string "True" or "False".
				rk2.SetValue("proxy_enabled",false);
				rk2.SetValue("proxy_server",@"");
				rk2.SetValue("proxy_user",@"");
				rk2.SetValue("proxy_pass",@"");
				
				//	HARMONOGRAM
				rk2=rk.CreateSubKey(@"scheduler");
				rk2.SetValue("active",scheduler_active);
				string sa;
				if(scheduler_active)
					sa = rm.GetString("ConfigurationForm.listViewRelations.blockDescYes");
				else
					sa = rm.GetString("ConfigurationForm.listViewRelations.blockDescNo");
				textBox1.Text += rm.GetString("MELRENEXParamsMigrationMain.textBox1_2.Text").Replace("$param0$",sa);
				rk2.SetValue("runningMode",scheduler_runningMode);
				rk2.SetValue("runningTimeH",scheduler_runningTimeH);
				rk2.SetValue("runningTimeM",scheduler_runningTimeM);
				string rmt;
				// Any mode other than "daily", such as "interval", is described with the
				// every-interval text.
				if(scheduler_runningMode.Equals("daily"))
					rmt = rm.GetString("ECAppMain.statusParamsDaily");
				else
					rmt = rm.GetString("ECAppMain.statusParamsEvery");
				textBox1.Text += rm.GetString("MELRENEXParamsMigrationMain.textBox1_3.Text").Replace("$param0$",rmt).Replace("$param1$",scheduler_runningTimeH).Replace("$param2$",scheduler_runningTimeM);
				textBox1.Text += "-----\r\n";				
				//	RELACJE
				rk2=rk.CreateSubKey(@"relations");
				rk2.SetValue("basePath",relations_basePath);
				textBox1.Text += rm.GetString("MELRENEXParamsMigrationMain.textBox1_4.Text").Replace("$param0$",relations_basePath);
				int inum = rel.Count;
				// Relies on rel holding exactly two entries per relation as built by
				// readParamsOfMELRENEXConnector1.
				for(int i=0;i<inum/2;i++)
				{
					string r = (string)rel["id"+i];
					// Each relation gets its own key, relations\list\<relation id>, holding its
					// folder and an unblocked flag.
					rk2 = rk.CreateSubKey(@"relations\list\"+r);
					rk2.SetValue("folder",(string)rel[r]);
					rk2.SetValue("is_blocked",false);
					textBox1.Text += rm.GetString("MELRENEXParamsMigrationMain.textBox1_5.Text").Replace("$param0$",r).Replace("$param1$",(string)rel[r]);
				}
				textBox1.Text += "-----\r\n";
				//	LOGGER
				rk2=rk.CreateSubKey(@"logger");
				// The logger values are fixed constants, apart from the three folder paths.
				rk2.SetValue("logsBuffering",false);
				rk2.SetValue("maxLogLength","500");
				rk2.SetValue("maxLogLife","21");
				rk2.SetValue("activitiesPath",activitiesPath);
				rk2.SetValue("activitiesFilePrefix","activity");
				rk2.SetValue("activitiesLevel","INFO");
				rk2.SetValue("errorsPath",errorsPath);
				rk2.SetValue("errorsFilePrefix","error");
				rk2.SetValue("errorsLevel","WARNING");
				rk2.SetValue("clientPath",clientPath);
				rk2.SetValue("clientFilePrefix","client");
				rk2.SetValue("clientLevel","WARNING");
				textBox1.Text += rm.GetString("MELRENEXParamsMigrationMain.textBox1_6.Text");
				textBox1.Text += rm.GetString("MELRENEXParamsMigrationMain.textBox1_7.Text").Replace("$param0$",activitiesPath);
				textBox1.Text += rm.GetString("MELRENEXParamsMigrationMain.textBox1_8.Text").Replace("$param0$",errorsPath);
				textBox1.Text += rm.GetString("MELRENEXParamsMigrationMain.textBox1_9.Text").Replace("$param0$",clientPath);
				textBox1.Text += "-----";
	
				//	MAILALERTS
				rk2 = rk2.CreateSubKey(@"mailalerts");
				rk2.SetValue("enabled",false);
				rk2.SetValue("smtpserver","");
				rk2.SetValue("from","");
				rk2.SetValue("to","");
				rk2.SetValue("level","ERROR");
				//	UKLADANIE WYBRANYCH FORMATOW NAZW PLIKOW i INNE (statusesCount, documentsDeleteAge)
				rk.SetValue("statusesCount","100");
				rk.SetValue("documentsDeleteAge","0");
				rk.SetValue("lastRunningTime","");
				rk.SetValue("maxStatusesAge","30");
				rk.SetValue("StatusesRefreshDays","1");
				rk.SetValue("fileNameFormat","0");
				rk.SetValue("itemsVisibleCount","100");
				
				//	UKLADANIE MACHINE ID (tcp_portNumber)

				//	UKLADANIE SERVICE TIMEOUT
				rk.SetValue("tcp_portNumber","5017");
				rk.SetValue("serviceTimeout","120000");

				rk.Close();
				return true;
			}
			catch(System.Security.SecurityException)
			{
				// A SecurityException gets a message without details; any other exception gets
				// regError4 with its message and stack trace.
				regError = rm.GetString("MELRENEXParamsMigrationMain.regError3");
				return false;
			}
			catch(Exception e)
			{
				regError = rm.GetString("MELRENEXParamsMigrationMain.regError4").Replace("$param0$",e.Message).Replace("$param1$",e.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// Converts one or two digit characters by subtracting 48, the code of '0': "7" gives 7 and
		/// "15" gives 1*10+5 = 15. Null, empty or longer strings give 0.
		/// </summary>
		private int stringToInt(string val)
		{
			if(val == null || val.Length<1)
				return 0;
			int ret = 0;
			char[] c = val.ToCharArray();
			switch(val.Length)
			{
				case 1:
					ret = (c[0]-48);
					break;
				case 2:
					ret = (c[0]-48)*10+(c[1]-48);
					break;
				default:
					ret=0;
					break;
			}
			return ret;
		}

		/// <summary>
		/// Sets the form title and, through iterateThroughControlsRec, every nested control's Text;
		/// a missing key blanks the text, because CustomResources returns an empty string.
		/// </summary>
		private void iterateThroughControls(Control.ControlCollection collect)
		{
			// Resource keys take the form FormName.ControlName.Text, for example
			// MELRENEXParamsMigrationMain.button1.Text, and nested controls use the same form prefix.
			this.Text = rm.GetString(this.Name+".Text");
			foreach(Control element in collect)
			{
				element.Text = rm.GetString(this.Name+"."+element.Name+".Text");
				iterateThroughControlsRec(element.Controls);
			}
		}

		private void iterateThroughControlsRec(Control.ControlCollection collect)
		{
			foreach(Control element in collect)
			{
				element.Text = rm.GetString(this.Name+"."+element.Name+".Text");
				iterateThroughControlsRec(element.Controls);  
			}
		}
	}
}
