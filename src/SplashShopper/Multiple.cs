/*
 * Presents one row of the multiples table as typed properties. ID and ItemID are read-only here,
 * ItemID being set by Multiples.add; the StoreID, Custom2 and Price setters throw unless the base
 * reports edit mode, then write the column and raise NeedsSync. Getters cast directly, so a DBNull
 * cell makes them throw.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace SplashShopper
{
	/// <summary>
	/// Summary description for Multiple.
	/// </summary>
	public class Multiple: RowView
	{

		/************************************************************/
		// Constructor

		public Multiple(DataRowView drv) : base(drv)
		{
		}

		/************************************************************/
		// Public Properts

		public int ID {
			get { return (int) this.drv["ID"]; }
		}
		public int ItemID {
			get { return (int) this.drv["ItemID"]; }
		}
		public int StoreID {
			get { return (int) this.drv["StoreID"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["StoreID"] = value;
				this.NeedsSync = true;
			}
		}

		public string Custom2 {
			get { return (string) this.drv["Custom2"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Custom2"] = value;
				this.NeedsSync = true;
			}
		}
		public double Price {
			get { return (double) this.drv["Price"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Price"] = value;
				this.NeedsSync = true;
			}
		}
	}
}
