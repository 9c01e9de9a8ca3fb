
namespace BELNETEC.BrDR.Domain.Manager.Helpers.License
{
    /// <summary>
    /// What the licence command delegates (CommandEventHandler, CancelCommandEventHandler) hand on; nothing raises them.
    /// </summary>
    public class CommandEventArgs : System.EventArgs { }

    public class CancelCommandEventArgs : CommandEventArgs { }
}
