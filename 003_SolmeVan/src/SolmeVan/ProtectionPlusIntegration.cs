using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Windows.Forms;
using System.Windows;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using com.softwarekey.Client.Gui;
using com.softwarekey.Client.Licensing;
using com.softwarekey.Client.Utils;
using com.softwarekey.Client.Licensing.Network;

namespace SolmeVan
{
	/// <summary>
	/// Contains software license key information.
	/// </summary>
	public class CDRMSoftwareKey
	{
		// license type demo mode
		private bool demoMode = true;

		// Indicates whether we are running in demo mode.
		public bool DemoMode { get { return demoMode; } }

		private string companyName;
		public string CompanyName { get { return companyName; } }

		private int licenseID;
		public int LicenseID { get { return licenseID; } }

		private LicenseInvalidCountdownForm m_CountdownDlg;

		private LicensingGui licensingGui = new LicensingGui();
		private SelfSignedLicense m_License = null;
		private NetworkFloatingLicense m_NetworkLicense = null;

		/// <summary>
		/// Starts false, so nothing counts as validated until an initialise or post-processing step
		/// runs.
		/// </summary>
		private bool m_LastLicenseValidationResult = false;
		private DateTime m_LastLicenseValidationTime = DateTime.UtcNow;

		/// <summary>
		/// Checks for a valid license; if not found, runs demo.
		/// Only editors, design engineers, and designers should have valid software license.
		/// Call to VerifyLicense must be completed at mainform load, but after data folder is set.
		/// </summary>
		public void VerifyLicense()
		{
			// Create the application settings folder if it doesn't exist already
			if (!Directory.Exists(LicenseConfiguration.ApplicationDirectory))
				Directory.CreateDirectory(LicenseConfiguration.ApplicationDirectory);

			// check for file created by win DRM type window
			string licenseInfoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Renledex Software\Renledex Culvert\LicenseInfo.txt");
			string txtLine;
			// Stays false when the info file is missing or has no network Type line, so the
			// standalone branch is the default.
			bool bIsItNetWork = false;
			string sPath = "";

			// LicenseInfo.txt decides the licence kind. A line containing "Type" selects network
			// only when it also contains "Network"; any other line containing "Path" sets the
			// licence folder.
			if (File.Exists(licenseInfoPath))
			{
				StreamReader file = new StreamReader(licenseInfoPath);
				while ((txtLine = file.ReadLine()) != null)
				{
					if (txtLine.Contains("Type") == true)
					{
						if (txtLine.Contains("Network") == true)
							bIsItNetWork = true;
					}
					else if (txtLine.Contains("Path") == true)
					{
						string tempStr = "NetworkPath";
						// Drops as many leading characters as "NetworkPath" has (11), so the path
						// must follow a key of exactly that length, e.g. "NetworkPath\\srv\lic"
						// gives "\\srv\lic"; a line shorter than 11 characters throws
						// ArgumentOutOfRangeException.
						sPath = txtLine.Remove(0, tempStr.Length);
						sPath.Trim();
						// The setter appends LicenseFile.lfx, so this value must name a folder,
						// not a file.
						LicenseConfiguration.LicenseFilePath = sPath;
					}
				}

				file.Close();
			}
			else
			{
				// The dialog is shown once. If it writes no LicenseInfo.txt, the standalone branch
				// runs with the default licence path.
				winDRMType frmLic = new winDRMType();
				frmLic.ShowDialog();

				if (File.Exists(licenseInfoPath))
				{
					StreamReader file = new StreamReader(licenseInfoPath);
					while ((txtLine = file.ReadLine()) != null)
					{
						if (txtLine.Contains("Type") == true)
						{
							if (txtLine.Contains("Network") == true)
								bIsItNetWork = true;
						}
						else if (txtLine.Contains("Path") == true)
						{
							string tempStr = "NetworkPath";
							sPath = txtLine.Remove(0, tempStr.Length);
							sPath.Trim();
							LicenseConfiguration.LicenseFilePath = sPath;
						}
					}

					file.Close();
				}
			} // else
					
			// The virtual machine check runs only in the standalone branch; network licences skip
			// it.
			if (bIsItNetWork == true)
			{
				// Add event handlers to the following events:
				//  - LicenseManagementActionComplete: fires when a license management dialog is closed
				//  - ManualActionLoadRequested: fires when manual action is being initialized
				//  - ManualActionSaveRequested: fires when manual action is completed or exited
				licensingGui.LicenseManagementActionComplete += new EventHandler<com.softwarekey.Client.Gui.LicenseManagementActionCompleteEventArgs>(PostProcessingNetworkUpdates);
				licensingGui.ManualActionLoadRequested += new EventHandler<com.softwarekey.Client.Gui.ManualActionLoadRequestedEventArgs>(ManualActionNetworkLoadRequested);
				licensingGui.ManualActionSaveRequested += new EventHandler<com.softwarekey.Client.Gui.ManualActionSaveRequestedEventArgs>(ManualActionNetworkSaveRequested);
				m_NetworkLicense = new NetworkFloatingLicense(licensingGui);
				licensingGui.ApplicationLicense = m_NetworkLicense;
				// Initialisation must come first, because the status update reads
				// m_LastLicenseValidationResult and may open the seat semaphore.
				InitializeNetworkApplicationSettings();
				UpdateNetworkLicenseStatus();
				// Prompt the user only if:
				//   - validation of the licenses fails
				//   - or validation is successful but the license is in trial mode
				//   - or validation is successful and the license has less than the required number of time limited warning days left
				//   - or the user has not completed manual action
				if (!(m_LastLicenseValidationResult &&
						  m_NetworkLicense.TypeOfLicense != com.softwarekey.Client.Licensing.LicenseTypes.Unlicensed &&
						!m_NetworkLicense.IsTimeLimitedWarningRequired) ||
						File.Exists(LicenseConfiguration.ManualActionSessionStateFilePath))
				{
					// Display the license management GUI in dialog form (synchronous)
					licensingGui.ShowDialog();
					// Rechecked because the dialog may have installed or replaced the licence
					// file.
					UpdateNetworkLicenseStatus();
					// If we are still not valid, prompt for close app
					if (!m_LastLicenseValidationResult)
					{
						// Deleting LicenseInfo.txt makes the next start ask for the licence type
						// again.
						File.Delete(licenseInfoPath);
						Program.ApplicationExit();
						// Environment.Exit ends the process with code 0 whatever ApplicationExit
						// leaves running.
						Environment.Exit(0);
					}
				}


				// A licence that validates still ends the app when no seat semaphore is held;
				// UpdateNetworkLicenseStatus clears m_Semaphore whenever a seat cannot be obtained
				// or the licence fails.
				if (m_Semaphore == null)
				{
					Program.ApplicationExit();
					Environment.Exit(0);
				}

				companyName = m_NetworkLicense.Customer.CompanyName;
				licenseID = m_NetworkLicense.LicenseID;

				demoMode = (m_NetworkLicense.TypeOfLicense == com.softwarekey.Client.Licensing.LicenseTypes.Unlicensed);
			}
			else
			{
				// Prohibit use on virtual machine host
				VirtualMachineValidation vmValidation = new VirtualMachineValidation();
				// Checked before any licence is loaded, so a virtual machine exits even with a
				// valid licence file.
				vmValidation.Validate();
				if (vmValidation.IsVirtual == true)
				{
					MessageBox.Show("Cannot run in virtual machine environement.", "Virtual Machine", MessageBoxButton.OK, MessageBoxImage.Warning);
					Program.ApplicationExit();
					Environment.Exit(0);
				}

				// Add event handlers to the following events:
				//  - LicenseManagementActionComplete: fires when a license management dialog is closed
				//  - ManualActionLoadRequested: fires when manual action is being initialized
				//  - ManualActionSaveRequested: fires when manual action is completed or exited
				licensingGui.LicenseManagementActionComplete += new EventHandler<com.softwarekey.Client.Gui.LicenseManagementActionCompleteEventArgs>(PostProcessingUpdates);
				licensingGui.ManualActionLoadRequested += new EventHandler<com.softwarekey.Client.Gui.ManualActionLoadRequestedEventArgs>(ManualActionLoadRequested);
				licensingGui.ManualActionSaveRequested += new EventHandler<com.softwarekey.Client.Gui.ManualActionSaveRequestedEventArgs>(ManualActionSaveRequested);

				m_License = new SelfSignedLicense(licensingGui);
				licensingGui.ApplicationLicense = m_License;

				// Load the licenses from the specified path
				m_LastLicenseValidationResult = m_License.LoadFile(LicenseConfiguration.LicenseFilePath);

				// Validate the license
				if (m_LastLicenseValidationResult == true)
					m_LastLicenseValidationResult = m_License.Validate();

				// Prompt the user only if:
				//   - validation of the licenses fails
				//   - or validation is successful but the license is in trial mode
				//   - or validation is successful and the license has less than the required number of time limited warning days left
				//   - or the user has not completed manual action
				if (!(m_LastLicenseValidationResult &&
						m_License.TypeOfLicense != com.softwarekey.Client.Licensing.LicenseTypes.Unlicensed &&
                        !m_License.IsTimeLimitedWarningRequired) ||
						File.Exists(LicenseConfiguration.ManualActionSessionStateFilePath))
				{
					// Run only on the prompt path, since it may delete and recreate the licence
					// file.
					InitializeApplicationSettings();
					UpdateLicenseStatus();

					// Display the license management GUI in dialog form (synchronous)
					licensingGui.ShowDialog();

					// If we are still not valid, prompt for close app
					if (!m_LastLicenseValidationResult)
					{
						File.Delete(licenseInfoPath);
						m_License.UnloadLicense();
						Program.ApplicationExit();
						Environment.Exit(0);
					}
				}

				// Customer data is copied before the licence is unloaded below; after that, only
				// these copies remain available.
				companyName = m_License.Customer.CompanyName;
				licenseID = m_License.LicenseID;

				if (m_License.TypeOfLicense == com.softwarekey.Client.Licensing.LicenseTypes.Unlicensed)
					demoMode = true;
				else
					demoMode = false;

				m_License.UnloadLicense();
			}
		}

		/// <summary>
		/// Initialises the standalone licence. For a read-only online-download licence that fails,
		/// the licence file is deleted and one fresh licence is tried.
		/// </summary>
		private void InitializeApplicationSettings()
		{
			m_LastLicenseValidationResult = m_License.InitializeLicense();

			// Clear non-critical error
			if (m_LastLicenseValidationResult == true)
			{
				// Activation-required is cleared only after a successful initialisation, so it is
				// not shown as an error.
				if (m_License.LastError.ErrorNumber == 9200) // ERROR_ACTIVATION_REQUIRED
					m_License.LastError = new LicenseError(0);
			}

			// If we are expired, this may be a volume license where new volume licenses
			// are not always downloaded in time.
			// Delete the existing license file and reload from the downloadable license.
			if (m_LastLicenseValidationResult == false)
			{
				if (m_License.IsWritable == false)
				{
					if (m_License.ProductOption.OptionType == LicenseProductOption.ProductOptionType.OnlineDownload)
					{

						// The volume licence file is deleted in preference to the main one when it
						// exists.
						string licensePath = File.Exists(LicenseConfiguration.VolumeLicenseFilePath) ?
							LicenseConfiguration.VolumeLicenseFilePath : LicenseConfiguration.LicenseFilePath;

						// Failures are swallowed. If the exception comes before InitializeLicense,
						// the result stays false.
						try
						{
							File.Delete(licensePath);
							m_License =
								SelfSignedLicense.CreateNewLicense(licensingGui);
							licensingGui.ApplicationLicense = m_License;
							m_LastLicenseValidationResult = m_License.InitializeLicense();
						}
						catch (Exception)
						{
						}
					}
				}
			}

			// The time is recorded even when validation failed.
			m_LastLicenseValidationTime = DateTime.UtcNow;
		}

		private void InitializeNetworkApplicationSettings()
		{
			m_LastLicenseValidationResult = m_NetworkLicense.InitializeLicense();

			// Clear non-critical error
			if (m_LastLicenseValidationResult == true)
			{
				if (m_NetworkLicense.LastError.ErrorNumber == 9200) // NSTATUS_ACTIVATION_IS_REQUIRED
					m_NetworkLicense.LastError = new LicenseError(0);
			}

			// Any open semaphore is closed before reinitialising; UpdateNetworkLicenseStatus opens
			// a fresh one.
			if (m_Semaphore != null)
			{
				m_Semaphore.Close();
				m_Semaphore = null;
			}

			// If we are expired, this may be a volume license where new volume licenses
			// are not always downloaded in time.
			// Delete the existing license file and reload from the downloadable license.
			if (m_LastLicenseValidationResult == false)
			{
				if (m_NetworkLicense.IsWritable == false)
				{
					if (m_NetworkLicense.ProductOption.OptionType == LicenseProductOption.ProductOptionType.OnlineDownload)
					{

						try
						{
							// Unlike the standalone path, only the main licence file is deleted
							// here; no volume file is considered.
							File.Delete(LicenseConfiguration.LicenseFilePath);
							m_NetworkLicense = NetworkFloatingLicense.CreateNewLicense(licensingGui);
							licensingGui.ApplicationLicense = m_NetworkLicense;
							m_LastLicenseValidationResult = m_NetworkLicense.InitializeLicense();
						}
						catch (Exception)
						{
						}
					}
				}
			}

			m_LastLicenseValidationTime = DateTime.UtcNow;
		}

		private com.softwarekey.Client.Licensing.Network.NetworkSemaphore m_Semaphore;
		/// <summary>
		/// Setting this replaces the reference only; closing the previous semaphore is up to the
		/// caller.
		/// </summary>
		public NetworkSemaphore DRMNetworkSemaphore
		{
			get { return m_Semaphore; }
			set { m_Semaphore = value; }
		}
		/// <summary>
		/// First retries silently. Then it loops until the session reopens, the search form returns
		/// OK, or the user cancels.
		/// </summary>
		private void InvalidSemaphoreHandler(object sender, EventArgs e)
		{
			if (m_Semaphore.Open())
				return;

			while (true)
			{
				DialogResult res = System.Windows.Forms.MessageBox.Show("Your network session is no longer valid. " + m_Semaphore.LastError +
					"\n\nPress 'Retry' to attempt to re-establish your network session. Pressing 'Cancel' will give you 60 seconds to save your work and exit the application.",
					"Warning", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
				if (res == DialogResult.Cancel)
				{
					// Countdown before we will exit (power loss, etc.)
					m_CountdownDlg = new LicenseInvalidCountdownForm(60);
					// Shown modeless so the user can still save work during the 60-second
					// countdown.
					m_CountdownDlg.Show();
					break;
				}
				else
				{
					if (!m_Semaphore.Open())
					{
						// When reopening fails, the search form lets the user look for a seat
						// elsewhere; any result but OK shows the prompt again.
						using (NetworkLicenseSearchForm test = new NetworkLicenseSearchForm(m_Semaphore))
						{
							// Display License Search Form
							if (test.ShowDialog() == DialogResult.OK)
							{
								break;
							}
						}
					}
					else
					{
						break;
					}
				}
			}
		} // InvalidSemaphoreHandler

		/// <summary>
		/// Manual action state goes through the class that matches the licence type; network and
		/// standalone handlers must not be mixed.
		/// </summary>
		private void ManualActionLoadRequested(object sender, com.softwarekey.Client.Gui.ManualActionLoadRequestedEventArgs e)
		{
			e.Contents = SelfSignedLicense.LoadManualActionSessionState();
		}

		private void ManualActionNetworkLoadRequested(object sender, com.softwarekey.Client.Gui.ManualActionLoadRequestedEventArgs e)
		{
			e.Contents = NetworkFloatingLicense.LoadManualActionSessionState();
		}

		private void ManualActionNetworkSaveRequested(object sender, com.softwarekey.Client.Gui.ManualActionSaveRequestedEventArgs e)
		{
			NetworkFloatingLicense.SaveManualActionSessionState(e.Contents);
		}

		private void ManualActionSaveRequested(object sender, com.softwarekey.Client.Gui.ManualActionSaveRequestedEventArgs e)
		{
			SelfSignedLicense.SaveManualActionSessionState(e.Contents);
		}

		private void PostProcessingNetworkUpdates(object sender, com.softwarekey.Client.Gui.LicenseManagementActionCompleteEventArgs e)
		{
			// The library may replace both m_NetworkLicense and licensingGui through ref, and sets
			// the validation result.
			NetworkFloatingLicense.PostProcessingUpdates(ref m_NetworkLicense,
					ref licensingGui, ref e, out m_LastLicenseValidationResult);
			m_LastLicenseValidationTime = DateTime.UtcNow;

			if (m_Semaphore != null)
			{
				// The seat total follows the licence counter. If the counter drops below the seats
				// in use (e.g. 3 seats with 4 in use gives -1), this instance closes its
				// semaphore.
				m_Semaphore.SeatsTotal = m_NetworkLicense.LicenseCounter;
				if (m_Semaphore.SeatsAvailable < 0)
				{
					m_Semaphore.Close();
					m_Semaphore = null;
				}
			}

			if (m_LastLicenseValidationResult == true)
			{
				// A stale licence error is cleared only when the dialog itself reported none.
				if (e.LastError.ErrorNumber == 0)
					m_NetworkLicense.LastError = new LicenseError(0);
			}

			UpdateNetworkLicenseStatus();
		}

		private void PostProcessingUpdates(object sender, com.softwarekey.Client.Gui.LicenseManagementActionCompleteEventArgs e)
		{
			 SelfSignedLicense.PostProcessingUpdates(ref m_License,
              ref licensingGui, ref e, out m_LastLicenseValidationResult);
			 m_LastLicenseValidationTime = DateTime.UtcNow;

			UpdateLicenseStatus();
		}

		private void UpdateLicenseStatus()
		{
			m_License.InitializeLicenseStatusEntries(
					m_LastLicenseValidationResult, licensingGui);
		}

		/// <summary>
		/// Returns true only when the licence validates and a semaphore from an earlier call is
		/// already held.
		/// </summary>
		private bool UpdateNetworkLicenseStatus()
		{
			NetworkFloatingLicense testLicense = NetworkFloatingLicense.CreateNewLicense(licensingGui);
			testLicense.LoadFile(LicenseConfiguration.LicenseFilePath);
			// A different LicenseID or InstallationID means the licence file on disk was replaced;
			// the new one is adopted and any semaphore opened for the old licence is closed.
			if (testLicense.LicenseID != m_NetworkLicense.LicenseID || testLicense.InstallationID != m_NetworkLicense.InstallationID)
			{
				licensingGui.ApplicationLicense = testLicense;
				m_NetworkLicense = testLicense;
				if (m_Semaphore != null)
				{
					m_Semaphore.Close();
					m_Semaphore = null;
				}
			}

			// The order matters: a failed initialisation or a pending error is handled before
			// Validate runs.
			if (m_LastLicenseValidationResult == false ||
					m_NetworkLicense.LastError.ErrorNumber != 0)
			{
				m_NetworkLicense.InitializeNetworkLicenseStatusEntries(
						m_LastLicenseValidationResult, licensingGui, m_Semaphore);
				// The semaphore opened here only detects the no-seats case (9211) for the status
				// list; the reference is cleared right after in every case, so later code sees no
				// semaphore.
				if (m_NetworkLicense.LastError.ErrorNumber == 9102 && m_Semaphore == null)
				{
					// Create semaphore for license to enforce runtime validation
					m_Semaphore = new NetworkSemaphore(
						Path.GetDirectoryName(LicenseConfiguration.LicenseFilePath),
						LicenseConfiguration.NetworkSemaphorePrefix, 
						m_NetworkLicense.LicenseCounter, true,
						15, true);

					bool result = m_Semaphore.Open();
					if (result == false && m_Semaphore.LastError.ErrorNumber == 9211)
					{
						m_NetworkLicense.InitializeLicenseStatusEntries(
							m_LastLicenseValidationResult, licensingGui);

						// NSTATUS_LICENSE_WAS_NOT_DOWNLOADED_NO_SEATS
						licensingGui.LicenseStatusEntries.Add(
							new LicenseStatusEntry(
							LicenseStatusIcon.Warning, "Network Seats",
							"No Seats Available"));
					}
					m_Semaphore = null;
				}

				return false;
			}
			else if (m_NetworkLicense.Validate() == false)
			{
				if (m_Semaphore != null)
				{
					m_Semaphore.Close();
					m_Semaphore = null;
				}
				m_NetworkLicense.InitializeNetworkLicenseStatusEntries(
							m_LastLicenseValidationResult, licensingGui, m_Semaphore);
				return false;
			}
			else
			{
				if (m_Semaphore == null)	
				{
					// Create semaphore for license to enforce runtime validation
					m_Semaphore = new NetworkSemaphore(
						Path.GetDirectoryName(LicenseConfiguration.LicenseFilePath),
						LicenseConfiguration.NetworkSemaphorePrefix, 
						m_NetworkLicense.LicenseCounter, true,
						15, true);

					// Only a semaphore created on this path gets the Invalid handler; the one
					// created for error 9102 above never does.
					m_Semaphore.Invalid += new NetworkSemaphore.InvalidEventHandler(InvalidSemaphoreHandler);

					bool result = m_Semaphore.Open();
					if (result == false && m_Semaphore.LastError.ErrorNumber == 9211)
					{
						// NSTATUS_LICENSE_WAS_NOT_DOWNLOADED_NO_SEATS
						using (NetworkLicenseSearchForm lForm = new NetworkLicenseSearchForm(m_Semaphore))
						{
							// Cancelling the search form clears the semaphore, which makes
							// VerifyLicense close the application; choosing OK keeps it.
							if (lForm.ShowDialog() != DialogResult.OK)
							{
								m_NetworkLicense.InitializeLicenseStatusEntries(
									m_LastLicenseValidationResult, licensingGui);
								licensingGui.LicenseStatusEntries.Add(
									new LicenseStatusEntry(
										LicenseStatusIcon.Warning, "Network Seats",
										"No Seats Available"));
								m_Semaphore = null;
							}
						}
					}
					else if (m_Semaphore.LastError.ErrorNumber != 0)
					{
						// Any other open error also drops the semaphore.
						m_Semaphore = null;
					}
					else
					{
						m_NetworkLicense.InitializeNetworkLicenseStatusEntries(
							m_LastLicenseValidationResult, licensingGui, m_Semaphore);
					}
					// Returns false even when a seat was just obtained, so callers must test
					// m_Semaphore rather than this result; VerifyLicense ignores the return value.
					return false;
				}
				// Update status icons in LicensingGL form if network semaphore behavior is in place
				if (m_Semaphore != null && m_Semaphore.IsValid == true)
				{
					m_NetworkLicense.InitializeNetworkLicenseStatusEntries(
							m_LastLicenseValidationResult, licensingGui, m_Semaphore);
				}

				return true;
			}
		}
	}

    /// <summary>
    /// This provides a centralized place for all license configuration constants.
    /// </summary>
    internal static class LicenseConfiguration
    {
        #region Internal Constants and Static Properties

        /// <summary>
        /// Product ID for product being licensed.
        /// </summary>
        internal static int ThisProductID
        {
            // Placeholder: the product ID assigned by the licensing service.
            get { return 0; }
        }

        /// <summary>
        /// Product version for product being licensed.
        /// </summary>
        internal static string ThisProductVersion
        {
            get { return IOHelper.GetAssemblyFileVersion(Assembly.GetExecutingAssembly()); }
        }

        /// <summary>
        /// The prefix of the network semaphore files.
        /// </summary>
        internal static string NetworkSemaphorePrefix
        {
            get { return "sema"; }
        }

        /// <summary>
        /// Our application directory for saving files.
        /// </summary>
        internal static string ApplicationDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Renledex Software\\Renledex Culvert"); }
        }
        /// <summary>
        /// The file path to the license file.
        /// </summary>
		private static string _LicenseFilePath = "";
        internal static string LicenseFilePath
        {
            get
			{
				// With no path set, it falls back to LicenseFile.lfx in the roaming application
				// folder.
				if (string.IsNullOrEmpty(_LicenseFilePath))
					return Path.Combine(ApplicationDirectory, "LicenseFile.lfx");
				else
					return _LicenseFilePath;
			}
			set { _LicenseFilePath = Path.Combine(value, "LicenseFile.lfx"); }
        }

        /// <summary>
        /// The file path to a secondary license file that is checked if the downloadable license fails and the license file is not writable and in online deployment mode.
        /// </summary>
        internal static string VolumeLicenseFilePath
        {
            get { return Path.Combine(ApplicationDirectory, "VolumeLicenseFile.lfx"); }
        }

        /// <summary>
        /// Protection PLUS will prompt the user for a license refresh if this is true.
        /// </summary>
        internal static bool RefreshLicenseAlwaysRequired
        {
            get { return false; }
        }

        /// <summary>
        /// This specifies the number of days since the last license check before Protection PLUS will automatically proceed with the license check (no user intervention).
        /// </summary>
        internal static int RefreshLicenseAttemptFrequency
        {
            get { return 7; }
        }

        /// <summary>
        /// This specifies the number of days since the last license check before Protection PLUS will prompt the user for a license refresh.
        /// </summary>
        internal static int RefreshLicenseRequireFrequency
        {
            get { return 30; }
        }

        /// <summary>
        /// Protection PLUS provides protection for cases when a user tries to defeat a time limited license by backdating the system clock. This specifies a threshold (in seconds) for when this situation should be detected.
        /// </summary>
        internal static int RuntimeBackdateThresholdSeconds
        {
            // 5 * 60 = 300 seconds.
            get { return 5 * 60; }
        }

        /// <summary>
        /// The license aliases.
        /// </summary>
        internal static List<LicenseAlias> Aliases
        {
            get
            {
                // A new list is built on each read. Two alias files and two HKCU registry values
                // hold copies, all secured with EncryptionKey.
                return new List<LicenseAlias>(new LicenseAlias[]
                {
                    new LicenseFileSystemAlias(Path.Combine(ApplicationDirectory, "LicenseAlias1.lfx"), EncryptionKey, true),
                    new LicenseFileSystemAlias(Path.Combine(ApplicationDirectory, "LicenseAlias2.lfx"), EncryptionKey, true),
                    new LicenseWindowsRegistryAlias("Software\\Renledex Software\\Renledex Culvert", EncryptionKey, true, Microsoft.Win32.RegistryHive.CurrentUser, "LicenseAlias3"),
                    new LicenseWindowsRegistryAlias("Software\\Renledex Software\\Renledex Culvert", EncryptionKey, true, Microsoft.Win32.RegistryHive.CurrentUser, "LicenseAlias4")
                });
            }
        }

        /// <summary>
        /// The registry key that holds the license path.
        /// </summary>
        private const string PATH_REGISTRY_LOCATION = "HKEY_CURRENT_USER\\Software\\Renledex Software\\Protection PLUS\\Renledex Culvert\\NetworkFloatingSemaphore";

		internal static string PathRegistryValue
		{
			get
			{
				// Returns null when the key does not exist; the key is opened read-only.
				Microsoft.Win32.RegistryKey rkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(PATH_REGISTRY_LOCATION);
				if (rkey == null)
					return null;
				return (string)rkey.GetValue("LicensePath");
			}
			set
			{
				Microsoft.Win32.RegistryKey rkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(PATH_REGISTRY_LOCATION, true);
				if (rkey == null)
				{
					// The key is created when missing, so setting the value never fails for lack
					// of a key.
					rkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(PATH_REGISTRY_LOCATION);
				}
				rkey.SetValue("LicensePath", value);
			}
		}

		/// <summary>
		/// The Protection PLUS encryption key used to secure the license and authenticate its source. This must match the key assigned to the product in the online control panel.
		/// </summary>
		internal static AuthorEncryptionKey EncryptionKey
        {
            get { return new AuthorEncryptionKey("ENCRYPTION_KEY_PLACEHOLDER", "ENCRYPTION_ENVELOPE_PLACEHOLDER", false); }
        }

        /// <summary>
        /// This value controls whether a downloaded license trigger code update should be allowed in lieu of another license that has been installed from a different source.
        /// </summary>
        internal static bool DownloadableLicenseOverwriteWithNewerAllowed
        {
            get { return true; }
        }

        /// <summary>
        /// This value controls whether an activation is required for a downloaded license trigger code update that should overwrite another license that has been installed from a different source.
        /// </summary>
        internal static bool DownloadableLicenseOverwriteWithNewerRequiresActivation
        {
            get { return false; }
        }

        /// <summary>
        /// This value controls whether a downloaded license trigger code update should be allowed in lieu of another license that has been installed from a different source.
        /// </summary>
        internal static bool DownloadableLicenseOverwriteWithOlderAllowed
        {
            get { return true; }
        }

        /// <summary>
        /// This value controls whether an activation is required for a downloaded license trigger code update that should overwrite another license that has been installed from a different source.
        /// </summary>
        internal static bool DownloadableLicenseOverwriteWithOlderRequiresActivation
        {
            get { return true; }
        }

        /// <summary>
        /// System identifier algorithms to use during runtime license check.
        /// </summary>
        internal static List<SystemIdentifierAlgorithm> VolumeSystemIdentifierAlgorithms
        {
            get { return new List<SystemIdentifierAlgorithm>(new SystemIdentifierAlgorithm[] { new LicenseIDIdentifierAlgorithm() }); }
        }

        /// <summary>
        /// A temporary file for saving license information for the manual action web form. Required if the manual action web form is enabled.
        /// </summary>
        internal static string ManualActionSessionStateFilePath
        {
            // Per-user local data, named after the executable; while this file exists,
            // VerifyLicense always shows the licence dialog.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + "ManualAction.xml"); }
        }

        /// <summary>
        /// This can be used to enable or disable parts of the code dealing with offline refreshing of the license. This is applicable only if not using the time-limited webform-free client.
        /// </summary>
        internal static bool RefreshLicenseEnabled
        {
            // With frequencies of 7 and 30 days, this is always true.
            get { return (RefreshLicenseAlwaysRequired || RefreshLicenseAttemptFrequency != 0 || RefreshLicenseRequireFrequency != 0); }
        }

        /// <summary>
        /// An initialization vector value for the Triple DES algorithm. Required for manual action mechanism.
        /// </summary>
        internal static string ManualActionIV
        {
            get { return "MANUAL_ACTION_IV_PLACEHOLDER"; }
        }

        /// <summary>
        /// An encryption key. Required for manual action mechanism.
        /// </summary>
        internal static string ManualActionKey
        {
            get { return "MANUAL_ACTION_KEY_PLACEHOLDER"; }
        }

        /// <summary>
        /// This enables or disables the time limited warning message for fixed term licenses.
        /// </summary>
        internal static int TimeLimitedWarningDays
        {
            get { return 7; }
        }

        /// <summary>
        /// Freshly evaluated product trial period. If zero, the trial returns to unlicensed regardless of scheduled expiry date/time. Specify 0 to disable the evaluation license.
        /// </summary>
        internal static int FreshEvaluationDuration
        {
            get { return 30; }
        }

        /// <summary>
        /// Seed value used for encrypting/decrypting the trigger code.
        /// </summary>
        internal static int TriggerCodeSeed
        {
            // Placeholder: the seed assigned by the licensing service.
            get { return 0; }
        }

        /// <summary>
        /// Seed value used for encrypting/decrypting the license key 2.
        /// </summary>
        internal static int RegKey2Seed
        {
            // Placeholder: the seed assigned by the licensing service.
            get { return 0; }
        }

        #endregion
    }
}
