/*
 * Value converters and a template selector that turn bound values into list entries for the
 * start-up window. FileContentConverter packs a path or object, along with the winStartUpScreen
 * passed as the second binding value, into a FileContent. IconSelect then builds a DataTemplate in
 * code from that FileContent, choosing by DisplayMode between a text row, a bordered row with a
 * preview canvas, or a larger tile. Size changes of the generated canvases are passed back to the
 * window, which does the drawing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using System.Globalization;
using Renledex.Core;
using System.Windows.Media.Animation;
using System.IO;

namespace Renledex.Interface
{
	/// <summary>
	/// One-way converter: a path to an existing directory becomes its last segment, so
	/// C:\Work\Alpha gives Alpha. Null, non-directory values and paths ending in a separator, where
	/// GetFileName returns empty, all give an empty string.
	/// </summary>
	public class DirectoryNameConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if(value == null) return "";
			if(Directory.Exists(value.ToString()))
				return System.IO.Path.GetFileName(value.ToString());
			return "";
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	//----- FileContentConverter -----
	public class FileContent
	{
		/// <summary>
		/// Carries data from FileContentConverter to IconSelect: DisplayMode picks the layout,
		/// Project is what gets shown, and window receives the canvas size changes.
		/// </summary>
		public int DisplayMode;
		public object Project;
		public winStartUpScreen window;
	}

	public class FileContentConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			FileContent fileContent = new FileContent();
			// With fewer than two values or a null, an empty FileContent is returned. Its Project
			// is null, and IconSelect then gives it an empty template.
			if (values.GetLength(0) < 2 || values[0] == null || values[1] == null) return fileContent;
			fileContent.window = values[1] as winStartUpScreen;
			// DisplayMode is read from the window only when the second value is a
			// winStartUpScreen; otherwise it stays 0, the plain text layout.
			if (fileContent.window != null) fileContent.DisplayMode = fileContent.window.DisplayStyle;

			// An existing file path is replaced by what the window's GetFile returns for it; any
			// other value, including a path to nothing on disk, passes through unchanged as
			// Project.
			if (File.Exists(values[0].ToString()))
			{
                String FileName = values[0].ToString();
                fileContent.Project = fileContent.window.GetFile(FileName);
			}
			else fileContent.Project = values[0];

			return fileContent;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	//----- IconSelect -----
	public class IconSelect : DataTemplateSelector
	{
		//-------------------------------------------------------
		private winStartUpScreen _win;

		/// <summary>
		/// Builds a new DataTemplate on every call, and an item without a Project gets one with no
		/// visual tree. The tree is Border, then DockPanel, then the children for DisplayMode 0, 1
		/// or any other value.
		/// </summary>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			DataTemplate template = new DataTemplate();
			FileContent fc = item as FileContent;
			if (fc != null && fc.Project != null)
			{
				// Kept so CanvasSizeChanged can reach the window; it holds the window of the item
				// selected most recently.
				_win = fc.window;
				FrameworkElementFactory elementFactory = new FrameworkElementFactory(typeof(Border));
				elementFactory.SetValue(Border.BackgroundProperty, Brushes.Transparent);
				FrameworkElementFactory elementFactoryDock = new FrameworkElementFactory(typeof(DockPanel));
				if (fc.DisplayMode == 0)
				{
					FrameworkElementFactory elementFactoryLabel = new FrameworkElementFactory(typeof(TextBlock));
					elementFactoryLabel.SetValue(FrameworkElement.MarginProperty, new Thickness(24, 0, 0, 0));
					elementFactoryLabel.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
					elementFactoryLabel.SetValue(TextBlock.TextProperty, fc.Project.ToString());
					// The text width follows the icFiles list's actual width, so the row spans the
					// list as it resizes.
					Binding b1 = new Binding("ActualWidth") { Source = _win.icFiles };
					elementFactoryLabel.SetBinding(FrameworkElement.WidthProperty, b1);
					elementFactoryDock.AppendChild(elementFactoryLabel);

				}
				else if (fc.DisplayMode == 1)
				{
                    elementFactory.SetValue(Border.BorderThicknessProperty, new Thickness(1));
                    elementFactory.SetValue(Border.BorderBrushProperty, Brushes.Black);

                    FrameworkElementFactory elementFactoryLabel = new FrameworkElementFactory(typeof(TextBlock));
					elementFactoryLabel.SetValue(TextBlock.TextProperty, fc.Project.ToString());
					elementFactoryLabel.SetValue(DockPanel.DockProperty, Dock.Left);
					elementFactoryLabel.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
					elementFactoryLabel.SetValue(FrameworkElement.WidthProperty, 160.0);
					elementFactoryLabel.SetValue(FrameworkElement.MarginProperty, new Thickness(10, 0, 0, 0));
					elementFactoryDock.AppendChild(elementFactoryLabel);

					// Added after the 160-wide label, so as the dock's last child it takes the
					// remaining space; its size changes go through CanvasSizeChanged and its
					// DataContext is the Project.
					FrameworkElementFactory elementFactoryCanvas = new FrameworkElementFactory(typeof(DimensionCanvas));
					elementFactoryCanvas.AddHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(CanvasSizeChanged));
					elementFactoryCanvas.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 5, 10, 5));
					elementFactoryCanvas.SetValue(FrameworkElement.WidthProperty, 100.0);
					elementFactoryCanvas.SetValue(FrameworkElement.DataContextProperty, fc.Project);
					elementFactoryCanvas.SetValue(FrameworkElement.HeightProperty, 100.0);

					elementFactoryDock.AppendChild(elementFactoryCanvas);
				}
				else
				{
                    elementFactory.SetValue(Border.BorderThicknessProperty, new Thickness(1));
                    elementFactory.SetValue(Border.BorderBrushProperty, Brushes.Black);

                    FrameworkElementFactory elementFactoryLabel = new FrameworkElementFactory(typeof(TextBlock));
					elementFactoryLabel.SetValue(TextBlock.TextProperty, fc.Project.ToString());
					elementFactoryLabel.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Center);
					elementFactoryLabel.SetValue(DockPanel.DockProperty, Dock.Bottom);
					elementFactoryLabel.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 0, 5));
					elementFactoryDock.AppendChild(elementFactoryLabel);

					// The label docks to the bottom first, so the 210 by 200 canvas added after it
					// fills the space above.
					FrameworkElementFactory elementFactoryCanvas = new FrameworkElementFactory(typeof(DimensionCanvas));
					elementFactoryCanvas.AddHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(CanvasSizeChanged));
					elementFactoryCanvas.SetValue(FrameworkElement.MarginProperty, new Thickness(10));
					elementFactoryCanvas.SetValue(FrameworkElement.DataContextProperty, fc.Project);
					elementFactoryCanvas.SetValue(FrameworkElement.WidthProperty, 210.0);
					elementFactoryCanvas.SetValue(FrameworkElement.HeightProperty, 200.0);
					elementFactoryDock.AppendChild(elementFactoryCanvas);
				}
				elementFactory.AppendChild(elementFactoryDock);
				template.VisualTree = elementFactory;
			}
			return template;
		}

		//-------------------------------------------------------
		private void CanvasSizeChanged(object sender, SizeChangedEventArgs e)

		{
			// Hands drawing to the window on resize. If that throws, the exception is swallowed;
			// when the sender is a Canvas, a label with error text, sized to the canvas's set
			// Width and Height, is added in its place.
			try
			{
				_win?.Canvas_SizeChanged(sender, e);
			}
			catch (Exception)
			{
				Canvas c = sender as Canvas;
				if (c != null)
				{
					Label l = new Label()
					{
						Content = new TextBlock() { Text = "Error rending image", TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center },
						FontFamily = new FontFamily("Veranda"),
						FontSize = 14,
						Width = c.Width,
						Height = c.Height,
						HorizontalContentAlignment = HorizontalAlignment.Stretch,
						VerticalContentAlignment = VerticalAlignment.Center
					};
					c.Children.Add(l);
					return;
				}
			}
		}
	}
}
