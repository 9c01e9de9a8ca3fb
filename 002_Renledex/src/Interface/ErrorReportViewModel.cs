/*
 * View model for the error report window, exposing one ErrorReport's fields as bindable properties
 * and offering two commands. SaveReport writes the report with BinaryFormatter to a .eer file the
 * user picks. TransmitReport serializes the same report into memory, uploads it through the
 * Zendesk API and opens a ticket carrying the description. SetErrorMessage fills Message from an
 * exception chain, and OpenReport reads a saved file back, admitting only the ErrorReport type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;
using System.Windows.Input;

using Renledex.Core;

using ZendeskApi_v2;
using ZendeskApi_v2.Models.Tickets;
using ZendeskApi_v2.Models.Shared;

using DevExpress.Mvvm;
using System.Windows;

namespace Renledex.Interface
{
	//===================================================
	public class ErrorReportViewModel : ViewModelBase
	{
		#region Constructor
		//-------------------------------------------------------
		public ErrorReportViewModel()
		{
			InitializeCommands();
		}
		#endregion

		#region Public Properties
		//-------------------------------------------------------
		public string Description
		{
			get => Report.description;
			set
			{
				// Passing the Report's field by ref writes straight into the ErrorReport and
				// raises change notification under the given name; each wrapper below follows this
				// pattern.
				this.SetProperty(ref Report.description, value, "Description");
			}
		}

		public string Email
		{
			get => Report.customerEmail;
			set
			{
				this.SetProperty(ref Report.customerEmail, value, "Email");
			}
		}

		public bool EmailCustomer
		{
			get => Report.emailReponseExpected;
			set
			{
				this.SetProperty(ref Report.emailReponseExpected, value, "EmailCustomer");
			}
		}

		public string Message
		{
			get => Report.errorMessage;
			set
			{
				this.SetProperty(ref Report.errorMessage, value, "Message");
			}
		}

		public string Name
		{
			get => Report.customerName;
			set
			{
				this.SetProperty(ref Report.customerName, value, "Name");
			}
		}

		public ErrorReport Report
		{
			get { return GetProperty(() => Report); }
			set { SetProperty(() => Report, value); }
		}

		public ICommand SaveReport
		{
			get { return GetProperty(() => SaveReport); }
			set { SetProperty(() => SaveReport, value); }
		}

		public ICommand TransmitReport
		{
			get { return GetProperty(() => TransmitReport); }
			set { SetProperty(() => TransmitReport, value); }
		}
		#endregion

		#region Event Handlers
		#endregion

		#region Public Methods
		public void SetErrorMessage(Exception e)
		{
			if(e == null) return;

			string message = "";
			string stackTrace = e.StackTrace;
			// Walks the InnerException chain, one message per line, outermost first, while the
			// stack trace comes only from the outermost exception. A wrapping B gives "A\r\nB\r\n"
			// before the stack trace section.
			do
			{
				message += string.Format("{0}\r\n", e.Message);
				e = e.InnerException;
			} while(e != null);

			Message = string.Format("Message:\r\n{0}\r\n\r\nStack Trace:\r\n{1}", message, stackTrace);
		}
		#endregion

		#region Privates
		protected override void OnInitializeInDesignMode()
		{
			SetDefaultValues();
			Message = LoremIpsum(100, 100, 10, 20, 2);
			Email = "sample.user@mail.example";
			Name = "Sample User";
			Description = LoremIpsum(40, 40, 10, 20, 1);

			base.OnInitializeInDesignMode();
		}

		//-------------------------------------------------------
		protected override void OnInitializeInRuntime()
		{
			SetDefaultValues();

			base.OnInitializeInRuntime();
		}

		//--------------------------------------------------------
		/// <param name="minWords">Least number of words in a sentence.</param>
		/// <param name="maxWords">Most number of words in a sentence.</param>
		/// <param name="minSentences">Least number of sentences in a paragraph.</param>
		/// <param name="maxSentences">Most number of sentences in a paragraph.</param>
		/// <param name="numParagraphs">Number of paragraphs to generate.</param>
		/// <returns>A string of lorem ipsum text.</returns>
		private static string LoremIpsum(int minWords, int maxWords,
			int minSentences, int maxSentences,
			int numParagraphs)
		{
			var words = new[]{"lorem", "ipsum", "dolor", "sit", "amet", "consectetuer",
				"adipiscing", "elit", "sed", "diam", "nonummy", "nibh", "euismod",
				"tincidunt", "ut", "laoreet", "dolore", "magna", "aliquam", "erat"
			};
			var rand = new System.Random();
			// rand.Next(n) returns 0 to n-1, so bounds 10 and 20 yield 11 to 20 sentences. With
			// equal bounds, such as 100 and 100 for words, Next(0) returns 0 and the count is
			// exactly 101.
			int numSentences = rand.Next(maxSentences - minSentences) + minSentences + 1;
			int numWords = rand.Next(maxWords - minWords) + minWords + 1;

			var result = new System.Text.StringBuilder();

			// Counts are drawn once, so every paragraph has the same number of sentences and every
			// sentence the same number of words.
			for(int p = 0; p < numParagraphs; p++)
			{
				result.Append("<p>");
				for(int s = 0; s < numSentences; s++)
				{
					for(int w = 0; w < numWords; w++)
					{
						if(w > 0) result.Append(" ");
						result.Append(words[rand.Next(words.Length)]);
					}
					result.Append(". ");
				}
				result.Append("</p>");
			}

			return result.ToString();
		}

		private void InitializeCommands()
		{
			TransmitReport = new Renledex.Core.RelayCommand(TransmitReportExecute, IsValidEmail);
			SaveReport = new Renledex.Core.RelayCommand(SaveReportExecute);
		}

		//-------------------------------------------------------
		private bool IsValidEmail()
		{
			// With no email reply requested, any address passes. Otherwise the text must parse as
			// a MailAddress whose Address equals the whole input, so a display-name form like Name
			// <address> parses but fails; null or unparsable text gives false.
			if (!EmailCustomer) return true;
			try
			{
				System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(Email);
				return address.Address == Email;
			}
			catch { return false; }
		}

		//-------------------------------------------------------
		private ErrorReport OpenReport(string fileName)
		{
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			var br = new BinaryReader(fs);
			fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			ErrorReport obj = null;
			// The binder admits only ErrorReport. On any failure the reason is shown in a message
			// box and the exception is rethrown, and the stream is closed either way.
			try
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new ErrorReportBinder();
				obj = (ErrorReport)bf.Deserialize(fs);
			}
			catch(Exception e)
			{
				MessageBox.Show("Failed to deserialize. Reason: " + e.Message);
				throw;
			}
			finally
			{
				fs.Close();
			}
			return obj;
		}

		//-------------------------------------------------------
		private void SaveReportExecute()
		{
			try
			{
				Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
				dialog.Filter = "Renledex Error Report (.eer)|*.eer";
				// Nothing is written if the dialog is cancelled, and FileMode.Create overwrites an
				// existing file; any failure only shows a message box.
				if(dialog.ShowDialog() == true)
				{
					using(FileStream fs = new FileStream(dialog.FileName, FileMode.Create))
					{
						BinaryFormatter bf = new BinaryFormatter();
						bf.Serialize(fs, Report);
					}

					MessageBox.Show("File saved.");
				}
			}
			catch 
			{
				MessageBox.Show("Failed to save report. Please contact techsupport@support.example for assistance.");
			}
		}

		private void SetDefaultValues()
		{
			// Report has to be replaced before Description is set, because that setter writes into
			// Report's field.
			Report = new ErrorReport();

			Description = "Enter descrption of the problem";
		}

		//-------------------------------------------------------
		private void TransmitReportExecute()
		{
			// Sets the allowed TLS versions for the whole process before the HTTPS calls.
			System.Net.ServicePointManager.SecurityProtocol =
				System.Net.SecurityProtocolType.Tls |
				System.Net.SecurityProtocolType.Tls11 |
				System.Net.SecurityProtocolType.Tls12;

			try
			{
				ZendeskApi api = new ZendeskApi("YOUR_ZENDESK_SUBDOMAIN", "YOUR_ZENDESK_USER", "", "YOUR_ZENDESK_API_TOKEN", "en-us");

				// Joins the short date, program name, version and either the user's name or
				// "unknown"; the attachment name adds .eer to this subject.
				string subject = string.Format("{0}_{1}_{2}_{3}_report", DateTime.Now.ToShortDateString(), Report.programName, Report.programVersion, EmailCustomer ? Name : "unknown");
				string fileName = subject + ".eer";

				using(MemoryStream ms = new MemoryStream())
				{
					BinaryFormatter bf = new BinaryFormatter();
					bf.Serialize(ms, Report);
					// The upload returns a token, and listing it under the comment's Uploads
					// attaches the file to the new ticket.
					ms.Position = 0;
					var response = api.Attachments.UploadAttachment(new ZenFile
					{
						ContentType = "Serialized Data",
						FileName = fileName,
						FileData = ms.ToArray(),
					});

					Assembly a = Assembly.GetExecutingAssembly();

					// Contact details go on the ticket only when a reply is expected; otherwise
					// fixed "unknown" values are sent. Any failure in upload or ticket creation
					// ends in a message box.
					var ticket = new Ticket()
					{
						Requester = new Requester()
						{
							Email = EmailCustomer ? Email : "unknown@unknown.example",
							Name = EmailCustomer? Name : "unknown"
						},
						Subject = subject,
						Priority = "normal",
						Comment = new Comment()
						{
							Body = Description,
							Public = true,
							Uploads = new List<string> { response.Token },
						}
					};
					var z = api.Tickets.CreateTicket(ticket);

				}

				MessageBox.Show("Report submitted");
			}
			catch(Exception)
			{
				MessageBox.Show("Failed to send report. Please save report to disk and email manualy to techsupport@support.example");
			}
		}

		//-------------------------------------------------------
		private sealed class ErrorReportBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Binds by full type name alone, whatever the assembly; any other type in the
				// stream throws SerializationException and stops deserialization.
				if(typeName == typeof(ErrorReport).FullName) return typeof(ErrorReport);
				throw new SerializationException("Unexpected type in error report: " + typeName);
			}
		}
		#endregion
	}
}
