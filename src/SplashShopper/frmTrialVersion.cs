/*
 * Startup dialog that lets the user continue a trial or enter a registration code. The constructor
 * runs ValidateSystemDates on the given RegistrationInfo and keeps the result code. processTrial
 * later maps that code either to an error message or to closing with OK. getDays turns ExpiryTime
 * into remaining whole days, and the Load handler disables Trial when it returns -1.
 * processRegister checks the entered code with IsValidSerialNumber; on success it stores the code
 * and registered flag in registrationInfo and closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EvveRia;

namespace SplashShopper
{   
    public partial class frmTrialVersion : System.Windows.Forms.Form
    {
		/// <summary>
		/// processTrial sorts these codes into date errors, version or period errors, and accepted
		/// results. EAppStatusError has no case there, so a Trial click with that code does
		/// nothing.
		/// </summary>
		public const int	ERecordValid			= 1000;
		public const int	ENoRecordFound			= 1001;
		public const int 	EExpiryDateNotFound		= 1002;
		public const int	EUsageDateNotFound		= 1003;
		public const int	EUsageDateCorrupted		= 1004;
		public const int	EExpiryDateCorrupted	= 1005;
		public const int	ENotInEvalPeriod		= 1006;
		public const int	EEvalPeriodExpired		= 1007;
		public const int	ENewEvalVersionFound	= 1008;
		public const int	EOldEvalVersionFound	= 1009;
		public const int	ELicencedVersionFound	= 1010;
		public const int	ERecordValidDb			= 1011;
		public const int	EAppStatusError			= 1012;

		public const char companyCode				= 'S';
		public const char walletCode				= 'W';
		/// <summary>
		/// One above the largest unsigned 32-bit value, which is why it needs Int64.
		/// </summary>
		public const Int64 MAX_LIMIT				= 0x100000000;  //2^32

		public const int kSerialStringLen = 18;
		/// <summary>
		/// HasRightNumberOfChars compares its count against this value after skipping every '-'.
		/// </summary>
		public const int kSerialStringLenWODashes = 15;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.Label expiryLabel;
		public System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtReg;
		public System.Windows.Forms.Button btnTrial;
		private System.Windows.Forms.Button btnReg;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.MenuItem menuClose;
		private System.Windows.Forms.MainMenu mainMenu1;

		//------------------------------------
		// Members
		//------------------------------------
		private EvveRia.RegistrationInfo registrationInfo;
		/// <summary>
		/// Set once in the constructor; each Trial click reuses it without validating the dates
		/// again.
		/// </summary>
		private int				ErrorCode;


		//--------------------------------
		// frmTrialVersion()
		//--------------------------------
		public frmTrialVersion(EvveRia.RegistrationInfo regInfo)
		{
			registrationInfo = regInfo;
			InitializeComponent();

			// Validate the system dates
			TrialVersionManager tvm = new TrialVersionManager(registrationInfo);
			ErrorCode = tvm.ValidateSystemDates();

			// expiryCount values of 0 and 1 both show the last-day text. An expired trial returns
			// -1 and falls to the else branch, reading "expires in -1 days" until the Load handler
			// replaces that text.
			long expiryCount = getDays();
			if (expiryCount == 1)
				expiryLabel.Text = "This is the last day of your Trial.";
			else if ( expiryCount == 0 )
				expiryLabel.Text = "This is the last day of your Trial.";
			else
				expiryLabel.Text = "This trial expires in " + getDays() + " days.";
		}

		//--------------------------------
		// Dispose()
		//--------------------------------
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		//--------------------------------
		// InitializeComponent()
		//--------------------------------
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTrialVersion));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuClose = new System.Windows.Forms.MenuItem();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.expiryLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtReg = new System.Windows.Forms.TextBox();
			this.btnTrial = new System.Windows.Forms.Button();
			this.btnReg = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.mainMenu1.MenuItems.Add(this.menuClose);
			// 
			// menuClose
			// 
			this.menuClose.Text = "Close";
			this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(57, 3);
			this.pictureBox1.Size = new System.Drawing.Size(127, 62);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(18, 69);
			this.label1.Size = new System.Drawing.Size(205, 20);
			this.label1.Text = "ElleRa Version " + GlobalSplashShopper.sProdVersion;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// expiryLabel
			// 
			this.expiryLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.expiryLabel.Location = new System.Drawing.Point(18, 91);
			this.expiryLabel.Size = new System.Drawing.Size(205, 20);
			this.expiryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(18, 186);
			this.label2.Size = new System.Drawing.Size(205, 74);
			this.label2.Text = "Please enter your Registration code or click Trial. You may purchase a Registrati" +
				"on code online where you downloaded this software.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtReg
			// 
			this.txtReg.Location = new System.Drawing.Point(18, 137);
			this.txtReg.Size = new System.Drawing.Size(204, 21);
			// 
			// btnTrial
			// 
			this.btnTrial.Location = new System.Drawing.Point(45, 163);
			this.btnTrial.Size = new System.Drawing.Size(72, 20);
			this.btnTrial.Text = "Trial";
			this.btnTrial.Click += new System.EventHandler(this.btnTrial_Click);
			// 
			// btnReg
			// 
			this.btnReg.Location = new System.Drawing.Point(124, 163);
			this.btnReg.Size = new System.Drawing.Size(72, 20);
			this.btnReg.Text = "Register";
			this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(37, 113);
			this.label3.Size = new System.Drawing.Size(167, 21);
			this.label3.Text = "Enter Registration Code :";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmTrialVersion
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnReg);
			this.Controls.Add(this.btnTrial);
			this.Controls.Add(this.txtReg);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.expiryLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Menu = this.mainMenu1;
			this.Text = "ElleRa";
			this.Closed += new System.EventHandler(this.frmTrialVersion_Closed);
			this.Load += new System.EventHandler(this.frmTrialVersion_Load);

		}

		//--------------------------------
		// getDays()
		//--------------------------------
		public long getDays()
		{
			// ExpiryTime is read as milliseconds and divided by 86,400,000 into whole days.
			// Now.Ticks is divided by 10,000 ticks per millisecond times the same figure. Both
			// divisions drop partial days. For example, expiresDays 739,000 and currentDays
			// 738,995 give 5.
			long diff = 0;
			// An ExpiryTime of -1 skips the calculation and returns 0, which the constructor shows
			// as the last day.
			if (registrationInfo.ExpiryTime != -1)
			{
				long expiresDays = registrationInfo.ExpiryTime/(24*60*60*1000);
				long currentDays = DateTime.Now.Ticks/(TimeSpan.TicksPerMillisecond*24*60*60*1000); 
				diff = expiresDays - currentDays; 
				// Any past expiry returns -1, the value the Load handler tests for. A day count is
				// never negative except for that value.
				if (diff < 0)
				{
					return -1;
				}
			}
			return diff;
		}

		//--------------------------------
		// processTrial()
		//--------------------------------
		public void processTrial()
		{
            string msg = null;
            // Only the accepted group closes the form with DialogResult.OK. Each error case shows
            // a message and moves focus to the code box, leaving the form open.
            switch (ErrorCode)
            {
				// Date Corruption Error
			case frmTrialVersion.EUsageDateNotFound:
			case frmTrialVersion.EUsageDateCorrupted:
			case frmTrialVersion.EExpiryDateNotFound:
			case frmTrialVersion.EExpiryDateCorrupted:
				msg = "Dates Corrupted.";
				MessageBox.Show(msg,"Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtReg.Focus();
				break;

				// Version Errors
			case frmTrialVersion.ENotInEvalPeriod:
				msg = "Application Date-Time Not In Evaluation Range.";
				MessageBox.Show(msg,"Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtReg.Focus();
				break;

			case frmTrialVersion.EEvalPeriodExpired:
				msg = "Your Trial has been expired.";
				MessageBox.Show(msg,"Trial Expired", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtReg.Focus();
				break;

			case frmTrialVersion.EOldEvalVersionFound:
				msg = "Version Older Than Last Installed. Please Install Latest Version.";
				MessageBox.Show(msg, "Old Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtReg.Focus();
				break;

				// Status OK
			case frmTrialVersion.ERecordValid:
			case frmTrialVersion.ENoRecordFound:
			case frmTrialVersion.ENewEvalVersionFound :
			case frmTrialVersion.ELicencedVersionFound :
			case frmTrialVersion.ERecordValidDb :
				DialogResult = DialogResult.OK;
				Close();
				break;
			}
		}

		//--------------------------------
		// processRegister()
		//--------------------------------
		public void processRegister()
		{
			// Whitespace-only input counts as empty, and IsValidSerialNumber is not called for it.
			if (txtReg.Text.Trim().Equals(""))
			{
				MessageBox.Show("Please enter a Registration code.", "Invalid Reg. Code", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtReg.Focus();
				return;
			}

			// The text is trimmed both here and when stored, so surrounding spaces never reach
			// RegistrationCode.
			bool isRegistered = IsValidSerialNumber(txtReg.Text.Trim().ToCharArray(), 'H', 1, 
				7, "WM".ToCharArray());

			if (isRegistered == true)
			{
				registrationInfo.RegistrationCode = this.txtReg.Text.Trim();
				registrationInfo.IsRegistered = true;

				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				// The box is cleared before the message, so the user types the whole code again.
				txtReg.Text = "";
				txtReg.Focus();
				MessageBox.Show("That is not a valid ElleRa registration number. If you have time left on the trial, hit the Trial button.", "Invalid Reg. Code", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//--------------------------------
		// HasRightNumberOfChars()
		//--------------------------------
		public bool HasRightNumberOfChars(char[] serialNumber)
		{
			// Counts every character except '-' and returns true only for exactly 15. Dashes may
			// appear anywhere and in any number. For example, "ABCDE-FGHIJ-KLMNO" passes, and so
			// do the same 15 characters with no dashes.
			int			numberOfSerialNumberChars = 0;
			int			index = 0;
			int			numberOfSerialElements;
			string		serialNumberString;
			
			serialNumberString = new string(serialNumber);
			numberOfSerialElements = serialNumberString.Length;
			while (index < numberOfSerialElements)
			{
				if (serialNumber[index] != '-')
				{
					numberOfSerialNumberChars++;
				}
				index++;
			}
			return(numberOfSerialNumberChars == frmTrialVersion.kSerialStringLenWODashes);
		}

		//--------------------------------
		// btnTrial_Click()
		//--------------------------------
		private void btnTrial_Click(object sender, System.EventArgs e)
		{
			processTrial();
		}

		//--------------------------------
		// btnReg_Click()
		//--------------------------------
		private void btnReg_Click(object sender, System.EventArgs e)
		{
			processRegister();
		}

		//--------------------------------
		// frmTrialVersion_Load()
		//--------------------------------
		private void frmTrialVersion_Load(object sender, System.EventArgs e)
		{
			// Runs after the constructor's label text. For an ended trial it replaces both texts
			// and disables Trial, leaving registration as the only way on.
			long d = getDays();
			if (d == -1)
			{
				expiryLabel.Text = "Your Trial has expired";
				btnTrial.Enabled = false;
				label2.Text = "Thank you for trying ElleRa. This trial version has expired. You may purchase a Registration code online where you downloaded this software.";
			}
			txtReg.Focus();
		}

		//--------------------------------
		// menuClose_Click()
		//--------------------------------
		private void menuClose_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modally shown form closes it; Cancel tells the caller that
			// neither trial nor registration was accepted.
			base.DialogResult = DialogResult.Cancel;
		}

		//--------------------------------
		// frmTrialVersion_Closed()
		//--------------------------------
		private void frmTrialVersion_Closed(object sender, System.EventArgs e)
		{
		}

    }//eoc

}//eon
