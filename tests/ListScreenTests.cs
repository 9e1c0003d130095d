/*
 * Drives the list screen through its menus, tabs and list views and checks the screen against the
 * shared database. Each test opens list 1 from a fresh start (Apples 2.50, Bread 1.99, Milk 0.89,
 * with Apples and Milk needed) and closes the screen at the end. Complete changes that data before
 * or during a test. Dialogs are answered ahead of time through Device.OnNextDialog and
 * Device.Answer, so every answer has to be queued before the click that raises its dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SplashShopper.Tests
{
	public class ListScreenTests
	{
		/// <summary>
		/// Selects one row, as a tap does.
		/// </summary>
		static TabControl Tabs(frmShopper shopper)
		{
			// Reads the screen's private tab control by its field name, since the tests need both
			// to read and to set SelectedIndex.
			return Device.Field<TabControl>(shopper, "tabControl1");
		}

		/// <summary>
		/// Sets the list's show-completed flag inside its own edit block, then marks every item
		/// with this name as completed and not needed. The loop does not stop at the first match,
		/// so duplicate names are all changed.
		/// </summary>
		static void Complete(SplashShopperDataBase db, string name, bool showCompleted)
		{
			db.ActiveList.beginEdit();
			db.ActiveList.ShowCompletedItemsInNeedview = showCompleted;
			db.ActiveList.endEdit();
			for (int i = 0; i < db.AllItems.count; i++)
			{
				Item item = db.AllItems.getItem(i);
				if (item.Name != name) continue;
				item.beginEdit();
				item.Completed = true;
				item.Needed = false;
				item.endEdit();
			}
		}

		[Fact]
		public void OpeningAListShowsItsItemsAndTheStoreAndCategoryFiltersWork()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			// A freshly opened list starts with the all-stores filter, so the All view shows all
			// three items.
			Assert.Equal(ComboBox.ALL_ID, shopper.cmboStore.SelectedValue);
			Assert.Equal(new string[] {"Apples", "Bread", "Milk"}, Device.Names(shopper.listAllView));
			// Category 3 holds only Milk here, which shows that the category filter narrows the
			// view.
			shopper.cmboCategories.SelectedValue = 3;
			Assert.Equal(new string[] {"Milk"}, Device.Names(shopper.listAllView));
			shopper.cmboCategories.SelectedValue = ComboBox.ALL_ID;
			// With the category filter reset, the unfiled store filter still shows all three rows,
			// because none of them has a store.
			shopper.cmboStore.SelectedValue = ComboBox.UNFILED_ID;
			Assert.Equal(3, shopper.listAllView.Items.Count);
			shopper.Close();
		}

		[Fact]
		public void TheMenuTogglesBetweenTheAllAndNeedTabs()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			Device.Click(shopper, "menuToggleView");
			Assert.Equal(1, Tabs(shopper).SelectedIndex);
			// The Need tab lists only the two needed items, and Bread is left out.
			Assert.Equal(new string[] {"Apples", "Milk"}, Device.Names(shopper.listNeededView));
			Device.Click(shopper, "menuToggleView");
			Assert.Equal(0, Tabs(shopper).SelectedIndex);
			shopper.Close();
		}

		[Fact]
		public void TheTotalTabChoosesTheTotalsInTheTabTitles()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			Assert.Equal("All", Device.Field<RadioButton>(shopper, "radioButton1").Text);
			// The first radio button totals every item, 2.50 + 1.99 + 0.89 = 5.38.
			Assert.Equal("All (5.38)", Device.Field<TabPage>(shopper, "tabAll").Text);
			Device.Field<RadioButton>(shopper, "radioButton2").Checked = true;
			// The second button totals only the needed items, Apples and Milk, 2.50 + 0.89 = 3.39.
			Assert.Equal("All (3.39)", Device.Field<TabPage>(shopper, "tabAll").Text);
			shopper.Close();
		}

		[Fact]
		public void AHeaderClickSortsByThatColumnAndASecondClickReverses()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			// The handler is called directly with column 1, just as a header tap raises it.
			Device.Call(shopper.listAllView, "OnColumnClick", new ColumnClickEventArgs(1));
			Assert.Equal(new string[] {"Bread", "Milk", "Apples"}, Device.Names(shopper.listAllView));
			// The sort reorders the item collection as well as the view, so the index of Milk in
			// AllItems matches its row.
			Assert.Equal(shopper.SplashDB.AllItems.getItem(1).ID, shopper.SplashDB.AllItems.getID("Milk"));
			Device.Call(shopper.listAllView, "OnColumnClick", new ColumnClickEventArgs(1));
			Assert.Equal(new string[] {"Apples", "Milk", "Bread"}, Device.Names(shopper.listAllView));
			shopper.Close();
		}

		[Fact]
		public void ATapInTheAllViewTogglesNeeded()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			// Row 1 is Bread, which is not needed, so the first activation makes it needed (2 to
			// 3) and the second makes it unneeded again.
			Device.Select(shopper.listAllView, 1);
			Device.Call(shopper.listAllView, "OnItemActivate", EventArgs.Empty);
			Assert.Equal(3, shopper.SplashDB.NeededItems.count);
			Device.Call(shopper.listAllView, "OnItemActivate", EventArgs.Empty);
			Assert.Equal(2, shopper.SplashDB.NeededItems.count);
			shopper.Close();
		}

		[Fact]
		public void ATickInTheNeedViewClearsCompletesOrDeletesTheItem()
		{
			frmListOfLists lists = Device.Start();
			frmShopper shopper = Device.Open(lists, 1);
			Tabs(shopper).SelectedIndex = 1;
			// The last row, which the handler takes out of the view.
			shopper.listNeededView.Items[1].Checked = true;
			// DoEvents lets the check handler run. Ticking Milk (row 1) takes it off the need
			// view, clears its Needed flag and leaves only Apples, 2.50, in the Need total.
			Application.DoEvents();
			Assert.Equal(new string[] {"Apples"}, Device.Names(shopper.listNeededView));
			Assert.False(shopper.listNeededView.Items[0].Checked);
			Assert.False(shopper.SplashDB.AllItems.getItem(2).Needed);
			Assert.Equal("Need (2.50)", Device.Field<TabPage>(shopper, "tabNeeded").Text);

			// With completed items shown, Bread (completed and not needed) appears in the need
			// view again at row 1 after the rebuild.
			Complete(shopper.SplashDB, "Bread", true);
			// Both the flag and the call are used here, so that the need view is rebuilt from the
			// data Complete changed.
			shopper.needPopulateNeededView = true;
			shopper.populateNeededView();
			shopper.listNeededView.Items[0].Checked = true;
			Application.DoEvents();
			// With show-completed on, the ticked row stays in the view and its item is marked
			// completed.
			Assert.True(shopper.listNeededView.Items[0].Checked);
			Assert.True(shopper.SplashDB.AllItems.getItem(0).Completed);
			// Unticking Bread makes it needed again.
			shopper.listNeededView.Items[1].Checked = false;
			Application.DoEvents();
			Assert.True(shopper.SplashDB.AllItems.getItem(1).Needed);

			// Bread is made needed and auto-deleting, so ticking it in the need view should remove
			// it from the list altogether.
			Item bread = shopper.SplashDB.AllItems.getItem(1);
			bread.beginEdit();
			bread.AutoDelete = true;
			bread.Completed = false;
			bread.Needed = true;
			bread.endEdit();
			Complete(shopper.SplashDB, "Milk", false);
			shopper.needPopulateNeededView = true;
			shopper.populateNeededView();
			shopper.listNeededView.Items[1].Checked = true;
			Application.DoEvents();
			// After the tick, the All view no longer has Bread, which shows that it was deleted
			// and not only unneeded.
			Tabs(shopper).SelectedIndex = 0;
			Assert.Equal(new string[] {"Apples", "Milk"}, Device.Names(shopper.listAllView));
			shopper.Close();
		}

		[Fact]
		public void TheNeedTabShowsCompletedItemsTickedWithoutChangingThem()
		{
			frmListOfLists lists = Device.Start();
			// The list is loaded into the database before the screen opens, so that Complete can
			// act on its items first.
			lists.SplashDB.loadList(1);
			Complete(lists.SplashDB, "Milk", true);
			frmShopper shopper = Device.Open(lists, 1);
			Tabs(shopper).SelectedIndex = 1;
			Assert.Equal(new string[] {"Apples", "Milk"}, Device.Names(shopper.listNeededView));
			// Completed Milk is shown ticked, and the item keeps its Completed flag, so showing it
			// changes nothing.
			Assert.True(shopper.listNeededView.Items[1].Checked);
			Assert.False(shopper.listNeededView.Items[0].Checked);
			Assert.True(shopper.SplashDB.NeededItems.getItem(1).Completed);
			Assert.False(shopper.SplashDB.NeededItems.getItem(0).Completed);
			shopper.Close();
		}

		[Fact]
		public void GotoBottomAndGotoTopSelectTheLastAndFirstItem()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			// Goto bottom selects row 2, and the edit dialog opened next shows that row's item,
			// Milk.
			Device.Click(shopper, "menuGotoBottom");
			Assert.True(shopper.listAllView.Items[2].Selected);
			string edited = null;
			// The handler captures the name field before it clicks the dialog's menu, so the value
			// is read while the dialog is still open.
			Device.OnNextDialog(delegate(Form details)
			{
				edited = Device.Field<TextBox>(details, "textItem").Text;
				Device.Click(details, "menuItem2");
			});
			Device.Click(shopper, "menuEditItem");
			Assert.Equal("Milk", edited);
			Device.Click(shopper, "menuGotoTop");
			Assert.True(shopper.listAllView.Items[0].Selected);
			shopper.Close();
		}

		[Fact]
		public void MarkAllNeededAndUnneededAfterTheirConfirmation()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			// A cancelled confirmation leaves the two needed items as they are. An OK marks all
			// three, and then the unneeded command clears all of them.
			Device.Answer(DialogResult.Cancel);
			Device.Click(shopper, "menuMarkNeeded");
			Assert.Equal(2, shopper.SplashDB.NeededItems.count);
			Device.Answer(DialogResult.OK);
			Device.Click(shopper, "menuMarkNeeded");
			Assert.Equal(3, shopper.SplashDB.NeededItems.count);
			Device.Answer(DialogResult.OK);
			Device.Click(shopper, "menuMarkUnneeded");
			Assert.Equal(0, shopper.SplashDB.NeededItems.count);
			shopper.Close();
		}

		[Fact]
		public void MarkAllCompletedAndUncompletedOnTheNeedTab()
		{
			frmListOfLists lists = Device.Start();
			lists.SplashDB.loadList(1);
			Complete(lists.SplashDB, "Bread", true);
			frmShopper shopper = Device.Open(lists, 1);
			Tabs(shopper).SelectedIndex = 1;
			// On the Need tab the same two menu commands act on the Completed flag instead: first
			// none of the three items are completed, then all three.
			Device.Answer(DialogResult.OK);
			Device.Click(shopper, "menuMarkUnneeded");
			Assert.Equal(0, shopper.SplashDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.CompletedItems));
			Device.Answer(DialogResult.OK);
			Device.Click(shopper, "menuMarkNeeded");
			Assert.Equal(3, shopper.SplashDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.CompletedItems));
			shopper.Close();
		}

		[Fact]
		public void DeleteUnneededAndClearCompletedAfterTheirConfirmation()
		{
			frmListOfLists lists = Device.Start();
			lists.SplashDB.loadList(1);
			Complete(lists.SplashDB, "Milk", true);
			frmShopper shopper = Device.Open(lists, 1);
			Tabs(shopper).SelectedIndex = 1;
			// On the Need tab this command takes completed Milk off the need view and keeps it in
			// the list, so the All view still has three rows.
			Device.Answer(DialogResult.OK);
			Device.Click(shopper, "menuDeleteUnneeded");
			Assert.Equal(new string[] {"Apples"}, Device.Names(shopper.listNeededView));
			Tabs(shopper).SelectedIndex = 0;
			Assert.Equal(3, shopper.listAllView.Items.Count);
			Device.Answer(DialogResult.OK);
			// On the All tab it deletes the unneeded items. Complete made Milk unneeded and Bread
			// already was, so only Apples is left.
			Device.Click(shopper, "menuDeleteUnneeded");
			Assert.Equal(new string[] {"Apples"}, Device.Names(shopper.listAllView));
			shopper.Close();
		}

		[Fact]
		public void PreferencesHideTheTotalTabAndClearCompletedItems()
		{
			frmListOfLists lists = Device.Start();
			lists.SplashDB.loadList(1);
			Complete(lists.SplashDB, "Milk", true);
			frmShopper shopper = Device.Open(lists, 1);
			Device.OnNextDialog(delegate(Form prefs)
			{
				// Clearing these two preferences hides one of the three tabs and removes completed
				// Milk from the needed items, which leaves one.
				Device.Field<CheckBox>(prefs, "chkPref1").Checked = false;
				Device.Field<CheckBox>(prefs, "chkPref4").Checked = false;
				Device.Click(prefs, "okMenu");
			});
			Device.Click(shopper, "menuPreferences");
			Assert.Equal(2, Tabs(shopper).TabPages.Count);
			Assert.Equal(1, shopper.SplashDB.NeededItems.count);
			shopper.Close();
		}

		[Fact]
		public void ShowColumnsShowsTheChosenColumnsAndSaveKeepsTheirWidths()
		{
			frmListOfLists lists = Device.Start();
			frmShopper shopper = Device.Open(lists, 1);
			Device.OnNextDialog(delegate(Form columns)
			{
				// Ticking the store column inserts it at index 1, and items without a store show
				// as unfiled.
				Device.Field<CheckBox>(columns, "chkStore").Checked = true;
				Device.Click(columns, "okMenu");
			});
			Device.Click(shopper, "menuShowColumns");
			Assert.Equal("Store", shopper.listAllView.Columns[1].Text);
			Assert.Equal("Unfiled", shopper.listAllView.Items[0].SubItems[1].Text);
			shopper.listAllView.Columns[0].Width = 90;
			Device.Click(shopper, "menuSave");
			// A new database loaded from disk shows that Save wrote both the column width and the
			// column choice.
			SplashShopperDataBase saved = new SplashShopperDataBase();
			saved.load();
			Assert.Equal(90, saved.Lists.getItemByPk(1).AllViewItemWidth);
			Assert.True(saved.Lists.getItemByPk(1).ShowColumnStore);
			shopper.Close();
		}

		[Fact]
		public void FontChangesBothViewsAndIsKeptInTheList()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			Device.OnNextDialog(delegate(Form font)
			{
				Device.Field<System.Windows.Forms.ComboBox>(font, "cmboName").SelectedItem = "Courier New";
				Device.Field<System.Windows.Forms.ComboBox>(font, "cmboSize").SelectedItem = "12";
				Device.Field<CheckBox>(font, "chkBold").Checked = true;
				Device.Click(font, "okMenu");
			});
			Device.Click(shopper, "menuFont");
			// The chosen font is stored on the active list as name, size and style, with the style
			// as the integer value of FontStyle.Bold, and it is applied to both list views.
			Assert.Equal("Courier New", shopper.activeList.FontName);
			Assert.Equal(12, shopper.activeList.FontSize);
			Assert.Equal((int)FontStyle.Bold, shopper.activeList.FontStyle);
			Assert.Equal(12, shopper.listNeededView.Font.Size);
			Assert.True(shopper.listAllView.Font.Bold);
			Assert.False(shopper.isPrefs);
			shopper.Close();
		}

		[Fact]
		public void BackSavesTheListAndClosesTheScreen()
		{
			frmListOfLists lists = Device.Start();
			frmShopper shopper = Device.Open(lists, 1);
			Device.Need(lists.SplashDB, "Bread");
			// DoEvents lets the close finish before the test checks that the screen is hidden and
			// reloads the saved needed count, 2 + Bread = 3.
			Device.Click(shopper, "menuBack");
			Application.DoEvents();
			Assert.False(shopper.Visible);
			SplashShopperDataBase saved = new SplashShopperDataBase();
			saved.load();
			Assert.Equal(3, saved.Lists.getItemByPk(1).nNeededItems);
		}

		[Fact]
		public void TheRightKeyInAListViewEditsTheSelectedItem()
		{
			frmShopper shopper = Device.Open(Device.Start(), 1);
			Device.Select(shopper.listAllView, 1);
			string edited = null;
			Device.OnNextDialog(delegate(Form details)
			{
				edited = Device.Field<TextBox>(details, "textItem").Text;
				Device.Click(details, "menuItem2");
			});
			// The Right key on the selected row 1 opens the edit dialog for Bread.
			Device.Call(shopper.listAllView, "OnKeyDown", new KeyEventArgs(Keys.Right));
			Assert.Equal("Bread", edited);
			shopper.Close();
		}
	}
}
