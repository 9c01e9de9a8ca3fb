/*
 * Handles the reinforcement side of the strip footing window: radio-button handlers that change
 * the reinforcement type or specification, builders that fill the reinforcement summary and
 * resistance factor grids, the save commands, and the reinforcement library dialog. Every handler
 * reads or changes the shared StripFooting object, and the save path also writes ProjectInfo.
 * After any change of specification, the handlers set the flexure bar size to the library's
 * minimum size and the flexure spacing to its maximum spacing, so the chosen bar always exists in
 * the new specification. The summary grids are rebuilt from scratch on each call and show the
 * current StripFooting values.
 */
namespace Renledex
{
    using global::Renledex.Interfaces;

    using Microsoft.Win32;

    using Reinforcement;

    using SolmeVan;

    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for winStripFooting.xaml
    /// </summary>
    public partial class winStripFooting : Window, ITextReport, global::Renledex.Interfaces.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Switches the library to the US specification and resets the flexure bar to the library's
        /// minimum size and maximum spacing. Only ReinSpec is set here, so ReinType keeps whatever
        /// value it already had.
        /// </summary>
        private void rdoMeshUS_Click(object sender, RoutedEventArgs e)
        {
            StripFooting.ReinforcementLibrary.ReinSpec = Reinforcement.Specification.US;

            // LockedAnalysis is set to true before the bar size and spacing are changed and back
            // to false afterwards, so both new values are in place before the flag is cleared.
            // Every specification handler in this file uses the same bracket.
            StripFooting.LockedAnalysis = true;
            StripFooting.FlexureBarSize = StripFooting.ReinforcementLibrary.Sizes.MinimumBarSize;
            StripFooting.FlexureSpacing = StripFooting.ReinforcementLibrary.MaximumBarSpacing;
            StripFooting.LockedAnalysis = false;
        }

        /// <summary>
        /// Sets the type to Bar and takes the specification from the rebar sub-options. US is
        /// checked first, so it wins if both US and CAN are checked. Both IsChecked values must be
        /// non-null, because .Value on a null bool? throws.
        /// </summary>
        private void rdoRebar_Click(object sender, RoutedEventArgs e)
        {
            StripFooting.ReinforcementLibrary.ReinType = Reinforcement.Types.Bar;
            // Metric is the fallback, and it stays in force only when neither the US nor the CAN
            // option is checked.
            StripFooting.ReinforcementLibrary.ReinSpec = Reinforcement.Specification.Metric;

            if (rdoRebarUS.IsChecked.Value)
                StripFooting.ReinforcementLibrary.ReinSpec = Reinforcement.Specification.US;
            else if (rdoRebarCAN.IsChecked.Value)
                StripFooting.ReinforcementLibrary.ReinSpec = Reinforcement.Specification.CANMetric;

            StripFooting.LockedAnalysis = true;
            // The minimum size is read after ReinType and ReinSpec are set, so it comes from the
            // newly chosen library and not the previous one.
            StripFooting.FlexureBarSize = StripFooting.ReinforcementLibrary.Sizes.MinimumBarSize;
            StripFooting.FlexureSpacing = StripFooting.ReinforcementLibrary.MaximumBarSpacing;
            StripFooting.LockedAnalysis = false;
        }

        /// <summary>
        /// Selects the CANMetric specification and resets the flexure bar size and spacing in the
        /// same way as the other specification handlers.
        /// </summary>
        private void rdoRebarCAN_Click(object sender, RoutedEventArgs e)
        {
            StripFooting.ReinforcementLibrary.ReinSpec = Reinforcement.Specification.CANMetric;
            StripFooting.LockedAnalysis = true;
            StripFooting.FlexureBarSize = StripFooting.ReinforcementLibrary.Sizes.MinimumBarSize;
            StripFooting.FlexureSpacing = StripFooting.ReinforcementLibrary.MaximumBarSpacing;
            StripFooting.LockedAnalysis = false;
        }

        /// <summary>
        /// Selects the Metric specification and then resets the flexure bar size and spacing to the
        /// library's minimum and maximum.
        /// </summary>
        private void rdoRebarMet_Click(object sender, RoutedEventArgs e)
        {
            StripFooting.ReinforcementLibrary.ReinSpec = Reinforcement.Specification.Metric;
            StripFooting.LockedAnalysis = true;
            StripFooting.FlexureBarSize = StripFooting.ReinforcementLibrary.Sizes.MinimumBarSize;
            StripFooting.FlexureSpacing = StripFooting.ReinforcementLibrary.MaximumBarSpacing;
            StripFooting.LockedAnalysis = false;
        }

        /// <summary>
        /// Selects the US specification for bars. Apart from its trigger, it matches
        /// rdoMeshUS_Click.
        /// </summary>
        private void rdoRebarUS_Click(object sender, RoutedEventArgs e)
        {
            StripFooting.ReinforcementLibrary.ReinSpec = Reinforcement.Specification.US;
            StripFooting.LockedAnalysis = true;
            StripFooting.FlexureBarSize = StripFooting.ReinforcementLibrary.Sizes.MinimumBarSize;
            StripFooting.FlexureSpacing = StripFooting.ReinforcementLibrary.MaximumBarSpacing;
            StripFooting.LockedAnalysis = false;
        }

        /// <summary>
        /// Empties grdReinforcementSummaryBlock and puts a freshly built results grid in its
        /// top-left cell. Calling it again replaces the old table rather than stacking a second
        /// one.
        /// </summary>
        private void ReinforcementSummary()
        {
            Grid grd = this.grdReinforcementSummaryBlock;
            grd.Children.Clear();

            Grid grdResults = ReinforcmentSummaryResults();
            grdResults.SetValue(Grid.RowProperty, 0);
            grdResults.SetValue(Grid.ColumnProperty, 0);

            grd.Children.Add(grdResults);
        }

        /// <summary>
        /// Builds the reinforcement table: one header row, then one row per face and direction,
        /// each showing bar size, spacing, provided area, required area and a pass mark. The two
        /// Side rows appear only for thick slabs. As and AsReq are reused for each row in turn.
        /// </summary>
        private Grid ReinforcmentSummaryResults()
        {
            double As;
            double AsReq;

            Grid results = new Grid();
            results.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // Seven auto-sized columns, in order: location, type, bar size, spacing, provided
            // area, required area and check.
            for (int i = 0; i < 7; i++)
                results.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });

            int row = 0;
            Thickness thickness = new Thickness(5, 0, 5, 0);

            results.Children.Add(TextBlockConst("Location", thickness, row, 1, 0, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst("Type", thickness, row, 1, 1, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst("Bar Size", thickness, row, 1, 2, 1, TextAlignment.Center));
            // The header labels take their unit text from ProjectInfo, so they match the units
            // that the values below are converted into.
            results.Children.Add(TextBlockConst("Spacing (" + ProjectInfo.LengthSmall_Str + ")", thickness, row, 1, 3, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst("As (" + ProjectInfo.AreaSmall_Str + ")", thickness, row, 1, 4, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst("As Req. (" + ProjectInfo.AreaSmall_Str + ")", thickness, row, 1, 5, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst("Check", thickness, row, 1, 6, 1, TextAlignment.Center));
            row++;

            results.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            results.Children.Add(TextBlockConst("Bottom", thickness, row, 1, 0, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst("Longitudinal", thickness, row, 1, 1, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst(StripFooting.FlexureBarSize.ToString(), thickness, row, 1, 2, 1, TextAlignment.Center));
            // Spacing is held in inches and converted to ProjectInfo.LengthSmall only for display.
            results.Children.Add(TextBlockConst(StripFooting.FlexureSpacing.ToFormattedString(ProjectInfo.stringFormat, Units.Length.inch, ProjectInfo.LengthSmall), thickness, row, 1, 3, 1, TextAlignment.Center));
            
            // Provided area per 12 inches of width: the single-bar area times the number of bars
            // per foot. For example, a bar area of 0.2 in² at 6 in spacing gives 0.2 × 12 / 6 =
            // 0.4 in². A spacing of zero would make this division infinite.
            As = Reinforcement.AbstractReinforcement.Area(StripFooting.ReinforcementLibrary.ReinType, StripFooting.ReinforcementLibrary.ReinSpec, StripFooting.FlexureBarSize) * 12 / StripFooting.FlexureSpacing;
            results.Children.Add(TextBlockConst(As.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 4, 1, TextAlignment.Center));

            // The requirement for bottom longitudinal steel is built from both the flexure and the
            // shrinkage requirements through Max. Every other row uses the shrinkage requirement
            // alone.
            AsReq = StripFooting.FlexureAsRequired.Max(StripFooting.ShrinkageAsRequired);
            results.Children.Add(TextBlockConst(AsReq.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 5, 1, TextAlignment.Center));

            // The comparison is strict, so a provided area exactly equal to the requirement shows
            // a red ✗ and not a green ✓.
            if (AsReq < As)
                results.Children.Add(TextBlockConst("✓", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Green));
            else
                results.Children.Add(TextBlockConst("✗", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Red));

            row++;
            results.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            results.Children.Add(TextBlockConst("Bottom", thickness, row, 1, 0, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst("Transverse", thickness, row, 1, 1, 1, TextAlignment.Center));
            // The bottom transverse row uses the shrinkage bar size and spacing, not the flexure
            // values.
            results.Children.Add(TextBlockConst(StripFooting.ShrinkageBarSize.ToString(), thickness, row, 1, 2, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst(StripFooting.ShrinkageSpacing.ToFormattedString(ProjectInfo.stringFormat, Units.Length.inch, ProjectInfo.LengthSmall), thickness, row, 1, 3, 1, TextAlignment.Center));

            // The area is recomputed with the same bars-per-foot formula, this time from the
            // shrinkage bar and spacing.
            As = Reinforcement.AbstractReinforcement.Area(StripFooting.ReinforcementLibrary.ReinType, StripFooting.ReinforcementLibrary.ReinSpec, StripFooting.ShrinkageBarSize) * 12 / StripFooting.ShrinkageSpacing;
            results.Children.Add(TextBlockConst(As.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 4, 1, TextAlignment.Center));

            AsReq = StripFooting.ShrinkageAsRequired;
            results.Children.Add(TextBlockConst(AsReq.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 5, 1, TextAlignment.Center));

            if (AsReq < As)
                results.Children.Add(TextBlockConst("✓", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Green));
            else
                results.Children.Add(TextBlockConst("✗", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Red));

            // The top longitudinal and transverse rows repeat the shrinkage bar, spacing and
            // requirement. They differ from the bottom transverse row only in their labels.
            row++;
            results.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            results.Children.Add(TextBlockConst("Top", thickness, row, 1, 0, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst("Longitudinal", thickness, row, 1, 1, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst(StripFooting.ShrinkageBarSize.ToString(), thickness, row, 1, 2, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst(StripFooting.ShrinkageSpacing.ToFormattedString(ProjectInfo.stringFormat, Units.Length.inch, ProjectInfo.LengthSmall), thickness, row, 1, 3, 1, TextAlignment.Center));

            As = Reinforcement.AbstractReinforcement.Area(StripFooting.ReinforcementLibrary.ReinType, StripFooting.ReinforcementLibrary.ReinSpec, StripFooting.ShrinkageBarSize) * 12 / StripFooting.ShrinkageSpacing;
            results.Children.Add(TextBlockConst(As.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 4, 1, TextAlignment.Center));

            AsReq = StripFooting.ShrinkageAsRequired;
            results.Children.Add(TextBlockConst(AsReq.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 5, 1, TextAlignment.Center));

            if (AsReq < As)
                results.Children.Add(TextBlockConst("✓", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Green));
            else
                results.Children.Add(TextBlockConst("✗", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Red));

            row++;
            results.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            results.Children.Add(TextBlockConst("Top", thickness, row, 1, 0, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst("Transverse", thickness, row, 1, 1, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst(StripFooting.ShrinkageBarSize.ToString(), thickness, row, 1, 2, 1, TextAlignment.Center));
            results.Children.Add(TextBlockConst(StripFooting.ShrinkageSpacing.ToFormattedString(ProjectInfo.stringFormat, Units.Length.inch, ProjectInfo.LengthSmall), thickness, row, 1, 3, 1, TextAlignment.Center));

            As = Reinforcement.AbstractReinforcement.Area(StripFooting.ReinforcementLibrary.ReinType, StripFooting.ReinforcementLibrary.ReinSpec, StripFooting.ShrinkageBarSize) * 12 / StripFooting.ShrinkageSpacing;
            results.Children.Add(TextBlockConst(As.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 4, 1, TextAlignment.Center));

            AsReq = StripFooting.ShrinkageAsRequired;
            results.Children.Add(TextBlockConst(AsReq.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 5, 1, TextAlignment.Center));

            if (AsReq < As)
                results.Children.Add(TextBlockConst("✓", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Green));
            else
                results.Children.Add(TextBlockConst("✗", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Red));

            // Side rows are added only when SlabThickness is strictly greater than 36. A thickness
            // of exactly 36 gives a five-row table with no Side rows.
            if (StripFooting.SlabThickness > 36)
            {
                row++;
                results.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
                results.Children.Add(TextBlockConst("Side", thickness, row, 1, 0, 1, TextAlignment.Center));
                results.Children.Add(TextBlockConst("Longitudinal", thickness, row, 1, 1, 1, TextAlignment.Center));
                results.Children.Add(TextBlockConst(StripFooting.ShrinkageBarSize.ToString(), thickness, row, 1, 2, 1, TextAlignment.Center));
                results.Children.Add(TextBlockConst(StripFooting.ShrinkageSpacing.ToFormattedString(ProjectInfo.stringFormat, Units.Length.inch, ProjectInfo.LengthSmall), thickness, row, 1, 3, 1, TextAlignment.Center));

                As = Reinforcement.AbstractReinforcement.Area(StripFooting.ReinforcementLibrary.ReinType, StripFooting.ReinforcementLibrary.ReinSpec, StripFooting.ShrinkageBarSize) * 12 / StripFooting.ShrinkageSpacing;
                results.Children.Add(TextBlockConst(As.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 4, 1, TextAlignment.Center));

                AsReq = StripFooting.ShrinkageAsRequired;
                results.Children.Add(TextBlockConst(AsReq.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 5, 1, TextAlignment.Center));

                if (AsReq < As)
                    results.Children.Add(TextBlockConst("✓", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Green));
                else
                    results.Children.Add(TextBlockConst("✗", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Red));

                row++;
                results.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
                results.Children.Add(TextBlockConst("Side", thickness, row, 1, 0, 1, TextAlignment.Center));
                results.Children.Add(TextBlockConst("Transverse", thickness, row, 1, 1, 1, TextAlignment.Center));
                results.Children.Add(TextBlockConst(StripFooting.ShrinkageBarSize.ToString(), thickness, row, 1, 2, 1, TextAlignment.Center));
                results.Children.Add(TextBlockConst(StripFooting.ShrinkageSpacing.ToFormattedString(ProjectInfo.stringFormat, Units.Length.inch, ProjectInfo.LengthSmall), thickness, row, 1, 3, 1, TextAlignment.Center));

                As = Reinforcement.AbstractReinforcement.Area(StripFooting.ReinforcementLibrary.ReinType, StripFooting.ReinforcementLibrary.ReinSpec, StripFooting.ShrinkageBarSize) * 12 / StripFooting.ShrinkageSpacing;
                results.Children.Add(TextBlockConst(As.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 4, 1, TextAlignment.Center));

                AsReq = StripFooting.ShrinkageAsRequired;
                results.Children.Add(TextBlockConst(AsReq.ToFormattedString(ProjectInfo.stringFormat, Units.Area.in2, ProjectInfo.AreaSmall), thickness, row, 1, 5, 1, TextAlignment.Center));

                if (AsReq < As)
                    results.Children.Add(TextBlockConst("✓", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Green));
                else
                    results.Children.Add(TextBlockConst("✗", thickness, row, 1, 6, 1, TextAlignment.Center, Brushes.Red));
            }
            
            // These three borders take their extent from the final row value, so they grow to
            // include the Side rows when those rows were added.
            results.Children.Add(BorderConst(0.5, 0, row + 1, 0, 7, Brushes.Black));
            results.Children.Add(BorderConst(0.5, 0, 1, 0, 7, Brushes.Black));
            results.Children.Add(BorderConst(0.5, 1, row, 0, 7, Brushes.Black));

            return results;
        }

        /// <summary>
        /// Marks the summary tree as passing. The last character of each affected header is dropped
        /// and replaced with ✓. Every header touched must be a non-empty string, because the cast
        /// or the Substring call throws otherwise.
        /// </summary>
        private void ResetSummary()
        {
            tviHeader.Foreground = Brushes.Green;
            tviHeader.Header = ((string)tviHeader.Header).Substring(0, ((string)tviHeader.Header).Length - 1);
            tviHeader.Header += "✓";
            // The children of tviHeader are only recoloured black. Their text, including any
            // trailing mark, is left unchanged.
            foreach (MyTreeViewItem item in GetChildren(tviHeader))
            {
                item.Foreground = Brushes.Black;   
            }

            tviFactoredResult.Foreground = Brushes.Green;
            tviFactoredResult.Header = ((string)tviFactoredResult.Header).Substring(0, ((string)tviFactoredResult.Header).Length - 1);
            tviFactoredResult.Header += "✓";
            // The children of tviFactoredResult get the same treatment as their parent: they turn
            // green and their last character is replaced with ✓.
            foreach (MyTreeViewItem item in GetChildren(tviFactoredResult))
            {
                item.Foreground = Brushes.Green;
                item.Header = ((string)item.Header).Substring(0, ((string)item.Header).Length - 1);
                item.Header += "✓";
            }
        }

        /// <summary>
        /// Fills ResistanceFactorBlock with a header row and five rows of resistance factors from
        /// StripFooting. Children.Clear removes the previous cells first, so repeated calls do not
        /// overlay old values.
        /// </summary>
        private void ResistanceFactors()
        {
            Grid grd = ResistanceFactorBlock;
            grd.Children.Clear();

            for (int i = 0; i < 6; i++)
            {
                grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            }
            for (int j = 0; j < 3; j++)
            {
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
            }

            // Light gray bands sit behind rows 1 and 3 across the first two columns. They are
            // added before the text blocks, so the text draws on top of them.
            Border borderHeader = new Border();
            borderHeader.SetValue(Grid.RowProperty, 1);
            borderHeader.SetValue(Grid.ColumnProperty, 0);
            borderHeader.SetValue(Grid.ColumnSpanProperty, 2);
            borderHeader.Background = Brushes.LightGray;
            grd.Children.Add(borderHeader);

            borderHeader = new Border();
            borderHeader.SetValue(Grid.RowProperty, 3);
            borderHeader.SetValue(Grid.ColumnProperty, 0);
            borderHeader.SetValue(Grid.ColumnSpanProperty, 2);
            borderHeader.Background = Brushes.LightGray;
            grd.Children.Add(borderHeader);

            Thickness thickness = new Thickness(5, 0, 5, 0);

            grd.Children.Add(TextBlockConst("Resistance Factor (Φ)", thickness, 0, 1, 0, 1, TextAlignment.Center));
            grd.Children.Add(TextBlockConst("Value", thickness, 0, 1, 1, 1, TextAlignment.Center));

            grd.Children.Add(TextBlockConst("Soil Bearing", thickness, 1, 1, 0, 1, TextAlignment.Center));
            // Each factor is formatted with ProjectInfo.stringFormat, the same format string the
            // reinforcement summary uses.
            grd.Children.Add(TextBlockConst(StripFooting.phiSoilBearing.ToString(ProjectInfo.stringFormat), thickness, 1, 1, 1, 1, TextAlignment.Center));

            grd.Children.Add(TextBlockConst("Sliding", thickness, 2, 1, 0, 1, TextAlignment.Center));
            grd.Children.Add(TextBlockConst(StripFooting.phiSliding.ToString(ProjectInfo.stringFormat), thickness, 2, 1, 1, 1, TextAlignment.Center));

            grd.Children.Add(TextBlockConst("Moment", thickness, 3, 1, 0, 1, TextAlignment.Center));
            grd.Children.Add(TextBlockConst(StripFooting.phiMoment.ToString(ProjectInfo.stringFormat), thickness, 3, 1, 1, 1, TextAlignment.Center));

            grd.Children.Add(TextBlockConst("Shear", thickness, 4, 1, 0, 1, TextAlignment.Center));
            grd.Children.Add(TextBlockConst(StripFooting.phiShear.ToString(ProjectInfo.stringFormat), thickness, 4, 1, 1, 1, TextAlignment.Center));

            grd.Children.Add(TextBlockConst("Conc. Bearing", thickness, 5, 1, 0, 1, TextAlignment.Center));
            grd.Children.Add(TextBlockConst(StripFooting.phiConcreteBearing.ToString(ProjectInfo.stringFormat), thickness, 5, 1, 1, 1, TextAlignment.Center));

            // The borders outline the two-column table and separate its header row.
            grd.Children.Add(BorderConst(1.0, 0, 6, 0, 2));
            grd.Children.Add(BorderConst(0.5, 0, 6, 0, 1));
            grd.Children.Add(BorderConst(0.5, 0, 6, 1, 1));
            grd.Children.Add(BorderConst(0.5, 0, 1, 0, 2));
            grd.Children.Add(BorderConst(0.5, 1, 5, 0, 2));
        }

        /// <summary>
        /// Save As is always enabled. The handler does not check the state of the model.
        /// </summary>
        private void SaveAsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Asks for a .stf path, starting in the user's Personal folder, and writes a binary file
        /// holding ProjectInfo followed by StripFooting. If the dialog is cancelled, nothing is
        /// written.
        /// </summary>
        private void SaveAsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Strip Footing|*.stf";
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // ShowDialog returns a bool?, so comparing with true treats both false and null as a
            // cancel.
            if (dlg.ShowDialog() == true)
            {
                // For an empty file name, a warning is shown and the method calls itself to show
                // the dialog again. The return stops the outer call from going on with the empty
                // name.
                if (dlg.FileName == "")
                {
                    MessageBox.Show("Must enter a file name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    SaveAsCommand_Executed(sender, e);
                    return;
                }

                // FileMode.Create overwrites an existing file of the same name. Its old content is
                // gone as soon as the stream opens.
                FileStream fs = new FileStream(dlg.FileName, FileMode.Create);
                BinaryFormatter formatter = new BinaryFormatter();

                try
                {
                    // The two objects are written one after the other into the same stream. Code
                    // that reads the file must deserialize them in this same order: ProjectInfo
                    // first, then StripFooting.
                    formatter.Serialize(fs, ProjectInfo);
                    formatter.Serialize(fs, StripFooting);
                }
                catch (SerializationException ex)
                {
                    // The user sees the reason, and then the exception is rethrown to the caller.
                    // If the first object was written, the file can keep that partial content.
                    MessageBox.Show("Failed to serialize. Reason: " + ex.Message);
                    throw;
                }
                finally
                {
                    // The stream is closed on success and also when the exception is rethrown, so
                    // the file handle is released either way.
                    fs.Close();
                }
            }
        }

        private void SaveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Save delegates to Save As, so every save prompts for a file name.
        /// </summary>
        private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SaveAsCommand_Executed(sender, e);
        }

        /// <summary>
        /// Opens the size and spacing editor as a modal dialog. It works on a deep copy of the
        /// footing's reinforcement library, so cancelling leaves StripFooting's library untouched.
        /// </summary>
        private void ShowReinLib(object sender, RoutedEventArgs e)
        {
            winSizeSpacing wnd = new winSizeSpacing(StripFooting.ReinforcementLibrary.DeepCopy());
            // Lets a WPF window opened from Windows Forms hosting code receive keyboard input
            // through ElementHost interop.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(wnd);
            
            if (wnd.ShowDialog() == true)
            {
                // Only on acceptance does the footing take the dialog's library object, in place
                // of its previous one.
                StripFooting.ReinforcementLibrary = wnd.ReinforcementLibrary;
            }
        }
    }
}
