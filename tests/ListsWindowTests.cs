/*
 * Tests the lists window: the lists of a first run, creating, opening, renaming and deleting
 * lists, the about box, exit, list tax, and the file-based sync with a partner program. Nested
 * dialogs are answered by handlers queued with Device.OnNextDialog before each click. The exit and
 * sync tests run a real message loop or pump messages while timers or a second thread act.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ImageButton;
using Xunit;

namespace SplashShopper.Tests
{
	public class ListsWindowTests
	{
		/// <summary>
		/// Returns the first row whose text matches the name, or null when there is none; several
		/// tests rely on null to show that a list is gone.
		/// </summary>
		static ListViewItem Row(frmListOfLists lists, string name)
		{
			foreach (ListViewItem row in Device.Field<ListView>(lists, "listView1").Items)
				if (row.Text == name) return row;
			return null;
		}

		[Fact]
		public void FirstRunShowsTheDefaultListsWithIconAndNeededCount()
		{
			frmListOfLists lists = Device.Start();
			Assert.Equal(9, Device.Field<ListView>(lists, "listView1").Items.Count);
			ListViewItem groceries = Row(lists, "Groceries");
			// Groceries starts with two needed items and uses image index 1.
			Assert.Equal("2", groceries.SubItems[1].Text);
			Assert.Equal(1, groceries.ImageIndex);
		}

		[Fact]
		public void NewListRefusesAnEmptyOrDuplicateNameAndAddsTheListWithItsIcon()
		{
			frmListOfLists lists = Device.Start();
			lists.Show();
			string[] said = new string[3];
			Device.OnNextDialog(delegate(Form dialog)
			{
				frmListInfo info = (frmListInfo)dialog;
				TextBox name = Device.Field<TextBox>(info, "textName");
				// Each Answer is queued before validateFields so the next message box is answered,
				// and its return value's text is collected for the check at the end.
				var box = Device.Answer(DialogResult.OK);
				Assert.False(info.validateFields());
				said[0] = box.ToString();
				name.Text = "Groceries";
				box = Device.Answer(DialogResult.OK);
				Assert.False(info.validateFields());
				said[1] = box.ToString();
				name.Text = "Party";
				// A valid new name with a tax rate of 1e300 is still refused, with the tax-rate
				// message.
				Device.Field<TextBox>(info, "textTax").Text = "1e300";
				box = Device.Answer(DialogResult.OK);
				Assert.False(info.validateFields());
				said[2] = box.ToString();
				// The icon picker opened by imageButton1 is answered by clicking the image button
				// whose index is 17. The same index must then appear on the new row and on the
				// stored list.
				Device.OnNextDialog(delegate(Form icons)
				{
					foreach (Control c in icons.Controls)
						if (c is ImageButton.ImageButton && ((ImageButton.ImageButton)c).ButtonIndex == 17)
							Device.Call(c, "OnClick", EventArgs.Empty);
				});
				Device.Call(Device.Field<ImageButton.ImageButton>(info, "imageButton1"), "OnClick", EventArgs.Empty);
				Device.Click(info, "menuOk");
			});
			Device.Click(lists, "menuNewList");
			Assert.Equal(new string[] {"Need Name", "Duplicate name", "Tax Rate"}, said);
			Assert.Equal(17, Row(lists, "Party").ImageIndex);
			Assert.Equal(17, lists.SplashDB.Lists.getItemByPk(lists.SplashDB.Lists.getID("Party")).Icon);
			lists.Close();
		}

		[Fact]
		public void OpenShowsTheListAndBackLeavesTheCurrentNeededCount()
		{
			frmListOfLists lists = Device.Start();
			lists.Show();
			Row(lists, "Groceries").Selected = true;
			string opened = null;
			Device.OnNextDialog(delegate(Form shopper)
			{
				opened = ((frmShopper)shopper).activeList.Name;
				// Marking Bread needed while the list is open shows that going back refreshes the
				// needed count on the lists window from 2 to 3.
				Device.Need(lists.SplashDB, "Bread");
				Device.Click(shopper, "menuBack");
			});
			Device.Click(lists, "menuOpenList");
			Assert.Equal("Groceries", opened);
			Assert.Equal("3", Row(lists, "Groceries").SubItems[1].Text);
			lists.Close();
		}

		[Fact]
		public void EditListsRenamesThroughListInfoAndDeletesALists()
		{
			frmListOfLists lists = Device.Start();
			lists.Show();
			Device.OnNextDialog(delegate(Form edit)
			{
				ListBox names = Device.Field<ListBox>(edit, "listNames");
				// Hardware is renamed through the list-info dialog, and Books is deleted before
				// Done closes the editor.
				names.SelectedItem = "Hardware";
				Device.OnNextDialog(delegate(Form info)
				{
					Device.Field<TextBox>(info, "textName").Text = "Tools";
					Device.Click(info, "menuOk");
				});
				Device.Click(edit, "menuEdit");
				names.SelectedItem = "Books";
				Device.Click(edit, "menuDelete");
				Device.Click(edit, "menuDone");
			});
			Device.Click(lists, "menuEditList");
			Assert.NotNull(Row(lists, "Tools"));
			Assert.Null(Row(lists, "Hardware"));
			Assert.Null(Row(lists, "Books"));
			lists.Close();
		}

		[Fact]
		public void AboutShowsTheVersionAndTheTrialsDaysLeft()
		{
			GlobalSplashShopper.isAppRegistered = false;
			// The expiry is in milliseconds (ticks / 10000), exactly ten days from now, which the
			// about box reports as 10 days.
			GlobalSplashShopper.trialExpiryTime = DateTime.Now.Ticks / 10000 + 10L * 24 * 60 * 60 * 1000;
			frmAbout about = new frmAbout();
			Assert.Equal("SplashShopper Version 2.80", Device.Field<Label>(about, "label1").Text);
			Assert.Equal("This trial expires in 10 days.", Device.Field<Label>(about, "label2").Text);
		}

		[Fact]
		public void ExitFromAnOpenListSavesTheDataRemovesAppStatusAndEndsTheProgram()
		{
			frmListOfLists lists = Device.Start();
			string appStatus = Path.Combine(Device.ProgramDir, "AppStatus");
			// The AppStatus file is created first, so that the test can check that exit removes
			// it.
			File.Create(appStatus).Close();
			lists.Show();
			Device.OnNextDialog(delegate(Form shopper)
			{
				Device.Need(lists.SplashDB, "Bread");
				Device.Click(shopper, "menuExit");
			});
			// The list has to be opened from inside the message loop, so a timer does it once
			// Application.Run starts.
			System.Windows.Forms.Timer open = new System.Windows.Forms.Timer();
			open.Tick += delegate { open.Stop(); Row(lists, "Groceries").Selected = true; Device.Click(lists, "menuOpenList"); };
			open.Start();
			// The program's message loop; the guard ends it if Exit does not.
			bool ended = true;
			System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer();
			guard.Interval = 10000;
			// After ten seconds the guard ends the loop itself and records that the Exit command
			// did not end it.
			guard.Tick += delegate { guard.Stop(); ended = false; Application.Exit(); };
			guard.Start();
			Application.Run(new ApplicationContext());
			guard.Stop();
			Assert.True(ended);
			Assert.True(lists.IsDisposed);
			Assert.False(File.Exists(appStatus));
			SplashShopperDataBase again = new SplashShopperDataBase();
			again.load();
			again.loadList(1);
			// A new database loaded from disk sees Bread saved as needed, so exit saved the open
			// list.
			Assert.Equal(3, again.NeededItems.count);
		}

		[Fact]
		public void ATaxChangedInListInfoReachesTheListsItemTotals()
		{
			frmListOfLists lists = Device.Start();
			lists.SplashDB.loadList(1);
			Item apples = lists.SplashDB.AllItems.getItem(0);
			apples.beginEdit();
			// Apples becomes taxable, and list 2 is then loaded so that opening list 1 reloads it
			// with the new tax.
			apples.ApplyTax = true;
			apples.endEdit();
			lists.SplashDB.loadList(2);
			// listMode is set to edit before the list-info form is built, so okForm changes list 1
			// and does not add a list.
			frmListOfLists.listMode = frmListOfLists.EDIT_LIST;
			frmListInfo info = new frmListInfo(lists.SplashDB.Lists.getItemByPk(1));
			Device.Field<TextBox>(info, "textTax").Text = "10";
			info.okForm();
			frmShopper shopper = Device.Open(lists, 1);
			// With 10% tax on Apples, the total is 2.75 + 1.99 + 0.89 = 5.63, to six decimal
			// places.
			Assert.Equal(2.5 * 1.1 + 1.99 + 0.89, lists.SplashDB.TotalAll, 6);
			shopper.Close();
		}

		[Fact]
		public void SyncWithThePartnerReloadsTheListsOrIsDeclinedWhileADialogIsOpen()
		{
			frmListOfLists lists = Device.Start();
			lists.Show();
			string flag = Path.Combine(Device.ProgramDir, "Sync");
			string file = Path.Combine(Device.ProgramDir, "SplashShopperList.xml");
			string changed = File.ReadAllText(file).Replace("<Name>Hardware<", "<Name>Tools<");
			int answer = -1;
			bool handled = false, handledWhileWaiting = false;
			Thread partner = new Thread(delegate()
			{
				// The partner writes an empty flag file and waits until a byte is written into it.
				// That byte is the program's answer, where 1 means the partner may replace the
				// lists file.
				File.WriteAllBytes(flag, new byte[0]);
				while (new FileInfo(flag).Length == 0) Thread.Sleep(50);
				answer = File.ReadAllBytes(flag)[0];
				if (answer == 1) File.WriteAllText(file, changed);
				// The program goes on handling its messages while it waits for the partner.
				lists.BeginInvoke(new MethodInvoker(delegate { handled = true; }));
				// Waits up to 40 × 50 ms for the posted delegate, which runs only if the message
				// loop is still running.
				for (int i = 0; i < 40 && !handled; i++) Thread.Sleep(50);
				handledWhileWaiting = handled;
				File.Delete(flag);
			});
			partner.Start();
			// The test pumps messages itself, so the window can see the flag and answer while the
			// partner thread runs.
			while (partner.IsAlive) { Application.DoEvents(); Thread.Sleep(20); }
			Assert.Equal(1, answer);
			Assert.True(handledWhileWaiting);
			Assert.NotNull(Row(lists, "Tools"));

			// With syncing turned off, the answer written is 0, and the flag is deleted without
			// the lists file being changed.
			GlobalSplashShopper.CanSync = false;
			partner = new Thread(delegate()
			{
				File.WriteAllBytes(flag, new byte[0]);
				while (new FileInfo(flag).Length == 0) Thread.Sleep(50);
				answer = File.ReadAllBytes(flag)[0];
				File.Delete(flag);
			});
			partner.Start();
			while (partner.IsAlive) { Application.DoEvents(); Thread.Sleep(20); }
			GlobalSplashShopper.CanSync = true;
			Assert.Equal(0, answer);
			lists.Close();
		}
	}
}
