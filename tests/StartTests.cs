/*
 * Tests the trial and registration checks: the result of validating the stored record at each
 * stage of the trial, and the trial dialog's responses. Reload saves a record and reads a new one
 * back, so each check sees what was stored.
 */
using System;
using System.Windows.Forms;
using EvveRia;
using Xunit;

namespace SplashShopper.Tests
{
	public class StartTests
	{
		/// <summary>
		/// One day in milliseconds, the same unit as the record's usage and expiry times.
		/// </summary>
		const long Day = 24L * 60 * 60 * 1000;

		static int Validate(RegistrationInfo record)
		{
			return new TrialVersionManager(record).ValidateSystemDates();
		}

		static RegistrationInfo Reload(RegistrationInfo record)
		{
			record.save();
			RegistrationInfo again = new RegistrationInfo();
			again.load();
			return again;
		}

		[Fact]
		public void TrialStartsThenContinuesAndRefusesABackClockOrAnExpiredTrial()
		{
			Device.ClearRecord();
			RegistrationInfo record = new RegistrationInfo();
			record.load();
			long now = DateTime.Now.Ticks / 10000;
			Assert.Equal(TrialVersionManager.ENoRecordFound, Validate(record));
			// A first check with no record starts a 30-day trial, with one minute allowed either
			// way.
			Assert.InRange(record.ExpiryTime - now, 30 * Day - 60000, 30 * Day + 60000);

			record = Reload(record);
			Assert.Equal(TrialVersionManager.ERecordValidDb, Validate(record));

			// A last-use time later than now counts as a clock set back.
			record.UsageTime = now + Day;
			Assert.Equal(TrialVersionManager.ENotInEvalPeriod, Validate(Reload(record)));

			record.UsageTime = now - 2 * Day;
			record.ExpiryTime = now - Day;
			record = Reload(record);
			Assert.Equal(TrialVersionManager.EEvalPeriodExpired, Validate(record));
			frmTrialVersion dialog = new frmTrialVersion(record);
			dialog.Show();
			Assert.False(dialog.btnTrial.Enabled);
			Assert.Equal("Your Trial has expired", dialog.expiryLabel.Text);
			var said = Device.Answer(DialogResult.OK);
			dialog.processTrial();
			Assert.Equal("Trial Expired", said.ToString());
			dialog.Close();
		}

		[Fact]
		public void RegisterWarnsOfAnEmptyCodeAndRefusesAnyCode()
		{
			Device.ClearRecord();
			RegistrationInfo record = new RegistrationInfo();
			record.load();
			frmTrialVersion dialog = new frmTrialVersion(record);
			dialog.Show();
			TextBox code = Device.Field<TextBox>(dialog, "txtReg");

			var said = Device.Answer(DialogResult.OK);
			dialog.processRegister();
			Assert.Equal("Invalid Reg. Code", said.ToString());

			// Any code that is not empty is also refused; the field is cleared and the dialog
			// stays open.
			code.Text = "HWM17-ABCDE-FGHIJ";
			said = Device.Answer(DialogResult.OK);
			dialog.processRegister();
			Assert.Equal("Invalid Reg. Code", said.ToString());
			Assert.Equal("", code.Text);
			Assert.False(record.IsRegistered);
			Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
			dialog.Close();
		}
	}
}
