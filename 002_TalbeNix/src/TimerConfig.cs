/*
 * Holds a schedule as public fields: an hour range, an interval, six flags and six minute values.
 * The parameterised constructor clamps the hours and the interval into 0 to 23 and each minute
 * value into 0 to 59 before storing them, and copies the flags unchanged. The parameterless
 * constructor keeps the field defaults.
 */
namespace TalbeNix
{
	/// <summary>
	/// Schedule settings: hour range, interval and up to six minute marks.
	/// </summary>
	public class TimerConfig
	{
		/// <summary>
		/// The defaults span the whole day, 0 to 23, with interval 1; values assigned straight to
		/// these fields skip the clamping.
		/// </summary>
		public int hoursFrom = 0;
		public int hoursTo = 23;
		public int interval = 1;
		
		public bool cbMinutes1 = false;
		public bool cbMinutes2 = false;
		public bool cbMinutes3 = false;
		public bool cbMinutes4 = false;
		public bool cbMinutes5 = false;
		public bool cbMinutes6 = false;
		public int tbMinutes1 = 0;
		public int tbMinutes2 = 0;
		public int tbMinutes3 = 0;
		public int tbMinutes4 = 0;
		public int tbMinutes5 = 0;
		public int tbMinutes6 = 0;
		public TimerConfig()
		{
		}

		public TimerConfig(int phoursFrom, int phoursTo, int pinterval,
			bool pcbMinutes1, bool pcbMinutes2, bool pcbMinutes3, bool pcbMinutes4, bool pcbMinutes5, bool pcbMinutes6, 
			int ptbMinutes1, int ptbMinutes2, int ptbMinutes3, int ptbMinutes4, int ptbMinutes5, int ptbMinutes6)
		{
			// For example, 25 becomes 23 and -3 becomes 0; a start hour above the end hour is kept
			// as given.
			if (phoursFrom > 23) phoursFrom = 23;if (phoursFrom < 0) phoursFrom = 0;this.hoursFrom = phoursFrom;
			if (phoursTo > 23) phoursTo = 23; if (phoursTo < 0) phoursTo = 0;this.hoursTo = phoursTo;
			// Interval uses the same 0 to 23 bounds as the hours, so 0 can be stored.
			if (pinterval > 23) pinterval = 23;if (pinterval < 0) pinterval = 0;this.interval = pinterval;

			// For example, 75 becomes 59 and -1 becomes 0.
			if (ptbMinutes1 > 59) ptbMinutes1 = 59; if (ptbMinutes1 < 0) ptbMinutes1 = 0; this.tbMinutes1 = ptbMinutes1;
			if (ptbMinutes2 > 59) ptbMinutes2 = 59; if (ptbMinutes2 < 0) ptbMinutes2 = 0; this.tbMinutes2 = ptbMinutes2;
			if (ptbMinutes3 > 59) ptbMinutes3 = 59; if (ptbMinutes3 < 0) ptbMinutes3 = 0; this.tbMinutes3 = ptbMinutes3;
			if (ptbMinutes4 > 59) ptbMinutes4 = 59; if (ptbMinutes4 < 0) ptbMinutes4 = 0; this.tbMinutes4 = ptbMinutes4;
			if (ptbMinutes5 > 59) ptbMinutes5 = 59; if (ptbMinutes5 < 0) ptbMinutes5 = 0; this.tbMinutes5 = ptbMinutes5;
			if (ptbMinutes6 > 59) ptbMinutes6 = 59; if (ptbMinutes6 < 0) ptbMinutes6 = 0; this.tbMinutes6 = ptbMinutes6;

			this.cbMinutes1 = pcbMinutes1 ;
			this.cbMinutes2 = pcbMinutes2 ;
			this.cbMinutes3 = pcbMinutes3 ;
			this.cbMinutes4 = pcbMinutes4 ;
			this.cbMinutes5 = pcbMinutes5 ;
			this.cbMinutes6 = pcbMinutes6 ;
		}
	}
}
