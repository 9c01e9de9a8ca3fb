using System;
using System.IO;
using System.Windows.Forms;
using Evvivex;
using Renledex;

namespace SolmeVan
{
	/// <summary>
	/// The properties of a vehicle: its axles, lane load, tandem and tire contact. Opened from the
	/// live loads dialog it adds a new design truck to the analysis trucks, or changes the one
	/// selected there; opened from the vehicle library it saves the vehicle as a .etv file of the
	/// library folder.
	/// </summary>
	public class frmVehicleProperties : frmFieldDialog
	{
		private readonly frmMovingLoads TruckLoadsfrm;
		private readonly bool EditMode;
		private readonly bool FromMovingLoads;
		private readonly UnitTypes units;
		private readonly CTruck m_oTruck = new CTruck();

		/// <summary>
		/// With no truck, a new vehicle starts as the HL-93; in edit mode from the live loads
		/// dialog, the truck selected there is edited.
		/// </summary>
		public frmVehicleProperties(frmMovingLoads frmMovingTruckLoads, CulvertProject culvertData, bool editMode, bool fromMovingLoads, CTruck truck)
			: base("frmVehicleProperties", "Vehicle Properties", false)
		{
			TruckLoadsfrm = frmMovingTruckLoads;
			EditMode = editMode;
			FromMovingLoads = fromMovingLoads;
			units = culvertData == null ? UnitTypes.US : culvertData.Units;
			if (editMode && fromMovingLoads) truck = frmMovingTruckLoads.SetUpEditTruck();
			if (truck != null) m_oTruck.Copy(truck);
		}

		protected override void AddFields()
		{
			var cv = new Converter(units == UnitTypes.US);
			AddText("Name:", () => m_oTruck.Name, v => m_oTruck.Name = v.Trim());

			var grdAxles = new DataGridView { Name = "grdAxles", Width = 420, Height = 160, RowHeadersVisible = false };
			grdAxles.Columns.Add("Weight", "Weight, " + cv.k_kN);
			grdAxles.Columns.Add("Spacing", "Spacing, " + cv.ft_m);
			grdAxles.Columns.Add("MaxSpacing", "Maximum spacing, " + cv.ft_m);
			for (int i = 0; i < m_oTruck.AxleCount; i++)
			{
				AXLE axle = m_oTruck.GetAxle(i);
				grdAxles.Rows.Add(axle.rAxleWeight * cv.k_to_kN, axle.rAxleDistanceAdj * cv.ft_to_m, axle.rAxleSpacingMax * cv.ft_to_m);
			}
			AddHeading("Axles (spacing from the axle before)");
			AddControl(grdAxles, () => ReadAxles(grdAxles, cv));

			AddNumber("Uniform lane load, " + cv.kFt_kNm + ":", () => m_oTruck.LaneLoad, v => m_oTruck.LaneLoad = (float)v, cv.klf_to_kNm);
			AddNumber("Concentrated load for moment, " + cv.k_kN + ":", () => m_oTruck.PMoment, v => m_oTruck.PMoment = (float)v, cv.k_to_kN);
			AddNumber("Concentrated load for shear, " + cv.k_kN + ":", () => m_oTruck.PShear, v => m_oTruck.PShear = (float)v, cv.k_to_kN);
			AddCheck("Include tandem", () => m_oTruck.IncludeTandem, v => m_oTruck.IncludeTandem = v);
			AddNumber("Tandem axle 1 weight, " + cv.k_kN + ":", () => m_oTruck.TandemAxle1, v => m_oTruck.TandemAxle1 = (float)v, cv.k_to_kN);
			AddNumber("Tandem axle 2 weight, " + cv.k_kN + ":", () => m_oTruck.TandemAxle2, v => m_oTruck.TandemAxle2 = (float)v, cv.k_to_kN);
			AddNumber("Tandem axle spacing, " + cv.ft_m + ":", () => m_oTruck.TandemAxleSpacing, v => m_oTruck.TandemAxleSpacing = (float)v, cv.ft_to_m);
			AddNumber("Gage width, " + cv.ft_m + ":", () => m_oTruck.GageWidth, v => m_oTruck.GageWidth = (float)v, cv.ft_to_m);
			AddNumber("Tire contact length, " + cv.in_mm + ":", () => m_oTruck.TreadLength, v => m_oTruck.TreadLength = (float)v, cv.in_to_mm, 2);
			AddNumber("Tire contact width, " + cv.in_mm + ":", () => m_oTruck.TreadWidth, v => m_oTruck.TreadWidth = (float)v, cv.in_to_mm, 2);
			AddChoice("Combination:", () => m_oTruck.VehicleComboOption, v => m_oTruck.VehicleComboOption = v);
		}

		/// <summary>
		/// Every row that has a weight is an axle; a cell that holds no number keeps the dialog
		/// open.
		/// </summary>
		private bool ReadAxles(DataGridView grdAxles, Converter cv)
		{
			m_oTruck.ClearAxles();
			foreach (DataGridViewRow row in grdAxles.Rows)
			{
				if (row.IsNewRow) continue;
				double weight, spacing, maxSpacing;
				row.ErrorText = "";
				if (!double.TryParse(Convert.ToString(row.Cells[0].Value), out weight) ||
					!double.TryParse(Convert.ToString(row.Cells[1].Value ?? 0), out spacing) ||
					!double.TryParse(Convert.ToString(row.Cells[2].Value ?? 0), out maxSpacing))
				{
					row.ErrorText = "Axle weight and spacings must be numbers.";
					return false;
				}
				m_oTruck.AddAxle(new AXLE { rAxleWeight = (float)(weight / cv.k_to_kN), rAxleDistanceAdj = (float)(spacing / cv.ft_to_m), rAxleSpacingMax = (float)(maxSpacing / cv.ft_to_m) });
			}
			return true;
		}

		protected override bool AcceptValues()
		{
			if (!base.AcceptValues()) return false;
			if (FromMovingLoads)
			{
				if (EditMode)
					TruckLoadsfrm.EditTruck(m_oTruck);
				else
				{
					// a new vehicle joins the analysis as a design truck under Strength I
					m_oTruck.Type = Evvivex.TruckTypes.Design;
					m_oTruck.LoadFactorType = TruckLoadFactors.Strength_I;
					m_oTruck.Inv_Rating = m_oTruck.Op_Rating = true;
					m_oTruck.InvLoadFactor = m_oTruck.Legal_LoadFactor = 1.75;
					m_oTruck.OpLoadFactor = m_oTruck.Permit_LoadFactor = 1.35;
					m_oTruck.MPF = 1.0;
					m_oTruck.IncludeInAnalysis = true;
					if (!TruckLoadsfrm.AddNewTruckToList(m_oTruck))
					{
						if (Visible) MessageBox.Show("A vehicle named " + m_oTruck.Name + " is already in the analysis.", Text);
						return false;
					}
				}
			}
			else
			{
				string folder = VehicleLibraryFolder();
				using (var writer = new BinaryWriter(new FileStream(folder + m_oTruck.Name + ".etv", FileMode.Create, FileAccess.Write)))
					m_oTruck.WriteData(writer);
			}
			return true;
		}

		public void btnOK_Click(object sender, EventArgs e)
		{
			if (AcceptValues()) DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The folder of the vehicle library in private.ini, as the vehicle library reads it, or
		/// the Vehicle Library folder of the user's documents.
		/// </summary>
		private static string VehicleLibraryFolder()
		{
			string iniPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Renledex Software\Renledex Culvert\";
			if (!Directory.Exists(iniPath)) Directory.CreateDirectory(iniPath);
			string folder = new Ini.IniFile(iniPath + "private.ini").ReadValue("Options", "Vehicle Library File Location");
			if (folder == "") folder = iniPath + @"Vehicle Library\";
			if (!folder.EndsWith(@"\")) folder += @"\";
			Directory.CreateDirectory(folder);
			return folder;
		}
	}
}
