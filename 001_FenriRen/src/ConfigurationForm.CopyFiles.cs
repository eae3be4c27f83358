/*
 * Copies and deletes files for the configuration form, asking the user before overwriting, and
 * updates the restart notice. cp and rm each report failures through localized message boxes built
 * from resourcem strings with placeholder substitution. They log through ECLogger while holding a
 * lock on its type, and return false only after an exception.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using System.Xml.Serialization;

using TalbeNix;

namespace FenriRen
{
	/// <summary>
	/// Summary description for ConfigurationForm.
	/// </summary>
	public partial class ConfigurationForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true even when oldF does not exist (nothing is copied) or when the user declines
		/// to overwrite, so callers cannot tell a skipped copy from a completed one.
		/// </summary>
		private bool cp(String oldF, String newF)
		{
			try
			{
				if (File.Exists(oldF))
				{
					if (File.Exists(newF))
					{
						// The "$filename$" placeholder in the localized text is replaced with the
						// target path before a Yes/No prompt is shown.
						DialogResult res=MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc7").Replace("$filename$", newF), resourcem.GetString(this.Name + ".MessageBox7"), MessageBoxButtons.YesNo, MessageBoxIcon.Stop);
						if (res==DialogResult.Yes)
						{
							// The overwrite flag is required here because newF exists; without it
							// File.Copy throws an IOException.
							File.Copy(oldF,newF,true);
							// Locking on the ECLogger type keeps log calls from different threads
							// from interleaving.
							lock (typeof(ECLogger))
							{
								ECLogger.logClient("DEBUG","ConfigurationForm.cp","ECLogger.Client.log.ConfigurationForm12", oldF, newF);
							}
						}
					}
					else
					{
						File.Copy(oldF,newF);
						lock (typeof(ECLogger))
						{
							ECLogger.logClient("DEBUG","ConfigurationForm.cp","ECLogger.Client.log.ConfigurationForm12", oldF, newF);
						}
					}	
				}
				return true;
			}
			catch (System.Security.SecurityException )
			{
				lock (typeof(ECLogger))
				{
					ECLogger.logClient("ERROR","ConfigurationForm.cp","ECLogger.Client.log.ConfigurationForm13", oldF, newF);
				}
				MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc8").Replace("$newfilename$", newF).Replace("$oldfilename$", oldF), resourcem.GetString(this.Name + ".MessageBox8"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}
			catch (Exception exce)
			{
				lock (typeof(ECLogger))
				{
					ECLogger.logClient("ERROR","ConfigurationForm.cp","ECLogger.Client.log.ConfigurationForm14", oldF, newF, exce.Message);
					ECLogger.logClient("DEBUG","ConfigurationForm.cp", "ECLogger.Error.log.DataForm3", exce.Message, exce.StackTrace);
				}
				MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc9").Replace("$newfilename$", newF).Replace("$oldfilename$", oldF).Replace("$exception$", exce.Message), resourcem.GetString(this.Name + ".MessageBox9"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}
		}

		/// <summary>
		/// Returns true when the file is absent, treating "already gone" as success.
		/// </summary>
		private bool rm(String name)
		{
			try
			{
				if (File.Exists(name))
				{
					File.Delete(name);
					lock (typeof(ECLogger))
					{
						ECLogger.logClient("DEBUG","ConfigurationForm.rm","ECLogger.Client.log.ConfigurationForm15", name);
					}
				}
				return true;
			}
			catch (System.Security.SecurityException )
			{
				// Unlike cp, the message is shown before the error is logged.
				MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc10").Replace("$filename$", name), resourcem.GetString(this.Name + ".MessageBox10"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				lock (typeof(ECLogger))
				{
					ECLogger.logClient("ERROR","ConfigurationForm.rm","ECLogger.Client.log.ConfigurationForm16", name);
				}
				return false;
			}
			catch (Exception exce)
			{
				MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc11").Replace("$filename$", name).Replace("$exception$", exce.Message), resourcem.GetString(this.Name + ".MessageBox11"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				lock (typeof(ECLogger))
				{
					ECLogger.logClient("ERROR","ConfigurationForm.rm","ECLogger.Client.log.ConfigurationForm17", name, exce.Message);
					ECLogger.logClient("DEBUG","ConfigurationForm.rm", "ECLogger.Error.log.DataForm3", exce.Message, exce.StackTrace);
				}
				return false;
			}
		}

		public void setRestartLabel()
		{
			// Only zero clears the label; any other value, including a negative one, shows the
			// restart-required text.
			if (needRestart==0)
				labelRestart.Text="";
			else
				labelRestart.Text=resourcem.GetString(this.Name + ".labelRequiredRestartRequired.Text");
		}
	}
}
