using System.Windows.Controls;

namespace MyFlow
{
    /// <summary>
    /// The report viewer of MilaVio.RetainingWall.
    /// </summary>
    public class MyFlowDocumentReader : FlowDocumentReader
    {
    }
}
