using System.Windows.Forms;
using devDept.Eyeshot;

namespace Renledex.Controls
{
    /// <summary>
    /// Windows Forms control filled by an Eyeshot viewport, hosted by winStripFooting.
    /// </summary>
    public class ctrlEyeShotWF : UserControl
    {
        public ViewportLayout ViewPort { get; } = new ViewportLayout { Dock = DockStyle.Fill };

        public ctrlEyeShotWF()
        {
            Controls.Add(ViewPort);
        }
    }
}
