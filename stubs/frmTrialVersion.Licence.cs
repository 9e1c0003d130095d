// Stand-in for the licence check: the other part of the partial class frmTrialVersion, whose
// registration-code check is not in the sources. It refuses every code, so the trial stays in
// force. It is no real check and holds no key.
namespace SplashShopper
{
	public partial class frmTrialVersion
	{
		private bool IsValidSerialNumber(char[] serialNumber, char productCode, int major, int minor, char[] platformCode)
		{
			return false;
		}
	}
}
