/*
 * Edits the moving-load settings of a culvert project: a checked list of analysis trucks,
 * per-truck parameters (vehicle type, rating and load factors, DLA, MPF, load combination), and
 * project-wide traffic direction, lane load and lane count. The constructor deep-copies the
 * project, takes its TruckLibrary as Trucks, and sets up each combo box from the project's
 * specification. Selecting a list row copies that truck's values into the controls. Change and
 * Leave handlers write edits straight back into Trucks, keyed by the selected row's text. OK and
 * Apply validate the included trucks and copy the traffic and lane settings into culvertData,
 * while Cancel rebuilds the analysis trucks from TruckList_Cancel; truck libraries can also be
 * saved to and loaded from .trk files.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Evvivex;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Ini;




namespace SolmeVan
{
	public partial class frmMovingLoads : Form
	{
		public frmMovingLoads(ref CulvertProject CulvertData,String fileName, String filePath)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The form works on the DeepCopy result, not on the CulvertData argument itself, and
			// Trucks is taken from that result, so truck edits made here and culvertData.Trucks
			// refer to the same library.
			culvertData = CulvertData.DeepCopy<CulvertProject>();
          
			Trucks = culvertData.Trucks;
			Trucks.FileName = fileName;
			Trucks.FilePath = filePath;

			// The truck list is filled before the combo boxes get their items. SetTrafficDirection
			// runs last because it sets the enabled state of the lane-count controls from the
			// project's stored direction.
			SetTruckList();
			SetVehicleType();
			SetDesignLoadCombination();
			SetDLA();
			SetMPF();
			SetLaneLoad();
			SetTrafficDirection();
			ActiveControl = button2;
		}
	  /// <summary>
	  /// Replaces the shown library with one just loaded from a file. Names in the old list are
	  /// first removed from the current Trucks and the list is cleared. The list is then refilled
	  /// from the new library, and each truck is appended to TruckList_Cancel. If the new library
	  /// has no trucks, frmVehicleLibrary's OK handler runs without the dialog being shown.
	  /// </summary>
	  public void UpdatefrmMovingLoads(TruckLibrary trucks, String fileName, String filePath)
		{


			if(AnalysisTruckList.Items.Count > 0)
			{
				foreach(string name in AnalysisTruckList.Items)
				{
					if(Trucks.AnalysisTrucks.ContainsKey(name)) Trucks.AnalysisTrucks.Remove(name);
				}
				AnalysisTruckList.Items.Clear();
			}
			Trucks = trucks;
			Trucks.FileName = fileName;
			Trucks.FilePath = filePath;
			foreach(KeyValuePair<string,CTruck> truck in Trucks.AnalysisTrucks)
			{
				TruckList_Cancel.Add(truck.Value);
				CTruck cTruck = truck.Value;
				if(cTruck.IncludeInAnalysis) AnalysisTruckList.Items.Add(truck.Key,true);
				else AnalysisTruckList.Items.Add(truck.Key,false);
			}

			if(AnalysisTruckList.Items.Count == 0)
			{
				frmVehicleLibrary vehicleLibraryForm = new frmVehicleLibrary(this, culvertData, false);
				vehicleLibraryForm.btnOK_Click(null, null);
			}
			
			Btn_Properties.Enabled = false;
			Btn_Delete.Enabled = false;

			
			ActiveControl = button2;
		}
	  
	public CTruck SetUpEditTruck()
		{
			// Needs a selected row, because Items[-1] throws. The row's text is the key used to
			// look the truck up in Trucks.
			return Trucks.RetrieveAnalysisTruck(Convert.ToString(AnalysisTruckList.Items[AnalysisTruckList.SelectedIndex]));
		}

		/// <summary>
		/// The list gains a checked row only when AddAnalysisTruck reports success. On false, the
		/// list is left unchanged and false is passed back to the caller.
		/// </summary>
		public bool AddNewTruckToList(CTruck truck)
		{
			bool Add = Trucks.AddAnalysisTruck(truck);
			if(Add) 
			{
				AnalysisTruckList.Items.Add(truck.Name,true);
				Btn_Delete.Enabled = true;
			}
			return Add;
		}

		/// <summary>
		/// An edit is a delete followed by an add, so a renamed truck gets its new key. The new row
		/// is inserted at the old index and checked, which keeps the list order the same. With no
		/// selection, nothing is changed.
		/// </summary>
		public void EditTruck(CTruck truck)
		{
			int index = AnalysisTruckList.SelectedIndex;
			if(index > -1)
			{
				string oldTruckName = (string) AnalysisTruckList.Items[index];
				bool Delete = Trucks.DeleteAnalysisTruck(oldTruckName);
				if(Delete) AnalysisTruckList.Items.RemoveAt(index);
				bool Add = Trucks.AddAnalysisTruck(truck);
				if(Add) 
				{
					AnalysisTruckList.Items.Insert(index,truck.Name);
					AnalysisTruckList.SetItemChecked(index,true);
				}
			}
		}

		/// <summary>
		/// Opens frmVehicleProperties modally, with this form and the working culvertData, after
		/// setting EditMode. Does nothing when no row is selected.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			if(AnalysisTruckList.SelectedIndex == -1) return;

			EditMode = true;
			int index = AnalysisTruckList.SelectedIndex;
			frmVehicleProperties truckpropertiesForm = new frmVehicleProperties(this,culvertData,true,true,null);
			truckpropertiesForm.ShowDialog();
		}

		/// <summary>
		/// Removes the selected truck from the library and then its row. The row stays if
		/// DeleteAnalysisTruck returns false.
		/// </summary>
		private void button6_Click(object sender, EventArgs e)
		{
			if(AnalysisTruckList.Items.Count == 0) return;
			int index = AnalysisTruckList.SelectedIndex;
			if(index < 0) return;
			string oldTruckName = AnalysisTruckList.Items[index].ToString();
			bool Delete = Trucks.DeleteAnalysisTruck(oldTruckName);
			if(Delete) AnalysisTruckList.Items.RemoveAt(index);
		}

		/// <summary>
		/// Opens the vehicle library modally on the working culvertData, so trucks are chosen from
		/// there and not from this form.
		/// </summary>
		private void button7_Click(object sender, EventArgs e)
		{
			
			CTruck TempTruck = new CTruck();
			frmVehicleLibrary vehicleLibraryForm = new frmVehicleLibrary(this,culvertData,false);
			vehicleLibraryForm.ShowDialog();
		}

		/// <summary>
		/// Loads the selected truck into the parameter controls. With no selection, the group box
		/// is disabled and the factor boxes are set to a single space.
		/// </summary>
		private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (AnalysisTruckList.SelectedIndex < 0) 
			{
				VehicleDesignAndRatingParams.Enabled = false;  //disables Design Parameter GroupBox if no truck type is selected
				Btn_Properties.Enabled = false;
				Btn_Delete.Enabled = true;
				// The Leave handlers skip a box whose text is exactly " ", so clearing a box this
				// way never writes a value back to a truck.
				txtInvFactor.Text = " "; //Clears text in Rating Factor Box
				txtInvFactor.Enabled = false;
				txtOpLoadFactor.Text = " "; //Clears text in operation factor box
				txtOpLoadFactor.Enabled = false;
				txtMPF.Text = " ";
				txtMPF.Enabled= false;
				return;
			}
	     
			VehicleDesignAndRatingParams.Enabled = true;
			Btn_Properties.Enabled = true;
            chkOverrideMPF.Enabled = true;
			if (AnalysisTruckList.Items.Count > 0) Btn_Delete.Enabled = true;

			string truckName = Convert.ToString(AnalysisTruckList.Items[AnalysisTruckList.SelectedIndex]);
			VehicleDesignAndRatingParams.Text = truckName + " Vehicle Design and Rating Parameters";

			CTruck truck = Trucks.RetrieveAnalysisTruck(truckName);
            // DLA text is shown here first. When the truck overrides DLA, it is shown again below,
            // unformatted, and the box is enabled.
            txtDLA.Text = truck.DLA_specify.ToString("0.00");
			// Design trucks fill both factor boxes. Legal and Permit trucks share txtInvFactor and
			// show their own factor there.
			if(truck.Type == Evvivex.TruckTypes.Design)
			{
				txtOpLoadFactor.Text = truck.OpLoadFactor.ToString("0.00");
				txtInvFactor.Text = truck.InvLoadFactor.ToString("0.00");
			}
			else if(truck.Type == Evvivex.TruckTypes.Legal)
			{
                txtInvFactor.Text = truck.Legal_LoadFactor.ToString("0.00");
			}
			else
			{
                txtInvFactor.Text = truck.Permit_LoadFactor.ToString("0.00");
			}

            chkOverrideMPF.Checked = truck.OverrideMPF;
            txtMPF.Text = truck.MPF.ToString("0.00");

			if(!truck.DLA_override) cmbDLA.SelectedIndex = 0;
			else
			{
				cmbDLA.SelectedIndex = 1;
				txtDLA.Enabled = true;
				txtDLA.Text = Convert.ToString(truck.DLA_specify);
			}


			// Factor boxes are enabled only where the project specification allows editing. Under
			// the STND and CHBDC checks, Design factors stay read-only. Under the AREMA and STND
			// checks, Legal and Permit factors stay read-only.
			if(truck.Type == Evvivex.TruckTypes.Design)
			{
				if(!culvertData.IsSpecificationSTND() && !culvertData.IsSpecificationCHBDC())
				{
					txtInvFactor.Enabled = true;
					txtOpLoadFactor.Enabled = true;
				}
				// Vehicle-type combo indices follow the order set in SetVehicleType: 0 Design, 1
				// Legal, 2 Permit.
				cmbVehicleType.SelectedIndex = 0; //sets DD box to Design
				lblLoadRatingFactor1.Visible = true; //keeps Rating Factor Boxes Visible for design type
				lblRatingLoadFactor2.Visible = true; //keeps Rating Factor Boxes Visible for design type
				txtOpLoadFactor.Visible = true;  //keeps Operating Rating Factor Box Visible for design type
			}
			else if(truck.Type == Evvivex.TruckTypes.Legal)
			{
				if(!culvertData.IsSpecificationAREMA() && !culvertData.IsSpecificationSTND()) txtInvFactor.Enabled = true;
				cmbVehicleType.SelectedIndex = 1; //sets DD box to Legal
				lblLoadRatingFactor1.Visible = false; //makes Inventory Rating Factor Box Invisible
				lblRatingLoadFactor2.Visible = false; //makes Operating Rating Factor Box Invisible
				txtOpLoadFactor.Visible = false; //makes Operating Rating Factor Box Invisible
				lblNumLanes.Enabled = false;
			}
			else
			{
				if(!culvertData.IsSpecificationAREMA() && !culvertData.IsSpecificationSTND()) txtInvFactor.Enabled = true;
				cmbVehicleType.SelectedIndex = 2; //sets DD box to Permit
				lblLoadRatingFactor1.Visible = false; //makes Inventory Rating Factor Box Invisible
				lblRatingLoadFactor2.Visible = false; //makes Operating Rating Factor Box Invisible
				txtOpLoadFactor.Visible = false; //makes Operating Rating Factor Box Invisible			
				lblNumLanes.Enabled = false;
			}

			// Strength_I maps to index 0, Strength_II to index 1, and any other load factor type
			// to index 2, matching the item order in SetDesignLoadCombination.
			if(truck.LoadFactorType == TruckLoadFactors.Strength_I) cmbDesignLoadCombo.SelectedIndex = 0;
			else if(truck.LoadFactorType == TruckLoadFactors.Strength_II) cmbDesignLoadCombo.SelectedIndex = 1;
			else cmbDesignLoadCombo.SelectedIndex = 2;
		}

		/// <summary>
		/// Cancel: clears the analysis trucks and re-adds the CTruck objects recorded in
		/// TruckList_Cancel when the list was filled, then closes without setting DialogResult.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			Trucks.ClearAnalysisTrucks();
			foreach(CTruck truck in TruckList_Cancel) Trucks.AddAnalysisTruck(truck);
			Close();
		}

		/// <summary>
		/// OK: ReadTrucks must run first, so a failed validation returns and leaves the form open
		/// without writing the traffic or lane settings.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			ReadTrucks();
			if(readTrucksFailed) return;
			ReadTrafficDirection();
			ReadLaneLoad();
			ReadMaxLanes();
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Apply runs the same steps as OK but closes with DialogResult.Ignore, which lets the
		/// caller tell the two buttons apart.
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			ReadTrucks();
			if(readTrucksFailed) return;
			ReadTrafficDirection();
			ReadLaneLoad();
			ReadMaxLanes();
			DialogResult = System.Windows.Forms.DialogResult.Ignore;
			Close();
		}

		/// <summary>
		/// Set by ReadTrucks when an included Legal or Permit truck has a zero factor. OK and Apply
		/// check it right after calling ReadTrucks.
		/// </summary>
		private bool readTrucksFailed;

		/// <summary>
		/// Every truck's include flag is cleared first and then set only for checked rows, so
		/// unchecked rows end up excluded. The loop then validates only included trucks. index
		/// counts entries in AnalysisTrucks enumeration order and is used as the list row to
		/// select. For example, if the third entry is a Legal truck with Legal_LoadFactor 0, row 2
		/// is selected and txtInvFactor gets focus.
		/// </summary>
		private void ReadTrucks()
		{
			readTrucksFailed = false;
			foreach(KeyValuePair<string,CTruck> kvp in Trucks.AnalysisTrucks)
				Trucks.ModifyAnalysisTruck_IncludeInAnalysis(kvp.Key,false);
			foreach(string name in AnalysisTruckList.CheckedItems)
                Trucks.ModifyAnalysisTruck_IncludeInAnalysis(name, true);

			int index = 0;
			foreach(KeyValuePair<string,CTruck> kvp in Trucks.AnalysisTrucks)
			{
				if(kvp.Value.IncludeInAnalysis)
				{
					if(kvp.Value.Type == Evvivex.TruckTypes.Legal)
					{
                        if (kvp.Value.Legal_LoadFactor == 0)
						{
							string message = "Legal load factor must be larger than 0.0";
							readTrucksFailed = true;
							// The box has only an OK button, so this branch is taken. Only the
							// first failing truck is reported before the method returns.
							if(MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
							{
								AnalysisTruckList.SelectedIndex = index;
								txtInvFactor.Focus();
								return;
							}
						}
					}
					else if(kvp.Value.Type == Evvivex.TruckTypes.Permit)
					{
                        if (kvp.Value.Permit_LoadFactor == 0)
						{
							string message = "Permit load factor must be larger than 0.0";
							readTrucksFailed = true;
							if(MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
							{
								AnalysisTruckList.SelectedIndex = index;
								txtInvFactor.Focus();
								return;
							}
						}
					}
				}
				index++;
			}
		}

		/// <summary>
		/// Combo index 0 is Parallel; any other index counts as Perpendicular.
		/// </summary>
		private void ReadTrafficDirection()
		{
			if (cmbTrafficDirection.SelectedIndex == 0)
			{
				culvertData.TrafficDirection = TrafficDirectionTypes.Parallel;
			}
			else
			{
				culvertData.TrafficDirection = TrafficDirectionTypes.Perpendicular;
			}
		}

		/// <summary>
		/// The same checkbox stands for the LL surcharge when IsSpecificationAREMA() is true and
		/// for the lane load otherwise, matching how SetLaneLoad fills it.
		/// </summary>
		private void ReadLaneLoad()
		{
			if(culvertData.IsSpecificationAREMA())
				culvertData.IncludeLLSurcharge = chkIncludeLaneLoad.Checked;
			else
				culvertData.IncludeLaneLoad = chkIncludeLaneLoad.Checked;
		}

		/// <summary>
		/// Index 0 is "Calculated" and leaves the lane count to the design. "Specified" stores the
		/// spinner value truncated to an int, for example 2.9 becomes 2.
		/// </summary>
		private void ReadMaxLanes()
		{
			if(cmbNumLanes.SelectedIndex == 0)
			{
				culvertData.DesignMaxNumberOfLanes = true;
			}
			else
			{
				culvertData.DesignMaxNumberOfLanes = false;
                culvertData.MaxNumberOfLanes = (int)System.Math.Truncate(numMaxNumberOfLanes.Value);
			}
		}

		private void txtMPF_Enter(object sender, EventArgs e)
		{
			TextEdit.CTextEdit.ControlEnter(txtMPF);
		}

		private void txtMPF_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Keystroke filtering is handed to EditPositiveReal along with the current text and
			// the selected text it would replace.
			TextEdit.CTextEdit.EditPositiveReal(e, txtMPF.Text, txtMPF.SelectedText);

		}

		private void txtMPF_Leave(object sender, EventArgs e)
		{
		}

		private void chkIncludeLaneLoad_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void numMaxNumberOfLanes_ValueChanged(object sender, EventArgs e)
		{
            // The spinner writes the count immediately. ReadMaxLanes writes it again on OK or
            // Apply, when "Specified" is chosen.
            culvertData.MaxNumberOfLanes = (int)System.Math.Truncate(numMaxNumberOfLanes.Value);
		}

		/// <summary>
		/// Lane-count controls only apply to perpendicular traffic (index 1). Within that, the
		/// number box is editable only when "Specified" (index 1) is chosen.
		/// </summary>
		private void EnableMaxNumberOfLanesOptions()
		{
			if(cmbTrafficDirection.SelectedIndex == 1)
			{
				cmbNumLanes.Enabled = true;
				lblNumLanes.Enabled = true;

				if(cmbNumLanes.SelectedIndex == 0)
					numMaxNumberOfLanes.Enabled = false;
				else
					numMaxNumberOfLanes.Enabled = true;
			}
			else
			{
				cmbNumLanes.Enabled = false;
				lblNumLanes.Enabled = false;
				numMaxNumberOfLanes.Enabled = false;
			}
		}


		/// <summary>
		/// Enables the MPF box to match the checkbox and re-evaluates the lane options. It then
		/// stores the override flag on the selected truck.
		/// </summary>
		private void chkOverrideMPF_CheckedChanged(object sender, EventArgs e)
		{
			txtMPF.Enabled = chkOverrideMPF.Checked;

			EnableMaxNumberOfLanesOptions();

			//Reset all trucks here..
			if(chkOverrideMPF.Checked)
				Trucks.ModifyAnalysisTruck_OverrideMPF(Convert.ToString(AnalysisTruckList.Items[AnalysisTruckList.SelectedIndex]),true);
			else
				Trucks.ModifyAnalysisTruck_OverrideMPF(Convert.ToString(AnalysisTruckList.Items[AnalysisTruckList.SelectedIndex]),false);
		}

		private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
		{

		}


		private void checkedListBox1_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && e.X > 13 ) //code changes checkbox when user clicks on value not checkbox
			{
				if(AnalysisTruckList.SelectedIndex == -1) return;
				AnalysisTruckList.SetItemChecked(AnalysisTruckList.SelectedIndex, !AnalysisTruckList.GetItemChecked(AnalysisTruckList.SelectedIndex));
			}
		}
		/// <summary>
		/// Runs frmVehicleProperties' OK handler without showing the dialog, then adjusts the truck
		/// under key "HL-93". The indexer throws KeyNotFoundException if that key is absent.
		/// One-cell and two-cell set LaneLoad to 0; three-sided sets it to .640F.
		/// </summary>
		public TruckLibrary NewProjects_OneCell()
		{
			frmVehicleProperties vehicleLibraryForm = new frmVehicleProperties(this,culvertData,false,true,null);
			vehicleLibraryForm.btnOK_Click(null, null);
			Trucks.AnalysisTrucks["HL-93"].LaneLoad = 0;
			Trucks.AnalysisTrucks["HL-93"].IncludeInAnalysis = true;
			Trucks.AnalysisTrucks["HL-93"].DLA_override = false;

			return Trucks;
		}
		public TruckLibrary NewProjects_ThreeSided()
		{
			frmVehicleProperties vehicleLibraryForm = new frmVehicleProperties(this,culvertData,false,true,null);
		    vehicleLibraryForm.btnOK_Click(null, null);
			Trucks.AnalysisTrucks["HL-93"].LaneLoad = .640F;
			Trucks.AnalysisTrucks["HL-93"].IncludeInAnalysis = true;
		    Trucks.AnalysisTrucks["HL-93"].DLA_override = false;
		    return Trucks;
		}
		public TruckLibrary NewProjects_TwoCell()
		{
			frmVehicleProperties vehicleLibraryForm = new frmVehicleProperties(this,culvertData,false,true,null);
            vehicleLibraryForm.btnOK_Click(null, null);
			Trucks.AnalysisTrucks["HL-93"].LaneLoad = 0;
			Trucks.AnalysisTrucks["HL-93"].IncludeInAnalysis = true;
			Trucks.AnalysisTrucks["HL-93"].DLA_override = false;
			return Trucks;
		}
		/// <summary>
		/// Marks the given truck as an included Permit truck with Permit_LoadFactor 1.72 and adds
		/// it. It then looks it up as "CT-Permit-204", so the truck must carry that name, and
		/// deletes "HL-93" from the library.
		/// </summary>
		public TruckLibrary NewProjects_PermitLoad(CTruck PermitTruck)
		{
			PermitTruck.Permit_LoadFactor = 1.72;
			PermitTruck.IncludeInAnalysis = true;
			PermitTruck.Type = Evvivex.TruckTypes.Permit;
			Trucks.AddAnalysisTruck(PermitTruck);
			Trucks.AnalysisTrucks["CT-Permit-204"].IncludeInAnalysis = true;
			Trucks.AnalysisTrucks["CT-Permit-204"].DLA_override = false;
			Trucks.DeleteAnalysisTruck("HL-93");
			return Trucks;
		}

		/// <summary>
		/// Serializes the whole TruckLibrary with BinaryFormatter. The dialog starts at
		/// Trucks.FilePath with Trucks.FileName, and FileMode.Create overwrites an existing file.
		/// On a SerializationException a message is shown and the exception is rethrown, and the
		/// finally block closes the stream either way.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileD = new SaveFileDialog();
			saveFileD.Filter = "TRK|*.trk";
			saveFileD.Title = "Save Truck Configuration File";
			saveFileD.InitialDirectory = Trucks.FilePath;

			// Default to current FileName
			saveFileD.FileName = Trucks.FileName;

			if(saveFileD.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            
			if(saveFileD.FileName !="")
			{
				FileStream fs = new FileStream(saveFileD.FileName, FileMode.Create);

				BinaryFormatter bFormatter = new BinaryFormatter();
				try
				{
					bFormatter.Serialize(fs, Trucks);
				}
				catch (SerializationException e1)
				{
					MessageBox.Show("Failed to serialize. Reason: " + e1.Message);
					throw;
				}
				finally
				{
					fs.Close();
				}
			}
		}

		/// <summary>
		/// The start folder comes from the "Live Load Library File Location" value in private.ini,
		/// under a fixed subfolder of the user's Personal folder, which is created if it is
		/// missing. When the value is empty, a default folder path is built and written back to the
		/// ini.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			TruckLibrary newTrucks = new TruckLibrary();
			OpenFileDialog openFileD = new OpenFileDialog();

			string privatePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			privatePath = privatePath + "\\Renledex Software\\Renledex Culvert\\";
			if(Directory.Exists(privatePath)==false) Directory.CreateDirectory(privatePath);
			IniFile ini = new IniFile(privatePath + "private.ini");
			string FilePath = ini.ReadValue("Options", "Live Load Library File Location");
			if(FilePath == "")
			{
				FilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Renledex Software\Renledex Culvert\Live Load Library\";
				ini.WriteValue("Options", "Live Load Library File Location", FilePath);
			}

			openFileD.InitialDirectory = FilePath;

			openFileD.Filter = "Truck Configuration Files (.trk)|*.trk";
			openFileD.FilterIndex = 1;
			openFileD.Multiselect = true;
			// The dialog result is not checked. A cancelled dialog leaves FileName as "", which
			// skips loading. Multiselect is on, but only FileName, the first selected file, is
			// read.
			openFileD.ShowDialog();

			if(openFileD.FileName !="")
			{
				FileStream fs = new FileStream(openFileD.FileName, FileMode.Open);
				try
				{
					BinaryFormatter bFormatter = new BinaryFormatter { Binder = new ProjectFileBinder() };
					newTrucks = (TruckLibrary)bFormatter.Deserialize(fs);

					// The list is rebuilt before culvertData.Trucks is replaced. The file name is
					// passed as both the file name and the path.
					UpdatefrmMovingLoads(newTrucks,openFileD.FileName,openFileD.FileName);

					culvertData.Trucks = newTrucks;
					Trucks = culvertData.Trucks;
				}
				catch (SerializationException e1)
				{
					MessageBox.Show("Failed to deserialize. Reason: " + e1.Message);
					throw;
				}
				finally
				{
					fs.Close();
				}
			}
		}

		private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
		{

		}


		/// <summary>
		/// Only the first line is parsed. Text that does not parse leaves the truck's stored MPF
		/// unchanged.
		/// </summary>
		private void txtMPF_TextChanged(object sender, EventArgs e)
		{
			String[] temp = txtMPF.Lines;
			double MPFvalue = 0;
			bool success = temp.Length > 0 && double.TryParse(temp[0],out MPFvalue);

			if (success) this.Trucks.ModifyAnalysisTruck_MPFvalue(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]), MPFvalue);
		}

		/// <summary>
		/// Opens the help page by shell-starting its address, so the system's default handler for
		/// that address shows it.
		/// </summary>
		private void frmMovingLoads_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string link = "https://docs.example/wiki/pages/391774209/Moving+Loads";

			System.Diagnostics.Process myProc = new System.Diagnostics.Process();
			System.Diagnostics.ProcessStartInfo Info = new System.Diagnostics.ProcessStartInfo(link);
			myProc.StartInfo = Info;

			myProc.Start();
		}

		private void VehicleDesignAndRatingParams_Enter(object sender, EventArgs e)
		{

		}

		private void cmbTrafficDirection_SelectedIndexChanged(object sender, EventArgs e)
		{
			EnableMaxNumberOfLanesOptions();
		}

		/// <summary>
		/// Writes the chosen type to the selected truck only when a row is selected. The factor
		/// boxes are refreshed either way.
		/// </summary>
		private void cmbVehicleType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (AnalysisTruckList.SelectedIndex >= 0)
			{
				if (cmbVehicleType.SelectedIndex == 0)
				{
					Trucks.ModifyAnalysisTruck_Type(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]),Evvivex.TruckTypes.Design);
				}
				else if(cmbVehicleType.SelectedIndex == 1)
				{
					Trucks.ModifyAnalysisTruck_Type(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]),Evvivex.TruckTypes.Legal);
				}
				else
				{
					Trucks.ModifyAnalysisTruck_Type(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]),Evvivex.TruckTypes.Permit);
				}
			}

			UpdateRatingFactorVisibilities();
		}

		/// <summary>
		/// Shows the label and box layout for the chosen type. When a row is selected, the box text
		/// is reloaded from the truck's matching factor getter, so switching type shows that type's
		/// stored factor.
		/// </summary>
		private void UpdateRatingFactorVisibilities()
		{
			if(cmbVehicleType.SelectedIndex == 0)  //Design vehicle
			{
				lblLoadRatingFactor1.Visible = true;
				txtInvFactor.Visible = true;
				if (AnalysisTruckList.SelectedIndex >= 0) txtInvFactor.Text = Convert.ToString(this.Trucks.GetInventoryRatingFactor(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]))); 

				lblRatingLoadFactor2.Visible = true;
				txtOpLoadFactor.Visible = true;
				if (AnalysisTruckList.SelectedIndex >= 0) txtOpLoadFactor.Text = Convert.ToString(this.Trucks.GetOperatingRatingFactor(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]))); 
			}
			else if(cmbVehicleType.SelectedIndex == 1) //Legal vehicle
			{
				lblLoadRatingFactor1.Visible = false;
				txtInvFactor.Visible = true;
				if (AnalysisTruckList.SelectedIndex >= 0) txtInvFactor.Text = Convert.ToString(this.Trucks.GetLegalRatingFactor(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]))); 
				lblRatingLoadFactor2.Visible = false;
				txtOpLoadFactor.Visible = false;
			}
			else                      //Permit vehicle
			{
				lblLoadRatingFactor1.Visible = false;
				txtInvFactor.Visible = true;
				if (AnalysisTruckList.SelectedIndex >= 0) txtInvFactor.Text = Convert.ToString(this.Trucks.GetPermitRatingFactor(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]))); 

				lblRatingLoadFactor2.Visible = false;
				txtOpLoadFactor.Visible = false;
			}
		}

		/// <summary>
		/// The first line of txtInvFactor goes to a different truck field depending on vehicle
		/// type: InvLoadFactor for Design, Legal_LoadFactor for Legal, Permit_LoadFactor for
		/// Permit.
		/// </summary>
		private void txtInvFactor_Leave(object sender, EventArgs e)
		{
			if(this.txtInvFactor.Lines.Length == 0) return;

			if(this.cmbVehicleType.SelectedIndex == 0)
			{
				if(this.txtInvFactor.Lines[0] != " ") this.Trucks.ModifyAnalysisTruck_InvLoadFactor(Convert.ToString(this.AnalysisTruckList.SelectedItem), Convert.ToDouble(this.txtInvFactor.Lines[0]));
			}
			else if (this.cmbVehicleType.SelectedIndex == 1)
			{
				if(this.txtInvFactor.Lines[0] != " ") this.Trucks.ModifyAnalysisTruck_LegalLoadFactor(Convert.ToString(this.AnalysisTruckList.SelectedItem), Convert.ToDouble(this.txtInvFactor.Lines[0]));
			}
			else
			{
				if(this.txtInvFactor.Lines[0] != " ") this.Trucks.ModifyAnalysisTruck_PermitLoadFactor(Convert.ToString(this.AnalysisTruckList.SelectedItem), Convert.ToDouble(this.txtInvFactor.Lines[0]));
			}
		}

		/// <summary>
		/// Only Design trucks show this box. A " " placeholder is skipped, as in
		/// txtInvFactor_Leave.
		/// </summary>
		private void txtOpLoadFactor_Leave(object sender, EventArgs e)
		{
			if(this.txtOpLoadFactor.Lines.Length > 0 && this.txtOpLoadFactor.Lines[0] != " ") this.Trucks.ModifyAnalysisTruck_OpLoadFactor(Convert.ToString(this.AnalysisTruckList.SelectedItem), Convert.ToDouble(this.txtOpLoadFactor.Lines[0]));
		}

		/// <summary>
		/// Index mapping mirrors the load-factor mapping in checkedListBox1_SelectedIndexChanged: 0
		/// Strength_I, 1 Strength_II, otherwise Legal.
		/// </summary>
		private void cmbDesignLoadCombo_SelectedIndexChanged(object sender, EventArgs e)
		{   
			if (cmbDesignLoadCombo.SelectedIndex == 0)   //Strength I
			{
				this.Trucks.ModifyAnalysisTruck_LoadFactorType(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]), TruckLoadFactors.Strength_I);
			}
			else if (cmbDesignLoadCombo.SelectedIndex == 1)   //Strength II
			{
				this.Trucks.ModifyAnalysisTruck_LoadFactorType(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]), TruckLoadFactors.Strength_II);
			}
			else   //Legal or other
			{
				this.Trucks.ModifyAnalysisTruck_LoadFactorType(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]), TruckLoadFactors.Legal);
			}
		}

		private void cmbNumLanes_SelectedIndexChanged(object sender, EventArgs e)
		{
			EnableMaxNumberOfLanesOptions();
		}

		/// <summary>
		/// Index 0 uses the calculated DLA and locks txtDLA. Index 1 stores the override flag and
		/// unlocks txtDLA for a value.
		/// </summary>
		private void cmbDLA_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(cmbDLA.SelectedIndex == 0)   //Calculated DLA
			{
				this.Trucks.ModifyAnalysisTruck_OverrideDLA(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]), false);
				txtDLA.Enabled = false;
			}
			else  //Specify DLA
			{
				this.Trucks.ModifyAnalysisTruck_OverrideDLA(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]), true);
				txtDLA.Enabled = true;
			}
		}

		/// <summary>
		/// Blank, " " and unparsable text are ignored. A value is stored only after TryParse
		/// succeeds.
		/// </summary>
		private void txtDLA_Leave(object sender, EventArgs e)
		{
			if(txtDLA.Lines.Count() > 0)
				if(txtDLA.Lines[0] != " " && txtDLA.Lines[0] != "")
				{
					double temp;
					bool success = double.TryParse(txtDLA.Lines[0],out temp);
           
					if (success) this.Trucks.ModifyAnalysisTruck_SpecifyDLA(Convert.ToString(this.AnalysisTruckList.Items[this.AnalysisTruckList.SelectedIndex]), Convert.ToDouble(this.txtDLA.Lines[0]));
				}
				
		}

		/// <summary>
		/// Fills the checked list in AnalysisTrucks enumeration order and records each truck in
		/// TruckList_Cancel for Cancel. An empty library runs frmVehicleLibrary's OK handler
		/// without the dialog being shown. Properties and Delete start disabled until a row is
		/// selected.
		/// </summary>
		private void SetTruckList()
		{
			foreach(KeyValuePair<string,CTruck> truck in Trucks.AnalysisTrucks)
			{
				TruckList_Cancel.Add(truck.Value);
				CTruck cTruck = truck.Value;
				if(cTruck.IncludeInAnalysis) AnalysisTruckList.Items.Add(truck.Key,true);
				else AnalysisTruckList.Items.Add(truck.Key,false);
			}

			if(AnalysisTruckList.Items.Count == 0)
			{
				frmVehicleLibrary vehicleLibraryForm = new frmVehicleLibrary(this, culvertData, false);
				vehicleLibraryForm.btnOK_Click(null, null);
			}
			Btn_Properties.Enabled = false;
			Btn_Delete.Enabled = false;
		}

		private void SetLaneLoad()
		{
			// The checkbox starts from IncludeLaneLoad but is replaced by IncludeLLSurcharge under
			// the AREMA check. It is locked under the CHBDC, STND or AREMA checks.
			chkIncludeLaneLoad.Checked = culvertData.IncludeLaneLoad;

			if((culvertData.IsSpecificationCHBDC() || culvertData.IsSpecificationSTND()) || culvertData.IsSpecificationAREMA())
				chkIncludeLaneLoad.Enabled = false;

			if(culvertData.IsSpecificationAREMA())
			{
				chkIncludeLaneLoad.Text = "Include LL Surcharge:";
				chkIncludeLaneLoad.Checked =culvertData.IncludeLLSurcharge;
			}

			// For this agency the lane-load checkbox is also locked when the culvert is a single
			// box with a full bottom slab, or when BottomSlabSupport is nonzero and ClearSpan is
			// at most 15.
			if(culvertData.Agency == AgencyType.NYSDOT)
			{
				if(culvertData.NumberOfBoxes == 1 && culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab) chkIncludeLaneLoad.Enabled = false;
				if(culvertData.BottomSlabSupport != 0 && culvertData.ClearSpan <= 15 ) chkIncludeLaneLoad.Enabled = false;
			}
		}

		private void SetTrafficDirection()
		{
			cmbTrafficDirection.Items.Clear();     // clears the items in the drop down so that they do not get repeated
			cmbTrafficDirection.Items.Add("Parallel");
			cmbTrafficDirection.Items.Add("Perpendicular");
			
			cmbNumLanes.Items.Clear();     // clears the items in the drop down so that they do not get repeated
			cmbNumLanes.Items.Add("Calculated");
			cmbNumLanes.Items.Add("Specified");

			// Parallel traffic disables all lane-count controls. Perpendicular enables the mode
			// combo, and the number box only when the count is not design-calculated.
			if(culvertData.TrafficDirection == TrafficDirectionTypes.Parallel)
			{
				cmbTrafficDirection.SelectedIndex = 0;
				lblNumLanes.Enabled = false;
				cmbNumLanes.Enabled = false;
				numMaxNumberOfLanes.Enabled = false;
			}
			else
			{
				cmbTrafficDirection.SelectedIndex = 1;
				lblNumLanes.Enabled = true;
				cmbNumLanes.Enabled = true;
				numMaxNumberOfLanes.Enabled = culvertData.DesignMaxNumberOfLanes ? false : true;
			}

			if(culvertData.IsSpecificationAREMA())
			{
				txtTrafficDirction.Enabled = false;
				cmbTrafficDirection.Enabled = false;
			}

			// The mode and count are loaded after the enabling logic. Under the AREMA check the
			// mode controls stay locked regardless of traffic direction.
			cmbNumLanes.SelectedIndex = culvertData.DesignMaxNumberOfLanes ? 0 : 1;
            numMaxNumberOfLanes.Value = culvertData.MaxNumberOfLanes;

			if(culvertData.IsSpecificationAREMA())
			{
				lblNumLanes.Enabled = false;
				cmbNumLanes.Enabled = false;
			}
			else if(culvertData.IsSpecificationLRFD())
			{
				// For LRFD the spinner's Maximum is 2 under LRFD2013Interims and 4 for any other
				// LRFD specification.
				numMaxNumberOfLanes.Maximum = culvertData.Specification == SpecificationTypes.LRFD2013Interims ? 2 : 4;
			}
		}

		private void SetVehicleType()
		{
			cmbVehicleType.Items.Clear();     // clears the items in the drop down so that they do not get repeated
			cmbVehicleType.Items.Add("Design");
			cmbVehicleType.Items.Add("Legal");
			cmbVehicleType.Items.Add("Permit");
			// Under the AREMA or STND checks only Design is usable, so the type is fixed at index
			// 0 and both factor boxes are locked.
			if(culvertData.IsSpecificationAREMA() || culvertData.IsSpecificationSTND())
			{
				cmbVehicleType.Enabled = false;
				cmbVehicleType.SelectedIndex = 0;
				txtInvFactor.Enabled = false;
				txtOpLoadFactor.Enabled = false;
			}
		}

		private void SetDesignLoadCombination()
		{
			cmbDesignLoadCombo.Items.Clear();
			// Under the AREMA or STND checks the combo holds two group items. Otherwise it holds
			// three items, in the order the load-factor index mapping expects.
			if(culvertData.IsSpecificationAREMA()|| culvertData.IsSpecificationSTND())
			{
				cmbDesignLoadCombo.Items.Add("Group I");
				cmbDesignLoadCombo.Items.Add("Group IB");
			}
			else
			{
				cmbDesignLoadCombo.Items.Add("Strength I");
				cmbDesignLoadCombo.Items.Add("Strength II");
				cmbDesignLoadCombo.Items.Add("Legal");
			}
		}

		private void SetDLA()
		{
			// Item order fixes the index meaning used by cmbDLA_SelectedIndexChanged: 0
			// calculated, 1 specified.
			cmbDLA.Items.Clear();
			cmbDLA.Items.Add("Calculated");
			cmbDLA.Items.Add("Specified");
		}

		private void SetMPF()
		{
			// The MPF override is offered only for LRFD. There, the MPF box follows the checkbox's
			// current state.
			if(culvertData.IsSpecificationLRFD())
			{
				chkOverrideMPF.Enabled = true;
				txtMPF.Enabled = chkOverrideMPF.Checked;
			}
			else
			{
				chkOverrideMPF.Enabled = false;
				txtMPF.Enabled = false;
			}
		}

	}
}
