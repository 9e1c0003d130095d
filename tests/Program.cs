using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SplashShopper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SplashShopper.Tests
{
	/// <summary>
	/// The program's folder (where it keeps its data) and the device's registration record, as the
	/// program itself finds them.
	/// </summary>
	public static class Device
	{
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

		/// <summary>
		/// A first load of the default data, as the lists window does it.
		/// </summary>
		public static SplashShopperDataBase FirstLoad()
		{
			ClearData();
			SplashShopperDataBase db = new SplashShopperDataBase();
			db.load();
			GlobalSplashShopper.SplashDB = db;
			return db;
		}

		public static void ClearRecord()
		{
			Directory.CreateDirectory("/Windows");
			File.Delete("/Windows/ss");
		}

		/// <summary>
		/// Runs answer on the first modal window that opens after this call, from the window's
		/// own message loop, so a test can drive a dialog the program shows.
		/// </summary>
		public static void OnNextDialog(Action<Form> answer)
		{
			FormCollection before = Application.OpenForms;
			int count = before.Count;
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				Form top = null;
				foreach (Form f in Application.OpenForms)
					if (f.Modal && f.Visible) top = f;
				if (top == null) return;
				t.Stop();
				answer(top);
			};
			t.Start();
		}

		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		public static void Click(object form, string menuItem)
		{
			Field<MenuItem>(form, menuItem).PerformClick();
		}
	}
}
