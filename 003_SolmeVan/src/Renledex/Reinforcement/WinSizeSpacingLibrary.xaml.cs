/*
 * Runs a WPF dialog for editing a reinforcement library, a set of bar or wire sizes with their
 * spacings, and shows it in the units chosen for the project. Radio buttons pick the bar
 * specification and type, and the library's Sizes list is bound again after each pick. The unit
 * toggle stores its choice in a static ProjectInformation, so the nested value converters can read
 * it while turning stored millimetre values into display text. The converters also parse edited
 * text back into millimetres. Selecting a size in the size grid shows its spacings, and the wire
 * commands add or remove sizes. Libraries are saved to and loaded from .rei files with
 * BinaryFormatter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Dynamic;
using System.Globalization;
using Renledex.Units;
using System.IO;
using Microsoft.Win32;
using Ini;
using Renledex.Reinforcement;

namespace Renledex.Reinforcement
{
    public partial class winSizeSpacing : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Static so the nested converter classes, which hold no reference to a window, can read
        /// the current units; each constructor replaces it, so the most recently constructed window
        /// sets the units for every converter.
        /// </summary>
        private static ProjectInformation _projectInfo;
        public ProjectInformation ProjectInfo
        {
            get { return _projectInfo; }
            set { _projectInfo = value; }
        }  

        /// <summary>
        /// Getter and setter both dereference ProjectInfo, so it must be assigned before this
        /// property is first used.
        /// </summary>
        public bool USCustomary
        {
            get
            {

                if (ProjectInfo.ProjectUnits == Enums.Units.US_Customary)
                    return true;
                else
                    return false;
            }

            set
            {

                if (value)
                    ProjectInfo.ProjectUnits = Enums.Units.US_Customary;
                else
                    ProjectInfo.ProjectUnits = Enums.Units.Metric;

                OnPropertyChanged("USUnits");

                // Headers are plain strings set here rather than bound, so they are rewritten on
                // every unit change.
                dghArea2.Header = AreaPerFootHeader;
                dghSpacing2.Header = SpacingHeader;
                dghArea1.Header = AreaHeader;
                dghDiameter.Header = "Diameter (" + ProjectInfo.LengthSmall_Str + "):";
                // Clearing and restoring ItemsSource makes each grid read its cells again, so the
                // converters run with the new units; the selected index is saved first because
                // resetting the source clears the selection.
                var index = grdSummary.SelectedIndex;
                var temp = grdSummary.ItemsSource;
                grdSummary.ItemsSource = null;
                grdSummary.ItemsSource = temp;
                grdSummary.SelectedIndex = index;

                index = grdSizeSpacing.SelectedIndex;
                temp = grdSizeSpacing.ItemsSource;
                grdSizeSpacing.ItemsSource = null;
                grdSizeSpacing.ItemsSource = temp;
                grdSizeSpacing.SelectedIndex = index;
            }
        }
        /// <summary>
        /// Read-only inverse of USCustomary, so exactly one of the two is true.
        /// </summary>
        public bool Metric
        {
            get
            {

                return !USCustomary;
            }
        }
        public string SpacingHeader
        {
            get
            {
                return "Spacing (" + ProjectInfo.LengthSmall_Str + "):";
            }
        }
        /// <summary>
        /// Combines the small area unit with the large length unit, giving the header of the
        /// area-per-length column.
        /// </summary>
        public string AreaPerFootHeader
        {
            get
            {
                return "Area (" + ProjectInfo.AreaSmall_Str + "/" + ProjectInfo.LengthLarge_Str + "):";
            }
        }
        public string AreaHeader
        {
            get
            {
                return "Area (" + ProjectInfo.AreaSmall_Str + "):";
            }
        }

        /// <summary>
        /// Keeps the event's subscribers out of binary serialization of this object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        public ReinforcementLibrary ReinforcementLibrary { get; private set; }

        /// <summary>
        /// Order matters: ProjectInfo must exist before USCustomary is set, and InitializeComponent
        /// must create the named grids and radio buttons before the USCustomary setter and the
        /// ItemsSource assignments touch them.
        /// </summary>
        public winSizeSpacing()
        {
            ProjectInfo = new ProjectInformation();
            ReinforcementLibrary = new ReinforcementLibrary();
            // Points the static BarSize.lib at this window's library.
            BarSize.lib = ReinforcementLibrary;
            InitializeComponent();
            USCustomary = true;
            rdoUSCustomary.IsChecked = true;
            grdSizeSpacing.ItemsSource = ReinforcementLibrary.Sizes;
            grdSummary.ItemsSource = ReinforcementLibrary;
            rdoUSRebar.IsChecked = true;
            rdoUSCustomary.IsChecked = true;
        }
        /// <summary>
        /// Same setup as the parameterless constructor, but it edits the caller's library in place
        /// rather than a new one.
        /// </summary>
        public winSizeSpacing(ReinforcementLibrary lib)
        {

            ProjectInfo = new ProjectInformation();
            ReinforcementLibrary = lib;
            BarSize.lib = ReinforcementLibrary;
            InitializeComponent();

            USCustomary = true;

            rdoUSCustomary.IsChecked = true;
            grdSizeSpacing.ItemsSource = lib.Sizes;
            grdSummary.ItemsSource = lib;
            rdoUSRebar.IsChecked = true;
            rdoUSCustomary.IsChecked = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var a = grdSizeSpacing.SelectedItems;
        }

        /// <summary>
        /// Keeps the two grids in step: picking a summary row selects the first size row whose Size
        /// equals the row's _BarSize; if no size matches, the size grid's selection is left as it
        /// was.
        /// </summary>
        private void grdSummary_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (((DataGrid)sender).SelectedItems.Count == 0)
                return;

            var rebar = (CustomReinforcement)((DataGrid)sender).SelectedItems[0];
            var i = 0;
            foreach (var o in grdSizeSpacing.Items)
            {
                var a = (BarSize)o;
                if (a.Size == rebar._BarSize)
                {
                    grdSizeSpacing.SelectedIndex = i;
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// Escape clears the size selection, and grdSizeSpacing_SelectionChanged then empties the
        /// spacing grid.
        /// </summary>
        private void grdSizeSpacing_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                grdSizeSpacing.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Each specification handler sets the library's type and spec fields first and binds Sizes
        /// again afterwards, so the grid shows the list read after the change; single-bar choices
        /// hide the layer columns, and mesh choices show them.
        /// </summary>
        private void rdoUSRebar_Checked(object sender, RoutedEventArgs e)
        {
            ReinforcementLibrary._reinType = Types.SingleBars;
            ReinforcementLibrary._reinSpec = Specification.US;
            grdSizeSpacing.ItemsSource = null;
            grdSizeSpacing.ItemsSource = ReinforcementLibrary.Sizes;
            ReinforcementLibrary.CollectionUpdated();
            HideLayers();
        }

        private void rdoMetricRebar_Checked(object sender, RoutedEventArgs e)
        {
            ReinforcementLibrary._reinType = Types.SingleBars;
            ReinforcementLibrary._reinSpec = Specification.Metric;

            grdSizeSpacing.ItemsSource = null;
            grdSizeSpacing.ItemsSource = ReinforcementLibrary.Sizes;
            ReinforcementLibrary.CollectionUpdated();
            HideLayers();
        }

        private void rdoCanadianRebar_Checked(object sender, RoutedEventArgs e)
        {
            ReinforcementLibrary._reinType = Types.SingleBars;
            ReinforcementLibrary._reinSpec = Specification.CSA;

            grdSizeSpacing.ItemsSource = null;
            grdSizeSpacing.ItemsSource = ReinforcementLibrary.Sizes;
            ReinforcementLibrary.CollectionUpdated();
            HideLayers();
        }

        /// <summary>
        /// Mesh handlers set Types.Wire, the only type under which the New Wire and Delete Wire
        /// commands can execute.
        /// </summary>
        private void rdoUSMesh_Checked(object sender, RoutedEventArgs e)
        {
            ReinforcementLibrary._reinSpec = Specification.US;
            ReinforcementLibrary._reinType = Types.Wire;

            grdSizeSpacing.ItemsSource = null;
            grdSizeSpacing.ItemsSource = ReinforcementLibrary.Sizes;
            ReinforcementLibrary.CollectionUpdated();
            ShowLayers();
        }

        private void rdoMetricMesh_Checked(object sender, RoutedEventArgs e)
        {
            ReinforcementLibrary._reinSpec = Specification.Metric;
            ReinforcementLibrary._reinType = Types.Wire;
            grdSizeSpacing.ItemsSource = null;
            grdSizeSpacing.ItemsSource = ReinforcementLibrary.Sizes;
            ReinforcementLibrary.CollectionUpdated();
            ShowLayers();
        }

        /// <summary>
        /// The setter does the unit switch and grid refresh; the extra notification tells bindings
        /// on USCustomary itself.
        /// </summary>
        private void rdoMetric_Checked(object sender, RoutedEventArgs e)
        {
            USCustomary = false;
            OnPropertyChanged("USCustomary");
        }

        private void rdoUSCustomary_Checked(object sender, RoutedEventArgs e)
        {
            USCustomary = true;
            OnPropertyChanged("USCustomary");
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveReinforcementLibrary();
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenReinforcementLibrary();
        }

        /// <summary>
        /// The loop body runs at most once; it serves as a test for a non-empty library. With one
        /// or more entries the dialog closes with a true result; with none the warning shows and
        /// the window stays open.
        /// </summary>
        private void btnOkay_Click(object sender, RoutedEventArgs e)
        {
            foreach (var r in ReinforcementLibrary)
            {
                DialogResult = true;
                return;
            }
            MessageBox.Show("Must have at least 1 size / spacing pair available", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Binds the spacing grid to the selected BarSize's Spacings, or clears it when nothing is
        /// selected.
        /// </summary>
        private void grdSizeSpacing_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((DataGrid)sender).SelectedItem != null)
                grdSpacing.ItemsSource = ((BarSize)((DataGrid)sender).SelectedItem).Spacings;
            else
                grdSpacing.ItemsSource = null;
        }



        /// <summary>
        /// Converts lengths stored in millimetres to text in the project's small length unit,
        /// formatted with the project's stringFormat, and converts edited text back to millimetres.
        /// </summary>
        public class LengthConverter : System.Windows.Data.IValueConverter
        {
            /// <summary>
            /// Last text that parsed, per converter instance; it stays null until the first good
            /// parse.
            /// </summary>
            private string lastConvertBackText;

            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Any non-double value, including null, shows as an empty cell.
                if (!(value is double))
                    return null;

                double metric;
                metric = ((double)value).Convert(Renledex.Units.Length.Millimeter, winSizeSpacing._projectInfo.LengthSmall);
                string temp = metric.ToString(winSizeSpacing._projectInfo.stringFormat);
                return temp;
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(value is string))
                    return null;

                double temp = 0;
                // If the new text fails to parse, the last good text is converted again. For
                // example, after a successful edit of 12, typing abc writes 12 back to the source.
                // With no good text yet, Binding.DoNothing leaves the source unchanged.
                if (Double.TryParse((string)value, out temp))
                {
                    lastConvertBackText = (string)value;
                    return temp.Convert(winSizeSpacing._projectInfo.LengthSmall, Length.Millimeter);
                }
                else
                {
                    if (Double.TryParse(lastConvertBackText, out temp))
                        return temp.Convert(winSizeSpacing._projectInfo.LengthSmall, Length.Millimeter);
                    return Binding.DoNothing;
                }
            }
        }

        /// <summary>
        /// Same scheme as LengthConverter, but for area per length, stored in square millimetres
        /// per millimetre and shown in the project's AreaPerLength unit.
        /// </summary>
        public class AreaPerFootConverter : System.Windows.Data.IValueConverter
        {
            private string lastConvertBackText;

            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(value is double))
                    return null;

                double metric = ((double)value).Convert(AreaPerLength.SquareMillimeterPerMillimeter, winSizeSpacing._projectInfo.AreaPerLength);
                string temp = metric.ToString(winSizeSpacing._projectInfo.stringFormat);
                return temp;
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(value is string))
                    return null;

                // Bad input falls back to the last parsed text, or leaves the source unchanged
                // when there is none.
                double temp = 0;
                if (Double.TryParse((string)value, out temp))
                {
                    lastConvertBackText = (string)value;
                    return temp.Convert(winSizeSpacing._projectInfo.AreaPerLength, AreaPerLength.SquareMillimeterPerMillimeter);
                }
                else
                {
                    if (Double.TryParse(lastConvertBackText, out temp))
                        return temp.Convert(winSizeSpacing._projectInfo.AreaPerLength, AreaPerLength.SquareMillimeterPerMillimeter);
                    return Binding.DoNothing;
                }
            }
        }

        /// <summary>
        /// Same scheme as LengthConverter, but for area, stored in square millimetres and shown in
        /// the project's small area unit.
        /// </summary>
        public class AreaConverter : System.Windows.Data.IValueConverter
        {
            private string lastConvertBackText;

            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(value is double))
                    return null;

                double metric = ((double)value).Convert(Renledex.Units.Area.Square_Millimeter, winSizeSpacing._projectInfo.AreaSmall);
                string temp = metric.ToString(winSizeSpacing._projectInfo.stringFormat);
                return temp;
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(value is string))
                    return null;

                // Bad input falls back to the last parsed text, or leaves the source unchanged
                // when there is none.
                double temp = 0;
                if (Double.TryParse((string)value, out temp))
                {
                    lastConvertBackText = (string)value;
                    return temp.Convert(winSizeSpacing._projectInfo.AreaSmall, Renledex.Units.Area.Square_Millimeter);
                }
                else
                {
                    if (Double.TryParse(lastConvertBackText, out temp))
                        return temp.Convert(winSizeSpacing._projectInfo.AreaSmall, Renledex.Units.Area.Square_Millimeter);
                    return Binding.DoNothing;
                }
            }
        }

        /// <summary>
        /// The layer columns only apply to wire mesh, so they are collapsed for single bars.
        /// </summary>
        private void HideLayers()
        {
            dghLayers1.Visibility = Visibility.Collapsed;
            dghLayers2.Visibility = Visibility.Collapsed;
        }
        private void ShowLayers()
        {
            dghLayers1.Visibility = Visibility.Visible;
            dghLayers2.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// CanExecute starts false and is set true only for wire libraries, so the command is
        /// disabled for single bars.
        /// </summary>
        private void NewWireCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ReinforcementLibrary.ReinType == Types.Wire)
                e.CanExecute = true;
        }

        private void NewWireCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ReinforcementLibrary.Sizes.Add(new BarSize());
        }

        /// <summary>
        /// Enabled only for wire libraries with at least one selected size; the null check covers
        /// calls made before the grid exists.
        /// </summary>
        private void DeleteWireCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ReinforcementLibrary.ReinType == Types.Wire)
                if (grdSizeSpacing != null)
                    if (grdSizeSpacing.SelectedItems.Count != 0)
                        e.CanExecute = true;
        }

        private void DeleteWireCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Indices are collected first because removing items while iterating SelectedItems
            // would change that collection mid-loop.
            List<int> indices = new List<int>();
            foreach (var o in grdSizeSpacing.SelectedItems)
                indices.Add(ReinforcementLibrary.Sizes.IndexOf((BarSize)o));

            // Removing from the highest index down keeps the lower indices valid. With selected
            // indices 1 and 3, index 3 goes first, then 1; in ascending order, removing 1 would
            // shift the old item 4 into position 3.
            List<int> indicesSorted = indices.OrderByDescending(p => p).ToList();
            foreach (int i in indicesSorted)
                ReinforcementLibrary.Sizes.RemoveAt(i);
        }


        /// <summary>
        /// Writes the whole library to a chosen .rei file; FileMode.Create replaces an existing
        /// file of the same name.
        /// </summary>
        private void SaveReinforcementLibrary()
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "Reinforcement Library|*.rei";
            dlg.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            if (dlg.ShowDialog() == true)
            {
                // An empty name shows a warning and opens the dialog again through a recursive
                // call; return stops this call from going on with the empty name.
                if (dlg.FileName == "")
                {
                    MessageBox.Show("Must enter a file name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    SaveReinforcementLibrary();
                    return;
                }

                using (Stream writer = new FileStream(dlg.FileName, FileMode.Create))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    try
                    {
                        formatter.Serialize(writer, ReinforcementLibrary);
                    }
                    catch (SerializationException e)
                    {
                        MessageBox.Show("Failed to serialize. Reason: " + e.Message);
                        throw;
                    }
                    finally
                    {
                        writer.Close();
                    }
                }
            }
        }

        /// <summary>
        /// The starting folder comes from the "Reinforcement Library File Location" key in
        /// private.ini under the user's Personal folder; the folder holding the ini is created
        /// first so the ini can be written there.
        /// </summary>
        private void OpenReinforcementLibrary()
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Reinforcement Library|*.rei";
            dlg.FilterIndex = 1;
            dlg.Multiselect = false;
            var appData = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            appData += "\\Renledex Software\\Renledex Culvert\\";
            if (!System.IO.Directory.Exists(appData))
                System.IO.Directory.CreateDirectory(appData);
            var init = new IniFile(appData + "private.ini");
            var locationstring = init.ReadValue("Options", "Reinforcement Library File Location");
            // With no stored location, a default folder under the same tree is used and written
            // back, so later opens find the key.
            if (locationstring == "")
            {
                locationstring = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\Renledex Software\\Renledex Culvert\\Reinforcement Library\\";
                init.WriteValue("Options", "Reinforcement Library File Location", locationstring);
            }
            dlg.InitialDirectory = locationstring;
            if (dlg.ShowDialog() == true)
            {
                if (dlg.FileName == "")
                {
                    MessageBox.Show("Must enter a file name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    OpenReinforcementLibrary();
                    return;
                }

                // FileMode.Open throws if the chosen file does not exist.
                using (Stream stream = new FileStream(dlg.FileName, FileMode.Open))
                {
                    try
                    {
                        // Deserialization goes through SolmeVan.ProjectFileBinder.
                        var formatter = new BinaryFormatter { Binder = new SolmeVan.ProjectFileBinder() };
                        // Replaces the library object, so both grids are bound again to the loaded
                        // instance.
                        ReinforcementLibrary = (ReinforcementLibrary)formatter.Deserialize(stream);
                        grdSizeSpacing.ItemsSource = ReinforcementLibrary.Sizes;
                        grdSummary.ItemsSource = ReinforcementLibrary;
                    }
                    catch (SerializationException e)
                    {
                        MessageBox.Show("Failed to deserialize. Reason: " + e.Message);
                        throw;
                    }
                    finally
                    {
                        stream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the spacing header text once, when the window loads, from the units in effect at
        /// that moment.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtSpacingHeader.Text = SpacingHeader;
        }
    }

    /// <summary>
    /// Routed commands for the wire grid, whose enablement and actions are handled by the window's
    /// NewWire and DeleteWire handlers.
    /// </summary>
    public static class CustomCommands
    {
        /// <summary>
        /// Alt+N adds a new empty BarSize when a wire library is active.
        /// </summary>
        public static readonly RoutedUICommand NewWire = new RoutedUICommand
            (
                    "New Wire",     //Text
                    "New Wire",        //Name        
                    typeof(CustomCommands),         //Owner        
                    new InputGestureCollection()        //Shortcut keys
                    {
                        new KeyGesture(Key.N, ModifierKeys.Alt)
                    }
            );

        /// <summary>
        /// The Delete key removes every selected size, but only for wire libraries with a
        /// selection.
        /// </summary>
        public static readonly RoutedUICommand DeleteWire = new RoutedUICommand
            (
                    "Delete Wire",     //Text
                    "Delete Wire",        //Name        
                    typeof(CustomCommands),         //Owner        
                    new InputGestureCollection()        //Shortcut keys
                    {
                        new KeyGesture(Key.Delete)
                    }
            );
    }
}
