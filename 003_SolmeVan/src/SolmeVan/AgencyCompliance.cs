/*
 * Checks a CulvertProject against an agency's design requirements and returns one readable message
 * for each setting that fails, in the order the checks run. Only WSDOT has rules; any other agency
 * yields an empty list, as does a WSDOT project that passes every check. The checks are mostly
 * independent, so one setting can add more than one message. WSDOT_MinTopSlabThk supplies the
 * span-dependent top slab limit.
 */
using System.Collections.Generic;
using System;

namespace SolmeVan
{
    public static class AgencyCompliance
    {
        /// <summary>
        /// Dispatches on cp.Agency; callers can treat an empty result as no noncompliance found.
        /// </summary>
        public static List<string> GetAnencyNoncompliance(CulvertProject cp)
        {
            if (cp.Agency == AgencyType.WSDOT)
                return WSDOT(cp);
            else
                return new List<string>();
        }


        /// <summary>
        /// Every check runs in sequence with no early exit, so all failures are reported together.
        /// </summary>
        public static List<string> WSDOT(CulvertProject cp)
        {
            List<string> nonCompliance = new List<string>();
            //WSDOT B.18.3
            //Specification must be set to LRDF 9th Edition.

            if (cp.Specification != SpecificationTypes.LRFD9thEdition)
                nonCompliance.Add("Specification must be LRFD 9th ed.");

            // Each limit has two separate checks: its NeedToCheck flag must be on, and its Value
            // must not exceed the cap (65000 lb, i.e. 65 kips; 12 ft; 24 in). An unchecked limit
            // with an oversized value therefore adds both messages.
            if (!cp.Limits.MaxShippingWeight.NeedToCheck)
                nonCompliance.Add("Check max shipping weight");

            if (cp.Limits.MaxShippingWeight.Value > 65000)
                nonCompliance.Add("Max shipping weight must be 65 kips");

            if (!cp.Limits.MaxFabricatedHeight.NeedToCheck)
                nonCompliance.Add("Check max fabricated height");

            if (cp.Limits.MaxFabricatedHeight.Value > 12)
                nonCompliance.Add("Max fabricated height must be 12 ft");

            if (!cp.Limits.MaxSlabThickness.NeedToCheck)
                nonCompliance.Add("Check max slab thickness");

            if (cp.Limits.MaxSlabThickness.Value > 24)
                nonCompliance.Add("Max slab thickness must be 24 in");

            // Clear span is in feet; values from 8 to 35 inclusive pass both checks.
            if (cp.ClearSpan < 8)
                nonCompliance.Add("Clear span must be larger than 8 ft");

            if (cp.ClearSpan > 35)
                nonCompliance.Add("Clear span must be less than 35 ft");



            // The minimum length depends on construction. Precast needs 4 ft. Cast-in-place needs
            // 4 ft when both end skew angles are exactly 90 and 3 ft otherwise. Any other culvert
            // type has no minimum, while the 10 ft maximum below applies to all types.
            if (cp.CulvertType == CulvertTypes.Precast)
            {
                if (cp.Length < 4.0)
                    nonCompliance.Add("Culvert length must be more than 4 ft");
            }
            else if (cp.CulvertType == CulvertTypes.CastInPlace)
            {
                if (cp.LeftEndSkewAngle == 90 && cp.RightEndSkewAngle == 90)
                {
                    if (cp.Length < 4.0)
                        nonCompliance.Add("Culvert length must be more than 4 ft");
                }
                else
                {
                    if (cp.Length < 3.0)
                        nonCompliance.Add("Culvert length must be more than 3 ft");
                }
            }

            if (cp.Length > 10)
                nonCompliance.Add("Culvert length must be les than 10 ft");

            // Haunch sizes must equal 17 in exactly; the bottom haunch checks, like the bottom
            // slab check further on, are skipped for three-sided designs, while the top haunch
            // checks always apply.
            if (cp.BottomHaunchX != 17 && cp.CulvertDesignType != CulvertDesignTypes.Three_Sided)
                nonCompliance.Add("Bottom haunch length must be 17 in");
            if (cp.BottomHaunchY != 17 && cp.CulvertDesignType != CulvertDesignTypes.Three_Sided)
                nonCompliance.Add("Bottom haunch depth must be 17 in");
            if (cp.TopHaunchX != 17)
                nonCompliance.Add("Top haunch length must be 17 in");
            if (cp.TopHaunchY != 17)
                nonCompliance.Add("Top haunch depthmust be 17 in");
            // The limit comes from WSDOT_MinTopSlabThk with the project's clear span and box
            // count, and is evaluated again to build the message, formatted to two decimals.
            if (cp.OptionalMinValueTopSlab < WSDOT_MinTopSlabThk(cp.ClearSpan, cp.NumberOfBoxes))
            {
                double minTop = WSDOT_MinTopSlabThk(cp.ClearSpan, cp.NumberOfBoxes);
                nonCompliance.Add("Minimum top slab thickness must be " + minTop.ToString("f2") + " in");
            }

            if (cp.OptionalMinValueBottomSlab < 10 && cp.CulvertDesignType != CulvertDesignTypes.Three_Sided)
                nonCompliance.Add("Minimum bottom slab thickness must be 10 in");

            // Every cover must be exactly 2 in, and each face is reported on its own.
            if (cp.CoverExteriorBottomSlab != 2)
                nonCompliance.Add("Ext bottom slab cover must be 2 in");
            if (cp.CoverExteriorTopSlab != 2)
                nonCompliance.Add("Ext top slab cover must be 2 in");
            if (cp.CoverExteriorWalls != 2)
                nonCompliance.Add("Ext wall cover must be 2 in");
            if (cp.CoverInterior != 2)
                nonCompliance.Add("Interior wall cover must be 2 in");
            if (cp.CoverInteriorBottom != 2)
                nonCompliance.Add("Int bottom slab cover must be 2 in");
            if (cp.CoverInteriorTop != 2)
                nonCompliance.Add("Int top slab cover must be 2 in");

            // Both bounds are inclusive, so 60 and 80 ksi pass.
            if (cp.SteelYield < 60 || 80 < cp.SteelYield)
                nonCompliance.Add("Steel yield strength must be 60-80 ksi");


            // One message covers both densities and is added if either one differs.
            if (cp.ConcreteDensity_Bot != 0.155f || cp.ConcreteDensity_Top != 0.155f)
                nonCompliance.Add("Concrete density must be 0.155 kcf");

            if (cp.FeFactorType != FeFactorTypes.CompactedFill)
                nonCompliance.Add("Fe factor must be compacted fill");

            // Only the Never setting fails here; the direction check below applies whatever the
            // seismic setting is.
            if (cp.IncludeSeismic == IncludeSeismicAnalysis.Never)
                nonCompliance.Add("Include seismic analaysis");
            if (cp.SeismicForceDirection != SeismicMotionDirections.Both)
                nonCompliance.Add("Seismic force directions must be set to both");

            //WSDOT B.18.5 (exceptions)
            //This only actually applies to Concrete Pipe, but seems like a good idea overall.
            //Also, only applicable to GENCUL.
            if (!cp.AlwaysCalculateDeflection)
                nonCompliance.Add("Always calculate deflections");

            //WSDOT B.18.5.3 (LRFD BDS 2006 Volume 2, 5.14.2.31)
            //This setting isn't ideal, but doesn't directly apply to the current design approach.
            //Also, only applicable to GENCUL.
            if (cp.EpoxyType != BarEpoxyTypes.AllTopSlab)
                nonCompliance.Add("Epoxy all reinforcemnt in top slab");

            //WSDOT B.18.6.4.2
            //This setting can't be avoided with the current design approach.
            if (cp.AlwaysDistributeWheelLoad)
                nonCompliance.Add("Do not distribute wheel load if fill < 2ft");

            //WSDOT B.18.6.4 (pp108,117 LRFD BDS 2006 Volume 1)
            //GENCUL will choose a single lane if transverse axle distribution method if set to be the minimum.
            if (cp.TransverseAxleDistribution != LiveLoadDistributionCombinationMethods.CombineAllOverlappingDistributions)
                nonCompliance.Add("Transverse axle distribution method");

            //WSDOT B.18.6.5 (pp108,112 LRFD BDS 2006 Volume 1)
            //GENCUL will choose a single lane if longitudinal axle distribution method if set to be the minimum
            if (cp.LongitudinalAxleDistribution != LiveLoadDistributionCombinationMethods.CombineAllOverlappingDistributions)
                nonCompliance.Add("Longitudinal axle distribution method");

            //WSDOT B.18.8 (LRFD B9.5.4.2).
            //IF you exposure is known and you don't want to make the wall too thick, don't be too conservative.
            if (cp.ExposureFactorType != ExposureFactorTypes.Class2OrSevere)
                nonCompliance.Add("Exposure must be class 2");

            //WSDOT B.18.9
            //Function of the design option.
            if (!cp.IndividualTopAndBottomSlabDesign)
                nonCompliance.Add("Individual top and bottom slab design");

            //WSDOT B.18.10.1
            //LRFD 9.7.3.2: "the main reinforcement shall be placed perpendicular to traffic for top slabs for resisting transverse bending."
            //Placing distribution steel in the wall will partially satisfy this requirement.
            //Adding vertical distribution steel will address slab torsion but the general torsion in this fabrication type is unknown.
            if (!cp.AlwaysIncludeDistributionSteel)
                nonCompliance.Add("Always include distribution steel");

            //WSDOT B.18.11
            if (Math.Abs(cp.SlopeFactor - 1.15f) >= 0.0000000001)
                nonCompliance.Add("LLDF must be 1.15");


            if (cp.LiveLoadDistributionLimit != LimitLLDistributionToCulvertLengthOptions.None)
                nonCompliance.Add("Limit LL Distributions must be: None");

            if (cp.IncludeLaneLoad)
                nonCompliance.Add("No lane load required");

            if (cp.IncludeMinMinLoadCombination == false)
                nonCompliance.Add("Include min/min load combination");

            // AlwaysDistributeWheelLoad is also tested earlier in this method, so a true value
            // yields two messages.
            if (cp.AlwaysDistributeWheelLoad == true)
                nonCompliance.Add("Can not distribute wheel load for fills < 2'");


            //CYLAVIK_CULV_000379 & CYLAVIK_CULV_000381
            //Active trucks
            if (!cp.Trucks.AnalysisTrucks.ContainsKey("HL-93"))
                nonCompliance.Add("Include HL-93 truck");
            else if (cp.Trucks.AnalysisTrucks["HL-93"].IncludeInAnalysis == false)
                nonCompliance.Add("Include HL-93 truck");

            // Each required truck must exist in AnalysisTrucks under exactly this key and be
            // included in analysis. A missing key and a disabled truck give the same message, and
            // the else-if reads the entry only after ContainsKey has confirmed it.
            if (!cp.Trucks.AnalysisTrucks.ContainsKey("HS-20"))
                nonCompliance.Add("Include HS-20 truck");
            else if (cp.Trucks.AnalysisTrucks["HS-20"].IncludeInAnalysis == false)
                nonCompliance.Add("Include HS-20 truck");

            if (!cp.Trucks.AnalysisTrucks.ContainsKey("EV 2"))
                nonCompliance.Add("Include EV 2 truck");
            else if (cp.Trucks.AnalysisTrucks["EV 2"].IncludeInAnalysis == false)
                nonCompliance.Add("Include EV 2 truck");

            if (!cp.Trucks.AnalysisTrucks.ContainsKey("EV 3"))
                nonCompliance.Add("Include EV 3 truck");
            else if (cp.Trucks.AnalysisTrucks["EV 3"].IncludeInAnalysis == false)
                nonCompliance.Add("Include EV 3 truck");

            if (!cp.Trucks.AnalysisTrucks.ContainsKey("NRL - Legal Lane"))
                nonCompliance.Add("Include NRL - Legal Lane truck");
            else if (cp.Trucks.AnalysisTrucks["NRL - Legal Lane"].IncludeInAnalysis == false)
                nonCompliance.Add("Include NRL - Legal Lane truck");

            if (!cp.Trucks.AnalysisTrucks.ContainsKey("NRL"))
                nonCompliance.Add("Include NRL truck");
            else if (cp.Trucks.AnalysisTrucks["NRL"].IncludeInAnalysis == false)
                nonCompliance.Add("Include NRL truck");

            if (!cp.Trucks.AnalysisTrucks.ContainsKey("Overload 1"))
                nonCompliance.Add("Include Overload 1 truck");
            else if (cp.Trucks.AnalysisTrucks["Overload 1"].IncludeInAnalysis == false)
                nonCompliance.Add("Include Overload 1 truck");

            if (!cp.Trucks.AnalysisTrucks.ContainsKey("Overload 2"))
                nonCompliance.Add("Include Overload 2 truck");
            else if (cp.Trucks.AnalysisTrucks["Overload 2"].IncludeInAnalysis == false)
                nonCompliance.Add("Include Overload 2 truck");

            if (!cp.Trucks.AnalysisTrucks.ContainsKey("Type 3S2"))
                nonCompliance.Add("Include Type 3S2 truck");
            else if (cp.Trucks.AnalysisTrucks["Type 3S2"].IncludeInAnalysis == false)
                nonCompliance.Add("Include Type 3S2 truck");

            if (!cp.Trucks.AnalysisTrucks.ContainsKey("Type 3-3"))
                nonCompliance.Add("Include Type 3-3 truck");
            else if (cp.Trucks.AnalysisTrucks["Type 3-3"].IncludeInAnalysis == false)
                nonCompliance.Add("Include Type 3-3 truck");

            if (!cp.Trucks.AnalysisTrucks.ContainsKey("Type 3"))
                nonCompliance.Add("Include Type 3 truck");
            else if (cp.Trucks.AnalysisTrucks["Type 3"].IncludeInAnalysis == false)
                nonCompliance.Add("Include Type 3 truck");

            if (!cp.Trucks.AnalysisTrucks.ContainsKey("WA-105"))
                nonCompliance.Add("Include WA-105 truck");
            else if (cp.Trucks.AnalysisTrucks["WA-105"].IncludeInAnalysis == false)
                nonCompliance.Add("Include WA-105 truck");




            // An empty list here means no WSDOT check failed.
            return nonCompliance;
        }

        /// <summary>
        /// Minimum top slab thickness in inches from the clear span in feet: (span·12 + 10)/30,
        /// raised by 1.2 for a single cell and never below 10 in. A 30 ft single cell gives
        /// (360+10)/30 = 12.33 × 1.2 = 14.8 in. A 20 ft single cell gives 8.33 × 1.2 = 10.0 in,
        /// where the floor governs. Any nCells other than 1, including 0, takes the unfactored
        /// formula.
        /// </summary>
        public static double WSDOT_MinTopSlabThk(double ClearSpan, int nCells)
        {
            double minThk = 10.0;
            if (nCells == 1)
                minThk = Math.Max(minThk, 1.2 * (ClearSpan * 12.0 + 10.0) / 30.0);
            else
                minThk = Math.Max(minThk, (ClearSpan * 12.0 + 10.0) / 30.0);

            return minThk;
        }

    }
}
