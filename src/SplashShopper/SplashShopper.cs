using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SplashShopper {
    public class TrialVersionManager {
        /**
        * Return codes defined here
        */
        /*Record matched, everything OK*/

        public const int ERecordValid               = 1000;

        /*No matching record for user found, it is a new user*/
        public const int ENoRecordFound             = 1001;

        /*Matching record found, but expiryTime is not valid*/
        public const int EExpiryDateNotFound        = 1002;

        /*Matching record found, but usageTime is not valid*/
        public const int EUsageDateNotFound        = 1003;

        /*Matching record found, usage ticks is not consistent*/
        public const int EUsageDateCorrupted        = 1004;

        /*Matching record found, expiry ticks is not consistent*/
        public const int EExpiryDateCorrupted       = 1005;

        /*Matching record found, the usage date is corrupted, ie before the dispatchdate*/
        public const int ENotInEvalPeriod           = 1006;

        /*Evaluation period has expired*/
        public const int EEvalPeriodExpired         = 1007;

        /*New version installed after evaluation*/
        public const int ENewEvalVersionFound       = 1008;

        /*Old version installed after evaluation*/
        public const int EOldEvalVersionFound       = 1009;

        /*Licensed version found*/
        public const int ELicencedVersionFound      = 1010;

        /*Valid record found in db*/
        public const int ERecordValidDb             = 1011;

        /*Application record status not correct*/
        public const int EAppStatusError            = 1012;

        /**
        * EvveRia.RegistrationInfo class holds the information throug which these questions are answered
        */

        private EvveRia.RegistrationInfo registrationInfo;

        const int    SPLASHID_TRIAL   = 5; // Trial Version
        const int    SPLASHID_LICENSED   = 6; // License Version

        /// <summary>
        /// Sentinel stored in every field when no trial dates are recorded.
        /// </summary>
        const int SYSTEM_NULL = -1;
        /**
        *   Constructor
        **/
        public TrialVersionManager(EvveRia.RegistrationInfo regInfo) {
            this.registrationInfo    = regInfo;
        }

        /**
        * This function determines validity of dates. It returns one of the above codes
        */
        public int ValidateSystemDates()
        {
            int returnCode;

            if(AppStatus() == SPLASHID_TRIAL)
            {
                int appStatus           = AppStatus();
                int appVersion          = AppVersion();

                long usageTime           = registrationInfo.UsageTime;
                long expiryTime          = registrationInfo.ExpiryTime;
                int intAppVersion       = registrationInfo.AppVersion;
                int intAppStatus        = (int)registrationInfo.AppStatus;

                // Every field holds SYSTEM_NULL only when nothing has been stored yet, so this is
                // treated as a first run.
                if(intAppStatus  == SYSTEM_NULL && intAppVersion == SYSTEM_NULL &&
                    usageTime == SYSTEM_NULL && expiryTime == SYSTEM_NULL)
                {
                    returnCode = ENoRecordFound;
                }
                else if(appStatus == intAppStatus  && appVersion > intAppVersion)
                {
                    returnCode = ENewEvalVersionFound;
                }
                else if(appStatus == intAppStatus && appVersion < intAppVersion)
                {
                    returnCode = EOldEvalVersionFound;
                }
                else
                {
                    int appEvalPeriod       = AppEvalPeriod();
                    // Period in milliseconds, matching the stored times. 30 days gives
                    // 30*24*60*60*1000 = 2,592,000,000, which overflows int, so the L suffixes
                    // keep the product in long.
                    long evalPeriodInTicks   = appEvalPeriod*24L*60L*60L*1000L;

                    // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds since
                    // year 1, the same unit as UsageTime and ExpiryTime.
                    long nowTicks            = System.DateTime.Now.Ticks/10000;

                    // Checked first, so a clock past expiry reports expiry even if the other tests
                    // would also fail.
                    if(nowTicks > expiryTime)
                    {
                        returnCode = EEvalPeriodExpired;
                    }
                    else if(nowTicks < expiryTime - evalPeriodInTicks)
                    {
                        returnCode = ENotInEvalPeriod;
                    }
                    else if(nowTicks < usageTime)
                    {
                        returnCode = ENotInEvalPeriod;
                    }
                    else
                    {
                        returnCode       = ERecordValidDb;
                    }
                }
            }
            else if(AppStatus()  != SPLASHID_TRIAL)
            {
                returnCode = ELicencedVersionFound;
            }
            else
            {
                returnCode = EAppStatusError;
            }

            switch(returnCode)
            {   /*These are valid cases, continuation of usage should be allowed  */
                                        /*	Case #1 */
                case ERecordValidDb:    /*	record is valid, but need to update the usage system date */
                    // Moving UsageTime forward on each valid start lets a later start detect a
                    // clock set back behind it.
                    UpdateSystemUsageDate();
                    break;
                                        /*	Case #4 */
                case ELicencedVersionFound: /* Licensed version, clear the evaluation dates */
                    ResetSystemDates();
                    break;

                                        /*  Case #5 */
                case ENoRecordFound:    /*  There were no previous references to registry before.
                                        *   This is the first usage, start the evaluation period */
                case ENewEvalVersionFound:/*    New version of software installed. Reset evaluation period */
                    // Reset first so status and version are rewritten, then SetSystemDates starts
                    // a fresh period from now.
                    ResetSystemDates();
                    SetSystemDates();
                    break;
                                        /*	Case #8 */	/*allow the user to continue using the existed eval version.
                                                            This situation should never happen, if it happens ask registration*/
                case EOldEvalVersionFound:
                    break;
            }
            return returnCode;
        }

        /**
        * This function updates the last access date
        */
        public void UpdateSystemUsageDate()
        {
            long usageTime = System.DateTime.Now.Ticks/10000;
            registrationInfo.UsageTime = usageTime;
        }

        /**
        *  This function resets the system date.
        */
        void ResetSystemDates()
        {
            registrationInfo.UsageTime   = SYSTEM_NULL;
            registrationInfo.ExpiryTime  = SYSTEM_NULL;
            // Status and version are still written, so the record no longer matches the
            // empty-record test while its dates are SYSTEM_NULL.
            registrationInfo.AppStatus   = AppStatus();
            registrationInfo.AppVersion  = AppVersion();
        }

        /**
        *  This function sets the system date.
        */
        void SetSystemDates()
        {
            int appEvalPeriod            = AppEvalPeriod();
            long evalPeriodInTicks        = appEvalPeriod*24L*60L*60L*1000L;

            long nowTicks                 = System.DateTime.Now.Ticks/10000;

            // The period starts at the current time. UsageTime equals the start and ExpiryTime is
            // the start plus the period.
            long dispatchDateTicks        = nowTicks;

            registrationInfo.UsageTime    = dispatchDateTicks;
            registrationInfo.ExpiryTime   = dispatchDateTicks	+ evalPeriodInTicks;
            registrationInfo.AppStatus    = AppStatus();
            registrationInfo.AppVersion   = AppVersion();
        }

        /*
        *   Returns the status of this version, whether this is a SPLASHID_TRIAL version or a licensed version
        */
        int AppStatus()
        {
            return SPLASHID_TRIAL;
        }

        /*
        * Return this application Version
        */
        int AppVersion()
        {
            return 1;
        }

        /*
        * Returns this applications trial period
        */
        int AppEvalPeriod()
        {
            return 30;
        }
    }
}

namespace EvveRia
{
    public class Utility
    {
        public Utility()
        {
        }

        public static string CurrencyFormat(string value)
        {
            // Returns the same text the ref overload produces.
            CurrencyFormat(ref value);
            return value;
        }

        public static void CurrencyFormat(ref string value)
        {
            string decimalSeparator = ".";
            // If the text parses under the current culture, its separator is taken as the
            // culture's own. Otherwise "." is assumed.
            try
            {
                decimal.Parse(value);
                decimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            }
            catch(System.Exception)
            {
            }
            // Null input is not handled here. decimal.Parse throws for null and that exception is
            // caught, but IndexOf then throws on the null reference.
            int idot = value.IndexOf(decimalSeparator);
            // No separator means a whole amount, so "12" becomes "12.00" with the culture
            // separator.
            if (idot == -1)
            {
                value += System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00";
                return;
            }
            // Exactly one digit follows the separator, so "12.5" becomes "12.50".
            if((value.Length - idot) == 2)
            {
                value = value.Replace(decimalSeparator,System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                value += "0";
                return;
            }
            // Two or more decimals are kept as given, so "12.345" only has its separator replaced.
            value = value.Replace(decimalSeparator,System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        }
    }
}
