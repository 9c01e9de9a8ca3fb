/*
 * Event data carrying one text message, stored unchecked in the constructor, so null is possible.
 */
using System;
namespace BELNETEC.BrDR.Domain.Manager {
    public class BRIDGEWareFeedbackEventArgs : System.EventArgs {
        public BRIDGEWareFeedbackEventArgs(string sMessage) {
            Message = sMessage;
        }
        /// <summary>
        /// Only this class and subclasses can change it after construction.
        /// </summary>
        public string Message { get; protected set; }
    }
}
