/*
 * A WPF dialog that asks its ExceptionCatcher to open a file during construction and binds to
 * itself. If opening fails, the dialog closes itself with a false result once loaded; otherwise
 * two buttons end it with true or false.
 */
using ExceptionSender;
using System.ComponentModel;
using System.Windows;

namespace SolmeVan
{
  /// <summary>
  /// Interaction logic for ExceptionOpener.xaml
  /// </summary>
  public partial class ExceptionOpener : Window, INotifyPropertyChanged
  {
    public ExceptionCatcher Data { get => data; set => data = value; }
    private ExceptionCatcher data = new ExceptionCatcher(null, null, null);

    bool close = false;

    public ExceptionOpener()
    {
      SelectLogFile();
      this.DataContext = this;
      InitializeComponent();
      // DialogResult can only be set while the dialog is shown, so the close waits for Loaded.
      if (close)
        Loaded += (sender, e) => DialogResult = false;
    }

    void SelectLogFile()
    {
      if (!data.OpenFile()) close = true;
    }

    void Button_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
    }
    void Button_Click_1(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Raised after loading so bindings reread Data once the file has been opened.
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
    }
  }
}
