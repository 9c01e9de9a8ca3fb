using System;
using System.IO;
using System.Windows;

namespace SolmeVan
{
    /// <summary>
    /// Asks whether this installation uses a standalone or a network licence and writes
    /// LicenseInfo.txt as CDRMSoftwareKey.VerifyLicense reads it: a Type line, and for a network
    /// licence "NetworkPath" followed directly by the folder of the licence file. Cancel writes
    /// nothing, so the standalone licence is checked.
    /// </summary>
    public partial class winDRMType : Window
    {
        public winDRMType()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            string networkPath = txtNetworkPath.Text.Trim();
            if (rdoNetwork.IsChecked == true && networkPath == "")
            {
                MessageBox.Show("Enter the folder of the network license file.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string licenseInfoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Renledex Software\Renledex Culvert\LicenseInfo.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(licenseInfoPath));
            File.WriteAllLines(licenseInfoPath, rdoNetwork.IsChecked == true
                ? new[] { "Type Network", "NetworkPath" + networkPath }
                : new[] { "Type Standalone" });
            DialogResult = true;
        }
    }
}
