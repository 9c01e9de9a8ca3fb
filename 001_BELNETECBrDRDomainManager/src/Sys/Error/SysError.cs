/*
 * Collects errors and warnings from anywhere in the process under one lock and hands them out in
 * batches. Callers use the Add overloads, which record the calling member, file and line through
 * caller-info attributes. ReportErrors takes everything gathered so far, empties the list and
 * raises ErrorEvent once with that batch. SysErrorItem.ToString formats each entry, and
 * SysErrorEventArgs joins the entries into one text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BELNETEC.BrDR.Sys.Error
{
    public enum ErrorType
    {
        Error,
        Warning,
    }

    /// <summary>
    /// One logged error with where it was raised.
    /// </summary>
    public class SysErrorItem
    {
        public ErrorType ErrorType { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
        public string MemberName { get; set; }
        public string SourceFilePath { get; set; }
        public int SourceLineNumber { get; set; }

        public override string ToString()
        {
            // An entry with a message and an exception reads "Error: Disk full (IOException:
            // denied) [Save, a.cs:40]". With an empty message no space is inserted, giving "Error:
            // (IOException: denied) [Save, a.cs:40]".
            var sText = ErrorType + ": " + Message;
            if (Exception != null)
                sText += (string.IsNullOrEmpty(Message) ? "" : " ") + "(" + Exception.GetType().Name + ": " + Exception.Message + ")";
            return sText + " [" + MemberName + ", " + SourceFilePath + ":" + SourceLineNumber + "]";
        }
    }

    public class SysErrorEventArgs : EventArgs
    {
        public SysErrorEventArgs(IReadOnlyList<SysErrorItem> errors)
        {
            Errors = errors;
        }

        public IReadOnlyList<SysErrorItem> Errors { get; }

        public string GetDebugMessage()
        {
            // Puts one line per item, joined by the platform newline; an empty list gives an empty
            // string.
            return string.Join(Environment.NewLine, Errors.Select(e => e.ToString()));
        }
    }

    /// <summary>
    /// The process-wide error log: Add collects errors, ReportErrors hands the collected ones to ErrorEvent and
    /// clears the list.
    /// </summary>
    public static class SysError
    {
        /// <summary>
        /// A single shared list, locked on every access, so threads can keep adding while another
        /// thread reports.
        /// </summary>
        private static readonly List<SysErrorItem> m_Errors = new List<SysErrorItem>();

        public static event EventHandler<SysErrorEventArgs> ErrorEvent;

        public static IReadOnlyList<SysErrorItem> Errors
        {
            // Returns a copy taken under the lock. Later Adds don't show up in it, and changing it
            // does not touch the log.
            get { lock (m_Errors) return m_Errors.ToList(); }
        }

        /// <summary>
        /// The other overloads funnel into this one, and only this overload can record a Warning.
        /// </summary>
        public static void Add(ErrorType errorType, string sMessage, Exception exception, string sMemberName, string sSourceFilePath, int iSourceLineNumber)
        {
            lock (m_Errors)
                m_Errors.Add(new SysErrorItem { ErrorType = errorType, Message = sMessage, Exception = exception, MemberName = sMemberName, SourceFilePath = sSourceFilePath, SourceLineNumber = iSourceLineNumber });
        }

        /// <summary>
        /// When the caller leaves out member, file and line, the caller-info attributes fill them
        /// in at the call site; passing them explicitly overrides that.
        /// </summary>
        public static void Add(string sMessage, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "", [CallerLineNumber] int iSourceLineNumber = 0)
        {
            Add(ErrorType.Error, sMessage, null, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        public static void Add(Exception exception, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "", [CallerLineNumber] int iSourceLineNumber = 0)
        {
            // Exception-only entries get an empty message, which ToString prints without a leading
            // space.
            Add(ErrorType.Error, string.Empty, exception, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        public static void Add(string sMessage, Exception exception, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "", [CallerLineNumber] int iSourceLineNumber = 0)
        {
            Add(ErrorType.Error, sMessage, exception, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        public static void ReportErrors()
        {
            List<SysErrorItem> errors;
            lock (m_Errors)
            {
                // Copying and clearing happen in one lock, so an error added concurrently lands in
                // either this batch or the next, never in both or neither.
                errors = m_Errors.ToList();
                m_Errors.Clear();
            }
            // Nothing is raised for an empty batch. The event runs outside the lock with a null
            // sender, so other threads can keep adding while handlers run, and errors added by
            // handlers go into the next batch.
            if (errors.Count > 0)
                ErrorEvent?.Invoke(null, new SysErrorEventArgs(errors));
        }
    }
}

namespace BELNETEC.BrDR.Sys.Error
{
    /// <summary>
    /// Where a call to the error log stands in the source.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Returns the directory part of the calling source file's path.
        /// </summary>
        public static string GetSourceFileDirectory([System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "") => System.IO.Path.GetDirectoryName(sSourceFilePath);

        /// <summary>
        /// Simply echoes back the line number of the call site.
        /// </summary>
        public static int GetSourceLineNumber([System.Runtime.CompilerServices.CallerLineNumber] int iSourceLineNumber = 0) => iSourceLineNumber;
    }
}
