namespace Renledex
{
    /// <summary>
    /// A report tree entry that brings its block of the report into view.
    /// </summary>
    public class MyTreeViewItem : System.Windows.Controls.TreeViewItem
    {
        public System.Windows.Documents.Block block;
    }
}
