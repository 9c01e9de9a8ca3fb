/*
 * Edits a retaining wall in a WPF window: the constructor stores the wall and project settings,
 * fills the reinforcement pickers, builds the 2D viewer host and report document, and copies the
 * wall's surcharge loads into surList, which lstSurcharge displays. The Wall and ProjectInfo
 * setters and most edits end in NotifyPropertyChanged or Redraw, so the drawing is rebuilt after
 * each change. The paired label/factor properties convert stored base values (ft, in, kip, ksf,
 * ksi, klf, kcf) into the project's display units, and SetDefaultValues uses those factors to fill
 * the text boxes. Surcharges are edited through a New/Edit/Confirm/Cancel panel whose mode lives
 * in state and selected, and Confirm writes the rows back to Wall.surchargeList by label. Closing
 * hides the window instead of destroying it.
 */
using Renledex;
using SolmeVan;
using Renledex.DesignCodes;
using static Renledex.DesignCodes.BELNETEC_LRFD_6th;
using static Renledex.DesignCodes.CSA_CHBDC_2006;
using Renledex.Force;
using Renledex.Foundation;
using Renledex.Interfaces;
using Renledex.Material;
using Renledex.Reinforcement;
using myEye;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Threading;
using static MilaVio.RetainingWall;

namespace Renledex
{
    /// <summary>
    /// Interaction logic for winRetainingWall.xaml
    /// </summary>
    public partial class winRetainingWall : Window, Interfaces.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged
    {
        #region Local Variables

        public bool Metric;

        private FlowDocument fDoc;

        /// <summary>
        /// Index into surList of the row being edited; set by Edit and overwritten by Confirm when
        /// a row of the chosen type already exists.
        /// </summary>
        private int selected;

        private string temp;

        private double tempValue;

        /// <summary>
        /// Starts disabled; the Tick handler turns it off again, so each enabling yields a single
        /// report-resize pass 300 ms later.
        /// </summary>
        private DispatcherTimer _resizeTimer = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 0, 0, 300), IsEnabled = false };

        /// <summary>
        /// Rows stay in the same order as Wall.surchargeList, because Delete removes the same index
        /// from both lists.
        /// </summary>
        public ObservableCollection<surcharge> surList = new ObservableCollection<surcharge>();

        /// <summary>
        /// Either "US" or "MT"; ChangeUnits flips between the two and DrawWall passes whether it
        /// equals "US".
        /// </summary>
        public string units = "US";

        private RetainingWall wall;

        private bool loaded = false;

        private ProjectInformation projInfo = new ProjectInformation();
        /// <summary>
        /// Surcharge panel mode read by btnConfirm_Click: 0 adds a row, 1 replaces the row at
        /// selected.
        /// </summary>
        private int state = 0;

        #endregion Local Variables

        #region Constructors

        /// <summary>
        /// Wall and ProjectInfo are assigned before InitializeComponent, and both setters run
        /// NotifyPropertyChanged; Initialize must run after InitializeComponent because it uses the
        /// XAML controls.
        /// </summary>
        public winRetainingWall(ref RetainingWall wall, ProjectInformation pInfo, bool STaDesign, bool flexxDesign)
        {

            this.Wall = wall;

            this.ProjectInfo = pInfo;

            InitializeComponent();

            cmbReinforcement.Items.Add(Types.Exposed);
            cmbReinforcement.Items.Add(Types.Buried);

            cmbReinType.Items.Add(Reinforcement.Specification.US);
            cmbReinType.Items.Add(Reinforcement.Specification.Metric);
            cmbReinType.Items.Add(Reinforcement.Specification.AS);

            chkSTAutoDesign.IsChecked = STaDesign;
            chkFlexureAutoDesign.IsChecked = flexxDesign;

            Initialize();

            // Each entry is expected to be a DistributedLoad; for any other force the as-cast
            // gives null and reading startLoad throws.
            foreach (Force.AbstractForce force in wall.surchargeList)
            {
                // Number is 1-based by position, and Magnitude takes the absolute value because
                // Confirm stores surcharges as negative (downward) y components.
                surList.Add(new surcharge()
                {
                    Number = surList.Count + 1,
                    LoadType = force.label,
                    Magnitude = (force as Force.DistributedLoad).startLoad.yComponent.Abs()
                });
            }

            lstSurcharge.ItemsSource = surList;
        }

        #endregion Constructors

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Builds new CustomReinforcement objects on every read, so callers such as
        /// SetDefaultValues match combo items by _BarSize rather than by reference.
        /// </summary>
        public List<CustomReinforcement> BarSizes
        {
            get
            {
                List<CustomReinforcement> returnList = new List<CustomReinforcement>();

                foreach (BarSize barSize in Wall.ReinLibrary.Sizes)
                {
                    CustomReinforcement returnBar = new CustomReinforcement();
                    returnBar._BarArea = barSize.Area;
                    returnBar._BarSize = barSize.Size;
                    returnBar._Diameter = barSize.Diameter;

                    // Whether this skips duplicates depends on CustomReinforcement's equality;
                    // with reference equality every freshly built bar counts as new.
                    if (!returnList.Contains(returnBar))
                        returnList.Add(returnBar);
                }
                return returnList;
            }
        }

        /// <summary>
        /// The unit label properties wrap the project's unit name in " (...)" for display; their
        /// empty setters let bindings write without changing anything.
        /// </summary>
        public string lenLarge
        {
            get { return " (" + ProjectInfo.LengthLarge_Str + ")"; }
            set { }
        }

        /// <summary>
        /// Each ...Conv property converts 1.0 of a fixed base unit into the project unit, giving a
        /// factor to multiply stored values by; with ProjectInfo.LengthLarge set to feet the factor
        /// is 1.0.
        /// </summary>
        public double lenLargeConv
        {
            get { return (1.0).Convert(Renledex.Units.Length.FT, ProjectInfo.LengthLarge); }
            set { }
        }

        public string lenSmall
        {
            get { return " (" + ProjectInfo.LengthSmall_Str + ")"; }
            set { }
        }

        public double lenSmallConv
        {
            get { return (1.0).Convert(Renledex.Units.Length.IN, ProjectInfo.LengthSmall); }
            set { }
        }

        public string momentUnits
        {
            get { return " (" + ProjectInfo.MomentLarge_Str + " / " + ProjectInfo.LengthLarge_Str + ")"; }
            set { }
        }

        /// <summary>
        /// The factor is taken from the force unit alone, converting from kips.
        /// </summary>
        public double momentUnitsConv
        {
            get { return (1.0).Convert(Renledex.Units.Force.KiloPound, ProjectInfo.ForceLarge); }
            set { }
        }

        public Interfaces.INotifyPropertyChanged notParent { get; set; }

        public string preLarge
        {
            get { return " (" + ProjectInfo.PressureLarge_Str + ")"; }
            set { }
        }

        public double preLargeConv
        {
            get { return (1.0).Convert(Renledex.Units.Pressure.KSF, ProjectInfo.PressureLarge); }
            set { }
        }

        public string preSmall
        {
            get { return " (" + ProjectInfo.PressureSmall_Str + ")"; }
            set { }
        }

        public double preSmallConv
        {
            get { return (1.0).Convert(Renledex.Units.Pressure.Kilopound_per_SQin, ProjectInfo.PressureSmall); }
            set { }
        }

        /// <summary>
        /// Setting raises ProjectInfo and, through NotifyPropertyChanged, redraws.
        /// </summary>
        public ProjectInformation ProjectInfo
        {
            get { return projInfo; }
            set
            {
                projInfo = value;
                NotifyPropertyChanged("ProjectInfo");
            }
        }

        public string PropertyName { get; set; }

        /// <summary>
        /// Raises PropertyChanged directly instead of through NotifyPropertyChanged, so Redraw is
        /// called explicitly after SetAllBarSizes rebuilds the bar choices.
        /// </summary>
        public Reinforcement.Specification ReinSpec
        {
            get { return this.Wall.ReinLibrary.ReinSpec; }
            set
            {
                if (ReinSpec != value)
                {
                    this.Wall.ReinLibrary.ReinSpec = value;
                    // Buried with AS is not allowed: choosing AS while Buried stores AS, then the
                    // nested set switches to US and runs notifications, SetAllBarSizes and Redraw;
                    // control then returns and they run again, leaving US.
                    if (ReinType == Reinforcement.Types.Buried && ReinSpec == Reinforcement.Specification.AS)
                        ReinSpec = Reinforcement.Specification.US;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ReinSpec"));
                        PropertyChanged(this, new PropertyChangedEventArgs("BarSizes"));
                    }
                    SetAllBarSizes();
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Changing the type can also change the specification, since Buried is never left paired
        /// with AS.
        /// </summary>
        public Reinforcement.Types ReinType
        {
            get { return this.Wall.ReinLibrary.ReinType; }
            set
            {
                if (ReinType != value)
                {
                    this.Wall.ReinLibrary.ReinType = value;
                    // This nested ReinSpec set does its own notifications and redraw before this
                    // setter raises ReinType and BarSizes.
                    if (value == Reinforcement.Types.Buried && ReinSpec == Reinforcement.Specification.AS)
                        ReinSpec = Reinforcement.Specification.US;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ReinType"));
                        PropertyChanged(this, new PropertyChangedEventArgs("BarSizes"));
                    }
                    SetAllBarSizes();
                    Redraw();
                }
            }
        }

        public string shearUnits
        {
            get { return " (" + ProjectInfo.ForceLarge_Str + " / " + ProjectInfo.LengthLarge_Str + ")"; }
            set { }
        }


        public double shearUnitsConv
        {
            get { return (1.0).Convert(Renledex.Units.LineLoad.KLF, ProjectInfo.LineLoadLarge); }
            set { }
        }

        /// <summary>
        /// SetUnits only runs when the value actually changes; ChangeUnits bypasses this setter and
        /// calls SetUnits itself.
        /// </summary>
        public string Units
        {
            get { return units; }
            set
            {
                if (units != value)
                {
                    units = value;
                    SetUnits();
                }
            }
        }

        /// <summary>
        /// A null value throws when subscribing; the handler is added on each assignment.
        /// </summary>
        public RetainingWall Wall
        {
            get { return wall; }
            set
            {
                wall = value;
                wall.PropertyChanged += new PropertyChangedEventHandler(wall_PropertyChanged);
                NotifyPropertyChanged("Wall");
            }
        }

        public string weight
        {
            get { return " (" + ProjectInfo.DensityLarge_Str + ")"; }
            set { }
        }

        public double weightConv
        {
            get { return (1.0).Convert(Renledex.Units.Density.KCF, ProjectInfo.DensityLarge); }
            set { }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Lazy depth-first walk of the logical tree: a matching node is yielded before its
        /// descendants, children that are not DependencyObjects (such as plain strings) are
        /// skipped, and a null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindLogicalChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                foreach (object rawChild in LogicalTreeHelper.GetChildren(depObj))
                {
                    if (rawChild is DependencyObject)
                    {
                        DependencyObject child = (DependencyObject)rawChild;
                        if (child is T)
                        {
                            yield return (T)child;
                        }

                        foreach (T childOfChild in FindLogicalChildren<T>(child))
                        {
                            yield return childOfChild;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Measures the run's text with its own font family, style, weight, stretch and size; the
        /// brush does not affect the result.
        /// </summary>
        public static Size RunSize(Run myRun)
        {
            FormattedText formattedText = new FormattedText(myRun.Text,
                CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                new Typeface(myRun.FontFamily, myRun.FontStyle, myRun.FontWeight, myRun.FontStretch),
                myRun.FontSize, Brushes.Black);

            return new Size(formattedText.Width, formattedText.Height);
        }

        /// <summary>
        /// Flips the unit system, reconverts values through SetUnits, then rewrites unit suffixes
        /// in every Label of the window.
        /// </summary>
        public void ChangeUnits()
        {
            units = (units == "US") ? "MT" : "US";

            //conversion change
            SetUnits();

            //Change ft:'s to m
            IEnumerable<Label> labels = FindLogicalChildren<System.Windows.Controls.Label>(this);

            // Every Label in the logical tree must hold string content; a non-string content
            // throws on the cast and null content throws on Replace.
            if (units != "US")
            {
                foreach (Label l in labels)
                {
                    l.Content = ((string)l.Content).Replace(" ft:", " m:");
                    l.Content = ((string)l.Content).Replace(" in:", " mm:");
                    l.Content = ((string)l.Content).Replace(" ksf:", " MPa:"); //ksf
                    l.Content = ((string)l.Content).Replace(" kcf:", " kg/m3:"); //kcf
                    l.Content = ((string)l.Content).Replace(" ksi:", " MPa: "); //ksi
                }
            }
            else
            {
                foreach (Label l in labels)
                {
                    l.Content = ((string)l.Content).Replace(" m:", " ft:");
                    l.Content = ((string)l.Content).Replace(" mm:", " in:");
                    // " MPa: " (trailing space, produced from ksi) must be replaced before "
                    // MPa:", otherwise "Strength ksi:" would round-trip as "Strength ksf: "; " m:"
                    // does not match inside " mm:" since the characters differ.
                    l.Content = ((string)l.Content).Replace(" MPa: ", " ksi:");
                    l.Content = ((string)l.Content).Replace(" MPa:", " ksf:");
                    l.Content = ((string)l.Content).Replace(" kg/m3:", " kcf:");
                }
            }
        }

        /// <summary>
        /// Does nothing until Initialize has created the viewer; the final argument is true when
        /// the display is in US units.
        /// </summary>
        public void DrawWall()
        {
            if (hostEle.Child == null)
                return;

            try
            {
                (hostEle.Child as EyeShot).Draw2D(Wall, true, true, true, true, true, true, true, true, (this.Units == "US"));
                (hostEle.Child as EyeShot).Focus();
            }
            catch (Exception)
            {
                // Drawing exceptions are not rethrown; execution breaks into the debugger and then
                // continues.
                Debugger.Break();
            }
        }

        /// <summary>
        /// Sets up the viewer host, resize handling, report document and default tab; it is called
        /// once from the constructor.
        /// </summary>
        public void Initialize()
        {
            hostEle.Child = new EyeShot();

            this.SizeChanged += Window_SizeChanged;
            _resizeTimer.Tick += _resizeTimer_Tick;

            Date.SelectedDate = DateTime.Today;
            // The handler is attached after setting today's date, so that initial assignment does
            // not trigger it.
            Date.SelectedDateChanged += Date_SelectedDateChanged;

            this.MinWidth = 1400;
            this.MinHeight = 800;

            fDoc = new FlowDocument();
            // A very large column width keeps the report in a single column.
            fDoc.ColumnWidth = 999999;
            fDoc.Background = Brushes.White;
            fdrViewer.Document = fDoc;
            tabReport.IsSelected = true;
        }

        /// <summary>
        /// Maps an integer to the LoadType enum of the wall's design code and keeps at most the
        /// first two characters; a value with no enum member gives its digits, e.g. 123 becomes
        /// "12".
        /// </summary>
        public string LoadType(int i)
        {
            string returnVariable;
            if (Wall is LRFD_6th_RetainingWall)
            {
                returnVariable = ((DesignCodes.BELNETEC_LRFD_6th.LoadType)i).ToString();
            }
            else
            {
                returnVariable = ((DesignCodes.CSA_CHBDC_2006.LoadType)i).ToString();
            }

            if (returnVariable.Length > 2) return returnVariable.Substring(0, 2);
            return returnVariable;
        }

        /// <summary>
        /// Redraw runs every time, whether or not any listener is attached.
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));

            Redraw();
        }

        /// <summary>
        /// Fills the form from ProjectInfo and Wall, multiplying stored base values by the
        /// conversion factors; slope, interface angle and sliding friction angle are shown
        /// unscaled.
        /// </summary>
        public void SetDefaultValues(bool steel = true)
        {
            txtName.Text = ProjectInfo.Name;
            txtDescription.Text = ProjectInfo.Description;
            Date.SelectedDate = ProjectInfo.Date;

            //Geometry tab

            txtHeightStem.Text = (Wall.heightStem * this.lenLargeConv).ToString("F3");
            txtThicknessStem.Text = (Wall.thicknessStem * this.lenLargeConv).ToString("F3");
            txtDeltaHeel.Text = (Wall.DeltaHeel * this.lenLargeConv).ToString("F3");
            txtDeltaToe.Text = (Wall.DeltaToe * this.lenLargeConv).ToString("F3");
            txtThicknessFoot.Text = (Wall.thicknessFoot * this.lenLargeConv).ToString("F3");
            txtLengthHeel.Text = (Wall.lengthHeel * this.lenLargeConv).ToString("F3");
            txtLengthToe.Text = (Wall.lengthToe * this.lenLargeConv).ToString("F3");
            txtDepthBackfill.Text = (Wall.depthBackfill * this.lenLargeConv).ToString("F3");
            txtSlopeBackfill.Text = Wall.slopeBackfill.ToString("F3");
            txtUnitWeight.Text = (Wall.wc * this.weightConv).ToString("F3");
            txtConcStrength.Text = (Wall.fc * this.preSmallConv).ToString("0.00");
            txtConcElasticity.Text = (Wall.Ec * preSmallConv).ToString("0.00");
            txtSoilConc.Text = Wall.delta.ToString("0.00");
            txtSlidingFriction.Text = Wall.SlidingFrictionAngle.ToString("0.00");
            // Friction angles are stored in radians and shown in degrees, e.g. 0.5236 × 180/π
            // gives "30.000".
            txtFrontPhi.Text = (Wall.frontFill.soilProps.phi * (180 / System.Math.PI)).ToString("F3");
            txtFrontDryUnitWeight.Text = (Wall.frontFill.soilProps.unitWeight * weightConv).ToString("F3");
            txtBackPhi.Text = (Wall.backFill.soilProps.phi * (180 / System.Math.PI)).ToString("F3");
            txtBackDryUnitWeight.Text = (Wall.backFill.soilProps.unitWeight * this.weightConv).ToString("F3");
            txtWallLength.Text = (Wall.lengthWall * this.lenLargeConv).ToString("F3");
            txtAllowableBearing.Text = (Wall.AllowableBearing * this.preLargeConv).ToString("F3");


            //Steel Tab
            if (Wall.footTopBarCover == 0)
                Wall.footTopBarCover = 3.0;
            // Together with the check above, a zero cover is replaced by 3.0 in the wall itself
            // (base inches, since lenSmallConv converts from inches); this runs even when steel is
            // false.
            if (Wall.footBotBarCover == 0)
                Wall.footBotBarCover = 3.0;
            if (Wall.stemBarCover == 0)
                Wall.stemBarCover = 3.0;

            if (steel)
            {
                txtToeCover.Text = (lenSmallConv * Wall.footBotBarCover).ToString();
                txtHeelCover.Text = (lenSmallConv * Wall.footTopBarCover).ToString();
                txtStemCover.Text = (lenSmallConv * Wall.stemBarCover).ToString();

                double barSpacing = Wall.footBotBarSpacing;
                txtToeSpacing.Text = (lenSmallConv * barSpacing).ToString();

                // Each bar combo is matched by _BarSize; when no item matches, the previous
                // selection stays.
                foreach (CustomReinforcement reinforcement in cmbToeBar.Items)
                {
                    if (reinforcement._BarSize == Wall.footBotRein._BarSize)
                    {
                        cmbToeBar.SelectedItem = reinforcement;
                        break;
                    }
                }

                barSpacing = Wall.footTopBarSpacing;
                txtHeelSpacing.Text = (lenSmallConv * barSpacing).ToString();

                foreach (CustomReinforcement reinforcement in cmbHeelBar.Items)
                {
                    if (reinforcement._BarSize == Wall.footTopRein._BarSize)
                    {
                        cmbHeelBar.SelectedItem = reinforcement;
                        break;
                    }
                }


                barSpacing = Wall.stemBarSpacing;
                txtStemSpacing.Text = (barSpacing * lenSmallConv).ToString();

                foreach (CustomReinforcement reinforcement in cmbStemBar.Items)
                {
                    if (reinforcement._BarSize == Wall.stemRein._BarSize)
                    {
                        cmbStemBar.SelectedItem = reinforcement;
                        break;
                    }
                }

                barSpacing = Wall.stemSTSpacing;
                txtStemSTSpacing.Text = (barSpacing * lenSmallConv).ToString();

                foreach (CustomReinforcement reinforcement in cmbStemSTBar.Items)
                {
                    if (reinforcement._BarSize == Wall.stemSTRein._BarSize)
                    {
                        cmbStemSTBar.SelectedItem = reinforcement;
                        break;
                    }
                }


                barSpacing = Wall.footSTSpacing;
                txtFootSTSpacing.Text = (lenSmallConv * barSpacing).ToString();

                foreach (CustomReinforcement reinforcement in cmbFootSTBar.Items)
                {
                    if (reinforcement._BarSize == Wall.footSTRein._BarSize)
                    {
                        cmbFootSTBar.SelectedItem = reinforcement;
                        break;
                    }
                }

                // Relies on the enum's numeric values matching the order of the combo items.
                cmbEarthPressureBF.SelectedIndex = (int)Wall.lateralBackfillTheory;
            }
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Cancelling the close and hiding keeps this instance and its state for reuse.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Reserves 20 + 600 + 20 pixels from the window width for the report page; above 816 the
        /// page is capped and the viewer zooms instead, e.g. width 1640 gives 1000, page 816, zoom
        /// ≈ 122.5; at the 1400 minimum the page is 760.
        /// </summary>
        private void _resizeTimer_Tick(object sender, EventArgs e)
        {
            _resizeTimer.IsEnabled = false;
            // Clamped at zero so a very narrow window never gives a negative page width.
            double bar = System.Math.Max(0, (this.ActualWidth - 20.0) - 600.0 - 20.0);
            fDoc.PageWidth = bar;
            // At 816 or less the zoom keeps whatever value it last had.
            if (fDoc.PageWidth > (816))
            {
                fDoc.PageWidth = 816;
                fdrViewer.Zoom = ((bar / 816) * 100);
            }
            fDoc.FontSize = 12;
            fdrViewer.Width = bar;
        }

        /// <summary>
        /// Puts a bold, left-aligned title row spanning all columns above the existing rows, so the
        /// table's columns must be added before calling.
        /// </summary>
        private void AddTitle(Table myTable, string title)
        {
            // Inserting a new group at index 0, rather than adding a row to an existing group,
            // keeps the title first whatever row groups already exist.
            myTable.RowGroups.Insert(0, new TableRowGroup());
            myTable.RowGroups[0].Rows.Add(new TableRow());
            TableRow currentRow = myTable.RowGroups[0].Rows[0];
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run(title) { FontWeight = FontWeights.Bold })));

            currentRow.Cells[0].TextAlignment = TextAlignment.Left;

            currentRow.Cells[0].ColumnSpan = myTable.Columns.Count;
        }

        /// <summary>
        /// Closes the surcharge panel and restores the list and buttons without changing any data.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            lstSurcharge.IsEnabled = true;
            btnNewSurcharge.IsEnabled = true;
            btnDeleteSurcharge.IsEnabled = true;
            btnEditSurcharge.IsEnabled = true;
            grpSurcharge.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Writes the panel into surList, then brings Wall.surchargeList in line with it by label.
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Parsing uses the current culture; on failure the panel stays open and nothing
            // changes.
            if (!double.TryParse(txtMagnitude.Text, out double magnitude)) return;

            lstSurcharge.IsEnabled = true;
            btnNewSurcharge.IsEnabled = true;
            btnDeleteSurcharge.IsEnabled = true;
            btnEditSurcharge.IsEnabled = true;
            grpSurcharge.Visibility = Visibility.Hidden;

            // The query is deferred and runs again at each Count(), so the later check sees
            // surList after it has been modified.
            var includes = from n in surList
                           where n.LoadType == cmbType.Text
                           select n;

            // If any row already has the chosen type, Confirm replaces that row, even
            // from New. So each load type appears at most once in surList.
            if (includes.Count() > 0)
            {
                state = 1;
                selected = surList.IndexOf(includes.First());
            }

            // When editing a row whose type matches a different row, the matching row is replaced
            // and the row opened for editing stays as it was.
            if (state == 0)
                surList.Add(new surcharge() { Number = surList.Count + 1, LoadType = cmbType.Text, Magnitude = magnitude });
            else if (state == 1)
            {
                // This must run before surList[selected] is replaced, because it finds the force
                // by the row's old type and renames it to the new one.
                foreach (var force in Wall.surchargeList)
                {
                    if (force.label == surList[selected].LoadType)
                    {
                        force.label = cmbType.Text;
                        break;
                    }
                }
                surList[selected] = new surcharge()
                {
                    Number = surList[selected].Number,
                    LoadType = cmbType.Text,
                    Magnitude = magnitude
                };
            }

            // Either branch leaves a row with the chosen type in surList, so this re-run query
            // always resets state to 0.
            if (includes.Count() > 0)
                state = 0;

            lstSurcharge.ItemsSource = surList;

            foreach (surcharge item in surList)
            {
                var queryList = from n in Wall.surchargeList
                                where n.label == item.LoadType
                                select n;

                // Only the first force with that label is updated; both ends get the same negative
                // value, so each surcharge is uniform and downward.
                if (queryList.Count() > 0)
                {
                    (queryList.First() as Force.DistributedLoad).startLoad.yComponent = -item.Magnitude;
                    (queryList.First() as Force.DistributedLoad).endLoad.yComponent = -item.Magnitude;
                }
                else
                {
                    // New loads start at an infinite Y location and are appended, so they keep the
                    // same index as their new row at the end of surList.
                    DistributedLoad ditributedLoad = new DistributedLoad();
                    ditributedLoad.startLoad.location.Y = double.PositiveInfinity;
                    ditributedLoad.label = item.LoadType;
                    ditributedLoad.startLoad.yComponent = -item.Magnitude;
                    ditributedLoad.endLoad.yComponent = -item.Magnitude;
                    Wall.surchargeList.Add(ditributedLoad);
                }
            }

            Redraw();
        }

        /// <summary>
        /// Removes the selected row from both lists by one index, which depends on the two lists
        /// being in the same order.
        /// </summary>
        private void btnDeleteSurcharge_Click(object sender, RoutedEventArgs e)
        {
            surcharge sr = (surcharge)lstSurcharge.SelectedItem;
            if (sr == null)
            {
                e.Handled = true;
                return;
            }
            // SelectedIndex is evaluated again for the second RemoveAt, but before that removal
            // runs, so both calls use the same index.
            Wall.surchargeList.RemoveAt(lstSurcharge.SelectedIndex);
            surList.RemoveAt(lstSurcharge.SelectedIndex);
            Redraw();
        }

        /// <summary>
        /// Opens the panel in edit mode for the selected row, disabling the list, New and Delete
        /// until Confirm or Cancel.
        /// </summary>
        private void btnEditSurcharge_Click(object sender, RoutedEventArgs e)
        {
            surcharge sr = (surcharge)lstSurcharge.SelectedItem;
            if (sr == null)
            {
                e.Handled = true;
                return;
            }
            txtSurcharge.Text = "Edit Surcharge";
            lstSurcharge.IsEnabled = false;
            state = 1;

            selected = lstSurcharge.SelectedIndex;
            txtMagnitude.Text = sr.Magnitude.ToString();

            // The type combo is expected to list "ES" first; any other type selects item 1.
            if (sr.LoadType == "ES")
            {
                cmbType.SelectedIndex = 0;
            }
            else
            {
                cmbType.SelectedIndex = 1;
            }
            grpSurcharge.Visibility = Visibility.Visible;
            btnNewSurcharge.IsEnabled = false;
            btnDeleteSurcharge.IsEnabled = false;
        }

        /// <summary>
        /// Opens the panel in add mode with a magnitude of 0.0; the type combo keeps its previous
        /// choice.
        /// </summary>
        private void btnNewSurcharge_Click(object sender, RoutedEventArgs e)
        {
            txtSurcharge.Text = "New Surcharge";
            state = 0;
            grpSurcharge.Visibility = Visibility.Visible;
            btnEditSurcharge.IsEnabled = false;
            btnDeleteSurcharge.IsEnabled = false;
            txtMagnitude.Text = "0.0";
        }

        /// <summary>
        /// Checkbox events raised while the XAML loads arrive before IsLoaded, so they are ignored.
        /// </summary>
        private void Check_Redraw(object sender, RoutedEventArgs e)
        {
            if (this.IsLoaded)
                Redraw();
        }

        /// <summary>
        /// Layer indices are positions in the viewer's layer list: 3 follows the backfill-dimension
        /// box, 6 the backfill box and 2 the front-fill dimension box; IsChecked.Value throws if a
        /// box is indeterminate.
        /// </summary>
        private void chk2DBackFill_Clicked(object sender, RoutedEventArgs e)
        {
            if (this.IsLoaded)
            {
                (hostEle.Child as EyeShot).eyeShot.Layers[3].Visible = chk2DBFDimenions.IsChecked.Value;
                (hostEle.Child as EyeShot).eyeShot.Layers[6].Visible = chk2DBackFill.IsChecked.Value;
                (hostEle.Child as EyeShot).eyeShot.Refresh();
            }
        }

        private void chk2DBFDimenions_Click(object sender, RoutedEventArgs e)
        {
            if (this.IsLoaded)
            {
                (hostEle.Child as EyeShot).eyeShot.Layers[3].Visible = chk2DBFDimenions.IsChecked.Value;
                (hostEle.Child as EyeShot).eyeShot.Refresh();
            }
        }

        private void chk2DFFDimenions_Click(object sender, RoutedEventArgs e)
        {
            if (this.IsLoaded)
            {
                (hostEle.Child as EyeShot).eyeShot.Layers[2].Visible = chk2DFFDimenions.IsChecked.Value;
                (hostEle.Child as EyeShot).eyeShot.Refresh();
            }
        }

        #endregion Private Methods
    }
}
