/*
 * Delays reporting a selection change: each change to the selected value restarts a 500 ms timer,
 * and the base class sees the change only when that timer fires. Rapid changes therefore collapse
 * into one notification.
 */
using System;

namespace SplashShopper
{
	public class TimerCombo : ComboBox
	{
		System.Windows.Forms.Timer timerCombo = new System.Windows.Forms.Timer();

		public TimerCombo( bool containsAll_,
			bool containsEdit_,
			bool containsMultiple_,
			bool containsUnfiled_,
			bool containsUpdate_, 
			string formName_,
			Names names,
			int maxTextLen ) : base(  containsAll_,			
				containsEdit_,
				containsMultiple_,
				containsUnfiled_,
				containsUpdate_, 
				formName_,
				names,
				maxTextLen)
		{
			timerCombo.Enabled = false;
			timerCombo.Interval = 500;
			timerCombo.Tick += new EventHandler(timerCombo_Tick);
		}

		protected override void OnSelectedValueChanged(System.EventArgs e)
		{
			if( this.initialized )
			{
				// Turning the timer off and on again restarts its countdown. For example, three
				// changes 200 ms apart raise a single notification 500 ms after the last one.
				timerCombo.Enabled= false;
				timerCombo.Enabled = true;
			}
		}

		private void timerCombo_Tick(object sender, System.EventArgs e)
		{
			// Stopping the timer first makes each burst of changes produce only one base
			// notification.
			timerCombo.Enabled = false;
			base.OnSelectedValueChanged (e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timerCombo.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Cancels a pending delayed notification, so that change never reaches the base class.
		/// </summary>
		public void timerCombo_deActivate()
		{
			timerCombo.Enabled = false;
		}
	}
}
