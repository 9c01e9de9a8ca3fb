/*
 * Sets up and keeps the state of a culvert project. ConvertToNewVersion upgrades a project that
 * still holds single-value fields into the newer split top/bottom and X/Y fields, adjusts the
 * truck and registers it for analysis. CutBarForWallJoints trims or splits the B1 to B3 bar marks
 * in BarSchedule when a wall joint is set. A group of predicates sorts the Specification value
 * into code families and edition ranges. Two preset methods overwrite nearly every field with
 * defaults for a new single-cell culvert: a three-sided one without a bottom slab, or a four-sided
 * precast box. The conversion and both presets set the reinforcement type and spec on
 * Reinforcement and ReinforcementLib together, so the two objects agree.
 */
using devDept.Geometry;
using Renledex;
using Renledex.Reinforcement;
using Renledex.Reinforcement.Mesh;
using Evvivex;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SolmeVan
{
    public partial class CulvertProject
    {
        /// <summary>
        /// Upgrades a project loaded with the older single-value fields. Each old value is copied
        /// into both of its new counterparts, the Truck is adjusted and handed to
        /// Trucks.AddAnalysisTruck, and the reinforcement and unit enums are mapped to the
        /// library's string and enum settings. The old fields are read but left in place.
        /// </summary>
        public void ConvertToNewVersion()
        {
            // Concrete conversions
            ConcreteStrength_Top = m_rConcreteStrength;
            ConcreteStrength_Bot = m_rConcreteStrength;
            ConcreteDensity_Top = m_rConcreteDensity;
            ConcreteDensity_Bot = m_rConcreteDensity;
            ConcreteElasticity_Top = m_rConcreteElasticity;
            ConcreteElasticity_Bot = m_rConcreteElasticity;

            // Haunch conversions
            m_rTopHaunchX = m_rTopHaunch;
            // The old single haunch size becomes equal X and Y dimensions. For example, an old top
            // haunch of 6 gives TopHaunchX = 6 and TopHaunchY = 6; the bottom haunch is handled
            // the same way.
            m_rTopHaunchY = m_rTopHaunch;
            m_rBottomHaunchX = m_rBottomHaunch;
            m_rBottomHaunchY = m_rBottomHaunch;

            // Truck conversions
            string TruckType;
            TruckType = Truck.Name;
            // newTruckClass refers to the value read from Truck. All the edits below are made
            // through it before it is passed to AddAnalysisTruck.
            CTruck newTruckClass = Truck;
            newTruckClass.IncludeInAnalysis = true;
            newTruckClass.MPF = m_rUserDefinedMPF;
            newTruckClass.OverrideMPF = m_bOverrideMPF;
            // eh? assume True. Seems the most likely - suitably supports outcome of
            // current assumption that all converted sets will be Legal.
            newTruckClass.Legal_LoadFactor = 1.75;
            // These factors are fixed whatever the old file held: 1.75 for legal and inventory,
            // 1.35 for permit and operating, with both rating flags switched on.
            newTruckClass.Permit_LoadFactor = 1.35;
            newTruckClass.InvLoadFactor = 1.75;
            newTruckClass.OpLoadFactor = 1.35;
            newTruckClass.Inv_Rating = true;
            newTruckClass.Op_Rating = true;
            newTruckClass.DLA_override = m_bOverrideDLA;
            newTruckClass.DLA_specify = m_rUserDefinedDLA;
            // still in truck settings, but moved to LaneSection.vb.
            newTruckClass.LaneLoad = m_rLaneLoad;
            // "StrengthI/II" obsolete
            bool? strengthI = newTruckClass.StrengthI;
            bool? strengthII = newTruckClass.StrengthII;
            // The obsolete nullable flags are read first and then set to null, so they are not
            // carried forward. Strength II is tested after Strength I, so if both were true the
            // result is Strength_II. A null or false flag leaves LoadFactorType unchanged.
            if (strengthI != null && (bool)strengthI == true)
                newTruckClass.LoadFactorType = TruckLoadFactors.Strength_I;
            newTruckClass.StrengthI = null;
            if (strengthII != null && (bool)strengthII == true)
                newTruckClass.LoadFactorType = TruckLoadFactors.Strength_II;
            newTruckClass.StrengthII = null;

            // "type" logic
            if (newTruckClass.LoadFactorType == TruckLoadFactors.Strength_I)
                newTruckClass.Type = Evvivex.TruckTypes.Design;
            else if (newTruckClass.LoadFactorType == TruckLoadFactors.Strength_II)
                newTruckClass.Type = Evvivex.TruckTypes.Permit;
            else
            {
                // all others set to Legal (as per ETBA)
                newTruckClass.LoadFactorType = TruckLoadFactors.Legal;
                newTruckClass.Type = Evvivex.TruckTypes.Legal;
            }

            // Registers the truck only after all its fields have been set above.
            Trucks.AddAnalysisTruck(newTruckClass);

            //  Reinforcement conversions
            if (m_eReinforcementType == ReinforcementTypes.Rebar)
            {
                // Any reinforcement type other than Rebar is treated as mesh. The string on
                // Reinforcement and the enum on ReinforcementLib are always set as a pair.
                Reinforcement.ReinforcementType = "REBAR";
                ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Rebar;
            }
            else
            {
                Reinforcement.ReinforcementType = "MESH";
                ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Mesh;
            }
            // Any unit system other than US maps to the metric specification.
            if (m_eUnits == UnitTypes.US)
            {
                Reinforcement.SpecType = "US";
                ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US_Customary;
            }
            else
            {
                Reinforcement.SpecType = "METRIC";
                ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.Metric;
            }

            LL_ParadigmShift = 2.0;// signifies old PS model
        }
        /// <summary>
        /// Copies the text report section list into a new dictionary that can act as a backup.
        /// The list of sections in a dictionary will be:
        /// 
        /// string key, bool value (the value being whether to report it or not).
        /// </summary>
        public Dictionary<string, bool> CopyTxtReportSectionList(Dictionary<string, bool> oldDictionary)
        {
            // Builds a new dictionary with the default string comparer and copies each pair into
            // it, so later adding or removing sections in one dictionary does not affect the
            // other. Any custom comparer on the source is not carried over. Add cannot meet a
            // duplicate here because the source keys are already unique. A null argument makes the
            // foreach throw.
            Dictionary<string, bool> newDictionary = new Dictionary<string, bool>();
            foreach (KeyValuePair<string, bool> item in oldDictionary)
            {
                string key = item.Key;
                bool report = item.Value;
                newDictionary.Add(key, report);
            }
            return newDictionary;
        }
        /// <summary>
        /// Adjusts the bar schedule for a wall joint. It returns at once when there is no joint or
        /// when the project uses mesh. Top and Bottom joints shorten the B1 and B2 marks returned
        /// by GetBarMark, while Other replaces B1, B2 and B3 with two shorter copies each. A mark
        /// that GetBarMark cannot find is skipped.
        /// </summary>
        public void CutBarForWallJoints()
        {
            if (WallJointLocation == WallJointLocations.None) return;
            // This test uses the ReinforcementType property, so any value other than Mesh goes on
            // to the cutting below.
            if (ReinforcementType == ReinforcementTypes.Mesh) return;

            if (WallJointLocation == WallJointLocations.Top || WallJointLocation == WallJointLocations.Bottom)
            {
                CBarMark Rebar;

                // A new CBarMark is passed by ref to receive the lookup result. Its length is
                // changed only when GetBarMark returns true.
                Rebar = new CBarMark();
                if (BarSchedule.GetBarMark("B1", ref Rebar))
                {
                    // The length is reduced by the exterior wall cover and then by the Y haunch at
                    // the joint end: the top haunch for a Top joint, the bottom haunch otherwise.
                    // Example: length 120, cover 2 and TopHaunchY 8 give 110 for a Top joint.
                    Rebar.Length = Rebar.Length - CoverExteriorWalls;
                    if (WallJointLocation == WallJointLocations.Top)
                        Rebar.Length = Rebar.Length - TopHaunchY;
                    else
                        Rebar.Length = Rebar.Length - BottomHaunchY;
                }
                // A fresh instance is used for B2, so a failed B2 lookup cannot act on the B1
                // object.
                Rebar = new CBarMark();
                if (BarSchedule.GetBarMark("B2", ref Rebar))
                {
                    Rebar.Length = Rebar.Length - CoverExteriorWalls;
                    if (WallJointLocation == WallJointLocations.Top)
                        Rebar.Length = Rebar.Length - TopHaunchY;
                    else
                        Rebar.Length = Rebar.Length - BottomHaunchY;
                }
            }

            else if (WallJointLocation == WallJointLocations.Other)
            {
                CBarMark Rebar1;
                CBarMark Rebar2;
                CBarMark Rebar3;
                CBarMark newBar1;
                CBarMark newBar2;
                Rebar1 = new CBarMark();
                if (BarSchedule.GetBarMark("B1", ref Rebar1))
                {
                    newBar1 = Rebar1.DeepCopy();
                    // Each bar becomes two deep copies that keep its other properties. The first
                    // piece is half the length plus WallJointLocationValue minus 1, and the second
                    // is half the length minus that value minus 1, so together they are 2 shorter
                    // than the original. Example: length 100 and value 10 give 59 and 39.
                    newBar1.Length = (float)(Rebar1.Length / 2d + WallJointLocationValue - 1d);
                    newBar2 = Rebar1.DeepCopy();
                    newBar2.Length = (float)(Rebar1.Length / 2d - WallJointLocationValue - 1d);
                    // The original mark is removed before the two pieces are added, so the
                    // schedule ends up holding two entries in place of the one.
                    BarSchedule.RemoveBarMark(Rebar1);
                    BarSchedule.AddBarMark(newBar1);
                    BarSchedule.AddBarMark(newBar2);
                }
                Rebar2 = new CBarMark();
                if (BarSchedule.GetBarMark("B2", ref Rebar2))
                {
                    // B2 is split with the same arithmetic as B1.
                    newBar1 = Rebar2.DeepCopy();
                    newBar1.Length = (float)(Rebar2.Length / 2d + WallJointLocationValue - 1d);
                    newBar2 = Rebar2.DeepCopy();
                    newBar2.Length = (float)(Rebar2.Length / 2d - WallJointLocationValue - 1d);
                    BarSchedule.RemoveBarMark(Rebar2);
                    BarSchedule.AddBarMark(newBar1);
                    BarSchedule.AddBarMark(newBar2);
                }
                // B3 is split only for an Other joint. Top and Bottom joints leave it unchanged.
                Rebar3 = new CBarMark();
                if (BarSchedule.GetBarMark("B3", ref Rebar3))
                {
                    newBar1 = Rebar3.DeepCopy();
                    newBar1.Length = (float)(Rebar3.Length / 2d + WallJointLocationValue - 1d);
                    newBar2 = Rebar3.DeepCopy();
                    newBar2.Length = (float)(Rebar3.Length / 2d - WallJointLocationValue - 1d);
                    BarSchedule.RemoveBarMark(Rebar3);
                    BarSchedule.AddBarMark(newBar1);
                    BarSchedule.AddBarMark(newBar2);
                }
            }
        }
        /// <summary>
        /// Returns true only for CSA_S6_06. The static form tests any SpecificationTypes value
        /// without a project instance, and the instance overload below applies it to Specification.
        /// </summary>
        public static bool IsSpecificationCHBDC(SpecificationTypes spec)
        {
            if (spec == SpecificationTypes.CSA_S6_06)
                return true;
            return false;
        }
        public bool IsSpecificationCHBDC()
        {
            return IsSpecificationCHBDC(Specification);
        }
        /// <summary>
        /// Returns true only for the plain LRFD value, not for any later LRFD edition. The
        /// later-edition checks below call this method to exclude that value.
        /// </summary>
        public bool IsSpecificationLRFD5th()
        {
            if (Specification == SpecificationTypes.LRFD)
                return true;
            return false;
        }
        /// <summary>
        /// The LRFD family is exactly these six values. An LRFD edition added to SpecificationTypes
        /// but not listed here makes this method and every later-edition check below return false
        /// for it.
        /// </summary>
        public bool IsSpecificationLRFD()
        {
            if (Specification == SpecificationTypes.LRFD)
                return true;
            if (Specification == SpecificationTypes.LRFD6thEdition)
                return true;
            if (Specification == SpecificationTypes.LRFD2013Interims)
                return true;
            if (Specification == SpecificationTypes.LRFD7thEdition)
                return true;
            if (Specification == SpecificationTypes.LRFD8thEdition)
                return true;
            if (Specification == SpecificationTypes.LRFD9thEdition)
                return true;
            return false;
        }
        public bool IsSpecificationLRFD_2013orLater()
        {
            // Built by exclusion from the family: removing plain LRFD and the 6th edition leaves
            // LRFD2013Interims, 7th, 8th and 9th as the values that return true.
            if (IsSpecificationLRFD() && !IsSpecificationLRFD5th()  && Specification != SpecificationTypes.LRFD6thEdition)
                return true;
            return false;
        }
        public bool IsSpecificationLRFD7thorLater()
        {
            // Removes LRFD2013Interims from the previous set, so only the 7th, 8th and 9th
            // editions return true.
            if (IsSpecificationLRFD_2013orLater() && Specification != SpecificationTypes.LRFD2013Interims)
                return true;
            return false;
        }
        public bool IsSpecificationLRFD8thorLater()
        {
            // Removes the 7th edition as well, so only the 8th and 9th editions return true.
            if (IsSpecificationLRFD7thorLater() && Specification != SpecificationTypes.LRFD7thEdition)
                return true;
            return false;
        }
        public bool IsSpecificationLRFD6th()
        {
            // Returns true for both the 6th edition and the 2013 interims, so for LRFD2013Interims
            // this method and IsSpecificationLRFD_2013orLater both return true.
            if (Specification == SpecificationTypes.LRFD6thEdition)
                return true;
            if (Specification == SpecificationTypes.LRFD2013Interims)
                return true;
            return false;
        }
        public bool IsSpecificationSTND()
        {
            return IsSpecificationSTND(Specification);
        }
        /// <summary>
        /// Returns true only for Standard. The instance overload above passes in Specification.
        /// </summary>
        public static bool IsSpecificationSTND(SpecificationTypes spec)
        {
            if (spec == SpecificationTypes.Standard)
                return true;
            return false;
        }
        public bool IsSpecificationAREMA()
        {
            return IsSpecificationAREMA(Specification);
        }
        /// <summary>
        /// Returns true for both AREMA and AREMA2017. The instance overload above passes in
        /// Specification.
        /// </summary>
        public static bool IsSpecificationAREMA(SpecificationTypes spec)
        {
            if (spec == SpecificationTypes.AREMA)
                return true;
            else if (spec == SpecificationTypes.AREMA2017)
                return true;
            return false;
        }
        /// <summary>
        /// Resets the project to defaults for a new single-cell, three-sided culvert with no bottom
        /// slab and pinned supports, using the reinforcement type passed in. File, job and client
        /// text are cleared, member thicknesses start at zero, and the shear steel zone lists and
        /// the bar schedule are emptied. Reinforcement, BarSchedule and the four shear zone lists
        /// must already exist, because the method calls members on them.
        /// </summary>
        public void NewSingleCellNoBottomSlabCulvert(ReinforcementTypes ReinforcementType)
        {
            m_sFilePath = "";
            m_sFileName = "";
            m_sProjectName = "[New Job]";
            m_sTask = "";
            m_sClient = "";
            m_sJobNo = "";
            m_sDesigner = "";
            m_eSpecification = SpecificationTypes.LRFD6thEdition;
            m_eUnits = UnitTypes.US;
            m_eDesignMethod = DesignMethodTypes.LoadFactor;
            m_eCulvertType = CulvertTypes.Precast;
            m_eProgramOperation = ProgramOperationTypes.DesignMode;
            m_eAgencyType = AgencyType.Normal;
            // The parameter is stored here. It also selects the steel yield and the reinforcement
            // library type further down.
            m_eReinforcementType = ReinforcementType;
            // Mesh layout settings are assigned whatever reinforcement type is passed in.
            MeshType = Renledex.Reinforcement.Mesh.MeshTypes.Crosswires;
            LapLocInt = Renledex.Reinforcement.Mesh.LapLoc.Shifted;
            SheetCountInt = Renledex.Reinforcement.Mesh.SheetCount.One;
            LapLocExt = Renledex.Reinforcement.Mesh.LapLoc.Staggered;
            SheetCountExt = Renledex.Reinforcement.Mesh.SheetCount.One;
            MeshOptimization = Renledex.Reinforcement.Mesh.MeshOptimization.Weight;
            m_sCulvertName = "ThreeSidedCulvert";
            // One cell, with a clear span of 24 here against 16 in the precast preset.
            m_iNoBoxes = 1;
            m_rClearSpan = 24.0f;
            m_rClearHeight = 8.0f;
            m_rFillDepth = 1.0f;
            m_rLength = 4.0f;
            m_rOptionalMinTopSlab = 0.0f;
            m_rOptionalMinBottomSlab = 0.0f;
            m_rOptionalMinExteriorWall = 0.0f;
            m_rOptionalMinInteriorWall = 0.0f;
            m_rAddedThicknessForBottomSlab = 0.0f;
            m_rTopHaunchX = 8.0f;
            m_rTopHaunchY = 8.0f;
            // The bottom haunch is zero in this preset, against 8 by 8 in the precast preset.
            m_rBottomHaunchX = 0.0f;
            m_rBottomHaunchY = 0.0f;
            m_rCulvertSkewAngle = 0.0f;
            m_rLeftEndSkewAngle = 90.0f;
            m_rRightEndSkewAngle = 90.0f;
            // Pinned supports without a bottom slab set this preset apart from the precast one,
            // which uses FullBottomSlab.
            m_eBottomSlabSupport = BottomSlabSupportTypes.NoBottomSlabPinnedSupports;
            // All four member thicknesses start at zero, as in the precast preset.
            m_rTopSlabThickness = 0.0f;
            m_rBottomSlabThickness = 0.0f;
            m_rExteriorWallThickness = 0.0f;
            m_rInteriorWallThickness = 0.0f;
            ConcreteStrength_Bot = 5.0f;
            ConcreteDensity_Bot = 0.150f;
            ConcreteElasticity_Bot = 4287.0f;
            ConcreteStrength_Top = 5.0f;
            ConcreteDensity_Top = 0.150f;
            ConcreteElasticity_Top = 4287.0f;
            m_eConcreteType = ConcreteTypes.NormalWeight;
            m_rAggregateMaximumSize = 0.750f;
            // Rebar gets a yield of 60 and any other type gets 70.
            if (ReinforcementType == ReinforcementTypes.Rebar)
                m_rSteelYield = 60.0f;
            else
                m_rSteelYield = 70.0f;
            m_rSteelAllowStress = 24.0f;
            m_rSteelElasticity = 29000.0f;
            EpoxyType = BarEpoxyTypes.TopBarsOnly;
            m_rSoilDensity = 0.120f;
            m_rCoverExteriorTopSlab = 2.0f;
            m_rCoverExteriorBottomSlab = 1.0f;
            // Covers for the exterior walls and interior are 1.5 here, against 1.0 in the precast
            // preset.
            m_rCoverExteriorWalls = 1.5f;
            m_rCoverInterior = 1.5f;
            m_rCoverInteriorTop = 1.5f;
            m_rCoverInteriorBot = 1.5f;
            m_eExposureFactorType = ExposureFactorTypes.Class1OrModerate;
            m_rExposureFactorUserDefinedValueLRFD = 1.0f;
            m_rExposureFactorUserDefinedValueSTND = 170.0f;
            m_rShearSteelYield = 60.0f;
            // The reinforcing diameter is 1.125 here, against 1.0 in the precast preset.
            m_rReinforcingDiameter = 1.125f;
            m_eSlopeFactorType = SlopeFactorTypes.Granular;
            m_rSlopeFactorUserDefined = 1.15f;
            m_eFeFactorType = FeFactorTypes.CompactedFill;
            m_rFeFactorUserDefined = 1.15f;
            m_eFixityCodeTopSlab = FixityCodeTypes.Variable;
            m_eFixityCodeBottomSlab = FixityCodeTypes.Variable;
            m_eFixityCodeExteriorWall = FixityCodeTypes.Variable;
            m_eFixityCodeInteriorWall = FixityCodeTypes.Variable;
            m_bIndividualTopAndBottomSlabDesign = true;
            m_bIndividualInteriorAndExteriorWallDesign = true;
            // Haunches are left out of the analysis here, while the precast preset turns this flag
            // on.
            m_bConsiderHuanchesInAnalysis = false;
            m_bCheckStressesAtZeroFill = false;
            m_bIncludeInfluenceLinePrintout = false;
            m_eLiveLoadDeflectionCriteria = LiveLoadDeflectionCriteriaTypes.One_800th;
            // Truck type, wheel loads, overstress and lane settings are assigned only in this
            // preset. NewSingleCellPrecastCulvert does not set them, so there they keep whatever
            // values the project already held.
            m_eTruckType = TruckTypes.HL93;
            m_rWheelLoadsForSpecialLoad = 0.0f;
            m_rWheelLoadsForOverloadTruck = 22.0f;
            m_rOverstressFactor = 1.0f;
            m_bIncludeLaneLoad = true;
            m_rLaneLoad = 0.640f;
            m_iMaxNumberOfLanes = 1;
            m_bDesignMaxNumberOfLanes = true;
            m_bConsiderMilitaryLiveLoad = false;
            m_bNeglectDepthsGreaterThan8FeetOrSpanLength = true;
            m_bUse2FeetOfSurcharge = true;
            m_rSurchargeDepth = 2.0f;
            m_rFWS = 0.0f;
            m_rAddUniformDeadLoad = 0.0f;
            m_rConcLoad1Distance = 0.0f;
            m_rConcLoad1Magnitude = 0.0f;
            m_rConcLoad2Distance = 0.0f;
            m_rConcLoad2Magnitude = 0.0f;
            m_rConcLoad3Distance = 0.0f;
            m_rConcLoad3Magnitude = 0.0f;
            m_rSoilEquivalentFluidPressureMax = 60.0f;
            m_rSoilEquivalentFluidPressureMin = 30.0f;
            m_bConsiderInternalWaterPressure = false;
            m_eTrafficDir = TrafficDirectionTypes.Parallel;
            m_eCornerBarCombination = CornerBarsCombinationsTypes.DontCombine;
            m_rLoadFactorStrengthIDC = 1.25f;
            m_rLoadFactorStrengthIDW = 1.5f;
            m_rLoadFactorStrengthIEH = 1.35f;
            m_rLoadFactorStrengthIEV = 1.3f;
            m_rLoadFactorStrengthILL = 1.75f;
            m_rLoadFactorStrengthIIDC = 1.25f;
            m_rLoadFactorStrengthIIDW = 1.5f;
            m_rLoadFactorStrengthIIEH = 1.35f;
            m_rLoadFactorStrengthIIEV = 1.3f;
            m_rLoadFactorStrengthIILL = 1.35f;
            m_rResistanceFactorShear = 0.9f;
            // The moment resistance factor is 0.95 here against 1.0 in the precast preset. The EH
            // minimum load factor below is 0.675 here against 0.90 there.
            m_rResistanceFactorMoment = 0.95f;
            m_bLoadAndResistanceFactorsAutomatic = true;
            m_rLoadFactorDCMaximum = 1.25f;
            m_rLoadFactorDCMinimum = 0.9f;
            m_rLoadFactorDWMaximum = 1.5f;
            m_rLoadFactorDWMinimum = 0.65f;
            m_rLoadFactorEVMaximum = 1.3f;
            m_rLoadFactorEVMinimum = 0.9f;
            m_rLoadFactorEHMaximum = 1.35f;
            m_rLoadFactorEHMinimum = 0.675f;
            m_rLoadFactorWAMaximum = 1.0f;
            m_rLoadModifierDuctility = 1.0f;
            m_rLoadModifierRedundancy_nonEarth = 1.0f;
            m_rLoadModifierImportance = 1.0f;
            m_rPMDiagramSlabs = 0.85f;
            m_rPMDiagramInteriorWalls = 0.7f;
            m_rPMDiagramExteriorWalls = 0.8f;
            m_rLoadFactorGamma = 1.30f;
            m_rLoadFactorBetaD = 1.0f;
            m_rLoadFactorBetaLGroupI = 1.67f;
            m_rLoadFactorBetaLGroupIB = 1.0f;
            m_bUseRangeOfFillDepths = false;
            // The fill range runs from 0 to 1.99 in steps of 0.50, but the range is off because
            // m_bUseRangeOfFillDepths is false.
            m_rMaxFillDepth = 1.99f;
            m_rMinFillDepth = 0.0f;
            m_rFillDepthIncrement = 0.50f;
            m_rBottomSlabFillDepth = 0.0f;
            m_rTopSlabFillDepth = 0.0f;
            m_rExteriorWallFillDepth = 0.0f;
            m_rInteriorWallFillDepth = 0.0f;
            m_bAutomaticallyAccountForSkewEffects = false;
            m_bIncludeImpactOnBottomSlab = true;
            m_bDisplayIntermediateResults = false;
            m_bDisplayVariableDepthResults = false;
            LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.None;
            m_bUserDefinedLongitudinalSteel = false;
            m_rLiveLoadDeflectionCriteriaUserDefined = 800.0f;
            m_rKFactor = 2.0f;
            m_bCheckSlenderness = true;
            m_iAxleIncrementForMovingLoadAnalysis = 20;
            m_bIncludeShearSteel = false;
            m_bUseHaunchesInAnalysisModel = false;
            m_bAlwaysIncludeDistSteel = false;
            m_bCombineAxleOverlaps = true;
            m_rAsMaxUsedInVcCalcs = 2.0f;
            m_bUseMaxMomentWithMaxShear = true;
            m_bAlwaysDistributeWheelLoad = false;
            m_bLeftNodeOnRollers = false;
            m_bExtendCriticalSection = false;
            m_rConditionFactor = 1;// replaces Fc in Crack Control Calcs
            m_rSystemFactor = 1;//replaces Z in Crack Control Calcs
            m_bIgnoreAxialThrust = false;
            m_rLoadModifierRedundancy_Earth = 1.05f;
            m_rPMDiagramPhiFactorComp = 0.75f;
            m_rPMDiagramPhiFactorTens = 0.9f;
            m_eLongSteelCalcMethod = LongitudinalSteelCalcMethods.FollowSpec;
            m_bAlwaysCheckIterativeBetaMethod = false;
            // Shear steel zones from any earlier design are removed, so the new project starts
            // with none.
            m_oShearSteelZonesBottomSlabExteriorCells.Clear();
            m_oShearSteelZonesBottomSlabInteriorCells.Clear();
            m_oShearSteelZonesTopSlabExteriorCells.Clear();
            m_oShearSteelZonesTopSlabInteriorCells.Clear();
            // The type string on the existing Reinforcement and the enum on ReinforcementLib are
            // set together. Any value other than Rebar selects mesh.
            if (ReinforcementType == ReinforcementTypes.Rebar)
            {
                Reinforcement.ReinforcementType = "REBAR";
                ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Rebar;
            }
            else
            {
                Reinforcement.ReinforcementType = "MESH";
                ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Mesh;
            }
            // The spec is always US customary here, matching m_eUnits = US above.
            Reinforcement.SpecType = "US";
            ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US_Customary;
            // Reinforcement is rebuilt from ReinforcementLib only after ReinType and ReinSpec have
            // been set, so the new library is created with this type and the US customary spec.
            Reinforcement = new ReinforcementLibrary(ReinforcementLib);
            // Clearing the schedule removes bar marks such as B1 to B3, which CutBarForWallJoints
            // looks up.
            BarSchedule.Clear();
            LL_ParadigmShift = 2; // signifies old PS model
            WallJointLocation = WallJointLocations.None;// "WallJointLocationFromTop" was replaced with "WallJointLocation".
            WallJointLocationValue = 0;
            // Marks the design as three-sided. The precast preset sets Four_Sided.
            CulvertDesignType = CulvertDesignTypes.Three_Sided;
            // A new ACI_350 object replaces any earlier flexure settings.
            ACI350_Flexure = new ACI_350();
            FssLimit = 1.0;
            BuoyancyCheck = false;
            WaterPressure = WaterPressureDirections.None;
            InteriorPressureHead = 0.0;
            ExteriorPressureHead = 0.0;
            SoilPoissons = 0.5;
            TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;
            MaxCrossWireSpacing = 8;
        }
        /// <summary>
        /// Performs the same full reset as NewSingleCellNoBottomSlabCulvert, but for a four-sided
        /// precast box with a full bottom slab. The differences are: clear span 16, fill 1.99,
        /// length 8, haunches of 8 by 8 at top and bottom, covers of 1.0 on the walls and interior,
        /// and haunches considered in the analysis. Truck type, wheel loads, overstress and lane
        /// fields are not assigned, so they keep their previous values.
        /// </summary>
        public void NewSingleCellPrecastCulvert(ReinforcementTypes ReinforcementType)
        {
            m_sFilePath = "";
            m_sFileName = "";
            m_sProjectName = "[New Job]";
            m_sTask = "";
            m_sClient = "";
            m_sJobNo = "";
            m_sDesigner = "";
            m_eSpecification = SpecificationTypes.LRFD6thEdition;
            m_eUnits = UnitTypes.US;
            m_eDesignMethod = DesignMethodTypes.LoadFactor;
            m_eCulvertType = CulvertTypes.Precast;
            m_eProgramOperation = ProgramOperationTypes.DesignMode;
            m_eAgencyType = AgencyType.Normal;
            m_eReinforcementType = ReinforcementType;
            MeshType = Renledex.Reinforcement.Mesh.MeshTypes.Crosswires;
            LapLocInt = Renledex.Reinforcement.Mesh.LapLoc.Shifted;
            SheetCountInt = Renledex.Reinforcement.Mesh.SheetCount.One;
            LapLocExt = Renledex.Reinforcement.Mesh.LapLoc.Staggered;
            SheetCountExt = Renledex.Reinforcement.Mesh.SheetCount.One;
            MeshOptimization = Renledex.Reinforcement.Mesh.MeshOptimization.Weight;
            m_sCulvertName = "BoxCulvert";
            m_iNoBoxes = 1;
            m_rClearSpan = 16.0f;
            m_rClearHeight = 8.0f;
            // The fill depth equals the 1.99 upper end of the fill range set further down.
            m_rFillDepth = 1.990f;
            m_rLength = 8.0f;
            m_rOptionalMinTopSlab = 0.0f;
            m_rOptionalMinBottomSlab = 0.0f;
            m_rOptionalMinExteriorWall = 0.0f;
            m_rOptionalMinInteriorWall = 0.0f;
            m_rAddedThicknessForBottomSlab = 0.0f;
            m_rTopHaunchX = 8.0f;
            m_rTopHaunchY = 8.0f;
            m_rBottomHaunchX = 8.0f;
            m_rBottomHaunchY = 8.0f;
            m_rCulvertSkewAngle = 0.0f;
            m_rLeftEndSkewAngle = 90.0f;
            m_rRightEndSkewAngle = 90.0f;
            // A full bottom slab, paired with the 8 by 8 bottom haunch set above.
            m_eBottomSlabSupport = BottomSlabSupportTypes.FullBottomSlab;
            m_rTopSlabThickness = 0.0f;
            m_rBottomSlabThickness = 0.0f;
            m_rExteriorWallThickness = 0.0f;
            m_rInteriorWallThickness = 0.0f;
            ConcreteStrength_Bot = 5.0f;
            ConcreteDensity_Bot = 0.150f;
            ConcreteElasticity_Bot = 4287.0f;
            ConcreteStrength_Top = 5.0f;
            ConcreteDensity_Top = 0.150f;
            ConcreteElasticity_Top = 4287.0f;
            m_eConcreteType = ConcreteTypes.NormalWeight;
            m_rAggregateMaximumSize = 0.750f;
            // Rebar gets a yield of 60 and any other type gets 70, as in the three-sided preset.
            if (ReinforcementType == ReinforcementTypes.Rebar)
                m_rSteelYield = 60.0f;
            else
                m_rSteelYield = 70.0f;
            m_rSteelAllowStress = 24.0f;
            m_rSteelElasticity = 29000.0f;
            EpoxyType = BarEpoxyTypes.TopBarsOnly;
            m_rSoilDensity = 0.120f;
            m_rCoverExteriorTopSlab = 2.0f;
            m_rCoverExteriorBottomSlab = 1.0f;
            m_rCoverExteriorWalls = 1.0f;
            m_rCoverInterior = 1.0f;
            m_rCoverInteriorTop = 1.0f;
            m_rCoverInteriorBot = 1.0f;
            m_eExposureFactorType = ExposureFactorTypes.Class1OrModerate;
            m_rExposureFactorUserDefinedValueLRFD = 1.0f;
            m_rExposureFactorUserDefinedValueSTND = 170.0f;
            m_rShearSteelYield = 60.0f;
            m_rReinforcingDiameter = 1.0f;
            m_eSlopeFactorType = SlopeFactorTypes.Granular;
            m_rSlopeFactorUserDefined = 1.15f;
            m_eFeFactorType = FeFactorTypes.CompactedFill;
            m_rFeFactorUserDefined = 1.15f;
            m_eFixityCodeTopSlab = FixityCodeTypes.Variable;
            m_eFixityCodeBottomSlab = FixityCodeTypes.Variable;
            m_eFixityCodeExteriorWall = FixityCodeTypes.Variable;
            m_eFixityCodeInteriorWall = FixityCodeTypes.Variable;
            m_bIndividualTopAndBottomSlabDesign = true;
            m_bIndividualInteriorAndExteriorWallDesign = true;
            // Haunches are considered in the analysis here, unlike the three-sided preset.
            m_bConsiderHuanchesInAnalysis = true;
            m_bCheckStressesAtZeroFill = false;
            m_bIncludeInfluenceLinePrintout = false;
            m_eLiveLoadDeflectionCriteria = LiveLoadDeflectionCriteriaTypes.One_800th;
            m_bConsiderMilitaryLiveLoad = false;
            m_bNeglectDepthsGreaterThan8FeetOrSpanLength = true;
            m_bUse2FeetOfSurcharge = true;
            m_rSurchargeDepth = 2.0f;
            m_rFWS = 0.0f;
            m_rAddUniformDeadLoad = 0.0f;
            m_rConcLoad1Distance = 0.0f;
            m_rConcLoad1Magnitude = 0.0f;
            m_rConcLoad2Distance = 0.0f;
            m_rConcLoad2Magnitude = 0.0f;
            m_rConcLoad3Distance = 0.0f;
            m_rConcLoad3Magnitude = 0.0f;
            m_rSoilEquivalentFluidPressureMax = 60.0f;
            m_rSoilEquivalentFluidPressureMin = 30.0f;
            m_bConsiderInternalWaterPressure = false;
            m_eTrafficDir = TrafficDirectionTypes.Parallel;
            m_eCornerBarCombination = CornerBarsCombinationsTypes.DontCombine;
            m_rLoadFactorStrengthIDC = 1.25f;
            m_rLoadFactorStrengthIDW = 1.5f;
            m_rLoadFactorStrengthIEH = 1.35f;
            m_rLoadFactorStrengthIEV = 1.3f;
            m_rLoadFactorStrengthILL = 1.75f;
            m_rLoadFactorStrengthIIDC = 1.25f;
            m_rLoadFactorStrengthIIDW = 1.5f;
            m_rLoadFactorStrengthIIEH = 1.35f;
            m_rLoadFactorStrengthIIEV = 1.3f;
            m_rLoadFactorStrengthIILL = 1.35f;
            m_rResistanceFactorShear = 0.9f;
            // The moment resistance factor is 1.0 here, against 0.95 in the three-sided preset.
            m_rResistanceFactorMoment = 1.0f;
            m_bLoadAndResistanceFactorsAutomatic = true;
            m_rLoadFactorDCMaximum = 1.25f;
            m_rLoadFactorDCMinimum = 0.9f;
            m_rLoadFactorDWMaximum = 1.5f;
            m_rLoadFactorDWMinimum = 0.65f;
            m_rLoadFactorEVMaximum = 1.3f;
            m_rLoadFactorEVMinimum = 0.9f;
            m_rLoadFactorEHMaximum = 1.35f;
            // The EH minimum load factor is 0.90 here, against 0.675 in the three-sided preset.
            m_rLoadFactorEHMinimum = 0.90f;
            m_rLoadFactorWAMaximum = 1.0f;
            m_rLoadModifierDuctility = 1.0f;
            m_rLoadModifierRedundancy_nonEarth = 1.0f;
            m_rLoadModifierImportance = 1.0f;
            m_rPMDiagramSlabs = 0.85f;
            m_rPMDiagramInteriorWalls = 0.7f;
            m_rPMDiagramExteriorWalls = 0.8f;
            m_rLoadFactorGamma = 1.30f;
            m_rLoadFactorBetaD = 1.0f;
            m_rLoadFactorBetaLGroupI = 1.67f;
            m_rLoadFactorBetaLGroupIB = 1.0f;
            m_bUseRangeOfFillDepths = false;
            m_rMaxFillDepth = 1.99f;
            m_rMinFillDepth = 0.0f;
            m_rFillDepthIncrement = 0.50f;
            m_rBottomSlabFillDepth = 0.0f;
            m_rTopSlabFillDepth = 0.0f;
            m_rExteriorWallFillDepth = 0.0f;
            m_rInteriorWallFillDepth = 0.0f;
            m_bAutomaticallyAccountForSkewEffects = false;
            m_bIncludeImpactOnBottomSlab = true;
            m_bDisplayIntermediateResults = false;
            m_bDisplayVariableDepthResults = false;
            LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.None;
            m_bUserDefinedLongitudinalSteel = false;
            m_rLiveLoadDeflectionCriteriaUserDefined = 800.0f;
            m_rKFactor = 2.0f;
            m_bCheckSlenderness = true;
            m_iAxleIncrementForMovingLoadAnalysis = 20;
            m_bIncludeShearSteel = false;
            m_bUseHaunchesInAnalysisModel = false;
            m_bAlwaysIncludeDistSteel = false;
            m_bCombineAxleOverlaps = true;
            m_rAsMaxUsedInVcCalcs = 2.0f;
            m_bUseMaxMomentWithMaxShear = true;
            m_bAlwaysDistributeWheelLoad = false;
            m_bLeftNodeOnRollers = false;
            m_bExtendCriticalSection = false;
            m_rConditionFactor = 1;// replaces Fc in Crack Control Calcs
            m_rSystemFactor = 1;//replaces Z in Crack Control Calcs
            m_bIgnoreAxialThrust = false;
            m_rLoadModifierRedundancy_Earth = 1.05f;
            m_rPMDiagramPhiFactorComp = 0.75f;
            m_rPMDiagramPhiFactorTens = 0.90f;
            m_eLongSteelCalcMethod = LongitudinalSteelCalcMethods.FollowSpec;
            m_bAlwaysCheckIterativeBetaMethod = false;
            // Shear steel zones from any earlier design are removed.
            m_oShearSteelZonesBottomSlabExteriorCells.Clear();
            m_oShearSteelZonesBottomSlabInteriorCells.Clear();
            m_oShearSteelZonesTopSlabExteriorCells.Clear();
            m_oShearSteelZonesTopSlabInteriorCells.Clear();
            // Any value other than Rebar selects mesh. The string and the enum are set as a pair.
            if (ReinforcementType == ReinforcementTypes.Rebar)
            {
                Reinforcement.ReinforcementType = "REBAR";
                ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Rebar;
            }
            else
            {
                Reinforcement.ReinforcementType = "MESH";
                ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Mesh;
            }
            Reinforcement.SpecType = "US";
            ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US_Customary;
            // The library is rebuilt only after ReinType and ReinSpec are set, so it picks up this
            // type and the US customary spec.
            Reinforcement = new ReinforcementLibrary(ReinforcementLib);
            // Clearing the schedule removes any bar marks left from the previous project.
            BarSchedule.Clear();
            LL_ParadigmShift = 2; // this signifies that it is indeed the old PS model
            WallJointLocation = WallJointLocations.None;// "WallJointLocationFromTop" was replaced with "WallJointLocation".
            WallJointLocationValue = 0;
            // Marks the design as four-sided, matching the full bottom slab support above.
            CulvertDesignType = CulvertDesignTypes.Four_Sided;
            ACI350_Flexure = new ACI_350();
            FssLimit = 1.0;
            BuoyancyCheck = false;
            WaterPressure = WaterPressureDirections.None;
            InteriorPressureHead = 0.0;
            ExteriorPressureHead = 0.0;
            SoilPoissons = 0.5;
            TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;
            MaxCrossWireSpacing = 8;
        }
    }
}
