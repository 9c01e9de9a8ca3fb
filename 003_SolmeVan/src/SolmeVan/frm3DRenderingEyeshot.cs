using System;
using System.Drawing;
using System.Windows.Forms;
using devDept.Eyeshot;

namespace SolmeVan
{
	/// <summary>
	/// The 3D view of the culvert: the concrete and the reinforcement that CulvertModeler builds
	/// for the project, each on its own layer of the viewport.
	/// </summary>
	public class frm3DRenderingEyeshot : Form
	{
		private readonly ViewportLayout viewportLayout1 = new ViewportLayout { Name = "viewportLayout1", Dock = DockStyle.Fill };

		public frm3DRenderingEyeshot()
		{
			// frmMain finds the open 3D view by this name.
			Name = "frm3DRendering";
			Text = "3D Rendering";
			ShowIcon = false;
			Controls.Add(viewportLayout1);
		}

		public CulvertProject CulvertDataObject { get; set; }
		public CCulvertAnalysis CulvertAnalysisObject { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			viewportLayout1.Layers.Add("Concrete", Color.FromArgb(120, Color.LightGray));
			viewportLayout1.Layers.Add("Corners", Color.DarkRed);
			viewportLayout1.Layers.Add("Inner Cage", Color.DarkRed);
			viewportLayout1.Layers.Add("Outer Cage", Color.DarkRed);

			var modeler = new CulvertModeler(CulvertDataObject);
			EntityList concrete = modeler.GetConcrete();
			viewportLayout1.Entities.AddRange(concrete);
			viewportLayout1.Entities.AddRange(modeler.GetReinforcement(concrete));
			viewportLayout1.SetView(viewType.Trimetric);
			viewportLayout1.ZoomFit();
		}

		/// <summary>
		/// The wheel over the tab strip goes to the viewport, which zooms with it.
		/// </summary>
		public void frm3DRenderingEyeshot_MouseWheel(object sender, MouseEventArgs e)
		{
			viewportLayout1.Focus();
		}

		public void SaveToBitmap()
		{
			using (var sfd = new SaveFileDialog { Filter = "Bitmap (*.bmp)|*.bmp", Title = "Save 3D View", FileName = "3D View.bmp" })
			{
				if (sfd.ShowDialog() != DialogResult.OK) return;
				using (var bitmap = new Bitmap(Math.Max(1, viewportLayout1.Width), Math.Max(1, viewportLayout1.Height)))
				{
					viewportLayout1.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
					bitmap.Save(sfd.FileName);
				}
			}
		}
	}
}
