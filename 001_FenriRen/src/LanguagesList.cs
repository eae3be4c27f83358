using System.Collections;

namespace FenriRen
{
	/// <summary>
	/// Ordered list of languages. Each entry holds a display name, a code (the culture name, or
	/// the radio button that stands for it) and an image (the flag, or its picture box). The
	/// entries are read in order with toBeginning and getNext.
	/// </summary>
	public class LanguagesList
	{
		private ArrayList entries = new ArrayList();
		private int position = 0;
		private string currentLanguage = "";

		public string CurrentLanguage
		{
			get
			{
				return currentLanguage;
			}
			set
			{
				currentLanguage = value;
			}
		}

		public int Count
		{
			get
			{
				return entries.Count;
			}
		}

		public void Add(string name, object code, object image)
		{
			entries.Add(new object[]{name, code, image});
		}

		public void toBeginning()
		{
			position = 0;
		}

		/// <summary>
		/// Returns {name, code, image} and moves the cursor on; past the end an empty array.
		/// </summary>
		public object[] getNext()
		{
			if(position >= entries.Count)
				return new object[0];
			return (object[])entries[position++];
		}
	}
}
