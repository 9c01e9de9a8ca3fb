/*
 * Start-up window that opens a project in one of three ways: a file dialog, a most-recently-used
 * button or a start-up button whose DataContext is a CulvertProject. When a project opens, it
 * shows the frmMain form and then closes itself. The Closing handler shuts down the whole
 * application unless frmMain exists and is visible, so frmMain must be shown before this window
 * closes. The MRU and start-up button lists are read from disk when the window is built.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.IO;
using System.ComponentModel;
using com.softwarekey.Client.Gui;

namespace SolmeVan
{
    /// <summary>
    /// Interaction logic for winStartUp.xaml
    /// </summary>
    public partial class winStartUp : DXRibbonWindow
    {
        /// <summary>
        /// Stays null until a project is opened; winStartUp_Closing uses it to decide whether
        /// closing this window ends the program.
        /// </summary>
        private frmMain main;

        private MRUList mruList = new MRUList();
        private StartUpButton startUpButton = new StartUpButton();
        public winStartUp()
        {
            // An InitializeComponent failure is only shown in a message box, and construction then
            // goes on to load the lists.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            mruList.ReadMRUListFromFile();
            StartUpButtons.ReadListFromDisk();
        }

        public MRUList MRU { get { return mruList; } }
        public StartUpButton StartUpButtons { get { return startUpButton; } }

        public string Version { get { return "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }

        /// <summary>
        /// OpenProject is used only to check that the file loads, since frmMain receives the file
        /// name and not the loaded project. If the file is missing or reading returns null, the
        /// path is removed from the MRU list instead.
        /// </summary>
        public void OpenFile(string filename)
        {
            Mouse.SetCursor(Cursors.Wait);

            CulvertProject project = OpenProject(filename);

            if (project != null)
            {
                main = new frmMain(filename);
                main.Show();
                MRU.AddFileToMRUList(filename);

                main.ShowInTaskbar = true;
                main.WindowState = System.Windows.Forms.FormWindowState.Maximized;

                // Runs after main.Show, so winStartUp_Closing finds a visible main window and does
                // not exit the application.
                this.Close();
            }
            else
            {
                MRU.RemoveFileFromMRUList(filename);
            }
            Mouse.SetCursor(Cursors.Arrow);
        }

        private void buttonOpen_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.Filter = "SolmeVan File (.etc)|*.etc";
            bool? result = ofd.ShowDialog();

            if (result == true)
            {
                OpenFile(ofd.FileName);
            }
        }

        private void MRU_ButtonClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as System.Windows.Controls.Button;
            // Each MRU button stores its file path in Tag.
            string filename = button.Tag.ToString();
            OpenFile(filename);
        }

        /// <summary>
        /// Returns null when the file does not exist; otherwise it returns whatever
        /// CulvertProject.ReadFromFile gives.
        /// </summary>
        private CulvertProject OpenProject(string filename)
        {
            CulvertProject project = null;
            if (File.Exists(filename))
            {
                project = CulvertProject.ReadFromFile(filename);
            }
            return project;
        }

        private void RemoveMRUItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item != null)
            {
                // The clicked item belongs to a context menu, and that menu's PlacementTarget is
                // the MRU button holding the path in its Tag.
                Button button = (item.Parent as ContextMenu).PlacementTarget as Button;
                if (button != null)
                {
                    MRU.RemoveFileFromMRUList(button.Tag.ToString());
                }
            }
        }

        private void winStartUp_Closing(object sender, CancelEventArgs e)
        {
            // Calls Program.ApplicationExit and then ends the process when no project window was
            // opened or when it is hidden.
            if (main == null || ( main != null &&  ! main.Visible))
            {
                Program.ApplicationExit();
                System.Environment.Exit(0);
            }
        }
        private void winStartUpButton_Click(object sender, RoutedEventArgs e)
        {
            winStartUpButton button = sender as winStartUpButton;
            CulvertProject project = button.DataContext as CulvertProject;

            Mouse.SetCursor(Cursors.Wait);

            // Opens frmMain straight from the bound project. Unlike OpenFile, this path does no
            // load check and adds nothing to the MRU list.
            main = new frmMain(project);
            main.Show();
            this.Close();

            Mouse.SetCursor(Cursors.Arrow);
        }

        private void clearMRU_Click(object sender, RoutedEventArgs e)
        {
            // Empties the in-memory list and then writes it back, so the cleared list is also
            // saved to disk.
            if (MRU != null && MRU.MRUFiles != null)
            {
                MRU.MRUFiles.Clear();
                MRU.WriteMRUListToFile();
            }
        }
    }
}
