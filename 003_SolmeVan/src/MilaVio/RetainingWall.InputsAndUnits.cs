using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Renledex;
using Renledex.Reinforcement;
using Wall_ = Renledex.Foundation.RetainingWall;

namespace MilaVio
{
    public partial class RetainingWall
    {
        #region Shared with winRetainingWall

        /// <summary>
        /// The wall's input boxes: name, value, and the index of its unit factor (none, large and
        /// small length, unit weight, small and large pressure, degrees for the soils' phi).
        /// </summary>
        static readonly (string name, Func<Wall_, double> get, Action<Wall_, double> set, int unit)[] inputs =
        {
            ("txtHeightStem", w => w.heightStem, (w, v) => w.heightStem = v, 1),
            ("txtThicknessStem", w => w.thicknessStem, (w, v) => w.thicknessStem = v, 1),
            ("txtDeltaHeel", w => w.DeltaHeel, (w, v) => w.DeltaHeel = v, 1),
            ("txtDeltaToe", w => w.DeltaToe, (w, v) => w.DeltaToe = v, 1),
            ("txtThicknessFoot", w => w.thicknessFoot, (w, v) => w.thicknessFoot = v, 1),
            ("txtLengthHeel", w => w.lengthHeel, (w, v) => w.lengthHeel = v, 1),
            ("txtLengthToe", w => w.lengthToe, (w, v) => w.lengthToe = v, 1),
            ("txtDepthBackfill", w => w.depthBackfill, (w, v) => w.depthBackfill = v, 1),
            ("txtSlopeBackfill", w => w.slopeBackfill, (w, v) => w.slopeBackfill = v, 0),
            ("txtUnitWeight", w => w.wc, (w, v) => w.wc = v, 3),
            ("txtConcStrength", w => w.fc, (w, v) => w.fc = v, 4),
            ("txtConcElasticity", w => w.Ec, (w, v) => w.Ec = v, 4),
            ("txtSoilConc", w => w.delta, (w, v) => w.delta = v, 0),
            ("txtSlidingFriction", w => w.SlidingFrictionAngle, (w, v) => w.SlidingFrictionAngle = v, 0),
            ("txtFrontPhi", w => w.frontFill.soilProps.phi, (w, v) => w.frontFill.soilProps.phi = v, 6),
            ("txtFrontDryUnitWeight", w => w.frontFill.soilProps.unitWeight, (w, v) => w.frontFill.soilProps.unitWeight = v, 3),
            ("txtBackPhi", w => w.backFill.soilProps.phi, (w, v) => w.backFill.soilProps.phi = v, 6),
            ("txtBackDryUnitWeight", w => w.backFill.soilProps.unitWeight, (w, v) => w.backFill.soilProps.unitWeight = v, 3),
            ("txtWallLength", w => w.lengthWall, (w, v) => w.lengthWall = v, 1),
            ("txtAllowableBearing", w => w.AllowableBearing, (w, v) => w.AllowableBearing = v, 5),
            ("txtToeCover", w => w.footBotBarCover, (w, v) => w.footBotBarCover = v, 2),
            ("txtHeelCover", w => w.footTopBarCover, (w, v) => w.footTopBarCover = v, 2),
            ("txtStemCover", w => w.stemBarCover, (w, v) => w.stemBarCover = v, 2),
            ("txtToeSpacing", w => w.footBotBarSpacing, (w, v) => w.footBotBarSpacing = v, 2),
            ("txtHeelSpacing", w => w.footTopBarSpacing, (w, v) => w.footTopBarSpacing = v, 2),
            ("txtStemSpacing", w => w.stemBarSpacing, (w, v) => w.stemBarSpacing = v, 2),
            ("txtStemSTSpacing", w => w.stemSTSpacing, (w, v) => w.stemSTSpacing = v, 2),
            ("txtFootSTSpacing", w => w.footSTSpacing, (w, v) => w.footSTSpacing = v, 2),
        };

        static readonly (string name, Func<Wall_, CustomReinforcement> get, Action<Wall_, CustomReinforcement> set)[] bars =
        {
            ("cmbToeBar", w => w.footBotRein, (w, r) => w.footBotRein = r),
            ("cmbHeelBar", w => w.footTopRein, (w, r) => w.footTopRein = r),
            ("cmbStemBar", w => w.stemRein, (w, r) => w.stemRein = r),
            ("cmbStemSTBar", w => w.stemSTRein, (w, r) => w.stemSTRein = r),
            ("cmbFootSTBar", w => w.footSTRein, (w, r) => w.footSTRein = r),
        };

        /// <summary>
        /// Takes what the boxes of the view hold into the wall: the typed values, divided by the
        /// unit factors, the chosen bars and the backfill's earth pressure theory.
        /// </summary>
        internal static void ReadInputs(FrameworkElement view, Wall_ wall, double[] factors)
        {
            foreach (var input in inputs)
                if (view.FindName(input.name) is TextBox box && double.TryParse(box.Text, out double value))
                    input.set(wall, value / factors[input.unit]);
            foreach (var bar in bars)
                if ((view.FindName(bar.name) as ComboBox)?.SelectedItem is CustomReinforcement chosen)
                    bar.set(wall, chosen);
            if (view.FindName("cmbEarthPressureBF") is ComboBox theory && theory.SelectedIndex >= 0)
                wall.lateralBackfillTheory = (Wall_.LateralEarthTheory)theory.SelectedIndex;
        }

        /// <summary>
        /// Shows the wall's values in the boxes of the view; the bars, covers and spacings only
        /// with steel.
        /// </summary>
        internal static void WriteInputs(FrameworkElement view, Wall_ wall, double[] factors, bool steel)
        {
            foreach (var input in inputs.Take(steel ? inputs.Length : inputs.Length - 8))
                if (view.FindName(input.name) is TextBox box)
                    box.Text = (input.get(wall) * factors[input.unit]).ToString("0.###");
            if (!steel) return;
            foreach (var bar in bars)
                if (view.FindName(bar.name) is ComboBox box)
                    SetIndex(box, bar.get(wall));
            if (view.FindName("cmbEarthPressureBF") is ComboBox theory)
                theory.SelectedIndex = (int)wall.lateralBackfillTheory;
        }

        /// <summary>
        /// A paragraph of text with a subscript, then the text after it.
        /// </summary>
        internal static Paragraph SubScript(string text, string subscript, string after = null)
        {
            var paragraph = new Paragraph(new Run(text));
            paragraph.Inlines.Add(new Run(subscript) { BaselineAlignment = BaselineAlignment.Subscript });
            if (after != null) paragraph.Inlines.Add(new Run(after));
            return paragraph;
        }

        internal static Run SuperScript(string text) => new Run(text) { BaselineAlignment = BaselineAlignment.Superscript };

        /// <summary>
        /// Selects the box's bar of the same size; the selection stays when there is none.
        /// </summary>
        internal static void SetIndex(ComboBox box, CustomReinforcement bar)
        {
            var same = box.Items.OfType<CustomReinforcement>().FirstOrDefault(item => bar != null && item._BarSize == bar._BarSize);
            if (same != null) box.SelectedItem = same;
        }

        /// <summary>
        /// A length in ft as feet and inches (12.5 gives 12'-6"), or in m.
        /// </summary>
        internal static string FeetToString(double dim, bool US)
        {
            if (!US) return dim.ToString("0.00") + "m";
            int feet = (int)dim;
            return (feet != 0 ? feet + "'-" : "") + System.Math.Round((dim - feet) * 12, 2) + "\"";
        }

        #endregion

        bool redrawing;

        /// <summary>
        /// Large length, small length, unit weight, small and large pressure factors, then degrees.
        /// </summary>
        double[] Factors => new[] { 1, lenLargeConv, lenSmallConv, weightConv, preSmallConv, preLargeConv, 180 / System.Math.PI };

        string FeetToString(double dim) => FeetToString(dim, Units == "US");

        /// <summary>
        /// Takes the inputs into the wall (or first shows the wall in them), then draws the wall
        /// and its report; an input the design can't take is shown as a warning.
        /// </summary>
        public void Redraw()
        {
            if (!IsLoaded || Wall == null || redrawing) return;
            redrawing = true;
            try
            {
                if (fDoc == null) Initialize();
                if (txtHeightStem.Text == "") SetDefaultValues();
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

        void SetDefaultValues(bool steel = true) => WriteInputs(this, Wall, Factors, steel);

        /// <summary>
        /// The unit labels and factors of US or metric units (MT); the wall's values are kept in
        /// ft, in, kcf, ksi and ksf.
        /// </summary>
        void SetUnits()
        {
            bool US = units == "US";
            lenLarge = US ? " (ft)" : " (m)";
            lenSmall = US ? " (in)" : " (mm)";
            momentUnits = US ? " (kip-ft/ft)" : " (kN-m/m)";
            shearUnits = US ? " (kip/ft)" : " (kN/m)";
            preLarge = US ? " (ksf)" : " (kPa)";
            preSmall = US ? " (ksi)" : " (MPa)";
            weight = US ? " (kcf)" : " (kg/m3)";
            lenLargeConv = US ? 1 : 1.0.FT_M();
            lenSmallConv = US ? 1 : 1.0.IN_MM();
            momentUnitsConv = US ? 1 : 1.0.Convert(Renledex.Units.Moment.KIPFT, Renledex.Units.Moment.KNM) / 1.0.FT_M();
            shearUnitsConv = US ? 1 : 1.0.Convert(Renledex.Units.LineLoad.KLF, Renledex.Units.LineLoad.KNPM);
            preLargeConv = US ? 1 : 1.0.Convert(Renledex.Units.Pressure.KSF, Renledex.Units.Pressure.KPA);
            preSmallConv = US ? 1 : 1.0.KSI_MPA();
            weightConv = US ? 1 : 1.0.KCF_KGPM3();
            if (Wall != null && IsLoaded) SetDefaultValues();
        }

        /// <summary>
        /// Restarts the timer, so the report is laid out once the size has settled.
        /// </summary>
        void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _resizeTimer.IsEnabled = false;
            _resizeTimer.IsEnabled = true;
        }
    }
}
