// Stand-in for the com.softwarekey licensing SDK's GUI (not served): the licence management dialog and forms that
// 003's ProtectionPlusIntegration calls. No dialog activates anything: with no valid licence the user can only close them.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.softwarekey.Client.Licensing;
using com.softwarekey.Client.Licensing.Network;

namespace com.softwarekey.Client.Gui
{
    public enum LicenseStatusIcon { Ok, Warning, Error }

    public class LicenseStatusEntry
    {
        public LicenseStatusEntry(LicenseStatusIcon icon, string name, string description) { Icon = icon; Name = name; Description = description; }
        public LicenseStatusIcon Icon { get; }
        public string Name { get; }
        public string Description { get; }
    }

    public class LicenseManagementActionCompleteEventArgs : EventArgs
    {
        public LicenseError LastError { get; set; } = new LicenseError(0);
    }

    public class ManualActionLoadRequestedEventArgs : EventArgs
    {
        public string Contents { get; set; }
    }

    public class ManualActionSaveRequestedEventArgs : EventArgs
    {
        public string Contents { get; set; }
    }

    public enum LicensingGuiDialog { ManageLicense }

    /// <summary>The licence management dialog: it lists the licence status; closing it completes the action.</summary>
    public class LicensingGui
    {
        public event EventHandler<LicenseManagementActionCompleteEventArgs> LicenseManagementActionComplete;
        public event EventHandler<ManualActionLoadRequestedEventArgs> ManualActionLoadRequested;
        public event EventHandler<ManualActionSaveRequestedEventArgs> ManualActionSaveRequested;
        public WritableLicense ApplicationLicense { get; set; }
        public List<LicenseStatusEntry> LicenseStatusEntries { get; } = new List<LicenseStatusEntry>();

        public void ShowDialog()
        {
            LicenseManagementActionComplete?.Invoke(this, new LicenseManagementActionCompleteEventArgs { LastError = ApplicationLicense?.LastError ?? new LicenseError(0) });
        }

        public void ShowDialog(LicensingGuiDialog dialog) => ShowDialog();

        internal void SetStatus(bool isValid, LicenseError error)
        {
            LicenseStatusEntries.Clear();
            LicenseStatusEntries.Add(isValid ? new LicenseStatusEntry(LicenseStatusIcon.Ok, "License", "Valid")
                                             : new LicenseStatusEntry(LicenseStatusIcon.Error, "License", error.ErrorString));
        }
    }

    /// <summary>Counts down the seconds left before the application closes once the network seat is lost.</summary>
    public class LicenseInvalidCountdownForm : Form
    {
        public LicenseInvalidCountdownForm(int seconds) { Text = "License: closing in " + seconds + " s"; }
    }

    /// <summary>Looks for a free network seat elsewhere; with no licence server there is none, so it answers Cancel.</summary>
    public class NetworkLicenseSearchForm : Form
    {
        public NetworkLicenseSearchForm(NetworkSemaphore semaphore) { Text = "Network License Search"; }
        public new DialogResult ShowDialog() => DialogResult.Cancel;
    }
}
