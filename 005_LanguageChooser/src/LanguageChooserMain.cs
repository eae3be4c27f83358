/*
 * A form lets the user pick a UI language and saves the choice to the registry. On construction it
 * builds two tables keyed by display name, one holding culture names and one holding icons, from
 * English plus any folder beside the executable whose culture has its own resources. It then draws
 * one radio button with an icon for each entry. Clicking a button records its culture, switches
 * the thread's UI culture and reloads the Next caption. Next writes the culture name to the
 * registry and exits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;
using of = System.IO.File;
using System.IO;
using cf = System.IO.File;
using pf = System.IO.Path;
using Microsoft.Win32;

namespace LanguageChooser
{
	/// <summary>
	/// Wraps a ResourceManager over this assembly's LanguageResources; the string getters turn a
	/// missing key (null) into an empty string, the other getters return the manager's results
	/// unchanged.
	/// </summary>
	public class CustomResources
	{
		ResourceManager rm;
		public CustomResources()
		{
			rm = new ResourceManager("LanguageChooser.LanguageResources",Assembly.GetExecutingAssembly());
		}

		public string GetString(string key)
		{
			string s = rm.GetString(key);
			if(s!=null)
				return s;
			return "";
		}
		public string GetString(string key,CultureInfo ci)
		{
			string s = rm.GetString(key,ci);
				if(s!=null)
				return s;
			return "";
		}
		public object GetObject(string name)
		{
			return rm.GetObject(name);
		}
		public object GetObject(string name, System.Globalization.CultureInfo info)
		{
			return rm.GetObject(name,info);
		}
		public ResourceSet GetResourceSet(System.Globalization.CultureInfo ci, bool par1, bool par2)
		{
			return rm.GetResourceSet(ci,par1,par2);
		}
	}

	/// <summary>
	/// Summary description for LanguageChooser.
	/// </summary>
	public class LanguageChooser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox GroupBoxChooseLanguage;
		private System.Windows.Forms.Button buttonNext;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Maps display name to culture name, e.g. "English" to "en-gb"; LIcons maps the same
		/// display names to icon objects, which may be null.
		/// </summary>
		private System.Collections.Hashtable languages=new System.Collections.Hashtable();
		private System.Collections.Hashtable LIcons=new System.Collections.Hashtable();
		/// <summary>
		/// Culture name of the chosen radio button; it stays empty until a button is clicked, and
		/// buttonNext_Click refuses to continue while it is empty.
		/// </summary>
		private string languageStr="";
		private CustomResources rm=null;
		public LanguageChooser()
		{
			InitializeComponent();
			rm = new CustomResources();
			// Must run before generateLanguagesButtons, which reads the tables it fills.
			checkLanguages();
			generateLanguagesButtons(languages,GroupBoxChooseLanguage);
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
			this.GroupBoxChooseLanguage = new System.Windows.Forms.GroupBox();
			this.buttonNext = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// GroupBoxChooseLanguage
			// 
			this.GroupBoxChooseLanguage.Location = new System.Drawing.Point(8, 8);
			this.GroupBoxChooseLanguage.Name = "GroupBoxChooseLanguage";
			this.GroupBoxChooseLanguage.Size = new System.Drawing.Size(504, 280);
			this.GroupBoxChooseLanguage.TabIndex = 0;
			this.GroupBoxChooseLanguage.TabStop = false;
			this.GroupBoxChooseLanguage.Text = "Langauges";
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(392, 296);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(120, 23);
			this.buttonNext.TabIndex = 1;
			this.buttonNext.Text = "Next>";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// LanguageChooser
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 325);
			this.ControlBox = false;
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.GroupBoxChooseLanguage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "LanguageChooser";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Language chooser";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new LanguageChooser());
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			if(!languageStr.Equals(""))
			{
				// Any write error is shown in its own message box by writeLanguageToRegister, and
				// the form then exits without checking the result.
				this.writeLanguageToRegister();
				try
				{
					Application.Exit();
				}
				catch
				{
					this.Close();
				}
			}
			else
			{
				MessageBox.Show("Choose Language ","Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
		/// <summary>
		/// Creates or opens the subkey under HKEY_LOCAL_MACHINE and stores languageStr as the
		/// string value "Language"; any exception, such as lacking rights to that hive, is reported
		/// with its stack trace and yields false.
		/// </summary>
		public bool writeLanguageToRegister()
		{
			try
			{
				RegistryKey rk = Registry.LocalMachine;
				rk = rk.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\Languages");
				string tmp = new string(languageStr.ToCharArray());
				rk.SetValue("Language",tmp);
				return true;
			}
			catch (System.Exception excep)
			{
				MessageBox.Show("Error when writing to register!\n"+excep.Message+"\n"+excep.StackTrace,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// Draws at most 24 entries in columns of eight; for i=10 the column is 1 and the row is 2,
		/// so the button lands at (195,110) and its icon at (160,110). A lone entry starts checked.
		/// </summary>
		private void generateLanguagesButtons(System.Collections.Hashtable table, System.Windows.Forms.GroupBox gb1)
		{
			int space=45;
			int itemsToGenerate=24;
			if(itemsToGenerate>table.Count)
				itemsToGenerate=table.Count;
			System.Collections.IDictionaryEnumerator ide=table.GetEnumerator();
			System.Collections.IDictionaryEnumerator ide1=LIcons.GetEnumerator();
			for (int i = 0; i < itemsToGenerate; i++) 
			{
				ide.MoveNext();
				ide1.MoveNext();
				PictureBox PIB=new PictureBox();
				RadioButton RB=new RadioButton();
				if(itemsToGenerate==1)
					RB.Checked=true;
				RB.Location = new System.Drawing.Point(45+(i/8)*150, 20+((i%8)*space));
				PIB.Location=new System.Drawing.Point(10+((i/8)*150),20+((i%8)*space));
				RB.TabIndex = i+1;
				PIB.Size=new System.Drawing.Size(32,32);
				if(ide1.Value!=null)
					PIB.Image=(Image)ide1.Value;
				// Name carries the culture name that languages_Click reads back; Text shows the
				// display name.
				RB.Name=(string)ide.Value;
				RB.Text=(string)ide.Key;
				RB.Size=new System.Drawing.Size(100,20);
				gb1.Controls.Add(RB);
				gb1.Controls.Add(PIB);
				RB.Click += new System.EventHandler(languages_Click);
			}
		}
		/// <summary>
		/// A subdirectory counts as a language only if its name parses as a culture and a resource
		/// set loads for that exact culture (no parent fallback) with a non-empty "languageString".
		/// Bad names, missing sets or keys, and duplicate display names throw and are dropped by
		/// the empty catch.
		/// </summary>
		private void checkLanguages()
		{
			ResourceManager rm = new ResourceManager("LanguageChooser.LanguageResources",Assembly.GetExecutingAssembly());
      
			languages.Add("English","en-gb");
			LIcons.Add("English",rm.GetObject("language.gif",new CultureInfo("en-gb")));
			string pathToApp=Application.ExecutablePath;
			// Strips the file name, leaving the executable's directory.
			pathToApp=pathToApp.Substring(0,pathToApp.LastIndexOf(pf.DirectorySeparatorChar));
			string[] subdirs=System.IO.Directory.GetDirectories(pathToApp);
			foreach (string item in subdirs)
				if(item.Length>item.LastIndexOf(@"\"))
					{
					string substring = item.Substring(item.LastIndexOf(pf.DirectorySeparatorChar)+1);
					try
					{
						CultureInfo ci2=new CultureInfo(substring);
						ResourceSet rs=rm.GetResourceSet(ci2,true,false);
						string languageString=rs.GetString("languageString");
						object o=rs.GetObject("language.gif");
						if(languageString.Length>0)
						{
							languages.Add(languageString, substring);
							LIcons.Add(languageString, o);
						}
					}
					catch(System.Exception)
					{
					}
				}
		}

		/// <summary>
		/// Acts only when the sender ends up checked; a culture that cannot be created or loaded
		/// leaves the caption unchanged, though languageStr is already set.
		/// </summary>
		private void languages_Click(object sender, System.EventArgs e)
		{
			int ileI=24;
			if(languages.Count<ileI)
				ileI=languages.Count;
			RadioButton rb=(RadioButton)sender;
			if(rb.Checked)
			{
				languageStr=rb.Name;
				try
				{
					Thread.CurrentThread.CurrentUICulture=new CultureInfo(rb.Name);
					buttonNext.Text=rm.GetString("MELRENEXParamsMigrationMain.button1.Text",new CultureInfo(rb.Name));
				}
				catch
				{
				}
			}
			
		}

	}
}
