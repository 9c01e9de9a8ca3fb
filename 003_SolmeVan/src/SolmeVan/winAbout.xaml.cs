using DevExpress.Xpf.Core;
using SolmeVan.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Shapes;

using com.softwarekey.Client.Gui;
using com.softwarekey.Client.Licensing;
using System.Diagnostics;

namespace SolmeVan
{
    /// <summary>
    /// Interaction logic for winAbout.xaml
    /// </summary>
    public partial class winAbout : DXWindow
    {
        /// <summary>
        /// m_LastLicenseValidationTime starts at construction time and is the baseline for the
        /// backdated-clock checks below. Every successful initialise or validate resets it.
        /// </summary>
        private SelfSignedLicense m_License;
        private NetworkFloatingLicense m_NetworkLicense;
        LicensingGui licensingGui = new LicensingGui();
        private Boolean m_LastLicenseValidationResult = false;
        private DateTime m_LastLicenseValidationTime = DateTime.UtcNow;

        public winAbout()
        {
            InitializeComponent();
            txtVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            object[] copyright = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            // The assembly must carry AssemblyCopyrightAttribute. Without it, indexing [0] throws
            // and the window cannot be built.
            txtCopyright.Text = ((AssemblyCopyrightAttribute)copyright[0]).Copyright;
        }

        private void btnManageLicense_Click(object sender, RoutedEventArgs e)
        {
            // Without this config file the method returns before any licence object or dialog is
            // created.
            String LicenseConfigFile = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Renledex Software\Renledex Culvert\LicenseInfo.txt");
            String configSetting;
            Boolean networkInstall = false;
            String licensePath = "";
            if (System.IO.File.Exists(LicenseConfigFile))
            {
                StreamReader reader = new StreamReader(LicenseConfigFile);
                while ((configSetting = reader.ReadLine()) != null)
                {
                    // "Type" is tested first, so a line containing both "Type" and "Path" is
                    // treated as a type line. Any type line mentioning "Network" selects the
                    // network branch.
                    if (configSetting.Contains("Type"))
                    {
                        if (configSetting.Contains("Network"))
                            networkInstall = true;
                    }
                    else if (configSetting.Contains("Path"))
                    {
                        // The first 11 characters ("NetworkPath".Length) are dropped whatever they
                        // are. For example, "NetworkPath  C:\Lic\x.xml" becomes "C:\Lic\x.xml"
                        // after Trim. A "Path" line shorter than 11 characters makes Remove throw.
                        String key = "NetworkPath";
                        licensePath = configSetting.Remove(0, key.Length);
                        licensePath = licensePath.Trim();
                        // Sets the shared path that both branches use. If several Path lines
                        // exist, the last one wins.
                        LicenseConfiguration.LicenseFilePath = licensePath;
                    }
                }
                reader.Close();
            }
            else
            {
                return;
            }

            if (networkInstall)
            {
                licensingGui.LicenseManagementActionComplete += new EventHandler<LicenseManagementActionCompleteEventArgs>(this.PostProcessingNetworkUpdates);
                licensingGui.ManualActionLoadRequested += new EventHandler<ManualActionLoadRequestedEventArgs>(this.ManualActionNetworkLoadRequested);
                licensingGui.ManualActionSaveRequested += new EventHandler<ManualActionSaveRequestedEventArgs>(this.ManualActionNetworkSaveRequested);
                m_NetworkLicense = new NetworkFloatingLicense(licensingGui);
                licensingGui.ApplicationLicense = m_NetworkLicense;

                // Must run before UpdateNetworkLicenseStatus, because initialising may replace
                // m_NetworkLicense, which that method compares against.
                this.InitializeNetworkApplicationSettings();
                this.UpdateNetworkLicenseStatus();

                // An encryption-key error other than 0 or 9019 is copied onto the licence so the
                // dialog reports it. The validation result is left unchanged.
                if ((LicenseConfiguration.EncryptionKey.LastError.ErrorNumber != 0) && (LicenseConfiguration.EncryptionKey.LastError.ErrorNumber != 9019))
                {
                    m_NetworkLicense.LastError = LicenseConfiguration.EncryptionKey.LastError;
                }
                else if (NetworkFloatingLicense.IsClockBackdatedAtRuntime(m_LastLicenseValidationTime))
                {
                    m_LastLicenseValidationResult = false;
                    m_NetworkLicense.LastError = new com.softwarekey.Client.Licensing.LicenseError(9301);
                }
                else if (m_NetworkLicense.LastError.ErrorNumber != 9200)
                {
                    m_LastLicenseValidationResult = m_NetworkLicense.Validate();
                    m_LastLicenseValidationTime = DateTime.UtcNow;
                }

                // Modal. The post-processing handlers may change m_LastLicenseValidationResult
                // while it is open, and that value decides the exit below.
                licensingGui.ShowDialog(LicensingGuiDialog.ManageLicense);

                this.UpdateNetworkLicenseStatus();

                // A licence that is still invalid after the dialog terminates the whole process,
                // not just this window.
                if (!m_LastLicenseValidationResult)
                {
                    Program.ApplicationExit();
                    System.Environment.Exit(0);
                }
            }
            else
            {
                licensingGui.LicenseManagementActionComplete += new EventHandler<LicenseManagementActionCompleteEventArgs>(this.PostProcessingUpdates);
                licensingGui.ManualActionLoadRequested += new EventHandler<ManualActionLoadRequestedEventArgs>(this.ManualActionLoadRequested);
                licensingGui.ManualActionSaveRequested += new EventHandler<ManualActionSaveRequestedEventArgs>(this.ManualActionSaveRequested);
                m_License = new SelfSignedLicense(licensingGui);
                licensingGui.ApplicationLicense = m_License;

                // This load-and-validate result is overwritten by InitializeApplicationSettings
                // below. The network branch has no equivalent step.
                m_LastLicenseValidationResult = m_License.LoadFile(LicenseConfiguration.LicenseFilePath);

                if (m_LastLicenseValidationResult)
                    m_LastLicenseValidationResult = m_License.Validate();

                this.InitializeApplicationSettings();

                if ((LicenseConfiguration.EncryptionKey.LastError.ErrorNumber != 0) && (LicenseConfiguration.EncryptionKey.LastError.ErrorNumber != 9019))
                {
                    m_License.LastError = LicenseConfiguration.EncryptionKey.LastError;
                }
                else if (SelfSignedLicense.IsClockBackdatedAtRuntime(m_LastLicenseValidationTime))
                {
                    m_LastLicenseValidationResult = false;
                    m_License.LastError = new com.softwarekey.Client.Licensing.LicenseError(9301);
                }
                else if (m_License.LastError.ErrorNumber != 9200)
                {
                    m_LastLicenseValidationResult = m_License.Validate();
                    m_LastLicenseValidationTime = DateTime.UtcNow;
                }

                // Status entries are filled before the dialog opens so it shows the current state.
                // PostProcessingUpdates refreshes them after each action.
                this.UpdateLicenseStatus();
                licensingGui.ShowDialog(LicensingGuiDialog.ManageLicense);

                if (!m_LastLicenseValidationResult)
                {
                    // The licence is unloaded before the process is terminated.
                    m_License.UnloadLicense();
                    Program.ApplicationExit();
                    System.Environment.Exit(0);
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start("www.vendor.example");
        }

        private void Hyperlink_RequestNavigate2(object sender, RequestNavigateEventArgs e)
        {
			// The subject carries the LicenseID from the user settings.
			System.Diagnostics.Process.Start("mailto:techsupport@vendor.example?subject=Support Request: Renledex Culvert, License #" + Settings.Default.LicenseID.ToString());
        }

        #region license

        private void InitializeApplicationSettings()
        {
            m_LastLicenseValidationResult = m_License.InitializeLicense();

            // A successful initialise that reports 9200 is reset to error 0. This means the
            // caller's Validate step still runs.
            if ((m_LastLicenseValidationResult) &&
              (m_License.LastError.ErrorNumber == 9200)) // no license found on disk
                m_License.LastError = new com.softwarekey.Client.Licensing.LicenseError(0);

            // In the case where the user's Volume License has been revoked, we need to roll back to their existing
            // license so they can run in trial or deactivated mode
            if (!m_LastLicenseValidationResult &&
              !m_License.IsWritable &&
              (m_License.ProductOption.OptionType == com.softwarekey.Client.Licensing.LicenseProductOption.ProductOptionType.ValueVolume))
            {
                // A volume licence file is preferred when present; otherwise the main licence file
                // is removed.
                String licenseFilePathToDelete = (File.Exists(LicenseConfiguration.VolumeLicenseFilePath)) ?
                  LicenseConfiguration.VolumeLicenseFilePath : LicenseConfiguration.LicenseFilePath;

                // Any exception is swallowed, leaving the licence object and result as they stood
                // when it was thrown.
                try
                {
                    File.Delete(licenseFilePathToDelete);
                    m_License = SelfSignedLicense.CreateNewLicense(licensingGui);
                    licensingGui.ApplicationLicense = m_License;

                    m_LastLicenseValidationResult = m_License.InitializeLicense();
                }
                catch (Exception)
                {
                }
            }

            // Set whatever the outcome, so the backdated-clock check measures from this call.
            m_LastLicenseValidationTime = DateTime.UtcNow;
        }
        private void InitializeNetworkApplicationSettings()
        {
            m_LastLicenseValidationResult = m_NetworkLicense.InitializeLicense();

            if ((m_LastLicenseValidationResult) &&
              (m_NetworkLicense.LastError.ErrorNumber == 9200)) // no license found on disk
                m_NetworkLicense.LastError = new com.softwarekey.Client.Licensing.LicenseError(0);

            // In the case where the user's Volume License has been revoked, we need to roll back to their existing
            // license so they can run in trial or deactivated mode
            if (!m_LastLicenseValidationResult &&
              !m_NetworkLicense.IsWritable &&
              (m_NetworkLicense.ProductOption.OptionType == com.softwarekey.Client.Licensing.LicenseProductOption.ProductOptionType.ValueVolume))
            {
                try
                {
                    // Unlike the standalone version, only LicenseFilePath is deleted; no volume
                    // path is checked.
                    File.Delete(LicenseConfiguration.LicenseFilePath);
                    m_NetworkLicense = NetworkFloatingLicense.CreateNewLicense(licensingGui);
                    licensingGui.ApplicationLicense = m_NetworkLicense;

                    m_LastLicenseValidationResult = m_NetworkLicense.InitializeLicense();
                }
                catch (Exception)
                {
                }
            }

            m_LastLicenseValidationTime = DateTime.UtcNow;
        }

        /// <summary>
        /// If the application supports manual activation, it must contain logic to load the results of the
        /// ManualActionSessionState after the user has returned from the web site.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManualActionLoadRequested(object sender, ManualActionLoadRequestedEventArgs e)
        {
            e.Contents = SelfSignedLicense.LoadManualActionSessionState();
        }

        #region Network License
        private void ManualActionNetworkLoadRequested(object sender, ManualActionLoadRequestedEventArgs e)
        {
            e.Contents = NetworkFloatingLicense.LoadManualActionSessionState();
        }
        #endregion

        #region Network License
        private void ManualActionNetworkSaveRequested(object sender, ManualActionSaveRequestedEventArgs e)
        {
            NetworkFloatingLicense.SaveManualActionSessionState(e.Contents);
        }
        #endregion

        /// <summary>
        /// If the application supports manual activation, it must contain logic to properly save any session
        /// state the feature requires when the user goes offline to visit the web site.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManualActionSaveRequested(object sender, ManualActionSaveRequestedEventArgs e)
        {
            SelfSignedLicense.SaveManualActionSessionState(e.Contents);
        }


        /// <summary>
        /// If the application manages the license file's contents directly (either by storing it in the
        /// registry or by managing the ASCII representation), it must contain logic to properly update
        /// the protected application data in the event of a potential security event after performing any
        /// license management function.  In this case, this method determines what, if any action, the
        /// application needs to take based on the results of interacting with the license management UI.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PostProcessingNetworkUpdates(object sender, LicenseManagementActionCompleteEventArgs e)
        {
            // The license management UI will never pass this event the security license in use, we need to reload
            // the license off disk each time.
            NetworkFloatingLicense.PostProcessingUpdates(ref m_NetworkLicense, ref licensingGui, ref e, out m_LastLicenseValidationResult);

            // Resets the baseline for the backdated-clock check after every action in the dialog.
            m_LastLicenseValidationTime = DateTime.UtcNow;

            // The error is cleared only when validation succeeded and the action itself reported
            // no error.
            if (m_LastLicenseValidationResult && (e.LastError.ErrorNumber == 0))
                m_NetworkLicense.LastError = new com.softwarekey.Client.Licensing.LicenseError(0);

            this.UpdateNetworkLicenseStatus();
        }

        /// <summary>
        /// If the application manages the license file's contents directly (either by storing it in the
        /// registry or by managing the ASCII representation), it must contain logic to properly update
        /// the protected application data in the event of a potential security event after performing any
        /// license management function.  In this case, this method determines what, if any action, the
        /// application needs to take based on the results of interacting with the license management UI.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PostProcessingUpdates(object sender, LicenseManagementActionCompleteEventArgs e)
        {
            // The license management UI will never pass this event the security license in use, we need to reload
            // the license off disk each time.
            SelfSignedLicense.PostProcessingUpdates(ref m_License, ref licensingGui, ref e, out m_LastLicenseValidationResult);

            m_LastLicenseValidationTime = DateTime.UtcNow;
            this.UpdateLicenseStatus();
        }

        /// <summary>
        /// Updates the text of the license status indicator
        /// </summary>
        private void UpdateLicenseStatus()
        {
            m_License.InitializeLicenseStatusEntries(m_LastLicenseValidationResult, licensingGui);
        }

        /// <summary>
        /// Reloads the network license from disk and hands it to the license UI when it differs from the current one
        /// </summary>
        private Boolean UpdateNetworkLicenseStatus()
        {
            // The LoadFile result is ignored. When the licence ID or installation ID differs, only
            // the GUI receives the fresh licence, while m_NetworkLicense keeps the old object.
            // Always returns true.
            NetworkFloatingLicense currentLicense = NetworkFloatingLicense.CreateNewLicense(licensingGui);
            currentLicense.LoadFile(LicenseConfiguration.LicenseFilePath);
            if (currentLicense.LicenseID != m_NetworkLicense.LicenseID || currentLicense.InstallationID != m_NetworkLicense.InstallationID)
            {
                licensingGui.ApplicationLicense = currentLicense;
            }

            return true;
        }
        #endregion
    }
}
