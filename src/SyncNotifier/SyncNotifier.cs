using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;

namespace SyncNotifier
{
	/// <summary>
	/// This coordinates sync with another process through a flag file named "Sync" beside the
	/// program.
	/// </summary>
	public class SyncNotifier
	{
		public delegate bool Sync ();
		Sync syncStart, syncEnd;
		String sFileName;
		System.Windows.Forms.Timer timer;
		
		public SyncNotifier()
		{
			// getCurDir already ends with a backslash, so the name is appended directly.
			sFileName = getCurDir() + "Sync"; 
			try
			{
				// A flag left over from an earlier run is removed, so a sync starts only once the
				// other side creates the file again.
				File.Delete (sFileName);
			}
			catch (Exception)
			{}
			timer = new System.Windows.Forms.Timer ();
			timer.Interval = 1000;
			timer.Tick += new EventHandler (timer_Tick);
			timer.Enabled = true;
		}

		public string getCurDir ()
		{
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
		}

		public event Sync SyncStart
		{
			add
			{
				lock (this)
				{
					syncStart += value;
				}
			}
			remove
			{
				lock (this)
				{
					syncStart -= value;
				}
			}
		}

		public event Sync SyncEnd
		{
			add
			{
				lock (this)
				{
					syncEnd += value;
				}
			}
			remove
			{
				lock (this)
				{
					syncEnd -= value;
				}
			}
		}

		private void timer_Tick (Object sender, EventArgs e)
		{
			// The timer is stopped so that ticks cannot stack up while a sync waits.
			timer.Enabled = false;
			try 
			{
				// FileMode.Open throws when the file is absent, so a sync runs only after the
				// other side has created the flag. The flag is closed even when the handler throws.
				byte b;
				using (FileStream fs = new FileStream (sFileName, FileMode.Open, FileAccess.Write))
				{
					// Writing 1 means the app agreed to sync, and 0 means it declined.
					b = (byte) ((syncStart())?1:0);
					fs.WriteByte (b);
				}
				Application.DoEvents();
				if (b == 1)
				{
					// wait for response; the screens keep painting meanwhile
					while (File.Exists (sFileName))
					{
						Application.DoEvents();
						Thread.Sleep (100);
					}
					syncEnd ();
				}
			}
			catch (Exception)
			{
			}
			timer.Enabled = true;
		}
	}
}
