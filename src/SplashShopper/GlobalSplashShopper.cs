/*
 * Holds static state shared by the forms: the product version, an image list, the database, trial
 * and registration values, and an exit routine. exitApp saves the database, deletes the AppStatus
 * file next to the executable, then exits.
 */
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Reflection.Emit;

namespace SplashShopper
{
	public class GlobalSplashShopper
	{
		public GlobalSplashShopper()
		{
		}

		public static readonly string	sProdVersion				= "2.80";

		public static ImageList			imageList1;
		public static SplashShopperDataBase SplashDB;
		public static long trialExpiryTime = 0;
		public static bool isAppRegistered = false;
		public static bool CanSync = false;

		//--------------------------------
		// exitApp()
		//--------------------------------
		public static void exitApp()
		{
			// Save runs first, so if it throws, the status file stays and the application keeps
			// running.
			SplashDB.Save();
			File.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\AppStatus");
			Application.Exit();
		}
	}
}
