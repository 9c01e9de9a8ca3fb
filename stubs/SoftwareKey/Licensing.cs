// Stand-in for the com.softwarekey licensing SDK (Protection PLUS, not served): only the types and members that
// 001's BRIDGEWareLicense/BrDRLicense and 003's ProtectionPlusIntegration call. It finds no valid licence and never
// makes one: no licence file is ever accepted, and every licence-server call (activation, refresh, network session,
// seat semaphore) is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using com.softwarekey.Client.Gui;
using com.softwarekey.Client.Licensing.Network;

namespace com.softwarekey.Client.Licensing
{
    public enum LicenseTypes { Unlicensed, FullNonExpiring, TimeLimited }

    public class LicenseError
    {
        public const int ERROR_LICENSE_NOT_FOUND = 9001, ERROR_LICENSE_NOT_VERIFIED = 9002, ERROR_WEBSERVICE_REFUSED = 9003;
        public LicenseError(int errorNumber) : this(errorNumber, errorNumber == 0 ? string.Empty : "Licensing error " + errorNumber) { }
        public LicenseError(int errorNumber, string errorString) { ErrorNumber = errorNumber; ErrorString = errorString; }
        public int ErrorNumber { get; }
        public int ExtendedErrorNumber { get; set; }
        public string ErrorString { get; }
        public override string ToString() => ErrorString;
    }

    public class AuthorEncryptionKey
    {
        public AuthorEncryptionKey(string key, string envelope, bool envelopeIsEncrypted) { Key = key; Envelope = envelope; }
        public string Key { get; }
        public string Envelope { get; }
        public LicenseError LastError { get; } = new LicenseError(0);
    }

    /// <summary>A way of identifying this machine; the stand-in identifies none.</summary>
    public class SystemIdentifierAlgorithm
    {
        public static readonly SystemIdentifierAlgorithm LVMDriveSerial = new SystemIdentifierAlgorithm(), MotherboardSerial = new SystemIdentifierAlgorithm(),
            MotherboardSerialFallback = new SystemIdentifierAlgorithm(), CPUSerial = new SystemIdentifierAlgorithm(), VirtualMAC = new SystemIdentifierAlgorithm(),
            HardDrivePlatformIDSerial = new SystemIdentifierAlgorithm(), MACAddress = new SystemIdentifierAlgorithm(), IPAddress = new SystemIdentifierAlgorithm();
    }

    public class LicenseIDIdentifierAlgorithm : SystemIdentifierAlgorithm { }

    public class LicenseAlias
    {
        protected LicenseAlias(AuthorEncryptionKey key, bool isRequired) { }
    }

    public class LicenseFileSystemAlias : LicenseAlias
    {
        public LicenseFileSystemAlias(string path, AuthorEncryptionKey key, bool isRequired) : base(key, isRequired) { }
    }

    public class LicenseWindowsRegistryAlias : LicenseAlias
    {
        public LicenseWindowsRegistryAlias(string keyPath, AuthorEncryptionKey key, bool isRequired, Microsoft.Win32.RegistryHive hive, string valueName) : base(key, isRequired) { }
    }

    public class LicenseProductOption
    {
        public enum ProductOptionType { None, OnlineDownload, ValueVolume }
        public ProductOptionType OptionType { get; set; }
    }

    public class LicenseCustomer
    {
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string CompanyName { get; set; } = string.Empty;
    }

    public class VirtualMachineValidation
    {
        public bool IsVirtual { get; private set; }
        public bool Validate() { IsVirtual = false; return true; }
    }

    /// <summary>
    /// A licence read from a file. No file is ever accepted (its signature can't be checked here), so the licence stays
    /// unlicensed and Validate is false.
    /// </summary>
    public class WritableLicense
    {
        private bool m_bLoaded;
        public LicenseError LastError { get; set; } = new LicenseError(0);
        public LicenseCustomer Customer { get; } = new LicenseCustomer();
        public int LicenseID { get; private set; }
        public string InstallationID { get; private set; } = string.Empty;
        public string InstallationName { get; set; } = string.Empty;
        public string ActivationPassword { get; private set; } = string.Empty;
        public string UserDefinedString1 { get; private set; } = string.Empty;
        public string UserDefinedString2 { get; private set; } = string.Empty;
        public string UserDefinedString3 { get; private set; } = string.Empty;
        public int UserDefinedNumber1 { get; private set; }
        public int LicenseCounter { get; private set; }
        public DateTime EffectiveEndDate { get; private set; } = DateTime.MinValue;
        public bool IsTestLicense => false;
        public bool IsWritable => true;
        public bool IsTimeLimitedWarningRequired => false;
        public LicenseProductOption ProductOption { get; } = new LicenseProductOption();
        public LicenseTypes TypeOfLicense => m_bLoaded ? LicenseTypes.FullNonExpiring : LicenseTypes.Unlicensed;

        public bool LoadFile(string path)
        {
            m_bLoaded = false;
            LastError = File.Exists(path)
                ? new LicenseError(LicenseError.ERROR_LICENSE_NOT_VERIFIED, "The licence file " + path + " can't be verified.")
                : new LicenseError(LicenseError.ERROR_LICENSE_NOT_FOUND, "No licence file at " + path + ".");
            return false;
        }

        public bool Validate()
        {
            if (!m_bLoaded) LastError = new LicenseError(LicenseError.ERROR_LICENSE_NOT_FOUND, "No licence is loaded.");
            return m_bLoaded;
        }

        public void UnloadLicense() { m_bLoaded = false; }
        public bool WriteLicenseFile(string path) => Refuse("No licence is loaded to write.");
        public bool WriteAliases(out int userDefinedNumber1, out int userDefinedNumber2) { userDefinedNumber1 = userDefinedNumber2 = 0; return Refuse("No licence is loaded to write."); }
        public bool ActivateOnline(int licenseId, string password) => Refuse("The licence server refused the activation.");
        public bool RefreshLicense() => Refuse("The licence server refused the refresh.");

        protected bool Refuse(string message)
        {
            LastError = new LicenseError(LicenseError.ERROR_WEBSERVICE_REFUSED, message);
            return false;
        }
    }

    /// <summary>Stand-alone licence of 003's licence check.</summary>
    public class SelfSignedLicense : WritableLicense
    {
        public SelfSignedLicense(LicensingGui gui) { }
        public static SelfSignedLicense CreateNewLicense(LicensingGui gui) => new SelfSignedLicense(gui);
        /// <summary>True when the clock now reads earlier than the last validation.</summary>
        public static bool IsClockBackdatedAtRuntime(DateTime lastValidationTimeUtc) => DateTime.UtcNow < lastValidationTimeUtc;
        public bool InitializeLicense() => Validate();
        public void InitializeLicenseStatusEntries(bool isValid, LicensingGui gui) => gui.SetStatus(isValid, LastError);
        public static string LoadManualActionSessionState() => string.Empty;
        public static void SaveManualActionSessionState(string contents) { }
        public static void PostProcessingUpdates(ref SelfSignedLicense license, ref LicensingGui gui, ref LicenseManagementActionCompleteEventArgs e, out bool isValid)
        {
            isValid = license.InitializeLicense();
        }
    }

    /// <summary>Network floating licence of 003's licence check.</summary>
    public class NetworkFloatingLicense : SelfSignedLicense
    {
        public NetworkFloatingLicense(LicensingGui gui) : base(gui) { }
        public static new NetworkFloatingLicense CreateNewLicense(LicensingGui gui) => new NetworkFloatingLicense(gui);
        public void InitializeNetworkLicenseStatusEntries(bool isValid, LicensingGui gui, NetworkSemaphore semaphore) => gui.SetStatus(isValid, LastError);
        public static void PostProcessingUpdates(ref NetworkFloatingLicense license, ref LicensingGui gui, ref LicenseManagementActionCompleteEventArgs e, out bool isValid)
        {
            isValid = license.InitializeLicense();
        }
    }
}

namespace com.softwarekey.Client.Licensing.Network
{
    public class NetworkSessionCertificate
    {
        public decimal CheckoutDurationMinimum { get; set; }
        public decimal CheckoutDurationMaximum { get; set; }
        public bool CheckedOut { get; set; }
        public int LicenseID { get; set; }
        public string SessionID { get; set; }
        public int PollFrequency { get; set; }
        public int PollRetryCount { get; set; }
        public int PollRetryFrequency { get; set; }
    }

    /// <summary>A floating seat held through the licence server; the server always refuses, so no certificate is ever held.</summary>
    public class NetworkSession
    {
        public NetworkSession(AuthorEncryptionKey key, bool a, bool b, List<SystemIdentifierAlgorithm> algorithms, string certificatePath, bool loadCertificate) { }
        public bool AlwaysSaveCertificate { get; set; }
        public NetworkSessionCertificate Certificate { get; private set; }
        public LicenseError LastError { get; private set; } = new LicenseError(0);
        public bool OpenSession(int licenseId, string password, string installationName, WebService.XmlNetworkFloatingService.XmlNetworkFloatingService service) => Refuse();
        public bool CloseSession(WebService.XmlNetworkFloatingService.XmlNetworkFloatingService service) => Refuse();
        public bool PollSession(WebService.XmlNetworkFloatingService.XmlNetworkFloatingService service) => Refuse();
        public void ClearSession() { Certificate = null; }
        private bool Refuse()
        {
            LastError = new LicenseError(LicenseError.ERROR_WEBSERVICE_REFUSED, "The licence server refused the network session.");
            return false;
        }
    }

    public class NetworkSessionValidation
    {
        private readonly NetworkSession m_Session;
        public NetworkSessionValidation(NetworkSession session) { m_Session = session; }
        public LicenseError LastError { get; private set; } = new LicenseError(0);
        public bool Validate()
        {
            if (m_Session.Certificate != null) return true;
            LastError = new LicenseError(LicenseError.ERROR_LICENSE_NOT_FOUND, "No network session certificate.");
            return false;
        }
    }

    /// <summary>A seat taken in a shared folder of a network licence; with no valid licence no seat is ever taken.</summary>
    public class NetworkSemaphore
    {
        public delegate void InvalidEventHandler(object sender, EventArgs e);
        public event InvalidEventHandler Invalid;
        public NetworkSemaphore(string folder, string prefix, int seatsTotal, bool a, int b, bool c) { SeatsTotal = seatsTotal; }
        public int SeatsTotal { get; set; }
        public int SeatsAvailable => SeatsTotal;
        public bool IsValid => false;
        public LicenseError LastError { get; private set; } = new LicenseError(0);
        public bool Open()
        {
            LastError = new LicenseError(9211, "No seats available.");
            return false;
        }
        public void Close() { }
    }
}

namespace com.softwarekey.Client.WebService.XmlNetworkFloatingService
{
    /// <summary>Client of the licence server's floating-seat service; nothing is reached through it.</summary>
    public class XmlNetworkFloatingService { }
}

namespace com.softwarekey.Client.Utils
{
    using com.softwarekey.Client.Licensing;

    public static class IOHelper
    {
        public static string GetAssemblyFileVersion(Assembly assembly) => assembly.GetName().Version.ToString();
    }

    public class WebServiceHelper
    {
        public LicenseError LastError { get; private set; } = new LicenseError(0);
        public string ProxyAddress { get; set; } = string.Empty;
        public NetworkCredential ProxyAuthenticationCredentials { get; set; }
        public bool ProxyAuthenticationRequired => false;
        public bool TestProxyCredentials() => false;
        public void ResetProxyAuthenticationCredentials() { ProxyAuthenticationCredentials = null; }
        public WebService.XmlNetworkFloatingService.XmlNetworkFloatingService CreateXmlNetworkFloatingServiceObject() => new WebService.XmlNetworkFloatingService.XmlNetworkFloatingService();
    }
}
