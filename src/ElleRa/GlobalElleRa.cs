using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Reflection.Emit;

namespace ElleRa
{
	public class GlobalElleRa
	{
		public GlobalElleRa()
		{
		}

		public static readonly string	sProdVersion				= "2.80";

		public static ImageList			imageList1;
		public static ElleRaDataBase SplashDB;
		public static long trialExpiryTime = 0;
		public static bool isAppRegistered = false;
		public static bool CanSync = false;

		//--------------------------------
		// exitApp()
		//--------------------------------
		public static void exitApp()
		{
			// Data is saved before AppStatus is deleted and the application exits. If Save throws,
			// neither later step runs.
			SplashDB.Save();
			File.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\AppStatus");
			Application.Exit();
		}
	}
}
