/*
 * Saves a culvert project in one of two forms. WriteFile sends a name ending in .aec to a small
 * INI export and writes every other name as a BinaryFormatter dump of the whole object, while
 * WriteData lays the fields out one by one on a BinaryWriter. ReadAECFile rebuilds a project from
 * an embedded template resource and then overlays geometry and bar marks from the INI file through
 * ReadAECBarMark. Projects that come back through BinaryFormatter pass OnDeserialized_Method,
 * which runs the field upgrades before anyone else sees them. The remaining helpers derive inch
 * dimensions from stored feet and inch inputs, or load a reinforcement library named in a per-user
 * INI file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Renledex;
using Renledex.Reinforcement;
using Ini;

namespace SolmeVan
{
    /// <summary>
    /// CulvertProject class.  Stores all user input information for the software.
    /// </summary>
    public partial class CulvertProject
    {
        /// <summary>
        /// Writes the project as a flat sequence of primitives. The order and type of each Write
        /// fix the byte layout, so anything reading this stream must take the values back in the
        /// same sequence. Moving a line or changing a cast shifts every later value.
        /// </summary>
        public void WriteData(BinaryWriter bw)
        {
            try
            {
                var a = Assembly.GetExecutingAssembly().GetName().Version;
                // Major plus Minor over 100 packs the version into one number, so 6.4 gives 6.04
                // and 6.12 gives 6.12. The sum is computed as float and then widened to double, so
                // it carries float rounding.
                var version = a.Major + (a.Minor / 100f);
                bw.Write((double)version);

                // BinaryWriter writes each string with a length prefix and throws
                // ArgumentNullException for null, so these five strings must be set.
                bw.Write(m_sProjectName);
                bw.Write(m_sTask);
                bw.Write(m_sClient);
                bw.Write(m_sJobNo);
                bw.Write(m_sDesigner);

                // Enums go out as 4-byte ints, so the layout depends on their numeric values, not
                // their names.
                bw.Write((int)m_eSpecification);
                bw.Write((int)m_eUnits);
                bw.Write((int)m_eDesignMethod);
                bw.Write((int)m_eCulvertType);
                bw.Write((int)m_eProgramOperation);
                bw.Write((int)m_eAgencyType);
                bw.Write(m_sCulvertName);
                bw.Write(m_iNoBoxes);
                // Each float field is widened to double here and takes 8 bytes in the stream.
                bw.Write((double)m_rClearSpan);
                bw.Write((double)m_rClearHeight);
                bw.Write((double)m_rFillDepth);
                bw.Write((double)m_rLength);
                bw.Write((double)m_rOptionalMinTopSlab);
                bw.Write((double)m_rOptionalMinBottomSlab);
                bw.Write((double)m_rOptionalMinExteriorWall);
                bw.Write((double)m_rOptionalMinInteriorWall);
                bw.Write((double)m_rAddedThicknessForBottomSlab);
                bw.Write((double)m_rTopHaunch);
                bw.Write((double)m_rBottomHaunch);
                bw.Write((double)m_rCulvertSkewAngle);
                bw.Write((double)m_rLeftEndSkewAngle);
                bw.Write((double)m_rRightEndSkewAngle);
                bw.Write((int)m_eBottomSlabSupport);
                bw.Write((double)m_rTopSlabThickness);
                bw.Write((double)m_rBottomSlabThickness);
                bw.Write((double)m_rExteriorWallThickness);
                bw.Write((double)m_rInteriorWallThickness);
                bw.Write((double)m_rConcreteStrength);
                bw.Write((double)m_rConcreteDensity);
                bw.Write((double)m_rConcreteElasticity);
                bw.Write((int)m_eConcreteType);
                bw.Write((double)m_rSteelYield);
                // SetOnDeserializedValues zeroes SteelAllowStress once FssLimit has been derived
                // from it, and it clears m_bSteelEpoxyCoated after mapping it to EpoxyType. After
                // such an upgrade these two write 0 and false.
                bw.Write((double)m_rSteelAllowStress);
                bw.Write((double)m_rSteelElasticity);
                bw.Write(m_bSteelEpoxyCoated);
                bw.Write((double)m_rSoilDensity);
                bw.Write((double)m_rCoverExteriorTopSlab);
                bw.Write((double)m_rCoverExteriorBottomSlab);
                bw.Write((double)m_rCoverExteriorWalls);
                bw.Write((double)m_rCoverInterior);
                bw.Write((int)m_eExposureFactorType);
                bw.Write((double)m_rExposureFactorUserDefinedValueLRFD);
                bw.Write((double)m_rExposureFactorUserDefinedValueSTND);
                bw.Write((int)m_eFixityCodeTopSlab);
                bw.Write((int)m_eFixityCodeBottomSlab);
                bw.Write((int)m_eFixityCodeExteriorWall);
                bw.Write((int)m_eFixityCodeInteriorWall);
                bw.Write(m_bIndividualTopAndBottomSlabDesign);
                bw.Write(m_bIndividualInteriorAndExteriorWallDesign);
                bw.Write(m_bCheckStressesAtZeroFill);
                bw.Write(m_bIncludeInfluenceLinePrintout);
                bw.Write((int)m_eLiveLoadDeflectionCriteria);
                bw.Write((int)m_eTruckType);
                bw.Write((double)m_rWheelLoadsForSpecialLoad);
                bw.Write((double)m_rWheelLoadsForOverloadTruck);
                bw.Write((double)m_rOverstressFactor);
                bw.Write(m_bIncludeLaneLoad);
                bw.Write((double)m_rLaneLoad);
                bw.Write(m_bConsiderMilitaryLiveLoad);
                bw.Write((double)m_rDepthMeasuredFromTopOfSlab);
                bw.Write(m_bUse2FeetOfSurcharge);
                bw.Write((double)m_rFWS);
                bw.Write((double)m_rConcLoad1Distance);
                bw.Write((double)m_rConcLoad1Magnitude);
                bw.Write((double)m_rConcLoad2Distance);
                bw.Write((double)m_rConcLoad2Magnitude);
                bw.Write((double)m_rConcLoad3Distance);
                bw.Write((double)m_rConcLoad3Magnitude);
                bw.Write((double)m_rSoilEquivalentFluidPressureMax);
                bw.Write((double)m_rSoilEquivalentFluidPressureMin);
                bw.Write(m_bConsiderInternalWaterPressure.Value);
                bw.Write((int)m_eCornerBarCombination);
                bw.Write((double)m_rLoadFactorStrengthIDC);
                bw.Write((double)m_rLoadFactorStrengthIDW);
                bw.Write((double)m_rLoadFactorStrengthIEH);
                bw.Write((double)m_rLoadFactorStrengthIEV);
                bw.Write((double)m_rLoadFactorStrengthILL);
                bw.Write((double)m_rLoadFactorStrengthIIDC);
                bw.Write((double)m_rLoadFactorStrengthIIDW);
                bw.Write((double)m_rLoadFactorStrengthIIEH);
                bw.Write((double)m_rLoadFactorStrengthIIEV);
                bw.Write((double)m_rLoadFactorStrengthIILL);
                bw.Write((double)m_rResistanceFactorShear);
                bw.Write((double)m_rResistanceFactorMoment);
                bw.Write(m_bLoadAndResistanceFactorsAutomatic);

                // bar schedule, write out number of bar marks to follow, and then
                // follow with each bar mark.

                var oBarMark = new CBarMark();
                // The bar schedule goes out as a count followed by that many blocks, each produced
                // by CBarMark.WriteData, so the length of this part varies with the schedule.
                bw.Write(m_oBarSchedule.Quantity);
                for (var i = 0; i < m_oBarSchedule.Quantity; i++)
                {
                    oBarMark = m_oBarSchedule.GetBarMark(i);
                    oBarMark.WriteData(bw);
                }

                bw.Write(m_bUseStrengthII);
                bw.Write(m_bUseRangeOfFillDepths);
                bw.Write((double)m_rMaxFillDepth);
                bw.Write((double)m_rMinFillDepth);
                bw.Write((double)m_rFillDepthIncrement);

                // The truck writes its own block in the middle of the stream, so the size of that
                // block decides where every later value begins.
                m_oTruck.WriteData(bw);

                bw.Write((int)m_eTrafficDir);
                bw.Write(m_bAutomaticallyAccountForSkewEffects);

                bw.Write(m_bIncludeImpactOnBottomSlab);
                bw.Write(m_bDisplayIntermediateResults);
                bw.Write(m_bDisplayVariableDepthResults);

                bw.Write((double)m_rSurchargeDepth);
                // The two old distribution flags are rebuilt from the enum. This one is true for
                // AllFillDepths or FillsLessThan2ft, and the next for AllFillDepths or
                // FillsGreaterThan2ft. For example, FillsGreaterThan2ft writes false then true,
                // and None writes false twice.
                bw.Write(m_eLiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || m_eLiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsLessThan2ft);
                bw.Write(m_eLiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || m_eLiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft);
                bw.Write(m_iMaxNumberOfLanes);
                bw.Write(m_bDesignMaxNumberOfLanes);

                bw.Write((double)m_rReinforcingDiameter);
                bw.Write((double)m_rShearSteelYield);

                bw.Write((int)m_eSlopeFactorType);
                bw.Write((double)m_rSlopeFactorUserDefined);
                bw.Write((int)m_eFeFactorType);
                bw.Write((double)m_rFeFactorUserDefined);

                bw.Write((double)m_rLoadFactorDCMaximum);
                bw.Write((double)m_rLoadFactorDCMinimum);
                bw.Write((double)m_rLoadFactorDWMaximum);
                bw.Write((double)m_rLoadFactorDWMinimum);
                bw.Write((double)m_rLoadFactorEHMaximum);
                bw.Write((double)m_rLoadFactorEHMinimum);
                bw.Write((double)m_rLoadFactorEVMaximum);
                bw.Write((double)m_rLoadFactorEVMinimum);
                bw.Write((double)m_rLoadFactorWAMaximum);
                bw.Write((double)m_rLoadModifierDuctility);
                bw.Write((double)m_rLoadModifierImportance);
                bw.Write((double)m_rLoadModifierRedundancy_nonEarth);

                bw.Write((int)m_eReinforcementType);

                bw.Write((double)m_rPMDiagramExteriorWalls);
                bw.Write((double)m_rPMDiagramInteriorWalls);
                bw.Write((double)m_rPMDiagramSlabs);

                bw.Write((double)m_rLoadFactorBetaD);
                bw.Write((double)m_rLoadFactorBetaLGroupI);
                bw.Write((double)m_rLoadFactorBetaLGroupIB);
                bw.Write((double)m_rLoadFactorGamma);
                bw.Write(m_bUserDefinedLongitudinalSteel);
                bw.Write((double)m_rLiveLoadDeflectionCriteriaUserDefined);
                bw.Write((double)m_rKFactor);
                bw.Write(m_bCheckSlenderness);
                bw.Write((int)this.MeshType);
                bw.Write(m_iAxleIncrementForMovingLoadAnalysis);
                bw.Write(m_bIncludeShearSteel);
                bw.Write(m_bUseHaunchesInAnalysisModel);

                // write out shear steel zones
                SHEARSTEELZONE oZone = new SHEARSTEELZONE();

                // Each of the four zone lists is written as its count followed by four doubles per
                // zone, in the order Area, EndDistance, Length, StartDistance. Every element is
                // cast to SHEARSTEELZONE, so a list holding another type throws
                // InvalidCastException. An empty list writes only a zero count.
                bw.Write(m_oShearSteelZonesBottomSlabExteriorCells.Count);
                for (var i = 0; i < m_oShearSteelZonesBottomSlabExteriorCells.Count; i++)
                {
                    oZone = (SHEARSTEELZONE)m_oShearSteelZonesBottomSlabExteriorCells[i];
                    bw.Write((double)oZone.Area);
                    bw.Write((double)oZone.EndDistance);
                    bw.Write((double)oZone.Length);
                    bw.Write((double)oZone.StartDistance);
                }
                bw.Write(m_oShearSteelZonesBottomSlabInteriorCells.Count);
                for (var i = 0; i < m_oShearSteelZonesBottomSlabInteriorCells.Count; i++)
                {
                    oZone = (SHEARSTEELZONE)m_oShearSteelZonesBottomSlabInteriorCells[i];
                    bw.Write((double)oZone.Area);
                    bw.Write((double)oZone.EndDistance);
                    bw.Write((double)oZone.Length);
                    bw.Write((double)oZone.StartDistance);
                }

                bw.Write(m_oShearSteelZonesTopSlabExteriorCells.Count);
                for (var i = 0; i < m_oShearSteelZonesTopSlabExteriorCells.Count; i++)
                {
                    oZone = (SHEARSTEELZONE)m_oShearSteelZonesTopSlabExteriorCells[i];
                    bw.Write((double)oZone.Area);
                    bw.Write((double)oZone.EndDistance);
                    bw.Write((double)oZone.Length);
                    bw.Write((double)oZone.StartDistance);
                }
                bw.Write(m_oShearSteelZonesTopSlabInteriorCells.Count);
                for (var i = 0; i < m_oShearSteelZonesTopSlabInteriorCells.Count; i++)
                {
                    oZone = (SHEARSTEELZONE)m_oShearSteelZonesTopSlabInteriorCells[i];
                    bw.Write((double)oZone.Area);
                    bw.Write((double)oZone.EndDistance);
                    bw.Write((double)oZone.Length);
                    bw.Write((double)oZone.StartDistance);
                } // end shear steel zone writing.

                bw.Write(m_bAlwaysIncludeDistSteel);
                // The old combine flag is written when it is still set. Otherwise it is derived as
                // true for any LongitudinalAxleDistribution except DoNotCombine.
                // SetOnDeserializedValues nulls the flag when both old combine flags were stored.
                bw.Write(m_bCombineAxleOverlaps ?? (m_eLongitudinalAxleDistribution != LiveLoadDistributionCombinationMethods.DoNotCombine));
                bw.Write((double)m_rAggregateMaximumSize);
                bw.Write((double)m_rCoverInteriorBot);
                bw.Write((double)m_rAsMaxUsedInVcCalcs);
                bw.Write(m_bUseMaxMomentWithMaxShear);
                bw.Write(m_bLeftNodeOnRollers);
                bw.Write((double)m_rConditionFactor);
                bw.Write((double)m_rSystemFactor);
                bw.Write(m_bOverrideMPF);
                bw.Write((double)m_rUserDefinedMPF);
                bw.Write(m_bOverrideDLA);
                bw.Write((double)m_rUserDefinedDLA);
                bw.Write((double)m_rAddUniformDeadLoad);
                bw.Write((double)m_rCoverInteriorTop);
                bw.Write(m_bIgnoreAxialThrust);
                bw.Write(m_bAlwaysDistributeWheelLoad);
                bw.Write((double)m_rLoadModifierRedundancy_Earth);
                bw.Write((double)m_rPMDiagramPhiFactorComp);
                bw.Write((double)m_rPMDiagramPhiFactorTens);
                bw.Write((int)m_eLongSteelCalcMethod);
                bw.Write(m_bAlwaysCheckIterativeBetaMethod);
                bw.Write(m_bIncludeLLSurcharge);
                bw.Write((double)m_rTrackWidth);
                bw.Write((double)m_rLateralPressureCoefficientMax);
                bw.Write((double)m_rLateralPressureCoefficientMin);
                bw.Write(m_bComputeLLSurchargeHt);
                bw.Write(m_bUseLRFDEq12_10_4_2_4a_1);
                bw.Write((double)m_rNuMult);
                bw.Write((double)m_rGammaFactor1);
                bw.Write((double)m_rGammaFactor2);
                bw.Write((double)m_rGammaFactor3.Value);
                bw.Write((double)m_rFrFactor1);
                bw.Write((double)m_rFrFactor2);
                bw.Write((double)m_rFrFactor3);
                bw.Write((double)m_rSandLtWtFrFactor);
                bw.Write((double)m_rAllLtWtFrFactor);
                bw.Write(m_bIncludeBottomDistSteel);
                bw.Write(m_bUseLRFD5_14_5_3);
            }
            catch (IOException e)
            {
                // Only IOException and ObjectDisposedException are caught, and both are rethrown.
                // Bytes already written stay in the stream.
                throw e;
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
        }
        /// <summary>
        /// The suffix test is case-sensitive, so only a lower-case .aec name selects the INI
        /// export. That branch returns true without checking the INI writes.
        /// </summary>
        public bool WriteFile(string FileName)
        {
            if (FileName.EndsWith(".aec"))
            {
                WriteAECFile(FileName);
                return true;
            }
            else
            {
                // FileMode.Create replaces any existing file. The stream is opened before the try,
                // so a failure to open it reaches the caller as an exception instead of the
                // message box.
                var FileStream = new FileStream(FileName, FileMode.Create);
                BinaryFormatter BinFormat = new BinaryFormatter();

                try
                {
                    // On any exception the reason is shown in a message box and false is returned.
                    // The finally block closes the stream in both outcomes, so a failed save
                    // leaves whatever bytes were already written.
                    BinFormat.Serialize(FileStream, this);
                    return true;
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Failed to serialize. Reason: " + e.Message);
                    return false;
                }
                finally
                {
                    FileStream.Close();
                }
            }
        }
        internal double Height()
        {
            // Clear height in feet is turned into inches, and the slab thicknesses, already in
            // inches, are added. For example, 6 ft with 10 in and 12 in slabs gives 72 + 22 = 94
            // in.
            return ClearHeight * 12 + BottomSlabThickness + TopSlabThickness; // ft to in
        }
        /// <summary>
        /// Skew angles are in degrees, with 90 giving a zero offset. Each end adds tan(angle − 90°)
        /// times half of Width, passed through Abs, to the length in inches. For example, Width 120
        /// with left 90° and right 135° gives 0 + 60, and Length 40 ft adds 480, for 540 in.
        /// </summary>
        internal double TotalLength()
        {
            double TanLeftSkew = Math.Tan((LeftEndSkewAngle - 90) / 180 * Math.PI) * Width() / 2;
            double TanRightSkew = Math.Tan((RightEndSkewAngle - 90) / 180 * Math.PI) * Width() / 2;

            return TanLeftSkew.Abs() + TanRightSkew.Abs() + Length * 12; // in
        }
        /// <summary>
        /// The straight wall between the haunches is ClearHeight in inches less both haunch depths.
        /// The joint sits at its midpoint, measured up from the bottom of the bottom slab, and is
        /// then moved by WallJointLocationValue. For example, 8 ft, haunches 6 and 6, a bottom slab
        /// of 12 and an offset of 0 give 12 + 6 + 84 / 2 = 60 in.
        /// </summary>
        internal double WallJointElevation()
        {
            double BotElevationForWall =  ClearHeight * 12 - TopHaunchY - BottomHaunchY;
            double WallJointElevation = BottomSlabThickness + BottomHaunchY + BotElevationForWall / 2 + WallJointLocationValue;
            return WallJointElevation;
        }
        /// <summary>
        /// Outer width in inches is two exterior walls, every clear span in feet times 12, and one
        /// interior wall between each pair of boxes. For example, two 10 ft boxes with 12 in
        /// exterior and 10 in interior walls give 24 + 240 + 10 = 274. The sum is built in float,
        /// and one box adds no interior wall.
        /// </summary>
        internal double Width()
        {
            float width = 2 * ExteriorWallThickness;                // exterior wall
            width += NumberOfBoxes * ClearSpan * 12;                // clr span
            width += (NumberOfBoxes - 1) * InteriorWallThickness;   // interior wall(s)

            return width;
        }
        /// <summary>
        /// Reads one bar-mark section from the INI file. Nothing changes unless the section has a
        /// Size. When it does, the mark, location, size and any spacing are passed to
        /// UpdateBarMark, and the project is switched to AnalysisMode.
        /// </summary>
        static private void ReadAECBarMark(ref CulvertProject culvertProject,
                                              string barMark,
                                              BarLocationTypes barLocation,
                                              ref IniFile iniFile)
        {
            Renledex.Converter g_oCvt = new Renledex.Converter(true);
            var BarMarkFromFile = new CBarMark();
            BarMarkFromFile.Mark = barMark;
            BarMarkFromFile.LocationType = barLocation;
            var value = iniFile.ReadValue(barMark, "Size");
            if (value != "")
            {
                // Convert.ToInt32 throws FormatException on text that is not a whole number, such
                // as "5.0".
                BarMarkFromFile.Size = Convert.ToInt32(value);
                value = iniFile.ReadValue(barMark, "Spacing");
                if (value != "")
                    BarMarkFromFile.Spacing = (float)(Convert.ToDouble(value) / g_oCvt.in_to_mm);
                culvertProject.BarSchedule.UpdateBarMark(BarMarkFromFile);
                culvertProject.ProgramOperation = ProgramOperationTypes.AnalysisMode;
            }
        }
        /// <summary>
        /// Builds a project from the first embedded .etcx resource that BinaryFormatter can read,
        /// then overlays values from the INI file. A CulvertProject resource passes through
        /// OnDeserialized_Method on the way, while a CCulvertData resource is turned into a project
        /// by ConvertToProject.
        /// </summary>
        static private CulvertProject ReadAECFile(string sFile)
        {
            CulvertProject culvertProject = null;

            var _assembly = Assembly.GetExecutingAssembly();
            string[] names = _assembly.GetManifestResourceNames();

            if ((names != null) && (names.GetLength(0) > 0))
            {
                // Resource names are sorted, so the template chosen does not depend on the order
                // in which the manifest lists them.
                names = names.OrderBy(w => w.ToString()).ToArray();
                foreach (string _etcx in names)
                {
                    if (Path.GetExtension(_etcx) == ".etcx")
                    {
                        using (Stream _strm = _assembly.GetManifestResourceStream(_etcx))
                        {
                            try
                            {
                                BinaryFormatter _bnfrmttr = new BinaryFormatter();
                                object _obj = _bnfrmttr.Deserialize(_strm);
                                if (_obj is CulvertProject)
                                    culvertProject = (CulvertProject)_obj;
                                else if (_obj is CCulvertData)
                                    culvertProject = ((CCulvertData)_obj).ConvertToProject();
                                // The loop stops after the first resource that deserializes,
                                // whatever its type. A resource that throws is skipped by the
                                // empty catch, and the next .etcx is tried.
                                break;
                            }
                            catch { } // not an acceptable file format
                        }
                    }
                }
            }

            // These three values replace whatever the template held, so an AEC import starts as
            // one box with both multipliers at 1.
            culvertProject.LoadFactorMultiplier_DesignMode = 1.0;
            culvertProject.LoadFactorMultiplier_AnalysisMode = 1.0;
            culvertProject.NumberOfBoxes = 1;

            var iniFile = new IniFile(sFile);
            var value = iniFile.ReadValue("Geometry", "Span");
            if (value != "")
                culvertProject.ClearSpan = (float)(Convert.ToDouble(value) / 12);
            value = iniFile.ReadValue("Geometry", "Length");
            if (value != "")
                culvertProject.Length = (float)(Convert.ToDouble(value) / 12);
            value = iniFile.ReadValue("Geometry", "Height");
            if (value != "")
                culvertProject.ClearHeight = (float)(Convert.ToDouble(value) / 12);
            value = iniFile.ReadValue("Geometry", "TopSlabThickness");
            if (value != "")
                culvertProject.TopSlabThickness = (float)(Convert.ToDouble(value));
            value = iniFile.ReadValue("Geometry", "BottomSlabThickness");
            if (value != "")
                culvertProject.BottomSlabThickness = (float)(Convert.ToDouble(value));
            value = iniFile.ReadValue("Geometry", "Haunch");
            if (value != "")
            {
                // One Haunch value sets both X and Y of the top and bottom haunches, while the
                // writer stores only TopHaunchX.
                culvertProject.TopHaunchX = (float)(Convert.ToDouble(value));
                culvertProject.TopHaunchY = (float)(Convert.ToDouble(value));
                culvertProject.BottomHaunchX = (float)(Convert.ToDouble(value));
                culvertProject.BottomHaunchY = (float)(Convert.ToDouble(value));
            }
            value = iniFile.ReadValue("Geometry", "WallThickness");
            if (value != "")
                culvertProject.ExteriorWallThickness = (float)(Convert.ToDouble(value));

            // Twelve fixed section names are tried, each tied to one bar location. CE1 and C1 are
            // both read with LongitudinalExtWallOutsideFace.
            ReadAECBarMark(ref culvertProject, "A100", BarLocationTypes.TopSlabInsideFace, ref iniFile);
            ReadAECBarMark(ref culvertProject, "A200", BarLocationTypes.BottomSlabInsideFace, ref iniFile);
            ReadAECBarMark(ref culvertProject, "A300", BarLocationTypes.TopSlabOutsideFace, ref iniFile);
            ReadAECBarMark(ref culvertProject, "A400", BarLocationTypes.BottomSlabOutsideFace, ref iniFile);
            ReadAECBarMark(ref culvertProject, "A1", BarLocationTypes.CornerTopBar, ref iniFile);
            ReadAECBarMark(ref culvertProject, "A2", BarLocationTypes.CornerBottomBar, ref iniFile);
            ReadAECBarMark(ref culvertProject, "B1", BarLocationTypes.ExteriorWallInsideFace, ref iniFile);
            ReadAECBarMark(ref culvertProject, "B2", BarLocationTypes.ExteriorWallOutsideFace, ref iniFile);
            ReadAECBarMark(ref culvertProject, "CE1", BarLocationTypes.LongitudinalExtWallOutsideFace, ref iniFile);
            ReadAECBarMark(ref culvertProject, "C100", BarLocationTypes.LongitudinalTopSlabOutsideFace, ref iniFile);
            ReadAECBarMark(ref culvertProject, "C200", BarLocationTypes.LongitudinalBottomSlabOutsideFace, ref iniFile);
            ReadAECBarMark(ref culvertProject, "C1", BarLocationTypes.LongitudinalExtWallOutsideFace, ref iniFile);

            // All four fixity codes are set to Fixed after the bar marks, whatever the template
            // held.
            culvertProject.FixityCodeBottomSlab = FixityCodeTypes.Fixed;
            culvertProject.FixityCodeExteriorWall = FixityCodeTypes.Fixed;
            culvertProject.FixityCodeInteriorWall = FixityCodeTypes.Fixed;
            culvertProject.FixityCodeTopSlab = FixityCodeTypes.Fixed;

            return culvertProject;
        }

        /// <summary>
        /// The OnDeserialized attribute makes BinaryFormatter call this once the object graph is
        /// rebuilt. Every project loaded that way therefore passes SetOnDeserializedValues before
        /// the caller receives it.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized_Method(StreamingContext context)
        {
            //note: automatically called after deserialization occurs.
            //so its a great way to migrate safely.
            SetOnDeserializedValues();

        }
        /// <summary>
        /// Sets fixed defaults for values the converted data does not carry and repeats some of the
        /// upgrade steps. Unlike SetOnDeserializedValues, it moves PressureHead before
        /// ConsiderInternalWaterPressure is read and whether or not that flag is present, using the
        /// WaterPressure stored at that moment.
        /// </summary>
        void SsolmeVanDataToProjValues()
        {
            this.GammaEQ = 0.5f;
            this.SeismicCombination = SeismicForceCombinations.OneHundredAndOneHundred;
            this.NumberOfSpringSupports = 11;
            // Limits is replaced with a new DesignLimits on every call, dropping any limits
            // already set.
            this.Limits = new DesignLimits();
            this.ApproachSlab = false;
            this.AdditionalEvalPoints = new Critical_Sections.AnalysisPoints();
            this.EarthPressureType = EarthPressureCalculations.EquivalentFluidPressure;
            this.Ka = 0.33;
            this.Ko = 0.5;
            this.LoadFactorGamma1A = 1.80f;

            if (NeglectDepthsGreaterThan8FeetOrSpanLength != null)
            {
                NeglectLL = new NeglectLiveLoadOptions();
                NeglectLL.DepthsGreaterThan8FeetOrSpanLength = ((bool)this.NeglectDepthsGreaterThan8FeetOrSpanLength == true);
                NeglectDepthsGreaterThan8FeetOrSpanLength = null;
            }

            if (this.GammaFactor3 != null)
            {
                Gamma3Type = Gamma3Types.UserDefined;
                GammaFactor3UserDefined = Convert.ToDouble(GammaFactor3);
                this.GammaFactor3 = null;
            }

            if (PressureHead != null)
            {
                if (this.WaterPressure == WaterPressureDirections.Interior) this.InteriorPressureHead = Convert.ToDouble(this.PressureHead);
                if (this.WaterPressure == WaterPressureDirections.Exterior) this.ExteriorPressureHead = Convert.ToDouble(this.PressureHead);

                this.PressureHead = null;
            }

            if (ConsiderInternalWaterPressure != null)
            {
                if (ConsiderInternalWaterPressure == false)
                    this.WaterPressure = WaterPressureDirections.None;

                ConsiderInternalWaterPressure = null;
            }
        }        
        /// <summary>
        /// Loads the reinforcement library named in the per-user private.ini. With no entry, the
        /// method returns and ReinforcementLib is left as it was.
        /// </summary>
        public void SetDefaultReinforcementLibrary()
        {
            // get the data from the creators .ini file to see that
            // directory the library file exists.  If the directory file
            // exists, load that otherwise don't load anything.

            // find out where the application data exists
            var sAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The Personal folder path has no trailing separator, hence the leading backslash.
            sAppDataDir += @"\Renledex Software\Renledex Culvert\";

            // if the directory by the user name does not exist, need to create it, and
            // then construct the file.  The file will be created automatically once the .ini
            // file is written.
            if (!Directory.Exists(sAppDataDir))
                Directory.CreateDirectory(sAppDataDir);

            // construct the ini file name
            var sFile = sAppDataDir + "private.ini";

            var private_ini = new IniFile(sFile);

            // read the value from the ini file and determine where to get the file
            // from.
            var value = private_ini.ReadValue("Options", "Default Reinforcement Library File Location");
            // An empty value means no library location is configured.
            if (value == "")
            {
                return;
            }

            // use a streaming technique to read the file into the data structure.
            Stream oInputStream = new FileStream(value, FileMode.Open);

            // The stream opens outside the try, so a missing or locked file throws straight to the
            // caller. Inside, ProjectFileBinder is set as the formatter's Binder, which resolves
            // the type names stored in the file.
            try // to read and deserialize the stream
            {
                var oFormatter = new BinaryFormatter { Binder = new ProjectFileBinder() };
                // The cast requires the root object in the file to be a ReinforcementLibrary.
                this.ReinforcementLib = ((Renledex.Reinforcement.ReinforcementLibrary)oFormatter.Deserialize(oInputStream));
                oInputStream.Close();
            }
            catch (SerializationException se)
            {
                // On a SerializationException the stream is closed and the reason shown. The bare
                // throw then rethrows the same exception with its original stack.
                oInputStream.Close();
                System.Windows.Forms.MessageBox.Show("Failed to deserialize. Reason: " + se.Message);
                throw;
            }
        }
    }
}
