/*
 * Reads a change-log XML document from the address in ChangeLogURL, turns the version, release
 * date and change text of each changeset under the element named by SoftwareID into lines of a
 * wrapping TextBlock, and shows that block in the changeLog control. The constructor runs this
 * read once, right after the XAML is loaded; because UpdateData is public and replaces the content
 * each time, calling it again after setting the properties rebuilds the list. The update button
 * passes UpdateURL to UpdateEvent subscribers and closes the window. The cancel button only closes
 * it, and the third button starts a process for a fixed version-history page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;

namespace Renledex.Interface
{
    /// <summary>
    /// Interaction logic for winUpdateWindow.xaml
    /// </summary>
    public partial class winUpdateWindow : Window
    {
        public winUpdateWindow()
        {
            // Must run before UpdateData, which writes to changeLog, a control created from the
            // XAML.
            InitializeComponent();
            UpdateData();
        }

        #region Events
        /// <summary>
        /// Raised with UpdateURL when the update button is pressed; with no subscribers, nothing is
        /// raised.
        /// </summary>
        public event Action<string> UpdateEvent;
        #endregion

        #region Properties
        /// <summary>
        /// These are dependency properties, so XAML can set or bind them, and their defaults come
        /// from the metadata registered below.
        /// </summary>
        public string ChangeLogURL
        {
            get { return (string)GetValue(ChangeLogURLProperty); }
            set { SetValue(ChangeLogURLProperty, value); }
        }
        public string SoftwareID
        {
            get { return (string)GetValue(SoftwareIDProperty); }
            set { SetValue(SoftwareIDProperty, value); }
        }
        public bool UpdateMode
        {
            get { return (bool)GetValue(UpdateModeProperty); }
            set { SetValue(UpdateModeProperty, value); }
        }
        public string UpdateURL
        {
            get { return (string)GetValue(UpdateURLProperty); }
            set { SetValue(UpdateURLProperty, value); }
        }
        public static readonly DependencyProperty ChangeLogURLProperty = 
            DependencyProperty.Register(nameof(ChangeLogURL), typeof(string), typeof(winUpdateWindow), new PropertyMetadata(@"http://updates.example/changelogs.xml"));
        public static readonly DependencyProperty SoftwareIDProperty = 
            DependencyProperty.Register(nameof(SoftwareID), typeof(string), typeof(winUpdateWindow), new PropertyMetadata(""));
        public static readonly DependencyProperty UpdateModeProperty = 
            DependencyProperty.Register(nameof(UpdateMode), typeof(bool), typeof(winUpdateWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty UpdateURLProperty = 
            DependencyProperty.Register(nameof(UpdateURL), typeof(string), typeof(winUpdateWindow), new PropertyMetadata(""));
        #endregion

        public void UpdateData()
        {
            TextBlock textBox = new TextBlock();
            textBox.TextWrapping = TextWrapping.Wrap;
            XmlTextReader reader = null;
            try
            {
                // This setting is process-wide for ServicePointManager; it is set before the
                // reader is created, and the reader fetches the document when a URL is passed to
                // it.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                reader = new XmlTextReader(ChangeLogURL);
                // A DOCTYPE in the fetched document is skipped rather than processed.
                reader.DtdProcessing = DtdProcessing.Ignore;

                // Holds the name of the latest start element so later text nodes know which field
                // they belong to; it carries over from one changeset to the next.
                string element = "";
                while (reader.Read())
                {
                    // Elements are never nameless, so with an empty SoftwareID nothing matches and
                    // the block stays empty.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == SoftwareID)
                    {
                        // After the reader passes the end of the document, NodeType is None, which
                        // stops both inner loops.
                        while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != SoftwareID) && reader.NodeType != XmlNodeType.None)
                        {
                            // Also stops on whitespace; the Read below then steps past that node
                            // or past a changeset end tag.
                            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != "changeset") && reader.NodeType != XmlNodeType.None && reader.NodeType != XmlNodeType.Whitespace)
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    element = reader.Name;
                                }
                                else if (reader.NodeType == XmlNodeType.Text && reader.HasValue)
                                {
                                    // Text under any other element is ignored. For example,
                                    // version "2.1" then releasedate "D" gives "2.1 D", and the
                                    // changes text ends that line.
                                    switch (element)
                                    {
                                        case ("version"):
                                            textBox.Inlines.Add(new Run(reader.Value));
                                            break;
                                        case "releasedate":
                                            textBox.Inlines.Add(new Run(" " + reader.Value));
                                            break;
                                        case "changes":
                                            textBox.Inlines.Add(new Run(reader.Value));
                                            textBox.Inlines.Add(new LineBreak());
                                            break;
                                    }
                                }
                                reader.Read();
                            }
                            reader.Read();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, whether network or parse, discards partly built lines and replaces
                // them with a fresh block holding only the message; this block does not set
                // TextWrapping.
                textBox = new TextBlock();
                textBox.Inlines.Add(new Run("Could not access server."));
            }
            finally
            {
                // The reader is still null if its constructor threw, so only an opened reader is
                // closed, whether or not reading succeeded.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            // The filled entries, or the error message, are shown above the buttons.
            changeLog.Content = textBox;
        }

        #region Button Methods
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Subscribers get the URL before the window closes.
            UpdateEvent?.Invoke(UpdateURL);
            Close();
        }

        private void CancleButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void ViewChangeLog(object sender,RoutedEventArgs e)
        {
            string query = string.Format(@"https://wiki.example/pages/Version+History");

            System.Diagnostics.Process pro = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo url = new System.Diagnostics.ProcessStartInfo(query);
            pro.StartInfo = url;
            pro.Start();
        }



        #endregion
    }
}
