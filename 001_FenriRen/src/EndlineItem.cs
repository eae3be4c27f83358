using System.Windows.Forms;

namespace FenriRen
{
	/// <summary>
	/// A list view cell that also carries the line-ending flag of a relation (0 = default,
	/// 1 = Windows, 2 = Unix), kept apart from its displayed text.
	/// </summary>
	public class EndlineItem :ListViewItem.ListViewSubItem
	{
		private int flag;
		public EndlineItem(string p_str, int p_flag, ListViewItem item):base(item,p_str)
		{
			flag=p_flag;
		}
		public void setFlag(int p_flag)
		{
			this.flag=p_flag;
		}
		public int getFlag()
		{
			return flag;
		}
	}

	/// <summary>
	/// An entry of the line-ending combo box: the text it shows and the flag it stands for.
	/// </summary>
	public class EndlineItem2
	{
		private string text;
		private int flag;
		public EndlineItem2(string p_str, int p_flag)
		{
			text=p_str;
			flag=p_flag;
		}
		public int getFlag()
		{
			return flag;
		}
		public override string ToString()
		{
			return text;
		}
	}
}
