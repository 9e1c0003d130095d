/*
 * Drives the list screen and its dialogs as a user would, on the first-run data that Device.Start
 * writes. ShowDialog blocks, so each dialog's answer is queued with OnNextDialog before the click
 * that opens it. Answers for a dialog's own child dialogs are queued inside its handler, before
 * the click there that opens them.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace SplashShopper.Tests
{
	public class ItemTests
	{
		/// <summary>
		/// Turns the combo's event handler on, so that setting SelectedValue runs the same code a
		/// tap does, as Device.Open does for the screen's own combos.
		/// </summary>
		static ComboBox Combo(Form form, string name)
		{
			ComboBox combo = Device.Field<ComboBox>(form, name);
			combo.EnableEventHandler = true;
			return combo;
		}

		[Fact]
		public void NewItemRefusesAnEmptyNameAndAddsTheItemWithItsFields()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			string said = null;
			Device.OnNextDialog(delegate(Form details)
			{
				// Saving with the name still empty shows the "Need Name" box, which the queued
				// answer closes with OK.
				var box = Device.Answer(DialogResult.OK);
				Device.Call(details, "validateFields");
				said = box.ToString();
				Device.Field<TextBox>(details, "textItem").Text = "Eggs";
				// Choosing the combo's edit row opens the names editor, where New opens a name
				// dialog; both answers are queued before that selection.
				Device.OnNextDialog(delegate(Form edit)
				{
					Device.OnNextDialog(delegate(Form name)
					{
						Device.Field<TextBox>(name, "textBox1").Text = "FreshMart";
						Device.Click(name, "menuOk");
					});
					Device.Click(edit, "menuNew");
					Device.Click(edit, "menuDone");
				});
				ComboBox store = Combo(details, "cmboStore");
				store.SelectedValue = ComboBox.EDIT_ID;
				// Once the editor closes, the new store is picked, along with category 3, which
				// reads "Dairy" below.
				store.SelectedValue = shopper.SplashDB.Stores.getID("FreshMart");
				Combo(details, "cmboCategories").SelectedValue = 3;
				Device.Field<TextBox>(details, "textQty").Text = "2";
				Device.Field<TextBox>(details, "txtPrice").Text = "1.5";
				Device.Field<CheckBox>(details, "chkCoupon").Checked = true;
				Device.Field<TextBox>(details, "textNote").Text = "brown";
				Device.Click(details, "menuItem1");
			});
			Device.Click(shopper, "menuNewItem");
			Assert.Equal("Need Name", said);
			// The view is in name order, so Eggs lands between Bread and Milk.
			Assert.Equal(new string[] {"Apples", "Bread", "Eggs", "Milk"}, Device.Names(shopper.listAllView));
			Item eggs = shopper.SplashDB.AllItems.getItem(2);
			Assert.Equal("Dairy", eggs.Category);
			Assert.Equal("FreshMart", eggs.Store);
			Assert.Equal(ComboBox.ALL_ID, shopper.cmboStore.SelectedValue);
			// A quantity of 2 at a price of 1.5 gives 3.0.
			Assert.Equal(3.0, eggs.Price * eggs.Qty);
			Assert.True(eggs.IsCoupon);
			Assert.Equal("brown", eggs.Note);
			Assert.True(eggs.Needed);
			shopper.Close();
		}

		[Fact]
		public void EditItemChangesItAndTheRecentItemsMenuFillsTheName()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			// Row 1 is Bread; renamed to Rye Bread, it sorts after Milk and shows at row 2.
			Device.Select(shopper.listAllView, 1);
			Device.OnNextDialog(delegate(Form details)
			{
				Device.Field<TextBox>(details, "textItem").Text = "Rye Bread";
				Device.Click(details, "menuItem1");
			});
			Device.Click(shopper, "menuEditItem");
			Assert.Equal("Rye Bread", shopper.listAllView.Items[2].Text);
			string name = null;
			Device.OnNextDialog(delegate(Form details)
			{
				ContextMenu recent = Device.Field<ContextMenu>(details, "itemContextMenu");
				// OnPopup is called directly to fill the recent-items menu, whose first entry is
				// the name just edited; menuItem2 then leaves without adding, so the count stays
				// at 3.
				Device.Call(recent, "OnPopup", EventArgs.Empty);
				recent.MenuItems[0].PerformClick();
				name = Device.Field<TextBox>(details, "textItem").Text;
				Device.Click(details, "menuItem2");
			});
			Device.Click(shopper, "menuNewItem");
			Assert.Equal("Rye Bread", name);
			Assert.Equal(3, shopper.listAllView.Items.Count);
			shopper.Close();
		}

		[Fact]
		public void DeleteItemRemovesTheSelectedItem()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			Device.Select(shopper.listAllView, 1);
			// Answers the delete confirmation with OK, so Bread, at row 1, is removed.
			Device.Answer(DialogResult.OK);
			Device.Click(shopper, "menuDeleteItem");
			Assert.Equal(new string[] {"Apples", "Milk"}, Device.Names(shopper.listAllView));
			shopper.Close();
		}

		[Fact]
		public void AnItemInSeveralStoresShowsUnderEachStoresFilterWithThatStoresPrice()
		{
			frmListOfLists lists = Device.Start();
			lists.SplashDB.loadList(1);
			int a = lists.SplashDB.Stores.add("Store A");
			int b = lists.SplashDB.Stores.add("Store B");
			lists.SplashDB.Stores.add("Store C");
			List groceries = lists.SplashDB.ActiveList;
			// The per-store price setting, like the other List setters, changes only inside
			// beginEdit and endEdit.
			groceries.beginEdit();
			groceries.TrackPerStorePrices = true;
			groceries.endEdit();
			frmShopper shopper = Device.Open(lists, 1);
			Device.Select(shopper.listAllView, 0);
			Device.OnNextDialog(delegate(Form details)
			{
				Device.OnNextDialog(delegate(Form multiple)
				{
					Device.Field<ComboBox>(multiple, "cmboStore1").SelectedValue = a;
					Device.Field<ComboBox>(multiple, "cmboStore2").SelectedValue = b;
					Device.Field<TextBox>(multiple, "textPrice1").Text = "2";
					Device.Field<TextBox>(multiple, "textPrice2").Text = "3";
					Device.Click(multiple, "menuOk");
				});
				// Picking the Multiple row opens the per-store dialog, where Apples costs 2 at
				// Store A and 3 at Store B.
				Combo(details, "cmboStore").SelectedValue = ComboBox.MULTIPLE_ID;
				Device.Click(details, "menuItem1");
			});
			Device.Click(shopper, "menuEditItem");
			shopper.cmboStore.SelectedValue = a;
			Assert.Equal(new string[] {"Apples"}, Device.Names(shopper.listAllView));
			// Sub-item 2 shows the price for the store being filtered on, to two decimals; Store C
			// has no price for Apples, so its view is empty.
			Assert.Equal("2.00", shopper.listAllView.Items[0].SubItems[2].Text);
			shopper.cmboStore.SelectedValue = b;
			Assert.Equal(new string[] {"Apples"}, Device.Names(shopper.listAllView));
			Assert.Equal("3.00", shopper.listAllView.Items[0].SubItems[2].Text);
			shopper.cmboStore.SelectedValue = lists.SplashDB.Stores.getID("Store C");
			Assert.Empty(Device.Names(shopper.listAllView));
			shopper.Close();
		}

		[Fact]
		public void TheStoreComboEditsAddsRenamesAndDeletesStores()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			Device.OnNextDialog(delegate(Form edit)
			{
				ListBox names = Device.Field<ListBox>(edit, "listNames");
				Device.OnNextDialog(delegate(Form name)
				{
					Device.Field<TextBox>(name, "textBox1").Text = "Market";
					Device.Click(name, "menuOk");
				});
				Device.Click(edit, "menuNew");
				// The stores editor starts empty, since the view hides reserved rows, so the new
				// store is row 0.
				Assert.Equal(new object[] {"Market"}, new object[] {names.Items[0]});
				names.SelectedIndex = 0;
				Device.OnNextDialog(delegate(Form name)
				{
					Device.Field<TextBox>(name, "textBox1").Text = "Corner Shop";
					Device.Click(name, "menuOk");
				});
				Device.Click(edit, "menuEdit");
				Assert.Equal("Corner Shop", names.Items[0]);
				Device.Click(edit, "menuDone");
			});
			shopper.cmboStore.SelectedValue = ComboBox.EDIT_ID;
			int id = shopper.SplashDB.Stores.getID("Corner Shop");
			Assert.True(id > 0);
			// After the editor closes, the combo returns to All instead of staying on the edit
			// row.
			Assert.Equal(ComboBox.ALL_ID, shopper.cmboStore.SelectedValue);

			Item apples = shopper.SplashDB.AllItems.getItem(0);
			apples.beginEdit();
			apples.StoreID = id;
			apples.Store = "Corner Shop";
			apples.endEdit();
			Device.OnNextDialog(delegate(Form edit)
			{
				Device.Field<ListBox>(edit, "listNames").SelectedIndex = 0;
				Device.Click(edit, "menuDelete");
				Assert.Equal(0, Device.Field<ListBox>(edit, "listNames").Items.Count);
				Device.Click(edit, "menuDone");
			});
			shopper.cmboStore.SelectedValue = ComboBox.EDIT_ID;
			// Once a store is deleted, getID answers -1 for its name, and the items filed under it
			// move to Unfiled.
			Assert.Equal(-1, shopper.SplashDB.Stores.getID("Corner Shop"));
			Assert.Equal(ComboBox.UNFILED_ID, shopper.SplashDB.AllItems.getItem(0).StoreID);
			shopper.Close();
		}

		[Fact]
		public void NewNameRefusesAnEmptyOrDuplicateName()
		{
			SplashShopperDataBase db = Device.FirstLoad();
			db.loadList(1);
			// The mode is static and shared, so it is set here in case an earlier case left it on
			// NAME_EDIT.
			frmEditNames.NAME_MODE = frmEditNames.NAME_NEW;
			frmNewName name = new frmNewName(db.Categories, 0, 31);
			name.Show();
			var said = Device.Answer(DialogResult.OK);
			Device.Click(name, "menuOk");
			Assert.Equal("Need Name", said.ToString());
			// Dairy is already a category, so the dialog refuses it and the count stays at three.
			Device.Field<TextBox>(name, "textBox1").Text = "Dairy";
			said = Device.Answer(DialogResult.OK);
			Device.Click(name, "menuOk");
			Assert.Equal("Duplicate Name", said.ToString());
			Assert.Equal(3, db.Categories.count);
			name.Close();
		}

		[Fact]
		public void QuickListsKeepTheNeededItemsAndMarkThemNeededAgain()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			SplashShopperDataBase db = shopper.SplashDB;
			Device.OnNextDialog(delegate(Form name)
			{
				Device.Field<TextBox>(name, "textBox1").Text = "Weekly";
				Device.Click(name, "menuOk");
			});
			Device.Click(shopper, "newQuickList");
			Assert.Equal("Weekly", db.QuickLists[0]);

			Device.Need(db, "Bread");
			Device.OnNextDialog(delegate(Form name)
			{
				Device.Field<TextBox>(name, "textBox1").Text = "Weekly";
				// Saving under an existing name asks first; answering Yes replaces that quick list
				// instead of adding a second one.
				Device.Answer(DialogResult.Yes);
				Device.Click(name, "menuOk");
			});
			Device.Click(shopper, "newQuickList");
			Assert.Equal(1, db.QuickLists.count);

			Device.Answer(DialogResult.OK);
			Device.Click(shopper, "menuMarkUnneeded");
			// With nothing needed after Mark Unneeded, the command only shows a box titled
			// "Memorized Lists".
			var said = Device.Answer(DialogResult.OK);
			Device.Click(shopper, "newQuickList");
			Assert.Equal("Memorized Lists", said.ToString());

			MenuItem quickLists = Device.Field<MenuItem>(shopper, "menuQuickList");
			// The apply submenu is filled when its parent pops up, so OnPopup runs before its
			// first entry is clicked.
			Device.Call(quickLists, "OnPopup", EventArgs.Empty);
			Device.Field<MenuItem>(shopper, "applyQuickList").MenuItems[0].PerformClick();
			// Applying the list marks three items needed, the two needed at first plus Bread, and
			// the Need tab's title follows them.
			Assert.Equal(3, db.NeededItems.count);
			Assert.Equal("Need (5.38)", Device.Field<TabPage>(shopper, "tabNeeded").Text);
			shopper.Close();
		}

		[Fact]
		public void QuickListEditRenamesAndUpdateTakesTheNeededItems()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			SplashShopperDataBase db = shopper.SplashDB;
			db.QuickLists.add("Weekly");
			Device.OnNextDialog(delegate(Form edit)
			{
				Device.Field<ListBox>(edit, "listNames").SelectedIndex = 0;
				Device.OnNextDialog(delegate(Form name)
				{
					Device.Field<TextBox>(name, "textBox1").Text = "Monthly";
					Device.Click(name, "menuOk");
				});
				Device.Click(edit, "menuEdit");
				Device.Click(edit, "menuDone");
			});
			Device.Click(shopper, "editQuickList");
			Assert.Equal("Monthly", db.QuickLists[0]);

			Device.Need(db, "Bread");
			Device.OnNextDialog(delegate(Form update)
			{
				Assert.IsType<frmUpdateQuickList>(update);
				// The update dialog picks the quick list by ID and asks for confirmation, which OK
				// answers.
				Device.Field<ComboBox>(update, "comboBox1").SelectedValue = db.QuickLists.getID("Monthly");
				Device.Answer(DialogResult.OK);
				Device.Click(update, "menuOk");
			});
			Device.Click(shopper, "updateQuickList");
			// Clearing every need and then applying again shows that the update stored the needed
			// items: the first two plus Bread.
			db.NeededItems.markAllUnneeded();
			db.QuickLists.applyQuickList(db.QuickLists.getID("Monthly"));
			Assert.Equal(3, db.NeededItems.count);
			shopper.Close();
		}
	}
}
