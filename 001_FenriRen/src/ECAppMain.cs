/*
 * The main control-panel window for a background service, with its tray icon and the program's
 * entry point. Main refuses to start when another copy or a conflicting process is running, then
 * builds the form and runs it behind a splash. The constructor reads the UI language from the
 * registry, localises every control, binds to the service and asks ec to start the client. A null
 * result from startApp means success: it builds the tray menu, starts a thread that polls
 * ec.getStatus once a second and updates the labels and icon on the UI thread, and creates df. Any
 * other result leads to registration or to exit. The window hides rather than closes until
 * exitflag is set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Threading;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;
using Microsoft.VisualBasic;

namespace FenriRen
{
	public class ECAppMain : System.Windows.Forms.Form
	{
		private const bool am_I_server		= false;

		/// <summary>
		/// Obtained from TalbeNix.ECMain.getECMain with the service controller, and every start,
		/// stop, status and run call goes through it; Dispose sets it to null, after which start
		/// and stop return false.
		/// </summary>
		public TalbeNix.ECMain ec;
		/// <summary>
		/// Created only on the success path after the status thread starts, so updateStatus checks
		/// it for null, while the button handlers call it without a check.
		/// </summary>
		private DataForm df;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonStart;
		private System.Windows.Forms.Button buttonStop;
		private System.Windows.Forms.GroupBox groupBoxState;
		private System.Windows.Forms.GroupBox groupBoxInfo;
		private System.Windows.Forms.Label labelInfo1;
		private System.Windows.Forms.Label labelInfoParams;
		private System.Windows.Forms.Label labelInfo2;
		private System.Windows.Forms.Label labelInfoMode;
		private System.Windows.Forms.Label labelInfo4;
		private System.Windows.Forms.Label labelInfo3;
		private System.Windows.Forms.Label labelActualState;
		private System.Windows.Forms.Label labelInfoNextRunningTime;
		private System.Windows.Forms.Label labelInfoLastRunningTime;
		private System.Windows.Forms.Button buttonHide;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonAbout;
		public System.Windows.Forms.NotifyIcon MELRENEXNotifyIcon;
		private System.ComponentModel.Container components = null;

		private ServiceController ECODservice;
		private System.Resources.ResourceManager resources;
		/// <summary>
		/// While false, CloseButtonHandler cancels any close and only toggles visibility. Every
		/// path that really ends the program sets it to true first.
		/// </summary>
		public bool exitflag = false;
		private System.Windows.Forms.Label labelInfo5;
		private System.Windows.Forms.Label labelInfoCurrentTime;
		private System.Windows.Forms.Button buttonRun;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelInfoLastRunningTimeWithSuccess;
        private System.Windows.Forms.Button buttonData;

		/// <summary>
		/// Polls status in a loop and is aborted by buttonClose_Click. It ends by itself after a
		/// licence error.
		/// </summary>
		public System.Threading.Thread updateControl;
		private System.Globalization.CultureInfo ci = null;
		private CustomResources rm = null;
		private System.Collections.Hashtable resTable = new Hashtable();
		/// <summary>
		/// Built lazily by buttonConfig_Click with mode 0, or in the constructor's error path with
		/// mode 1. changeLanguage calls into it directly.
		/// </summary>
		private ConfigurationForm cf = null;
        private System.Windows.Forms.Button buttonConfig;
		private LanguagesList languages = new LanguagesList();
		private RegistrationForm rf;
		/// <summary>
		/// Loaded once by updateStatus so the blink logic can compare the tray icon against this
		/// exact object by reference.
		/// </summary>
		private System.Drawing.Icon iconNormal = null;

		/// <summary>
		/// Last result of startApp: null on success, otherwise a message. When it was a licence
		/// failure, the prefix is removed before the message is kept.
		/// </summary>
		private string ret = null;
		public string LicError
		{
			get
			{
				return ret;
			}
		}

		public System.Globalization.CultureInfo Culture
		{
			get
			{
				return ci;
			}
		}

		public LanguagesList Languages
		{
			get
			{
				return languages;
			}
		}

		/// <summary>
		/// retIntVal is set to 1 on every path that decides the program must not run; Main calls
		/// Application.Run only while it is still 0.
		/// </summary>
		public ECAppMain(ref int retIntVal)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// read culture (language) from registry
			try
			{
				// If the key is missing, OpenSubKey returns null and GetValue throws. An unknown
				// culture name also throws. Both cases fall back to en-gb below.
				RegistryKey rk = Registry.LocalMachine;
                                                                                                              
				rk = rk.OpenSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2\Languages");
				string lang = (string)rk.GetValue("Language");
				ci = new System.Globalization.CultureInfo(lang, true);
				Thread.CurrentThread.CurrentUICulture = ci;
				languages.CurrentLanguage = lang;
			}
			catch
			{
				ci = new System.Globalization.CultureInfo("en-gb", true);
				Thread.CurrentThread.CurrentUICulture = ci;
				languages.CurrentLanguage = "en-gb";
			}

			// rm must exist before the next two calls, which replace the designer texts with
			// resource strings and build the language list.
			rm = new CustomResources();

			iterateThroughControls(Controls);
			checkLanguages();
			   
			try
			{
				string e = null;
				ECODservice = new ServiceController();

				ECODservice.ServiceName = "MELRENEXConnectorService";
				// Reading Status throws when no service of this name is installed, which sends
				// control to the outer catch, showing an error and exiting with retIntVal 1.
				e = ECODservice.Status.ToString();

				ec = TalbeNix.ECMain.getECMain(ECODservice);

				// NotifyIcon
				MELRENEXNotifyIcon = new System.Windows.Forms.NotifyIcon();
				resources = new System.Resources.ResourceManager(typeof(ECAppMain));
				// The tray starts with the stopped icon; updateStatus replaces it on its first
				// pass.
				MELRENEXNotifyIcon.Icon = (System.Drawing.Icon)rm.GetObject("$this.IconStopped");
			    MELRENEXNotifyIcon.Text		= "MELRENEX Connector 2, version 2.805.2, build 2006-10-27";

				MELRENEXNotifyIcon.Visible = true;
				Closing += new CancelEventHandler(CloseButtonHandler);

        		// A non-null result is a failure message. A "licence:" prefix selects the
        		// registration path, anything else the parameter-error path.
        		ret = startApp();
				if( ret != null )
				{
					stopApp();

					try
					{
						updateControl.Abort();
					}
					catch(Exception)
					{
					}
					try
					{
						df.Close();
						df.Dispose();
						if(cf != null)
						{
							cf.Close();
							cf.Dispose();
							cf = null;
						}
					}
					catch(Exception)
					{
					}
					// The window is disabled and minimised while the modal RegistrationForm, which
					// receives this form and rm, is open; startLicence re-enables it when a later
					// start succeeds.
					if(ret.StartsWith("licence:"))
					{
						ret = ret.Substring(9, ret.Length-9);
						if(rf != null)
						{
							try
							{
								rf.Close();
								rf.Dispose();
								rf = null;
							}
							catch(Exception)
							{
							}
						}
						this.Enabled = false;
						this.WindowState = FormWindowState.Minimized;
						rf = new RegistrationForm( ret, this, rm );
						rf.ShowDialog();
						rf.Dispose();
						rf = null;
					}
					else
					{
						// Reloads the configuration before the error dialog. If the user presses
						// OK, the configuration window opens in mode 1, and either way the program
						// then exits.
						TalbeNix.SharedData.readConfigFile();
						ErrorParametersDialog epd = new ErrorParametersDialog(ret, rm);
						if(epd.ShowDialog() == DialogResult.OK)
						{
							cf = new ConfigurationForm(ec, df, rm, this, 1);
                            cf.ShowInTaskbar = true;
                            cf.ShowDialog();
						}

						retIntVal = 1;
						exitflag = true;
						MELRENEXNotifyIcon.Visible = false;
						Application.Exit();
						Close();
						Dispose(true);
					}
				}
				else
				{
					// Success path: the same tray menu of three items and a separator is built
					// here, in startLicence and in refreshContextMenu, so a change must be made in
					// all three.
					MELRENEXNotifyIcon.DoubleClick += new EventHandler(buttonHide_Click);

					MELRENEXNotifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu();
					MELRENEXNotifyIcon.ContextMenu.MenuItems.Add(rm.GetString(Name + ".controlPanel.Text"),
						new System.EventHandler(notifyShow_Click));
					MELRENEXNotifyIcon.ContextMenu.MenuItems.Add(rm.GetString(Name + ".buttonData.Text"),
						new System.EventHandler(this.buttonData_Click2));
					MELRENEXNotifyIcon.ContextMenu.MenuItems.Add("-");
					MELRENEXNotifyIcon.ContextMenu.MenuItems.Add(rm.GetString(Name + ".buttonClose.Text"),
						new System.EventHandler(buttonClose_Click));

					// Unlike in startLicence, this thread is not marked as background, so it keeps
					// the process alive until it is aborted, as buttonClose_Click does.
					updateControl = new Thread(new ThreadStart(updateStatus));
					updateControl.Start();

					df = new DataForm(ec, this, rm);
				}
				
			}
			catch(Exception)
			{
				// Reached when binding to the service or starting fails with an exception. The
				// tray icon may not exist yet, hence the null check.
				MessageBox.Show(rm.GetString(Name + ".messageBoxDesc3"), rm.GetString(Name + ".messageBox3").Replace("$productname$",System.Windows.Forms.Application.ProductName),
					MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				retIntVal = 1;
				exitflag = true;
				if(MELRENEXNotifyIcon != null)
					MELRENEXNotifyIcon.Visible = false;
				Application.Exit();
				Close();
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The tray icon is hidden before it is disposed so its entry leaves the notification
			// area at once.
			ec = null;
			if( MELRENEXNotifyIcon != null )
			{
				MELRENEXNotifyIcon.Visible = false;
				MELRENEXNotifyIcon.Dispose();
				MELRENEXNotifyIcon = null;
			}

            MELRENEXNotifyIcon = null;

			if( disposing )
			{
				if( components != null ) 
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ECAppMain));
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonConfig = new System.Windows.Forms.Button();
            this.buttonData = new System.Windows.Forms.Button();
            this.buttonAbout = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonHide = new System.Windows.Forms.Button();
            this.groupBoxInfo = new System.Windows.Forms.GroupBox();
            this.labelInfoLastRunningTimeWithSuccess = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelInfoCurrentTime = new System.Windows.Forms.Label();
            this.labelInfo5 = new System.Windows.Forms.Label();
            this.labelInfoLastRunningTime = new System.Windows.Forms.Label();
            this.labelInfo3 = new System.Windows.Forms.Label();
            this.labelInfoNextRunningTime = new System.Windows.Forms.Label();
            this.labelInfo4 = new System.Windows.Forms.Label();
            this.labelInfoParams = new System.Windows.Forms.Label();
            this.labelInfo2 = new System.Windows.Forms.Label();
            this.labelInfoMode = new System.Windows.Forms.Label();
            this.labelInfo1 = new System.Windows.Forms.Label();
            this.groupBoxState = new System.Windows.Forms.GroupBox();
            this.buttonRun = new System.Windows.Forms.Button();
            this.labelActualState = new System.Windows.Forms.Label();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBoxInfo.SuspendLayout();
            this.groupBoxState.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonConfig);
            this.panel1.Controls.Add(this.buttonData);
            this.panel1.Controls.Add(this.buttonAbout);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.buttonHide);
            this.panel1.Controls.Add(this.groupBoxInfo);
            this.panel1.Controls.Add(this.groupBoxState);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 320);
            this.panel1.TabIndex = 0;
            // 
            // buttonConfig
            // 
            this.buttonConfig.Location = new System.Drawing.Point(250, 160);
            this.buttonConfig.Name = "buttonConfig";
            this.buttonConfig.Size = new System.Drawing.Size(135, 25);
            this.buttonConfig.TabIndex = 4;
            this.buttonConfig.Text = "Configuration";
            this.buttonConfig.Click += new System.EventHandler(this.buttonConfig_Click);
            // 
            // buttonData
            // 
            this.buttonData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.buttonData.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonData.Location = new System.Drawing.Point(250, 185);
            this.buttonData.Name = "buttonData";
            this.buttonData.Size = new System.Drawing.Size(135, 25);
            this.buttonData.TabIndex = 0;
            this.buttonData.Text = "Dokumenty";
            this.buttonData.Click += new System.EventHandler(this.buttonData_Click);
			// 
			// buttonAbout
			// 
			this.buttonAbout.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAbout.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonAbout.Location = new System.Drawing.Point(250, 210);
			this.buttonAbout.Name = "buttonAbout";
			this.buttonAbout.Size = new System.Drawing.Size(135, 25);
			this.buttonAbout.TabIndex = 1;
			this.buttonAbout.Text = "O programie";
			this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonClose.Location = new System.Drawing.Point(250, 260);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(135, 25);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "Zakończ";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonHide
			// 
			this.buttonHide.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonHide.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonHide.Location = new System.Drawing.Point(250, 235);
			this.buttonHide.Name = "buttonHide";
			this.buttonHide.Size = new System.Drawing.Size(135, 25);
			this.buttonHide.TabIndex = 2;
			this.buttonHide.Text = "Ukryj";
			this.buttonHide.Click += new System.EventHandler(this.buttonHide_Click);
			// 
			// groupBoxInfo
			// 
			this.groupBoxInfo.Controls.Add(this.labelInfoLastRunningTimeWithSuccess);
			this.groupBoxInfo.Controls.Add(this.label3);
			this.groupBoxInfo.Controls.Add(this.labelInfoCurrentTime);
			this.groupBoxInfo.Controls.Add(this.labelInfo5);
			this.groupBoxInfo.Controls.Add(this.labelInfoLastRunningTime);
			this.groupBoxInfo.Controls.Add(this.labelInfo3);
			this.groupBoxInfo.Controls.Add(this.labelInfoNextRunningTime);
			this.groupBoxInfo.Controls.Add(this.labelInfo4);
			this.groupBoxInfo.Controls.Add(this.labelInfoParams);
			this.groupBoxInfo.Controls.Add(this.labelInfo2);
			this.groupBoxInfo.Controls.Add(this.labelInfoMode);
			this.groupBoxInfo.Controls.Add(this.labelInfo1);
			this.groupBoxInfo.Location = new System.Drawing.Point(5, 5);
			this.groupBoxInfo.Name = "groupBoxInfo";
			this.groupBoxInfo.Size = new System.Drawing.Size(380, 145);
			this.groupBoxInfo.TabIndex = 1;
			this.groupBoxInfo.TabStop = false;
			this.groupBoxInfo.Text = "Informacje";
            this.groupBoxInfo.Enter += new System.EventHandler(this.groupBoxInfo_Enter);
			// 
			// labelInfoLastRunningTimeWithSuccess
			// 
			this.labelInfoLastRunningTimeWithSuccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelInfoLastRunningTimeWithSuccess.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfoLastRunningTimeWithSuccess.Location = new System.Drawing.Point(185, 80);
			this.labelInfoLastRunningTimeWithSuccess.Name = "labelInfoLastRunningTimeWithSuccess";
			this.labelInfoLastRunningTimeWithSuccess.Size = new System.Drawing.Size(140, 13);
			this.labelInfoLastRunningTimeWithSuccess.TabIndex = 13;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label3.Location = new System.Drawing.Point(10, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(170, 16);
			this.label3.TabIndex = 12;
			this.label3.Text = "Ostatnie poprawne uruchomienie";
			// 
			// labelInfoCurrentTime
			// 
			this.labelInfoCurrentTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelInfoCurrentTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfoCurrentTime.Location = new System.Drawing.Point(185, 120);
			this.labelInfoCurrentTime.Name = "labelInfoCurrentTime";
			this.labelInfoCurrentTime.Size = new System.Drawing.Size(140, 13);
			this.labelInfoCurrentTime.TabIndex = 9;
			// 
			// labelInfo5
			// 
			this.labelInfo5.AutoSize = true;
			this.labelInfo5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfo5.Location = new System.Drawing.Point(10, 120);
			this.labelInfo5.Name = "labelInfo5";
			this.labelInfo5.Size = new System.Drawing.Size(74, 16);
			this.labelInfo5.TabIndex = 8;
			this.labelInfo5.Text = "Aktualny czas";
			// 
			// labelInfoLastRunningTime
			// 
			this.labelInfoLastRunningTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelInfoLastRunningTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfoLastRunningTime.Location = new System.Drawing.Point(185, 60);
			this.labelInfoLastRunningTime.Name = "labelInfoLastRunningTime";
			this.labelInfoLastRunningTime.Size = new System.Drawing.Size(140, 13);
			this.labelInfoLastRunningTime.TabIndex = 7;
			// 
			// labelInfo3
			// 
			this.labelInfo3.AutoSize = true;
			this.labelInfo3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfo3.Location = new System.Drawing.Point(10, 60);
			this.labelInfo3.Name = "labelInfo3";
			this.labelInfo3.Size = new System.Drawing.Size(118, 16);
			this.labelInfo3.TabIndex = 6;
			this.labelInfo3.Text = "Ostatnie uruchomienie";
			// 
			// labelInfoNextRunningTime
			// 
			this.labelInfoNextRunningTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelInfoNextRunningTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfoNextRunningTime.Location = new System.Drawing.Point(185, 100);
			this.labelInfoNextRunningTime.Name = "labelInfoNextRunningTime";
			this.labelInfoNextRunningTime.Size = new System.Drawing.Size(140, 13);
			this.labelInfoNextRunningTime.TabIndex = 5;
			// 
			// labelInfo4
			// 
			this.labelInfo4.AutoSize = true;
			this.labelInfo4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfo4.Location = new System.Drawing.Point(10, 100);
			this.labelInfo4.Name = "labelInfo4";
			this.labelInfo4.Size = new System.Drawing.Size(124, 16);
			this.labelInfo4.TabIndex = 4;
			this.labelInfo4.Text = "Następne uruchomienie";
			// 
			// labelInfoParams
			// 
			this.labelInfoParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelInfoParams.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfoParams.Location = new System.Drawing.Point(135, 40);
			this.labelInfoParams.Name = "labelInfoParams";
			this.labelInfoParams.Size = new System.Drawing.Size(190, 13);
			this.labelInfoParams.TabIndex = 3;
			// 
			// labelInfo2
			// 
			this.labelInfo2.AutoSize = true;
			this.labelInfo2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfo2.Location = new System.Drawing.Point(10, 40);
			this.labelInfo2.Name = "labelInfo2";
			this.labelInfo2.Size = new System.Drawing.Size(56, 16);
			this.labelInfo2.TabIndex = 2;
			this.labelInfo2.Text = "Parametry";
			// 
			// labelInfoMode
			// 
			this.labelInfoMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelInfoMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfoMode.Location = new System.Drawing.Point(135, 20);
			this.labelInfoMode.Name = "labelInfoMode";
			this.labelInfoMode.Size = new System.Drawing.Size(190, 13);
			this.labelInfoMode.TabIndex = 1;
			// 
			// labelInfo1
			// 
			this.labelInfo1.AutoSize = true;
			this.labelInfo1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelInfo1.Location = new System.Drawing.Point(10, 20);
			this.labelInfo1.Name = "labelInfo1";
			this.labelInfo1.Size = new System.Drawing.Size(58, 16);
			this.labelInfo1.TabIndex = 0;
			this.labelInfo1.Text = "Tryb pracy";
			// 
			// groupBoxState
			// 
			this.groupBoxState.Controls.Add(this.buttonRun);
			this.groupBoxState.Controls.Add(this.labelActualState);
			this.groupBoxState.Controls.Add(this.buttonStop);
			this.groupBoxState.Controls.Add(this.buttonStart);
			this.groupBoxState.Location = new System.Drawing.Point(5, 155);
			this.groupBoxState.Name = "groupBoxState";
			this.groupBoxState.Size = new System.Drawing.Size(240, 130);
			this.groupBoxState.TabIndex = 0;
			this.groupBoxState.TabStop = false;
			this.groupBoxState.Text = "Stan serwisu";
			// 
			// buttonRun
			// 
			this.buttonRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.buttonRun.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonRun.Location = new System.Drawing.Point(5, 55);
			this.buttonRun.Name = "buttonRun";
			this.buttonRun.Size = new System.Drawing.Size(95, 60);
			this.buttonRun.TabIndex = 6;
			this.buttonRun.Text = "Wyślij i pobierz dokumenty";
			this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
			// 
			// labelActualState
			// 
			this.labelActualState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelActualState.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelActualState.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelActualState.Location = new System.Drawing.Point(10, 20);
			this.labelActualState.Name = "labelActualState";
			this.labelActualState.Size = new System.Drawing.Size(225, 25);
			this.labelActualState.TabIndex = 3;
			this.labelActualState.Text = "Zatrzymany";
			this.labelActualState.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// buttonStop
			// 
			this.buttonStop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonStop.Location = new System.Drawing.Point(105, 85);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Size = new System.Drawing.Size(125, 30);
			this.buttonStop.TabIndex = 5;
			this.buttonStop.Text = "Zatrzymaj serwis";
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			// 
			// buttonStart
			// 
			this.buttonStart.Enabled = false;
			this.buttonStart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonStart.Location = new System.Drawing.Point(105, 55);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Size = new System.Drawing.Size(125, 30);
			this.buttonStart.TabIndex = 4;
			this.buttonStart.Text = "Uruchom serwis";
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// ECAppMain
			// 
			this.AcceptButton = this.buttonData;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonHide;
			this.ClientSize = new System.Drawing.Size(392, 291);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(400, 325);
			this.MinimumSize = new System.Drawing.Size(400, 325);
			this.Name = "ECAppMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MELRENEX Connector 2 - Panel Kontrolny";
            this.Closed += new System.EventHandler(this.ECAppMain_Closed);
            this.panel1.ResumeLayout(false);
            this.groupBoxInfo.ResumeLayout(false);
            this.groupBoxState.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Main

		/// <summary>
		/// Windows Forms and the modal dialogs need a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The language is read again here because the form, and its culture handling, do not
			// exist yet; the same en-gb fallback applies.
			System.Globalization.CultureInfo ci = null;

			try
			{
				RegistryKey rk = Registry.LocalMachine;
                                                                                                              
				rk = rk.OpenSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2\Languages");
				string lang = (string)rk.GetValue("Language");
				ci = new System.Globalization.CultureInfo(lang, true);
				Thread.CurrentThread.CurrentUICulture = ci;
			}
			catch
			{
				ci = new System.Globalization.CultureInfo("en-gb", true);
				Thread.CurrentThread.CurrentUICulture = ci;
			}

			ResourceManager resources = new ResourceManager("FenriRen.LanguageResources", Assembly.GetExecutingAssembly());

			bool runFlag = true;

			System.Diagnostics.Process[] clients = null;

			try
			{
				// The list includes this process, so more than one match means another copy is
				// already running.
				clients = System.Diagnostics.Process.GetProcessesByName("FenriRen");
				if(clients.Length > 1)
				{
					runFlag = false;
					MessageBox.Show(resources.GetString("ECAppMain.messageBoxDesc7")
						, resources.GetString("ECAppMain.messageBox7")
						, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}

				if(runFlag)
				{
					// A running MELRENEXConnector2 process also blocks start-up. Both checks are
					// skipped silently if the process list cannot be read.
					clients = System.Diagnostics.Process.GetProcessesByName("MELRENEXConnector2");
					if(clients.Length > 0)
					{
						runFlag = false;
						MessageBox.Show(resources.GetString("ECAppMain.messageBoxDesc8")
							, resources.GetString("ECAppMain.messageBox8")
							, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
			catch(Exception)
			{
			}
			if(runFlag)
			{
				try
				{
                    int retIntVal = 0;
					// The constructor may already have shown an error and set retIntVal to 1. In
					// that case Run is skipped and Main returns.
					ECAppMain MELRENEXConnectorForm = new ECAppMain(ref retIntVal);
		
					// The form is handed to a splash context with a SplashForm and run through it
					// instead of directly.
					SplashFadeAppContext fadeContext = new SplashFadeAppContext(MELRENEXConnectorForm, new SplashForm());
					fadeContext.DoFadeOpen = true;					
					fadeContext.DoFadeClose = true; 
					fadeContext.SecondsSplashShown = 1;
					if(retIntVal == 0)
					Application.Run(fadeContext);
				}
				catch(Exception e)
				{
					// The resource text carries $message$ and $trace$ placeholders that are filled
					// from the exception.
					MessageBox.Show(resources.GetString("ECAppMain.messageBoxDesc9").Replace("$message$", e.Message).Replace("$trace$", e.StackTrace) 
						, resources.GetString("ECAppMain.messageBox9")
						, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Null means the client started; any other string is a failure message, possibly with a
		/// "licence:" prefix.
		/// </summary>
		private string startApp()
		{
			return ec.startClient(true);
		}

		private bool stopApp()
		{
			return ec.stopClient();
		}
		private bool startWorker()
		{
			return ec.startWorker();
		}

		private bool stopWorker()
		{
			return ec.stopWorker();
		}

		private Hashtable getStatus()
		{
			return ec.getStatus();
		}

		private void runWorkerNow()
		{
			ec.runWorkerNow();
		}

		/// <summary>
		/// Repeats the constructor's start sequence for later attempts. A non-licence failure now
		/// shows an information box and exits instead of offering configuration. Success re-enables
		/// the window that the licence path disabled.
		/// </summary>
		public void startLicence()
		{
			ret = startApp();
			if( ret != null )
			{
				stopApp();
				
				try
				{
					updateControl.Abort();
				}
				catch(Exception)
				{
				}
				try
				{
					df.Close();
					df.Dispose();
					if(cf != null)
					{
						cf.Close();
						cf.Dispose();
						cf = null;
					}
				}
				catch(Exception)
				{
				}
				if(ret.StartsWith("licence:"))
				{
					ret = ret.Substring(9, ret.Length-9);
					if(rf != null)
					{
						try
						{
							rf.Close();
							rf.Dispose();
							rf = null;
						}
						catch(Exception)
						{
						}
					}
					this.Enabled = false;
					this.WindowState = FormWindowState.Minimized;
					rf = new RegistrationForm( ret, this, rm );
					rf.ShowDialog();
					rf.Dispose();
					rf = null;
				}
				else
				{
                    MessageBox.Show(
                        rm.GetString("ECAppMain.messageBoxDesc10").Replace("$ret$", ret),
                        rm.GetString(Name + ".messageBox10"),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
					
                    exitflag = true;
					MELRENEXNotifyIcon.Visible = false;
					Application.Exit();
					Close();
				}
			}
			else
			{
                Enabled = true;
				MELRENEXNotifyIcon.DoubleClick += new EventHandler(buttonHide_Click);

				MELRENEXNotifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu();
				MELRENEXNotifyIcon.ContextMenu.MenuItems.Add(rm.GetString(Name + ".controlPanel.Text"),
					new System.EventHandler(notifyShow_Click));
				MELRENEXNotifyIcon.ContextMenu.MenuItems.Add(rm.GetString(Name + ".buttonData.Text"),
					new System.EventHandler(this.buttonData_Click2));
				MELRENEXNotifyIcon.ContextMenu.MenuItems.Add("-");
				MELRENEXNotifyIcon.ContextMenu.MenuItems.Add(rm.GetString(Name + ".buttonClose.Text"),
					new System.EventHandler(buttonClose_Click));

				updateControl = new Thread(new ThreadStart(updateStatus));
                // A background thread does not keep the process alive after the last window
                // closes.
                updateControl.IsBackground = true;
				updateControl.Start();

				df = new DataForm(ec, this, rm);
			}
		}

		/// <summary>
		/// The buttons are toggled only when the worker reports success, so a failed start leaves
		/// them as they were.
		/// </summary>
		public bool start()
		{
			if(ec == null)
				return false;
			if(!startWorker())
				return false;
			buttonStart.Enabled = false;
			buttonStop.Enabled = true;
			return true;
		}

		public bool stop()
		{
			if(ec == null)
				return false;
			if(!stopWorker())
				return false;
			buttonStop.Enabled = false;
			buttonStart.Enabled = true;
			return true;
		}

		/// <summary>
		/// Runs on updateControl until aborted or until a licence error. getStatus and the sleep
		/// run on this thread, and all control access is marshalled into show.
		/// </summary>
		private void updateStatus()
		{
			try
			{
				// One instance of the normal icon, so the blink below can tell it is shown.
				iconNormal = (System.Drawing.Icon)rm.GetObject("$this.Icon");
				for(;;)
				{
					// Reapplied every pass so that a culture set later by changeLanguage also
					// holds on this thread.
					Thread.CurrentThread.CurrentUICulture = ci;
					Hashtable status = getStatus();
					// Captured by the delegate. Invoke waits for show to finish, so a value set
					// inside it is seen by the check after Invoke.
					bool licenceError = false;
					// The labels, the tray icon and df are set on the window's thread only, so a pass
					// before the window has its handle (the splash) is skipped: Mono's X11 driver is not
					// thread-safe.
					MethodInvoker show = delegate
					{
					if(status != null)
					{
						string mode = status["scheduler_active"].ToString();
						if(mode.Equals("Auto"))
						{
							labelInfoMode.Text = rm.GetString(Name + ".statusModeAuto");
							// Each $…$ token in the parameter text is swapped for a localised
							// word; for example, a text containing "$every$" and "$min$" gets both
							// replaced from resources, and unknown tokens stay as they are.
							labelInfoParams.Text = status["scheduler_runningParams"].ToString()
								.Replace("$daily_at$", rm.GetString(Name + ".statusParamsDaily"))
								.Replace("$every$", rm.GetString(Name + ".statusParamsEvery"))
								.Replace("$min$", rm.GetString(Name + ".statusLicenceMin"))
								.Replace("$hour(s)$", rm.GetString(Name + ".statusLicenceHours"))
								.Replace("$<not_specified>$", rm.GetString(Name + ".statusParamsNotSpecified"));
						}
						if(mode.Equals("Timer"))
						{
							labelInfoMode.Text = rm.GetString(Name + ".statusModeTimer");
							labelInfoParams.Text = status["scheduler_runningParams"].ToString()
								.Replace("$details_in_configuration$", rm.GetString(Name + ".statusParamsTimer"));
						}
						// Any mode other than Auto or Timer, including an empty one, is shown as
						// manual with no parameters.
						if(!mode.Equals("Auto") && !mode.Equals("Timer"))
						{
							labelInfoMode.Text = rm.GetString(Name + ".statusModeManual");
							labelInfoParams.Text = "";
						}

						// An empty or unparseable time clears the label instead of showing stale
						// text. The format is short date, two spaces, then short time.
						string nextRunningTime = status["nextRunningTime"].ToString();
						if(nextRunningTime != null && nextRunningTime.Length > 0)
						{
							try
							{
								DateTime next = DateTime.Parse(nextRunningTime);
								labelInfoNextRunningTime.Text = next.ToShortDateString() + "  " + next.ToShortTimeString();
							}
							catch(Exception)
							{
								labelInfoNextRunningTime.Text = "";
							}
						}
						else
							labelInfoNextRunningTime.Text = "";

						string lastRunningTime = status["lastRunningTime"].ToString();
						if(lastRunningTime != null && lastRunningTime.Length > 0)
						{
							try
							{
								DateTime last = DateTime.Parse(lastRunningTime);
								labelInfoLastRunningTime.Text = last.ToShortDateString() + "  " + last.ToShortTimeString();
							}
							catch(Exception)
							{
								labelInfoLastRunningTime.Text = "";
							}
						}
						else
							labelInfoLastRunningTime.Text = "";

						string lastSuccess = status["lastRunningTimeWithSuccess"].ToString();
						if(lastSuccess != null && lastSuccess.Length > 0)
						{
							try
							{
								DateTime success = DateTime.Parse(lastSuccess);
								labelInfoLastRunningTimeWithSuccess.Text = success.ToShortDateString() + "  " + success.ToShortTimeString();
							}
							catch(Exception)
							{
								labelInfoLastRunningTimeWithSuccess.Text = "";
							}
						}
						else
							labelInfoLastRunningTimeWithSuccess.Text = "";

						DateTime now = DateTime.Now;
						// Long time includes seconds, so this label visibly ticks on each
						// one-second pass.
						labelInfoCurrentTime.Text = now.ToShortDateString() + "  " + now.ToLongTimeString();

						string actualState = status["actualState"].ToString();
						string state = "";
						// An unlisted state leaves the label text unchanged and state empty.
						switch(actualState)
						{
							case "Waiting for task":
								state = rm.GetString(Name + ".statusStateRunning");
								labelActualState.Text = state;
								break;
							case "Starting":
								state = rm.GetString(Name + ".statusStateStarting");
								labelActualState.Text = state;
								break;
							case "Stopped":
								state = rm.GetString(Name + ".statusStateStopped");
								labelActualState.Text = state;
								break;
							case "Interrupted":
								state = rm.GetString(Name + ".statusStateSuspended");
								labelActualState.Text = state;
								break;
							case "Authorisation error":
								state = rm.GetString(Name + ".statusStateAuthorizeError");
								labelActualState.Text = state;
								break;
							case "Critical error":
								state = rm.GetString(Name + ".statusStateCriticalError");
								labelActualState.Text = state;
								break;
							case "Communication error":
								state = rm.GetString(Name + ".statusStateCommunicationError");
								labelActualState.Text = state;
								break;
							case "Errors occurred":
								state = rm.GetString(Name + ".statusStateErrorsOccured");
								labelActualState.Text = state;
								break;
							case "Licence error":
								state = rm.GetString(Name + ".statusStateLicenceError");
								labelActualState.Text = state;
								break;
							case "Checking URL":
								state = rm.GetString(Name + ".statusStateCheckURL");
								labelActualState.Text = state;
								break;
							case "Authorisation":
								state = rm.GetString(Name + ".statusStateAuthorize");
								labelActualState.Text = state;
								break;
							case "Sending documents":
								state = rm.GetString(Name + ".statusStateSendDoc");
								labelActualState.Text = state;
								break;
							case "Getting document statuses":
								state = rm.GetString(Name + ".statusStateRecvStat");
								labelActualState.Text = state;
								break;
							case "Getting the list of documents":
								state = rm.GetString(Name + ".statusStateRecvList");
								labelActualState.Text = state;
								break;
							case "Getting documents":
								state = rm.GetString(Name + ".statusStateRecvDoc");
								labelActualState.Text = state;
								break;
						}

						// "stopped" sets the stopped icon steadily. The other cases swap between
						// iconNormal and a second icon on each pass: a pass that finds iconNormal
						// shows the other icon, and the next pass restores it, giving a blink with
						// a two-second period.
						string stateType = status["stateType"].ToString();
						switch(stateType)
						{
							case "stopped":
								labelActualState.ForeColor = Color.Red;
								MELRENEXNotifyIcon.Icon = (System.Drawing.Icon)rm.GetObject("$this.IconStopped");
								break;
							case "warning":
								labelActualState.ForeColor = Color.Red;
								if(MELRENEXNotifyIcon.Icon == iconNormal)
									MELRENEXNotifyIcon.Icon = (System.Drawing.Icon)rm.GetObject("$this.IconStopped");
								else
									MELRENEXNotifyIcon.Icon = iconNormal;
								break;
							case "working":
								labelActualState.ForeColor = Color.Blue;
								if(MELRENEXNotifyIcon.Icon == iconNormal)
									MELRENEXNotifyIcon.Icon = (System.Drawing.Icon)rm.GetObject("$this.IconWorking");
								else
									MELRENEXNotifyIcon.Icon = iconNormal;
								break;
							default:
								labelActualState.ForeColor = SystemColors.ControlText;
								if(MELRENEXNotifyIcon.Icon == iconNormal)
									MELRENEXNotifyIcon.Icon = (System.Drawing.Icon)rm.GetObject("$this.Icon2");
								else
									MELRENEXNotifyIcon.Icon = iconNormal;
								break;
						}
						stateType = null;

						// Forces an immediate repaint of each label.
						labelInfoMode.Refresh();
						labelInfoParams.Refresh();
						labelInfoNextRunningTime.Refresh();
						labelInfoLastRunningTime.Refresh();
						labelInfoLastRunningTimeWithSuccess.Refresh();
						labelInfoCurrentTime.Refresh();
						labelActualState.Refresh();

						if(df != null)
							df.updateStatus(state, stateType);

						// A licence error stops the client and closes df and cf. It leaves only
						// the close item in the tray menu, disables the panel, brings the window
						// back and sets exitflag so it can close. The flag then ends the loop.
						if(actualState.Equals("Licence error"))
						{
							stopApp();
							try
							{
								df.Close();
								df.Dispose();
								if(cf != null)
								{
									cf.Close();
									cf.Dispose();
									cf = null;
								}
							}
							catch(Exception)
							{
							}
							MELRENEXNotifyIcon.ContextMenu.MenuItems.Clear();
							MELRENEXNotifyIcon.ContextMenu.MenuItems.Add(rm.GetString(Name + ".buttonClose.Text"),
								new System.EventHandler(buttonClose_Click));
							panel1.Enabled = false;
							WindowState = FormWindowState.Normal;
							exitflag = true;
							licenceError = true;
						}
					}
					};
					if(IsHandleCreated)
						Invoke(show);
					// Leaves the loop after a licence error; the thread then ends.
					if(licenceError)
						break;
					if(status != null)
						status.Clear();
					status = null;
					// This one-second wait sets the refresh rate, the clock tick and the blink
					// speed.
					Thread.Sleep(1000);
				}
			}
			catch(ThreadAbortException)
			{
			}
		}

		#endregion

		#region event handlers

		private void buttonStart_Click(object sender, System.EventArgs e)
		{
			start();
		}

		private void buttonStop_Click(object sender, System.EventArgs e)
		{
			stop();
		}

		private void buttonAbout_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutForm = new AboutForm( rm );
			aboutForm.Show();
			aboutForm.TopMost = true;
		}

		/// <summary>
		/// Also wired to the tray double-click. A visible window in normal state is hidden; a
		/// minimised or hidden one is restored and focused.
		/// </summary>
		private void buttonHide_Click(object sender, System.EventArgs e)
		{
			if(Visible)
				if(WindowState == FormWindowState.Normal)
					notifyHide_Click(sender, e);
				else
					notifyShow_Click(sender, e);
			else
				notifyShow_Click(sender, e);
		}

		/// <summary>
		/// The first question confirms exit. The second asks whether to stop the service too;
		/// answering No still exits and leaves the service running. Failures to stop either are
		/// ignored.
		/// </summary>
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show(rm.GetString(Name + ".messageBoxDesc11"),
				rm.GetString(Name + ".messageBox11").Replace("$application$", System.Windows.Forms.Application.ProductName),
				MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
			{
				if(MessageBox.Show(rm.GetString(Name + ".messageBoxDesc12"),
					rm.GetString(Name + ".messageBox12").Replace("$application$", System.Windows.Forms.Application.ProductName),
					MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
				{
					try
					{
						ECODservice.Stop();
					}
					catch(Exception)
					{
					}
				}
				try
				{
					stopApp();
				}
				catch(Exception)
				{
				}
				exitflag = true;
				MELRENEXNotifyIcon.Visible = false;
				try
				{
					updateControl.Abort();
				}
				catch(Exception)
				{
				}
				Application.Exit();
				Close();
			}
			else
				exitflag = false;
		}

		private void notifyShow_Click(object sender, System.EventArgs e)
		{
			Visible = true;
			this.WindowState = System.Windows.Forms.FormWindowState.Normal;
			Focus();
		}

		private void notifyHide_Click(object sender, System.EventArgs e)
		{
			Visible = false;
		}

		/// <summary>
		/// Bound to Closing in the constructor; turns the window's close button into a show/hide
		/// toggle until exitflag is set.
		/// </summary>
		private void CloseButtonHandler(object sender, CancelEventArgs e)
		{
			if(!exitflag)
			{
				e.Cancel = true;
				if(Visible)
					notifyHide_Click(sender, e);
				else
					notifyShow_Click(sender, e);
			}
		}

		private void buttonRun_Click(object sender, System.EventArgs e)
		{
			runWorkerNow();
		}

		/// <summary>
		/// ShowDialog blocks until df is closed or hidden; the focus and list refresh run only
		/// after that.
		/// </summary>
		private void buttonData_Click(object sender, EventArgs e)
		{
			df.ShowDialog();
			// Mono leaves the panel disabled when a dialog ends by hiding, as df does.
			Enabled = true;
			df.Focus();
			df.fillRelationsList();
		}

		/// <summary>
		/// Tray entry: shows the main window first and opens df modally only when it is not already
		/// showing; otherwise it just focuses it.
		/// </summary>
		private void buttonData_Click2(object sender, EventArgs e)
		{
			Visible = true;
			if(!df.Visible)
			{
				df.ShowDialog();
				Enabled = true;
			}
			df.Focus();
			df.fillRelationsList();
		}

		#endregion

		/// <summary>
		/// Sets the window title and then the text of every control at any depth from keys of the
		/// form "ECAppMain.&lt;control name&gt;.Text"; for example, buttonStart reads
		/// "ECAppMain.buttonStart.Text".
		/// </summary>
		private void iterateThroughControls(Control.ControlCollection collect)
		{
			this.Text = rm.GetString(Name+".Text");
			foreach(Control c in collect)
			{
				c.Text = rm.GetString(Name+"."+c.Name+".Text");
				iterateThroughControlsRec(c.Controls);
			}
		}

		private void iterateThroughControlsRec(Control.ControlCollection collect)
		{
			foreach(Control c in collect)
			{
				c.Text = rm.GetString(Name+"."+c.Name+".Text");
				iterateThroughControlsRec(c.Controls);
			}
		}

		/// <summary>
		/// Reads a date from datestr starting at index start: characters 0–3 give the year, 5–6 the
		/// month and 8–9 the day, with the separators skipped and the time at midnight. On null,
		/// empty or unparseable input, flag is false and the result is the zero DateTime.
		/// </summary>
		private DateTime parseDate2(string datestr, int start, ref bool flag)
		{
			DateTime ret = new DateTime(0);
			if(datestr != null && datestr.Length > 0)
			{
				try
				{
					datestr = datestr.Substring(start);
					ret = new DateTime(
						int.Parse(datestr.Substring(0, 4)), int.Parse(datestr.Substring(5, 2)), int.Parse(datestr.Substring(8, 2)), 0, 0, 0
						);
					flag = true;
					return ret;
				}
				catch(Exception)
				{
					flag = false;
					return ret;
				}
			}
			else
			{
				flag = false;
				return ret;
			}
		}

		/// <summary>
		/// English is always added first. After that, each folder beside the application whose name
		/// is a valid culture, and whose resources give a non-empty languageString, is added with
		/// its flag image. Folders that fail any check are skipped.
		/// </summary>
		private void checkLanguages()
		{
			try
			{
				languages.Add("English", "en-gb", rm.GetObject("language.gif", new System.Globalization.CultureInfo("en-gb")));

				// read application base path from registry that contains languages folders
				TalbeNix.SharedData.readPath();

				// check for folders parallel to application folder
				if(TalbeNix.SharedData.appBasePath != null &&
					TalbeNix.SharedData.appBasePath != "")
				{
					string[] directories = System.IO.Directory.GetDirectories(TalbeNix.SharedData.appBasePath);
						
					foreach(string s in directories)
					{
						// Guards Substring when the path ends with a separator.
						if(s.Length > s.LastIndexOf(System.IO.Path.DirectorySeparatorChar))
						{
							string cul = s.Substring(s.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
							try
							{
								System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(cul);
								System.Resources.ResourceSet rs = rm.GetResourceSet(ci, true, false);
								string lang = rs.GetString("languageString");
								object flag = rs.GetObject("language.gif");
								if(lang.Length > 0)
									languages.Add(lang, cul, flag);
							}
							catch(Exception)
							{
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Saves the choice and reapplies it to this form, cf, df, ec and the tray menu in that
		/// order. An exception at any step skips the steps after it.
		/// </summary>
		public void changeLanguage(string culturestr)
		{
			try
			{
				// zapisanie w rejestrze
				RegistryKey rk = Registry.LocalMachine;

				// CreateSubKey creates the key if it does not exist and opens it for writing,
				// which needs write access to LocalMachine.
				rk = rk.CreateSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2\Languages");
				rk.SetValue("Language", culturestr);
				// Closed at once, so the service, told below, reads the new value.
				rk.Close();

				// ustawienie watku
				ci = new System.Globalization.CultureInfo(culturestr, true);
				Thread.CurrentThread.CurrentUICulture = ci;

				// zmiana w Languages
				languages.CurrentLanguage = culturestr;

				// refresh
				iterateThroughControls(Controls);

				cf.iterateThroughControls(cf.Controls);
				cf.regenerateLanguagesButt();
				// The saved values are loaded again, so no change is pending, as when the window opens.
				cf.setParams();
				cf.setDefaultLocalParams();
				cf.setRestartLabel();

				df.iterateThroughControls(df.Controls);
				df.menuIterate2();
				df.setTextForButtons();

				ec.setCultureInfo(ci);

				refreshContextMenu();
			}
			catch(Exception)
			{
				Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
			}
		}

        /// <summary>
        /// Reuses the existing configuration window if there is one; otherwise it creates one in
        /// mode 0. Errors are logged twice, at ERROR and at DEBUG with the stack trace, and then
        /// shown to the user.
        /// </summary>
        private void buttonConfig_Click(object sender, System.EventArgs e)
        {
            try
            {
			    if(cf != null)
				    cf.ShowDialog();
                else
                {
                    cf = new ConfigurationForm(ec, df, rm, this, 0);
				    cf.ShowDialog();
                }
            }
            catch(Exception tmp)
            {
                // The lock on the logger type keeps the two log entries and the message box
                // together.
                lock(typeof(TalbeNix.ECLogger))
                {
                    TalbeNix.ECLogger.logClient("ERROR",
                        "ECAppMain.bConfig_Click", "ECLogger.Error.log.ECApplicationMain1",
                        new string[]{tmp.Message});
				    TalbeNix.ECLogger.logClient("DEBUG",
                        "ECAppMain.bConfig_Click", "ECLogger.Error.log.DataForm3", 
                        new string[]{tmp.Message, tmp.StackTrace});

					MessageBox.Show(rm.GetString(Name + ".messageBoxDesc13").Replace("$exception$", tmp.Message), 
						rm.GetString(Name + ".messageBox13"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

		private void groupBoxInfo_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Frees the window icon once the form has closed.
		/// </summary>
		private void ECAppMain_Closed(object sender, System.EventArgs e)
		{
			Icon.Dispose();
			Icon = null;
		}

		/// <summary>
		/// Rebuilds the tray menu so its items take their text from the current language.
		/// </summary>
		private void refreshContextMenu()
		{
			MELRENEXNotifyIcon.ContextMenu.MenuItems.Clear();
			MELRENEXNotifyIcon.ContextMenu.MenuItems.Add(rm.GetString(Name + ".controlPanel.Text"),
				new System.EventHandler(notifyShow_Click));
			MELRENEXNotifyIcon.ContextMenu.MenuItems.Add(rm.GetString(Name + ".buttonData.Text"),
				new System.EventHandler(this.buttonData_Click2));
			MELRENEXNotifyIcon.ContextMenu.MenuItems.Add("-");
			MELRENEXNotifyIcon.ContextMenu.MenuItems.Add(rm.GetString(Name + ".buttonClose.Text"),
				new System.EventHandler(buttonClose_Click));
		}
    }
}
