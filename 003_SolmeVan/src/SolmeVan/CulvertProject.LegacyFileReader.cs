/*
 * Restores a culvert project's full state from a binary stream that stores its fields in a fixed
 * order. Later fields are read only when the stored file version is above a given threshold.
 * ReadData reads the version first, then the core properties, the bar schedule (each mark reads
 * itself using the file version), the truck block and the shear steel zones. For older files it
 * fills in defaults or converts stored values, such as mesh sizes and surcharge depth, instead of
 * reading them, and it ends with ConvertToNewVersion so that step sees the whole loaded state.
 * RevertLoadFactorMultipliers divides the load factor maxima by the active mode's multiplier while
 * keeping each min/max ratio, and ToString gives a display name taken from the file path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace SolmeVan
{
    #region CulvertProject

    /// <summary>
    /// Summary description for Project.
    /// </summary>
    public partial class CulvertProject
    {

		#region ReadData

		/// <summary>
		/// The stream must be positioned at the start of a project record written in exactly this
		/// field order; one read out of place shifts every value after it. Fields are assigned as
		/// they are read, so a failure partway through leaves the project partly overwritten by the
		/// new file and partly holding its previous values.
		/// </summary>
		public void ReadData(System.IO.BinaryReader br)
		{
            try
            {
				var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                float programVersion = (version.Major + (version.Minor / 100f));
                
                // The version is stored as a double and narrowed to float, and every later
                // threshold compares that float against float literals. For example, a file at 1.5
                // reads the blocks gated on values above 1 and above 1.11, skips the block gated
                // above 1.80 and takes its defaults branch instead, and then skips every block
                // gated above 2.0 or higher.
                float fileVersion = (float)br.ReadDouble();

				VersionNumber = Convert.ToString(fileVersion);  // This needs to be converted to a string cuz the getters and setters expect a string.

                // BinaryReader.ReadString expects length-prefixed strings, so these five header
                // strings must have been written with the matching BinaryWriter.Write(string).
                m_sProjectName = br.ReadString();
                m_sTask = br.ReadString();
                m_sClient = br.ReadString();
                m_sJobNo = br.ReadString();
                m_sDesigner = br.ReadString();
				// Enum values are cast straight from the stored integer with no lookup, so the
				// numeric values of these enums must stay stable for saved files to load with
				// their meaning intact.
				m_eSpecification = (SpecificationTypes)br.ReadInt32();
				m_eUnits = (UnitTypes)br.ReadInt32();
				m_eDesignMethod = (DesignMethodTypes)br.ReadInt32();
				m_eCulvertType = (CulvertTypes)br.ReadInt32();
				m_eProgramOperation = (ProgramOperationTypes)br.ReadInt32();
                m_eAgencyType = (AgencyType)br.ReadInt32();
                m_sCulvertName = br.ReadString();
                m_iNoBoxes = br.ReadInt32();
                // Each dimension is stored as a double but kept as a float, so any precision
                // beyond float is dropped on load.
                m_rClearSpan = (float)br.ReadDouble();
                m_rClearHeight = (float)br.ReadDouble();
                m_rFillDepth = (float)br.ReadDouble();
                m_rLength = (float)br.ReadDouble();
                m_rOptionalMinTopSlab = (float)br.ReadDouble();
                m_rOptionalMinBottomSlab = (float)br.ReadDouble();
				m_rOptionalMinExteriorWall = (float)br.ReadDouble();
                m_rOptionalMinInteriorWall = (float)br.ReadDouble();
				m_rAddedThicknessForBottomSlab = (float)br.ReadDouble();
                m_rTopHaunch = (float)br.ReadDouble();
                m_rBottomHaunch = (float)br.ReadDouble();
                m_rCulvertSkewAngle = (float)br.ReadDouble();
                m_rLeftEndSkewAngle = (float)br.ReadDouble();
                m_rRightEndSkewAngle = (float)br.ReadDouble();
                m_eBottomSlabSupport = (BottomSlabSupportTypes)br.ReadInt32();
                m_rTopSlabThickness = (float)br.ReadDouble();
                m_rBottomSlabThickness = (float)br.ReadDouble();
                m_rExteriorWallThickness = (float)br.ReadDouble();
                m_rInteriorWallThickness = (float)br.ReadDouble();
                m_rConcreteStrength = (float)br.ReadDouble();
                m_rConcreteDensity = (float)br.ReadDouble();
				m_rConcreteElasticity = (float)br.ReadDouble();
				m_eConcreteType = (ConcreteTypes)br.ReadInt32();
				m_rSteelYield = (float)br.ReadDouble();
				m_rSteelAllowStress = (float)br.ReadDouble();
				m_rSteelElasticity = (float)br.ReadDouble();
				// Booleans here and below take one byte each in the stream, so a stray or missing
				// flag shifts every value after it just as a wrong double would.
				m_bSteelEpoxyCoated = br.ReadBoolean();
                m_rSoilDensity = (float)br.ReadDouble();
                m_rCoverExteriorTopSlab = (float)br.ReadDouble();
                m_rCoverExteriorBottomSlab = (float)br.ReadDouble();
                m_rCoverExteriorWalls = (float)br.ReadDouble();
                m_rCoverInterior = (float)br.ReadDouble();
				m_eExposureFactorType = (ExposureFactorTypes)br.ReadInt32();
				m_rExposureFactorUserDefinedValueLRFD = (float)br.ReadDouble();
				m_rExposureFactorUserDefinedValueSTND = (float)br.ReadDouble();
                m_eFixityCodeTopSlab = (FixityCodeTypes)br.ReadInt32();
                m_eFixityCodeBottomSlab = (FixityCodeTypes)br.ReadInt32();
                m_eFixityCodeExteriorWall = (FixityCodeTypes)br.ReadInt32();
                m_eFixityCodeInteriorWall = (FixityCodeTypes)br.ReadInt32();
                m_bIndividualTopAndBottomSlabDesign = br.ReadBoolean();
                m_bIndividualInteriorAndExteriorWallDesign = br.ReadBoolean();
                m_bConsiderHuanchesInAnalysis = br.ReadBoolean();
                m_bCheckStressesAtZeroFill = br.ReadBoolean();
                m_bIncludeInfluenceLinePrintout = br.ReadBoolean();
                m_eLiveLoadDeflectionCriteria = (LiveLoadDeflectionCriteriaTypes)br.ReadInt32();
				m_eTruckType = (TruckTypes)br.ReadInt32();
                m_rWheelLoadsForSpecialLoad = (float)br.ReadDouble();
                m_rWheelLoadsForOverloadTruck = (float)br.ReadDouble();
                m_rOverstressFactor = (float)br.ReadDouble();
                m_bIncludeLaneLoad = br.ReadBoolean();
                m_rLaneLoad = (float)br.ReadDouble();
                m_bConsiderMilitaryLiveLoad = br.ReadBoolean();
                m_rDepthMeasuredFromTopOfSlab = (float)br.ReadDouble();
				m_bNeglectDepthsGreaterThan8FeetOrSpanLength = br.ReadBoolean();
                m_bUse2FeetOfSurcharge = br.ReadBoolean();
                m_rFWS = (float)br.ReadDouble();
                m_rConcLoad1Distance = (float)br.ReadDouble();
                m_rConcLoad1Magnitude = (float)br.ReadDouble();
                m_rConcLoad2Distance = (float)br.ReadDouble();
                m_rConcLoad2Magnitude = (float)br.ReadDouble();
                m_rConcLoad3Distance = (float)br.ReadDouble();
                m_rConcLoad3Magnitude = (float)br.ReadDouble();
                m_rSoilEquivalentFluidPressureMax = (float)br.ReadDouble();
                m_rSoilEquivalentFluidPressureMin = (float)br.ReadDouble();
                m_bConsiderInternalWaterPressure = br.ReadBoolean();
                m_eCornerBarCombination = (CornerBarsCombinationsTypes)br.ReadInt32();
                m_rLoadFactorStrengthIDC = (float)br.ReadDouble();
                m_rLoadFactorStrengthIDW = (float)br.ReadDouble();
                m_rLoadFactorStrengthIEH = (float)br.ReadDouble();
                m_rLoadFactorStrengthIEV = (float)br.ReadDouble();
                m_rLoadFactorStrengthILL = (float)br.ReadDouble();
                m_rLoadFactorStrengthIIDC = (float)br.ReadDouble();
                m_rLoadFactorStrengthIIDW = (float)br.ReadDouble();
                m_rLoadFactorStrengthIIEH = (float)br.ReadDouble();
                m_rLoadFactorStrengthIIEV = (float)br.ReadDouble();
                m_rLoadFactorStrengthIILL = (float)br.ReadDouble();
                m_rResistanceFactorShear = (float)br.ReadDouble();
                m_rResistanceFactorMoment = (float)br.ReadDouble();
                m_bLoadAndResistanceFactorsAutomatic = br.ReadBoolean();

                // Bar Schedule.
                int cc, iBarMarks;
				CBarMark cBarMark = new CBarMark();
                // The bar schedule is stored as a count followed by that many marks; a count of
                // zero leaves the schedule empty.
                iBarMarks = br.ReadInt32();
                // Clearing first means loading into an existing project replaces its schedule
                // instead of appending to it.
                this.m_oBarSchedule.Clear();
                for (cc = 0; cc < iBarMarks; cc++)
                {
                    cBarMark = new CBarMark();
                    // Each mark receives the file version so it can choose its own field layout;
                    // the mark sizes read here are rewritten later if the reinforcement type turns
                    // out to be Mesh.
                    cBarMark.ReadData(br, fileVersion);
                    this.m_oBarSchedule.AddBarMark(cBarMark);
                }

                // Extra properties for SolmeVan beta versions 2.0 and beyond.
                if (fileVersion > 1f)
                {
                    // These fields exist only in files above version 1, so older files keep
                    // whatever values the project already held for them.
                    this.m_bUseStrengthII = br.ReadBoolean();
                    m_bUseRangeOfFillDepths = br.ReadBoolean();
                    m_rMaxFillDepth = (float)br.ReadDouble();
                    m_rMinFillDepth = (float)br.ReadDouble();
                    m_rFillDepthIncrement = (float)br.ReadDouble();
                    // The truck reads its own fields from the same stream, so its block sits
                    // between the fill depth increment and the traffic direction, and its length
                    // is governed by the truck's reader.
                    m_oTruck.ReadData(br);
                    m_eTrafficDir = (TrafficDirectionTypes)br.ReadInt32();
                }

                // Extra properties for SolmeVan beta v2.10 and beyond
                if (fileVersion > 1.11f)
                {
                    // Four display and analysis flags appear only in files above 1.11.
                    this.m_bAutomaticallyAccountForSkewEffects = br.ReadBoolean();
                    this.m_bIncludeImpactOnBottomSlab = br.ReadBoolean();
                    this.m_bDisplayIntermediateResults = br.ReadBoolean();
                    this.m_bDisplayVariableDepthResults = br.ReadBoolean();
                }

				// Warn users about changes in versions 2.0 and beyond.
				if (fileVersion < 1.10f)
					MessageBox.Show("This is an SolmeVan Beta V1 file. The vehicle properties have changed significantly and are not backward compatible." +
						"\n\nThe HL-93 truck will be selected by default. To edit the vehicle or choose a new truck from the library, go to the Loads dialog box.",
						"SolmeVan Beta V1 File", MessageBoxButtons.OK, MessageBoxIcon.Information);

				// Read Beta v3.50 properties.
				if (fileVersion > 1.80f)
				{
					// Files above 1.80 store the surcharge depth directly; the else branch below
					// derives it for older files.
					m_rSurchargeDepth = (float)br.ReadDouble();

					// Two stored flags are folded into one option: both true gives AllFillDepths,
					// both false gives None, only the first true gives FillsLessThan2ft, and only
					// the second true gives FillsGreaterThan2ft.
					bool firstBool = br.ReadBoolean();
					bool secondBool = br.ReadBoolean();

					if (firstBool && secondBool)
						LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.AllFillDepths;
					else if (!firstBool && !secondBool)
						LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.None;
					else if (firstBool)
						LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.FillsLessThan2ft;
					else
						LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft;

					// The lane count is read as an Int32 followed by a one-byte flag, unlike the
					// double-sized values around it.
					m_iMaxNumberOfLanes = br.ReadInt32();
					m_bDesignMaxNumberOfLanes = br.ReadBoolean();
					m_rReinforcingDiameter = (float)br.ReadDouble();
					m_rShearSteelYield = (float)br.ReadDouble();
					m_eSlopeFactorType = (SlopeFactorTypes)br.ReadInt32();
					m_rSlopeFactorUserDefined = (float)br.ReadDouble();
					m_eFeFactorType = (FeFactorTypes)br.ReadInt32();
					m_rFeFactorUserDefined = (float)br.ReadDouble();
					m_rLoadFactorDCMaximum = (float)br.ReadDouble();
					m_rLoadFactorDCMinimum = (float)br.ReadDouble();
					m_rLoadFactorDWMaximum = (float)br.ReadDouble();
					m_rLoadFactorDWMinimum = (float)br.ReadDouble();
					m_rLoadFactorEHMaximum = (float)br.ReadDouble();
					m_rLoadFactorEHMinimum = (float)br.ReadDouble();
					m_rLoadFactorEVMaximum = (float)br.ReadDouble();
					m_rLoadFactorEVMinimum = (float)br.ReadDouble();
					m_rLoadFactorWAMaximum = (float)br.ReadDouble();
					m_rLoadModifierDuctility = (float)br.ReadDouble();
					m_rLoadModifierImportance = (float)br.ReadDouble();
					m_rLoadModifierRedundancy_nonEarth = (float)br.ReadDouble();
					// The reinforcement type must be read before the size conversion below,
					// because that conversion runs only when this value is Mesh.
					m_eReinforcementType = (ReinforcementTypes)br.ReadInt32();

					// Converts the mesh sizes of the marks already loaded into the bar schedule,
					// by index, so it depends on the schedule having been filled earlier in this
					// method; files at 2.53 or above keep their sizes as stored.
					if (m_eReinforcementType == ReinforcementTypes.Mesh)
						for (cc = 0; cc < m_oBarSchedule.Quantity; cc++)
						{
							cBarMark = m_oBarSchedule.GetBarMark(cc);

							// The conversion depends on the file version: below 2.14 the first
							// table applies, from 2.14 up to below 2.41 the second table applies,
							// and from 2.41 up to below 2.53 the size is scaled by ten.
							if (fileVersion < 2.14f)
							{
								// Maps the stored values 1 to 32 through a fixed table, with any
								// other value becoming 0. For example, a stored 5 becomes 300 and
								// a stored 40 becomes 0.
								if (cBarMark.Size == 32) cBarMark.Size = 4500;
								else if (cBarMark.Size == 31) cBarMark.Size = 3400;
								else if (cBarMark.Size == 30) cBarMark.Size = 3100;
								else if (cBarMark.Size == 29) cBarMark.Size = 2500;
								else if (cBarMark.Size == 28) cBarMark.Size = 2300;
								else if (cBarMark.Size == 27) cBarMark.Size = 2000;
								else if (cBarMark.Size == 26) cBarMark.Size = 1800;
								else if (cBarMark.Size == 25) cBarMark.Size = 1600;
								else if (cBarMark.Size == 24) cBarMark.Size = 1500;
								else if (cBarMark.Size == 23) cBarMark.Size = 1400;
								else if (cBarMark.Size == 22) cBarMark.Size = 1200;
								else if (cBarMark.Size == 21) cBarMark.Size = 1100;
								else if (cBarMark.Size == 20) cBarMark.Size = 1050;
								else if (cBarMark.Size == 19) cBarMark.Size = 1000;
								else if (cBarMark.Size == 18) cBarMark.Size = 950;
								else if (cBarMark.Size == 17) cBarMark.Size = 900;
								else if (cBarMark.Size == 16) cBarMark.Size = 850;
								else if (cBarMark.Size == 15) cBarMark.Size = 800;
								else if (cBarMark.Size == 14) cBarMark.Size = 750;
								else if (cBarMark.Size == 13) cBarMark.Size = 700;
								else if (cBarMark.Size == 12) cBarMark.Size = 650;
								else if (cBarMark.Size == 11) cBarMark.Size = 600;
								else if (cBarMark.Size == 10) cBarMark.Size = 550;
								else if (cBarMark.Size == 9) cBarMark.Size = 500;
								else if (cBarMark.Size == 8) cBarMark.Size = 450;
								else if (cBarMark.Size == 7) cBarMark.Size = 400;
								else if (cBarMark.Size == 6) cBarMark.Size = 350;
								else if (cBarMark.Size == 5) cBarMark.Size = 300;
								else if (cBarMark.Size == 4) cBarMark.Size = 290;
								else if (cBarMark.Size == 3) cBarMark.Size = 250;
								else if (cBarMark.Size == 2) cBarMark.Size = 210;
								else if (cBarMark.Size == 1) cBarMark.Size = 200;
								else cBarMark.Size = 0;
							}
							else if (fileVersion < 2.41f)
							{
								// Maps the stored values 1 to 68 through a different table than
								// the one above, so the same stored number can convert differently
								// by version: 22 becomes 1150 here but 1200 in a file below 2.14.
								if (cBarMark.Size == 1) cBarMark.Size = 200;
								else if (cBarMark.Size == 2) cBarMark.Size = 210;
								else if (cBarMark.Size == 3) cBarMark.Size = 250;
								else if (cBarMark.Size == 4) cBarMark.Size = 290;
								else if (cBarMark.Size == 5) cBarMark.Size = 300;
								else if (cBarMark.Size == 6) cBarMark.Size = 350;
								else if (cBarMark.Size == 7) cBarMark.Size = 400;
								else if (cBarMark.Size == 8) cBarMark.Size = 450;
								else if (cBarMark.Size == 9) cBarMark.Size = 500;
								else if (cBarMark.Size == 10) cBarMark.Size = 550;
								else if (cBarMark.Size == 11) cBarMark.Size = 600;
								else if (cBarMark.Size == 12) cBarMark.Size = 650;
								else if (cBarMark.Size == 13) cBarMark.Size = 700;
								else if (cBarMark.Size == 14) cBarMark.Size = 750;
								else if (cBarMark.Size == 15) cBarMark.Size = 800;
								else if (cBarMark.Size == 16) cBarMark.Size = 850;
								else if (cBarMark.Size == 17) cBarMark.Size = 900;
								else if (cBarMark.Size == 18) cBarMark.Size = 950;
								else if (cBarMark.Size == 19) cBarMark.Size = 1000;
								else if (cBarMark.Size == 20) cBarMark.Size = 1050;
								else if (cBarMark.Size == 21) cBarMark.Size = 1100;
								else if (cBarMark.Size == 22) cBarMark.Size = 1150;
								else if (cBarMark.Size == 23) cBarMark.Size = 1200;
								else if (cBarMark.Size == 24) cBarMark.Size = 1250;
								else if (cBarMark.Size == 25) cBarMark.Size = 1300;
								else if (cBarMark.Size == 26) cBarMark.Size = 1350;
								else if (cBarMark.Size == 27) cBarMark.Size = 1400;
								else if (cBarMark.Size == 28) cBarMark.Size = 1450;
								else if (cBarMark.Size == 29) cBarMark.Size = 1500;
								else if (cBarMark.Size == 30) cBarMark.Size = 1550;
								else if (cBarMark.Size == 31) cBarMark.Size = 1600;
								else if (cBarMark.Size == 32) cBarMark.Size = 1650;
								else if (cBarMark.Size == 33) cBarMark.Size = 1700;
								else if (cBarMark.Size == 34) cBarMark.Size = 1750;
								else if (cBarMark.Size == 35) cBarMark.Size = 1800;
								else if (cBarMark.Size == 36) cBarMark.Size = 1850;
								else if (cBarMark.Size == 37) cBarMark.Size = 1900;
								else if (cBarMark.Size == 38) cBarMark.Size = 1950;
								else if (cBarMark.Size == 39) cBarMark.Size = 2000;
								else if (cBarMark.Size == 40) cBarMark.Size = 2050;
								else if (cBarMark.Size == 41) cBarMark.Size = 2100;
								else if (cBarMark.Size == 42) cBarMark.Size = 2150;
								else if (cBarMark.Size == 43) cBarMark.Size = 2200;
								else if (cBarMark.Size == 44) cBarMark.Size = 2250;
								else if (cBarMark.Size == 45) cBarMark.Size = 2300;
								else if (cBarMark.Size == 46) cBarMark.Size = 2350;
								else if (cBarMark.Size == 47) cBarMark.Size = 2400;
								else if (cBarMark.Size == 48) cBarMark.Size = 2450;
								else if (cBarMark.Size == 49) cBarMark.Size = 2500;
								else if (cBarMark.Size == 50) cBarMark.Size = 2550;
								else if (cBarMark.Size == 51) cBarMark.Size = 2600;
								else if (cBarMark.Size == 52) cBarMark.Size = 2650;
								else if (cBarMark.Size == 53) cBarMark.Size = 2700;
								else if (cBarMark.Size == 54) cBarMark.Size = 2750;
								else if (cBarMark.Size == 55) cBarMark.Size = 2800;
								else if (cBarMark.Size == 56) cBarMark.Size = 2850;
								else if (cBarMark.Size == 57) cBarMark.Size = 2900;
								else if (cBarMark.Size == 58) cBarMark.Size = 2950;
								else if (cBarMark.Size == 59) cBarMark.Size = 3000;
								else if (cBarMark.Size == 60) cBarMark.Size = 3050;
								else if (cBarMark.Size == 61) cBarMark.Size = 3100;
								else if (cBarMark.Size == 62) cBarMark.Size = 3150;
								else if (cBarMark.Size == 63) cBarMark.Size = 3200;
								else if (cBarMark.Size == 64) cBarMark.Size = 3250;
								else if (cBarMark.Size == 65) cBarMark.Size = 3300;
								else if (cBarMark.Size == 66) cBarMark.Size = 3350;
								else if (cBarMark.Size == 67) cBarMark.Size = 3400;
								else if (cBarMark.Size == 68) cBarMark.Size = 4500;
								else cBarMark.Size = 0;
							}
							else if (fileVersion < 2.53f)
                            {
                                // Here the size is only scaled, for example 45 becomes 450.
                                cBarMark.Size = cBarMark.Size * 10;
                            }
						}

					// The P-M diagram values and the load factor beta and gamma values follow the
					// mesh conversion in the stream, because the conversion reads nothing from the
					// stream.
					m_rPMDiagramExteriorWalls = (float)br.ReadDouble();
					m_rPMDiagramInteriorWalls = (float)br.ReadDouble();
					m_rPMDiagramSlabs = (float)br.ReadDouble();
				
					m_rLoadFactorBetaD = (float)br.ReadDouble();
					m_rLoadFactorBetaLGroupI = (float)br.ReadDouble();
					m_rLoadFactorBetaLGroupIB = (float)br.ReadDouble();
					m_rLoadFactorGamma = (float)br.ReadDouble();

					m_bUserDefinedLongitudinalSteel = br.ReadBoolean();
					m_rLiveLoadDeflectionCriteriaUserDefined = (float)br.ReadDouble();
					m_rKFactor = ((float)br.ReadDouble());
					m_bCheckSlenderness = br.ReadBoolean();

					// The mesh type is cast directly from the stored integer, so the numbering of
					// MeshTypes must stay stable.
					MeshType = (Renledex.Reinforcement.Mesh.MeshTypes)br.ReadInt32(); //Changed from BarSize 

					m_iAxleIncrementForMovingLoadAnalysis = br.ReadInt32();
					m_bIncludeShearSteel = br.ReadBoolean();
					m_bUseHaunchesInAnalysisModel = br.ReadBoolean();

					SHEARSTEELZONE cSteelZone = new SHEARSTEELZONE();
					// Each of the four shear steel zone lists is stored as a count followed by
					// four doubles per zone, in the order Area, EndDistance, Length,
					// StartDistance. This order differs from the natural start-to-end order and
					// must match the writer.
					iBarMarks = br.ReadInt32();
					// Each list is cleared before it is filled, so reloading replaces the zones
					// instead of appending to them.
					m_oShearSteelZonesBottomSlabExteriorCells.Clear();
					for (cc = 0; cc < iBarMarks; cc++)
					{
						cSteelZone = new SHEARSTEELZONE();
						cSteelZone.Area = (float)br.ReadDouble();
						cSteelZone.EndDistance = (float)br.ReadDouble();
						cSteelZone.Length = (float)br.ReadDouble();
						cSteelZone.StartDistance = (float)br.ReadDouble();
						this.m_oShearSteelZonesBottomSlabExteriorCells.Add(cSteelZone);
					}

					// Second list: bottom slab interior cells, in the same record layout.
					iBarMarks = br.ReadInt32();
					m_oShearSteelZonesBottomSlabInteriorCells.Clear();
					for (cc = 0; cc < iBarMarks; cc++)
					{
						cSteelZone = new SHEARSTEELZONE();
						cSteelZone.Area = (float)br.ReadDouble();
						cSteelZone.EndDistance = (float)br.ReadDouble();
						cSteelZone.Length = (float)br.ReadDouble();
						cSteelZone.StartDistance = (float)br.ReadDouble();
						this.m_oShearSteelZonesBottomSlabInteriorCells.Add(cSteelZone);
					}	

					// Third list: top slab exterior cells.
					iBarMarks = br.ReadInt32();
					m_oShearSteelZonesTopSlabExteriorCells.Clear();
					for (cc = 0; cc < iBarMarks; cc++)
					{
						cSteelZone = new SHEARSTEELZONE();
						cSteelZone.Area = (float)br.ReadDouble();
						cSteelZone.EndDistance = (float)br.ReadDouble();
						cSteelZone.Length = (float)br.ReadDouble();
						cSteelZone.StartDistance = (float)br.ReadDouble();
						this.m_oShearSteelZonesTopSlabExteriorCells.Add(cSteelZone);
					}

					// Fourth list: top slab interior cells.
					iBarMarks = br.ReadInt32();
					m_oShearSteelZonesTopSlabInteriorCells.Clear();
					for (cc = 0; cc < iBarMarks; cc++)
					{
						cSteelZone = new SHEARSTEELZONE();
						cSteelZone.Area = (float)br.ReadDouble();
						cSteelZone.EndDistance = (float)br.ReadDouble();
						cSteelZone.Length = (float)br.ReadDouble();
						cSteelZone.StartDistance = (float)br.ReadDouble();
						this.m_oShearSteelZonesTopSlabInteriorCells.Add(cSteelZone);
					} 
				}
				else
				{
                    // Beta 3.50 applies surcharge to all fills.
                    if (m_bUse2FeetOfSurcharge == true)
						m_rSurchargeDepth = 2f;
					else
						m_rSurchargeDepth = 0;

                    // The flag is forced to true only after its old value has chosen the depth.
                    // For example, a stored false gives a surcharge depth of 0 with the flag then
                    // set to true.
                    m_bUse2FeetOfSurcharge = true;

                    //IDC and IDW will become stengthI max by default
                    m_rLoadFactorDCMaximum = m_rLoadFactorStrengthIDC;
                    m_rLoadFactorDWMaximum = m_rLoadFactorStrengthIDW;
                    m_rLoadFactorEHMaximum = m_rLoadFactorStrengthIEH;
                    m_rLoadFactorEVMaximum = m_rLoadFactorStrengthIEV;
				}

                // Extra properties for SolmeVan beta 2.01 and beyond
                if (fileVersion > 2.01f)
                {
                    // Gated above 2.01, so a file at exactly 2.01 does not contain these two
                    // flags.
                    this.m_bAlwaysIncludeDistSteel = br.ReadBoolean();
                    this.m_bCombineAxleOverlaps = br.ReadBoolean();
                }

                // Extra properties for SolmeVan beta 2.02 and beyond
                if (fileVersion > 2.02f)
                {
                    // The aggregate size and the bottom interior cover exist only in files above
                    // 2.02.
                    this.m_rAggregateMaximumSize = (float)br.ReadDouble();
                    this.m_rCoverInteriorBot = (float)br.ReadDouble();
                }

				// Extra properties for SolmeVan beta 2.07 and beyond
				if (fileVersion > 2.06f)
				{
					// This value is gated on versions above 2.06.
					this.m_rAsMaxUsedInVcCalcs = (float)br.ReadDouble();
				}

                // Extra properties for SolmeVan beta 2.10 and beyond
                if (fileVersion > 2.09f)
                {
                    // Files above 2.09 carry three more flags; for older files the else branch
                    // below forces the surcharge flag to true.
                    this.m_bUseMaxMomentWithMaxShear = br.ReadBoolean();
                    this.m_bLeftNodeOnRollers = br.ReadBoolean();
                    this.m_bExtendCriticalSection = br.ReadBoolean();
                }
                else
				{
					// This also overrides the flag value read earlier for files between 1.80 and
					// 2.09, so those files always load with the flag set.
					m_bUse2FeetOfSurcharge = true;
				}

                //Extra properties for Beta 2.12 and beyond
                if (fileVersion > 2.11f)
                {
                    // Condition and system factors, plus the MPF and DLA override flags each
                    // followed by its user value, exist only in files above 2.11.
                    this.m_rConditionFactor = (float)br.ReadDouble();
                    this.m_rSystemFactor = (float)br.ReadDouble();
                    this.m_bOverrideMPF = br.ReadBoolean();
					this.m_rUserDefinedMPF = (float)br.ReadDouble();
                    this.m_bOverrideDLA = br.ReadBoolean();
					this.m_rUserDefinedDLA = (float)br.ReadDouble();
				}

                //Extra properties for Beta 2.14 and beyond
                if (fileVersion > 2.13f)
                {
                    // For files at 2.13 or below there is no separate top interior cover, so the
                    // single interior cover value is copied into it instead.
                    this.m_rAddUniformDeadLoad = (float)br.ReadDouble();
                    this.m_rCoverInteriorTop = (float)br.ReadDouble();
                }
                else
                    this.m_rCoverInteriorTop = this.m_rCoverInterior;

                // Each of the next two blocks adds a single flag for files above 2.14 and above
                // 2.15.
                if (fileVersion > 2.14f)
                {
                    this.m_bIgnoreAxialThrust = br.ReadBoolean();
                }

                if (fileVersion > 2.15f)
                {
                    this.m_bAlwaysDistributeWheelLoad = br.ReadBoolean();
                }

                // Files above 2.16 add the earth redundancy modifier, the P-M phi factors, the
                // longitudinal steel method and the lateral pressure coefficients.
                if (fileVersion > 2.16f)
				{
                    this.m_rLoadModifierRedundancy_Earth = (float)br.ReadDouble();
                    m_rPMDiagramPhiFactorComp = (float)br.ReadDouble();
                    m_rPMDiagramPhiFactorTens = (float)br.ReadDouble();
                    this.m_eLongSteelCalcMethod = (LongitudinalSteelCalcMethods)br.ReadInt32();                    
                    this.m_bAlwaysCheckIterativeBetaMethod = br.ReadBoolean();
                    this.m_bIncludeLLSurcharge = br.ReadBoolean();
                    this.m_rTrackWidth = (float)br.ReadDouble();
                    this.m_rLateralPressureCoefficientMax = (float)br.ReadDouble();
                    this.m_rLateralPressureCoefficientMin = (float)br.ReadDouble();
				}

                // Files above 2.19 add the live load surcharge height flag, an equation selection
                // flag and a multiplier.
                if (fileVersion > 2.19f)
                {
                    this.m_bComputeLLSurchargeHt = br.ReadBoolean(); 
                    this.m_bUseLRFDEq12_10_4_2_4a_1 = br.ReadBoolean();
                    this.m_rNuMult = (float)br.ReadDouble();
                }

				// The most recent gated block is read only for files above 2.56, so it must remain
				// last in the stream for older files to load.
				if (fileVersion > 2.56f)
				{
					this.m_rGammaFactor1 = (float)br.ReadDouble();
					this.m_rGammaFactor2 = (float)br.ReadDouble();
					this.m_rGammaFactor3 = (float)br.ReadDouble();
					this.m_rFrFactor1 = (float)br.ReadDouble();
					this.m_rFrFactor2 = (float)br.ReadDouble();
					this.m_rFrFactor3 = (float)br.ReadDouble();
					this.m_rSandLtWtFrFactor = (float)br.ReadDouble();
					this.m_rAllLtWtFrFactor = (float)br.ReadDouble();
					this.m_bIncludeBottomDistSteel = br.ReadBoolean();
                    this.m_bUseLRFD5_14_5_3 = br.ReadBoolean();
				}

                // Runs after every version-gated read and default has been applied, so it works on
                // the complete loaded state regardless of the file's version.
                ConvertToNewVersion();
            } // end try 
            catch (System.IO.IOException e)
            {
                // I/O errors, including running past the end of the stream, and reads from a
                // disposed reader are passed on to the caller; exceptions of other types are not
                // caught here and propagate directly.
                throw e;
            }
            catch (System.ObjectDisposedException e)
            {
                throw e;
            }
        } // readdata
		#endregion

        /// <summary>
        /// Undoes a load factor multiplier applied to the factors. It acts only when either
        /// multiplier differs from 1, divides each maximum by the multiplier of the current
        /// operation mode, and rebuilds each minimum so that its ratio to the maximum is unchanged.
        /// </summary>
        public void RevertLoadFactorMultipliers()
        {
            //if the program operation was analysis then revert back to DESIGN
            if (this.LoadFactorMultiplier_DesignMode != 1f || this.LoadFactorMultiplier_AnalysisMode != 1f)
            {
                double rLoadMultiplier;
                // Only the multiplier for the active mode is used. If the analysis multiplier is
                // not 1 but the project is in design mode with a design multiplier of 1, the
                // divisions below leave the maxima unchanged.
                if (this.ProgramOperation == ProgramOperationTypes.DesignMode)
                    rLoadMultiplier = this.LoadFactorMultiplier_DesignMode;
                else
                    rLoadMultiplier = this.LoadFactorMultiplier_AnalysisMode;

                // The min/max ratio is taken before the maximum changes. For example, DC max 1.25,
                // min 0.90 and multiplier 1.25 give a ratio of 0.72, a new max of 1.0 and a new
                // min of 0.72; a zero maximum gives a ratio of 0.
                double rDCRatio = this.LoadFactorDCMaximum == 0 ? 0 : this.LoadFactorDCMinimum / this.LoadFactorDCMaximum;
                // A zero multiplier sets the maximum to 0, which in turn makes the rebuilt minimum
                // 0, so no division by zero occurs.
                this.LoadFactorDCMaximum = rLoadMultiplier == 0 ? 0f : (float)(this.LoadFactorDCMaximum / rLoadMultiplier); 
                this.LoadFactorDCMinimum = (float)rDCRatio * this.LoadFactorDCMaximum;

                double rDWRatio = this.LoadFactorDWMaximum == 0 ? 0 : this.LoadFactorDWMinimum / this.LoadFactorDWMaximum;
                this.LoadFactorDWMaximum = rLoadMultiplier == 0 ? 0f : (float)(this.LoadFactorDWMaximum / rLoadMultiplier);
                this.LoadFactorDWMinimum = (float)rDWRatio * this.LoadFactorDWMaximum;

                double rEVRatio = this.LoadFactorEVMaximum == 0 ? 0 : this.LoadFactorEVMinimum / this.LoadFactorEVMaximum;
                this.LoadFactorEVMaximum = rLoadMultiplier == 0 ? 0f : (float)(this.LoadFactorEVMaximum / rLoadMultiplier); 
                this.LoadFactorEVMinimum = (float)rEVRatio * this.LoadFactorEVMaximum;

                double rEHRatio = this.LoadFactorEHMaximum == 0 ? 0 : this.LoadFactorEHMinimum / this.LoadFactorEHMaximum;
                this.LoadFactorEHMaximum = rLoadMultiplier == 0 ? 0f : (float)(this.LoadFactorEHMaximum / rLoadMultiplier); 
                this.LoadFactorEHMinimum = (float)rEHRatio * this.LoadFactorEHMaximum;

                // WA has no minimum to rebuild; with a zero multiplier its maximum is left
                // unchanged rather than set to 0.
                if (rLoadMultiplier != 0)
                    this.LoadFactorWAMaximum = this.LoadFactorWAMaximum / (float)rLoadMultiplier;

                double rLLRatio = this.LoadFactorStrengthILL == 0 ? 0 : this.LoadFactorStrengthIILL / this.LoadFactorStrengthILL;
                this.LoadFactorStrengthILL = rLoadMultiplier == 0 ? 0f : (float)(this.LoadFactorStrengthILL / rLoadMultiplier); 
                this.LoadFactorStrengthIILL = (float)rLLRatio * this.LoadFactorStrengthILL;
            }
        }

        public void SetCornerBarLegLenths(ResultsLibrary Results)
        {
        }


        /// <summary>
        /// Returns the file name without folder or extension when the stored path names an existing
        /// file, for example "C:\jobs\box.cul" gives "box"; otherwise it returns the stored string
        /// unchanged.
        /// </summary>
        public override string ToString()
        {
            if (File.Exists(m_sFileName))
            {
                string sName = Path.GetFileNameWithoutExtension(m_sFileName);  
                return sName;
            }
            else
                return m_sFileName;
        }

    }
    #endregion


}
