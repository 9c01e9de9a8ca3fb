using SolmeVan;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ZendeskApi_v2;
using ZendeskApi_v2.Models.Shared;
using ZendeskApi_v2.Models.Tickets;
using System.Windows.Forms;

namespace ExceptionSender
{
    /// <summary>
    /// Interaction logic for ExceptionCatcher.xaml
    /// </summary>
    public partial class ExceptionCatcher : Window, INotifyPropertyChanged
    {
        [Serializable]
        public class ExceptionData : INotifyPropertyChanged
        {
            public ExceptionData()
            {
            }

            public object data;

            public string dataName;
            public Exception ex;

            #region Infrastructure

            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            #endregion Infrastructure

            #region Properties

            // text of the submission
            private string description = "Please Enter a Description.";

            // whether or not to include the project file
            private bool includeFile = true;

            // sender's email
            private string senderEmail = "Please Insert Email Address";

            // sender's name
            private string senderName = "Please Insert Name";

            // sender's organization
            private string senderOrganization = "Please Insert Organization Name";

            // body of the crash report
            public string Description
            {
                get
                {
                    return this.description;
                }
                set
                {
                    if (this.description != value)
                    {
                        this.description = value;
                        this.OnPropertyChanged("Description");
                    }
                }
            }

            public bool IncludeFile
            {
                get
                {
                    return this.includeFile;
                }
                set
                {
                    if (this.includeFile != value)
                    {
                        this.includeFile = value;
                        this.OnPropertyChanged("IncludeFile");
                    }
                }
            }

            public string IncludeMessage
            {
                get
                {
                    return "Include " + dataName + " data file";
                }
            }

            //email of the person sending the report
            public string SenderEmail
            {
                get
                {
                    return this.senderEmail;
                }
                set
                {
                    if (this.senderEmail != value)
                    {
                        this.senderEmail = value;
                        this.OnPropertyChanged("SenderEmail");
                    }
                }
            }

            // name of the person sending the report
            public string SenderName
            {
                get
                {
                    return this.senderName;
                }
                set
                {
                    if (this.senderName != value)
                    {
                        this.senderName = value;
                        this.OnPropertyChanged("SenderName");
                    }
                }
            }

            // organization of the person sending the report
            public string SenderOrganization
            {
                get
                {
                    return this.senderOrganization;
                }
                set
                {
                    if (this.senderOrganization != value)
                    {
                        this.senderOrganization = value;
                        this.OnPropertyChanged("SenderOrganization");
                    }
                }
            }

            #endregion Properties

            #region Methods

            public void OnPropertyChanged(string property)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(property));
                }
            }

            #endregion Methods
        }

        #region Properties

        /// <summary>
        /// Exception data object used for sending the report, contains the object being serialized
        /// through binary serialization as proven by the use of the object data member, the exception
        /// which caused the crash, as well as the submission information.
        /// </summary>
        public ExceptionData ExcepData { get; set; }

        #endregion Properties

        #region Constructors

        // Instance of an exception catching GUI
        // DataName is the String passed to the GUI for naming the dataObj when the user decides whether they want to
        // send the data file
        // Data is the serializable object to send, or null if data is not needed
        // Ex is the Exception that is causing this GUI to appear
        public ExceptionCatcher(string DataName, object Data, Exception Ex)
        {
            ExcepData = new ExceptionData();
            ExcepData.data = Data;
            ExcepData.ex = Ex;
            ExcepData.dataName = DataName;
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        #region Infrastructure

        // notify the UI of any changes to the notified properties
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Open a file, returns true if it successfully opened and
        /// false otherwise. Sets the Exceptiondata object from the
        /// opened file.
        /// </summary>
        /// <returns>True if successfully opened.</returns>
        public bool OpenFile()
        {
            string fileName = "";
            System.Windows.Forms.OpenFileDialog fileBrowser = new System.Windows.Forms.OpenFileDialog();
            fileBrowser.Title = "Open Crash File";

            if (fileBrowser.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                fileName = fileBrowser.FileName;
            }
            else
            {
                return false;
            }

            // crash file loading code
            if (File.Exists(fileName) == false)
            {
                return false;
            }
            FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(stream);
            stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryFormatter formatter = new BinaryFormatter { Binder = new SolmeVan.ProjectFileBinder() };
                ExcepData = (ExceptionData)formatter.Deserialize(stream);

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Failed to deserialize. Reason: " + ex.Message);
                throw;
            }
            finally
            {
                stream.Close();
            }

            return true;
        }

        #endregion Infrastructure

        // exit the window without sending the exception report
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        // send the excepiton report
        private void Okay_Click(object sender, RoutedEventArgs e)
        {
            // allow TLS 1.2 for the Zendesk API
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // check that a valid email has been entered
            if (
               Regex.IsMatch(
               ExcepData.SenderEmail,
               @"\A(?:[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?)\Z")
               == false)
            {
                System.Windows.MessageBox.Show("Please enter a valid email address", "Error", MessageBoxButton.OK);
            }
            else if (sent == false)
            {
                sent = true;
                // send the exception using Zendesk's API
                var api = new ZendeskApi_v2.ZendeskApi("https://support.example", "reporter@support.example", "", "YOUR_ZENDESK_API_TOKEN", "en-us");

                string Name = ((ExceptionData)ExcepData).SenderName;

                string file_name = string.Format("{0} Log - {1} {2}.dat", DateTime.Now, (ExcepData.data as SolmeVan.CulvertProject)?.FileName, Name);

                // encapsulate the data to be sent in a memory stream
                using (MemoryStream ms = new MemoryStream())
                {
                    if (ExcepData.IncludeFile == false)
                    {
                        // don't include a data file
                        ExcepData.data = null;
                    }
                    BinaryFormatter formatter = new BinaryFormatter();
                    try
                    {
                        formatter.Serialize(ms, ExcepData);

                        ms.Position = 0;
                        Upload attachment_data = api.Attachments.UploadAttachment(new ZenFile
                        {
                            ContentType = "Serialized Data",
                            FileName = string.Format("{0} Crash - {1}.dat", ExcepData.SenderName, DateTime.Now),
                            FileData = ms.GetBuffer()
                        });

                        Assembly assembly = Assembly.GetExecutingAssembly();
                        FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                        string version = fileVersionInfo.FileVersion;
                        Ticket ticket = new Ticket()
                        {
                            Requester = new Requester()
                            {
                                Email = ExcepData.SenderEmail,
                                Name = ExcepData.SenderName
                            },
                            Subject = string.Format("{0}: Renledex Culvert V{2} - {1}", ExcepData.SenderName, DateTime.Now, version),
                            Priority = "normal",
                            Comment = new ZendeskApi_v2.Models.Tickets.Comment()
                            {
                                Body = ExcepData.Description,
                                Public = true,
                                Uploads = new List<string>()
                                {
                                    attachment_data.Token,
                                }
                            }
                        };
                        IndividualTicketResponse response = api.Tickets.CreateTicket(ticket);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show("Failed to send crash report. Reason: " + ex.Message);
                    }
                    finally
                    {
                        ms.Close();
                    }
                }
                // close the exception catcher
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            OnPropertyChanged("");
        }

        /// <summary>
        /// Used so we won't get multiple error messages if an error occurs.
        /// </summary>
        private bool sent = false;

        #endregion Methods
    }
}
