/*
 * Upgrades a CulvertProject after it is loaded from older saved data. SetOnDeserializedValues
 * first replaces zero geometry and yield values. It then turns each legacy field (nullable
 * booleans, type strings, loose wall loads) into its newer enum or object form and clears the
 * legacy field, so a second call finds nothing left to convert. It also creates missing
 * collections and limit objects and resets all-zero load factors to fixed defaults. The file also
 * holds a helper that finds where a moment envelope crosses zero and one that writes geometry and
 * bar schedule values to an INI file.
 */
using System;
using System.Collections;
using Renledex;
using Renledex.Reinforcement.Mesh;
using SolmeVan.Culvert_Loads;
using Evvivex;
using Ini;





namespace SolmeVan
{
    public partial class CulvertProject
    {
        // the following have NOT been implemented
        public struct TruckAndFill
        {
            public float FillDepth;
            public string TruckName;
        }

        /// <summary>
        /// Call once the object is populated from saved data; later steps rely on earlier ones,
        /// e.g. the zero check runs before the stress ratio, and the seismic motion step runs after
        /// the seismic flag step so it can override IncludeSeismic.
        /// </summary>
        public void SetOnDeserializedValues()
        {
            // make sure all numbers aren't 0, if they are, set them to 1 so no divide by 0 errors occur
            CheckForZeros();

            // query if a three sided culvert
            if (CulvertDesignType == CulvertDesignTypes.Four_Sided)
                if (BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                    CulvertDesignType = CulvertDesignTypes.Three_Sided; // three sided for inverted load culverts and from older synchro files

            if (m_bSteelEpoxyCoated)
            {
                EpoxyType = BarEpoxyTypes.TopBarsOnly; // top bars only for stirrups
                // Clearing the legacy flag means a repeat call won't overwrite an EpoxyType the
                // user has since changed.
                m_bSteelEpoxyCoated = false;
            }

            if (noIntLaps)
            {
                LapLocInt = LapLoc.NoLaps;
                noIntLaps = false;
            }

            // SteelYield can't be 0 here because CheckForZeros already swapped a zero for 1; e.g.
            // SteelAllowStress 24 and SteelYield 60 give FssLimit 0.4, and the allowable stress is
            // zeroed so the ratio alone carries the value.
            if (FssLimit == 0 && SteelAllowStress != 0 && SteelYield != 0)
            {
                FssLimit = SteelAllowStress / SteelYield;
                SteelAllowStress = 0;
            }

            // Converts only when both legacy flags were stored; if only one is present,
            // LiveLoadDistributionLimit keeps its deserialized value and neither flag is cleared.
            if (m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet != null &&
                m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet != null)
            {
                if (m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet == true && m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet == true)
                    LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.AllFillDepths;
                else if (m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet == true)
                    LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft;
                else if (m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet == true)
                    LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.FillsLessThan2ft;
                else
                    LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.None;

                m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet = null;
                m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet = null;
            }

            // Like the block above, this needs both legacy flags; false maps to DoNotCombine and
            // true to CombineMaxOf2Distributions, each direction on its own.
            if (CombineAxleOverlaps != null && CombineAxleOverlapsTransverse != null)
            {
                if (CombineAxleOverlaps == false)
                    LongitudinalAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;
                else
                    LongitudinalAxleDistribution = LiveLoadDistributionCombinationMethods.CombineMaxOf2Distributions;

                if (CombineAxleOverlapsTransverse == false)
                    TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;
                else
                    TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.CombineMaxOf2Distributions;

                CombineAxleOverlaps = null;
                CombineAxleOverlapsTransverse = null;
            }


            // Mapping: haunches considered with ExtendCriticalSection true give EndOfHaunch and
            // dvBeyondHaunch; considered with it false or null give DepthOfMember and
            // dvBeyondSupport; not considered gives FaceOfSupport and dvBeyondSupport.
            if (ConsiderHaunchesInAnalysis != null) // obsolete, replaced with four new enum variables, v4.0.0.0
            {
                if (ConsiderHaunchesInAnalysis == true)
                {
                    if (ExtendCriticalSection == true)
                    {
                        FlexureCriticalSectionLocation = FlexureCriticalSectionLocations.EndOfHaunch;
                        ShearCriticalSectionLocation = ShearCriticalSectionLocations.dvBeyondHaunch;
                    }
                    else
                    {
                        FlexureCriticalSectionLocation = FlexureCriticalSectionLocations.DepthOfMember;
                        ShearCriticalSectionLocation = ShearCriticalSectionLocations.dvBeyondSupport;
                    }
                }
                else
                {
                    FlexureCriticalSectionLocation = FlexureCriticalSectionLocations.FaceOfSupport;
                    ShearCriticalSectionLocation = ShearCriticalSectionLocations.dvBeyondSupport;
                }

                ConsiderHaunchesInAnalysis = null;
                ExtendCriticalSection = null;
            }

            if (UseHaunchesInShearMomEquations != null)
            {
                if (UseHaunchesInShearMomEquations == true)
                    UseHaunchDepthAtCriticalSections = HaunchDepthForCriticalSections.All;
                else
                    UseHaunchDepthAtCriticalSections = HaunchDepthForCriticalSections.None;

                UseHaunchesInShearMomEquations = null;
            }

            // Applies defaults only if all eleven factors checked by DoAllLoadFactorsEqualZero are
            // zero; one non-zero factor leaves every stored value as is.
            if (DoAllLoadFactorsEqualZero())
            {
                LoadFactorDCMaximum = 1.25f;
                LoadFactorDCMinimum = 0.9f;
                LoadFactorDWMaximum = 1.5f;
                LoadFactorDWMinimum = 0.65f;
                LoadFactorEHMaximum = 1.35f;
                LoadFactorEHMinimum = 0.65f;
                LoadFactorEVMaximum = 1.3f;
                LoadFactorEVMinimum = 0.9f;
                LoadFactorStrengthILL = 1.75f;
                LoadFactorStrengthIILL = 1.35f;
                LoadFactorWAMaximum = 1.0f;
            }


            // LoadFactorEQ isn't part of the all-zero test, so it gets its own default.
            if (LoadFactorEQ == 0)
                LoadFactorEQ = 1.0f;

            // Both multipliers must be zero; if only one is zero, both are kept as loaded.
            if (LoadFactorMultiplier_AnalysisMode == 0 && LoadFactorMultiplier_DesignMode == 0)
            {
                LoadFactorMultiplier_DesignMode = 1.0;
                LoadFactorMultiplier_AnalysisMode = 1.0;
            }


            // Older data may hold no shear zone lists; empty lists let later code iterate without
            // null checks.
            if (ShearSteelZonesExteriorWalls == null)
                ShearSteelZonesExteriorWalls = new ArrayList();

            if (ShearSteelZonesInteriorWalls == null)
                ShearSteelZonesInteriorWalls = new ArrayList();

            if (NeglectDepthsGreaterThan8FeetOrSpanLength != null)
            {
                // Builds a new NeglectLiveLoadOptions, so any NeglectLL already loaded is replaced
                // and only this one option is carried over.
                NeglectLL = new NeglectLiveLoadOptions
                {
                    DepthsGreaterThan8FeetOrSpanLength = NeglectDepthsGreaterThan8FeetOrSpanLength == true
                };
                NeglectDepthsGreaterThan8FeetOrSpanLength = null;
            }

            if (GammaFactor3 != null)
            {
                // Any stored legacy gamma value means the user set it, so the type is forced to
                // UserDefined.
                Gamma3Type = Gamma3Types.UserDefined;
                GammaFactor3UserDefined = Convert.ToDouble(GammaFactor3);
                GammaFactor3 = null;
            }

            // v5.2.9.0
            if (IncludeMinMinLoadCombination == null)
            {
                // A missing setting defaults to on only for AgencyType.WSDOT.
                IncludeMinMinLoadCombination = Agency == AgencyType.WSDOT;
            }

            // Only the exact strings "Design", "Legal" and "Permit" are converted; the string is
            // then blanked to mark it done, and any other value is left untouched.
            foreach (var truck in Trucks.AnalysisTrucks)
            {
                if (truck.Value.TruckType == "Design") // = old value
                {
                    truck.Value.Type = Evvivex.TruckTypes.Design;
                    truck.Value.TruckType = "";
                }
                else if (truck.Value.TruckType == "Legal") // = old value
                {
                    truck.Value.Type = Evvivex.TruckTypes.Legal;
                    truck.Value.TruckType = "";
                }
                else if (truck.Value.TruckType == "Permit") // = old value
                {
                    truck.Value.Type = Evvivex.TruckTypes.Permit;
                    truck.Value.TruckType = "";
                }

                // StrengthI is checked before StrengthII, so if both legacy flags are true the
                // truck ends with Strength_II; a false flag clears itself without changing
                // LoadFactorType.
                if (truck.Value.StrengthI != null)
                {
                    if (truck.Value.StrengthI == true)
                        truck.Value.LoadFactorType = TruckLoadFactors.Strength_I;
                    truck.Value.StrengthI = null;
                }

                if (truck.Value.StrengthII != null)
                {
                    if (truck.Value.StrengthII == true)
                        truck.Value.LoadFactorType = TruckLoadFactors.Strength_II;
                    truck.Value.StrengthII = null;
                }
            }

            // v5.2.13.0 deleted current truck
            if (Truck != null)
            {
                // Same conversion as in the loop above, applied to the single Truck object.
                if (Truck.TruckType == "Design") // = old value
                {
                    Truck.Type = Evvivex.TruckTypes.Design;
                    Truck.TruckType = "";
                }
                else if (Truck.TruckType == "Legal") // = old value
                {
                    Truck.Type = Evvivex.TruckTypes.Legal;
                    Truck.TruckType = "";
                }
                else if (Truck.TruckType == "Permit") // = old value
                {
                    Truck.Type = Evvivex.TruckTypes.Permit;
                    Truck.TruckType = "";
                }

                if (Truck.StrengthI != null)
                {
                    if (Truck.StrengthI == true)
                        Truck.LoadFactorType = TruckLoadFactors.Strength_I;
                    Truck.StrengthI = null;
                }

                if (Truck.StrengthII != null)
                {
                    if (Truck.StrengthII == true)
                        Truck.LoadFactorType = TruckLoadFactors.Strength_II;
                    Truck.StrengthII = null;
                }
            }

            if (seismicAnalysis != null) // v5.2.15.1
            {
                // False maps to Never and true to Always; the SeismicMotion step below may
                // override this.
                IncludeSeismic = seismicAnalysis == false ? IncludeSeismicAnalysis.Never : IncludeSeismicAnalysis.Always;
                seismicAnalysis = null;
            }

            if (SeismicMotion != null) // v5.2.15.1
            {
                SeismicForceDirection = SeismicMotion.Value;
                SeismicMotion = null;

                // A stored direction of None meant no seismic analysis, so IncludeSeismic becomes
                // Never and the direction is reset to Both.
                if (SeismicForceDirection == SeismicMotionDirections.None)
                {

                    IncludeSeismic = IncludeSeismicAnalysis.Never;
                    SeismicForceDirection = SeismicMotionDirections.Both;
                }
                else
                    IncludeSeismic = IncludeSeismicAnalysis.Always;
            }

            // After this, SeismicForceDirection is never None, whatever was loaded.
            if (SeismicForceDirection == SeismicMotionDirections.None)
            {
                SeismicForceDirection = SeismicMotionDirections.Both;
            }

            // v5.2.12.0 - sometime between v4.7 and 5.1, the project data got its own inverted load class. This moves over the data it
            // the class.
            if (WallLoadEcc_WS != null || WallLoadEcc_WS != null || WallLoad_LL != null || WallLoadEcc_LL != null || WallLoad_DL != null || WallLoadEcc_DL != null)
            {
                // Any legacy wall load or eccentricity triggers a fresh InvertedThreeSidedLoads
                // built from them, replacing whatever InvertedLoads held; the legacy fields are
                // then nulled.
                InvertedLoads = new InvertedThreeSidedLoads();
                InvertedLoads.CreateFromOldData(WallLoad_DL, WallLoadEcc_DL, WallLoad_LL, WallLoadEcc_LL, WallLoadEcc_WS, WallLoadEcc_WS);

                // don't keep the depricated values, v5.1
                WallLoadEcc_WS = null;
                WallLoadEcc_WS = null;
                WallLoad_LL = null;
                WallLoadEcc_LL = null;
                WallLoad_DL = null;
                WallLoadEcc_DL = null;
            }


            // v5.1.9.2 - I added support for internal water pressure and only exists the option to include water pressure to one direction
            if (ConsiderInternalWaterPressure != null)
            {
                // Only false is converted; true leaves WaterPressure as loaded, which decides
                // below where the pressure head goes.
                if (ConsiderInternalWaterPressure == false)
                    WaterPressure = WaterPressureDirections.None;

                ConsiderInternalWaterPressure = null;

                // only include pressure head if ConsiderInternalWaterPressure is not null
                if (PressureHead != null)
                {
                    // The legacy head is copied to the interior or exterior head to match the
                    // direction; with None it is dropped.
                    if (WaterPressure == WaterPressureDirections.Interior)
                        InteriorPressureHead = Convert.ToDouble(PressureHead);
                    if (WaterPressure == WaterPressureDirections.Exterior)
                        ExteriorPressureHead = Convert.ToDouble(PressureHead);

                    PressureHead = null;
                }
            }

            // April 2018, v6.1.0.0
            if (ConcreteDensityEc_Top <= 0)
                ConcreteDensityEc_Top = ConcreteDensity_Top;

            // April 2018, v6.1.0.0
            if (ConcreteDensityEc_Bot <= 0)
                ConcreteDensityEc_Bot = ConcreteDensity_Bot;

            // v6.4.0.0 - Moved Limits to its own class and added min span and culvert length limits
            if (Limits.SpanToThkRatio == null)
            {
                // A missing ratio limit defaults to a value of 18, checked only for WSDOT
                // projects.
                Limits.SpanToThkRatio = new Limit();
                Limits.SpanToThkRatio.NeedToCheck = Agency == AgencyType.WSDOT;
                Limits.SpanToThkRatio.Value = 18;
            }

            // The remaining limits get a default Limit so later code can read them without null
            // checks.
            if (Limits.MinClearSpan == null)
                Limits.MinClearSpan = new Limit();

            if (Limits.MaxClearSpan == null)
                Limits.MaxClearSpan = new Limit();

            if (Limits.MinCulvertLength == null)
                Limits.MinCulvertLength = new Limit();

            if (Limits.MaxCulvertLength == null)
                Limits.MaxCulvertLength = new Limit();

        }

        /// <summary>
        /// NumberOfBoxes is raised for any value below 1, negatives included, while the four float
        /// fields are replaced only when exactly 0.
        /// </summary>
        private void CheckForZeros()
        {
            if (NumberOfBoxes < 1) NumberOfBoxes = 1;
            if (Length == 0) Length = 1.0f;
            if (ClearSpan == 0) ClearSpan = 1.0f;
            if (ClearHeight == 0) ClearHeight = 1.0f;
            if (SteelYield == 0) SteelYield = 1.0f;
        }

        private bool DoAllLoadFactorsEqualZero()
        {
            if (LoadFactorDCMaximum == 0 && LoadFactorDCMinimum == 0)
                if (LoadFactorDWMaximum == 0 && LoadFactorDWMinimum == 0)
                    if (LoadFactorEHMaximum == 0 && LoadFactorEHMinimum == 0)
                        if (LoadFactorEVMaximum == 0 && LoadFactorEVMinimum == 0)
                            if (LoadFactorWAMaximum == 0)
                                if (LoadFactorStrengthILL == 0)
                                    if (LoadFactorStrengthIILL == 0)
                                        return true;

            return false;
        }

        /// <summary>
        /// Returns the first point where the moment envelope changes sign across ten evenly spaced
        /// segments, as a distance from the start measured in dx units, by linear interpolation
        /// between the two values around the crossing.
        /// </summary>
        private bool WhereDoesTheEnvelopeCrossXaxis(CBarMark BarMark, ResultsLibrary.LoadComboArrays array, double dx, out double val)
        {
            for (int pos = 1; pos < 11; pos++)
            {
                double y1, y2;

                // Bottom slab outside-face marks read the values starting at index 36; all other
                // marks read from index 12. Each pass compares the value at pos-1 with the value
                // at pos.
                if (BarMark.LocationType == BarLocationTypes.BottomSlabOutsideFace) // M+ for bottom slabs
                {
                    y1 = array.rMnegLFDTenth[pos - 1 + 36];
                    y2 = array.rMnegLFDTenth[pos + 36];
                }
                else
                {
                    y1 = array.rMnegLFDTenth[pos - 1 + 12];
                    y2 = array.rMnegLFDTenth[pos + 12];
                }
                // if both values are negative, don't do anything
                // if both values are 0 or positive , don't do anything

                if ((y1 <= 0 && 0 <= y2) || (y1 >= 0 && 0 >= y2))
                {
                    // find the mx+b formula
                    double m = (y2 - y1) / dx;

                    // y is the intercept of the line through (pos*dx, y2); e.g. dx=1, pos=3, y1=2,
                    // y2=-2 gives m=-4 and y=10.
                    double y = y2 - m * (pos * dx);

                    // The root of m*x+y; the example above gives val=2.5, halfway between x=2 and
                    // x=3. A value of exactly 0 at either end also counts as a crossing.
                    val = -y / m;
                    return true;
                }
            }

            // No sign change in any of the ten segments.
            val = 0;
            return false;
        }

        private void WriteAECFile(string fileName)
        {
            // at updated culvert autosave section data, 4.0.17.0

            IniFile f = new IniFile(fileName);

            // Span, length and height are scaled by 12 before writing; the thickness, haunch and
            // wall values go out unscaled.
            f.WriteValue("Geometry", "Span", (ClearSpan * 12.0).ToString());
            f.WriteValue("Geometry", "Length", (Length * 12.0).ToString());
            f.WriteValue("Geometry", "Height", (ClearHeight * 12.0).ToString());
            f.WriteValue("Geometry", "TopSlabThickness", TopSlabThickness.ToString());
            f.WriteValue("Geometry", "BottomSlabThickness", BottomSlabThickness.ToString());
            f.WriteValue("Geometry", "Haunch", TopHaunchX.ToString());
            f.WriteValue("Geometry", "WallThickness", ExteriorWallThickness.ToString());

            // Each bar mark's Mark string names its own INI section, holding that bar's size and
            // spacing.
            for (int pos = 0; pos < BarSchedule.Quantity; pos++)
            {
                CBarMark BarMark = BarSchedule.GetBarMark(pos);
                f.WriteValue(BarMark.Mark, "Size", BarMark.Size.ToString());
                f.WriteValue(BarMark.Mark, "Spacing", BarMark.Spacing.ToString());
            }
        }
    }
}
