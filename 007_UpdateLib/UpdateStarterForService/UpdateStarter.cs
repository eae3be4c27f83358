using System;
using System.Windows.Forms;
using UpdateApplication;

namespace UpdateStarterForService
{
	/// <summary>
	/// Starter aktualizacji uruchamiany przez UpdateApplication: okno "UpdateStarter" (po tym tytule
	/// szuka go UpdateApplication), ktore sprawdza wersje przez UpdateLib.Main, instaluje sciagnieta
	/// aktualizacje i sie zamyka
	/// </summary>
	public class UpdateStarter : System.Windows.Forms.Form
	{
		private UpdateLib.Main main;
		private bool updateReady=false; //ustawiane przez TryStatusShow: aktualizacja sciagnieta

		public UpdateStarter(UpdateLib.Main main)
		{
			this.main=main;
			this.ControlBox=false;
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			// Opacity 0 with no taskbar entry keeps the window out of sight while it still exists
			// with its title for UpdateApplication to find.
			this.Opacity=0;
			this.ShowInTaskbar=false;
			this.Text="UpdateStarter";
			this.Load+=new System.EventHandler(this.UpdateStarter_Load);
			main.TryStatusShow+=new UpdateLib.Main.dTryStatusShow(main_TryStatusShow);
			main.CriticalError+=new UpdateLib.Main.dCriticalError(main_CriticalError);
			// Close is bound directly, so StopMe ends the starter without any check.
			main.StopMe+=new UpdateLib.Main.dStopMe(Close);
		}

		[STAThread]
		static void Main()
		{
			Application.AddMessageFilter(new Showmsg());
			Application.Run(new UpdateStarter(new UpdateLib.Main()));
		}

		private void UpdateStarter_Load(object sender, System.EventArgs e)
		{
			// updateReady is read as soon as GoMain returns: only a TryStatusShow raised before
			// that makes this install; otherwise the form stays open until StopMe or CriticalError
			// closes it.
			main.GoMain();
			if(updateReady)
			{
				main.Update();
				main.ApplicationStart(true);
				Close();
			}
		}

		private void main_TryStatusShow(string progname)
		{
			updateReady=true;
		}

		private void main_CriticalError(string s)
		{
			Close();
		}
	}
}
