/*
 * Handles the strip footing window's load editor and several of its other events. Point loads live
 * in loadCondtions, a two-level lookup keyed first by the selected fill condition and then by the
 * truck condition, and lvLoads shows the list for the current pair. Adding or editing takes two
 * steps: the New or Edit button opens grpLoadInput, fills _newLoad and clears LoadNew or
 * LoadEditing, then the confirm button writes the values back, sets the flag to true again and
 * calls updateLoading. The reinforcement and subgrade combo boxes write straight into
 * StripFooting, ConcreteBeartingResults builds the concrete bearing check grid, and
 * CreateTableOfContents registers the named blocks of a flow document in Document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using static Renledex.RCDesign;
using BELNETEC;
using Renledex.Force;
using Renledex.Units;
using Renledex.Foundation;
using Renledex.Reinforcement;
using System.Windows.Controls;
using static Renledex.Force.AbstractForce;
using System.Windows.Documents;
using System.Windows.Threading;
using Media = System.Windows.Media;
using Renledex.Interfaces;

namespace Renledex
{
	/// <summary>
	/// Interaction logic for winStripFooting.xaml
	/// </summary>
	public partial class winStripFooting : Window, ITextReport, Renledex.Interfaces.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged
	{
    /// <summary>
    /// Serves both input modes: LoadNew false means a new load is being entered, and LoadEditing
    /// false means the selected load is being edited.
    /// </summary>
    private void btnConfirmAddEdit_Click(object sender, RoutedEventArgs e)
    {
      if ((!LoadNew || !LoadEditing) && (!double.TryParse(txtSelectedxComponent.Text, out _) || !double.TryParse(txtSelectedyComponent.Text, out _)))
      {
        MessageBox.Show("Load components must be numeric.", "Invalid Input", MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }
      grpLoadInput.Visibility = Visibility.Collapsed;

      if (!LoadNew)
      {
        // Convert gets ProjectInfo.ForceLarge then Units.Force.Kip, the reverse of the pair that
        // ToFormattedString uses to fill the boxes in btnEditLoad_Click, so a value that is shown
        // and confirmed unchanged comes back to the same number.
        _newLoad.xComponent = Convert.ToDouble(txtSelectedxComponent.Text).Convert(ProjectInfo.ForceLarge, Units.Force.Kip);
        _newLoad.yComponent = Convert.ToDouble(txtSelectedyComponent.Text).Convert(ProjectInfo.ForceLarge, Units.Force.Kip);
        _newLoad.Label = cmbSelectedLabel.SelectedItem.ToString();

        // The keys are read now, not when the box was opened, so changing either combo while
        // entering a load changes which list gets it; the load is appended at the end.
        loadCondtions[(string)cmbFillCondition.SelectedValue][(string)cmbTruckCondition.SelectedValue].Add(_newLoad);

        LoadNew = true;
        lvLoads.IsEnabled = true;
      }
      else if (!LoadEditing)
      {
        // Writes into the stored load in place at the selected index. lvLoads was disabled in
        // btnEditLoad_Click so that the index still points at the load that was opened.
        loadCondtions[(string)cmbFillCondition.SelectedValue][(string)cmbTruckCondition.SelectedValue][lvLoads.SelectedIndex].xComponent = Convert.ToDouble(txtSelectedxComponent.Text).Convert(ProjectInfo.ForceLarge, Units.Force.Kip);
        loadCondtions[(string)cmbFillCondition.SelectedValue][(string)cmbTruckCondition.SelectedValue][lvLoads.SelectedIndex].yComponent = Convert.ToDouble(txtSelectedyComponent.Text).Convert(ProjectInfo.ForceLarge, Units.Force.Kip);
        loadCondtions[(string)cmbFillCondition.SelectedValue][(string)cmbTruckCondition.SelectedValue][lvLoads.SelectedIndex].Label = cmbSelectedLabel.SelectedItem.ToString();

        lvLoads.IsEnabled = true;
        LoadEditing = true;
      }

      updateLoading();
    }
    private void btnDeleteLoad_Click(object sender, RoutedEventArgs e)
    {
      // With nothing selected RemoveAt would get -1, so the click does nothing.
      if (lvLoads.SelectedIndex == -1) { return; }

      if (MessageBox.Show("Are you sure you wish to delete the selected load?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
      {
        loadCondtions[(string)cmbFillCondition.SelectedValue][(string)cmbTruckCondition.SelectedValue].RemoveAt(lvLoads.SelectedIndex);
        updateLoading();
      }
    }
    private void btnEditLoad_Click(object sender, RoutedEventArgs e)
    {
      if (lvLoads.SelectedIndex == -1) return;

      // Setting the flag to false puts the confirm button into its edit branch.
      LoadEditing = false;

      // Keeps the selection fixed, because confirm finds the load to update through
      // lvLoads.SelectedIndex.
      lvLoads.IsEnabled = false;

      grpLoadInput.Visibility = Visibility.Visible;
      grpLoadInput.Header = "Edit Load";

      // The editor gets a separate copy of the selected load's three fields. The stored load
      // changes only when confirm writes the text box values into it.
      _newLoad = new PointLoad();

      _newLoad.xComponent = loadCondtions[(string)cmbFillCondition.SelectedValue][(string)cmbTruckCondition.SelectedValue][lvLoads.SelectedIndex].xComponent;
      _newLoad.yComponent = loadCondtions[(string)cmbFillCondition.SelectedValue][(string)cmbTruckCondition.SelectedValue][lvLoads.SelectedIndex].yComponent;
      _newLoad.Label = loadCondtions[(string)cmbFillCondition.SelectedValue][(string)cmbTruckCondition.SelectedValue][lvLoads.SelectedIndex].Label;

      txtSelectedxComponent.Text = _newLoad.xComponent.ToFormattedString(_projectInfo.stringFormat, Units.Force.Kip, ProjectInfo.ForceLarge);
      txtSelectedyComponent.Text = _newLoad.yComponent.ToFormattedString(_projectInfo.stringFormat, Units.Force.Kip, ProjectInfo.ForceLarge);
      cmbSelectedLabel.SelectedItem = _newLoad.Label;
    }
    private void btnNewLoad_Click(object sender, RoutedEventArgs e)
    {
      _newLoad = new PointLoad()
      {
        xComponent = 0.0,
        yComponent = 0.0,
        Label = "DC"
      };

      grpLoadInput.Visibility = Visibility.Visible;
      grpLoadInput.Header = "New Load";

      _newLoad.xComponent = 0.0; _newLoad.yComponent = 0.0;
      // Replaces the initializer's label with the first two characters of the first label item.
      // That item's text needs at least two characters, or Substring throws.
      _newLoad.Label = cmbSelectedLabel.Items[0].ToString().Substring(0, 2);

      txtSelectedxComponent.Text = "0.0"; txtSelectedyComponent.Text = "0.0";
      cmbSelectedLabel.SelectedIndex = 0;

      // Setting the flag to false puts the confirm button into its add branch.
      LoadNew = false;
      lvLoads.IsEnabled = false;
    }
    private void Button_Click(object sender, RoutedEventArgs e)
    {

    }
    private void CloseCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }
    private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Close();
    }
    private void cmbFillCondition_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      if (cmbFillCondition.SelectedIndex == -1) { return; }

      cmbTruckCondition.ItemsSource = loadCondtions[(string)cmbFillCondition.SelectedValue];
      // Changing the truck selection here can itself raise cmbTruckCondition_SelectionChanged,
      // which sets the same ItemsSource and calls LoadOutput, so both may run for one fill change.
      cmbTruckCondition.SelectedIndex = 0;

      lvLoads.ItemsSource = loadCondtions[(string)cmbFillCondition.SelectedValue][(string)cmbTruckCondition.SelectedValue];

      LoadOutput();
    }
    private void cmbReinType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      // The combo's index is cast straight to Specification, so the item order must match the enum
      // order.
      var type = (Specification)((ComboBox)sender).SelectedIndex;

      StripFooting.RebarType = type;
      // Resets the bar size to the first size listed for the new specification, so a size from the
      // old one is not kept.
      StripFooting.FlexureBarSize = Rebar.BarSizes(type)[0];
    }
    private void cmbSubgradeType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      // The ComboBoxItem's text must be exactly a SoilType member name, or Enum.Parse throws.
      StripFooting.SubgradeType = (SoilType)Enum.Parse(typeof(SoilType), ((System.Windows.Controls.ComboBoxItem)(((ComboBox)sender).SelectedItem)).Content.ToString());
    }
    private void cmbTruckCondition_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      // The truck list can be rebuilt while no fill condition is selected, so both indexes are
      // checked before either is used as a key.
      if ((cmbTruckCondition.SelectedIndex == -1) || (cmbFillCondition.SelectedIndex == -1)) { return; }

      lvLoads.ItemsSource = loadCondtions[(string)cmbFillCondition.SelectedValue][(string)cmbTruckCondition.SelectedValue];

      LoadOutput();
    }
    /// <summary>
    /// Builds a header row, one row per key in combo with its BearingForce, a total row, then the
    /// A1, A2, Pn, Φ and Pr lines. A null ratio shows only the ratio text, true adds a pass or fail
    /// mark and flags the tree on failure, and false adds no ratio at all.
    /// </summary>
    private Grid ConcreteBeartingResults(System.Collections.Generic.Dictionary<string, StripFooting.SF_Results> combo, bool? ratio = false)
    {
      Grid grid = new Grid();

      grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

      for (int i = 0; i < 2; i++)
        grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });

      int row = 0;
      Thickness thickness = new Thickness(5, 0, 5, 0);

      _ = grid.Children.Add(TextBlockConst("Load", thickness, row, rowSpan: 1, columnSpan: 1));
      _ = grid.Children.Add(TextBlockConst($"Reaction ({ProjectInfo.ForceLarge_Str})", thickness, row, 1, 1));
      _ = grid.Children.Add(BorderConst(0.5, 0, 1, 0, 2));

      double reaction = 0.0;
      foreach (KeyValuePair<string, StripFooting.SF_Results> results in combo)
      {
        ++row;
        // Row 0 is the header, so the first data row (row 1) stays plain, row 2 is shaded, and so
        // on.
        if (row % 2 == 0) // just even rows
        {
          Border border = new Border();

          border.SetValue(Grid.RowProperty, row);
          border.SetValue(Grid.ColumnProperty, 0);
          border.SetValue(Grid.ColumnSpanProperty, 3);
          border.Background = Brushes.LightGray;

          _ = grid.Children.Add(border);
        }

        grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

        _ = grid.Children.Add(TextBlockConst(results.Key, thickness, row, 1, 0, 1));
        _ = grid.Children.Add(TextBlockConst(results.Value.BearingForce.ToFormattedString(ProjectInfo.stringFormat, Units.Force.Kip, ProjectInfo.ForceLarge), thickness, row, rowSpan: 1, 1, 1));

        // This sum is the demand that the bearing ratio divides into Pr.
        reaction += results.Value.BearingForce;
      }

      grid.Children.Add(BorderConst(0.5, 1, row, 0, 2));
      grid.Children.Add(BorderConst(0.5, 1, row, 0, 1));
      grid.Children.Add(BorderConst(0.5, 1, row, 1, 2));
      grid.Children.Add(BorderConst(1, 0, row + 1, 0, 2)); //has to be a bolder line, otherwise data gets cutoff

      ++row;
      grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
      grid.Children.Add(TextBlockConst(reaction.ToFormattedString(ProjectInfo.stringFormat, Units.Force.Kip, ProjectInfo.ForceLarge), thickness, row, 1, 1));

      ++row;
      grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
      grid.Children.Add(TextBlockConst(" ", thickness, row, 1, 2));

      // For example, a WallThickness of 0.5 gives A1 = 6, shown in the small area unit after
      // conversion from square inches.
      double A1 = StripFooting.WallThickness * 12, //wallwidth inches                                                          
             A2 = StripFooting.A2;

      ++row;
      grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
      grid.Children.Add(TextBlockConst("A1: " + A1.ToFormattedString(ProjectInfo.stringFormat, Area.Inch2, ProjectInfo.AreaSmall) + " " + ProjectInfo.AreaSmall_Str, thickness, row, 1, 0, 1, TextAlignment.Left));
      // Remembers the A1 row so the ratio text can span the five rows from A1 to Pr beside them.
      int ratioRow = row;

      ++row;
      grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
      grid.Children.Add(TextBlockConst("A2: " + A2.ToFormattedString(ProjectInfo.stringFormat, Area.Inch2, ProjectInfo.AreaSmall) + " " + ProjectInfo.AreaSmall_Str, thickness, row, 1, 0, 1, TextAlignment.Left));

      double Pn = LRFD.BearingCapacity_Nominal(A2, A1, StripFooting.ConcreteStrength);

      ++row;
      grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
      grid.Children.Add(TextBlockConst("Pn: " + Pn.ToFormattedString(ProjectInfo.stringFormat, Units.Force.Kip, ProjectInfo.ForceLarge) + " " + ProjectInfo.ForceLarge_Str, thickness, row, 1, 0, 1, TextAlignment.Left));

      ++row;
      grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
      grid.Children.Add(TextBlockConst("Φ: " + StripFooting.phiConcreteBearing.ToString(ProjectInfo.stringFormat), thickness, row, 1, 0, 1, TextAlignment.Left));

      ++row;
      grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
      grid.Children.Add(TextBlockConst("Pr: " + (StripFooting.phiConcreteBearing * Pn).ToFormattedString(ProjectInfo.stringFormat, Units.Force.Kip, ProjectInfo.ForceLarge) + " " + ProjectInfo.ForceLarge_Str, thickness, row, 1, 0, 1, TextAlignment.Left));

      //**********Create TextBlock for Ratio Checks for concrete bearing
      TextBlock t;

      if(ratio == null)
      {
        // With a zero total reaction the division gives infinity, or NaN if Pn is also zero.
        // Neither is below 1000000, so both show ">> 1.0".
        double bearingR = (StripFooting.phiConcreteBearing * Pn / reaction).Abs();
        string amt = ">> 1.0";
        if (bearingR < 1000000) { amt = "= " + bearingR.ToString(ProjectInfo.stringFormat); }
        t = TextBlockConst("Concrete Bearing Ratio " + amt, new Thickness(20, 0, 0, 0), row: ratioRow, rowSpan: 5, 1); 
        t.VerticalAlignment = VerticalAlignment.Center; grid.Children.Add(t);
      }
      else if (ratio == true) 
      {
        double bearingR = (StripFooting.phiConcreteBearing * Pn / reaction).Abs();
        // Passes only when the ratio is above 1.00. For example, Φ 0.7, Pn 200 and reaction 100
        // give 1.4 and a ✓, while exactly 1.00 gets a ✗.
        string strRatio = "✗"; Brush colorRatio = Brushes.Red; if (bearingR > 1.00) { strRatio = "✓"; colorRatio = Brushes.Green; }
        else
        {
          var g = tviFConcreteBearing;
          // Drops the header's last character and appends ✗. Each header on the path needs at
          // least one character, or Substring throws.
          g.Foreground = Brushes.Red; g.Header = ((string)g.Header).Substring(0, ((string)g.Header).Length - 1); g.Header = g.Header + "✗";
          // Climbs through the enclosing MyTreeViewItem parents so every level above the failed
          // check also turns red.
          while (g.Parent != null && g.Parent is MyTreeViewItem)
          {
            g = (MyTreeViewItem)g.Parent; g.Foreground = Brushes.Red; g.Header = ((string)g.Header).Substring(0, ((string)g.Header).Length - 1);  g.Header = g.Header + "✗";
          }
        }
        string strBearingR = ">> 1.0"; if (bearingR < 1000000) {strBearingR = "= " + bearingR.ToString(ProjectInfo.stringFormat);}
        t = TextBlockConst("Concrete Bearing Ratio " + strBearingR, new Thickness(20, 0, 0, 0), row: ratioRow, rowSpan: 5, 1, 1);
        t.Inlines.Add(new Run(strRatio) { Foreground = colorRatio }); t.FontWeight = FontWeights.Heavy;  
        t.VerticalAlignment = VerticalAlignment.Center; grid.Children.Add(t);
      }
      return grid;
    }

    /// <summary>
    /// Walks the blocks in order and adds each named Paragraph, Section, Table and BlockUIContainer
    /// to Document under its Name. Blocks without a name are skipped.
    /// </summary>
    private void CreateTableOfContents(BlockCollection collection)
    {
      foreach (Block block in collection)
      {
        if (block is Paragraph)
        {
          if ((block as Paragraph).Name != "") { Document.Add((block as Paragraph).Name, (block as Paragraph)); }
        }
        else if (block is System.Windows.Documents.Section)
        {
          if ((block as System.Windows.Documents.Section).Name != "") { Document.Add((block as System.Windows.Documents.Section).Name, (block as System.Windows.Documents.Section)); }
          // Recurses so that named blocks nested at any depth inside sections are also registered.
          CreateTableOfContents((block as System.Windows.Documents.Section).Blocks);
        }
        else if (block is Table)
        {
          if ((block as Table).Name != "") { Document.Add((block as Table).Name, (block as Table)); }
        }
        else if (block is BlockUIContainer)
        {
          if ((block as BlockUIContainer).Name != "") { Document.Add((block as BlockUIContainer).Name, (block as BlockUIContainer)); }
        }
        else
        {
          // Any other block type, such as a List, stops the walk with an exception.
          throw new Exception("Block isn't implemented in ToC");
        }
      }
    }
  }
}
