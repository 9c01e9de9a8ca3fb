using System;
using System.IO;
using com.softwarekey.Client.Licensing;

namespace BELNETEC.BrDR.Domain.Manager.Helpers.License
{
    /// <summary>
    /// The licence file of this installation, a workstation (limited seats) or stand-alone one, loaded when made.
    /// </summary>
    public class BrDRLicense : WritableLicense
    {
        public BrDRLicense(bool bLimitedSeats)
        {
            LoadFile(LicenseConfiguration.GetLicenseFilePath(bLimitedSeats));
        }

        public BrLicenseType DetermineLicenseType()
        {
            if (!Validate())
                return BrLicenseType.Unlicensed;
            return EffectiveEndDate == DateTime.MaxValue.Date ? BrLicenseType.FullNonExpiring : BrLicenseType.TimeLimited;
        }
    }

    /// <summary>
    /// Where the licence files lie and the key that secures them.
    /// </summary>
    public static class LicenseConfiguration
    {
        public static string ApplicationDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrDR"); }
        }

        public static AuthorEncryptionKey EncryptionKey
        {
            get { return new AuthorEncryptionKey("ENCRYPTION_KEY_PLACEHOLDER", "ENCRYPTION_ENVELOPE_PLACEHOLDER", false); }
        }

        public static string GetLicenseFilePath(bool bLimitedSeats)
        {
            return Path.Combine(ApplicationDirectory, bLimitedSeats ? "BrDRWorkstationLicense.lfx" : "BrDRLicense.lfx");
        }
    }
}
