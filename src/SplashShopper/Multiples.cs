/*
 * Narrows a shared multiples table to one item's rows and hands them out as Multiple wrappers, by
 * index or as new rows tagged with that item's ID.
 */
using System.Data;
using System.Windows.Forms;


namespace SplashShopper
{
	/// <summary>
	/// Summary description for Multiples.
	/// </summary>
	public class Multiples: View
	{
		/************************************************************/
		//	Constructor


		public Multiples(DataTable tMultiple, int itemID) : base(tMultiple) {
			
			// With itemID 42 the filter becomes StaticFilter followed by " and ItemID=42".
			this.dv.RowFilter = this.StaticFilter + " and ItemID=" + itemID;
			this.itemID = itemID;
		}

		/************************************************************/
		//	Methods
		public Multiple getItem(int index) {
			return new Multiple(this.dv[index]);
		}

		public Multiple add() {
			DataRowView drv =  this.dv.AddNew();
			// ItemID is set on the new row before wrapping, so it matches this view's filter.
			drv["ItemID"] = itemID;
			return new Multiple(drv);
		}

		/************************************************************/
		//	Private members

		private int itemID;
	}
}
