/*
 * Builds the heel part of a retaining-wall report in the window's flow document fDoc. It creates a
 * section named "Heel_Forces" holding one paragraph: a bold title, then a run of tables, each
 * wrapped in a Figure, for shear, then moment, then axial force. Each force gets four tables, in
 * this order: per-load unfactored values from Wall.permanent and Wall.transient; the minimum and
 * maximum factored load-case labels from Wall._internalLabel; sliding and bearing envelopes from
 * Wall._sliding and Wall._bearing; and the controlling envelope from Wall._internal. The section
 * and the three controlling tables are also appended to blockList. The section reaches fDoc only
 * at the end.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using static MilaVio.RetainingWall;


namespace Renledex
{
	public partial class winRetainingWall : Window, Interfaces.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Reads the analysis results in Wall and the unit fields shearUnits, shearUnitsConv,
		/// momentUnits, momentUnitsConv and lenLargeConv, all of which must be set before the call.
		/// It adds four MyBlock entries to blockList: the section first, then the Shear_, Moment_
		/// and Axial_ controlling tables. The method's only other output is the section appended to
		/// fDoc.
		/// </summary>
		void DrawHeel(ref List<MyBlock> blockList)
		{
			Paragraph para;
			// This one section is the container for the whole heel output. Its Name is the handle
			// that other code can use to find it.
			System.Windows.Documents.Section section = new System.Windows.Documents.Section();
			section.Name = "Heel_Forces";
			Run _run;

			_run = new Run("Heel Analysis");
			// The section is registered with a null first argument before any content is built.
			// The entry holds the section object itself, so content added later still appears
			// through it. The three table entries below pass _strRow as their first argument.
			MyBlock _strRow = new MyBlock(null,section);

			blockList.Add(_strRow);

			// A single paragraph holds the title and every table. Each table sits inside it as an
			// inline Figure, followed by a LineBreak.
			para = new Paragraph();
			para.Inlines.Add(_run);
			_run.FontWeight = FontWeights.Bold;
			para.Inlines.Add(new LineBreak());
			para.Inlines.Add(new LineBreak());

			Table table = new Table();

			// The number of stations along the heel is the third dimension of Wall._internal.
			// Every per-station loop below uses this count. Wall._sliding, Wall._bearing and each
			// load's H_shear, H_moment and H_axial must hold at least this many entries, or
			// indexing throws.
			int _internalSize = Wall._internal.GetLength(2);

			// Creates one label column plus one column per station.
			for (int i = 0; i < _internalSize + 1; i++)
			{
				table.Columns.Add(new TableColumn());
			}

			// Measures this label in the document's own font. Its width sets the first column of
			// the unfactored and controlling tables, so those label columns line up across tables.
			var sampleText = new FormattedText("Concrete Self Weight (DC)",
				CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
				new Typeface(fDoc.FontFamily, fDoc.FontStyle, fDoc.FontWeight, fDoc.FontStretch),
				fDoc.FontSize, Brushes.Black);

			// The 10 units added to the measured text width leave room beyond the bare text.
			table.Columns[0].Width = new GridLength(sampleText.Width+10);

			// Row group 0 holds only the bold title row. Row group 1 holds the station header and
			// the data rows, so row indexes in group 1 start at 0 with the distances.
			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());

			TableRow tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Unfactored Shear" + shearUnits) { FontWeight = FontWeights.Bold })));
			// The title cell spans two columns so the text is not squeezed into the label column
			// alone.
			tRow.Cells[0].ColumnSpan = 2;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
			// Station i sits at i/(n-1) of the heel length, converted by lenLargeConv. For
			// example, 5 stations on a heel of length 10 give 0, 2.5, 5, 7.5 and 10 before
			// conversion. The 1d forces floating-point division. Integer division would put every
			// inner station at 0.
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i/(_internalSize-1d)*Wall.lengthHeel*lenLargeConv)))));

			// counter is the offset past the distance header row. Load rows therefore start at
			// index 1 in row group 1.
			int counter = 1;
			// Captured before any rows are added. Transient rows go after all permanent rows at
			// index i + permOffset + 1.
			int permOffset = Wall.permanent.Count;
			var current = Wall.permanent;
			// current is the same list as Wall.permanent. Its count bounds the loop while the
			// items are read from Wall.permanent directly.
			for (int i = 0; i < current.Count; i++)
			{
				var rw = Wall.permanent[i];
				table.RowGroups[1].Rows.Add(new TableRow());
				tRow = table.RowGroups[1].Rows[i + counter];
				// The count is checked after the row is added, so the first load row (count 2) is
				// shaded, then every second row after it. Because the count keeps growing across
				// both loops, the banding continues unbroken from permanent into transient rows.
				if (table.RowGroups[1].Rows.Count % 2 == 0)
				{
					tRow.Background = Brushes.LightGray;
				}
				// Each row label is the load's label followed by its LoadType text in parentheses.
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(rw.label + " (" + LoadType(rw.loadType) + ")"))));
				for (int j = 0; j < _internalSize; j++)
				{
					// Shear values are converted with shearUnitsConv and formatted with the
					// current culture to two decimals. For example, 3.14159 prints as "3.14".
					tRow.Cells.Add(new TableCell(new Paragraph(new Run((rw.H_shear[j] * shearUnitsConv).ToString("0.00")))));
				}
			}

			// Transient loads are listed after permanent loads in the same table, with the same
			// row layout.
			for (int i = 0; i < Wall.transient.Count; i++)
			{
				var rw = Wall.transient[i];
				table.RowGroups[1].Rows.Add(new TableRow());
				tRow = table.RowGroups[1].Rows[i + permOffset + counter];
				if (table.RowGroups[1].Rows.Count % 2 == 0)
				{
					tRow.Background = Brushes.LightGray;
				}
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(rw.label + " (" + LoadType(rw.loadType) + ")"))));
				for (int j = 0; j < _internalSize; j++)
				{
					tRow.Cells.Add(new TableCell(new Paragraph(new Run((rw.H_shear[j] * shearUnitsConv).ToString("0.00")))));
				}
			}

			var figure = new Figure();
			figure.Padding = new Thickness(0);
			figure.Margin = new Thickness();
			// Disabling delayed placement keeps each figure at its position in the paragraph, so
			// the tables stay in the order they are added.
			figure.CanDelayPlacement = false;
			figure.Blocks.Add(table);

			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());

			// The factored table has no station columns. It only names the load cases behind the
			// minimum and maximum shear envelopes.
			table = new Table();
			table.Columns.Add(new TableColumn());
			table.Columns.Add(new TableColumn());
			table.Columns.Add(new TableColumn());

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());
			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Factored Shear" + shearUnits)
			{ FontWeight = FontWeights.Bold })));
			tRow.Cells[0].ColumnSpan = 2;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			// First index 1 of Wall._internalLabel is used for shear, and the second index selects
			// minimum (0) or maximum (1). Substring drops the label's last character, so each
			// label must hold at least one character. An empty label makes Substring throw
			// ArgumentOutOfRangeException.
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear Load Case\n" + Wall._internalLabel[1, 0].Substring(0,Wall._internalLabel[1, 0].Length - 1)))));
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear Load Case\n" + Wall._internalLabel[1, 1].Substring(0, Wall._internalLabel[1, 1].Length - 1)))));
			// An empty cell fills the third column of the row.
			tRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));

			figure = new Figure();
			figure.CanDelayPlacement = false;
			figure.Padding = new Thickness(0);
			figure.Margin = new Thickness();

			figure.Blocks.Add(table);
			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());

			table = new Table();
			for (int i = 0; i < _internalSize + 1; i++)
				table.Columns.Add(new TableColumn());

			// This table's label column is sized from the measured width of "Maximum Bearing
			// Shear" with units, using the document's font settings.
			Size size = RunSize(new Run("Maximum Bearing Shear" + shearUnits){ FontFamily = fDoc.FontFamily, FontStyle = fDoc.FontStyle, FontWeight = fDoc.FontWeight, FontStretch = fDoc.FontStretch, FontSize = fDoc.FontSize });
			table.Columns[0].Width = new GridLength(size.Width + 10);

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());
			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Bearing and Sliding Shear"+shearUnits)
			{ FontWeight = FontWeights.Bold})));
			tRow.Cells[0].ColumnSpan = 2;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i/(_internalSize-1d)*Wall.lengthHeel*lenLargeConv)))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[1];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Shear"))));
			tRow.Background = Brushes.LightGray;
			// Sliding and bearing rows share the same indexing as the controlling table: first
			// index 1 for shear, second index 0 for minimum and 1 for maximum, and third index the
			// station. Minimum rows are shaded and maximum rows are not.
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[1, 0, i]* shearUnitsConv).ToString("0.00")))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[2];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Shear"))));
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[1, 1, i]* shearUnitsConv).ToString("0.00")))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[3];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Shear"))));
			tRow.Background = Brushes.LightGray;
			// Bearing rows follow the two sliding rows at fixed row indexes 3 and 4. Adding or
			// removing a row means shifting these indexes.
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[1, 0, i]* shearUnitsConv).ToString("0.00")))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[4];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Shear"))));
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[1, 1, i]* shearUnitsConv).ToString("0.00")))));

			figure = new Figure();
			figure.Padding = new Thickness(0);
			figure.CanDelayPlacement = false;
			figure.Margin = new Thickness();

			figure.Blocks.Add(table);
			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());


			// The controlling shear table reuses the sampleText width so its label column matches
			// the unfactored table above.
			table = new Table();
			for (int i = 0; i < _internalSize + 1; i++)
			{
				table.Columns.Add(new TableColumn());
			}

			table.Columns[0].Width = new GridLength(sampleText.Width + 10);

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());

			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Controlling Load Combination for Shear" + shearUnits)
			{ FontWeight = FontWeights.Bold })));
			// The title spans four columns here. The span does not depend on the station count.
			tRow.Cells[0].ColumnSpan = 4;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
			for (int i = 0; i < _internalSize; i++)
			{
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i/(_internalSize-1d)*Wall.lengthHeel*lenLargeConv)))));
			}

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[1];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear"))));
			tRow.Background = Brushes.LightGray;
			for (int i = 0; i < _internalSize; i++)
			{
				// Wall._internal[1, 0, i] and [1, 1, i] are the controlling minimum and maximum
				// shear at station i.
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[1, 0, i] * shearUnitsConv).ToString("0.00")))));
			}

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[2];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear"))));
			for (int i = 0; i < _internalSize; i++)
			{
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[1, 1, i] * shearUnitsConv).ToString("0.00")))));
			}

			figure = new Figure();
			figure.Padding = new Thickness(0);
			figure.Margin = new Thickness();
			figure.CanDelayPlacement = false;
			figure.Blocks.Add(table);
			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());

			// Only the controlling table is named and registered. The other shear tables exist
			// only inside the paragraph.
			table.Name = "Shear_";
			// The Shear_ entry points to the controlling table and takes the section's entry as
			// its first argument.
			MyBlock _row = new MyBlock(_strRow, table);

			blockList.Add(_row);


			table = new Table();
			for (int i = 0; i < _internalSize + 1; i++)
			{
				table.Columns.Add(new TableColumn());
			}

			table.Columns[0].Width = new GridLength(sampleText.Width + 10);

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());

			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Unfactored Moment" + momentUnits)
			{ FontWeight = FontWeights.Bold })));
			tRow.Cells[0].ColumnSpan = 2;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
			for (int i = 0; i < _internalSize; i++)
			{
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i/(_internalSize-1d)*Wall.lengthHeel*lenLargeConv)))));
			}

			// The moment table repeats the unfactored layout, reading each load's H_moment and
			// converting with momentUnitsConv.
			for (int i = 0; i < current.Count; i++)
			{
				var rw = Wall.permanent[i];
				table.RowGroups[1].Rows.Add(new TableRow());
				tRow = table.RowGroups[1].Rows[i + 1];
				// Here shading tests the loop index instead of the row count. Rows with i = 0, 2,
				// ... still get the shading, which matches the first load row being shaded in the
				// other tables.
				if (i % 2 == 0)
				{
					tRow.Background = Brushes.LightGray;
				}
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(rw.label + " (" + LoadType(rw.loadType) + ")"))));
				for (int j = 0; j < _internalSize; j++)
				{
					tRow.Cells.Add(new TableCell(new Paragraph(new Run((rw.H_moment[j] * momentUnitsConv).ToString("0.00")))));
				}
			}

			for (int i = 0; i < Wall.transient.Count; i++)
			{
				var rw = Wall.transient[i];
				table.RowGroups[1].Rows.Add(new TableRow());
				// Transient moment rows also start after permOffset permanent rows. Their shading
				// uses the row count, which continues the same alternation.
				tRow = table.RowGroups[1].Rows[i + permOffset + 1];
				if (table.RowGroups[1].Rows.Count % 2 == 0)
				{
					tRow.Background = Brushes.LightGray;
				}
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(rw.label + " (" + LoadType(rw.loadType) + ")"))));
				for (int j = 0; j < _internalSize; j++)
				{
					tRow.Cells.Add(new TableCell(new Paragraph(new Run((rw.H_moment[j] * momentUnitsConv).ToString("0.00")))));
				}
			}

			figure = new Figure();
			figure.Padding = new Thickness(0);
			figure.Margin = new Thickness();
			figure.CanDelayPlacement = false;
			figure.Blocks.Add(table);

			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());

			table = new Table();
			table.Columns.Add(new TableColumn());
			table.Columns.Add(new TableColumn());
			table.Columns.Add(new TableColumn());

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());

			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Factored Moment" + momentUnits)
			{ FontWeight = FontWeights.Bold })));
			tRow.Cells[0].ColumnSpan = 2;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			// First index 2 of Wall._internalLabel is used for moment. The same trailing-character
			// trim applies, and the label must not be empty.
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment Load Case\n" + Wall._internalLabel[2, 0].Substring(0, Wall._internalLabel[2, 0].Length - 1)))));
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment Load Case\n" + Wall._internalLabel[2, 1].Substring(0, Wall._internalLabel[2, 1].Length - 1)))));
			tRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));

			figure = new Figure();
			figure.CanDelayPlacement = false;
			figure.Blocks.Add(table);
			figure.Padding = new Thickness(0);
			figure.Margin = new Thickness();

			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());

			table = new Table();
			for (int i = 0; i < _internalSize + 1; i++)
				table.Columns.Add(new TableColumn());

			// The label column is sized to the measured width of "Maximum Bearing Moment", without
			// units.
			size = RunSize(new Run("Maximum Bearing Moment") { FontFamily = fDoc.FontFamily, FontStyle = fDoc.FontStyle, FontWeight = fDoc.FontWeight, FontStretch = fDoc.FontStretch, FontSize = fDoc.FontSize });
			table.Columns[0].Width = new GridLength(size.Width + 10);

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());

			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Bearing and Sliding Moment" + momentUnits)
			{ FontWeight = FontWeights.Bold })));
			tRow.Cells[0].ColumnSpan = 4;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i/(_internalSize-1d)*Wall.lengthHeel*lenLargeConv)))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[1];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Moment"))));
			tRow.Background = Brushes.LightGray;
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[2, 0, i]* momentUnitsConv).ToString("0.00")))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[2];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Moment"))));
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[2, 1, i]* momentUnitsConv).ToString("0.00")))));


			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[3];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Moment"))));
			tRow.Background = Brushes.LightGray;
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[2, 0, i]* momentUnitsConv).ToString("0.00")))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[4];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Moment"))));
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[2, 1, i]* momentUnitsConv).ToString("0.00")))));

			figure = new Figure();
			figure.Padding = new Thickness(0);
			figure.CanDelayPlacement = false;
			figure.Margin = new Thickness();

			figure.Blocks.Add(table);
			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());


			table = new Table();

			// The run takes the document's font so RunSize measures it as it would appear. The
			// result sizes the label column of the controlling moment table.
			_run = new Run("Maximum Moment" + momentUnits){ FontFamily = fDoc.FontFamily, FontStyle = fDoc.FontStyle, FontWeight = fDoc.FontWeight, FontStretch = fDoc.FontStretch, FontSize = fDoc.FontSize };
			size = RunSize(_run);

			for (int i = 0; i < _internalSize + 1; i++)
			{
				table.Columns.Add(new TableColumn());
			}

			table.Columns[0].Width = new GridLength(size.Width + 10);

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());

			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Controlling Load Combination for Moment" + momentUnits)
			{ FontWeight = FontWeights.Bold })));
			// The title of the controlling moment table spans six columns.
			tRow.Cells[0].ColumnSpan = 6;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
			for (int i = 0; i < _internalSize; i++)
			{
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i/(_internalSize-1d)*Wall.lengthHeel*lenLargeConv)))));
			}

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[1];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment"))));
			tRow.Background = Brushes.LightGray;
			for (int i = 0; i < _internalSize; i++)
			{
				// Wall._internal[2, 0, i] and [2, 1, i] are the controlling minimum and maximum
				// moment at station i.
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[2, 0, i] * momentUnitsConv).ToString("0.00")))));
			}

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[2];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment"))));
			for (int i = 0; i < _internalSize; i++)
			{
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[2, 1, i] * momentUnitsConv).ToString("0.00")))));
			}

			figure = new Figure();
			figure.Padding = new Thickness(0);
			figure.CanDelayPlacement = false;
			figure.Margin = new Thickness();
			figure.Blocks.Add(table);
			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());

			// Named Moment_ and registered with the section's entry as its first argument, like
			// the shear table.
			table.Name = "Moment_";
			var _row3 = new MyBlock(_strRow, table);

			blockList.Add(_row3);

			// The axial tables follow the same four-table pattern. Axial values use shearUnits and
			// shearUnitsConv rather than the moment units.
			table = new Table();
			for (int i = 0; i < _internalSize + 1; i++)
			{
				table.Columns.Add(new TableColumn());
			}

			table.Columns[0].Width = new GridLength(sampleText.Width + 10);

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());

			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Unfactored Axial" + shearUnits)
			{ FontWeight = FontWeights.Bold })));
			tRow.Cells[0].ColumnSpan = 2;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i/(_internalSize-1d)*Wall.lengthHeel*lenLargeConv)))));

			// Axial load rows start at index 1, after the distance header. Banding uses the row
			// count as in the shear table.
			for (int i = 0; i < current.Count; i++)
			{
				var rw = Wall.permanent[i];
				table.RowGroups[1].Rows.Add(new TableRow());
				tRow = table.RowGroups[1].Rows[i + 1];
				if (table.RowGroups[1].Rows.Count % 2 == 0)
				{
					tRow.Background = Brushes.LightGray;
				}
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(rw.label + " (" + LoadType(rw.loadType) + ")"))));
				for (int j = 0; j < _internalSize; j++)
				{
					// Each load's H_axial supplies the per-station values, converted with
					// shearUnitsConv.
					tRow.Cells.Add(new TableCell(new Paragraph(new Run((rw.H_axial[j] * shearUnitsConv).ToString("0.00")))));
				}
			}

			for (int i = 0; i < Wall.transient.Count; i++)
			{
				var rw = Wall.transient[i];
				table.RowGroups[1].Rows.Add(new TableRow());
				tRow = table.RowGroups[1].Rows[i + permOffset + 1];
				if (table.RowGroups[1].Rows.Count % 2 == 0)
				{
					tRow.Background = Brushes.LightGray;
				}
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(rw.label + " (" + LoadType(rw.loadType) + ")"))));
				for (int j = 0; j < _internalSize; j++)
				{
					tRow.Cells.Add(new TableCell(new Paragraph(new Run((rw.H_axial[j] * shearUnitsConv).ToString("0.00")))));
				}
			}

			figure = new Figure();
			figure.Padding = new Thickness(0);
			figure.CanDelayPlacement = false;
			figure.Margin = new Thickness();
			figure.Blocks.Add(table);

			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());

			// This factored table has four columns. The two label cells are followed by two empty
			// cells.
			table = new Table();
			table.Columns.Add(new TableColumn());
			table.Columns.Add(new TableColumn());
			table.Columns.Add(new TableColumn());
			table.Columns.Add(new TableColumn());

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());

			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Factored Axial" + shearUnits)
			{ FontWeight = FontWeights.Bold })));
			tRow.Cells[0].ColumnSpan = 2;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			// First index 0 of Wall._internalLabel is used for axial force, with the same
			// non-empty requirement for the trimmed label.
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial Load Case\n" + Wall._internalLabel[0, 0].Substring(0, Wall._internalLabel[0, 0].Length - 1)))));
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial Load Case\n" + Wall._internalLabel[0, 1].Substring(0, Wall._internalLabel[0, 1].Length - 1)))));
			tRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));
			tRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));

			figure = new Figure();
			figure.CanDelayPlacement = false;
			figure.Blocks.Add(table);
			figure.Padding = new Thickness(0);
			figure.Margin = new Thickness();

			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());

			table = new Table();
			for (int i = 0; i < _internalSize + 1; i++)
				table.Columns.Add(new TableColumn());

			// The label column width is measured from "Maximum Bearing Moment" plus shear units,
			// in the document's font.
			size = RunSize(new Run("Maximum Bearing Moment" + shearUnits) { FontFamily = fDoc.FontFamily, FontStyle = fDoc.FontStyle, FontWeight = fDoc.FontWeight, FontStretch = fDoc.FontStretch, FontSize = fDoc.FontSize });
			table.Columns[0].Width = new GridLength(size.Width + 10);

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());

			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Bearing and Sliding Axial" + shearUnits)
			{ FontWeight = FontWeights.Bold })));
			// First index 0 selects axial force in the sliding and bearing arrays below.
			tRow.Cells[0].ColumnSpan = 2;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i/(_internalSize-1d)*Wall.lengthHeel*lenLargeConv)))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[1];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Axial"))));
			tRow.Background = Brushes.LightGray;

			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[0, 0, i]* shearUnitsConv).ToString("0.00")))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[2];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Axial"))));
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[0, 1, i]* shearUnitsConv).ToString("0.00")))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[3];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Axial"))));
			tRow.Background = Brushes.LightGray;
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[0, 0, i]* shearUnitsConv).ToString("0.00")))));

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[4];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Axial"))));
			for (int i = 0; i < _internalSize; i++)
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[0, 1, i]* shearUnitsConv).ToString("0.00")))));

			figure = new Figure();
			figure.Padding = new Thickness(0);
			figure.CanDelayPlacement = false;
			figure.Margin = new Thickness();

			figure.Blocks.Add(table);
			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());


			table = new Table();
			for (int i = 0; i < _internalSize + 1; i++)
			{
				table.Columns.Add(new TableColumn());
			}

			table.Columns[0].Width = new GridLength(sampleText.Width + 10);

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[0].Rows.Add(new TableRow());

			tRow = table.RowGroups[0].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Controlling Load Combination for Axial" + shearUnits)
			{ FontWeight = FontWeights.Bold })));
			// The title of the controlling axial table spans four columns.
			tRow.Cells[0].ColumnSpan = 4;

			table.RowGroups.Add(new TableRowGroup());
			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[0];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
			for (int i = 0; i < _internalSize; i++)
			{
				tRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i/(_internalSize-1d)*Wall.lengthHeel*lenLargeConv)))));
			}


			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[1];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial"))));
			tRow.Background = Brushes.LightGray;
			for (int i = 0; i < _internalSize; i++)
			{
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[0, 0, i] * shearUnitsConv).ToString("0.00")))));
			}

			table.RowGroups[1].Rows.Add(new TableRow());

			tRow = table.RowGroups[1].Rows[2];
			tRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial"))));
			for (int i = 0; i < _internalSize; i++)
			{
				tRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[0, 1, i] * shearUnitsConv).ToString("0.00")))));
			}

			figure = new Figure();
			figure.Padding = new Thickness(0);
			figure.Margin = new Thickness();
			figure.CanDelayPlacement = false;
			figure.Blocks.Add(table);
			para.Inlines.Add(figure);
			para.Inlines.Add(new LineBreak());
			// The last registered table is named Axial_. The table is already inside its figure,
			// so setting the name here still affects the placed table.
			table.Name = "Axial_";
			MyBlock _row2 = new MyBlock(_strRow, table);

			blockList.Add(_row2);

            // The paragraph is attached only after every figure is in place. The section is then
            // appended to the end of fDoc, after any blocks it already holds. Calling the method
            // again adds a second "Heel_Forces" section and four more blockList entries.
            section.Blocks.Add(para);
            fDoc.Blocks.Add(section);
        }
	}
}
