using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static MilaVio.RetainingWall;

namespace Renledex
{
    public partial class winRetainingWall : MilaVio.IWallReport
    {
        bool redrawing;

        /// <summary>
        /// Large length, small length, unit weight, small and large pressure factors, then degrees.
        /// </summary>
        double[] Factors => new[] { 1, lenLargeConv, lenSmallConv, weightConv, preSmallConv, preLargeConv, 180 / System.Math.PI };

        void ColumnSize(Table myTable, int iRowGroup, int eRowGroup, int iRow, int eRow, int iCol, int eCol) =>
            MilaVio.RetainingWall.ColumnSize(fDoc, myTable, iRowGroup, eRowGroup, iRow, eRow, iCol, eCol);

        void DrawCombinations(ref List<MyBlock> blockList) =>
            MilaVio.RetainingWall.DrawCombinations(ref blockList, fDoc, Wall, shearUnitsConv, shearUnits, momentUnitsConv, momentUnits, lenLargeConv, preLargeConv, preLarge, FeetToString);

        string FeetToString(double dim) => MilaVio.RetainingWall.FeetToString(dim, Units == "US");

        /// <summary>
        /// Takes the inputs into the wall (or first shows the wall in them), then draws the wall
        /// and its report; an input the design can't take is shown as a warning.
        /// </summary>
        public void Redraw()
        {
            if (!IsLoaded || redrawing) return;
            redrawing = true;
            try
            {
                if (txtHeightStem.Text == "")
                {
                    SetAllBarSizes();
                    SetDefaultValues();
                }
                else ReadInputs(this, Wall, Factors);
                DrawWall();
                DrawOutput(true, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n\nResults are invalid", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                redrawing = false;
            }
        }

        /// <summary>
        /// Lists the library's bar sizes in the five bar boxes.
        /// </summary>
        void SetAllBarSizes()
        {
            foreach (var box in new[] { cmbToeBar, cmbHeelBar, cmbStemBar, cmbStemSTBar, cmbFootSTBar })
                box.ItemsSource = BarSizes;
        }

        /// <summary>
        /// Puts the project in the chosen units and shows the wall in them.
        /// </summary>
        void SetUnits()
        {
            ProjectInfo.ProjectUnits = units == "US" ? Enums.Units.US : Enums.Units.Metric;
            SetAllBarSizes();
            SetDefaultValues();
        }

        /// <summary>
        /// Restarts the timer, so the report is laid out once the size has settled.
        /// </summary>
        void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _resizeTimer.IsEnabled = false;
            _resizeTimer.IsEnabled = true;
        }

        void wall_PropertyChanged(object sender, PropertyChangedEventArgs e) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Wall"));
    }
}
