/*
 * Wraps a licensing library's license object and network floating session behind one static
 * facade, so callers can read license facts, activate or reload the license and manage a floating
 * seat. The static constructor builds the identifier algorithm list and web service helper, then
 * calls Initialize. Initialize creates the license and, only in limited-seat mode, the network
 * session and timer handlers. OpenSession, the poll timer and CloseSession all go through
 * RefreshSessionInformation, which reads the current certificate and decides whether polling is
 * stopped or rescheduled. The license, session, timers and error state are static fields shared by
 * every caller.
 */
using com.softwarekey.Client.Licensing;
using com.softwarekey.Client.Licensing.Network;
using com.softwarekey.Client.Utils;
using com.softwarekey.Client.WebService.XmlNetworkFloatingService;
using System;
using System.Collections.Generic;
using System.Net;
using System.Timers;
using BELNETEC.BrDR.Domain.Manager.Helpers.License;
using BELNETEC.BrDR.Domain.Manager.Helpers.Licensing;

namespace BELNETEC.BrDR.Domain.Manager
{
    public static class BRIDGEWareLicense
    {
        /// <summary>
        /// Hardware and network identifiers handed to the NetworkSession constructor, which ties
        /// the session certificate to this machine.
        /// </summary>
        private static readonly List<SystemIdentifierAlgorithm> m_IdentifierAlgorithms;

        /* Fields */
        private static bool m_bLimitedSeats;

        /// <summary>
        /// The pollTimer and checkoutExpiredTimer field initializers run before this body. That
        /// matters because Initialize, called last here, attaches Elapsed handlers to both timers.
        /// </summary>
        static BRIDGEWareLicense()
        {
            System.Collections.Generic.List<com.softwarekey.Client.Licensing.SystemIdentifierAlgorithm> list2 = new System.Collections.Generic.List<com.softwarekey.Client.Licensing.SystemIdentifierAlgorithm>();
            list2.Add(com.softwarekey.Client.Licensing.SystemIdentifierAlgorithm.LVMDriveSerial);
            list2.Add(com.softwarekey.Client.Licensing.SystemIdentifierAlgorithm.MotherboardSerial);
            list2.Add(com.softwarekey.Client.Licensing.SystemIdentifierAlgorithm.MotherboardSerialFallback);
            list2.Add(com.softwarekey.Client.Licensing.SystemIdentifierAlgorithm.CPUSerial);
            list2.Add(com.softwarekey.Client.Licensing.SystemIdentifierAlgorithm.VirtualMAC);
            list2.Add(com.softwarekey.Client.Licensing.SystemIdentifierAlgorithm.HardDrivePlatformIDSerial);
            list2.Add(com.softwarekey.Client.Licensing.SystemIdentifierAlgorithm.MACAddress);
            list2.Add(com.softwarekey.Client.Licensing.SystemIdentifierAlgorithm.IPAddress);
            m_IdentifierAlgorithms = list2;
            m_License = null;
            // Starting true means the first RefreshSessionInformation schedules the normal poll
            // interval, not the retry interval.
            m_LastPollSuccessful = true;
            m_WebServiceHelper = new WebServiceHelper();
            Initialize();
        }

        public static BrLicenseType BrdrLicenseType
        {
            get
            {
                // Reads m_License directly with no null check, so it depends on Initialize or
                // ReloadLicense having set it.
                return m_License.DetermineLicenseType();
            }
        }

        public static decimal CheckoutDurationMinimum
        {
            get
            {
                // The fallback 24 applies when the session has no certificate yet, for example
                // before OpenSession succeeds.
                if (m_NetworkSession.Certificate is null)
                    return 24;

                return m_NetworkSession.Certificate.CheckoutDurationMinimum;
            }
        }

        public static decimal CheckoutDurationMaximum
        {
            get
            {
                // The fallback 168 applies when no certificate is present, as with the minimum.
                if (m_NetworkSession.Certificate is null)
                    return 168;
                return m_NetworkSession.Certificate.CheckoutDurationMaximum;
            }
        }

        public static bool CheckedOut
        {
            get
            {
                // Unlike the other session properties, this also tolerates a missing session
                // object. That object is only created when Initialize runs in limited-seat mode.
                if (m_NetworkSession is null || m_NetworkSession.Certificate is null)
                    return false;
                return m_NetworkSession.Certificate.CheckedOut;
            }
        }

        public static bool IsWorkstation
        {
            get
            {
                return m_bLimitedSeats;
            }
        }

        public static bool IsTestLicense
        {
            get { return m_License.IsTestLicense; }
        }

        public static bool Expiring
        {
            get
            {
                // Both bounds are inclusive, so DaysLeft 0 and DaysLeft 60 both count as expiring.
                // DaysLeft -1 is expired instead.
                return DaysLeft >= 0 && DaysLeft <= 60;
            }
        }

        public static bool Expired
        {
            get
            {
                return DaysLeft < 0;
            }
        }

        public static bool IsBelnetecAcademicLicense
        {
            get
            {
                // The comparison is an exact, case-sensitive match, so only the single character
                // "T" counts and "t" or "True" return false.
                return m_License.UserDefinedString3.Equals ("T");
            }
        }

        public static bool IsBelnetecEvaluationLicense
        {
            get
            {
                return m_License.UserDefinedString2.Equals ("T");
            }
        }

        public static bool TestProxyMethod ()
        {
            return m_WebServiceHelper.TestProxyCredentials();
        }

        public static bool ProxyAuthenticationRequired
        {
            get
            {
                return m_WebServiceHelper.ProxyAuthenticationRequired;
            }
        }

        public static LicenseNetworkSessionStatus SessionStatus
        {
            get
            {
                // The session counts as open whenever a certificate object exists. Whether that
                // certificate still validates is decided separately in RefreshSessionInformation.
                if (m_NetworkSession.Certificate != null)
                    return LicenseNetworkSessionStatus.SessionOpen;
                else
                    return LicenseNetworkSessionStatus.SessionClosed;
            }
        }

        public static bool IsLicenseValid
        {
            get
            {
                return m_License.Validate();
            }
        }

        public static string CustomerFirstName
        {
            get
            {
                return m_License.Customer.FirstName;
            }
        }

        public static string CustomerLastName
        {
            get
            {
                return m_License.Customer.LastName;
            }
        }

        public static string CustomerCompanyName
        {
            get
            {
                return m_License.Customer.CompanyName;
            }
        }

        public static event System.EventHandler<LicenseStatusEventArgs> PollLicenseFailed;

        internal static com.softwarekey.Client.Licensing.Network.NetworkSessionCertificate Certificate
        {
            get { return m_NetworkSession.Certificate; }
        }

        public static string LastErrorString
        {
            get { return m_License.LastError.ErrorString; }
        }

        public static int LastErrorNumber
        {
            get { return m_License.LastError.ErrorNumber; }
        }

        public static int LastErrorExtendedNumber
        {
            get { return m_License.LastError.ExtendedErrorNumber; }
        }

        /// <summary>
        /// Formats the whole LastError object, unlike LastErrorString, which reads only its
        /// ErrorString member.
        /// </summary>
        public static string NetworkSessionLastErrorString
        {
            get { return m_NetworkSession.LastError.ToString(); }
        }

        public static int NetworkSessionLastErrorNumber
        {
            get { return m_NetworkSession.LastError.ErrorNumber; }
        }

        public static int NetworkSessionLastExtendedErrorNumber
        {
            get { return m_NetworkSession.LastError.ExtendedErrorNumber; }
        }

        public static string WebServiceLastError
        {
            get { return m_WebServiceHelper.LastError.ToString(); }
        }

        public static string ValidationLastErrorString
        {
            get
            {
                // Holds the last error set by RefreshSessionInformation when session validation
                // fails. It stays null until such a failure occurs.
                return m_lValidationError.ErrorString;
            }
        }

        public static string WebServiceProxyAddress
        {
            get { return m_WebServiceHelper.ProxyAddress; }
        }

        public static string InstallationName
        {
            get { return m_License.InstallationName; }
            set { m_License.InstallationName = value; }
        }

        public static bool IsLicenseActivationPasswordEntered
        {
            get
            {
                // This is the only license accessor that guards against m_License being null.
                if (m_License == null)
                    return false;
                return !string.IsNullOrEmpty(m_License.ActivationPassword);
            }
        }

        public static string UserDefinedString1
        {
            get
            {
                return m_License.UserDefinedString1;
            }
        }

        public static int DaysLeft
        {
            get
            {
                DateTime endDate = m_License.EffectiveEndDate;

                // The end date is measured from today's UTC date at midnight, and the cast
                // truncates toward zero. An end date 10.0 days ahead gives 10 and one 10.5 days
                // ahead also gives 10. An end date 0.5 days in the past gives -0.5, which
                // truncates to 0, so the license reads as expiring rather than expired until a
                // full day has passed.
                TimeSpan toExpiration = endDate.Subtract(DateTime.UtcNow.Date);
                return (int)toExpiration.TotalDays;
            }
        }

        public static int LicenseID
        {
            get
            {
                return m_License.LicenseID;
            }
        }

        public static int NetworkLicenseID
        {
            get
            {
                return m_NetworkSession.Certificate.LicenseID;
            }
        }

        public static int SponsoringAgencyId
        {
            get { return m_License.UserDefinedNumber1; }
        }

        private static LicenseError ValidationLastError
        {
            get
            {
                return m_lValidationError;
            }
            set
            {
                m_lValidationError = value;
            }
        }

        public static bool Initialize()
        {
            // Replaces any existing license object. A session is built only for limited seats, and
            // the last argument tells it whether a saved certificate file already exists to load.
            m_License = new BrDRLicense(m_bLimitedSeats);

            if (m_bLimitedSeats)
            {
                m_NetworkSession = new NetworkSession(
                    LicenseEncryptionKey,
                    true,
                    true,
                    m_IdentifierAlgorithms,
                    m_CertificatePath,
                    System.IO.File.Exists(m_CertificatePath));

                // AlwaysSaveCertificate is set to true right after construction, before any
                // session call.
                m_NetworkSession.AlwaysSaveCertificate = true;

                // The handlers are attached but neither timer is started here. pollTimer is
                // started later by RefreshSessionInformation.
                pollTimer.Elapsed += PollTimer_Elapsed;
                checkoutExpiredTimer.Elapsed += CheckoutExpiredTimer_Elapsed;
            }

            return true;
        }

        public static void ResetProxyAuthenticationCredentials()
        {
            m_WebServiceHelper.ResetProxyAuthenticationCredentials();
        }

        public static void SetProxyAuthenticationCredentials(System.Net.NetworkCredential networkCredential)
        {
            m_WebServiceHelper.ProxyAuthenticationCredentials = networkCredential;
        }

        public static void SetWebServiceProxyAddress(string proxyAddress)
        {
            m_WebServiceHelper.ProxyAddress = proxyAddress;
        }

        public static bool ActivateOnline(int licenseId, string password)
        {
            return m_License.ActivateOnline(licenseId, password);
        }

        public static bool RefreshLicense()
        {
            return m_License.RefreshLicense();
        }

        private static AuthorEncryptionKey LicenseEncryptionKey
        {
            get { return LicenseConfiguration.EncryptionKey; }
        }

        public static LicenseReloadStatus ReloadLicense(bool LimitedSeats)
        {
            // m_License is replaced before the load is attempted. If LoadFile fails, the field
            // keeps the new, unloaded object and the previous license is gone.
            m_License = new BrDRLicense(LimitedSeats);
            if (!m_License.LoadFile(LicenseConfiguration.GetLicenseFilePath(LimitedSeats)))
                return LicenseReloadStatus.NotLoaded;
            return LicenseReloadStatus.Reloaded;
        }

        public static void Close()
        {
            try
            {
                // Aliases and the license file are written only when the license validates.
                if (m_License.Validate())
                {
                    int userDefinedNumber1;
                    int userDefinedNumber2;
                    m_License.WriteAliases(out userDefinedNumber1, out userDefinedNumber2);
                    m_License.WriteLicenseFile(LicenseConfiguration.GetLicenseFilePath(m_bLimitedSeats));
                }
            }
            catch (System.Exception error)
            {
                // Any exception is logged and reported here and not rethrown, so callers of Close
                // never see it.
                BrDR.Sys.Error.SysError.Add(error.Message, System.Reflection.MethodInfo.GetCurrentMethod().Name, "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BRIDGEWareLicense.cs", 452);
                BrDR.Sys.Error.SysError.ReportErrors();
            }
        }

        public static LicenseNetworkSessionStatus OpenSession()
        {
            // Without limited seats there is no floating seat to open, so the request is refused
            // as invalid.
            if (!IsWorkstation)
                return LicenseNetworkSessionStatus.SessionInvalid;

            XmlNetworkFloatingService service = m_WebServiceHelper.CreateXmlNetworkFloatingServiceObject();
            if (service == null)
                return LicenseNetworkSessionStatus.WebServiceFailed;

            // The session is opened with the stored license ID, activation password and machine
            // name. On failure it is cleared before returning SessionInvalid.
            if (!m_NetworkSession.OpenSession(m_License.LicenseID, m_License.ActivationPassword, Environment.MachineName, service))
            {
                m_NetworkSession.ClearSession();
                return LicenseNetworkSessionStatus.SessionInvalid;
            }

            // After a successful open, this call validates the new certificate and starts polling.
            return RefreshSessionInformation();
        }

        public static LicenseNetworkSessionStatus CheckoutSession(decimal requestedCheckoutDuration)
        {
            return LicenseNetworkSessionStatus.WebServiceFailed;
        }

        public static LicenseNetworkSessionStatus CheckinSession()
        {
            return LicenseNetworkSessionStatus.WebServiceFailed;
        }

        private static void OnPollLicenseFailed(object sender, LicenseNetworkSessionStatus status)
        {
            // Copying the delegate to a local first means a subscriber removing itself between the
            // null check and the call cannot cause a null invocation.
            var handler = PollLicenseFailed;
            if (handler != null)
            {
                LicenseStatusEventArgs e = new LicenseStatusEventArgs(status);
                handler(sender, e);
            }
        }

        internal static LicenseNetworkSessionStatus CloseSession()
        {
            // In non-workstation mode there is never a session, so this reports closed without
            // contacting the service.
            if (!IsWorkstation)
                return LicenseNetworkSessionStatus.SessionClosed;

            // No certificate means nothing to release, so the web service call is skipped.
            if (SessionStatus == LicenseNetworkSessionStatus.SessionClosed)
                return LicenseNetworkSessionStatus.SessionClosed;

            XmlNetworkFloatingService service = m_WebServiceHelper.CreateXmlNetworkFloatingServiceObject();
            if (service == null)
                return LicenseNetworkSessionStatus.WebServiceFailed;

            if (!m_NetworkSession.CloseSession(service))
                return LicenseNetworkSessionStatus.SessionInvalid;

            // Local session state is cleared only after the service accepts the close. The refresh
            // that follows then finds no session ID, stops polling and reports SessionClosed.
            m_NetworkSession.ClearSession();

            return RefreshSessionInformation();
        }

        private static LicenseNetworkSessionStatus RefreshSessionInformation()
        {
            NetworkSessionCertificate certificate = m_NetworkSession.Certificate;
            // A missing certificate or empty session ID both mean there is no live session.
            // Polling is stopped so the timer does not keep calling the service.
            if (certificate == null || string.IsNullOrEmpty(certificate.SessionID))
            {
                if (pollTimer.Enabled)
                    pollTimer.Stop();

                return LicenseNetworkSessionStatus.SessionClosed;
            }

            NetworkSessionValidation sessionValidation = new NetworkSessionValidation(m_NetworkSession);
            // A certificate that fails validation also stops polling. The error is kept for
            // ValidationLastErrorString.
            if (!sessionValidation.Validate())
            {
                if (pollTimer.Enabled)
                    pollTimer.Stop();

                ValidationLastError = sessionValidation.LastError;
                return LicenseNetworkSessionStatus.SessionInvalid;
            }

            // Only a session that is not checked out needs polling. A checked-out session stops
            // the poll timer.
            if (!certificate.CheckedOut)
            {
                if (m_LastPollSuccessful)
                {
                    pollTimer.Stop();
                    // The certificate's PollFrequency is multiplied by 1000 because Timer.Interval
                    // is in milliseconds. For example, 300 becomes 300000 ms, which is five
                    // minutes. The timer is stopped before the interval changes and restarted
                    // after, so the new period counts from now.
                    pollTimer.Interval = certificate.PollFrequency * 1000;
                    pollTimer.Start();
                }
                else
                {
                    // Once the retry count reaches the certificate's PollRetryCount, polling stops
                    // and the session is reported closed, even though the certificate still
                    // exists.
                    if (m_RetryCount >= certificate.PollRetryCount)
                    {
                        pollTimer.Stop();
                        return LicenseNetworkSessionStatus.SessionClosed;
                    }

                    pollTimer.Stop();
                    // Retries use the separate PollRetryFrequency, scaled from seconds to
                    // milliseconds in the same way.
                    pollTimer.Interval = certificate.PollRetryFrequency * 1000;
                    pollTimer.Start();
                }
            }
            else
            {
                if (pollTimer.Enabled)
                    pollTimer.Stop();
            }
            return LicenseNetworkSessionStatus.SessionOpen;
        }

        private static LicenseNetworkSessionStatus PollSession()
        {
            XmlNetworkFloatingService service = m_WebServiceHelper.CreateXmlNetworkFloatingServiceObject();
            if (service == null)
                return LicenseNetworkSessionStatus.WebServiceFailed;

            // A failed poll stops the timer. PollTimer_Elapsed then closes the session and raises
            // PollLicenseFailed.
            if (!m_NetworkSession.PollSession(service))
            {
                if (pollTimer.Enabled)
                    pollTimer.Stop();

                return LicenseNetworkSessionStatus.PollSessionFailed;
            }
            return LicenseNetworkSessionStatus.SessionOpen;
        }

        private static void CheckoutExpiredTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is stopped first so it fires once per arm. The refresh then reschedules
            // polling from the certificate's current checked-out state.
            checkoutExpiredTimer.Stop();

            RefreshSessionInformation();
        }

        private static void PollTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // This runs on a thread-pool thread, since it handles a System.Timers.Timer. On a
            // failed poll the session is closed and subscribers are notified.
            LicenseNetworkSessionStatus status = PollSession();
            if (status == LicenseNetworkSessionStatus.WebServiceFailed || status == LicenseNetworkSessionStatus.PollSessionFailed)
            {
                CloseSession();
                OnPollLicenseFailed(sender, status);
            }

            // The refresh runs even after a failed poll. After CloseSession cleared the session,
            // it normally reports SessionClosed, which is not treated as a failure here.
            status = RefreshSessionInformation();
            // Only SessionInvalid triggers a second close and notification. SessionClosed and
            // SessionOpen pass silently.
            if (status == LicenseNetworkSessionStatus.SessionInvalid)
            {
                CloseSession();
                OnPollLicenseFailed(sender, status);
            }
        }


        #region Private Fields

        private static BELNETEC.BrDR.Domain.Manager.Helpers.License.BrDRLicense m_License;

        /// <summary>
        /// The constructor arguments are omitted, so this timer starts disabled. It is armed only
        /// by RefreshSessionInformation.
        /// </summary>
        private static Timer pollTimer = new Timer();
        private static Timer checkoutExpiredTimer = new Timer();

        private static LicenseError m_lValidationError;

        private static NetworkSession m_NetworkSession;

        private static bool m_LastPollSuccessful;
        private static int m_RetryCount;

        /// <summary>
        /// Passed to the NetworkSession constructor as the certificate location. Initialize also
        /// checks it with File.Exists before creating the session.
        /// </summary>
        private static string m_CertificatePath;

        private static WebServiceHelper m_WebServiceHelper;

        #endregion Private Fields
    }

    #region Utility Classes

    /// <summary>
    /// Carries a single text message. Its protected setter lets derived classes change it after
    /// construction.
    /// </summary>
    public class BRIDGEWareNotificationEventArgs
    {
        public BRIDGEWareNotificationEventArgs (string sMessage)
        {
            Message = sMessage;
        }
        public string Message { get; protected set; }
    }

    #endregion
}
