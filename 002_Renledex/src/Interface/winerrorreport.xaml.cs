/*
 * Code-behind of the error report window, which keeps its view model in a dependency property. The
 * default value is one instance made at registration, so every window that never assigns ViewModel
 * shares it. The constructor writes prompt text into that model's Report fields directly, with no
 * change notification, before InitializeComponent creates the bindings.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using Renledex.Core;

namespace Renledex.Interface
{
	//===================================================
	public partial class winErrorReport : Window
	{
		#region Public Dependency Properties
		public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(ErrorReportViewModel), typeof(winErrorReport), new PropertyMetadata(new ErrorReportViewModel()));
		#endregion

		#region Constructor
		//-------------------------------------------------------
		public winErrorReport()
		{
			ViewModel.Report.customerEmail = "email address";
			ViewModel.Report.customerName = "customer name";
			InitializeComponent();
		}
		#endregion

		#region Public Properties
		public ErrorReportViewModel ViewModel
		{
			get { return (ErrorReportViewModel)GetValue(ViewModelProperty); }
			set { SetValue(ViewModelProperty, value); }
		}
		#endregion

		#region Event Handlers
		//-------------------------------------------------------
		private void Close_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
