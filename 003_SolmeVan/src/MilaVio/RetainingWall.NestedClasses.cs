using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Media3D;


using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using System.Windows.Forms;

using System.Windows.Media.Animation;
using System.Xml.Schema;
using static MilaVio.RetainingWall;

namespace MilaVio
{
    public partial class RetainingWall : System.Windows.Controls.UserControl
    {
        #region Local Classes

        /// <summary>
        /// surcharge data type.
        /// </summary>
        public class surcharge
        {
            /// <summary>
            /// LoadType.
            /// </summary>
            /// <value>The type of the load.</value>
            public string LoadType { get; set; }

            /// <summary>
            /// Magnitude.
            /// </summary>
            /// <value>The magnitude.</value>
            public double Magnitude { get; set; }

            /// <summary>
            /// Number.
            /// </summary>
            /// <value>The number.</value>
            public int Number { get; set; }
        }

        /// <summary>
        /// MyBlock.
        /// </summary>
        internal class MyBlock
        {
            /// <summary>
            /// The brush.
            /// </summary>
            public System.Windows.Media.Brush brush;

            /// <summary>
            /// My parent.
            /// </summary>
            public RetainingWall.MyBlock myParent;

            /// <summary>
            /// My self.
            /// </summary>
            public System.Windows.Documents.Block mySelf;

            /// <summary>
            /// Initializes a new instance of the <see cref="MyBlock"/> class.
            /// </summary>
            /// <param name="parent">The parent.</param>
            /// <param name="self">The self.</param>
            public MyBlock(RetainingWall.MyBlock parent, System.Windows.Documents.Block self)
            {
                // Defaults to black until a caller assigns another brush.
                this.brush = System.Windows.Media.Brushes.Black;
                this.myParent = parent;
                this.mySelf = self;
            }
        }

        /// <summary>
        /// MyTextBlock.
        /// </summary>
        private class MyTextBlock : System.Windows.Controls.TextBlock
        {
            /// <summary>
            /// The brush.
            /// </summary>
            public System.Windows.Media.Brush brush;

            /// <summary>
            /// The level.
            /// </summary>
            public int level;

            /// <summary>
            /// The main form.
            /// </summary>
            public RetainingWall mainForm;

            /// <summary>
            /// The pt block.
            /// </summary>
            public System.Windows.Documents.Block ptBlock;

            /// <summary>
            /// Initializes a new instance of the <see cref="MyTextBlock"/> class.
            /// </summary>
            /// <param name="mainform">The mainform.</param>
            public MyTextBlock(RetainingWall mainform)
            {
                this.mainForm = mainform;
                // Defaults to black; set brush and level before calling Update.
                this.brush = System.Windows.Media.Brushes.Black;
            }

            /// <summary>
            /// Updates the specified title.
            /// </summary>
            /// <param name="Title">The title.</param>
            public void Update(string Title)
            {
                string temp = "";
                // Indents six spaces per nesting level, so a heading at level 2 gets 12 leading
                // spaces; level 0 or below gets none.
                for (int i = 0; i < 6 * level; i++) temp += " ";
                // Underscores in the title are shown as spaces.
                temp += Title.Replace("_", " ");
                System.Windows.Documents.Run r = new System.Windows.Documents.Run(temp);
                System.Windows.Documents.Hyperlink h = new System.Windows.Documents.Hyperlink(r);
                // The brush is read once when the link is built; changing brush afterwards does
                // not recolor an existing link.
                h.Foreground = brush;
                // Clearing decorations removes the default hyperlink underline so the heading
                // reads as plain text.
                h.TextDecorations = null;
                h.Click += new RoutedEventHandler(myHyper_Click);
                // Each call appends another hyperlink and never clears earlier inlines, so calling
                // Update twice shows the title twice.
                this.Inlines.Add(h);
            }

            /// <summary>
            /// My the hyper_ click.
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
            void myHyper_Click(object sender, RoutedEventArgs e)
            {
                // Switches to the report tab and calls Redraw only when the tab is not already
                // selected, so clicks made while viewing the report just scroll.
                if (!mainForm.tabReport.IsSelected)
                {
                    mainForm.tabReport.IsSelected = true;

                    mainForm.Redraw();
                }
                // ptBlock must be assigned before the heading is clicked, since it is dereferenced
                // here without a check.
                ptBlock.BringIntoView();
            }
        }
#endregion
    }
}
