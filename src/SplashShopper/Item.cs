/*
 * Presents one shopping item row as typed properties, each reading its column from the wrapped
 * DataRowView with a direct cast, so a DBNull in a column makes that getter throw. Every setter
 * refuses to run unless the base reports edit mode, then writes the column and raises NeedsSync.
 * The constructor also builds the item's Multiples collection from the passed table, filtered to
 * this item's ID. endEdit stamps the row with the current time before handing off to the base
 * endEdit. ID and Total have no setter here.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SplashShopper
{
	/// <summary>
	/// Summary description for Item.
	/// </summary>
	public class Item: RowView
	{

		/************************************************************/
		// Constructor

		public Item(DataRowView drv, DataTable tMultiple) : base(drv)
		{
			// Reads the ID column through the ID property, so the row must already hold an integer
			// ID; the resulting view keeps only rows of tMultiple whose ItemID equals it.
			this.multiples = new Multiples(tMultiple, this.ID);
		}

		/// <summary>
		/// Writes LastUpdateTime first, then delegates, so the stamp is already in the row when the
		/// base endEdit runs.
		/// </summary>
		public override void endEdit()
		{
			// DateTime.Now.Ticks is the local time counted in 100-nanosecond intervals, stored as
			// a long rather than as a DateTime.
			drv["LastUpdateTime"] = System.DateTime.Now.Ticks;
			base.endEdit ();
		}


		/************************************************************/
		// Public Properts

		public int ID {
			get { return (int) this.drv["ID"]; }
		}

		public string Name {
			get { return (string) this.drv["Name"]; }
			set { 
				// Same guard in every setter below: outside edit mode the assignment throws before
				// touching the row, so neither the column nor NeedsSync changes.
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Name"] = value;
				this.NeedsSync = true;
			}
		}

		public int StoreID {
			get { return (int) this.drv["StoreID"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["StoreID"] = value;
				this.NeedsSync = true;
			}
		}

		public int CategoryID {
			get { return (int) this.drv["CategoryID"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["CategoryID"] = value;
				this.NeedsSync = true;
			}
		}

		public int UnitID {
			get { return (int) this.drv["UnitID"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["UnitID"] = value;
				this.NeedsSync = true;
			}
		}

		public string Store {
			get { return (string) this.drv["Store"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Store"] = value;
				this.NeedsSync = true;
			}
		}

		public string Category {
			get { return (string) this.drv["Category"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Category"] = value;
				this.NeedsSync = true;
			}
		}

		public string Unit {
			get { return (string) this.drv["Unit"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Unit"] = value;
				this.NeedsSync = true;
			}
		}

		public string Custom1{
			get { return (string) this.drv["Custom1"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Custom1"] = value;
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

		/// <summary>
		/// Changing this count only writes the column; it does not add or remove rows in Multiples.
		/// </summary>
		public int nMultiple {
			get { return (int) this.drv["nMultiple"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["nMultiple"] = value;
				this.NeedsSync = true;
			}
		}

		public double Qty {
			get { return (double) this.drv["Qty"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Qty"] = value;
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

		public double Tax {
			get { return (double) this.drv["Tax"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Tax"] = value;
				this.NeedsSync = true;
			}
		}

		/// <summary>
		/// Read-only here; nothing in this class computes or writes Total.
		/// </summary>
		public double Total {
			get { return (double) this.drv["Total"]; }
		}

		public bool ApplyTax {
			get { return (bool) this.drv["ApplyTax"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ApplyTax"] = value;
				this.NeedsSync = true;
			}
		}

		public bool IsCoupon {
			get { return (bool) this.drv["IsCoupon"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["IsCoupon"] = value;
				this.NeedsSync = true;
			}
		}

		public string Note {
			get { return (string) this.drv["Note"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Note"] = value;
				this.NeedsSync = true;
			}
		}

		public bool AutoDelete {
			get { return (bool) this.drv["AutoDelete"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AutoDelete"] = value;
				this.NeedsSync = true;
			}
		}

		public bool Needed {
			get { return (bool) this.drv["Needed"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Needed"] = value;
				this.NeedsSync = true;
			}
		}

		public bool Completed {
			get { return (bool) this.drv["Completed"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Completed"] = value;
				this.NeedsSync = true;
			}
		}


		/************************************************************/

		private Multiples multiples;
		/// <summary>
		/// Returns the single instance built in the constructor, whose filter stays fixed to the ID
		/// read at that time.
		/// </summary>
		public Multiples Multiples {
			get { return multiples; }
		}
	}
}
