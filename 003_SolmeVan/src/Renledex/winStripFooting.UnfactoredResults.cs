/*
 * Builds the result panels of a strip footing window, mostly for unfactored results. Each
 * Unfactored* method clears a named container grid, asks a shared builder for a fresh results grid
 * from StripFooting.UnfactoredResults, pins it at row 0, column 0 and adds it. TwoWayShearResults
 * lays out βc, Vn, Φ, Vr and Vu and, depending on its ratio flag, adds a ratio heading and may
 * flag the tree view on failure. UpdateTextBoxes refreshes the controlling load cases, rebinds the
 * loads list and rebuilds the panels, while Window_Loaded sets up the inputs, runs the analysis
 * and refreshes the report and view.
 */
#pragma warning disable CS0108 // member hides inherited member; missing new keyword
using devDept.Eyeshot;
using devDept.Eyeshot.Labels;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Renledex.Controls;
using Renledex.Foundation;
using Renledex.Force;
using Renledex.Interfaces;
using Renledex.Section;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;
using Grid = System.Windows.Controls.Grid;
namespace Renledex
{
	public partial class winStripFooting : Window, ITextReport
	{
		/// <summary>
		/// The nullable ratio flag has three modes: false (the default) shows only the five values,
		/// null adds a plain ratio heading, and true adds a heading with a coloured tick or cross
		/// and marks the tree on failure.
		/// </summary>
		private Grid TwoWayShearResults(Section.RCSection Section, Boolean? ratio = false)
		{

			Grid grd = new Grid();
			// The grid starts with one auto row, and each value after the first appends another,
			// giving five auto-sized rows in total.
			grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

			// Two auto-width columns are added.
			for (int irow = 0; irow < 2; irow++)
				grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });


			Int32 _row = 0;
			Thickness thk = new Thickness(5, 0, 5, 0);

			grd.Children.Add(TextBlockConst("βc: " + StripFooting.BetaC.ToString(), thk, _row, 1, 0, 1, TextAlignment.Left));
			_row++;
			grd.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });


			// Vn comes from the section's two-way shear capacity for the project spec with βc,
			// formatted in the project's large force unit with its label appended.
			grd.Children.Add(TextBlockConst("Vn: " + Section.TwoWayShearCapacity(ProjectInfo.Spec, true, StripFooting.BetaC).ToFormattedString(ProjectInfo.stringFormat, Units.Force.Kip, ProjectInfo.ForceLarge) + " " + ProjectInfo.ForceLarge_Str, thk, _row, 1, 0, 1, TextAlignment.Left));
			_row++;
			grd.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });


			grd.Children.Add(TextBlockConst("Φ: " + StripFooting.phiShear.ToString(), thk, _row, 1, 0, 1, TextAlignment.Left));
			_row++;
			grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			// Vr is recomputed as Φ times Vn rather than reused; for example Φ 0.75 and Vn 200
			// give Vr 150.
			grd.Children.Add(TextBlockConst("Vr: " + (StripFooting.phiShear * Section.TwoWayShearCapacity(ProjectInfo.Spec, true, StripFooting.BetaC)).ToFormattedString(ProjectInfo.stringFormat, Units.Force.Kip, ProjectInfo.ForceLarge) + " " + ProjectInfo.ForceLarge_Str, thk, _row, 1, 0, 1, TextAlignment.Left));
			_row++;
			grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			grd.Children.Add(TextBlockConst("Vu: " + Section.Shear.ToFormattedString(ProjectInfo.stringFormat, Units.Force.Kip, ProjectInfo.ForceLarge) + " " + ProjectInfo.ForceLarge_Str, thk, _row, 1, 0, 1, TextAlignment.Left));


			if (ratio == null)
			{
				// The ratio is the absolute value of Vr over the factored shear Vu; for example Vr
				// 150 and Vu 100 give 1.5.
				Double res = (StripFooting.phiShear * Section.TwoWayShearCapacity(ProjectInfo.Spec, true, StripFooting.BetaC) / Section.Shear).Abs();
				String strLimitState = ">> 1.0";
				// Any ratio not below one million, as from a Vu at or near zero, is shown as ">>
				// 1.0" instead of a huge number.
				if (res < 1000000.0)
					strLimitState = "= " + res.ToString(ProjectInfo.stringFormat);
				TextBlock txt = TextBlockConst("Two Way Shear Ratio " + strLimitState, new Thickness(20, 0, 0, 0), 0, 5, 1, 1, TextAlignment.Center);
				txt.VerticalAlignment = VerticalAlignment.Center;
				grd.Children.Add(txt);
			}
			else if ((Boolean)ratio)
			{
				Double res = (StripFooting.phiShear * Section.TwoWayShearCapacity(ProjectInfo.Spec, true, StripFooting.BetaC) / Section.Shear).Abs();
				String checkString = "✗";
				Brush checkColour = Brushes.Red;
				// Only a ratio strictly above 1.0 passes, so exactly 1.0 is shown as a failure.
				if (res > 1.0)
				{
					checkString = "✓";
					checkColour = Brushes.Green;
				}
				else
				{
					// On failure the two-way shear tree item turns red and its last header
					// character is replaced with ✗, so each header is expected to end in a status
					// character and be non-empty.
					MyTreeViewItem x = tviFTwoWayShear;
					x.Foreground = Brushes.Red;
					x.Header = x.Header.ToString().Substring(0, x.Header.ToString().Length - 1);
					x.Header = x.Header + "✗" as String;

					// Walks up through parent tree items, marking each the same way, and stops at
					// the first parent that is not a MyTreeViewItem.
					while (x.Parent != null && x.Parent is MyTreeViewItem)
					{
						x = (MyTreeViewItem)x.Parent;
						x.Foreground = Brushes.Red;
						x.Header = x.Header.ToString().Substring(0, x.Header.ToString().Length - 1);
						x.Header = x.Header + "✗" as String;
					}
				}

				String strLimitState = ">> 1.0";
				if (res < 1000000.0)
					strLimitState = "= " + res.ToString(ProjectInfo.stringFormat);

				TextBlock txt = TextBlockConst("Two Way Shear Ratio " + strLimitState, new Thickness(20, 0, 0, 0), 0, 5, 3, 1, TextAlignment.Center);

				// The tick or cross is appended as its own Run so it can carry a colour different
				// from the ratio text.
				txt.Inlines.Add(new Run(checkString) { Foreground = checkColour });
				txt.FontWeight = FontWeights.Heavy;
				txt.VerticalAlignment = VerticalAlignment.Center;
				grd.Children.Add(txt);
			}
			return grd;


		}

		private void UnfactoredConcreteBearing()
		{

		}

		private void UnfactoredEccentricity()
		{
			// Clearing first keeps repeated refreshes from stacking old result grids in the
			// container.
			Grid grd = grdUnfactoredEccentricity;
			grd.Children.Clear();
			Grid grdEcc = EccentricityResults(StripFooting.UnfactoredResults);
			grdEcc.SetValue(Grid.RowProperty, 0);
			grdEcc.SetValue(Grid.ColumnProperty, 0);
			grd.Children.Add(grdEcc);
		}

		private void UnfactoredLeftMoment()
		{

			// The true flag passed to InternalMomentResults, false in UnfactoredRightMoment, is
			// the only difference between the left and right moment panels.
			Grid grd = grdUnfactoredLeftMoment;
			//remove anything in the control 
			grd.Children.Clear();

			//create the control with the results
			Grid grdStr = InternalMomentResults(StripFooting.UnfactoredResults, true, StripFooting._unfactoredBearing);

			//set the grid location in the outer control
			grdStr.SetValue(Grid.RowProperty, 0);
			grdStr.SetValue(Grid.ColumnProperty, 0);
			grd.Children.Add(grdStr);


		}

		private void UnfactoredLeftShear()
		{

			// As with the moment panels, true here and false in UnfactoredRightShear select the
			// side; both pass the unfactored bearing result.
			Grid grd = grdUnfactoredLeftShear;
			//remove anything in the control 
			grd.Children.Clear();

			//create the control with the results
			Grid grdStr = InternalShearResults(StripFooting.UnfactoredResults, true, StripFooting._unfactoredBearing);

			//set the grid location in the outer control
			grdStr.SetValue(Grid.RowProperty, 0);
			grdStr.SetValue(Grid.ColumnProperty, 0);
			grd.Children.Add(grdStr);
		}

		private void UnfactoredRightMoment()
		{

			Grid grd = grdUnfactoredRightMoment;
			//remove anything in the control 
			grd.Children.Clear();

			//create the control with the results
			Grid grdStr = InternalMomentResults(StripFooting.UnfactoredResults, false, StripFooting._unfactoredBearing);

			//set the grid location in the outer control
			grdStr.SetValue(Grid.RowProperty, 0);
			grdStr.SetValue(Grid.ColumnProperty, 0);
			grd.Children.Add(grdStr);

		}

		private void UnfactoredRightShear()
		{

			Grid grd = grdUnfactoredRightShear;
			//remove anything in the control 
			grd.Children.Clear();

			//create the control with the results
			Grid grdStr = InternalShearResults(StripFooting.UnfactoredResults, false, StripFooting._unfactoredBearing);

			//set the grid location in the outer control
			grdStr.SetValue(Grid.RowProperty, 0);
			grdStr.SetValue(Grid.ColumnProperty, 0);
			grd.Children.Add(grdStr);
		}

		private void UnfactoredSliding()
		{
			Grid grd = grdUnfactoredSliding;
			grd.Children.Clear();
			// Sliding and soil bearing results also depend on the subgrade type, which is passed
			// along with the unfactored results.
			Grid grdEcc = SlidingResults(StripFooting.UnfactoredResults, StripFooting.SubgradeType);
			grdEcc.SetValue(Grid.RowProperty, 0);
			grdEcc.SetValue(Grid.ColumnProperty, 0);
			grd.Children.Add(grdEcc);
		}

		private void UnfactoredSoilBearing()
		{
			Grid grd = grdUnfactoredBearing;
			grd.Children.Clear();
			Grid grdEcc = SoilBearingResults(StripFooting.UnfactoredResults, StripFooting.SubgradeType);
			grdEcc.SetValue(Grid.RowProperty, 0);
			grdEcc.SetValue(Grid.ColumnProperty, 0);
			grd.Children.Add(grdEcc);
		}

		private void UnfactoredTwoWayShear()
		{

		}

		private void UpdateTextBoxes()
		{
			// Each controlling load case is updated only when its factored result exists, so a
			// null result leaves the previous value in place.
			if (StripFooting._factoredConcBearing != null)
				ControllingConcBearing = LoadCase(StripFooting._factoredConcBearing.loadKey);
			if (StripFooting._factoredEccentricity != null)
				ControllingEccentricity = LoadCase(StripFooting._factoredEccentricity.loadKey);
			if (StripFooting._FactoredFlexureLeft != null)
				ControllingLeftFlexure = LoadCase(StripFooting._FactoredFlexureLeft.loadKey);
			if (StripFooting._FactoredShearLeft != null)
				ControllingLeftShear = LoadCase(StripFooting._FactoredShearLeft.loadKey);
			if (StripFooting._FactoredFlexureRight != null)
				ControllingRightFlexure = LoadCase(StripFooting._FactoredFlexureRight.loadKey);
			if (StripFooting._FactoredShearRight != null)
				ControllingRightShear = LoadCase(StripFooting._FactoredShearRight.loadKey);
			if (StripFooting._factoredSliding != null)
				ControllingSliding = LoadCase(StripFooting._factoredSliding.loadKey);
			if (StripFooting._factoredBearing != null)
				ControllingSoilBearing = LoadCase(StripFooting._factoredBearing.loadKey);
			if (StripFooting._FactoredTwoWayShear != null)
				ControllingTwoWayShear = LoadCase(StripFooting._FactoredTwoWayShear.loadKey);
			StripFooting.NotifyPropertyChanged("");

			// Setting ItemsSource to null and back to the same collection makes the list view
			// rebuild its items with the new values.
			var prop = lvLoads.ItemsSource;
			lvLoads.ItemsSource = null;
			lvLoads.ItemsSource = prop;

			LoadOutput();

			ResetSummary();
			ReinforcementSummary();

			ResistanceFactors();
			// Every panel is rebuilt after the controlling load cases and summaries, so each reads
			// the current analysis state.
			UnfactoredLeftShear();
			UnfactoredRightShear();
			UnfactoredLeftMoment();
			UnfactoredRightMoment();
			UnfactoredEccentricity();
			UnfactoredSoilBearing();
			UnfactoredSliding();
			FactoredEccentricity();
			FactoredBearing();
			FactoredSliding();
			CriticalSectionSummary();
			FactoredLeftShear();
			FactoredRightShear();
			FactoredLeftMoment();
			FactoredRightMoment();
			FactoredTwoWayShear();
			FactoredConcreteBearing();

			// The viewport is fetched from the hosted Eyeshot control and redrawn only once the
			// window is loaded; before that, Window_Loaded performs the same fetch and refresh
			// itself.
			if (IsLoaded)
			{
				Viewport = ((ctrlEyeShotWF)eyeShotHost.Child).ViewPort;
				RefreshView();
			}
		}

		/// <summary>
		/// Fills the fill condition choices and selects the first item in each combo box, then runs
		/// the analysis before refreshing the report and finally the 3D view.
		/// </summary>
		private void Window_Loaded(System.Object sender, RoutedEventArgs e)
		{
			updateLoading();

			cmbFillCondition.ItemsSource = this.loadCondtions;
			cmbFillCondition.SelectedIndex = 0;
			cmbTruckCondition.SelectedIndex = 0;
			this.StripFooting.RunAnalysis();
			this.RefreshReport();

			this.Viewport = ((ctrlEyeShotWF)eyeShotHost.Child).ViewPort;
			this.RefreshView();
		}
	}
}
#pragma warning restore CS0108
