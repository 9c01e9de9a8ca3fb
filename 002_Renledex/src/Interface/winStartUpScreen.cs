using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Renledex.Interface
{
    /// <summary>
    /// The files a start screen offers from a folder: those whose extension matches one of the
    /// program's extensions (".etc*" matches ".etc" and ".etcx"), sorted by name.
    /// </summary>
    public static class StartUpFileList
    {
        public static List<string> FilesIn(string folder, IEnumerable<string> extensions)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return new List<string>();
            return extensions.SelectMany(ext => Directory.GetFiles(folder, "*" + ext)).Distinct().OrderBy(Path.GetFileName).ToList();
        }
    }

    /// <summary>
    /// Start screen: the recent files, the files of the start-up folder and the default problems,
    /// drawn as text rows, small previews or tiles (DisplayStyle 0, 1, 2). A click shows the item in
    /// the preview pane through PreviewTemplate; a double click, or Open, opens it through the read
    /// callback, sets FileOpened and OpenedFile and closes the screen.
    /// </summary>
    public class winStartUpScreen : Window
    {
        Action<DimensionCanvas, object> draw;
        Func<string, object> read;
        readonly Dictionary<string, object> readFiles = new Dictionary<string, object>();
        List<string> extensions = new List<string>();
        IEnumerable<string> recentFiles = new List<string>();
        ObservableCollection<object> defaultProblems = new ObservableCollection<object>();
        readonly TextBlock title = new TextBlock { FontSize = 20, Margin = new Thickness(8) };
        readonly TextBlock folder = new TextBlock { Margin = new Thickness(8, 0, 8, 4), TextWrapping = TextWrapping.Wrap };
        readonly ListBox recent = new ListBox { Margin = new Thickness(8), BorderThickness = new Thickness(0) };
        readonly ContentControl preview = new ContentControl { Margin = new Thickness(8) };
        readonly ColumnDefinition leftColumn = new ColumnDefinition(), previewColumn = new ColumnDefinition();
        readonly Grid root = new Grid();
        Brush hover = Brushes.LightBlue;
        public readonly ItemsControl icFiles = new ItemsControl { Margin = new Thickness(8) };

        public winStartUpScreen()
        {
            Title = "Start";
            Width = 1000;
            Height = 650;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var open = new Button { Content = "Open...", Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Left, Padding = new Thickness(12, 2, 12, 2) };
            open.Click += (s, e) => Browse();
            recent.MouseDoubleClick += (s, e) => { if (recent.SelectedItem != null) OpenFile(recent.SelectedItem.ToString()); };
            recent.SelectionChanged += (s, e) => { if (recent.SelectedItem != null) Select(recent.SelectedItem); };

            var left = new DockPanel();
            foreach (UIElement e in new UIElement[] { title, open, folder, new TextBlock { Text = "Recent files", FontWeight = FontWeights.Bold, Margin = new Thickness(8, 8, 8, 0) } })
            {
                DockPanel.SetDock(e, Dock.Top);
                left.Children.Add(e);
            }
            left.Children.Add(recent);

            icFiles.ItemTemplateSelector = new IconSelect();
            var files = new ScrollViewer { Content = icFiles, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            leftColumn.Width = new GridLength(300);
            root.ColumnDefinitions.Add(leftColumn);
            root.ColumnDefinitions.Add(new ColumnDefinition());
            root.ColumnDefinitions.Add(previewColumn);
            Grid.SetColumn(files, 1);
            Grid.SetColumn(preview, 2);
            root.Children.Add(left);
            root.Children.Add(files);
            root.Children.Add(preview);
            Content = root;
        }

        /// <summary>
        /// Template that draws the chosen project in the preview pane.
        /// </summary>
        public DataTemplate PreviewTemplate { get => preview.ContentTemplate; set => preview.ContentTemplate = value; }
        public bool DisablePreviewPane { get; set; }
        public double LeftColumnWidth { get => leftColumn.Width.Value; set => leftColumn.Width = new GridLength(value); }
        /// <summary>
        /// 0: text rows, 1: rows with a small preview, else tiles.
        /// </summary>
        public int DisplayStyle { get; set; }
        public string StartUpFilePath { get; private set; }
        public bool ShowFilePreview { get; set; }
        public bool ShowDefaultProblems { get; set; }
        public bool FileOpened { get; private set; }
        public object OpenedFile { get; private set; }

        /// <summary>
        /// draw renders a project on a canvas; read loads a project from a file, or gives null.
        /// </summary>
        public void SetEvents(Action<DimensionCanvas, object> draw, Func<string, object> read)
        {
            this.draw = draw;
            this.read = read;
        }
        public void SetProgramInformation(List<string> extensions, string programName, string version, string description)
        {
            this.extensions = extensions;
            Title = programName;
            title.Text = (programName + " " + version + " " + description).Trim();
        }
        /// <summary>
        /// Colours of the header text, the left column, the selection, an item under the mouse,
        /// the recent-file list and the file area.
        /// </summary>
        public void SetColors(Brush foreground, Brush background, Brush highlight, Brush hover, Brush selection, Brush panel)
        {
            title.Foreground = foreground;
            ((Panel)root.Children[0]).Background = background;
            Resources[SystemColors.HighlightBrushKey] = highlight;
            this.hover = hover;
            recent.Background = selection;
            root.Background = panel;
        }
        public void SetParameters(string startUpFilePath, int displayStyle, bool showFilePreview, IEnumerable<string> recentFiles, bool showDefaultProblems, ObservableCollection<object> defaultProblems)
        {
            StartUpFilePath = startUpFilePath;
            DisplayStyle = displayStyle;
            ShowFilePreview = showFilePreview;
            this.recentFiles = recentFiles ?? new List<string>();
            ShowDefaultProblems = showDefaultProblems;
            this.defaultProblems = defaultProblems ?? new ObservableCollection<object>();
            Refresh();
        }

        /// <summary>
        /// Opens a file through the read callback; when it reads, the screen reports it and closes.
        /// </summary>
        public void OpenFile(string fileName)
        {
            object project = GetFile(fileName);
            if (project == null)
            {
                MessageBox.Show("Could not open " + fileName, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            Open(project);
        }

        /// <summary>
        /// The project of a file, read once through the read callback.
        /// </summary>
        public object GetFile(string fileName)
        {
            if (!readFiles.TryGetValue(fileName, out object project))
            {
                try { project = read?.Invoke(fileName); }
                catch (Exception) { project = null; }
                readFiles[fileName] = project;
            }
            return project;
        }

        /// <summary>
        /// Draws the project bound to a preview canvas.
        /// </summary>
        public void Canvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var canvas = (DimensionCanvas)sender;
            canvas.Children.Clear();
            if (canvas.DataContext != null)
                draw?.Invoke(canvas, canvas.DataContext);
        }

        void Open(object project)
        {
            OpenedFile = project;
            FileOpened = true;
            if (IsVisible)
                Close();
        }

        void Select(object item)
        {
            object project = item is string file ? GetFile(file) : item;
            preview.Content = !DisablePreviewPane && ShowFilePreview ? project : null;
        }

        void Refresh()
        {
            folder.Text = StartUpFilePath;
            recent.ItemsSource = recentFiles.Where(File.Exists).ToList();
            previewColumn.Width = DisablePreviewPane || !ShowFilePreview ? new GridLength(0) : new GridLength(1, GridUnitType.Star);

            var items = new List<object>(StartUpFileList.FilesIn(StartUpFilePath, extensions));
            if (ShowDefaultProblems)
                items.AddRange(defaultProblems);
            icFiles.Items.Clear();
            foreach (object item in items)
            {
                var content = (FileContent)new FileContentConverter().Convert(new[] { item, this }, typeof(object), null, null);
                var border = new Border { Child = new ContentPresenter { Content = content, ContentTemplateSelector = icFiles.ItemTemplateSelector }, Cursor = Cursors.Hand, Background = Brushes.Transparent };
                border.MouseLeftButtonDown += (s, e) =>
                {
                    if (e.ClickCount == 2)
                        if (item is string file) OpenFile(file); else Open(item);
                    else
                        Select(item);
                };
                border.MouseEnter += (s, e) => border.Background = hover;
                border.MouseLeave += (s, e) => border.Background = Brushes.Transparent;
                icFiles.Items.Add(border);
            }
        }

        void Browse()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = Title + "|" + string.Join(";", extensions.Select(ext => "*" + ext)),
                InitialDirectory = StartUpFilePath
            };
            if (dialog.ShowDialog(this) == true)
                OpenFile(dialog.FileName);
        }
    }
}
