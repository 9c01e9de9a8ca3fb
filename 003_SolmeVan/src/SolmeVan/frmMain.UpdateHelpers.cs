#region namespaces

using System;
using System.Collections;
using System.Drawing.Printing;
using System.IO;
using Ini;
using System.Windows.Forms.Integration;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Printing;
using Renledex;
using System.Windows.Controls;

#endregion

namespace SolmeVan
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Copies each bar mark from the design results into BarSchedule, stamping it with the
		/// current truck name and fill depth. When FilterCutBars is true, only the marks listed
		/// below are kept and every other mark is dropped.
		/// </summary>
		private void UpdateBarSchedule(ref CBarSchedule BarSchedule, CulvertProject m_oCulvertData, CCulvert m_oCulvert, bool FilterCutBars)
		{
			// Gets the Bar Schedule from the Results. This includes an array of all the Reinforcement
			// from the design. This is gotten from the CCulvert object.
			for (int i = 0; i < m_oCulvert.BarSchedule.Quantity; i += 1)
			{
				CBarMark TempBarMark = new CBarMark();
				TempBarMark = m_oCulvert.BarSchedule.GetBarMark(i);
				TempBarMark.Truck = m_oCulvertData.Truck.Name;
				TempBarMark.FillDepth = m_oCulvertData.FillDepth;

				// The mark match is exact and case-sensitive. A new mark that should survive
				// filtering has to be added to this chain.
				if (FilterCutBars)
				{
					if (TempBarMark.Mark == "A100")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "AE100")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "A200")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "AE200")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "A300")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "AE300")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "A400")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "AE400")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "A1")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "AE1")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "A2")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "AE2")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "B1")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "BE1")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "B2")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "BE2")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "B3")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "BE3")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "C1")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "CE1")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "C100")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "CE100")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "C200")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					} 
					else if (TempBarMark.Mark == "CE200")
					{
						BarSchedule.AddUniqueBarMark(TempBarMark);
					}
				} 
				else 
				{
					BarSchedule.AddUniqueBarMark(TempBarMark);
				}
			}
		}

		/// <summary>
		/// Moves sFileName to the front of the MRU list. The match uses exact, case-sensitive
		/// string equality, so the same path in a different case counts as a new entry.
		/// </summary>
		private void UpdateMRUArrayList(string sFileName)
		{		
			int i;
			string sTempMRU;
			ArrayList TempMRU = new ArrayList();
	
			for (i = 0; i < m_oMRUFileList.Count; i += 1)
			{
				sTempMRU = m_oMRUFileList[i].ToString();
		
				if (sTempMRU == sFileName) 
				{
					// Already the most recently used file. Nothing needs to change.
					if (i == 0)
					{
						return;
					}
			
					// Not the most recently used file. Put the file name at the top of the
					// most recently used file list.
					for (int j = 0; j < m_oMRUFileList.Count; j += 1)
					{
						sTempMRU = m_oMRUFileList[j].ToString();
						TempMRU.Add(sTempMRU);
					}

					m_oMRUFileList.Clear();
					m_oMRUFileList.Add(sFileName);

					for (int j = 0; j < TempMRU.Count; j += 1)
					{
						if (TempMRU[j].ToString() != sFileName)
						{
							m_oMRUFileList.Add(TempMRU[j].ToString());
						}
					}
				
					return;
				}
			}
	
			// New file: it is put in front and at most four earlier entries are kept, so the list
			// tops out at five. For example, [a,b,c,d,e] with f gives [f,a,b,c,d].
			for (i = 0; i < m_oMRUFileList.Count; i += 1)
			{
				sTempMRU = m_oMRUFileList[i].ToString();
				TempMRU.Add(sTempMRU);
			}

			m_oMRUFileList.Clear();
			m_oMRUFileList.Add(sFileName);

			for (i = 0; i < TempMRU.Count; i += 1)
			{
				if (i < 4)
				{
					sTempMRU = TempMRU[i].ToString();
					m_oMRUFileList.Add(sTempMRU);
				}
			}
		}

		/// <summary>
		/// Only the first four entries get a menu slot. Missing files are removed from the list
		/// itself, so the slots always fill from the top with no gaps.
		/// </summary>
		private void UpdateMRUFileMenu()
		{
			// Hide the contents of the Recent Files menu.
			this.recent1ToolStripMenuItem.Visible = false;
			this.recent2ToolStripMenuItem.Visible = false;
			this.recent3ToolStripMenuItem.Visible = false;
			this.recent4ToolStripMenuItem.Visible = false;
			this.recentSeparatorToolStripMenuItem.Visible = false;
			
			// Only make visible the most recently used files.
			for (int i = 0; i < m_oMRUFileList.Count; i += 1)
			{
				string sTempMRU = m_oMRUFileList[i].ToString();

				// Check to see if the file exists.
				if (File.Exists(sTempMRU) == true)
				{
					if (i == 0)
					{
						this.recent1ToolStripMenuItem.Text = sTempMRU;
						this.recent1ToolStripMenuItem.Visible = true; 
					} 
					else if (i == 1)
					{
						this.recent2ToolStripMenuItem.Text = sTempMRU;
						this.recent2ToolStripMenuItem.Visible = true; 
					} 
					else if (i == 2)
					{
						this.recent3ToolStripMenuItem.Text = sTempMRU;
						this.recent3ToolStripMenuItem.Visible = true; 
					} 
					else if (i == 3)
					{
						this.recent4ToolStripMenuItem.Text = sTempMRU;
						this.recent4ToolStripMenuItem.Visible = true; 
					}   

					// The separator shows as soon as any listed file exists, including entries
					// past the fourth.
					this.recentSeparatorToolStripMenuItem.Visible = true; 
				} 
				else // if file does not exist then remove it from the MRU list
				{
					m_oMRUFileList.RemoveAt(i);
					// Steps back after RemoveAt because the next entry has shifted into index i
					// and would otherwise be skipped.
					i -= 1;
				}
			}
		}
		
		/// <summary>
		/// Writes the surviving entries as MRU1, MRU2, ... in list order, dropping files that no
		/// longer exist on disk.
		/// </summary>
		private void UpdateMRUList()
		{
			// Opens private.ini file it used to display and keep track of the most recently
			// used (MRU) engineering files.
			string sININame = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			sININame += @"\Renledex Software\Renledex Culvert\";			
			IniFile hIni = new IniFile(sININame + "private.ini");
			
			for (int i = 0; i < m_oMRUFileList.Count; i += 1)
			{
				string sTempMRU = m_oMRUFileList[i].ToString();
				
				// Check to see if the file exists.
				if (File.Exists(sTempMRU) == true)
				{
					hIni.WriteValue("MRUList", "MRU" + Convert.ToString(i + 1), sTempMRU);
				} 
				else 
				{
					m_oMRUFileList.RemoveAt(i);
					i -= 1;
				}
			}
			
			// Erase the contents of the MRU list in case the a user removed a MRU file
			// from the MRU list.
			for (int i = m_oMRUFileList.Count + 1; i <= 4; i += 1)
			{
				hIni.WriteValue("MRUList","MRU" + Convert.ToString(i), "");
			}
		}		

		/// <summary>
		/// Windows are found by their Name, not their type, so the name must match the form's Name
		/// property. The same applies to the two methods below.
		/// </summary>
		private void UpdateTextReport()
		{
			// Search through the forms to find the textreport
			// window and then updates the text report.
			for (int i = 0; i < this.MdiChildren.Length; i += 1)
			{
				Form oForm = this.MdiChildren[i];

				// Check to see if the Text Report has been opened yet. If it has then it will be updated.
				if (oForm.Name == "frmTextReport")
				{
					frmTextReport frmTextReport = (frmTextReport)this.MdiChildren[i];

					// The project data is deep-copied, so changes made through the report do not
					// reach m_oCulvertData. The results and analysis objects are shared.
					frmTextReport.CulvertDataObject = CopyExtensions.DeepCopy(m_oCulvertData);
					frmTextReport.CulvertResultsObject = m_oCulvert;
					frmTextReport.CulvertAnalysisObject = m_oCulvertAnalysis;
					frmTextReport.UpdateForm();
					frmTextReport.Refresh();
				}
			}
		}

		private void UpdateReinforcementSummary()
		{
			// Search through the forms to find the reinforcement summary
			// window and then updates the reinforcement summary.
			for (int i = 0; i < this.MdiChildren.Length; i += 1)
			{
				Form oForm = this.MdiChildren[i];

				// Check to see if the reinforcement summary has been opened yet. If it has then it will be updated.
				if (oForm.Name == "frmReinfSummary")
				{
					frmReinfSummary frmReinfSummary = (frmReinfSummary)this.MdiChildren[i];

					frmReinfSummary.CulvertDataObject = CopyExtensions.DeepCopy(m_oCulvertData);
					frmReinfSummary.CulvertResultsObject = m_oCulvert;
					frmReinfSummary.CulvertAnalysisObject = m_oCulvertAnalysis;
					frmReinfSummary.UpdateForm();
					frmReinfSummary.Refresh();
				}
			}
		}

		private void UpdateRatingsSummary()
		{
			// Search through the forms to find the ratings summary
			// window and then updates the ratings summary.
			for (int i = 0; i < this.MdiChildren.Length; i += 1)
			{
				Form oForm = this.MdiChildren[i];

				// Check to see if the ratings summary has been opened yet. If it has then it will be updated.
				if (oForm.Name == "frmRatingsSummary")
				{
					frmRatingsSummary frmRatingsSummary = (frmRatingsSummary)this.MdiChildren[i];

					frmRatingsSummary.CulvertDataObject = CopyExtensions.DeepCopy(m_oCulvertData);
					frmRatingsSummary.CulvertResultsObject = m_oCulvert;
					frmRatingsSummary.CulvertAnalysisObject = m_oCulvertAnalysis;
					frmRatingsSummary.UpdateForm();
					frmRatingsSummary.Refresh();
				}
			}
		}

		private void userManualToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowUserManual();
		}

		private void vehiclesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowVehicleLibrary();
		}

		private void view3DRenderingToolStripButton_Click(object sender, EventArgs e)
		{
			Show3DRendering(true);
		}

		private void view3DRenderingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Show3DRendering(true);
		}
		
		private void viewResultsToolStripButton_Click(object sender, EventArgs e)
		{
			ShowResults();
		}

		private void viewResultsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowResults();
		}

		private void wingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			
			// Create a Wall object from the current Culvert Data's Wall object.
			winRetainingWall wing = new winRetainingWall(ref m_oCulvertData.Wall, m_oCulvertData.ProjectInfo, !m_oCulvertData.wallManualST, !m_oCulvertData.wallManualFlexure);

			wing.WindowState = System.Windows.WindowState.Maximized;
			// Lets the WPF window receive keyboard input when opened from this Windows Forms
			// application.
			System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(wing);

			wing.ShowDialog();
	
			// ShowDialog is modal, so the checkboxes are read only after the designer closes.
			// Unchecked auto-design means manual. A null IsChecked would throw here.
			m_oCulvertData.wallManualST = !wing.chkSTAutoDesign.IsChecked.Value;
			m_oCulvertData.wallManualFlexure = !wing.chkFlexureAutoDesign.IsChecked.Value;

		}	

		private void wingwallToolStripButton_Click(object sender, EventArgs e)
		{
			wingToolStripMenuItem_Click(sender, e);
		}

		private void toolStripMenuItem3_Click(object sender, EventArgs e)
		{
			// The 3D view may not be open.
			if (eyeshotFrm != null)
			{
				eyeshotFrm.SaveToBitmap();
			}
		}

		private void menuMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{

		}

		private void btn3DModel_Click(object sender, EventArgs e)
		{
			Show3DRendering(true);
		}

		/// <summary>
		/// Runs once per printed page. The Finished flags carry state between calls, and sections
		/// print in MdiChildren order, skipping any that are already finished.
		/// </summary>
		private void printDocument1_PrintPage(Object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			foreach (Form oForm in this.MdiChildren)
			{
				//If we still aren't done printing Main View or Primary Design Geometry...
				if (oForm.Name == "frmMainView" && PrintMainView && !FinishedPrintingMV)
				{
					//Print the relevant part of the Main View
					frmMainView UsedForm = (frmMainView)oForm;
					// Unlike the later sections, the main view is not told whether it starts on a
					// fresh page.
					UsedForm.PrintPages(ref e, ref FinishedPrintingMV);

					//IF we still aren't done printing Main View or Primary Design Geometry, set MoveOnto NextPrintingPage to false
					if (!FinishedPrintingMV) { MoveOntoNextPrintingPage = false; break; }

					//If we are done printing, continue onto the next printing page
					MoveOntoNextPrintingPage = true;
				}

				if (oForm.Name == "frmRatingsSummary" && PrintRating && !FinishedRating)
				{
					//Print the relevant part of the ratings summary.
					frmRatingsSummary UsedForm = (frmRatingsSummary)oForm;
					UsedForm.PrintPages(ref e, ref FinishedRating, MoveOntoNextPrintingPage);

					if (!FinishedRating) { MoveOntoNextPrintingPage = false; break; }

					//Continue onto the next Printing Page
					MoveOntoNextPrintingPage = true;
				}

				if (oForm.Name == "frmReinfSummary" && PrintReinforcementSummary && !FinishedPrintingRS)
				{
					//Print the relevant part of the reinforcement summary.
					frmReinfSummary UsedForm = (frmReinfSummary)oForm;
					UsedForm.PrintPages(ref e, ref FinishedPrintingRS, MoveOntoNextPrintingPage);

					if (!FinishedPrintingRS) { MoveOntoNextPrintingPage = false; break; }

					//Continue onto the next Printing Page
					MoveOntoNextPrintingPage = true;
				}

				//If we still aren't done printing the text report...
				if (oForm.Name == "frmTextReport" && PrintTextReport && !FinishedPrintingTR)
				{
					//Print the relevant part of the text report.
					frmTextReport UsedForm = (frmTextReport)oForm;
					UsedForm.PrintPages(ref e, ref FinishedPrintingTR, MoveOntoNextPrintingPage);

					//IF we still aren't done printing the text report, set MoveOnto NextPrintingPage to false
					if (!FinishedPrintingTR) { MoveOntoNextPrintingPage = false; break; }

					//If we are done printing, continue onto next printing page
					MoveOntoNextPrintingPage = true;
				}

				//If we still aren't done printing the results graphs...
				if (oForm.Name == "frmResultsGraphs" && PrintResultsGraphs && !FinishedPrintingRG)
				{
					//Print the relevant part of the results graphs.
					frmResultsGraphs UsedForm = (frmResultsGraphs)oForm;
					UsedForm.PrintPages(ref e, ref FinishedPrintingRG, MoveOntoNextPrintingPage);

					//IF we still aren't done printing any parts of the Results Graph
					if (!FinishedPrintingRG) { MoveOntoNextPrintingPage = false; break; }

					//If we are done printing, continue onto next printing page
					MoveOntoNextPrintingPage = true;
				}
			}

		}

		private void reinfSummaryToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowReinforcementSummary();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
