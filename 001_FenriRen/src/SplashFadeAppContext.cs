using System;
using System.Windows.Forms;

namespace FenriRen
{
	/// <summary>
	/// Runs the start-up: the splash is shown first (fading in when DoFadeOpen), stays
	/// SecondsSplashShown seconds, fades out when DoFadeClose, and then gives way to the main form;
	/// the message loop ends when the main form closes.
	/// </summary>
	public class SplashFadeAppContext : ApplicationContext
	{
		private Form mainForm;
		private Form splashForm;
		private Timer timer = new Timer();
		private const double fadeStep = 0.1;
		private bool fadingIn = false;
		private bool fadingOut = false;

		public bool DoFadeOpen = false;
		public bool DoFadeClose = false;
		public int SecondsSplashShown = 2;

		public SplashFadeAppContext(Form mainForm, Form splash)
		{
			this.mainForm = mainForm;
			splashForm = splash;
			splashForm.Load += new EventHandler(splashLoad);
			timer.Tick += new EventHandler(timerTick);
			MainForm = splashForm;
		}

		private void splashLoad(object sender, EventArgs e)
		{
			fadingIn = DoFadeOpen;
			if(fadingIn)
			{
				splashForm.Opacity = 0;
				timer.Interval = 50;
			}
			else
				timer.Interval = SecondsSplashShown * 1000;
			timer.Start();
		}

		private void timerTick(object sender, EventArgs e)
		{
			if(fadingIn)
			{
				splashForm.Opacity = Math.Min(1, splashForm.Opacity + fadeStep);
				if(splashForm.Opacity >= 1)
				{
					fadingIn = false;
					timer.Interval = SecondsSplashShown * 1000;
				}
			}
			else if(fadingOut)
			{
				splashForm.Opacity = Math.Max(0, splashForm.Opacity - fadeStep);
				if(splashForm.Opacity <= 0)
					closeSplash();
			}
			else if(DoFadeClose)
			{
				fadingOut = true;
				timer.Interval = 50;
			}
			else
				closeSplash();
		}

		private void closeSplash()
		{
			timer.Stop();
			splashForm.Close();
		}

		/// <summary>
		/// The splash closing hands the loop over to the main form; the main form closing (or
		/// being gone already) ends it.
		/// </summary>
		protected override void OnMainFormClosed(object sender, EventArgs e)
		{
			if(sender == splashForm && !mainForm.IsDisposed)
			{
				MainForm = mainForm;
				mainForm.Show();
			}
			else
				base.OnMainFormClosed(sender, e);
		}
	}
}
