using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Timers;
using Microsoft.Win32;
using System.IO;
using System.Threading;

namespace UpdateApplication
{
	/// <summary>
	/// Podstawowa klasa aplikacji
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Timers.Timer t; //timer na interwa³ sprawdzania aktualizacji
		private int interval = 60000; //interwal od odczytania konfiguracji(by miec miejsce w logach) - wyliczany w procesie
		private string basepath;
		[DllImport("user32.dll", EntryPoint="SendMessage", CallingConvention=CallingConvention.StdCall)]
		private static extern int SendMessage(
			int _WindowHandler,     // handle to destination window 
			int _WM_USER,      // message 
			int _data, // first message parameter 
			int _id   // second message parameter 
			); 
		[DllImport("user32.dll", EntryPoint="FindWindow", CallingConvention=CallingConvention.Winapi)]
		private static extern int FindWindow(
			string _ClassName,     // window class name 
			string _WindowName     // window title 
			); 
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//utworzenie timera
			t = new System.Timers.Timer(5000);
			//przypisanie zdarzenia
			t.Elapsed += new ElapsedEventHandler(t_Elapsed);

			Application.AddMessageFilter(new Showmsg());
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(138, 100);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Opacity = 0;
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.Text = "UpdateApplication";
			this.Load += new System.EventHandler(this.Form1_Load);
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			ProcessStartInfo psi=new ProcessStartInfo();
			Process[] processes=Process.GetProcessesByName("UpdateApplication");
			// GetProcessesByName includes this process, so a count above one means another
			// instance is already running and this one exits without showing a form.
			if(processes.Length>1)
			{
				return;
			}
			Form1 form1=new Form1();
			Application.Run(form1);
		}

		private void Form1_Load(object sender, System.EventArgs e) //przy wczytaniu alikacji
		{
			try
			{
				//odczytujemy catalog domowy programu
				basepath=BasePath;
				//startujemy timer
				t.Start();
			}
			catch(Exception ex) //jak cos wyrzuci to zapisujemy do loga i zamykamy aplikacje
			{
				using(StreamWriter sw=new StreamWriter(BasePath+"serv_log.txt",true))
				{
					sw.WriteLine(DateTime.Now.ToString()+"--->"+ex.ToString());					
				}
				throw;
			}
		}

		private void t_Elapsed(object sender, ElapsedEventArgs e) //co minute sprawdzenie aktualnosci aplikacji
		{
			try
			{
				// Stopping first keeps Elapsed from firing again while a restart is still in
				// progress; finally restarts the timer even when the restart fails.
				t.Stop(); //robienie tego z timerem to przykrywka!!!!!!! nie wiemy jak odczytac zdarzenie koniec procesu
				// The first tick comes after 5000 ms; every later tick uses the registry interval,
				// which is re-read on each tick.
				t.Interval=Interval;
				ProcessStartInfo psi=new ProcessStartInfo();
				Process[] processes=Process.GetProcessesByName("UpdateStarterForService");
				//sprawdzenie czy jest uruchomiony starter
				if(processes.Length>0)
				{
					const int WM_USER=0x0002; //pole komunikatu zamykajacego
					int hWnd = FindWindow("WindowsForms10.Window.8.app3","UpdateStarter"); //znalezienie okna programu
					SendMessage(hWnd,WM_USER,0,0); //wyslanie komunikatu zamykajacego
					// The starter gets 10000 ms to close after the message before it is killed;
					// only the first matching process is handled.
					if(!processes[0].WaitForExit(10000))
					{
						processes[0].Kill();
					}
				}

				//wystartowanie procesu starter dla service
				Process p=Process.Start(BasePath+"UpdateStarterForService.exe");
				// PriorityClass is set after Process.Start, so the starter begins at the default
				// priority.
				p.PriorityClass=ProcessPriorityClass.BelowNormal; //proces low priority
			}
			catch(Exception ex)
			{
				// BasePath is read again here; if the registry lookup is what failed, this write
				// throws out of the handler.
				using(StreamWriter sw=new StreamWriter(BasePath+"serv_log.txt",true))
				{
					sw.WriteLine(DateTime.Now.ToString()+"--->"+ex.ToString());					
				}
			}
			finally
			{
				t.Start();
			}
		}

		#region Class properties
		private int Interval //odczyt interwalu update'a z localmachine w rejestrze
		{
			get
			{
				try
				{
					string interv;
					RegistryKey rk; //Local machine
					// CreateSubKey opens the key or creates it, so a missing key does not end up
					// as null here.
					rk=Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");
					if(rk.GetValue("Interval")!=null)
					{
						interv=rk.GetValue("Interval","").ToString();

						// An empty value is replaced with the current interval and then thrown on
						// purpose, so this tick falls back to the daily interval below.
						if(interv=="")
						{
							rk.SetValue("Interval",interval);
							throw new Exception("");
						}
						interval=int.Parse(interv);
					}
					else  //jak nie ma wpisu, to zrobienie
					{
						// A missing value is written with the current interval, 60000 ms on a
						// first run.
						rk.SetValue("Interval",interval);
					}
				}
				catch
				{
					// Any read or parse failure sets 86400000 ms, one day, and that value stays in
					// the field and is written back on later ticks.
					interval=86400000; //doba
				}
				return interval;

			}
		}

		private string BasePath
		{
			get
			{
				string progname=null;
				RegistryKey rk,rksgawal; //Local machine

				rksgawal=Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix");
				rk=Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");

				if(progname==null)
				{
					progname=rk.GetValue("ReadableProgName","").ToString();
				}
				if(progname=="")
				{
					throw new Exception("Brak wpisu w rejestrach, kontynuacja nie mozliwa");
				}

				// The install folder is stored under the parent key as
				// "<ReadableProgName>_basepath" and is joined to file names directly, so it needs
				// a trailing separator.
				string tmp=rksgawal.GetValue(progname+"_basepath","").ToString();
				if(tmp!="")
				{
					return tmp;
				}
				else
					throw new Exception("Nie ustawiona scieżka globalna, kontynuacja nie mozliwa");
			}
		}
		#endregion




	}
}
