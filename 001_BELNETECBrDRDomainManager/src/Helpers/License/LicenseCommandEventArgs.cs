
namespace BELNETEC.BrDR.Domain.Manager.Helpers.License
{
    /// <summary>
    /// A licence command raised to its handlers.
    /// </summary>
    public class CommandEventArgs : System.EventArgs
    {
        public CommandEventArgs(string sCommandName)
        {
            CommandName = sCommandName;
        }

        public string CommandName { get; }
    }

    /// <summary>
    /// A licence command that a handler may cancel.
    /// </summary>
    public class CancelCommandEventArgs : CommandEventArgs
    {
        public CancelCommandEventArgs(string sCommandName) : base(sCommandName) { }

        public bool Cancel { get; set; }
    }
}
