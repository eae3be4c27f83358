/*
 * List-view subitem holding display text plus a bool flag, read with getFlag and changed with
 * setFlag.
 */
using System.Windows.Forms;

namespace FenriRen
{
	public class CustItem :ListViewItem.ListViewSubItem
	{
		private bool flag;
		public CustItem(string p_str, bool p_flag, ListViewItem item):base(item,p_str)
		{
			flag=p_flag;
		}
		public void setFlag(bool p_flag)
		{
			this.flag=p_flag;
		}
		public bool getFlag()
		{
			return flag;
		}
	}
}
