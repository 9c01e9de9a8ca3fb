/*
 * Code-behind for a WPF retaining-wall design control. It keeps a Wall model, draws it into an
 * EyeShot viewer hosted in hostEle, and lays out a report FlowDocument whose width follows the
 * control through a debounced timer. Initialize must run once after construction, before drawing,
 * resizing or the layer checkboxes are used. Until then most handlers do nothing, because they
 * check IsLoaded or a null Wall. A surcharge editor keeps surList and Wall.surchargeList aligned
 * index for index, using the state and selected fields to tell adding from editing. Changing the
 * design code builds a new wall of the other class and carries selected fields across.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Linq;
using BELNETEC;

using MyFlow;
using myEye;
using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot;
using System.Windows.Forms.Integration;
using System.Windows.Threading;

using Renledex;
using Foundation = Renledex.Foundation;
using Reinforcement = Renledex.Reinforcement;

namespace MilaVio
{
    /// <summary>
    /// Interaction logic for MilaVio.xaml
    /// </summary>
    public partial class RetainingWall : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Each unit label string is paired with a double of the same name plus Conv.
        /// </summary>
        public string lenLarge;
        public double lenLargeConv;
        public string lenSmall;
        public double lenSmallConv;
        public bool Metric;
        public string momentUnits;
        public double momentUnitsConv;
        public string preLarge;
        public double preLargeConv;
        public string preSmall;
        public double preSmallConv;
        public string shearUnits;
        public double shearUnitsConv;
        public Renledex.Foundation.RetainingWall Wall;
        public string weight;
        public double weightConv;
        private FlowDocument fDoc;
        private MyFlowDocumentReader reader;
        private int selected;
        private string temp;
        private double tempValue;
        /// <summary>
        /// Bound to lstSurcharge. After every confirm, Wall.surchargeList is rebuilt from it in the
        /// same order, so index i in one list is the load at index i in the other.
        /// </summary>
        public ObservableCollection<surcharge> surList = new ObservableCollection<surcharge>();

        /// <summary>
        /// In this code it holds "US" or "MT". Writing the field directly, as ChangeUnits does,
        /// skips the setter, so SetUnits must then be called by hand.
        /// </summary>
        public string units = "US";
        public string Units
        {
            get => units;
            set
            {
                // SetUnits runs only on a real change, so assigning the current value again costs
                // nothing.
                if (units != value)
                {
                    units = value;
                    SetUnits();
                }
            }
        }

        /// <summary>
        /// One-shot debounce: the tick disables the timer again, so the layout runs once per start,
        /// 300 ms after it is started.
        /// </summary>
        private DispatcherTimer _resizeTimer = new DispatcherTimer()
        {
            Interval = new TimeSpan(0, 0, 0, 0, 300),
            IsEnabled = false
        };

        public RetainingWall()
        {
            InitializeComponent();

            // Called directly because units already starts as "US", so assigning "US" through the
            // Units setter would not run SetUnits. It comes after InitializeComponent so the
            // XAML-named elements exist by then.
            SetUnits();
        }

        /// <summary>
        /// This function finds all labels in the logical tree, and replaces the units in their content with the correct ones depending on the MT/US selection.
        /// </summary>
        public void ChangeUnits()
        {
            // Toggles the system: "US" becomes "MT", and any other value becomes "US".
            units = units == "US" ? "MT" : "US";

            SetUnits();

            IEnumerable<Label> logicalTree = FindLogicalChildren<Label>(this);

            // The branch tests the value just set, so it rewrites labels toward the new system.
            if (units != "US")
            {
                foreach (Label label in logicalTree)
                {
                    label.Content = ((string)label.Content).Replace(" ft:", " m:");
                    label.Content = ((string)label.Content).Replace(" in:", " mm:");
                    label.Content = ((string)label.Content).Replace(" ksf:", " MPa:");
                    label.Content = ((string)label.Content).Replace(" kcf:", " kg/m3:");
                    // ksi is written as " MPa: " with a trailing space, unlike ksf, so the reverse
                    // pass can tell the two apart. For example, "Fy ksi:" becomes "Fy MPa: ".
                    label.Content = ((string)label.Content).Replace(" ksi:", " MPa: ");
                }
            }
            else
            {
                foreach (Label label in logicalTree)
                {
                    label.Content = ((string)label.Content).Replace(" m:", " ft:");
                    label.Content = ((string)label.Content).Replace(" mm:", " in:");
                    // This must run before the " MPa:" rule. Otherwise "Fy MPa: " would become "Fy
                    // ksf: " and the ksi label would be lost.
                    label.Content = ((string)label.Content).Replace(" MPa: ", " ksi:");
                    label.Content = ((string)label.Content).Replace(" MPa:", " ksf:");
                    label.Content = ((string)label.Content).Replace(" kg/m3:", " kcf:");
                }
            }
        }

        /// <summary>Recursively finds all children that are of type T,
        /// including children of children, etc. Note you can get grandchildren, etc, too.</summary>
        public static IEnumerable<T> FindLogicalChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            // A null root yields nothing. The search is depth-first and lazy: a match is yielded
            // before its own descendants.
            if (depObj != null)
            {
                foreach (object rawChild in LogicalTreeHelper.GetChildren(depObj))
                {
                    // Logical children that are not DependencyObjects, such as plain string
                    // content, are skipped and not searched further.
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
        /// Draws the wall to the eyeshot control.
        /// </summary>
        public void DrawWall()
        {
            // Before Initialize has created the EyeShot host child, drawing is skipped.
            if (hostEle.Child == null) return;
            // Any exception from Draw2D or Focus is caught and discarded, so callers never see a
            // drawing failure. The last argument is true only while Units is "US".
            try
            {
                ((EyeShot)hostEle.Child).Draw2D(Wall, true, true, true, true, true, true, true, true, Units == "US");
                ((EyeShot)hostEle.Child).Focus();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sets up hostEle, Date and fdrViewer. Should be called once upon loading.
        /// </summary>
        public void Initialize()
        {
            // Later casts of hostEle.Child to EyeShot, in DrawWall and the layer checkbox
            // handlers, depend on this assignment.
            hostEle.Child = new EyeShot();

            this.SizeChanged += Window_SizeChanged;
            // The tick handler is attached only here, so report resizing does nothing until
            // Initialize has run.
            _resizeTimer.Tick += _resizeTimer_Tick;

            // The date is set before the handler is attached, so setting today's date does not
            // raise Date_SelectedDateChanged.
            Date.SelectedDate = DateTime.Today;
            Date.SelectedDateChanged += Date_SelectedDateChanged;

            MinWidth = 1400;
            MinHeight = 800;

            fDoc = new FlowDocument();
            // A column width far larger than any page keeps the document in a single column.
            fDoc.ColumnWidth = 999999;
            fDoc.Background = Brushes.White;
            fDoc.PagePadding = new Thickness(48);

            reader = fdrViewer;
            reader.HorizontalAlignment = HorizontalAlignment.Stretch;

            reader.Document = fDoc;

            tabReport.IsSelected = true;
        }

        /// <summary>
        /// Gets the size of a specified run object.
        /// </summary>
        public static Size RunSize(Run myRun)
        {
            // The run's text is measured with its own font family, style, weight, stretch and
            // size. The brush has no effect on the measured size.
            FormattedText ft = new FormattedText(myRun.Text, System.Globalization.CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(myRun.FontFamily, myRun.FontStyle, myRun.FontWeight, myRun.FontStretch), myRun.FontSize, Brushes.Black);
            return new Size(ft.Width, ft.Height);
        }


        /// <summary>
        /// Returns the given load type at index i, depending on which wall theory is being used. Useful because this class does not know
        /// which class wall is an instance of.
        /// </summary>
        public string LoadType(int i)
        {
            // Wall's runtime class decides which enum i is read as. An LRFD 6th wall uses the LRFD
            // LoadType, and every other wall uses the CSA one.
            string temp;
            if (Wall is Foundation.LRFD_6th_RetainingWall)
            {
                temp = ((Renledex.DesignCodes.BELNETEC_LRFD_6th.LoadType)i).ToString();
            }
            else
            {
                temp = ((Renledex.DesignCodes.CSA_CHBDC_2006.LoadType)i).ToString();
            }
            // Only the first two characters are kept. A five-letter enum name gives its first two
            // letters, and a value with no name in the enum prints as its digits, so 12 gives
            // "12".
            if (temp.Length > 2) return temp.Substring(0, 2);
            else return temp;

        }

        /// <summary>
        /// Resizes output when window size is changed. The eyeshot control handles resizing automatically.
        /// </summary>
        void _resizeTimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so the timer does not tick again until it is restarted.
            _resizeTimer.IsEnabled = false;

            // 640 px are reserved beside the report. At the 1400 px minimum width this gives 760,
            // which is below the cap, so PageWidth is 760. A negative result is clamped to 0.
            double width = Math.Max(0, this.ActualWidth - 20 - 600 - 20);
            fDoc.PageWidth = width;
            // Above 816 px the page stays at 816 and the reader zooms in instead. For a width of
            // 2000, the width here is 1360 and the zoom is 1360 / 816 × 100 ≈ 166.7. Below the
            // cap, Zoom is left at its previous value.
            if (fDoc.PageWidth > 816)
            {
                fDoc.PageWidth = 816;
                reader.Zoom = width / 816 * 100;
            }
            fDoc.FontSize = 12;
            reader.Width = width;
        }
        /// <summary>
        /// Editor mode read by btnConfirm_Click: 0 means adding (set by the New button) and 1 means
        /// editing (set by the Edit button).
        /// </summary>
        int state = 0;

        /// <summary>
        /// Adds a title row to a table.
        /// Used in the report function.
        /// </summary>
        void AddTitle(Table myTable, string title)
        {
            // Inserting at index 0 puts the title above every existing row group.
            myTable.RowGroups.Insert(0, new TableRowGroup());

            myTable.RowGroups[0].Rows.Add(new TableRow());
            TableRow xrow = myTable.RowGroups[0].Rows[0];

            xrow.Cells.Add(new TableCell(new Paragraph(new Run(title) { FontWeight = FontWeights.Bold })));
            xrow.Cells[0].TextAlignment = TextAlignment.Left;
            // The span uses the column count at the time of the call, so columns must be added
            // before the title.
            xrow.Cells[0].ColumnSpan = myTable.Columns.Count;

        }

        #region Button Click Events


        /// <summary>
        /// Cancels the add new surcharge or edit surcharge.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling only restores the list and button states and hides the editor. Neither
            // surcharge list changes.
            lstSurcharge.IsEnabled = true;

            btnNewSurcharge.IsEnabled = true;
            btnDeleteSurcharge.IsEnabled = true;
            btnEditSurcharge.IsEnabled = true;
            grpSurcharge.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Confirms the add new surcharge or edit surcharge and modifies surcharge list.
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Text that does not parse as a double returns early, leaving the editor open and both
            // lists unchanged.
            if (!double.TryParse(txtMagnitude.Text, out double magnitude)) return;

            lstSurcharge.IsEnabled = true;

            btnNewSurcharge.IsEnabled = true;
            btnDeleteSurcharge.IsEnabled = true;
            btnEditSurcharge.IsEnabled = true;
            grpSurcharge.Visibility = System.Windows.Visibility.Hidden;

            // When adding, the new entry is numbered Count + 1. When editing, the entry at the
            // saved index is replaced but keeps its original Number.
            if (state == 0)
            {
                surList.Add(new surcharge()
                {
                    Number = surList.Count + 1,
                    LoadType = cmbType.Text,
                    Magnitude = magnitude
                });
            }
            else if (state == 1)
            {
                // Replacing through the indexer of the ObservableCollection notifies the bound
                // list of the change in place.
                surList[selected] = new surcharge()
                {
                    Number = surList[selected].Number,
                    LoadType = cmbType.Text,
                    Magnitude = magnitude
                };
            }

            lstSurcharge.ItemsSource = surList;

            // The wall's list is rebuilt from scratch rather than patched, which keeps it in the
            // same order as surList for delete to rely on.
            Wall.surchargeList = new List<Renledex.Force.AbstractForce>();

            foreach (var x in surList)
            {
                Renledex.Force.DistributedLoad load = new Renledex.Force.DistributedLoad();
                // The start point's Y is set to positive infinity on every surcharge load.
                load.startLoad.location.Y = double.PositiveInfinity;
                load.label = x.LoadType;
                // The entered magnitude is negated and used at both ends, so the load is uniform.
                // An entry of 2.5 gives a y component of -2.5 at the start and at the end.
                load.startLoad.yComponent = -x.Magnitude;
                load.endLoad.yComponent = -x.Magnitude;

                Wall.surchargeList.Add(load);
            }
            Redraw();
        }

        /// <summary>
        /// Deletes a surcharge from the surcharge list.
        /// </summary>
        private void btnDeleteSurcharge_Click(object sender, RoutedEventArgs e)
        {
            surcharge item = (surcharge)lstSurcharge.SelectedItem;

            // With nothing selected, the click is only marked handled.
            if (item == null) e.Handled = true;
            else
            {
                // The wall's list is changed first. Removing the selected item from the bound
                // surList changes the list box's SelectedIndex, so the index would no longer be
                // valid afterward.
                Wall.surchargeList.RemoveAt(lstSurcharge.SelectedIndex);
                surList.RemoveAt(lstSurcharge.SelectedIndex);
                Redraw();
            }
        }

        /// <summary>
        /// Edits a surcharge from the surcharge list.
        /// </summary>
        private void btnEditSurcharge_Click(object sender, RoutedEventArgs e)
        {
            surcharge item = (surcharge)lstSurcharge.SelectedItem;
            // Editing needs a selection. Without one, no state changes.
            if (item == null) { e.Handled = true; return; }

            txtSurcharge.Text = "Edit Surcharge";
            lstSurcharge.IsEnabled = false;

            state = 1;
            // The index is saved because the list is disabled during the edit, and
            // btnConfirm_Click replaces the entry at this index.
            selected = lstSurcharge.SelectedIndex;

            txtMagnitude.Text = item.Magnitude.ToString();

            // Only "ES" selects the first type entry. Any other load type opens with the second.
            if (item.LoadType == "ES")
            {

                cmbType.SelectedIndex = 0;
            }
            else
            {
                cmbType.SelectedIndex = 1;
            }

            grpSurcharge.Visibility = System.Windows.Visibility.Visible;
            // The Edit button itself stays enabled during an edit, while New and Delete are
            // disabled.
            btnNewSurcharge.IsEnabled = false;
            btnDeleteSurcharge.IsEnabled = false;
        }

        /// <summary>
        /// Adds a new surcharge the surcharge list.
        /// </summary>
        private void btnNewSurcharge_Click(object sender, RoutedEventArgs e)
        {
            txtSurcharge.Text = "New Surcharge";

            // Switches btnConfirm_Click to append mode. Unlike editing, the list stays enabled.
            state = 0;

            grpSurcharge.Visibility = Visibility.Visible;
            // Edit and Delete are disabled until the editor is confirmed or cancelled.
            btnEditSurcharge.IsEnabled = false;
            btnDeleteSurcharge.IsEnabled = false;

            //Clear text boxes
            txtMagnitude.Text = "0.0";
        }
        #endregion

        #region 2D Visibility CheckBoxes [Events] (8 items)

        // Event Listener for checkboxes


        private void Check_Redraw(object sender, RoutedEventArgs e)
        {
            // IsLoaded is false until the control has been loaded, so checkbox events raised
            // earlier do nothing.
            if (IsLoaded) Redraw();
        }


        /// <summary>
        /// This function handles the visibility of the back fill of the retaining wall.
        /// </summary>

        private void chk2DBackFill_Clicked(object sender, RoutedEventArgs e)
        {

            // Layer 3 is set again from the back-fill dimension checkbox along with the back-fill
            // layer 6, so both match their checkboxes after any click. Refresh makes the change
            // visible.
            if (IsLoaded)
            {
                ((EyeShot)hostEle.Child).eyeShot.Layers[3].Visible = chk2DBFDimenions.IsChecked.Value;
                ((EyeShot)hostEle.Child).eyeShot.Layers[6].Visible = chk2DBackFill.IsChecked.Value;
                ((EyeShot)hostEle.Child).eyeShot.Refresh();
            }



        }




        /// <summary>
        /// Toggles layer 3 only. Across these handlers, the layers used are 1, 2, 3, 5, 6, 7, 8 and
        /// 9.
        /// </summary>
        private void chk2DBFDimenions_Click(object sender, RoutedEventArgs e)
        {

            if (IsLoaded)
            {
                ((EyeShot)hostEle.Child).eyeShot.Layers[3].Visible = chk2DBFDimenions.IsChecked.Value;
                ((EyeShot)hostEle.Child).eyeShot.Refresh();
            }

        }



        /// <summary>
        /// Toggles layer 2. chk2DFrontFill_Clicked also sets layer 2 from this same checkbox.
        /// </summary>
        private void chk2DFFDimenions_Click(object sender, RoutedEventArgs e)
        {

            if (IsLoaded)
            {
                ((EyeShot)hostEle.Child).eyeShot.Layers[2].Visible = chk2DFFDimenions.IsChecked.Value;
                ((EyeShot)hostEle.Child).eyeShot.Refresh();
            }

        }

        /// <summary>
        /// Toggles layer 9 from chk2DFoot.
        /// </summary>
        private void chk2DFoot_Click(object sender, RoutedEventArgs e)
        {

            if (IsLoaded)
            {
                ((EyeShot)hostEle.Child).eyeShot.Layers[9].Visible = chk2DFoot.IsChecked.Value;
                ((EyeShot)hostEle.Child).eyeShot.Refresh();
            }


        }

        /// <summary>
        /// Sets layer 2 from the front-fill dimension checkbox and layer 5 from the front-fill
        /// checkbox, mirroring the back-fill handler.
        /// </summary>
        private void chk2DFrontFill_Clicked(object sender, RoutedEventArgs e)
        {

            if (IsLoaded)
            {
                ((EyeShot)hostEle.Child).eyeShot.Layers[2].Visible = chk2DFFDimenions.IsChecked.Value;
                ((EyeShot)hostEle.Child).eyeShot.Layers[5].Visible = chk2DFrontFill.IsChecked.Value;
                ((EyeShot)hostEle.Child).eyeShot.Refresh();
            }

        }

        /// <summary>
        /// Toggles layer 8 from chk2DST.
        /// </summary>
        private void chk2DST_Click(object sender, RoutedEventArgs e)
        {

            if (IsLoaded)
            {
                ((EyeShot)hostEle.Child).eyeShot.Layers[8].Visible = chk2DST.IsChecked.Value;
                ((EyeShot)hostEle.Child).eyeShot.Refresh();
            }


        }

        /// <summary>
        /// Toggles layer 7 from chk2DStem.
        /// </summary>
        private void chk2DStem_Click(object sender, RoutedEventArgs e)
        {

            if (IsLoaded)
            {
                ((EyeShot)hostEle.Child).eyeShot.Layers[7].Visible = chk2DStem.IsChecked.Value;
                ((EyeShot)hostEle.Child).eyeShot.Refresh();
            }

        }

        /// <summary>
        /// Toggles layer 1 from chk2DWallDim.
        /// </summary>
        private void chk2DWallDim_Click(object sender, RoutedEventArgs e)
        {

            if (IsLoaded)
            {
                ((EyeShot)hostEle.Child).eyeShot.Layers[1].Visible = chk2DWallDim.IsChecked.Value;
                ((EyeShot)hostEle.Child).eyeShot.Refresh();
            }

        }

        #endregion

        #region Combo Box Changes
        /// <summary>
        /// If auto design reinforcement is checked, the bar spacings are set to uneditable and will instead be chosen automatically.
        /// </summary>
        private void chkAutoDesign_Checked(object sender, RoutedEventArgs e)
        {
            // The checkbox value is not read. Each call flips all three groups, so they match the
            // checkbox only while calls alternate with its checked and unchecked changes.
            grpStemRein.IsEnabled = !grpStemRein.IsEnabled;
            grpHeelRein.IsEnabled = !grpHeelRein.IsEnabled;
            grpToeRein.IsEnabled = !grpToeRein.IsEnabled;
        }

        /// <summary>
        /// Theory behind the backfill earth pressure is changed.
        /// </summary>
        private void cmbBackfillEarthPressure_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
            {
                // SelectedIndex is cast straight to the enum, so the combo item order must match
                // the order of LateralEarthTheory.
                Wall.lateralBackfillTheory = (Foundation.RetainingWall.LateralEarthTheory)((ComboBox)sender).SelectedIndex;
                Redraw();
            }
        }
        /// <summary>
        /// Theory behind the frontfill earth pressure is changed
        /// </summary>
        private void cmbFrontfillEarthPressure_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
            {
                // Index 0 means no front fill, so the enum value is the index minus one. Index 2
                // gives enum value 1. Index 0 stores the cast of -1 and sets FrontfillIncluded to
                // false.
                Wall.lateralFrontfillTheory = (Foundation.RetainingWall.LateralEarthTheory)(((ComboBox)sender).SelectedIndex - 1);
                Wall.FrontfillIncluded = ((ComboBox)sender).SelectedIndex != 0;
                Redraw();
            }
        }

        private void cmbHeelBar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Wall != null)
            {

            }
        }

        private void cmbHeelSTBar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Wall != null)
            {

            }
        }
        /// <summary>
        /// Changes what type of reinforcements the wall uses.
        /// </summary>
        private void cmbReinType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Before load, Wall may not exist yet, so the handler returns.
            if (!IsLoaded) return;
            Wall.ReinLibrary.ReinType = Reinforcement.Types.Rebar;

            // Clearing the five bar combos raises their own SelectionChanged handlers while they
            // are empty. The assignments at the end set the wall's bars again.
            cmbFootSTBar.Items.Clear();
            cmbStemBar.Items.Clear();
            cmbToeBar.Items.Clear();
            cmbHeelBar.Items.Clear();
            cmbStemSTBar.Items.Clear();
            Wall.ReinLibrary.ReinSpec = Reinforcement.Specification.US;
            List<Reinforcement.CustomReinforcement> newReinforcement;

            // The three branches differ only in ReinSpec: index 0 is US, 1 is Metric and 2 is AS.
            // In each, Sizes is read after the spec is set.
            if (((System.Windows.Controls.ComboBox)sender).SelectedIndex == 0)
            {
                Wall.ReinLibrary.ReinSpec = Reinforcement.Specification.US;

                newReinforcement = new List<Reinforcement.CustomReinforcement>();
                foreach (Reinforcement.BarSize b in Wall.ReinLibrary.Sizes)
                {
                    Reinforcement.CustomReinforcement r = new Reinforcement.CustomReinforcement();
                    r._BarSize = b.Diameter;
                    // Every bar option starts with a spacing of 3, with diameter and area copied
                    // from the library size.
                    r._Spacing = 3;
                    r._BarArea = b.Area;
                    
                    newReinforcement.Add(r);
                }
                foreach (Reinforcement.CustomReinforcement item in newReinforcement)
                {
                    cmbFootSTBar.Items.Add(item);
                    cmbStemBar.Items.Add(item);
                    cmbToeBar.Items.Add(item);
                    cmbHeelBar.Items.Add(item);
                    cmbStemSTBar.Items.Add(item);
                }
            }
            else if (((System.Windows.Controls.ComboBox)sender).SelectedIndex == 1)
            {
                Wall.ReinLibrary.ReinSpec = Reinforcement.Specification.Metric;

                newReinforcement = new List<Reinforcement.CustomReinforcement>();
                foreach (Reinforcement.BarSize b in Wall.ReinLibrary.Sizes)
                {
                    Reinforcement.CustomReinforcement r = new Reinforcement.CustomReinforcement();
                    r._BarSize = b.Diameter;
                    r._Spacing = 3;
                    r._BarArea = b.Area;
                    newReinforcement.Add(r);
                }
                foreach (Reinforcement.CustomReinforcement item in newReinforcement)
                {
                    cmbFootSTBar.Items.Add(item);
                    cmbStemBar.Items.Add(item);
                    cmbToeBar.Items.Add(item);
                    cmbHeelBar.Items.Add(item);
                    cmbStemSTBar.Items.Add(item);
                }

            }
            else if (((System.Windows.Controls.ComboBox)sender).SelectedIndex == 2)
            {
                Wall.ReinLibrary.ReinSpec = Reinforcement.Specification.AS;

                newReinforcement = new List<Reinforcement.CustomReinforcement>();
                foreach (Reinforcement.BarSize b in Wall.ReinLibrary.Sizes)
                {
                    Reinforcement.CustomReinforcement r = new Reinforcement.CustomReinforcement();
                    r._BarSize = b.Diameter;
                    r._Spacing = 3;
                    r._BarArea = b.Area;
                    newReinforcement.Add(r);
                }
                foreach (Reinforcement.CustomReinforcement item in newReinforcement)
                {
                    cmbFootSTBar.Items.Add(item);
                    cmbStemBar.Items.Add(item);
                    cmbToeBar.Items.Add(item);
                    cmbHeelBar.Items.Add(item);
                    cmbStemSTBar.Items.Add(item);
                }

            }

            // Selecting the first bar in each combo before reading SelectedItem gives the wall a
            // starting bar in all five slots.
            cmbFootSTBar.SelectedIndex = 0;
            cmbStemBar.SelectedIndex = 0;
            cmbToeBar.SelectedIndex = 0;
            cmbHeelBar.SelectedIndex = 0;
            cmbStemSTBar.SelectedIndex = 0;

            // Combo-to-slot mapping: toe sets footBotRein, heel sets footTopRein, and the foot and
            // stem ST combos set the matching ST fields.
            Wall.footSTRein = (Reinforcement.CustomReinforcement)cmbFootSTBar.SelectedItem;
            Wall.stemRein = (Reinforcement.CustomReinforcement)cmbStemBar.SelectedItem;
            Wall.footBotRein = (Reinforcement.CustomReinforcement)cmbToeBar.SelectedItem;
            Wall.footTopRein = (Reinforcement.CustomReinforcement)cmbHeelBar.SelectedItem;
            Wall.stemSTRein = (Reinforcement.CustomReinforcement)cmbStemSTBar.SelectedItem;
            Redraw();
        }

        private void cmbStemBar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null check covers changes raised before Wall is set. With each of the three spec
            // indices, the same assignment runs. With any other index, stemRein is left unchanged.
            if (Wall != null)
            {
                if (cmbReinType.SelectedIndex == 0) Wall.stemRein = (Reinforcement.CustomReinforcement)((ComboBox)sender).SelectedItem;
                else if (cmbReinType.SelectedIndex == 1) Wall.stemRein = (Reinforcement.CustomReinforcement)((ComboBox)sender).SelectedItem;
                else if (cmbReinType.SelectedIndex == 2) Wall.stemRein = (Reinforcement.CustomReinforcement)((ComboBox)sender).SelectedItem;


            }
        }

        private void cmbStemSTBar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Wall != null)
            {

            }
        }

        /// <summary>
        /// Changes the rebar selected at the toe
        /// </summary>
        private void cmbToeBar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Wall != null)
            {

            }
        }
        #endregion

        #region Radio Button Changes
        /// <summary>
        /// Changes the wall to either BELNETEC LRFD 6th edition or the CSA 2006 Canadian Highway Bridge Design Code
        /// </summary>
        private void CodeChange(object sender, RoutedEventArgs e)
        {

            // Wall must already exist, because its fields are read to fill the new wall.
            Foundation.RetainingWall newWall;


            // Only a checked CHBDC button gives a CHBDC wall. Every other case gives an LRFD 6th
            // wall.
            if (rdoCHBDC.IsChecked.Value)
            {
                newWall = new Foundation.CHBDC_RetainingWall();

            }
            else
            {
                newWall = new Foundation.LRFD_6th_RetainingWall();

            }

            // Asigns old values to new values 

            newWall.crossSection = Wall.crossSection;
            // Only the fields listed here carry over. Everything else on the old wall is not
            // copied. LoadType also switches enum, because it tests the wall's class.
            newWall.backFill = Wall.backFill;
            newWall.frontFill = Wall.frontFill;
            newWall.footTopBarCover = Wall.footTopBarCover;
            newWall.footTopBarSpacing = Wall.footTopBarSpacing;
            newWall.footTopRein = Wall.footTopRein;
            newWall.footBotBarCover = Wall.footBotBarCover;
            newWall.footBotBarSpacing = Wall.footBotBarSpacing;
            newWall.footBotRein = Wall.footBotRein;
            newWall.stemBarCover = Wall.stemBarCover;
            newWall.stemBarSpacing = Wall.stemBarSpacing;
            newWall.stemRein = Wall.stemRein;
            newWall.stemSTSpacing = Wall.stemSTSpacing;
            newWall.stemSTRein = Wall.stemSTRein;
            newWall.footSTSpacing = Wall.footSTSpacing;
            newWall.footSTRein = Wall.footSTRein;

            newWall.lateralBackfillTheory = Wall.lateralBackfillTheory;
            newWall.lateralFrontfillTheory = Wall.lateralFrontfillTheory;
            // The List object itself is shared, not copied, so the new wall holds the same
            // surcharge loads as the old one.
            newWall.surchargeList = Wall.surchargeList;
            newWall.FrontfillIncluded = Wall.FrontfillIncluded;

            // Changes the wall to hold the espected values
            Wall = newWall;

            // Uses the original default values
            SetDefaultValues(false);

            // Redraw comes after Wall is replaced and SetDefaultValues has run, so it works on the
            // new wall.
            Redraw();
        }
        #endregion
    }
}
