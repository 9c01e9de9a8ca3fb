/*
 * Builds parts of a WPF strip-footing report window. Loaded handlers for the tree-view items each
 * store one of the window's named elements, or null, in the item's block property; the header item
 * also passes itself to AddToTreeItemAndChildren. SlidingResults and SoilBearingResults turn a
 * dictionary of per-combination StripFooting.SF_Results into Grids: a striped table with one row
 * per combination, a totals row, and a nested formula grid with the derived sliding or bearing
 * check. Their optional ratio argument decides whether a ratio is shown and whether a failing
 * check marks tviFSliding or tviFSoilBearingPressure, and every MyTreeViewItem above it, red with
 * a trailing ✗. TextBlockConst creates every text cell.
 */
using Renledex.Foundation;
using Renledex.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Renledex
{
    public partial class winStripFooting : Window
        , ITextReport
    {
        #region Title

        /// <summary>
        /// Every Loaded handler here uses an as-cast, so a sender that is not a MyTreeViewItem
        /// becomes null and the property access throws NullReferenceException. This one assigns
        /// block before calling AddToTreeItemAndChildren, so the item already carries secHeader
        /// when that call runs.
        /// </summary>
        private void tviHeader_Loaded_1(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.secHeader;
            AddToTreeItemAndChildren(sender as MyTreeViewItem);
        }
        private void tviSoilProperties_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.PhysicalDimensionBlock;
        }
        private void tviReinforcementProperties_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.SoilPropertyBlock;
        }
        private void tviConcreteProperties_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.SoilPropertyBlock;
        }
        private void tviResistanceFactors_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.LoadFactorBlock;
        }
        private void tviLoads_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.LoadInputsBlock;
        }
        private void tviLoadFactors_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.LoadingHeaderBlock;
        }
        private void tviPhysicalDimesnions_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.PhysicalDimensionBlock;
        }
        private void tviMatProps_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.secInputs;
        }
        private void tviLoadingAndResistance_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.LoadingHeaderBlock;
        }
        private void tviUnfactoredResult_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.secUnfactoredLoadResults;
        }
        private void tviUFSoilBearingPressure_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.UFBearingBlock;
        }
        private void tviUFEccentricity_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.UFEccentricityBlock;
        }
        private void tviUFSliding_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.UFSlidingBlock;
        }
        private void tviUFLeftShear_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.UFLeftShearBlock;
        }
        private void tviUFRightShear_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.UFRightShearBlock;
        }
        private void tviUFLeftMoment_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.UFLeftMomentBlock;
        }
        private void tviUFRightMoment_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.UFRightMomentBlock;
        }
        private void tviFSoilBearingPressure_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.FactoredBearingBlock;
        }
        private void tviFEccentricity_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.FactoredEccentricityBlock;
        }
        private void tviFSliding_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.FactoredSlidingBlock;
        }
        private void tviFConcreteBearing_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.FactoredBearingBlock;
        }
        /// <summary>
        /// This item and tviUFTwoWayShear are given no block: both handlers store null.
        /// </summary>
        private void tviUFConcreteBearing_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = null;
        }
        private void tviUFTwoWayShear_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = null;
        }
        private void tviFRightShear_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.RightShearSectionBlock;
        }
        private void tviFLeftShear_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.LeftShearSectionBlock;
        }
        private void tviFRightMoment_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.RightMomentSectionBlock;
        }
        private void tviFLeftMoment_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.LeftMomentSectionBlock;
        }
        private void tviFactoredResult_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.secFactoredLoadResults;
        }
        private void tviCriticalSectionsSummary_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.CriticalSectionsBlock;
        }
        private void tviFTwoWayShear_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MyTreeViewItem).block = this.FactoredTwoWayShearBlock;
        }

        #endregion Title

        #region Inputs

        #endregion Inputs

        #region Results

        /// <summary>
        /// Lays out the sliding check for a set of load combinations. Each entry's key labels a
        /// row, and its SlidingForce and BearingForce are shown and summed into X_Force and
        /// Y_Force. The formula grid then reports |X_Force| as the sliding force and the resistance
        /// from |Y_Force|. With ratio false (the default) only those two lines appear. With null
        /// the ratio is added without a verdict, and with true a ✓/✗ verdict is added and the tree
        /// is marked on failure. The type argument is not read here.
        /// </summary>
        private Grid SlidingResults(Dictionary<string, Foundation.StripFooting.SF_Results> combo, SoilType type, bool? ratio = false)
        {
            var g = new Grid();
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            for (int i = 0; i < 3; i++)
                g.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Auto) });

            var row = 0; var marg = new Thickness(5, 0, 5, 0);
            g.Children.Add(TextBlockConst("Load", marg, row, 1, 0, 1, TextAlignment.Center));
            g.Children.Add(TextBlockConst("Horizontal Force (" + ProjectInfo.ForceLarge_Str + ")", marg, row, 1, 1, 1, TextAlignment.Center));
            g.Children.Add(TextBlockConst("Vertical Force (" + ProjectInfo.ForceLarge_Str + ")", marg, row, 1, 2, 1, TextAlignment.Center));
            g.Children.Add(BorderConst(0.5, 0, 1, 0, 3));

            Border b;
            var X_Force = 0.0; var Y_Force = 0.0;
            foreach (var item in combo)
            {
                // row is bumped before use, so with three combinations the entries land in rows 1,
                // 2 and 3 and only row 2 gets the light-gray band. The band is added before that
                // row's text so it is drawn underneath it.
                row++;
                if (row % 2 == 0)
                {
                    b = new Border();
                    b.SetValue(Grid.RowProperty, row);
                    b.SetValue(Grid.ColumnProperty, 0);
                    b.SetValue(Grid.ColumnSpanProperty, 3);
                    b.Background = Brushes.LightGray;
                    g.Children.Add(b);
                }

                // One Auto row definition per entry keeps RowDefinitions in step with row. An
                // empty dictionary adds none, the totals then sit directly under the header row,
                // and both totals stay 0.0.
                g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
                g.Children.Add(TextBlockConst(item.Key, marg, row, 1, 0, 1, TextAlignment.Center));
                g.Children.Add(TextBlockConst(item.Value.SlidingForce.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, ""), marg, row, 1, 1, 1, TextAlignment.Center));
                g.Children.Add(TextBlockConst(item.Value.BearingForce.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, ""), marg, row, 1, 2, 1, TextAlignment.Center));

                X_Force += item.Value.SlidingForce;
                Y_Force += item.Value.BearingForce;
            }

            g.Children.Add(BorderConst(0.5, 1, row, 0, 3));
            g.Children.Add(BorderConst(0.5, 1, row, 0, 1));
            g.Children.Add(BorderConst(0.5, 1, row, 1, 2));
            g.Children.Add(BorderConst(1, 0, row + 1, 0, 3));
            // With n entries the totals go in row n+1 and the blank spacer in row n+2. grdFormula
            // is also given row n+2, because its row is set before the later increment.
            row += 1;
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            g.Children.Add(TextBlockConst(X_Force.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, ""), marg, row, 1, 1, 1, TextAlignment.Center));
            g.Children.Add(TextBlockConst(Y_Force.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, ""), marg, row, 1, 2, 1, TextAlignment.Center));

            row++;
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            // A single space gives the Auto-height spacer row the height of one text line.
            g.Children.Add(TextBlockConst(" ", marg, row, 1, 2, 1, TextAlignment.Center));

            var m = Y_Force / X_Force;
            var e = -StripFooting.SlabWidth.IN_FT() / 2 + m;

            // Two rows by four columns. The force and resistance lines span columns 0–2 in rows 0
            // and 1, and the ratio text sits in column 3, spanning both rows.
            var grdFormula = new Grid();
            grdFormula.SetValue(Grid.RowProperty, row);
            grdFormula.SetValue(Grid.ColumnProperty, 0);
            grdFormula.SetValue(Grid.ColumnSpanProperty, 3);

            for (int i = 0; i < 2; i++)
                grdFormula.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            for (int i = 0; i < 4; i++)
                grdFormula.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Auto) });
            row++;
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            // The absolute value is shown, so a negative total reads as positive.
            grdFormula.Children.Add(TextBlockConst("Sliding Force = " + System.Math.Abs(X_Force).ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, "") + " " + ProjectInfo.ForceLarge_Str,
                                            marg, 0, 1, 0, 3, TextAlignment.Left));
            // Resistance is phiSliding * tan(friction) * |vertical total|. System.Math.Tan works in
            // radians, so SlidingInterfaceFriction must be in radians.
            grdFormula.Children.Add(TextBlockConst("Sliding Resistance = " + (StripFooting.phiSliding * System.Math.Tan(StripFooting.SlidingInterfaceFriction) * System.Math.Abs(Y_Force)).ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, "") + " " + ProjectInfo.ForceLarge_Str,
                                            marg, 1, 1, 0, 3, TextAlignment.Left));

            if (ratio == null)
            {
                // The ratio is taken in absolute value. Example: phiSliding 0.8, tan(friction)
                // 0.5, Y_Force −100 and X_Force 20 give |0.8·0.5·−5| = 2.0, shown as "= " plus 2.0
                // in stringFormat. A zero X_Force makes the quotient infinite or NaN; neither is
                // below 1000000.0, so the text stays ">> 1.0".
                var slideRatio = System.Math.Abs(StripFooting.phiSliding * System.Math.Tan(StripFooting.SlidingInterfaceFriction) * Y_Force / X_Force);
                string stringRatio = ">> 1.0";
                if (slideRatio < 1000000.0) stringRatio = "= " + slideRatio.ToString(ProjectInfo.stringFormat);

                var sTB = TextBlockConst("Sliding Ratio " + stringRatio, new Thickness(20, 0, 0, 0), 0, 2, 3, 1, TextAlignment.Center);
                sTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                grdFormula.Children.Add(sTB);
            }
            else if (ratio.Value)
            {
                // Same ratio as above, but with a verdict. Only a ratio strictly above 1.0 passes,
                // so exactly 1.0, any smaller value, or NaN is painted red. An infinite ratio from
                // a zero X_Force passes.
                var slideRatio = System.Math.Abs(StripFooting.phiSliding * System.Math.Tan(StripFooting.SlidingInterfaceFriction) * Y_Force / X_Force);
                string stringRes = "✗", stringRatio = ">> 1.0";
                var c = Brushes.Red;

                if (slideRatio > 1.0)
                {
                    stringRes = "✓";
                    c = Brushes.Green;
                }
                else
                { // Color the error TreeVieItem to red
                    // Each marked header loses its last character and gains ✗, so the header text
                    // must already end in a one-character mark. A header that is not a string, or
                    // is empty, throws. Building the report again replaces the mark instead of
                    // stacking marks.
                    var tvi = this.tviFSliding;
                    tvi.Foreground = Brushes.Red;

                    tvi.Header = (tvi.Header as string).Substring(0, (tvi.Header as string).Length - 1);
                    tvi.Header = tvi.Header + "✗";

                    // Walks up through every MyTreeViewItem ancestor and marks each one the same
                    // way. The loop stops at the first parent that is not a MyTreeViewItem.
                    while (tvi.Parent != null && tvi.Parent is MyTreeViewItem)
                    {
                        tvi = tvi.Parent as MyTreeViewItem;
                        tvi.Foreground = Brushes.Red;

                        tvi.Header = (tvi.Header as string).Substring(0, (tvi.Header as string).Length - 1);
                        tvi.Header = tvi.Header + "✗";
                    }
                }
                // The verdict is decided before this substitution, so a ratio of a million or more
                // still gets ✓ even though only ">> 1.0" is printed.
                if (slideRatio < 1000000.0) stringRatio = "= " + slideRatio.ToString(ProjectInfo.stringFormat);

                var sTB = TextBlockConst("Sliding Ratio " + stringRatio, new Thickness(20, 0, 0, 0), 0, 2, 3, 1, TextAlignment.Center);
                // The ✓ or ✗ goes in its own Run, so only the mark takes the green or red brush
                // while the label Run stays black.
                sTB.Inlines.Add(new Run(stringRes) { Foreground = c });
                sTB.FontWeight = FontWeights.Heavy;
                sTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                grdFormula.Children.Add(sTB);
            }

            g.Children.Add(grdFormula);

            return g;
        }

        /// <summary>
        /// Lays out the soil-bearing check. For each entry it shows BearingForce and
        /// OverturningMoment, summing the moments into X_Force and the forces into Y_Force. It then
        /// derives the reaction location and the eccentricity, and through
        /// Foundation.StripFooting.BearingPressure, with the given soil type, the start and end
        /// distances and pressures. ratio works as in SlidingResults: false omits the
        /// bearing-strength line and the ratio, null adds both, and true also adds a ✓/✗ verdict
        /// and marks tviFSoilBearingPressure and its ancestors on failure.
        /// </summary>
        private Grid SoilBearingResults(Dictionary<string, Foundation.StripFooting.SF_Results> combo, SoilType type, bool? ratio = false)
        {
            var g = new Grid();
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            for (int i = 0; i < 3; i++)
                g.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Auto) });

            var row = 0; var marg = new Thickness(5, 0, 5, 0);
            g.Children.Add(TextBlockConst("Load", marg, row, 1, 0, 1, TextAlignment.Center));
            g.Children.Add(TextBlockConst("Reaction (" + ProjectInfo.ForceLarge_Str + ")", marg, row, 1, 1, 1, TextAlignment.Center));
            g.Children.Add(TextBlockConst("Overturning Moment (" + ProjectInfo.MomentLarge_Str + ")", marg, row, 1, 2, 1, TextAlignment.Center));
            g.Children.Add(BorderConst(0.5, 0, 1, 0, 3));

            Border b;
            var X_Force = 0.0; var Y_Force = 0.0;
            // Rows and shading follow the sliding table's layout. Here X_Force collects moments,
            // not forces.
            foreach (var item in combo)
            {
                row++;
                if (row % 2 == 0)
                {
                    b = new Border();
                    b.SetValue(Grid.RowProperty, row);
                    b.SetValue(Grid.ColumnProperty, 0);
                    b.SetValue(Grid.ColumnSpanProperty, 3);
                    b.Background = Brushes.LightGray;
                    g.Children.Add(b);
                }

                g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
                g.Children.Add(TextBlockConst(item.Key, marg, row, 1, 0, 1, TextAlignment.Center));
                g.Children.Add(TextBlockConst(item.Value.BearingForce.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, ""), marg, row, 1, 1, 1, TextAlignment.Center));
                g.Children.Add(TextBlockConst(item.Value.OverturningMoment.ToFormattedString(ProjectInfo.stringFormat, Units.Moment.kip_ft, ProjectInfo.MomentLarge, ""), marg, row, 1, 2, 1, TextAlignment.Center));

                X_Force += item.Value.OverturningMoment;
                Y_Force += item.Value.BearingForce;
            }

            g.Children.Add(BorderConst(0.5, 1, row, 0, 3));
            g.Children.Add(BorderConst(0.5, 1, row, 0, 1));
            g.Children.Add(BorderConst(0.5, 1, row, 1, 2));
            g.Children.Add(BorderConst(1, 0, row + 1, 0, 3));
            row += 1;
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            // The force total goes in column 1 and the moment total in column 2, matching the
            // headers rather than the order of the variable names.
            g.Children.Add(TextBlockConst(Y_Force.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, ""), marg, row, 1, 1, 1, TextAlignment.Center));
            g.Children.Add(TextBlockConst(X_Force.ToFormattedString(ProjectInfo.stringFormat, Units.Moment.kip_ft, ProjectInfo.MomentLarge, ""), marg, row, 1, 2, 1, TextAlignment.Center));

            row++;
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            g.Children.Add(TextBlockConst(" ", marg, row, 1, 2, 1, TextAlignment.Center));

            // m is total moment over total force and is displayed in feet. Example: −300 kip-ft
            // over −100 kip gives m = 3.0; if SlabWidth.IN_FT() returns 4.0, e = 3.0 − 2.0 = 1.0.
            // A zero force total makes m infinite or NaN.
            var m = X_Force / Y_Force;
            var e = -StripFooting.SlabWidth.IN_FT() / 2 + m;

            // Eccentricity Calculation
            var grdFormula = new Grid();
            grdFormula.SetValue(Grid.RowProperty, row);
            grdFormula.SetValue(Grid.ColumnProperty, 0);
            grdFormula.SetValue(Grid.ColumnSpanProperty, 3);

            // Six rows: 0 reaction location, 1 eccentricity, 2 bearing strength (filled only when
            // ratio is null or true), 3 table header, 4 Start, 5 End. Column 3 takes the ratio
            // text beside row 4.
            for (int i = 0; i < 6; i++)
                grdFormula.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            for (int i = 0; i < 4; i++)
                grdFormula.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Auto) });
            row++;
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            // Both operands are shown negated; the signs cancel, so the displayed quotient equals
            // m.
            grdFormula.Children.Add(TextBlockConst("Reaction location at " + (-X_Force).ToFormattedString(_projectInfo.stringFormat, Units.Moment.kip_ft, ProjectInfo.MomentLarge, "") +
                                                    " / " + (-Y_Force).ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, "") +
                                                    " = " + m.ToFormattedString(ProjectInfo.stringFormat, Units.Length.feet, ProjectInfo.LengthLarge, "") + " " + ProjectInfo.LengthLarge_Str,
                                            marg, 0, 1, 0, 3, TextAlignment.Left));
            grdFormula.Children.Add(TextBlockConst("Eccentricity = (" + m.ToFormattedString(ProjectInfo.stringFormat, Units.Length.feet, ProjectInfo.LengthLarge, "") + " - " +
                                                    StripFooting.SlabWidth.ToFormattedString(ProjectInfo.stringFormat, Units.Length.inches, ProjectInfo.LengthLarge, "") + " / 2.0) = " +
                                                    e.ToFormattedString(ProjectInfo.stringFormat, Units.Length.feet, ProjectInfo.LengthLarge, "") + " " + ProjectInfo.LengthLarge_Str,
                                            marg, 1, 1, 0, 3, TextAlignment.Left));
            // The four outputs start at 0.0 because ref arguments must be definitely assigned
            // before the call. Their values after BearingPressure returns fill the Start row (l,
            // max) and the End row (r, min).
            double max = 0.0, min = 0.0, l = 0.0, r = 0.0;
            Foundation.StripFooting.BearingPressure(Y_Force, e, StripFooting.SlabWidth.IN_FT(), type, ref max, ref min, ref l, ref r);

            grdFormula.Children.Add(TextBlockConst("Location", marg, 3, 1, 0, 1, TextAlignment.Center));
            grdFormula.Children.Add(TextBlockConst("Distance (" + ProjectInfo.LengthLarge_Str + ")", marg, 3, 1, 1, 1, TextAlignment.Center));
            grdFormula.Children.Add(TextBlockConst("Magnitude (" + ProjectInfo.PressureLarge_Str + ")", marg, 3, 1, 2, 1, TextAlignment.Center));

            // Added before the text cells that follow, so it sits underneath any of them it
            // overlaps.
            var b1 = BorderConst(0.0, 4, 1, 0, 3);
            b1.Background = Brushes.LightGray;
            grdFormula.Children.Add(b1);

            grdFormula.Children.Add(TextBlockConst("Start", marg, 4, 1, 0, 1, TextAlignment.Center));
            grdFormula.Children.Add(TextBlockConst(l.ToFormattedString(ProjectInfo.stringFormat, Units.Length.feet, ProjectInfo.LengthLarge, ""), marg, 4, 1, 1, 1, TextAlignment.Center));
            grdFormula.Children.Add(TextBlockConst(max.ToFormattedString(ProjectInfo.stringFormat, Units.Pressure.KSF, ProjectInfo.PressureLarge, ""), marg, 4, 1, 2, 1, TextAlignment.Center));

            grdFormula.Children.Add(TextBlockConst("End", marg, 5, 1, 0, 1, TextAlignment.Center));
            grdFormula.Children.Add(TextBlockConst(r.ToFormattedString(ProjectInfo.stringFormat, Units.Length.feet, ProjectInfo.LengthLarge, ""), marg, 5, 1, 1, 1, TextAlignment.Center));
            grdFormula.Children.Add(TextBlockConst(min.ToFormattedString(ProjectInfo.stringFormat, Units.Pressure.KSF, ProjectInfo.PressureLarge, ""), marg, 5, 1, 2, 1, TextAlignment.Center));

            grdFormula.Children.Add(BorderConst(0.5, 3, 3, 0, 1));
            grdFormula.Children.Add(BorderConst(0.5, 3, 3, 1, 2));
            grdFormula.Children.Add(BorderConst(0.5, 3, 1, 0, 3));
            grdFormula.Children.Add(BorderConst(1, 3, 3, 0, 3));

            if (ratio == null)
            {
                grdFormula.Children.Add(TextBlockConst("Max Bearing Pressure = " + StripFooting.BearingStrength.ToFormattedString(ProjectInfo.stringFormat, Units.Pressure.KSF, ProjectInfo.PressureLarge, "") +
                                                    " " + ProjectInfo.PressureLarge_Str,
                                            marg, 2, 1, 0, 3, TextAlignment.Left));
                // Capacity over demand, in absolute value. Example: phiSoilBearing 0.5 and
                // BearingStrength 4.0 over an AbsMax result of 1.6 give 1.25. A zero divisor gives
                // infinity, which shows as ">> 1.0".
                var p_ratio = System.Math.Abs(StripFooting.phiSoilBearing * StripFooting.BearingStrength / DoubleExtensionMethods.AbsMax(min, max));
                string stringRatio = ">> 1.0";
                if (p_ratio < 1000000.0) stringRatio = "= " + p_ratio.ToString(ProjectInfo.stringFormat);

                var sTB = TextBlockConst("Bearing Ratio " + stringRatio, new Thickness(20, 0, 0, 0), 4, 1, 3, 1, TextAlignment.Center);
                sTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                grdFormula.Children.Add(sTB);
            }
            else if (ratio.Value)
            {
                grdFormula.Children.Add(TextBlockConst("Max Bearing Pressure = " + StripFooting.BearingStrength.ToFormattedString(ProjectInfo.stringFormat, Units.Pressure.KSF, ProjectInfo.PressureLarge, "") +
                                                    " " + ProjectInfo.PressureLarge_Str,
                                            marg, 2, 1, 0, 3, TextAlignment.Left));

                // Passes only when the ratio is strictly above 1.0. The 1.25 example gets a green
                // ✓, while 1.0 or less, or NaN, gets a red ✗ and marks the tree.
                var p_ratio = System.Math.Abs(StripFooting.phiSoilBearing * StripFooting.BearingStrength / DoubleExtensionMethods.AbsMax(min, max));
                string stringRes = "✗", stringRatio = ">> 1.0";
                var c = Brushes.Red;

                if (p_ratio > 1.0)
                {
                    stringRes = "✓";
                    c = Brushes.Green;
                }
                else
                { // Color the error TreeVieItem to red
                    // Same header marking as in SlidingResults, starting from the bearing item.
                    // The same rule holds that every header on the way up must be a non-empty
                    // string ending in a one-character mark.
                    var tvi = this.tviFSoilBearingPressure;
                    tvi.Foreground = Brushes.Red;

                    tvi.Header = (tvi.Header as string).Substring(0, (tvi.Header as string).Length - 1);
                    tvi.Header = tvi.Header + "✗";

                    while (tvi.Parent != null && tvi.Parent is MyTreeViewItem)
                    {
                        tvi = tvi.Parent as MyTreeViewItem;
                        tvi.Foreground = Brushes.Red;

                        tvi.Header = (tvi.Header as string).Substring(0, (tvi.Header as string).Length - 1);
                        tvi.Header = tvi.Header + "✗";
                    }
                }
                if (p_ratio < 1000000.0) stringRatio = "= " + p_ratio.ToString(ProjectInfo.stringFormat);

                var sTB = TextBlockConst("Bearing Ratio " + stringRatio, new Thickness(20, 0, 0, 0), 4, 1, 3, 1, TextAlignment.Center);
                sTB.Inlines.Add(new Run(stringRes) { Foreground = c });
                sTB.FontWeight = FontWeights.Heavy;
                sTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                grdFormula.Children.Add(sTB);
            }

            g.Children.Add(grdFormula);

            return g;
        }

        /// <summary>
        /// Creates a text cell for a Grid. The text is wrapped in a Run with the given brush, or
        /// Black when color is null. The row, row span, column and column span are set as Grid
        /// attached properties, which only take effect once the caller adds the block to a Grid's
        /// Children. The defaults give column 0, span 1 and left alignment.
        /// </summary>
        private TextBlock TextBlockConst(string run, Thickness margins, int row, int rowSpan, int col = 0, int columnSpan = 1, TextAlignment alignment = TextAlignment.Left, Brush color = null)
        {
            if (color == null) color = Brushes.Black;
            TextBlock t = new TextBlock(new Run(run) { Foreground = color });
            t.Margin = margins;
            t.SetValue(Grid.RowProperty, row);
            t.SetValue(Grid.RowSpanProperty, rowSpan);
            t.SetValue(Grid.ColumnProperty, col);
            t.SetValue(Grid.ColumnSpanProperty, columnSpan);
            t.TextAlignment = alignment;
            return t;
        }

        #endregion Results
    }
}
