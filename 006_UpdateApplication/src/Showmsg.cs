using System;
using System.Windows.Forms;

namespace UpdateApplication
{
	/// <summary>
	/// Filtr komunikatow: zamyka aplikacje po komunikacie zamykajacym (0x0002), ktory
	/// UpdateApplication wysyla do okna "UpdateStarter"
	/// </summary>
	public class Showmsg : IMessageFilter
	{
		private const int WM_USER=0x0002; //pole komunikatu zamykajacego, jak w Form1

		public bool PreFilterMessage(ref Message m)
		{
			if(m.Msg==WM_USER)
			{
				Application.Exit();
				return true;
			}
			return false;
		}
	}
}
