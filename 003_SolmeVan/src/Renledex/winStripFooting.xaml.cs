using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Eyeshot.Translators;
using Renledex.Force;
using Renledex.Foundation;
using Renledex.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Printing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using TableRow = System.Windows.Documents.TableRow;
using TextBox = System.Windows.Controls.TextBox;
using Grid = System.Windows.Controls.Grid;

namespace Renledex
{
    /// <inheritdoc cref="System.ComponentModel.INotifyPropertyChanged" />
    [Serializable]
    public partial class winStripFooting : Window, ITextReport, Interfaces.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged {
        #region Fields

        /// <summary>
        ///     Report blocks by name.
        /// </summary>
        public Dictionary<string, Block> Document;

        /// <summary>
        ///     User load cases, grouped by row name and case name.
        /// </summary>
        public Dictionary<string, Dictionary<string, ObservableCollection<PointLoad>>> loadCondtions;

        /// <summary>
        ///     The 3D viewport of the visualization tab.
        /// </summary>
        public ViewportLayout Viewport;

        /// <summary>
        /// Both flags start true, so the load editor opens in new-load mode.
        /// </summary>
        private Boolean _loadEditing = true;
        private Boolean _loadNew = true;
        private Boolean _usCustomary = true;
        /// <summary>
        /// Holds entries for the current viewport layers and is emptied on every RefreshView.
        /// </summary>
        private Dictionary<string, int> layerDict = new Dictionary<string, int>();
        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="winStripFooting" /> class.
        /// </summary>
        public winStripFooting() => NewProject(true);

        #endregion Constructors

        #region Events

        /// <inheritdoc cref="PropertyChangedEventHandler" />
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties
        /// <inheritdoc />
        public String PropertyName { get; set; }

        /// <inheritdoc />
        public Interfaces.INotifyPropertyChanged notParent { get; set; }

        /// <summary>
        ///     Gets or sets the _projectInfo
        /// </summary>
        public static ProjectInformation _projectInfo;
        /// <summary>
        ///     Gets or sets the StripFooting
        /// </summary>
        private StripFooting _stripFooting;

        #endregion Properties

        #region Proper

        /// <summary>
        ///     Gets or sets the ControllingConcBearing value which sets the name of the controlling load calculation.
        /// </summary>
        public string ControllingConcBearing
        {
            get
            {
                return this._controllingConcBearing;
            }

            set
            {
                // The notification fires on every assignment, even an equal one, so bound views
                // refresh each time. The other Controlling properties behave the same way.
                if (value != this._controllingConcBearing)
                {
                    this._controllingConcBearing = value;
                }

                this.NotifyPropertyChanged("ControllingConcBearing");
            }
        }

        /// <summary>
        ///     Gets or sets the ControllingEccentricity value which sets the name of the controlling load calculation.
        /// </summary>
        public string ControllingEccentricity
        {
            get
            {
                return this._controllingEccentricity;
            }

            set
            {
                if (value != this._controllingEccentricity)
                {
                    this._controllingEccentricity = value;
                }

                this.NotifyPropertyChanged("ControllingEccentricity");
            }
        }

        /// <summary>
        ///     Gets or sets the ControllingLeftFlexure value which sets the name of the controlling load calculation.
        /// </summary>
        public string ControllingLeftFlexure
        {
            get
            {
                return this._controllingLeftFlexure;
            }

            set
            {
                if (value != this._controllingLeftFlexure)
                {
                    this._controllingLeftFlexure = value;
                }

                this.NotifyPropertyChanged("ControllingLeftFlexure");
            }
        }

        /// <summary>
        ///     Gets or sets the ControllingLeftShear value which sets the name of the controlling load calculation.
        /// </summary>
        public string ControllingLeftShear
        {
            get
            {
                return this._controllingLeftShear;
            }

            set
            {
                if (value != this._controllingLeftShear)
                {
                    this._controllingLeftShear = value;
                }

                this.NotifyPropertyChanged("ControllingLeftShear");
            }
        }

        /// <summary>
        ///     Gets or sets the ControllingRightFlexure value which sets the name of the controlling load calculation.
        /// </summary>
        public string ControllingRightFlexure
        {
            get
            {
                return this._controllingRightFlexure;
            }

            set
            {
                if (value != this._controllingRightFlexure)
                {
                    this._controllingRightFlexure = value;
                }

                this.NotifyPropertyChanged("ControllingRightFlexure");
            }
        }

        /// <summary>
        ///     Gets or sets the ControllingRightShear value which sets the name of the controlling load calculation.
        /// </summary>
        public string ControllingRightShear
        {
            get
            {
                return this._controllingRightShear;
            }

            set
            {
                if (value != this._controllingRightShear)
                {
                    this._controllingRightShear = value;
                }

                this.NotifyPropertyChanged("ControllingRightShear");
            }
        }

        /// <summary>
        ///     Gets or sets the ControllingSliding value which sets the name of the controlling load calculation.
        /// </summary>
        public string ControllingSliding
        {
            get
            {
                return this._controllingSliding;
            }

            set
            {
                if (value != this._controllingSliding)
                {
                    this._controllingSliding = value;
                }

                this.NotifyPropertyChanged("ControllingSliding");
            }
        }

        /// <summary>
        ///     Gets or sets the ControllingSoilBearing value which sets the name of the controlling load calculation.
        /// </summary>
        public string ControllingSoilBearing
        {
            get
            {
                return this._controllingSoilBearing;
            }

            set
            {
                if (value != this._controllingSoilBearing)
                {
                    this._controllingSoilBearing = value;
                }

                this.NotifyPropertyChanged("ControllingSoilBearing");
            }
        }

        /// <summary>
        ///     Gets or sets the ControllingTwoWayShear value which sets the name of the controlling load calculation.
        /// </summary>
        public string ControllingTwoWayShear
        {
            get
            {
                return this._controllingTwoWayShear;
            }

            set
            {
                if (value != this._controllingTwoWayShear)
                {
                    this._controllingTwoWayShear = value;
                }

                this.NotifyPropertyChanged("ControllingTwoWayShear");
            }
        }

        /// <summary>
        ///     Gets or sets the report's flow document.
        /// </summary>
        public FlowDocument flowDocument {
            get {
                return fdDocument;
            }
            set {
                fdDocument = value;
                NotifyPropertyChanged("Document");
            }
        }
        /// <summary>
        /// Gets or Sets the LoadEditing value
        /// </summary>
        public Boolean LoadEditing
        {
            get
            {
                return this._loadEditing;
            }
            set
            {
                this._loadEditing = value;
                this.NotifyPropertyChanged("LoadEditing");
            }
        }

        /// <summary>
        /// Gets or Sets the LoadNew value
        /// </summary>
        public Boolean LoadNew
        {
            get
            {
                return this._loadNew;
            }
            set
            {
                // Setting LoadNew also sets LoadEditing to the same value, and the change
                // notification comes only through LoadEditing.
                this.LoadEditing = value;
                this._loadNew = value;
            }
        }

        /// <summary>
        ///     Gets or sets the ProjectInfo
        /// </summary>
        public ProjectInformation ProjectInfo
        {
            get { return _projectInfo; }
            set { _projectInfo = value; }
        }

        /// <summary>
        ///     Gets or sets the StripFooting
        /// </summary>
        public StripFooting StripFooting
        {
            get { return this._stripFooting; }
            set { _stripFooting = value; }
        }

        /// <summary>
        ///     Gets or sets the USCustomary value which determines if the interface will use US or Metric units.
        /// </summary>
        public Boolean USCustomary
        {
            get
            {
                return this._usCustomary;
            }

            set
            {
                // Nothing happens when the value is unchanged. On a change, the units go into the
                // static _projectInfo, which must be non-null, and the text boxes are refreshed
                // after the notification.
                if (this._usCustomary != value)
                {
                    this._usCustomary = value;
                    if (this._usCustomary)
                        _projectInfo.ProjectUnits = Enums.Units.US;
                    else
                        _projectInfo.ProjectUnits = Enums.Units.Metric;
                    NotifyPropertyChanged("USCustomary");
                    UpdateTextBoxes();
                }
            }
        }

        private string _controllingConcBearing;

        private string _controllingEccentricity;

        private string _controllingLeftFlexure;

        private string _controllingLeftShear;

        private string _controllingRightFlexure;

        private string _controllingRightShear;

        private string _controllingSliding;

        private string _controllingSoilBearing;

        private string _controllingTwoWayShear;

        private PointLoad _newLoad;
        #endregion Proper
        /// <inheritdoc />
        public void InvalidateReport(Exception ex = null)
        {
            // With an exception, only a warning is shown and the background is left as it is.
            // Without one, the report background is set to white.
            if (ex != null)
            {
                MessageBox.Show(ex.Message+"\n\nResults are invalid", "Warning",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
                fdDocument.Background = Brushes.White;
        }
        /// <summary>
        /// Positions are counted across every case of every row in dictionary enumeration order,
        /// the same order updateLoading uses, so index i names the i-th list handed to
        /// StripFooting. With row "A" holding cases "1" and "2" and row "B" holding "1", index 2
        /// returns "B 1". An index past the end, or a null loadCondtions, returns a single space.
        /// </summary>
        public string LoadCase(int index)
        {
            if (loadCondtions != null)
            {
                var cols = loadCondtions.Keys.Count;
                var count = 0;
                foreach (var rowName in loadCondtions.Keys)
                {
                    foreach (var caseName in loadCondtions[rowName].Keys)
                    {

                        if (count == index)
                        {
                            return rowName + " " + caseName;
                        }

                        count++;
                    }
                }
            }

            return " ";
        }

        /// <summary>
        /// This uses the same flattened indexing as LoadCase, so the name and list for one index
        /// belong together. An index out of range, or a null loadCondtions, returns null.
        /// </summary>
        public ObservableCollection<PointLoad> LoadCaseList(int index)
        {
            if (loadCondtions != null)
            {
                var cols = loadCondtions.Keys.Count;
                var count = 0;
                foreach (var rowName in loadCondtions.Keys)
                {
                    foreach (var caseName in loadCondtions[rowName].Keys)
                    {
                        if (count == index)
                        {
                            return loadCondtions[rowName][caseName];
                        }

                        count++;
                    }
                }
            }
            return null;
        }

        /// <inheritdoc />
        public void NewProject(Boolean firstrun = false)
        {
            // ProjectInfo writes the static _projectInfo, so a new project replaces the project
            // information seen by every instance of this window.
            ProjectInfo = new ProjectInformation();
            Document = new Dictionary<string, Block>();
            // DataContext is set before InitializeComponent, so XAML bindings resolve against this
            // window as the controls are created.
            DataContext = this;
            if (firstrun)
            {
                StripFooting = new StripFooting(ProjectInfo, null);
                // LockedAnalysis stays true while the controls load and rdoRebar is checked, and
                // is cleared only after these steps.
                StripFooting.LockedAnalysis = true;
                StripFooting._window = this;
                InitializeComponent();
                rdoRebar.IsChecked = true;
                tviHeader.Header += " ✓";
                StripFooting.LockedAnalysis = false;
            }
            else
            {
                // This path reuses the StripFooting built on the first run and resets it against
                // the new ProjectInfo, so the first run must have happened.
                StripFooting.SetDefaultValues(ProjectInfo);
                UpdateTextBoxes();
            }
        }

        /// <inheritdoc />
        public virtual void NotifyPropertyChanged(String property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        /// <inheritdoc />
        public void PrintReport(FlowDocument doc)
        {
            // The document is copied through XAML so that the page settings below change the copy
            // and not the document on screen.
            var fdSerialize = XamlWriter.Save(doc);
            var fdFD = XamlReader.Parse(fdSerialize) as FlowDocument;
            PrintDialog pd = new PrintDialog();
            pd.PageRangeSelection = PageRangeSelection.AllPages;
            pd.UserPageRangeEnabled = true;
            var print = pd.ShowDialog();
            // ShowDialog returns a nullable bool, so a cancelled or closed dialog prints nothing.
            if (print == true)
            {
                PrintCapabilities capabilities = pd.PrintQueue.GetPrintCapabilities(pd.PrintTicket);

                // The page is 50 units shorter than the printable height, and the bottom padding
                // is zero. The top, left and right padding is 25.
                fdFD.PageHeight = pd.PrintableAreaHeight - 50;
                fdFD.PageWidth = pd.PrintableAreaWidth;
                fdFD.PagePadding = new Thickness(25, 25, 25, 00);
                fdFD.ColumnGap = 0;
                // A column as wide as the printable area keeps the paginated document to one
                // column instead of several.
                fdFD.ColumnWidth = pd.PrintableAreaWidth;
                IDocumentPaginatorSource idpSource = fdFD;

                pd.PrintDocument(idpSource.DocumentPaginator, ProjectInfo.Name);
            }
        }

        /// <inheritdoc />
        public void PrintReport()
        {
            var fdSerialize = XamlWriter.Save(flowDocument);
            var fdFD = XamlReader.Parse(fdSerialize) as FlowDocument;
            PrintDialog pd = new PrintDialog();
            pd.PageRangeSelection = PageRangeSelection.AllPages;
            pd.UserPageRangeEnabled = true;
            var print = pd.ShowDialog();
            if (print == true)
            {
                PrintCapabilities capabilities = pd.PrintQueue.GetPrintCapabilities(pd.PrintTicket);
                fdFD.PageHeight = pd.PrintableAreaHeight - 50;
                fdFD.PageWidth = pd.PrintableAreaWidth;
                fdFD.PagePadding = new Thickness(25, 25, 25, 00);
                fdFD.ColumnGap = 0;
                fdFD.ColumnWidth = pd.PrintableAreaWidth;
                IDocumentPaginatorSource idpSource = fdFD;
                // Unlike the overload that takes a document, this one prints through
                // FlowDocCustomPaginator, sized to the copy's own page size.
                DocumentPaginator paginator = new FlowDocCustomPaginator(idpSource.DocumentPaginator, idpSource.DocumentPaginator.PageSize);
                pd.PrintDocument(paginator, ProjectInfo.Name);
            }
           
        }
        /// <inheritdoc />
        public void RefreshReport()
        {
            UpdateTextBoxes(); }

        /// <inheritdoc />
        public void RefreshView()
        {
            // Entities, layers and layerDict are cleared together, so layerDict keeps no entries
            // for layers that no longer exist.
            Viewport.Entities.Clear();
            Viewport.Layers.Clear();
            layerDict.Clear();
            // The concrete, then the steel, then the dimensions are drawn. ZoomFit comes after all
            // three, so the view fits the complete model.
            DrawConcrete();
            DrawSteel();
            DrawDimensions();
            Viewport.Invalidate();
            Viewport.ZoomFit();
        }

        /// <inheritdoc />
        public void SaveProject()
        {
            FileStream fs = new FileStream("test", FileMode.Create);

            // Construct a BinaryFormatter and use it to serialize the data to the stream.
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                // StripFooting and ProjectInfo are written one after the other to the same stream,
                // so a reader must deserialize them in that order.
                formatter.Serialize(fs, StripFooting);
                formatter.Serialize(fs, ProjectInfo);
            }
            catch (SerializationException e)
            {
                MessageBox.Show("Failed to serialize. Reason: " + e.Message);
                // The error is shown and then rethrown, and the finally block still closes the
                // stream.
                throw;
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Updates the <see cref="StripFooting.LoadingConditions"/>, loads the output and runs the analysis.
        /// </summary>
        public void updateLoading()
        {
            // loadCondtions must be set before this is called. The lists are gathered in row
            // order, then case order, to match the indexing of LoadCase and LoadCaseList.
            ObservableCollection<ObservableCollection<PointLoad>> userLoads =new ObservableCollection<ObservableCollection<PointLoad>>();
            foreach (var loadRow in loadCondtions)
            {
                foreach (var load in loadRow.Value)
                {
                   // The user's own collections are added, not copies, so later edits to them also
                   // reach StripFooting.LoadingConditions.
                   userLoads.Add(load.Value);
                }
            }
            // LoadingConditions has to be assigned before LoadOutput and RunAnalysis run, so both
            // work from the current cases.
            StripFooting.LoadingConditions = userLoads;
            LoadOutput();
            StripFooting.RunAnalysis();
        }
        /// <summary>
        /// Adds all the items of the TreeView to a a list and associates the <see cref="MyTreeViewItem_Selected"/> event for each item.
        /// </summary>
        /// <param name="node"></param>
        private void AddToTreeItemAndChildren(MyTreeViewItem node) {
            // Every item in the tree must be a MyTreeViewItem, because a different child becomes
            // null and fails on the recursive call. Calling this twice on the same node attaches
            // the handler twice.
            node.Selected += MyTreeViewItem_Selected;
            foreach (object child in node.Items) {
                AddToTreeItemAndChildren(child as MyTreeViewItem);
            }
        }

        /// <summary>
        /// Creates and returns a new <see cref="Border"/> with inputted thickness margins.
        /// </summary>
        /// <param name="thickness"></param>
        /// <returns></returns>
        private Border BorderConst(double thickness, int row, int rowSpan, int col, int ColSpan, Brush color = null) {
            // A null color falls back to black. The single thickness value applies to all four
            // sides.
            color = color == null ? Brushes.Black : color;
            Border borderRight = new Border();
            borderRight.SetValue(Grid.RowProperty, row);
            borderRight.SetValue(Grid.RowSpanProperty, rowSpan);
            borderRight.SetValue(Grid.ColumnProperty, col);
            borderRight.SetValue(Grid.ColumnSpanProperty, ColSpan);

            borderRight.BorderThickness = new Thickness(thickness);
            borderRight.BorderBrush = color;
            return borderRight;
        }

        /// <summary>
        /// Hides the Load Entry user control and sets the LVLoads to edit or new depending on last click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancelAddEdit_Click(object sender, RoutedEventArgs e) {
            grpLoadInput.Visibility = Visibility.Hidden;
            if (LoadNew) {
                lvLoads.IsEnabled = true;
                LoadNew = true;

            } else if (LoadEditing && !LoadNew) {
                lvLoads.IsEnabled = true;
                LoadEditing = true;

            }
            // Whichever branch ran, the list ends enabled and LoadNew ends true, which also sets
            // LoadEditing to true.
            lvLoads.IsEnabled = true;
            LoadNew = true;

        }
    }
}
