/*
 * Fills the strip-footing window's result panels and handles its menu, file and
 * reinforcement-option events. Each Factored* method clears one or more grids and places a newly
 * built table in them. The data comes from combination dictionaries and controlling results
 * already stored on StripFooting; nothing is computed here. InternalMomentResults and
 * InternalShearResults share one layout: a header of stations along the slab, then a row per load
 * case. Both briefly add an optional bearing result to the caller's dictionary while building.
 * LoadOutput lists the point loads behind each controlling case, and OpenCommand_Executed replaces
 * ProjectInfo and StripFooting from a saved file before rebinding the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Renledex.Force;
using Renledex.Foundation;
using Renledex.Reinforcement;
using Microsoft.Win32;

namespace Renledex
{
	/// <summary>
	/// Interaction logic for winStripFooting.xaml
	/// </summary>
	public partial class winStripFooting : Window, Interfaces.ITextReport
	{
		#region Methods
		/// <summary>
		/// Fills three left-shear panels from the same shear-left combinations: soil bearing, then
		/// internal shear, then moment, with the controlling factored shear added as a bearing row.
		/// Each table goes in grid row 1 of its panel, and clearing first means a rerun replaces
		/// the old table instead of stacking a second one.
		/// </summary>
		private void FactoredLeftShear()
		{
			Grid grdCurrent = this.grdFactoredLeftShearBearing;
			grdCurrent.Children.Clear();
			Grid resBearing = SoilBearingResults(StripFooting._ShearLeftCombo, StripFooting._bearingReaction, false);
			resBearing.SetValue(Grid.RowProperty, 1);
			resBearing.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(resBearing);

			grdCurrent = this.grdFactoredLeftShearShear;
			grdCurrent.Children.Clear();
			Grid res = InternalShearResults(StripFooting._ShearLeftCombo, true, StripFooting._FactoredShearLeft);
			res.SetValue(Grid.RowProperty, 1);
			res.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(res);

			grdCurrent = this.grdFactoredLeftShearMoment;
			grdCurrent.Children.Clear();
			Grid resMoment = InternalMomentResults(StripFooting._ShearLeftCombo, true, StripFooting._FactoredShearLeft);
			resMoment.SetValue(Grid.RowProperty, 1);
			resMoment.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(resMoment);
		}
		/// <summary>
		/// Works like the left-hand methods but passes false for Left, so the shear and moment
		/// tables read the right-hand arrays of each result.
		/// </summary>
		private void FactoredRightMoment()
		{
			Grid grdCurrent = this.grdFactoredRightMomentBearing;
			grdCurrent.Children.Clear();
			Grid resBearing = SoilBearingResults(StripFooting._FlexureRightCombo, StripFooting._bearingReaction, false);
			resBearing.SetValue(Grid.RowProperty, 1);
			resBearing.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(resBearing);

			grdCurrent = this.grdFactoredRightMomentShear;
			grdCurrent.Children.Clear();
			Grid res = InternalShearResults(StripFooting._FlexureRightCombo, false, StripFooting._FactoredFlexureRight);
			res.SetValue(Grid.RowProperty, 1);
			res.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(res);

			grdCurrent = this.grdFactoredRightMomentMoment;
			grdCurrent.Children.Clear();
			Grid resMoment = InternalMomentResults(StripFooting._FlexureRightCombo, false, StripFooting._FactoredFlexureRight);
			resMoment.SetValue(Grid.RowProperty, 1);
			resMoment.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(resMoment);
		}
		/// <summary>
		/// Right-hand counterpart of FactoredLeftShear, using the shear-right combinations and the
		/// controlling right shear result.
		/// </summary>
		private void FactoredRightShear()
		{
			Grid grdCurrent = this.grdFactoredRightShearBearing;
			grdCurrent.Children.Clear();
			Grid resBearing = SoilBearingResults(StripFooting._ShearRightCombo, StripFooting._bearingReaction, false);
			resBearing.SetValue(Grid.RowProperty, 1);
			resBearing.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(resBearing);

			grdCurrent = this.grdFactoredRightShearShear;
			grdCurrent.Children.Clear();
			Grid res = InternalShearResults(StripFooting._ShearRightCombo, false, StripFooting._FactoredShearRight);
			res.SetValue(Grid.RowProperty, 1);
			res.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(res);

			grdCurrent = this.grdFactoredRightShearMoment;
			grdCurrent.Children.Clear();
			Grid resMoment = InternalMomentResults(StripFooting._ShearRightCombo, false, StripFooting._FactoredShearRight);
			resMoment.SetValue(Grid.RowProperty, 1);
			resMoment.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(resMoment);
		}
		/// <summary>
		/// Unlike the internal-force panels, the sliding table goes in row 0 and receives the
		/// subgrade type instead of a bearing result.
		/// </summary>
		private void FactoredSliding()
		{
			Grid grdCurrent = this.grdFactoredSliding;
			grdCurrent.Children.Clear();
			Grid res = SlidingResults(StripFooting.FactoredSlidingCombo, StripFooting.SubgradeType, true);
			res.SetValue(Grid.RowProperty, 0);
			res.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(res);
		}
		/// <summary>
		/// The same two-way shear combinations are shown twice, once from the left arrays and once
		/// from the right. A third panel holds the combined two-way shear table for the stored
		/// section.
		/// </summary>
		private void FactoredTwoWayShear()
		{
			Grid grdCurrent = this.grdFactoredTwoWayLeftShear;
			grdCurrent.Children.Clear();
			Grid shearRes = InternalShearResults(StripFooting._TwoWayShearCombo, true, StripFooting._FactoredTwoWayShear);
			shearRes.SetValue(Grid.RowProperty, 1);
			shearRes.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(shearRes);

			grdCurrent = this.grdFactoredTwoWayRightShear;
			grdCurrent.Children.Clear();
			Grid shearRes2 = InternalShearResults(StripFooting._TwoWayShearCombo, false, StripFooting._FactoredTwoWayShear);
			shearRes2.SetValue(Grid.RowProperty, 1);
			shearRes2.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(shearRes2);

			grdCurrent = this.grdFactoredTwoWayShear;
			grdCurrent.Children.Clear();
			Grid combRes = TwoWayShearResults(StripFooting._TwoWayShearSection, true);
			combRes.SetValue(Grid.RowProperty, 1);
			combRes.SetValue(Grid.ColumnProperty, 0);
			grdCurrent.Children.Add(combRes);
		}
		/// <summary>
		/// Formats a length for the dimension labels. In US units dim is taken as inches, and the
		/// int cast truncates toward zero, so 30.25 gives 2 feet and a remainder of 6.25, shown as
		/// 2'-6.25". Below one foot the feet part is left out, so 8 gives 8". Any other unit system
		/// prints two decimals and an m suffix.
		/// </summary>
		private string FeetToString(double dim)
		{
			if (ProjectInfo.ProjectUnits == Enums.Units.US)
			{
				string str = "";
				int feet = (int)(dim / 12);
				if (feet != 0)
				{
					str = feet.ToString() + "'-";
				}
				double remainder = dim - feet * 12;
				str += System.Math.Round(remainder, 2).ToString().ToString() + "\"";
				return str;
			}
			else
				return dim.ToString("0.00") + "m";
		}
		/// <summary>
		/// Walks the tree depth first, yielding each item before its descendants, and runs lazily
		/// as the caller enumerates. An item that is not a MyTreeViewItem is skipped together with
		/// everything beneath it.
		/// </summary>
		private IEnumerable<MyTreeViewItem> GetChildren(MyTreeViewItem root)
		{
			foreach (var item in root.Items)
			{
				if (item is MyTreeViewItem)
				{
					yield return (MyTreeViewItem)item;

					IEnumerable<MyTreeViewItem> temp = GetChildren((MyTreeViewItem)item);
					foreach (var item2 in temp)
						yield return item2;
				}
			}
		}
		/// <summary>
		/// Builds a table of moments at np stations for up to two combinations, plus an optional
		/// bearing row. The caller's dictionary is changed during the call: bearing is added under
		/// "Bearing Pressure" and removed at the end. That key must not already be present, since
		/// Dictionary.Add throws on a duplicate. An exception between the add and the remove leaves
		/// the entry in the dictionary.
		/// </summary>
		private Grid InternalMomentResults(Dictionary<string, StripFooting.SF_Results> combo, bool Left, StripFooting.SF_Results bearing = null)
		{
			Grid grd = new Grid();

			//Add row definitions
			for (int i = 0; i < 5; i++)
				grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

			//Add Column Definitions
			for (int i = 0; i < StripFooting.np + 1; i++)
				grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });

			if (bearing != null)
				combo.Add("Bearing Pressure", bearing);

			//Add Border
			grd.Children.Add(BorderConst(0.5, 0, 5, 0, StripFooting.np + 1));

			int row = 0;
			Thickness margin = new Thickness(5, 0, 5, 0);

			//Load Case
			TextBlock loadTB = TextBlockConst("Load", margin, row, 2, 0, 1, TextAlignment.Center);
			loadTB.VerticalAlignment = VerticalAlignment.Center;
			grd.Children.Add(loadTB);
			grd.Children.Add(BorderConst(0.5, 0, 2, 0, 1));

			//Distance along slab
			grd.Children.Add(TextBlockConst("Distance along slab (" + ProjectInfo.LengthSmall_Str + ")", margin, row, 1, 1, StripFooting.np, TextAlignment.Center));

			//Add Border
			grd.Children.Add(BorderConst(0.5, 0, 1, 1, StripFooting.np));
			grd.Children.Add(BorderConst(0.5, 1, 1, 1, StripFooting.np));
			grd.Children.Add(BorderConst(0.5, 0, 2, 0, StripFooting.np + 1));

			// Stations are evenly spaced from 0 to EffectiveSlabWidth, so np must be at least 2. A
			// width of 48 with np of 5 gives 0, 12, 24, 36 and 48.
			double dist = StripFooting.EffectiveSlabWidth / (StripFooting.np - 1);
			for (int i = 0; i < StripFooting.np; i++)
			{
				double distance = i * dist;
				grd.Children.Add(TextBlockConst(distance.ToFormattedString(ProjectInfo.stringFormat, Units.Length.RebarLength, ProjectInfo.LengthSmall), margin, 1, 1, i + 1, 1, TextAlignment.Center));
			}

			// row counts entries, and the loop stops on the third one, so at most two entries are
			// written, in grid rows 2 and 3. Because bearing was added to combo, it can be one of
			// those two.
			foreach (KeyValuePair<string, StripFooting.SF_Results> key in combo)
			{
				//Case name
				row++;
				if (row > 2)
				{
					break;
				}

				// Only the first entry gets the shaded background.
				if (row % 2 == 1)
				{
					Border bor2 = BorderConst(0, row + 1, 1, 0, StripFooting.np + 1);
					bor2.Background = System.Windows.Media.Brushes.LightGray;
					grd.Children.Add(bor2);
				}

				grd.Children.Add(TextBlockConst(key.Key, margin, row + 1, 1, 0, 1, TextAlignment.Center));
				// Value i goes in column np - i, while station i heads column i + 1, so the array
				// is listed in reverse. With np of 5, index 0 lands under the last station and
				// index 4 under the first.
				for (int i = 0; i < StripFooting.np; i++)
				{
					if (Left)
						grd.Children.Add(TextBlockConst(key.Value.MomentLeft[i].ToFormattedString(ProjectInfo.stringFormat, Units.Moment.Large, ProjectInfo.MomentLarge), margin, row + 1, 1, StripFooting.np - i, 1, TextAlignment.Center));
					else
						grd.Children.Add(TextBlockConst(key.Value.MomentRight[i].ToFormattedString(ProjectInfo.stringFormat, Units.Moment.Large, ProjectInfo.MomentLarge), margin, row + 1, 1, StripFooting.np - i, 1, TextAlignment.Center));
				}
			}

			// The bearing row goes one row below the last counted entry. When the loop broke, row
			// is 3, so it lands in grid row 4, the last defined row.
			if (bearing != null)
			{
				//Bearing Load case
				Border bor3 = BorderConst(0, row + 1, 1, 0, StripFooting.np + 1);
				bor3.Background = System.Windows.Media.Brushes.LightGray;
				grd.Children.Add(bor3);
				grd.Children.Add(TextBlockConst("Bearing Pressure", margin, row + 1, 1, 0, 1, TextAlignment.Center));
				for (int i = 0; i < StripFooting.np; i++)
				{
					if (Left)
						grd.Children.Add(TextBlockConst(bearing.MomentLeft[i].ToFormattedString(ProjectInfo.stringFormat, Units.Moment.Large, ProjectInfo.MomentLarge), margin, row + 1, 1, StripFooting.np - i, 1, TextAlignment.Center));
					else
						grd.Children.Add(TextBlockConst(bearing.MomentRight[i].ToFormattedString(ProjectInfo.stringFormat, Units.Moment.Large, ProjectInfo.MomentLarge), margin, row + 1, 1, StripFooting.np - i, 1, TextAlignment.Center));
				}
				// FactoredLeftMoment and similar methods pass the same dictionary to
				// InternalShearResults and then here, so without this removal the second Add would
				// throw.
				combo.Remove("Bearing Pressure");
			}

			//Border
			grd.Children.Add(BorderConst(0.5, 2, 3, 0, 1));
			grd.Children.Add(BorderConst(0.5, 2, 3, 1, StripFooting.np));
			return grd;
		}
		/// <summary>
		/// Mirrors InternalMomentResults for shear, reading ShearLeft or ShearRight and formatting
		/// as force. The same two-entry limit, reversed column order and temporary "Bearing
		/// Pressure" key apply.
		/// </summary>
		private Grid InternalShearResults(Dictionary<string, StripFooting.SF_Results> combo, bool Left, StripFooting.SF_Results bearing = null)
		{
			Grid grd = new Grid();

			//Add row definitions
			for (int i = 0; i < 5; i++)
				grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

			//Add Column Definitions
			for (int i = 0; i < StripFooting.np + 1; i++)
				grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });

			//Add Border
			grd.Children.Add(BorderConst(0.5, 0, 5, 0, StripFooting.np + 1));

			if (bearing != null)
				combo.Add("Bearing Pressure", bearing);

			int row = 0;
			Thickness margin = new Thickness(5, 0, 5, 0);

			//Load Case
			TextBlock loadTB = TextBlockConst("Load", margin, row, 2, 0, 1, TextAlignment.Center);
			loadTB.VerticalAlignment = VerticalAlignment.Center;
			grd.Children.Add(loadTB);
			grd.Children.Add(BorderConst(0.5, 0, 2, 0, 1));

			//Distance along slab
			grd.Children.Add(TextBlockConst("Distance along slab (" + ProjectInfo.LengthSmall_Str + ")", margin, row, 1, 1, StripFooting.np, TextAlignment.Center));

			//Add Border
			grd.Children.Add(BorderConst(0.5, 0, 1, 1, StripFooting.np));
			grd.Children.Add(BorderConst(0.5, 1, 1, 1, StripFooting.np));
			grd.Children.Add(BorderConst(0.5, 0, 2, 0, StripFooting.np + 1));

			double dist = StripFooting.EffectiveSlabWidth / (StripFooting.np - 1);
			for (int i = 0; i < StripFooting.np; i++)
			{
				double distance = i * dist;
				grd.Children.Add(TextBlockConst(distance.ToFormattedString(ProjectInfo.stringFormat, Units.Length.RebarLength, ProjectInfo.LengthSmall), margin, 1, 1, i + 1, 1, TextAlignment.Center));
			}

			foreach (KeyValuePair<string, StripFooting.SF_Results> key in combo)
			{
				//Case name
				row++;
				if (row > 2)
				{
					break;
				}

				if (row % 2 == 1)
				{
					Border bor2 = BorderConst(0, row + 1, 1, 0, StripFooting.np + 1);
					bor2.Background = System.Windows.Media.Brushes.LightGray;
					grd.Children.Add(bor2);
				}

				grd.Children.Add(TextBlockConst(key.Key, margin, row + 1, 1, 0, 1, TextAlignment.Center));
				for (int i = 0; i < StripFooting.np; i++)
				{
					if (Left)
						grd.Children.Add(TextBlockConst(key.Value.ShearLeft[i].ToFormattedString(ProjectInfo.stringFormat, Units.Force.Large, ProjectInfo.ForceLarge), margin, row + 1, 1, StripFooting.np - i, 1, TextAlignment.Center));
					else
						grd.Children.Add(TextBlockConst(key.Value.ShearRight[i].ToFormattedString(ProjectInfo.stringFormat, Units.Force.Large, ProjectInfo.ForceLarge), margin, row + 1, 1, StripFooting.np - i, 1, TextAlignment.Center));
				}
			}

			if (bearing != null)
			{
				//Bearing Load case
				Border bor3 = BorderConst(0, row + 1, 1, 0, StripFooting.np + 1);
				bor3.Background = System.Windows.Media.Brushes.LightGray;
				grd.Children.Add(bor3);
				grd.Children.Add(TextBlockConst("Bearing Pressure", margin, row + 1, 1, 0, 1, TextAlignment.Center));
				for (int i = 0; i < StripFooting.np; i++)
				{
					if (Left)
						grd.Children.Add(TextBlockConst(bearing.ShearLeft[i].ToFormattedString(ProjectInfo.stringFormat, Units.Force.Large, ProjectInfo.ForceLarge), margin, row + 1, 1, StripFooting.np - i, 1, TextAlignment.Center));
					else
						grd.Children.Add(TextBlockConst(bearing.ShearRight[i].ToFormattedString(ProjectInfo.stringFormat, Units.Force.Large, ProjectInfo.ForceLarge), margin, row + 1, 1, StripFooting.np - i, 1, TextAlignment.Center));
				}
				combo.Remove("Bearing Pressure");
			}

			//Border
			grd.Children.Add(BorderConst(0.5, 2, 3, 0, 1));
			grd.Children.Add(BorderConst(0.5, 2, 3, 1, StripFooting.np));
			return grd;
		}
		/// <summary>
		/// Maps the element's own rectangle into the container's coordinates and compares it with
		/// the container's area. In partial mode it is enough for the top-left or bottom-right
		/// corner to lie inside, so an element that overhangs the container at both ends counts as
		/// not visible. A hidden element returns false at once. TransformToAncestor throws if
		/// container is not an ancestor of element.
		/// </summary>
		private bool IsUserVisible(FrameworkElement element, FrameworkElement container, bool fullVisible)
		{
			if (!element.IsVisible)
				return false;

			Rect bounds = element.TransformToAncestor(container).TransformBounds(new Rect(0, 0, element.ActualWidth, element.ActualHeight));
			Rect rect = new Rect(0, 0, container.ActualWidth, container.ActualHeight);
			if (!fullVisible)
				return rect.Contains(bounds.TopLeft) || rect.Contains(bounds.BottomRight);
			else
				return rect.Contains(bounds);
		}
		/// <summary>
		/// Gathers the point loads of each stored factored result, keyed by its controlling case
		/// name. The first check that uses a name wins, so two checks controlled by the same case
		/// give one entry. A check is skipped when its name or its stored result is null.
		/// </summary>
		private void LoadOutput()
		{
			Dictionary<string, ObservableCollection<PointLoad>> dict = new Dictionary<string, ObservableCollection<PointLoad>>();
			if (ControllingConcBearing != null)
				if (!dict.ContainsKey(ControllingConcBearing))
					if (StripFooting._factoredConcBearing != null)
						dict.Add(ControllingConcBearing, LoadCaseList(StripFooting._factoredConcBearing.loadKey));
			if (ControllingEccentricity != null)
				if (!dict.ContainsKey(ControllingEccentricity))
					if (StripFooting._factoredEccentricity != null)
						dict.Add(ControllingEccentricity, LoadCaseList(StripFooting._factoredEccentricity.loadKey));
			if (ControllingLeftFlexure != null)
				if (!dict.ContainsKey(ControllingLeftFlexure))
					if (StripFooting._FactoredFlexureLeft != null)
						dict.Add(ControllingLeftFlexure, LoadCaseList(StripFooting._FactoredFlexureLeft.loadKey));
			if (ControllingLeftShear != null)
				if (!dict.ContainsKey(ControllingLeftShear))
					if (StripFooting._FactoredShearLeft != null)
						dict.Add(ControllingLeftShear, LoadCaseList(StripFooting._FactoredShearLeft.loadKey));
			if (ControllingRightFlexure != null)
				if (!dict.ContainsKey(ControllingRightFlexure))
					if (StripFooting._FactoredFlexureRight != null)
						dict.Add(ControllingRightFlexure, LoadCaseList(StripFooting._FactoredFlexureRight.loadKey));
			if (ControllingRightShear != null)
				if (!dict.ContainsKey(ControllingRightShear))
					if (StripFooting._FactoredShearRight != null)
						dict.Add(ControllingRightShear, LoadCaseList(StripFooting._FactoredShearRight.loadKey));
			if (ControllingSliding != null)
				if (!dict.ContainsKey(ControllingSliding))
					if (StripFooting._factoredSliding != null)
						dict.Add(ControllingSliding, LoadCaseList(StripFooting._factoredSliding.loadKey));
			if (ControllingSoilBearing != null)
				if (!dict.ContainsKey(ControllingSoilBearing))
					if (StripFooting._factoredBearing != null)
						dict.Add(ControllingSoilBearing, LoadCaseList(StripFooting._factoredBearing.loadKey));
			if (ControllingTwoWayShear != null)
				if (!dict.ContainsKey(ControllingTwoWayShear))
					if (StripFooting._FactoredTwoWayShear != null)
						dict.Add(ControllingTwoWayShear, LoadCaseList(StripFooting._FactoredTwoWayShear.loadKey));

			Grid grdCurrent = this.grdLoadInputs;
			while (grdCurrent.Children.Count > 0)
				grdCurrent.Children.RemoveAt(0);

			grdCurrent.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			Thickness thk = new Thickness(5);

			int row = 0;

			foreach (string key in dict.Keys)
			{
				// A key of a single space ends the method here, so no later keys are listed.
				if (key == " ") { return; }
				// Each case takes two rows: its name, then its force table beneath it.
				grdCurrent.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

				//Load case
				grdCurrent.Children.Add(TextBlockConst(key, thk, ++row, 1, 0, 1, TextAlignment.Left));
				grdCurrent.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

				//Add force grid
				Grid grdForce = new Grid();

				//Add Row Definitions
				for (int i = 0; i < 3; i++)
					grdForce.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

				//Add Column Definitions
				grdForce.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });

				//Headings
				grdForce.Children.Add(TextBlockConst("Load Type", thk, 0, 1, 0, 1, TextAlignment.Center));
				grdForce.Children.Add(TextBlockConst("Fx (" + ProjectInfo.ForceLarge_Str + ")", thk, 1, 1, 0, 1, TextAlignment.Center));
				grdForce.Children.Add(TextBlockConst("Fy (" + ProjectInfo.ForceLarge_Str + ")", thk, 2, 1, 0, 1, TextAlignment.Center));

				// Column 0 holds the headings, so loads start at column 1 and the table grows by
				// one column per load.
				int col = 1;
				foreach (PointLoad load in dict[key])
				{
					grdForce.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });

					// Each label must have at least two characters, or Substring throws.
					grdForce.Children.Add(TextBlockConst(load.Label.Substring(0, 2), thk, 0, 1, col, 1, TextAlignment.Center));
					grdForce.Children.Add(TextBlockConst(load.xComponent.ToFormattedString(ProjectInfo.stringFormat, Units.Force.Large, ProjectInfo.ForceLarge), thk, 1, 1, col, 1, TextAlignment.Center));
					grdForce.Children.Add(TextBlockConst(load.yComponent.ToFormattedString(ProjectInfo.stringFormat, Units.Force.Large, ProjectInfo.ForceLarge), thk, 2, 1, col, 1, TextAlignment.Center));
					col++;
				}

				// The shading covers the Fx row. Inserting it at index 0 makes it the first child,
				// so it is drawn behind the text that shares its cell.
				Border bor = new Border();
				bor.SetValue(Grid.RowProperty, 1);
				bor.SetValue(Grid.ColumnProperty, 0);
				bor.SetValue(Grid.ColumnSpanProperty, grdForce.ColumnDefinitions.Count);
				bor.Background = System.Windows.Media.Brushes.LightGray;
				grdForce.Children.Insert(0, bor);

				grdForce.Children.Add(BorderConst(1, 0, 3, 0, grdForce.ColumnDefinitions.Count));
				grdForce.Children.Add(BorderConst(0.5, 0, 1, 0, grdForce.ColumnDefinitions.Count));
				grdForce.Children.Add(BorderConst(0.5, 1, 1, 0, grdForce.ColumnDefinitions.Count));
				grdForce.Children.Add(BorderConst(0.5, 2, 1, 0, grdForce.ColumnDefinitions.Count));
				grdForce.Children.Add(BorderConst(0.5, 0, 3, 0, 1));
				// A second column exists only when the case has at least one load, so this divider
				// is skipped for an empty list.
				if (grdForce.ColumnDefinitions.Count > 1)
				{
					grdForce.Children.Add(BorderConst(0.5, 0, 3, 1, grdForce.ColumnDefinitions.Count - 1));
				}

				grdForce.SetValue(Grid.RowProperty, ++row);
				grdCurrent.Children.Add(grdForce);
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Each menu item selects a fixed tab index in the input or output tab control, so these
		/// numbers follow the tab order of those controls.
		/// </summary>
		private void mitLoading_Click(object sender, RoutedEventArgs e)
		{
			tabInputs.SelectedIndex = 3;
		}
		private void mitProjectInfo_Click(object sender, RoutedEventArgs e)
		{
			tabInputs.SelectedIndex = 0;
		}
		private void mitProperties_Click(object sender, RoutedEventArgs e)
		{
			tabInputs.SelectedIndex = 1;
		}
		private void mitReinforcement_Click(object sender, RoutedEventArgs e)
		{
			tabInputs.SelectedIndex = 2;
		}
		private void mitReport_Click(object sender, RoutedEventArgs e)
		{
			tabOutputs.SelectedIndex = 0;
		}
		private void mitVisualization_Click(object sender, RoutedEventArgs e)
		{
			tabOutputs.SelectedIndex = 1;
		}
		/// <summary>
		/// Selection is used only as a jump: the linked block is scrolled into view and the item is
		/// then deselected. Marking the event handled keeps the routed Selected event from bubbling
		/// further up the tree.
		/// </summary>
		private void MyTreeViewItem_Selected(object sender, RoutedEventArgs e)
		{
			if (((MyTreeViewItem)sender).block != null)
			{
				((MyTreeViewItem)sender).block.BringIntoView();
			}

			((MyTreeViewItem)sender).IsSelected = false; //take the selection away so we don't keep jumping to the same element
			e.Handled = true;
		}
		/// <summary>
		/// New, Open and Print are always enabled.
		/// </summary>
		private void NewCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}
		private void NewCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.NewProject(false);
		}
		private void OpenCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}
		/// <summary>
		/// An empty file name reopens the dialog recursively, so the user is asked again until they
		/// choose a file or cancel.
		/// </summary>
		private void OpenCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			OpenFileDialog OF = new OpenFileDialog();
			OF.Filter = "Strip Footing|*.stf";
			OF.FilterIndex = 1;
			OF.Multiselect = false;
			OF.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

			if (OF.ShowDialog() == true)
			{
				if (OF.FileName == "")
				{
					MessageBox.Show("Must enter a file name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
					OpenCommand_Executed(sender, e);
				}
				else
				{
					FileStream infile = new FileStream(OF.FileName, FileMode.Open);
					try
					{
						// The file holds two objects in sequence, the project information and then
						// the footing, and they must be read in that order. The binder maps the
						// stored type names to types during deserialization.
						BinaryFormatter formatter = new BinaryFormatter { Binder = new SolmeVan.ProjectFileBinder() };

						this.ProjectInfo = (ProjectInformation)formatter.Deserialize(infile);
						this.StripFooting = (StripFooting)formatter.Deserialize(infile);
						// The footing's back-reference to this window is set again after every
						// load.
						this.StripFooting._window = this;

						//Refresh the Interface
						this.DataContext = null;
						this.DataContext = this;
					}
					catch (System.Runtime.Serialization.SerializationException ex)
					{
						MessageBox.Show("Failed to deserialize. Reason: " + ex.Message);
						throw;
					}
					finally
					{
						infile.Close();
					}
				}
			}
		}
		private void PrintCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}
		private void PrintCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.PrintReport();
		}
		/// <summary>
		/// Switches to mesh reinforcement, metric unless the US option is checked. Bar size and
		/// spacing are then set to the library's minimum size and maximum spacing. They are read
		/// after the type and spec change, with LockedAnalysis true only around those two
		/// assignments.
		/// </summary>
		private void rdoMesh_Click(object sender, RoutedEventArgs e)
		{
			StripFooting.ReinforcementLibrary.ReinType = Reinforcement.Types.Mesh;
			StripFooting.ReinforcementLibrary.ReinSpec = Reinforcement.Specification.Metric;
			if (this.rdoMeshUS.IsChecked.Value)
				StripFooting.ReinforcementLibrary.ReinSpec = Reinforcement.Specification.US;

			StripFooting.LockedAnalysis = true;
			StripFooting.FlexureBarSize = StripFooting.ReinforcementLibrary.Sizes.MinimumBarSize;
			StripFooting.FlexureSpacing = StripFooting.ReinforcementLibrary.MaximumBarSpacing;
			StripFooting.LockedAnalysis = false;
		}
		/// <summary>
		/// Changes only the specification and leaves the reinforcement type as it is, then resets
		/// bar size and spacing the same way.
		/// </summary>
		private void rdoMeshMet_Click(object sender, RoutedEventArgs e)
		{
			StripFooting.ReinforcementLibrary.ReinSpec = Reinforcement.Specification.Metric;

			StripFooting.LockedAnalysis = true;
			StripFooting.FlexureBarSize = StripFooting.ReinforcementLibrary.Sizes.MinimumBarSize;
			StripFooting.FlexureSpacing = StripFooting.ReinforcementLibrary.MaximumBarSpacing;
			StripFooting.LockedAnalysis = false;
		}
		#endregion
	}
}
