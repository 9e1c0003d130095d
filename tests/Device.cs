using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SplashShopper.Tests
{
	/// <summary>
	/// The program's folder, where it keeps its data, the device's registration record, and ways
	/// to drive the program's windows as a user would.
	/// </summary>
	public static class Device
	{
		static ArrayList started = new ArrayList();

		public static string ProgramDir
		{
			get { return Path.GetDirectoryName(typeof(SplashShopperDataBase).Assembly.Location); }
		}

		/// <summary>
		/// Removes the data files, so the next load is a first run.
		/// </summary>
		public static void ClearData()
		{
			foreach (string f in Directory.GetFiles(ProgramDir, "*.xml"))
				File.Delete(f);
		}

		public static SplashShopperDataBase FirstLoad()
		{
			ClearData();
			SplashShopperDataBase db = new SplashShopperDataBase();
			db.load();
			GlobalSplashShopper.SplashDB = db;
			return db;
		}

		/// <summary>
		/// The lists window of a first run, as Main starts it, once its background load is done.
		/// </summary>
		public static frmListOfLists Start()
		{
			// One program runs at a time: the sync notifiers of earlier lists windows stop.
			foreach (frmListOfLists earlier in started)
			{
				SyncNotifier.SyncNotifier notifier = Field<SyncNotifier.SyncNotifier>(earlier, "syncNotifier");
				if (notifier != null) Field<System.Windows.Forms.Timer>(notifier, "timer").Enabled = false;
			}
			ClearData();
			frmListOfLists lists = new frmListOfLists(new frmLoading());
			Hashtable loaded = Field<Hashtable>(lists.SplashDB, "htLists");
			for (int i = 0; i < 100 && loaded.ContainsValue(null); i++)
				Thread.Sleep(50);
			started.Add(lists);
			return lists;
		}

		/// <summary>
		/// The list screen on list listID, shown as the lists window shows it, but not modal.
		/// </summary>
		public static frmShopper Open(frmListOfLists lists, int listID)
		{
			frmShopper shopper = new frmShopper(lists.SplashDB, listID, GlobalSplashShopper.imageList1);
			shopper.Show();
			Application.DoEvents();
			shopper.cmboStore.EnableEventHandler = true;
			shopper.cmboCategories.EnableEventHandler = true;
			return shopper;
		}

		/// <summary>
		/// Marks the named item of the active list needed, as a tap in the All view does.
		/// </summary>
		public static void Need(SplashShopperDataBase db, string name)
		{
			for (int i = 0; i < db.AllItems.count; i++)
				if (db.AllItems.getItem(i).Name == name) db.AllItems.setItemNeed(i, true);
		}

		public static string[] Names(ListView view)
		{
			string[] names = new string[view.Items.Count];
			for (int i = 0; i < names.Length; i++)
				names[i] = view.Items[i].Text;
			return names;
		}

		/// <summary>
		/// Selects one row, as a tap does.
		/// </summary>
		public static void Select(ListView view, int index)
		{
			view.SelectedItems.Clear();
			view.Items[index].Selected = true;
		}

		public static void ClearRecord()
		{
			Directory.CreateDirectory("/Windows");
			File.Delete("/Windows/ss");
		}

		/// <summary>
		/// Runs answer on the next modal window that opens (a dialog or a message box), from that
		/// window's own message loop.
		/// </summary>
		public static System.Windows.Forms.Timer OnNextDialog(Action<Form> answer)
		{
			ArrayList seen = new ArrayList();
			foreach (Form f in Application.OpenForms)
				if (f.Modal) seen.Add(f);
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				Form top = null;
				foreach (Form f in Application.OpenForms)
					if (f.Modal && f.Visible && !seen.Contains(f)) top = f;
				if (top == null) return;
				t.Stop();
				answer(top);
			};
			t.Start();
			return t;
		}

		/// <summary>
		/// Answers the next message box with the given button and returns what it said.
		/// </summary>
		public static StringWriter Answer(DialogResult button)
		{
			StringWriter said = new StringWriter();
			OnNextDialog(delegate(Form box)
			{
				said.Write(box.Text);
				box.DialogResult = button;
			});
			return said;
		}

		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		public static void Call(object o, string method, params object[] args)
		{
			o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
		}

		public static void Click(object form, string menuItem)
		{
			Field<MenuItem>(form, menuItem).PerformClick();
		}
	}
}
