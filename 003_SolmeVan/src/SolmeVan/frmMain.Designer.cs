#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Renledex;
using Renledex.Reinforcement;
using Mesh = Renledex.Reinforcement.Mesh;

namespace SolmeVan
{
    partial class frmMain
    {
        private void ExportToBELNETECWare()
        {
            Converter m_oConvert = new Converter(m_oCulvertData.Units == UnitTypes.US);
            bool bRes = true;
            bool bRes_AW = true;
            Abosys.BRIDGEWare aw = null;

            try
            {
                Type wcfType = Type.GetTypeFromCLSID(new Guid("F6F08376-B06A-11D1-80CA-006097DF9009"));  //Get the type
                aw = (Abosys.BRIDGEWare)Activator.CreateInstance(wcfType);              //Create the instance (just like CreateObject)
            }
            catch (Exception ex)
            {
                bRes = false;
            }

            frmODBCSources frmLogin = new frmODBCSources();
            if (frmLogin.ShowDialog() == DialogResult.Cancel)
                return;

            string sUserName = frmLogin.UserName;
            string sPassword = frmLogin.Password;
            string sDataSource = frmLogin.ODBCSource;
            short nRes = 0;

            try
            {
                nRes = aw.StartSession(sUserName, sPassword, sDataSource);

                if (nRes == 0)
                    bRes = true;
                else
                    bRes = false;
            }
            catch
            {
                bRes = false;
            }

            if (!bRes)
            {
                try
                {
                    bRes_AW = BELNETEC.BrDR.Domain.Manager.BRIDGEWare.StartSessionDatabaseSqlServer(sUserName, sPassword, sDataSource, "localhost");
                }
                catch (Exception ex)
                {
                    bRes_AW = false;
                }
            }

            if (bRes)
            {

                Cursor = Cursors.WaitCursor;

                // get the bridge manager object
                Abosys.IDoSysBridgeManager dobridgemgr = aw.GetBridgeManager();

                // have the bridge manager create a new bridge object
                Abobrdg.DoBridge dobridge = dobridgemgr.CreateNewBridge();

                // get the new bridge's ID
                long lBridgeId = dobridge.GetBridgeId();

                // set some bridge data values
                dobridge.GetAgencyCode().SetValue(m_oCulvertData.CulvertName);
                dobridge.GetStructNum().SetValue(m_oCulvertData.CulvertName);
                if (m_oCulvertData.Units == UnitTypes.US)
                    dobridge.GetUnitsType().SetCurrentTypeId(10401);
                else
                    dobridge.GetUnitsType().SetCurrentTypeId(10402);
                dobridge.GetImpactFactorType().SetDefault();
                long lRes = dobridge.GetObjectId();
                dobridge.GetName().SetValue(m_oCulvertData.CulvertName);


                /******************************************************************************************/
                // Culvert Struct Def //
                Abobrdg.IDoCulvertStructDefList culvertdeflist = dobridge.GsolmeVanStructDefList();
                Abobrdg.IDoCulvertStructDef culvert = culvertdeflist.Add();
                culvert.GetName().SetValue("Culvert Def");
                if (m_oCulvertData.Units == UnitTypes.US)
                    culvert.GetUnitsType().SetCurrentTypeId(10401);
                else
                    culvert.GetUnitsType().SetCurrentTypeId(10402);
                culvert.GetSkewAngle().SetValue(m_oCulvertData.CulvertSkewAngle, (int)Abosys.AngleUnitType.Degree);
                culvert.GetLeftOpeningRotation().SetValue(m_oCulvertData.LeftEndSkewAngle, (int)Abosys.AngleUnitType.Degree);
                culvert.GetRightOpeningRotation().SetValue(m_oCulvertData.RightEndSkewAngle, (int)Abosys.AngleUnitType.Degree);
                if (m_oCulvertData.Units == UnitTypes.US)
                    culvert.GetBoxLenStructDefRefLen().SetValue(m_oCulvertData.Length, (int)Abosys.LengthUnitType.Feet);
                else
                    culvert.GetBoxLenStructDefRefLen().SetValue(m_oCulvertData.Length * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                ElreFen.IDoCulvertAltList culvertaltlist = (ElreFen.IDoCulvertAltList)culvert.GsolmeVanAltList();
                ElreFen.IDoCulvertDefList culvertdeflist2 = (ElreFen.IDoCulvertDefList)culvert.GsolmeVanDefList();
                ElreFen.IDoRcBoxCulvertDef culvertdef = (ElreFen.IDoRcBoxCulvertDef)culvertdeflist2.Add(50603);
                if (m_oCulvertData.Units == UnitTypes.US)
                    culvertdef.GetCellHeight().SetValue(m_oCulvertData.ClearHeight, (int)Abosys.LengthUnitType.Feet);
                else
                    culvertdef.GetCellHeight().SetValue(m_oCulvertData.ClearHeight * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    culvertdef.GetHasBottomSlabInd().SetValue(((bool)(true)));
                else
                    culvertdef.GetHasBottomSlabInd().SetValue(((bool)(false)));
                if ((m_oCulvertData.BottomHaunchX > 0) || (m_oCulvertData.BottomHaunchY > 0) ||
                    (m_oCulvertData.TopHaunchX > 0) || (m_oCulvertData.TopHaunchY > 0))
                {
                    culvertdef.GetHasHaunchInd().SetValue(((bool)(true)));
                    if (m_oCulvertData.Units == UnitTypes.US)
                    {
                        culvertdef.GetTopHaunchWidth().SetValue(m_oCulvertData.TopHaunchX, (int)Abosys.LengthUnitType.Inch);
                        culvertdef.GetTopHaunchDepth().SetValue(m_oCulvertData.TopHaunchY, (int)Abosys.LengthUnitType.Inch);
                        culvertdef.GetBottomHaunchWidth().SetValue(m_oCulvertData.BottomHaunchX, (int)Abosys.LengthUnitType.Inch);
                        culvertdef.GetBottomHaunchDepth().SetValue(m_oCulvertData.BottomHaunchY, (int)Abosys.LengthUnitType.Inch);
                    }
                    else
                    {
                        culvertdef.GetTopHaunchWidth().SetValue(m_oCulvertData.TopHaunchX * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                        culvertdef.GetTopHaunchDepth().SetValue(m_oCulvertData.TopHaunchY * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                        culvertdef.GetBottomHaunchWidth().SetValue(m_oCulvertData.BottomHaunchX * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                        culvertdef.GetBottomHaunchDepth().SetValue(m_oCulvertData.BottomHaunchY * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                    }
                }
                ElreFen.IDoRcBoxCulvertDefCellSet cellset1 = culvertdef.GetRcBoxCulvertDefCellSet();
                for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                {
                    cellset1.Add();
                    cellset1.AddUpdateSegments();
                    if (m_oCulvertData.Units == UnitTypes.US)
                        cellset1.GetCellWidth().SetValue(m_oCulvertData.ClearSpan, (int)Abosys.LengthUnitType.Feet);
                    else
                        cellset1.GetCellWidth().SetValue(m_oCulvertData.ClearSpan * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                }

                /******************************************************************************************/
                // Matl's Default //
                Abobrdg.IDoMatlConcreteList concretelist = dobridge.GetMatlConcreteList();
                Abobrdg.IDoMatlSteelReinforcementList steelreinflist = dobridge.GetMatlSteelReinforcementList();
                Abobrdg.IDoMatlSoilList soillist = dobridge.GetMatlSoilList();
                int lConc = 0;
                int lReinf = 0;
                int lSoil = 0;

                // Concrete Material Object
                Abobrdg.IDoMatlConcrete concrete = concretelist.Add();
                if (m_oCulvertData.Units == UnitTypes.US)
                    concrete.GetSiOrUsType().SetCurrentTypeId(10401);
                else
                    concrete.GetSiOrUsType().SetCurrentTypeId(10402);
                concrete.GetName().SetValue("Culvert Concrete");
                if (m_oCulvertData.ConcreteType == ConcreteTypes.NormalWeight)
                    concrete.GetCompositionType().SetCurrentTypeId(34601);
                else if (m_oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                    concrete.GetCompositionType().SetCurrentTypeId(34602);
                else if (m_oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                    concrete.GetCompositionType().SetCurrentTypeId(34603);
                concrete.GetDescription().SetValue("Culvert Concrete");
                double conc_strength = m_oCulvertData.ConcreteStrength_Bot;
                double conc_elasticity = m_oCulvertData.ConcreteElasticity_Bot;
                double conc_density = m_oCulvertData.ConcreteDensity_Bot;
                if (m_oCulvertData.WallJointLocation != WallJointLocations.None)
                {
                    if (m_oCulvertData.ConcreteStrength_Top < conc_strength) conc_strength = m_oCulvertData.ConcreteStrength_Top;
                    if (m_oCulvertData.ConcreteElasticity_Top < conc_elasticity) conc_elasticity = m_oCulvertData.ConcreteElasticity_Top;
                    if (m_oCulvertData.ConcreteDensity_Top < conc_density) conc_density = m_oCulvertData.ConcreteDensity_Top;
                }
                if (m_oCulvertData.Units == UnitTypes.US)
                {
                    concrete.Get28DayCompressiveStrength().SetValue(conc_strength, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.GetInitialCompressiveStrength().SetValue(conc_strength, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.GetStandardModulusOfElasticity().SetValue(conc_elasticity, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.GetLRFDModulusOfElasticity().SetValue(conc_elasticity, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.GetStandardInitialModulusOfElasticity().SetValue(conc_elasticity, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.GetLRFDInitialModulusOfElasticity().SetValue(conc_elasticity, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.GetCoeffOfThermalExpansion().SetValue(6e-6, (int)Abosys.PerUnitConversionType.PerDegreeFahrenheit);
                    concrete.GetDensityForDL().SetValue(conc_density, (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    concrete.GetDensityForModulus().SetValue(conc_density, (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    concrete.GetPoissonsRatio().SetValue(0.2, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                    concrete.GetModulusOfRupture().SetValue(0.449, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.GetShearFactor().SetValue(1, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                }
                else
                {
                    concrete.Get28DayCompressiveStrength().SetValue((conc_strength * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.GetInitialCompressiveStrength().SetValue((conc_strength * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.GetStandardModulusOfElasticity().SetValue((conc_elasticity * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.GetLRFDModulusOfElasticity().SetValue((conc_elasticity * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.GetStandardInitialModulusOfElasticity().SetValue((conc_elasticity * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.GetLRFDInitialModulusOfElasticity().SetValue((conc_elasticity * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.GetCoeffOfThermalExpansion().SetValue(6e-6, (int)Abosys.PerUnitConversionType.PerDegreeCelcius);
                    concrete.GetDensityForDL().SetValue((conc_density * m_oConvert.kcf_to_kgm3), (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    concrete.GetDensityForModulus().SetValue((conc_density * m_oConvert.kcf_to_kgm3), (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    concrete.GetPoissonsRatio().SetValue(0.2, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                    concrete.GetModulusOfRupture().SetValue((0.449 * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.GetShearFactor().SetValue(1, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                }
                lConc = concrete.GetObjectId();

                // Steel Reinforcement Material Object
                Abobrdg.IDoMatlSteelReinforcement steelreinf = steelreinflist.Add();
                steelreinf.GetName().SetValue("Culvert Steel");
                if (m_oCulvertData.EpoxyType == BarEpoxyTypes.None)
                    steelreinf.GetReinforcingBarType().SetCurrentTypeId(28501);
                else
                    steelreinf.GetReinforcingBarType().SetCurrentTypeId(28502);
                steelreinf.GetDescription().SetValue("Culvert Steel");
                if (m_oCulvertData.Units == UnitTypes.US)
                {
                    steelreinf.GetSiOrUsType().SetCurrentTypeId(10401);
                    steelreinf.GetYieldStrength().SetValue(m_oCulvertData.SteelYield, (int)Abosys.StressUnitType.KipPerSquareInch);
                    steelreinf.GetModulusOfElasticity().SetValue(m_oCulvertData.SteelElasticity, (int)Abosys.StressUnitType.KipPerSquareInch);
                    steelreinf.GetUltimateStrength().SetValue(90.0, (int)Abosys.StressUnitType.KipPerSquareInch);
                }
                else
                {
                    steelreinf.GetSiOrUsType().SetCurrentTypeId(10402);
                    steelreinf.GetYieldStrength().SetValue((m_oCulvertData.SteelYield * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    steelreinf.GetModulusOfElasticity().SetValue((m_oCulvertData.SteelElasticity * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    steelreinf.GetUltimateStrength().SetValue((90.0 * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                }
                lReinf = steelreinf.GetObjectId();

                // Soil Material Object
                Abobrdg.IDoMatlSoil soil = soillist.Add();
                soil.GetName().SetValue("Culvert Soil");
                soil.GetDescription().SetValue("Culvert Soil");
                if (m_oCulvertData.Units == UnitTypes.US)
                {
                    soil.GetSiOrUsType().SetCurrentTypeId(10401);
                    soil.GetSoilUnitLoad().SetValue((m_oCulvertData.SoilDensity * 1000), (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    soil.GetSaturatedSoilUnitLoad().SetValue((m_oCulvertData.SoilDensity * 1000), (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    soil.GetLfdMaxLateralSoilPressure().SetValue(m_oCulvertData.SoilEquivalentFluidPressureMax, (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    soil.GetLfdMinLateralSoilPressure().SetValue(m_oCulvertData.SoilEquivalentFluidPressureMin, (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                }
                else
                {
                    soil.GetSiOrUsType().SetCurrentTypeId(10402);
                    soil.GetSoilUnitLoad().SetValue((m_oCulvertData.SoilDensity * 1000) * m_oConvert.pcf_to_kgm3, (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    soil.GetSaturatedSoilUnitLoad().SetValue((m_oCulvertData.SoilDensity * 1000) * m_oConvert.pcf_to_kgm3, (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    soil.GetLfdMaxLateralSoilPressure().SetValue(m_oCulvertData.SoilEquivalentFluidPressureMax * m_oConvert.pcf_to_kgm3, (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    soil.GetLfdMinLateralSoilPressure().SetValue(m_oCulvertData.SoilEquivalentFluidPressureMin * m_oConvert.pcf_to_kgm3, (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                }
                soil.GetLrfdLrfrAtRestLateralEarthPressCoeff().SetValue((m_oCulvertData.SoilEquivalentFluidPressureMin / m_oCulvertData.SoilEquivalentFluidPressureMax), (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                soil.GetLrfdLrfrActiveLateralEarthPressCoeff().SetValue(0.33, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                soil.GetLrfdLrfrPassiveLateralEarthPressCoeff().SetValue(3.0, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                lSoil = soil.GetObjectId();

                // Set up default materials
                culvert.SetDefaultConcId(lConc);
                culvert.SetDefaultStlReinfId(lReinf);
                culvert.SetSoilId(lSoil);

                /******************************************************************************************/
                int lCellDef;
                lCellDef = culvertdef.GetObjectId();

                /******************************************************************************************/
                ElreFen.IDoCulvertAlt culvertalt = culvertaltlist.Add();

                culvertalt.GetName().SetValue("Culvert Alt");
                if (m_oCulvertData.Units == UnitTypes.US)
                    culvertalt.GetUnitsType().SetCurrentTypeId(10401);
                else
                    culvertalt.GetUnitsType().SetCurrentTypeId(10402);
                culvertalt.GetDescr().SetValue("Reinforced concrete culvert");
                if (m_oCulvertData.CulvertType == CulvertTypes.Precast)
                    culvertalt.GetConstructionType().SetCurrentTypeId(20701);
                else
                    culvertalt.GetConstructionType().SetCurrentTypeId(20702);
                culvertalt.GetTopSlabExteriorExposureFactor().SetValue(m_oCulvertData.ExposureFactor, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                culvertalt.GetBottomSlabExteriorExposureFactor().SetValue(m_oCulvertData.ExposureFactor, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                culvertalt.GetWallExteriorExposureFactor().SetValue(m_oCulvertData.ExposureFactor, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                culvertalt.GetSurfaceInteriorExposureFactor().SetValue(m_oCulvertData.ExposureFactor, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                if (m_oCulvertData.IsSpecificationLRFD5th() || m_oCulvertData.IsSpecificationLRFD6th() || m_oCulvertData.Specification == SpecificationTypes.LRFD7thEdition || m_oCulvertData.Specification == SpecificationTypes.LRFD8thEdition || m_oCulvertData.Specification == SpecificationTypes.LRFD9thEdition)
                {
                    culvertalt.GetDefaultAnalysisMethodType().SetCurrentTypeId(21703); //LRFD
                }
                else
                {
                    if (m_oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor)
                        culvertalt.GetDefaultAnalysisMethodType().SetCurrentTypeId(21702);
                    else
                        culvertalt.GetDefaultAnalysisMethodType().SetCurrentTypeId(21701);
                }

                culvertalt.GetInstallationMethodType().SetCurrentTypeId(50801);

                //:sideFillType
                if (m_oCulvertData.FeFactorType == FeFactorTypes.CompactedFill)
                    culvertalt.GetSideFillConditionType().SetCurrentTypeId(53301); //trench side wall
                else if (m_oCulvertData.FeFactorType == FeFactorTypes.UncompactedFill)
                    culvertalt.GetSideFillConditionType().SetCurrentTypeId(53302); //fill side wall

                if (m_oCulvertData.Specification == SpecificationTypes.LRFD6thEdition)
                {
                    culvertalt.GetSpecEditionChoiceType(21703).SetCurrentTypeId(50102);
                    culvertalt.GetSpecEditionChoiceType(21704).SetCurrentTypeId(50102);
                    culvertalt.SetSpecEditionSysGuid(21703, "FCF92862-3ADC-4C5C-8B34-95DE9D876663"); //"LRFD2010"
                    culvertalt.SetSpecEditionSysGuid(21704, "DD1C9199-BD2C-4864-9B39-D759DAFDA955"); //"LRFR2010"
                }
                else if (m_oCulvertData.Specification == SpecificationTypes.LRFD2013Interims)
                {
                    culvertalt.GetSpecEditionChoiceType(21703).SetCurrentTypeId(50102);
                    culvertalt.GetSpecEditionChoiceType(21704).SetCurrentTypeId(50102);
                    culvertalt.SetSpecEditionSysGuid(21703, "47E3EA0C-0775-442C-84B6-DC8E31B01A6B"); //"LRFD 2013 Interims"
                    culvertalt.SetSpecEditionSysGuid(21704, "DBD025C5-B5A6-4E9A-9C81-5E1E19CC19D0"); //"LRFR 2013 Interims"
                }
                else if (m_oCulvertData.Specification == SpecificationTypes.LRFD7thEdition)
                {
                    culvertalt.GetSpecEditionChoiceType(21703).SetCurrentTypeId(50102);
                    culvertalt.GetSpecEditionChoiceType(21704).SetCurrentTypeId(50102);
                    culvertalt.SetSpecEditionSysGuid(21703, "6E0A699B-A2E7-4C6E-B517-737F0D5B3BD2"); //"LRFD7thEdition"
                    culvertalt.SetSpecEditionSysGuid(21704, "C3D7B38A-3B6D-4A76-BB85-A0EE30AA0843"); //"LRFR7thEdition"
                }
                else if (m_oCulvertData.Specification == SpecificationTypes.LRFD8thEdition || m_oCulvertData.Specification == SpecificationTypes.LRFD9thEdition)
                {
                    culvertalt.GetSpecEditionChoiceType(21703).SetCurrentTypeId(50102);
                    culvertalt.GetSpecEditionChoiceType(21704).SetCurrentTypeId(50102);
                    culvertalt.SetSpecEditionSysGuid(21703, "0FDDEE99-A4CD-4354-8486-D8F4457A0537"); //"LRFD 8th Edition"
                    culvertalt.SetSpecEditionSysGuid(21704, "8D0781BB-A593-4537-9A1A-5093E83E03EB"); //"LRFR 8th Edition"
                }
                else
                {
                    culvertalt.GetSpecEditionChoiceType(21703).SetCurrentTypeId(50102);
                    culvertalt.GetSpecEditionChoiceType(21704).SetCurrentTypeId(50102);
                    culvertalt.SetSpecEditionSysGuid(21703, "FCF92862-3ADC-4C5C-8B34-95DE9D876663"); //"LRFD2010"
                    culvertalt.SetSpecEditionSysGuid(21704, "DD1C9199-BD2C-4864-9B39-D759DAFDA955"); //"LRFR2010"
                }

                if (m_oCulvertData.UseHaunchesInAnalysisModel)
                {
                    Abosys.IDoControlOptionValues convals;

                    convals = (Abosys.IDoControlOptionValues)culvertdef.GetLrfdControlOptionValues();
                    // 8 = Include Haunch StiffnesssFEM
                    bool boo = convals.MoveTo(8);
                    ControlOptionsSetValue(ref convals, true);
                    convals = (Abosys.IDoControlOptionValues)culvertdef.GetLrfrControlOptionValues();
                    boo = convals.MoveTo(8);
                    ControlOptionsSetValue(ref convals, true);
                    convals = (Abosys.IDoControlOptionValues)culvertdef.GetLfdControlOptionValues();
                    boo = convals.MoveTo(8);
                    ControlOptionsSetValue(ref convals, true);
                }


                if (m_oCulvertData.WallJointLocation == WallJointLocations.Top ||
                    m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom)
                {
                    culvertdef.GetFemMomReleaseTopWallInd().SetValue(true);
                }
                if (m_oCulvertData.WallJointLocation == WallJointLocations.Bottom ||
                    m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom)
                {
                    culvertdef.GetFemMomReleaseBotWallInd().SetValue(true);
                }

                culvertalt.GetSoilEhLoadFactorType().SetCurrentTypeId(50901);

                culvertalt.GetSoilEarthPressCoeffType().SetCurrentTypeId(51501);

                culvertalt.SsolmeVanDefId(lCellDef);

                /******************************************************************************************/
                int lCAlt;
                lCAlt = culvertalt.GetObjectId();
                culvert.SetCurrentCulvertAltId(lCAlt);
                culvert.SetAsBuiltCulvertAltId(lCAlt);

                /******************************************************************************************/
                ElreFen.IDoCulvertDefSegmentList culvertdefseglist = culvertdef.GsolmeVanDefSegmentList();
                ElreFen.IDoCulvertDefRcBoxSeg culvertdefboxseg = (ElreFen.IDoCulvertDefRcBoxSeg)culvertdefseglist.Add(51703);
                culvertdefboxseg.GetName().SetValue("Culvert Seg");
                culvertdefboxseg.SetSegmentConcreteId(lConc);
                if (m_oCulvertData.Units == UnitTypes.US)
                    culvertdefboxseg.GetSegmentLength().SetValue(m_oCulvertData.Length, (int)Abosys.LengthUnitType.Feet);
                else
                    culvertdefboxseg.GetSegmentLength().SetValue(m_oCulvertData.Length * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                double FillDepth = m_oCulvertData.FillDepth;
                if (m_oCulvertData.UseRangeOfFillDepths)
                    FillDepth = m_oCulvertData.MaxFillDepth;
                if (m_oCulvertData.Units == UnitTypes.US)
                {
                    culvertdefboxseg.GetDepthFillStartEdge().SetValue(FillDepth, (int)Abosys.LengthUnitType.Feet);
                    culvertdefboxseg.GetDepthFillEndEdge().SetValue(FillDepth, (int)Abosys.LengthUnitType.Feet);
                    culvertdefboxseg.GetWearingSurfaceUnitLoad().SetValue(m_oCulvertData.FutureWearingSurface * 1000, (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    culvertdefboxseg.GetWearingSurfaceThickness().SetValue(0, (int)Abosys.LengthUnitType.Inch);
                    culvertdefboxseg.GetLrfdLLSurchargeHeight().SetValue(m_oCulvertData.SurchargeDepth, (int)Abosys.LengthUnitType.Feet);
                    culvertdefboxseg.GetLfdLLSurchargeHeight().SetValue(m_oCulvertData.SurchargeDepth, (int)Abosys.LengthUnitType.Feet);
                    if (m_oCulvertData.IsThereInternalWater())
                        culvertdefboxseg.GetWaterHeight().SetValue(m_oCulvertData.ClearHeight, (int)Abosys.LengthUnitType.Feet);
                    else
                        culvertdefboxseg.GetWaterHeight().SetValue(0, (int)Abosys.LengthUnitType.Feet);
                }
                else
                {
                    culvertdefboxseg.GetDepthFillStartEdge().SetValue(FillDepth * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                    culvertdefboxseg.GetDepthFillEndEdge().SetValue(FillDepth * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                    culvertdefboxseg.GetWearingSurfaceUnitLoad().SetValue(m_oCulvertData.FutureWearingSurface * 1000 * m_oConvert.pcf_to_kgm3, (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    culvertdefboxseg.GetWearingSurfaceThickness().SetValue(0, (int)Abosys.LengthUnitType.Millimeter);
                    culvertdefboxseg.GetLrfdLLSurchargeHeight().SetValue(m_oCulvertData.SurchargeDepth * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                    culvertdefboxseg.GetLfdLLSurchargeHeight().SetValue(m_oCulvertData.SurchargeDepth * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                    if (m_oCulvertData.IsThereInternalWater())
                        culvertdefboxseg.GetWaterHeight().SetValue(m_oCulvertData.ClearHeight * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                    else
                        culvertdefboxseg.GetWaterHeight().SetValue(0, (int)Abosys.LengthUnitType.Meter);
                }
                int lUnitType;
                if (m_oCulvertData.Units == UnitTypes.US)
                    lUnitType = culvertdefboxseg.GetStdLiveLoadDistributionFactor().GetDefaultUnitId(10401);
                else
                    lUnitType = culvertdefboxseg.GetStdLiveLoadDistributionFactor().GetDefaultUnitId(10402);
                culvertdefboxseg.GetStdLiveLoadDistributionFactor().SetValue(1.75, lUnitType);
                culvertdefboxseg.GetLrfdLiveLoadDistributionFactor().SetValue(1.15, lUnitType);

                /******************************************************************************************/
                ElreFen.IDoCulvertDefRcboxSegCellSet cellset = culvertdefboxseg.GsolmeVanDefRcboxSegCellSet();
                for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                {
                    cellset.Add();
                    if (m_oCulvertData.Units == UnitTypes.US)
                    {
                        cellset.GetTopSlabThick().SetValue(m_oCulvertData.TopSlabThickness, (int)Abosys.LengthUnitType.Inch);
                        cellset.GetBottomSlabThick().SetValue(m_oCulvertData.BottomSlabThickness, (int)Abosys.LengthUnitType.Inch);
                    }
                    else
                    {
                        cellset.GetTopSlabThick().SetValue(m_oCulvertData.TopSlabThickness * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                        cellset.GetBottomSlabThick().SetValue(m_oCulvertData.BottomSlabThickness * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                    }
                }

                /******************************************************************************************/
                ElreFen.IDoCulvertDefRcboxSegWallSet wallset = culvertdefboxseg.GsolmeVanDefRcboxSegWallSet();
                wallset.Add();
                if (m_oCulvertData.Units == UnitTypes.US)
                    wallset.GetThick().SetValue(m_oCulvertData.ExteriorWallThickness, (int)Abosys.LengthUnitType.Inch);
                else
                    wallset.GetThick().SetValue(m_oCulvertData.ExteriorWallThickness * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                for (int i = 1; i < m_oCulvertData.NumberOfBoxes; i++)
                {
                    wallset.Add();
                    if (m_oCulvertData.Units == UnitTypes.US)
                        wallset.GetThick().SetValue(m_oCulvertData.InteriorWallThickness, (int)Abosys.LengthUnitType.Inch);
                    else
                        wallset.GetThick().SetValue(m_oCulvertData.InteriorWallThickness * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                }
                wallset.Add();
                if (m_oCulvertData.Units == UnitTypes.US)
                    wallset.GetThick().SetValue(m_oCulvertData.ExteriorWallThickness, (int)Abosys.LengthUnitType.Inch);
                else
                    wallset.GetThick().SetValue(m_oCulvertData.ExteriorWallThickness * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);


                ElreFen.IDoCulvertBarMarkDefList barmarklist = culvertdef.GsolmeVanBarMarkDefList();
                ElreFen.IDoCulvdefRcboxSegReinprofList reinproflist = culvertdefboxseg.GsolmeVanDefRcboxSegReinfProfList();


                if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    for (int nSchedIndex = 0; nSchedIndex < m_oCulvertData.BarSchedule.Quantity; nSchedIndex++)
                    {
                        CBarMark oBarMark = m_oCulvertData.BarSchedule.GetBarMark(nSchedIndex);
                        string strMark = oBarMark.Mark;

                        if (!(strMark.Contains("A") || strMark.Contains("B")))
                        {
                            // Skip it.
                            continue;
                        }

                        ElreFen.IDoCulvertBarMarkDef bardef = barmarklist.Add();
                        bardef.GetName().SetValue(strMark);
                        bardef.SetRebarId(ConvertBarSizeToRebarId(oBarMark.Size));
                        bardef.SetStlReinfId(lReinf);
                        if (oBarMark.Shape == BarShapeTypes.Straight)
                        {
                            bardef.GetBarShapeType().SetCurrentTypeId(52301); //straight bar
                            if (m_oCulvertData.Units == UnitTypes.US)
                                bardef.GetDimA().SetValue(oBarMark.Length, (int)Abosys.LengthUnitType.Inch);
                            else
                                bardef.GetDimA().SetValue(oBarMark.Length * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                        }
                        else if (oBarMark.Shape == BarShapeTypes.UShaped)
                        {
                            bardef.GetBarShapeType().SetCurrentTypeId(52304); //U shaped bar
                            bardef.GetDimA().SetValue(oBarMark.CenterLength, (int)Abosys.LengthUnitType.Inch);
                        }
                        else if (oBarMark.Shape == BarShapeTypes.LShaped)
                        {
                            bardef.GetBarShapeType().SetCurrentTypeId(52303); //L shaped bar
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                bardef.GetDimA().SetValue(oBarMark.VertLegLength, (int)Abosys.LengthUnitType.Inch);
                                bardef.GetDimB().SetValue(oBarMark.HorizLegLength, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                bardef.GetDimA().SetValue(oBarMark.VertLegLength * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                bardef.GetDimB().SetValue(oBarMark.HorizLegLength * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                        }
                        int nBarMarkId = bardef.GetObjectId();

                        if ((strMark.Contains("A1") || strMark.Contains("AE1")) && strMark.Count() > 3)
                        {
                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddTopSlabBotBars();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverInteriorTop, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetStartDist().SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverInteriorTop * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetStartDist().SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetMeasuredFromType().SetCurrentTypeId(50701); //measured from start edge of culvert segment
                            reinprof.GetCenteredInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedStartInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedEndInd().SetValue(((bool)(false)));
                        }
                        else if ((strMark.Contains("A2") || strMark.Contains("AE2")) && strMark.Count() > 3)
                        {
                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddBotSlabTopBars();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverInteriorBottom, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetStartDist().SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverInteriorBottom * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetStartDist().SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetMeasuredFromType().SetCurrentTypeId(50701); //measured from start edge of culvert segment
                            reinprof.GetCenteredInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedStartInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedEndInd().SetValue(((bool)(false)));
                        }
                        else if ((strMark.Contains("A3") || strMark.Contains("AE3")) && strMark.Count() > 3)
                        {
                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddTopSlabTopBars();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorTopSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetStartDist().SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorTopSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetStartDist().SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetMeasuredFromType().SetCurrentTypeId(50701); //measured from start edge of culvert segment
                            reinprof.GetCenteredInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedStartInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedEndInd().SetValue(((bool)(false)));
                        }
                        else if ((strMark.Contains("A4") || strMark.Contains("AE4")) && strMark.Count() > 3)
                        {
                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddBotSlabBotBars();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorBottomSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetStartDist().SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorBottomSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetStartDist().SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetMeasuredFromType().SetCurrentTypeId(50701); //measured from start edge of culvert segment
                            reinprof.GetCenteredInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedStartInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedEndInd().SetValue(((bool)(false)));
                        }
                        else if ((strMark == "A1" || strMark == "AE1") && (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar))
                        {
                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddCorner();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorTopSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorTopSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetBarMarkLocationType().SetCurrentTypeId(51103); //cell 1 bar mark exterior
                            reinprof.GetCellWallNumber().SetValue(1);
                            reinprof.GetFullyDevelopedVertInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedHorzInd().SetValue(((bool)(false)));

                            reinprof = reinproflist.AddCorner();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorTopSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorTopSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetBarMarkLocationType().SetCurrentTypeId(51101); //last cell bar mark exterior
                            reinprof.GetCellWallNumber().SetValue(m_oCulvertData.NumberOfBoxes + 1);
                            reinprof.GetFullyDevelopedVertInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedHorzInd().SetValue(((bool)(false)));
                        }
                        else if ((strMark == "A2" || strMark == "AE2") && (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar))
                        {
                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddCorner();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorTopSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorTopSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetBarMarkLocationType().SetCurrentTypeId(51104); //cell 1 bar mark interior
                            reinprof.GetCellWallNumber().SetValue(1);
                            reinprof.GetFullyDevelopedVertInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedHorzInd().SetValue(((bool)(false)));

                            reinprof = reinproflist.AddCorner();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorTopSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetSlabClearCover().SetValue(m_oCulvertData.CoverExteriorTopSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetBarMarkLocationType().SetCurrentTypeId(51102); //last cell bar mark interior
                            reinprof.GetCellWallNumber().SetValue(m_oCulvertData.NumberOfBoxes + 1);
                            reinprof.GetFullyDevelopedVertInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedHorzInd().SetValue(((bool)(false)));
                        }
                        else if (strMark == "B1" || strMark == "BE1")
                        {
                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetStartDist().SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetStartDist().SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetBarMarkLocationType().SetCurrentTypeId(51110); //cell 1 bar mark exterior
                            reinprof.GetCellWallNumber().SetValue(1);
                            reinprof.GetMeasuredFromType().SetCurrentTypeId(50701); //measured from start edge of culvert segment
                            reinprof.GetCenteredInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedStartInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedEndInd().SetValue(((bool)(false)));

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetStartDist().SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetStartDist().SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetBarMarkLocationType().SetCurrentTypeId(51109); //last cell bar mark exterior
                            reinprof.GetCellWallNumber().SetValue(m_oCulvertData.NumberOfBoxes + 1);
                            reinprof.GetMeasuredFromType().SetCurrentTypeId(50701); //measured from start edge of culvert segment
                            reinprof.GetCenteredInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedStartInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedEndInd().SetValue(((bool)(false)));
                        }
                        else if (strMark == "B2" || strMark == "BE2")
                        {
                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetStartDist().SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetStartDist().SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetBarMarkLocationType().SetCurrentTypeId(51109); //cell 1 bar mark exterior
                            reinprof.GetCellWallNumber().SetValue(1);
                            reinprof.GetMeasuredFromType().SetCurrentTypeId(50701); //measured from start edge of culvert segment
                            reinprof.GetCenteredInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedStartInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedEndInd().SetValue(((bool)(false)));

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.GetStartDist().SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.GetStartDist().SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.GetBarMarkLocationType().SetCurrentTypeId(51110); //last cell bar mark exterior
                            reinprof.GetCellWallNumber().SetValue(m_oCulvertData.NumberOfBoxes + 1);
                            reinprof.GetMeasuredFromType().SetCurrentTypeId(50701); //measured from start edge of culvert segment
                            reinprof.GetCenteredInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedStartInd().SetValue(((bool)(false)));
                            reinprof.GetFullyDevelopedEndInd().SetValue(((bool)(false)));
                        }
                        else if (strMark == "B3" || strMark == "BE3")
                        {
                            for (int nCells = 0; nCells < m_oCulvertData.NumberOfBoxes - 1; nCells++)
                            {
                                ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId);
                                if (m_oCulvertData.Units == UnitTypes.US)
                                {
                                    reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverInterior, (int)Abosys.LengthUnitType.Inch);
                                    reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                    reinprof.GetStartDist().SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                                }
                                else
                                {
                                    reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverInterior * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                    reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                    reinprof.GetStartDist().SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                }
                                reinprof.GetBarMarkLocationType().SetCurrentTypeId(51109); //cell 1 bar mark exterior
                                reinprof.GetCellWallNumber().SetValue(nCells + 2);
                                reinprof.GetMeasuredFromType().SetCurrentTypeId(50701); //measured from start edge of culvert segment
                                reinprof.GetCenteredInd().SetValue(((bool)(false)));
                                reinprof.GetFullyDevelopedStartInd().SetValue(((bool)(false)));
                                reinprof.GetFullyDevelopedEndInd().SetValue(((bool)(false)));

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId);
                                if (m_oCulvertData.Units == UnitTypes.US)
                                {
                                    reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverInterior, (int)Abosys.LengthUnitType.Inch);
                                    reinprof.GetBarSpacing().SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                    reinprof.GetStartDist().SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                                }
                                else
                                {
                                    reinprof.GetWallClearCover().SetValue(m_oCulvertData.CoverInterior * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                    reinprof.GetBarSpacing().SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                    reinprof.GetStartDist().SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                }
                                reinprof.GetBarMarkLocationType().SetCurrentTypeId(51110); //last cell bar mark exterior
                                reinprof.GetCellWallNumber().SetValue(nCells + 2);
                                reinprof.GetMeasuredFromType().SetCurrentTypeId(50701); //measured from start edge of culvert segment
                                reinprof.GetCenteredInd().SetValue(((bool)(false)));
                                reinprof.GetFullyDevelopedStartInd().SetValue(((bool)(false)));
                                reinprof.GetFullyDevelopedEndInd().SetValue(((bool)(false)));
                            }
                        }
                    }
                }
                else if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                {
                    if (m_oCulvertData.SheetCountInt == Mesh.SheetCount.Single)
                    {
                        if (m_oCulvertData.LapLocInt == Mesh.LapLoc.Middle)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_int_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A100" || currSheetZone.Mark == "AE100")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_v = barmarklist.Add();
                            int nBarMarkId = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_v, "A100V", sheetZone_int_wall.VLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, lReinf);

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_h = barmarklist.Add();
                            int nBarMarkId2 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_h, "A100H", sheetZone_int_wall.HLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, lReinf);

                            for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                            {
                                //Exterior walls
                                ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_int_wall.VLegLenth, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_int_wall.VLegLenth, false, i + 2);

                                //Horizontal bars
                                reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_int_wall.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearSpan * 6 - m_oCulvertData.CoverExteriorWalls + sheetZone_int_wall.HLegLenth, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_int_wall.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearSpan * 6 - m_oCulvertData.CoverExteriorWalls + sheetZone_int_wall.HLegLenth, i + 1, false);
                            }
                        }
                        else if (m_oCulvertData.LapLocInt == Mesh.LapLoc.Corner)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_int_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A100" || currSheetZone.Mark == "AE100")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_v = barmarklist.Add();
                            int nBarMarkId = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_v, "A100", sheetZone_int_wall.HLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, lReinf);
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_top_slab = sheetZone_int_wall;

                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A200" || currSheetZone.Mark == "AE200")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_h = barmarklist.Add();
                            int nBarMarkId2 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_h, "A200", sheetZone_int_wall.HLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, lReinf);
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_bot_slab = sheetZone_int_wall;

                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B1" || currSheetZone.Mark == "BE1")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_intwall = barmarklist.Add();
                            int nBarMarkId3 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_intwall, "B1", sheetZone_int_wall.VLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, lReinf);

                            for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                            {
                                //Horizontal bars
                                ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDefId(nBarMarkId);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_top_slab.Spacing, sheetZone_top_slab.HLegLenth / 2.0, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_bot_slab.Spacing, sheetZone_bot_slab.HLegLenth / 2.0, i + 1, false);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId3);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_int_wall.VLegLenth, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId3);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_int_wall.VLegLenth, false, i + 2);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId3);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId3);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, false, i + 2);
                            }
                        }
                    }
                    else if (m_oCulvertData.SheetCountInt == Mesh.SheetCount.Double)
                    {
                        if (m_oCulvertData.LapLocInt == Mesh.LapLoc.Middle)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_West = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A100" || currSheetZone.Mark == "AE100")
                                    sheetZone_West = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark = barmarklist.Add();
                            int nBarMarkId = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A100", sheetZone_West.Length, sheetZone_West.Size, sheetZone_West.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_East = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A200" || currSheetZone.Mark == "AE200")
                                    sheetZone_East = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark2 = barmarklist.Add();
                            int nBarMarkId2 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A200", sheetZone_East.Length, sheetZone_East.Size, sheetZone_East.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_int_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B1" || currSheetZone.Mark == "BE1")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_intwall = barmarklist.Add();
                            int nBarMarkId3 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_intwall, "B1V", sheetZone_int_wall.VLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, lReinf);

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_intwall2 = barmarklist.Add();
                            int nBarMarkId4 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_intwall2, "B1H", sheetZone_int_wall.HLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, lReinf);

                            for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                            {
                                ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDefId(nBarMarkId);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_West.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_East.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId3);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId3);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, false, i + 2);

                                reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDefId(nBarMarkId4);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_West.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDefId(nBarMarkId4);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_West.Spacing, -m_oCulvertData.ClearSpan * 6 - m_oCulvertData.CoverExteriorWalls + sheetZone_West.HLegLenth, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDefId(nBarMarkId4);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_West.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDefId(nBarMarkId4);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_West.Spacing, -m_oCulvertData.ClearSpan * 6 - m_oCulvertData.CoverExteriorWalls + sheetZone_West.HLegLenth, i + 1, false);
                            }
                        }
                        else if (m_oCulvertData.LapLocInt == Mesh.LapLoc.Corner)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_West = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A100" || currSheetZone.Mark == "AE100")
                                    sheetZone_West = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark = barmarklist.Add();
                            int nBarMarkId = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A100", sheetZone_West.HLegLenth, sheetZone_West.Size, sheetZone_West.Spacing, lReinf);

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_v = barmarklist.Add();
                            int nBarMarkId2 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_v, "A100V", sheetZone_West.VLegLenth, sheetZone_West.Size, sheetZone_West.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_East = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A200" || currSheetZone.Mark == "AE200")
                                    sheetZone_East = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark2 = barmarklist.Add();
                            int nBarMarkId3 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A200", sheetZone_East.HLegLenth, sheetZone_East.Size, sheetZone_East.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_int_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B1" || currSheetZone.Mark == "BE1")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_intwall = barmarklist.Add();
                            int nBarMarkId4 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_intwall, "B1", sheetZone_int_wall.Length, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, lReinf);

                            for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                            {
                                ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDefId(nBarMarkId);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_West.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDefId(nBarMarkId3);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_East.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId4);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId4);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, false, i + 2);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_West.VLegLenth, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_West.VLegLenth, false, i + 2);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, false, i + 2);
                            }
                        }
                        else if (m_oCulvertData.LapLocInt == Mesh.LapLoc.None)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_West = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A100" || currSheetZone.Mark == "AE100")
                                    sheetZone_West = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark = barmarklist.Add();
                            int nBarMarkId = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A100", sheetZone_West.Length, sheetZone_West.Size, sheetZone_West.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_East = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A200" || currSheetZone.Mark == "AE200")
                                    sheetZone_East = currSheetZone;
                            }

                            mesh_bar_mark = barmarklist.Add();
                            int nBarMarkId2 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A200", sheetZone_East.Length, sheetZone_East.Size, sheetZone_East.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_int_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B1" || currSheetZone.Mark == "BE1")
                                    sheetZone_int_wall = currSheetZone;
                            }
                            mesh_bar_mark = barmarklist.Add();
                            int nBarMarkId3 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "B1", sheetZone_int_wall.Length, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, lReinf);

                            for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                            {
                                ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDefId(nBarMarkId);
                                double mesh_cc = ((m_oCulvertData.ClearSpan * 12 - sheetZone_West.Length) / 2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_West.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls - mesh_cc, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDefId(nBarMarkId2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_East.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls - mesh_cc, i + 1, false);

                                mesh_cc = ((m_oCulvertData.ClearHeight * 12 - sheetZone_int_wall.Length) / 2);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId3);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop - mesh_cc, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDefId(nBarMarkId3);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop - mesh_cc, false, i + 2);
                            }
                        }
                    }


                    double dBotThickness;
                    double dTopThickness;
                    double dExtWallThickness;
                    double dIntWallThickness;

                    dBotThickness = ((float)(m_oCulvertAnalysis.gv.AnalysisModel.rCalcBotThick) / (12.0f));
                    dTopThickness = ((float)(m_oCulvertAnalysis.gv.AnalysisModel.rCalcTopThick) / (12.0f));
                    dExtWallThickness = ((float)(m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick) / (12.0f));
                    dIntWallThickness = ((float)(m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick) / (12.0f));
                    double dCulvertOutsideWidth = ((m_oCulvertData.NumberOfBoxes * m_oCulvertData.ClearSpan) + ((m_oCulvertData.NumberOfBoxes - 1) * dIntWallThickness) + (2 * dExtWallThickness));
                    double dCulvertOutsideHeight = m_oCulvertData.ClearHeight + dBotThickness + dTopThickness;

                    if (m_oCulvertData.SheetCountExt == Mesh.SheetCount.Single)
                    {
                        if (m_oCulvertData.LapLocExt == Mesh.LapLoc.Middle)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_extt_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A300" || currSheetZone.Mark == "AE300")
                                    sheetZone_extt_wall = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark = barmarklist.Add();
                            int nBarMarkId = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A300V", sheetZone_extt_wall.VLegLenth, sheetZone_extt_wall.Size, sheetZone_extt_wall.Spacing, lReinf);

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark2 = barmarklist.Add();
                            int nBarMarkId2 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A300H", sheetZone_extt_wall.HLegLenth, sheetZone_extt_wall.Size, sheetZone_extt_wall.Spacing, lReinf);


                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_extt_wall.VLegLenth, false, 1);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_extt_wall.VLegLenth, true, m_oCulvertData.NumberOfBoxes + 1);


                            //Exterior top slab
                            reinprof = reinproflist.AddTopSlabTopBars();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_extt_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddTopSlabTopBars();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_extt_wall.Spacing, -dCulvertOutsideWidth * 6 + m_oCulvertData.CoverExteriorWalls + sheetZone_extt_wall.HLegLenth, 1, true);


                            //Bottom slab
                            reinprof = reinproflist.AddBotSlabBotBars();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_extt_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_extt_wall.Spacing, -dCulvertOutsideWidth * 6 + m_oCulvertData.CoverExteriorWalls + sheetZone_extt_wall.HLegLenth, 1, true);

                        }
                        else if (m_oCulvertData.LapLocExt == Mesh.LapLoc.Corner)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_extt_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A300" || currSheetZone.Mark == "AE300")
                                    sheetZone_extt_wall = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark = barmarklist.Add();
                            int nBarMarkId = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A300", sheetZone_extt_wall.HLegLenth, sheetZone_extt_wall.Size, sheetZone_extt_wall.Spacing, lReinf);

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark2 = barmarklist.Add();
                            int nBarMarkId2 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A300V", sheetZone_extt_wall.VLegLenth, sheetZone_extt_wall.Size, sheetZone_extt_wall.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_bot_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A400" || currSheetZone.Mark == "AE400")
                                    sheetZone_bot_wall = currSheetZone;
                            }
                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark3 = barmarklist.Add();
                            int nBarMarkId3 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark3, "A400", sheetZone_bot_wall.HLegLenth, sheetZone_bot_wall.Size, sheetZone_bot_wall.Spacing, lReinf);

                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddTopSlabTopBars();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_extt_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars();
                            reinprof.SetBarMarkDefId(nBarMarkId3);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_bot_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_extt_wall.VLegLenth, false, 1);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_extt_wall.VLegLenth, true, m_oCulvertData.NumberOfBoxes + 1);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, false, 1);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, true, m_oCulvertData.NumberOfBoxes + 1);
                        }
                    }
                    else if (m_oCulvertData.SheetCountExt == Mesh.SheetCount.Double)
                    {
                        if (m_oCulvertData.LapLocExt == Mesh.LapLoc.Middle)
                        {
                            //Top sheet - left cell
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_West = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A300" || currSheetZone.Mark == "AE300")
                                    sheetZone_West = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark = barmarklist.Add();
                            int nBarMarkId = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A300", sheetZone_West.Length, sheetZone_West.Size, sheetZone_West.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_East = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A400" || currSheetZone.Mark == "AE400")
                                    sheetZone_East = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark2 = barmarklist.Add();
                            int nBarMarkId2 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A400", sheetZone_East.Length, sheetZone_East.Size, sheetZone_East.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_ext_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B2" || currSheetZone.Mark == "BE2")
                                    sheetZone_ext_wall = currSheetZone;
                            }
                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_extwall = barmarklist.Add();
                            int nBarMarkId3 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_extwall, "B2V", sheetZone_ext_wall.VLegLenth, sheetZone_ext_wall.Size, sheetZone_ext_wall.Spacing, lReinf);

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_extwall2 = barmarklist.Add();
                            int nBarMarkId4 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_extwall2, "B2H", sheetZone_ext_wall.HLegLenth, sheetZone_ext_wall.Size, sheetZone_ext_wall.Spacing, lReinf);

                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddTopSlabTopBars();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_West.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_East.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId3);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_ext_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, false, 1);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId3);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_ext_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, true, m_oCulvertData.NumberOfBoxes + 1);

                            reinprof = reinproflist.AddTopSlabTopBars();
                            reinprof.SetBarMarkDefId(nBarMarkId4);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_ext_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddTopSlabTopBars();
                            reinprof.SetBarMarkDefId(nBarMarkId4);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_ext_wall.Spacing, -dCulvertOutsideWidth * 6 + m_oCulvertData.CoverExteriorWalls + sheetZone_ext_wall.HLegLenth, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars();
                            reinprof.SetBarMarkDefId(nBarMarkId4);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_ext_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars();
                            reinprof.SetBarMarkDefId(nBarMarkId4);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_ext_wall.Spacing, -dCulvertOutsideWidth * 6 + m_oCulvertData.CoverExteriorWalls + sheetZone_ext_wall.HLegLenth, 1, true);

                        }
                        else if (m_oCulvertData.LapLocExt == Mesh.LapLoc.Corner)
                        {
                            //Ext wall - LHS and Top sheet - left cell
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_West = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A300" || currSheetZone.Mark == "AE300")
                                    sheetZone_West = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark = barmarklist.Add();
                            int nBarMarkId = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A300H", sheetZone_West.HLegLenth, sheetZone_West.Size, sheetZone_West.Spacing, lReinf);

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark2 = barmarklist.Add();
                            int nBarMarkId2 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A300V", sheetZone_West.VLegLenth, sheetZone_West.Size, sheetZone_West.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_East = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A400" || currSheetZone.Mark == "AE400")
                                    sheetZone_East = currSheetZone;
                            }

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark3 = barmarklist.Add();
                            int nBarMarkId3 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark3, "A400H", sheetZone_East.HLegLenth, sheetZone_East.Size, sheetZone_East.Spacing, lReinf);

                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark4 = barmarklist.Add();
                            int nBarMarkId4 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark4, "A400V", sheetZone_East.VLegLenth, sheetZone_East.Size, sheetZone_East.Spacing, lReinf);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_ext_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B2" || currSheetZone.Mark == "BE2")
                                    sheetZone_ext_wall = currSheetZone;
                            }
                            ElreFen.IDoCulvertBarMarkDef mesh_bar_mark_extwall = barmarklist.Add();
                            int nBarMarkId5 = BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_extwall, "B2", sheetZone_ext_wall.Length, sheetZone_ext_wall.Size, sheetZone_ext_wall.Spacing, lReinf);

                            ElreFen.IDoCulvdefRcboxSegReinprof reinprof = reinproflist.AddTopSlabTopBars();
                            reinprof.SetBarMarkDefId(nBarMarkId);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_West.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars();
                            reinprof.SetBarMarkDefId(nBarMarkId3);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_East.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId5);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_ext_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, false, 1);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId5);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_ext_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, true, m_oCulvertData.NumberOfBoxes + 1);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_West.VLegLenth, false, 1);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId2);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_West.VLegLenth, true, m_oCulvertData.NumberOfBoxes + 1);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId4);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_East.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, false, 1);

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDefId(nBarMarkId4);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_East.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, true, m_oCulvertData.NumberOfBoxes + 1);

                        }

                    }
                }

                /******************************************************************************************/
                bool boo2 = dobridge.Save();
                if (boo2)
                    MessageBox.Show("Save successful.");
                else
                    MessageBox.Show("Save failed.");


                Cursor = Cursors.Default;
            }
            else if (bRes_AW)
            {
                // Wire up an error event.
                BELNETEC.BrDR.Sys.Error.SysError.ErrorEvent += new EventHandler<BELNETEC.BrDR.Sys.Error.SysErrorEventArgs>(SysError_ErrorEvent);

                // Retrieve the bridge manager.
                BELNETEC.BrDR.Domain.Manager.BaseManagers.DoBridgeManager dobridgemgr = BELNETEC.BrDR.Domain.Manager.BRIDGEWare.GetManager<BELNETEC.BrDR.Domain.Manager.BaseManagers.DoBridgeManager>();

                // Create the bridge object.
                BELNETEC.BrDR.Domain.Bridge.DoBridge dobridge = dobridgemgr.Create();

                // Retrieve the bridge properties
                BELNETEC.BrDR.Sys.Data.BrString sAgencyCode = dobridge.AgencyCode;
                BELNETEC.BrDR.Sys.Data.BrString sStructNum = dobridge.StructNum;
                BELNETEC.BrDR.Sys.Data.BrString sName = dobridge.Name;
                BELNETEC.BrDR.Sys.Data.BrType btUnits = dobridge.BridgeUnitsType;
                BELNETEC.BrDR.Sys.Data.BrType btImpactFactor = dobridge.ImpactFactorType;

                sAgencyCode.SetValue(m_oCulvertData.CulvertName);
                sStructNum.SetValue(m_oCulvertData.CulvertName);
                sName.SetValue(m_oCulvertData.CulvertName);
                if (m_oCulvertData.Units == UnitTypes.US)
                    btUnits.SetValue(10401);
                else
                    btUnits.SetValue(10402);
                btImpactFactor.SetDefault();



                /******************************************************************************************/
                // Culvert Struct Def //
                BELNETEC.BrDR.Domain.Bridge.DoStructDefList struct_def_list = dobridge.StructDefList;
                BELNETEC.BrDR.Domain.Bridge.DoCulvertStructDef culvert = struct_def_list.Add<BELNETEC.BrDR.Domain.Bridge.DoCulvertStructDef>();
                BELNETEC.BrDR.Sys.Data.BrString sDefName = (culvert as BELNETEC.BrDR.Domain.Bridge.DoStructDef).Name;
                BELNETEC.BrDR.Sys.Data.BrType StructUnits = (culvert as BELNETEC.BrDR.Domain.Bridge.DoStructDef).StructDefUnitsType;

                sDefName.SetValue("Culvert Def");
                if (m_oCulvertData.Units == UnitTypes.US)
                    StructUnits.SetValue(10401);
                else
                    StructUnits.SetValue(10402);

                culvert.SkewAngle.SetValue(m_oCulvertData.CulvertSkewAngle, (int)Abosys.AngleUnitType.Degree);
                culvert.LeftOpeningRotation.SetValue(m_oCulvertData.LeftEndSkewAngle, (int)Abosys.AngleUnitType.Degree);
                culvert.RightOpeningRotation.SetValue(m_oCulvertData.RightEndSkewAngle, (int)Abosys.AngleUnitType.Degree);
                if (m_oCulvertData.Units == UnitTypes.US)
                    culvert.BoxLenStructDefRefLen.SetValue(m_oCulvertData.Length, (int)Abosys.LengthUnitType.Feet);
                else
                    culvert.BoxLenStructDefRefLen.SetValue(m_oCulvertData.Length * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);

                BELNETEC.BrDR.Domain.Bridge.DoCulvertAltList culvertaltlist = culvert.CulvertAltList;
                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefList culvertdeflist2 = culvert.CulvertDefList;

                BELNETEC.BrDR.Domain.Bridge.DoReinforcedConcreteBoxCulvertDef culvertdef = culvertdeflist2.Add<BELNETEC.BrDR.Domain.Bridge.DoReinforcedConcreteBoxCulvertDef>();

                if (m_oCulvertData.Units == UnitTypes.US)
                    culvertdef.CellHeight.SetValue(m_oCulvertData.ClearHeight, (int)Abosys.LengthUnitType.Feet);
                else
                    culvertdef.CellHeight.SetValue(m_oCulvertData.ClearHeight * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);

                if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    culvertdef.HasBottomSlabInd.SetValue(true);
                else
                    culvertdef.HasBottomSlabInd.SetValue(false);

                if ((m_oCulvertData.BottomHaunchX > 0) || (m_oCulvertData.BottomHaunchY > 0) ||
                    (m_oCulvertData.TopHaunchX > 0) || (m_oCulvertData.TopHaunchY > 0))
                {
                    culvertdef.HasHaunchInd.SetValue(true);
                    if (m_oCulvertData.Units == UnitTypes.US)
                    {
                        culvertdef.TopHaunchWidth.SetValue(m_oCulvertData.TopHaunchX, (int)Abosys.LengthUnitType.Inch);
                        culvertdef.TopHaunchDepth.SetValue(m_oCulvertData.TopHaunchY, (int)Abosys.LengthUnitType.Inch);
                        culvertdef.BottomHaunchWidth.SetValue(m_oCulvertData.BottomHaunchX, (int)Abosys.LengthUnitType.Inch);
                        culvertdef.BottomHaunchDepth.SetValue(m_oCulvertData.BottomHaunchY, (int)Abosys.LengthUnitType.Inch);
                    }
                    else
                    {
                        culvertdef.TopHaunchWidth.SetValue(m_oCulvertData.TopHaunchX * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                        culvertdef.TopHaunchDepth.SetValue(m_oCulvertData.TopHaunchY * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                        culvertdef.BottomHaunchWidth.SetValue(m_oCulvertData.BottomHaunchX * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                        culvertdef.BottomHaunchDepth.SetValue(m_oCulvertData.BottomHaunchY * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                    }
                }

                BELNETEC.BrDR.Domain.Bridge.DoReinforcedConcreteBoxCulvertDefCellList cellset1 = culvertdef.ReinforcedConcreteBoxCulvertDefCellList;
                for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                {
                    BELNETEC.BrDR.Domain.Bridge.DoReinforcedConcreteBoxCulvertDefCell cell = cellset1.Add();
                    if (m_oCulvertData.Units == UnitTypes.US)
                        cell.CellWidth.SetValue(m_oCulvertData.ClearSpan, (int)Abosys.LengthUnitType.Feet);
                    else
                        cell.CellWidth.SetValue(m_oCulvertData.ClearSpan * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                }

                /******************************************************************************************/
                // Matl's Default //
                BELNETEC.BrDR.Domain.Bridge.DoConcreteMaterialList concretelist = dobridge.ConcreteMaterialList;
                BELNETEC.BrDR.Domain.Bridge.DoSteelReinforcementMaterialList steelreinflist = dobridge.SteelReinforcementMaterialList;
                BELNETEC.BrDR.Domain.Bridge.DoSoilMaterialList soillist = dobridge.SoilMaterialList;

                // Concrete Material Object
                BELNETEC.BrDR.Domain.Bridge.DoConcreteMaterial concrete = concretelist.Add();
                if (m_oCulvertData.Units == UnitTypes.US)
                    concrete.SiOrUsType.SetValue(10401);
                else
                    concrete.SiOrUsType.SetValue(10402);
                concrete.Name.SetValue("Culvert Concrete");
                if (m_oCulvertData.ConcreteType == ConcreteTypes.NormalWeight)
                    concrete.CompositionType.SetValue(34601);
                else if (m_oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
                    concrete.CompositionType.SetValue(34602);
                else if (m_oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
                    concrete.CompositionType.SetValue(34603);
                concrete.Description.SetValue("Culvert Concrete");
                double conc_strength = m_oCulvertData.ConcreteStrength_Bot;
                double conc_elasticity = m_oCulvertData.ConcreteElasticity_Bot;
                double conc_density = m_oCulvertData.ConcreteDensity_Bot;
                if (m_oCulvertData.WallJointLocation != WallJointLocations.None)
                {
                    if (m_oCulvertData.ConcreteStrength_Top < conc_strength) conc_strength = m_oCulvertData.ConcreteStrength_Top;
                    if (m_oCulvertData.ConcreteElasticity_Top < conc_elasticity) conc_elasticity = m_oCulvertData.ConcreteElasticity_Top;
                    if (m_oCulvertData.ConcreteDensity_Top < conc_density) conc_density = m_oCulvertData.ConcreteDensity_Top;
                }
                if (m_oCulvertData.Units == UnitTypes.US)
                {
                    concrete.CompStrength28.SetValue(conc_strength, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.InitialCompressiveStrength.SetValue(conc_strength, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.StandardModulusOfElasticity.SetValue(conc_elasticity, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.LRFDModulusOfElasticity.SetValue(conc_elasticity, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.StandardInitialModulusOfElasticity.SetValue(conc_elasticity, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.LRFDInitialModulusOfElasticity.SetValue(conc_elasticity, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.CoeffOfThermalExpansion.SetValue(6e-6, (int)Abosys.PerUnitConversionType.PerDegreeFahrenheit);
                    concrete.DensityForDL.SetValue(conc_density, (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    concrete.DensityForModulus.SetValue(conc_density, (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    concrete.PoissonsRatio.SetValue(0.2, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                    concrete.ModulusOfRupture.SetValue(0.449, (int)Abosys.StressUnitType.KipPerSquareInch);
                    concrete.ShearFactor.SetValue(1, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                }
                else
                {
                    concrete.CompStrength28.SetValue((conc_strength * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.InitialCompressiveStrength.SetValue((conc_strength * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.StandardModulusOfElasticity.SetValue((conc_elasticity * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.LRFDModulusOfElasticity.SetValue((conc_elasticity * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.StandardInitialModulusOfElasticity.SetValue((conc_elasticity * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.LRFDInitialModulusOfElasticity.SetValue((conc_elasticity * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.CoeffOfThermalExpansion.SetValue(6e-6, (int)Abosys.PerUnitConversionType.PerDegreeCelcius);
                    concrete.DensityForDL.SetValue((conc_density * m_oConvert.kcf_to_kgm3), (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    concrete.DensityForModulus.SetValue((conc_density * m_oConvert.kcf_to_kgm3), (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    concrete.PoissonsRatio.SetValue(0.2, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                    concrete.ModulusOfRupture.SetValue((0.449 * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    concrete.ShearFactor.SetValue(1, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                }

                // Steel Reinforcement Material Object
                BELNETEC.BrDR.Domain.Bridge.DoSteelReinforcementMaterial steelreinf = steelreinflist.Add();
                steelreinf.Name.SetValue("Culvert Steel");
                if (m_oCulvertData.EpoxyType == BarEpoxyTypes.None)
                    steelreinf.ReinforcingBarType.SetValue(28501);
                else
                    steelreinf.ReinforcingBarType.SetValue(28502);
                steelreinf.Description.SetValue("Culvert Steel");
                if (m_oCulvertData.Units == UnitTypes.US)
                {
                    steelreinf.SiOrUsType.SetValue(10401);
                    steelreinf.YieldStrength.SetValue(m_oCulvertData.SteelYield, (int)Abosys.StressUnitType.KipPerSquareInch);
                    steelreinf.ModulusOfElasticity.SetValue(m_oCulvertData.SteelElasticity, (int)Abosys.StressUnitType.KipPerSquareInch);
                    steelreinf.UltimateStrength.SetValue(90.0, (int)Abosys.StressUnitType.KipPerSquareInch);
                }
                else
                {
                    steelreinf.SiOrUsType.SetValue(10402);
                    steelreinf.YieldStrength.SetValue((m_oCulvertData.SteelYield * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    steelreinf.ModulusOfElasticity.SetValue((m_oCulvertData.SteelElasticity * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                    steelreinf.UltimateStrength.SetValue((90.0 * m_oConvert.ksi_to_mpa), (int)Abosys.StressUnitType.Megapascal);
                }

                // Soil Material Object
                BELNETEC.BrDR.Domain.Bridge.DoSoilMaterial soil = soillist.Add();
                soil.Name.SetValue("Culvert Soil");
                soil.Description.SetValue("Culvert Soil");
                if (m_oCulvertData.Units == UnitTypes.US)
                {
                    soil.SiOrUsType.SetValue(10401);
                    soil.SoilUnitLoad.SetValue((m_oCulvertData.SoilDensity * 1000), (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    soil.SaturatedSoilUnitLoad.SetValue((m_oCulvertData.SoilDensity * 1000), (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    soil.LfdMaxLateralSoilPressure.SetValue(m_oCulvertData.SoilEquivalentFluidPressureMax, (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    soil.LfdMinLateralSoilPressure.SetValue(m_oCulvertData.SoilEquivalentFluidPressureMin, (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                }
                else
                {
                    soil.SiOrUsType.SetValue(10402);
                    soil.SoilUnitLoad.SetValue((m_oCulvertData.SoilDensity * 1000) * m_oConvert.pcf_to_kgm3, (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    soil.SaturatedSoilUnitLoad.SetValue((m_oCulvertData.SoilDensity * 1000) * m_oConvert.pcf_to_kgm3, (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    soil.LfdMaxLateralSoilPressure.SetValue(m_oCulvertData.SoilEquivalentFluidPressureMax * m_oConvert.pcf_to_kgm3, (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                    soil.LfdMinLateralSoilPressure.SetValue(m_oCulvertData.SoilEquivalentFluidPressureMin * m_oConvert.pcf_to_kgm3, (int)Abosys.DensityUnitType.KilogramPerCubicMeter);
                }
                soil.LrfdLrfrAtRestLateralEarthPressCoeff.SetValue((m_oCulvertData.SoilEquivalentFluidPressureMin / m_oCulvertData.SoilEquivalentFluidPressureMax), (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                soil.LrfdLrfrActiveLateralEarthPressCoeff.SetValue(0.33, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                soil.LrfdLrfrPassiveLateralEarthPressCoeff.SetValue(3.0, (int)Abosys.PerUnitConversionType.PerUnitOfLength);

                // Set up default materials
                (culvert as BELNETEC.BrDR.Domain.Bridge.DoCulvertStructDef).SetDefaultConcrete(concrete);
                (culvert as BELNETEC.BrDR.Domain.Bridge.DoCulvertStructDef).SetDefaultSteelReinforcement(steelreinf);
                (culvert as BELNETEC.BrDR.Domain.Bridge.DoCulvertStructDef).SetSoil(soil);

                /******************************************************************************************/
                BELNETEC.BrDR.Domain.Bridge.DoCulvertAlt culvertalt = culvertaltlist.Add();

                culvertalt.Name.SetValue("Culvert Alt");
                if (m_oCulvertData.Units == UnitTypes.US)
                    culvertalt.BridgeUnitsType.SetValue(10401);
                else
                    culvertalt.BridgeUnitsType.SetValue(10402);
                culvertalt.Description.SetValue("Reinforced concrete culvert");
                if (m_oCulvertData.CulvertType == CulvertTypes.Precast)
                    culvertalt.ConstructionType.SetValue(20701);
                else
                    culvertalt.ConstructionType.SetValue(20702);
                culvertalt.TopSlabExteriorExposureFactor.SetValue(m_oCulvertData.ExposureFactor, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                culvertalt.BottomSlabExteriorExposureFactor.SetValue(m_oCulvertData.ExposureFactor, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                culvertalt.WallExteriorExposureFactor.SetValue(m_oCulvertData.ExposureFactor, (int)Abosys.PerUnitConversionType.PerUnitOfLength);
                culvertalt.SurfaceInteriorExposureFactor.SetValue(m_oCulvertData.ExposureFactor, (int)Abosys.PerUnitConversionType.PerUnitOfLength);

                if (m_oCulvertData.IsSpecificationLRFD5th() || m_oCulvertData.IsSpecificationLRFD6th() || m_oCulvertData.Specification == SpecificationTypes.LRFD7thEdition || m_oCulvertData.Specification == SpecificationTypes.LRFD8thEdition || m_oCulvertData.Specification == SpecificationTypes.LRFD9thEdition)
                {
                    culvertalt.DefaultAnalysisMethodType.SetValue(21703); //LRFD
                }
                else
                {
                    if (m_oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor)
                        culvertalt.DefaultAnalysisMethodType.SetValue(21702);
                    else
                        culvertalt.DefaultAnalysisMethodType.SetValue(21701);
                }

                culvertalt.InstallationMethodType.SetValue(50801);

                //:sideFillType
                if (m_oCulvertData.FeFactorType == FeFactorTypes.CompactedFill)
                    culvertalt.SideFillConditionType.SetValue(53301); //trench side wall
                else if (m_oCulvertData.FeFactorType == FeFactorTypes.UncompactedFill)
                    culvertalt.SideFillConditionType.SetValue(53302); //fill side wall

                //C3D7B38A-3B6D-4A76-BB85-A0EE30AA0843 --- This is LRFR 7th edition 2015.
                //6E0A699B-A2E7-4C6E-B517-737F0D5B3BD2 --- This is LRFD 7th edition 2015.


                if (m_oCulvertData.Specification == SpecificationTypes.LRFD6thEdition)
                {
                    culvertalt.LrfdSpecEditionChoiceType.SetValue(50102);
                    culvertalt.LrfrSpecEditionChoiceType.SetValue(50102);

                    BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysSpecificationEditionManager specMgr = BELNETEC.BrDR.Domain.Manager.BRIDGEWare.GetManager<BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysSpecificationEditionManager>();
                    // Retrieve specs based upon the GUID.
                    BELNETEC.BrDR.Domain.Sys.DoSysSpecificationEdition spec1 = specMgr.Retrieve("FCF92862-3ADC-4C5C-8B34-95DE9D876663");
                    culvertalt.SetLrfdSpecificationEdition(spec1);
                    BELNETEC.BrDR.Domain.Sys.DoSysSpecificationEdition spec2 = specMgr.Retrieve("DD1C9199-BD2C-4864-9B39-D759DAFDA955");
                    culvertalt.SetLrfrSpecificationEdition(spec2);
                }
                else if (m_oCulvertData.Specification == SpecificationTypes.LRFD2013Interims)
                {
                    culvertalt.LrfdSpecEditionChoiceType.SetValue(50102);
                    culvertalt.LrfrSpecEditionChoiceType.SetValue(50102);

                    BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysSpecificationEditionManager specMgr = BELNETEC.BrDR.Domain.Manager.BRIDGEWare.GetManager<BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysSpecificationEditionManager>();
                    // Retrieve specs based upon the GUID.
                    BELNETEC.BrDR.Domain.Sys.DoSysSpecificationEdition spec1 = specMgr.Retrieve("47E3EA0C-0775-442C-84B6-DC8E31B01A6B");
                    culvertalt.SetLrfdSpecificationEdition(spec1);
                    BELNETEC.BrDR.Domain.Sys.DoSysSpecificationEdition spec2 = specMgr.Retrieve("DBD025C5-B5A6-4E9A-9C81-5E1E19CC19D0");
                    culvertalt.SetLrfrSpecificationEdition(spec2);
                }
                else if (m_oCulvertData.Specification == SpecificationTypes.LRFD7thEdition)
                {
                    culvertalt.LrfdSpecEditionChoiceType.SetValue(50102);
                    culvertalt.LrfrSpecEditionChoiceType.SetValue(50102);

                    BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysSpecificationEditionManager specMgr = BELNETEC.BrDR.Domain.Manager.BRIDGEWare.GetManager<BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysSpecificationEditionManager>();
                    // Retrieve specs based upon the GUID.
                    BELNETEC.BrDR.Domain.Sys.DoSysSpecificationEdition spec1 = specMgr.Retrieve("6E0A699B-A2E7-4C6E-B517-737F0D5B3BD2");
                    culvertalt.SetLrfdSpecificationEdition(spec1);
                    BELNETEC.BrDR.Domain.Sys.DoSysSpecificationEdition spec2 = specMgr.Retrieve("C3D7B38A-3B6D-4A76-BB85-A0EE30AA0843");
                    culvertalt.SetLrfrSpecificationEdition(spec2);
                }
                else if (m_oCulvertData.Specification == SpecificationTypes.LRFD8thEdition || m_oCulvertData.Specification == SpecificationTypes.LRFD9thEdition)
                {
                    culvertalt.LrfdSpecEditionChoiceType.SetValue(50102);
                    culvertalt.LrfrSpecEditionChoiceType.SetValue(50102);

                    BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysSpecificationEditionManager specMgr = BELNETEC.BrDR.Domain.Manager.BRIDGEWare.GetManager<BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysSpecificationEditionManager>();
                    // Retrieve specs based upon the GUID.
                    BELNETEC.BrDR.Domain.Sys.DoSysSpecificationEdition spec1 = specMgr.Retrieve("0FDDEE99-A4CD-4354-8486-D8F4457A0537");
                    culvertalt.SetLrfdSpecificationEdition(spec1);
                    BELNETEC.BrDR.Domain.Sys.DoSysSpecificationEdition spec2 = specMgr.Retrieve("8D0781BB-A593-4537-9A1A-5093E83E03EB");
                    culvertalt.SetLrfrSpecificationEdition(spec2);
                }
                else //Default to LRFD 2010
                {
                    culvertalt.LrfdSpecEditionChoiceType.SetValue(50102);
                    culvertalt.LrfrSpecEditionChoiceType.SetValue(50102);

                    BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysSpecificationEditionManager specMgr = BELNETEC.BrDR.Domain.Manager.BRIDGEWare.GetManager<BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysSpecificationEditionManager>();
                    // Retrieve specs based upon the GUID.
                    BELNETEC.BrDR.Domain.Sys.DoSysSpecificationEdition spec1 = specMgr.Retrieve("FCF92862-3ADC-4C5C-8B34-95DE9D876663");
                    culvertalt.SetLrfdSpecificationEdition(spec1);
                    BELNETEC.BrDR.Domain.Sys.DoSysSpecificationEdition spec2 = specMgr.Retrieve("DD1C9199-BD2C-4864-9B39-D759DAFDA955");
                    culvertalt.SetLrfrSpecificationEdition(spec2);
                }

                if (m_oCulvertData.UseHaunchesInAnalysisModel)
                {
                    BELNETEC.BrDR.Domain.Bridge.DoCulvertDef myCulvertDef = culvertdef as BELNETEC.BrDR.Domain.Bridge.DoCulvertDef;
                    myCulvertDef.LrfdIncludeHaunchStiffnesssFEModelInd.SetValue(true);
                    myCulvertDef.LfdIncludeHaunchStiffnesssFEModelInd.SetValue(true);
                    myCulvertDef.LrfrIncludeHaunchStiffnesssFEModelInd.SetValue(true);
                }

                if (m_oCulvertData.WallJointLocation == WallJointLocations.Top ||
                    m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom)
                {
                    culvertdef.FemMomReleaseTopWallInd.SetValue(true);
                }
                if (m_oCulvertData.WallJointLocation == WallJointLocations.Bottom ||
                    m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom)
                {
                    culvertdef.FemMomReleaseBotWallInd.SetValue(true);
                }

                culvertalt.SoilEhLoadFactorType.SetValue(50901);

                culvertalt.SoilEarthPressCoeffType.SetValue(51501);

                culvertalt.SsolmeVanDef(culvertdef);

                /******************************************************************************************/
                culvert.SetCurrentCulvertAlt(culvertalt);
                culvert.SetAsBuiltCulvertAlt(culvertalt);

                /******************************************************************************************/
                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefSegmentList culvertdefseglist = culvertdef.CulvertDefSegmentList;
                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegment culvertdefboxseg = culvertdefseglist.Add<BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegment>();
                culvertdefboxseg.Name.SetValue("Culvert Seg");
                culvertdefboxseg.SetConcrete(concrete);
                if (m_oCulvertData.Units == UnitTypes.US)
                    culvertdefboxseg.LengthSeg.SetValue(m_oCulvertData.Length, (int)Abosys.LengthUnitType.Feet);
                else
                    culvertdefboxseg.LengthSeg.SetValue(m_oCulvertData.Length * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                double FillDepth = m_oCulvertData.FillDepth;
                if (m_oCulvertData.UseRangeOfFillDepths)
                    FillDepth = m_oCulvertData.MaxFillDepth;
                if (m_oCulvertData.Units == UnitTypes.US)
                {
                    culvertdefboxseg.DepthFillStartEdge.SetValue(FillDepth, (int)Abosys.LengthUnitType.Feet);
                    culvertdefboxseg.DepthFillEndEdge.SetValue(FillDepth, (int)Abosys.LengthUnitType.Feet);
                    culvertdefboxseg.WearSurfaceUnitLoad.SetValue(m_oCulvertData.FutureWearingSurface * 1000, (int)Abosys.LinearDensityUnitType.PoundPerCubicFoot);
                    culvertdefboxseg.WearSurfaceThick.SetValue(0, (int)Abosys.LengthUnitType.Inch);
                    culvertdefboxseg.LrfdLiveLoadSurHeight.SetValue(m_oCulvertData.SurchargeDepth, (int)Abosys.LengthUnitType.Feet);
                    culvertdefboxseg.LfdLiveLoadSurHeight.SetValue(m_oCulvertData.SurchargeDepth, (int)Abosys.LengthUnitType.Feet);
                    if (m_oCulvertData.IsThereInternalWater())
                        culvertdefboxseg.WaterHeight.SetValue(m_oCulvertData.ClearHeight, (int)Abosys.LengthUnitType.Feet);
                    else
                        culvertdefboxseg.WaterHeight.SetValue(0, (int)Abosys.LengthUnitType.Feet);
                }
                else
                {
                    culvertdefboxseg.DepthFillStartEdge.SetValue(FillDepth * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                    culvertdefboxseg.DepthFillEndEdge.SetValue(FillDepth * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                    culvertdefboxseg.WearSurfaceUnitLoad.SetValue(m_oCulvertData.FutureWearingSurface * 1000 * m_oConvert.pcf_to_kgm3, (int)Abosys.DensityUnitType.KilogramPerCubicMeter); 
                    culvertdefboxseg.WearSurfaceThick.SetValue(0, (int)Abosys.LengthUnitType.Millimeter);
                    culvertdefboxseg.LrfdLiveLoadSurHeight.SetValue(m_oCulvertData.SurchargeDepth * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                    culvertdefboxseg.LfdLiveLoadSurHeight.SetValue(m_oCulvertData.SurchargeDepth * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                    if (m_oCulvertData.IsThereInternalWater())
                        culvertdefboxseg.WaterHeight.SetValue(m_oCulvertData.ClearHeight * m_oConvert.ft_to_m, (int)Abosys.LengthUnitType.Meter);
                    else
                        culvertdefboxseg.WaterHeight.SetValue(0, (int)Abosys.LengthUnitType.Meter);
                }
                int lUnitType;
                if (m_oCulvertData.Units == UnitTypes.US)
                    lUnitType = culvertdefboxseg.StdLiveLoadDistFactor.GetDefaultUnitId(10401);
                else
                    lUnitType = culvertdefboxseg.StdLiveLoadDistFactor.GetDefaultUnitId(10402);
                culvertdefboxseg.StdLiveLoadDistFactor.SetValue(1.75, lUnitType);
                culvertdefboxseg.LrfdLiveLoadDistFactor.SetValue(1.15, lUnitType);

                /******************************************************************************************/
                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentCellList cellset = (culvertdefboxseg as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegment).CulvertDefReinforcedConcreteBoxSegmentCellList;
                for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                {
                    BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentCell cell = cellset.Add();
                    if (m_oCulvertData.Units == UnitTypes.US)
                    {
                        cell.TopSlabThick.SetValue(m_oCulvertData.TopSlabThickness, (int)Abosys.LengthUnitType.Inch);
                        cell.BottomSlabThick.SetValue(m_oCulvertData.BottomSlabThickness, (int)Abosys.LengthUnitType.Inch);
                    }
                    else
                    {
                        cell.TopSlabThick.SetValue(m_oCulvertData.TopSlabThickness * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                        cell.BottomSlabThick.SetValue(m_oCulvertData.BottomSlabThickness * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                    }
                }

                /******************************************************************************************/
                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentWallList wallset = (culvertdefboxseg as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegment).CulvertDefReinforcedConcreteBoxSegmentWallList;
                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentWall wall = wallset.Add();
                if (m_oCulvertData.Units == UnitTypes.US)
                    wall.Thick.SetValue(m_oCulvertData.ExteriorWallThickness, (int)Abosys.LengthUnitType.Inch);
                else
                    wall.Thick.SetValue(m_oCulvertData.ExteriorWallThickness * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                for (int i = 1; i < m_oCulvertData.NumberOfBoxes; i++)
                {
                    wall = wallset.Add();
                    if (m_oCulvertData.Units == UnitTypes.US)
                        wall.Thick.SetValue(m_oCulvertData.InteriorWallThickness, (int)Abosys.LengthUnitType.Inch);
                    else
                        wall.Thick.SetValue(m_oCulvertData.InteriorWallThickness * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                }
                wall = wallset.Add();
                if (m_oCulvertData.Units == UnitTypes.US)
                    wall.Thick.SetValue(m_oCulvertData.ExteriorWallThickness, (int)Abosys.LengthUnitType.Inch);
                else
                    wall.Thick.SetValue(m_oCulvertData.ExteriorWallThickness * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);

                BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDefList barmarklist = culvertdef.CulvertBarMarkDefList;
                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfileList reinproflist = (culvertdefboxseg as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegment).CulvertDefReinforcedConcreteBoxSegmentReinforcementProfileList;

                // Retrieve the rebar library.
                BELNETEC.BrDR.Domain.Manager.BaseManagers.DoLibRebarManager rebarMgr = BELNETEC.BrDR.Domain.Manager.BRIDGEWare.GetManager<BELNETEC.BrDR.Domain.Manager.BaseManagers.DoLibRebarManager>();
                IReadOnlyList<BELNETEC.BrDR.Domain.Library.DoLibRebar> rebars = rebarMgr.RetrieveAll();

                if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    for (int nSchedIndex = 0; nSchedIndex < m_oCulvertData.BarSchedule.Quantity; nSchedIndex++)
                    {
                        CBarMark oBarMark = m_oCulvertData.BarSchedule.GetBarMark(nSchedIndex);

                        string strMark = oBarMark.Mark;

                        if (!(strMark.Contains("A") || strMark.Contains("B")))
                        {
                            // Skip it.
                            continue;
                        }

                        BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef bardef = barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                        bardef.Name.SetValue(strMark);
                        bardef.SetSteelReinforcement(steelreinf);

                        // Map the RebarSize to a string.
                        string description = string.Format("#{0} rebar", oBarMark.Size);

                        // Pull the appropriate rebar.
                        BELNETEC.BrDR.Domain.Library.DoLibRebar rebar =
                            rebars.Where(x => x.Description.ToString() == description).FirstOrDefault();

                        // Assign the rebar.
                        bardef.SetRebar(rebar);

                        if (oBarMark.Shape == BarShapeTypes.Straight)
                        {
                            bardef.BarShapeType.SetValue(52301); //straight bar

                            if (m_oCulvertData.Units == UnitTypes.US)
                                bardef.DimA.SetValue(oBarMark.Length, (int)Abosys.LengthUnitType.Inch);
                            else
                                bardef.DimA.SetValue(oBarMark.Length * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                        }
                        else if (oBarMark.Shape == BarShapeTypes.UShaped)
                        {
                            bardef.BarShapeType.SetValue(52304); //U shaped bar
                            bardef.DimA.SetValue(oBarMark.CenterLength, (int)Abosys.LengthUnitType.Inch);
                        }
                        else if (oBarMark.Shape == BarShapeTypes.LShaped)
                        {
                            bardef.BarShapeType.SetValue(52303); //L shaped bar
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                bardef.DimA.SetValue(oBarMark.VertLegLength, (int)Abosys.LengthUnitType.Inch);
                                bardef.DimB.SetValue(oBarMark.HorizLegLength, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                bardef.DimA.SetValue(oBarMark.VertLegLength * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                bardef.DimB.SetValue(oBarMark.HorizLegLength * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                        }

                        if ((strMark.Contains("A1") || strMark.Contains("AE1")) && strMark.Count() > 3)
                        {
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddTopSlabBotBars();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverInteriorTop, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.StartDistance.SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverInteriorTop * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.StartDistance.SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.MeasuredFromType.SetValue(50701); //measured from start edge of culvert segment
                            reinprof.CenteredInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedStartInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedEndInd.SetValue(((bool)(false)));
                        }
                        else if ((strMark.Contains("A2") || strMark.Contains("AE2")) && strMark.Count() > 3)
                        {
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddBotSlabTopBars();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverInteriorBottom, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.StartDistance.SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverInteriorBottom * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.StartDistance.SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.MeasuredFromType.SetValue(50701); //measured from start edge of culvert segment
                            reinprof.CenteredInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedStartInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedEndInd.SetValue(((bool)(false)));
                        }
                        else if ((strMark.Contains("A3") || strMark.Contains("AE3")) && strMark.Count() > 3)
                        {
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddTopSlabTopBars();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorTopSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.StartDistance.SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorTopSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.StartDistance.SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.MeasuredFromType.SetValue(50701); //measured from start edge of culvert segment
                            reinprof.CenteredInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedStartInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedEndInd.SetValue(((bool)(false)));
                        }
                        else if ((strMark.Contains("A4") || strMark.Contains("AE4")) && strMark.Count() > 3)
                        {
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddBotSlabBotBars();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorBottomSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.StartDistance.SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorBottomSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.StartDistance.SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.MeasuredFromType.SetValue(50701); //measured from start edge of culvert segment
                            reinprof.CenteredInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedStartInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedEndInd.SetValue(((bool)(false)));
                        }
                        else if ((strMark == "A1" || strMark == "AE1") && (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar))
                        {
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddCorner();
                            reinprof.SetBarMarkDef(bardef);



                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorTopSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorTopSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.BarMarkLocationType.SetValue(51103); //cell 1 bar mark exterior
                            reinprof.CellWallNumber.SetValue(1);
                            reinprof.FullyDevelopedStartInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedEndInd.SetValue(((bool)(false)));

                            reinprof = (BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile)reinproflist.AddCorner();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorTopSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorTopSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.BarMarkLocationType.SetValue(51101); //last cell bar mark exterior
                            reinprof.CellWallNumber.SetValue(m_oCulvertData.NumberOfBoxes + 1);
                            reinprof.FullyDevelopedVertInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedHorzInd.SetValue(((bool)(false)));
                        }
                        else if ((strMark == "A2" || strMark == "AE2") && (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar))
                        {
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddCorner();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorTopSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorTopSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.BarMarkLocationType.SetValue(51104); //cell 1 bar mark interior
                            reinprof.CellWallNumber.SetValue(1);
                            reinprof.FullyDevelopedVertInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedHorzInd.SetValue(((bool)(false)));

                            reinprof = reinproflist.AddCorner();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorTopSlab, (int)Abosys.LengthUnitType.Inch);
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.SlabClearCover.SetValue(m_oCulvertData.CoverExteriorTopSlab * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.BarMarkLocationType.SetValue(51102); //last cell bar mark interior
                            reinprof.CellWallNumber.SetValue(m_oCulvertData.NumberOfBoxes + 1);
                            reinprof.FullyDevelopedVertInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedHorzInd.SetValue(((bool)(false)));
                        }
                        else if (strMark == "B1" || strMark == "BE1")
                        {
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.StartDistance.SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.StartDistance.SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.BarMarkLocationType.SetValue(51110); //cell 1 bar mark exterior
                            reinprof.CellWallNumber.SetValue(1);
                            reinprof.MeasuredFromType.SetValue(50701); //measured from start edge of culvert segment
                            reinprof.CenteredInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedVertInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedHorzInd.SetValue(((bool)(false)));

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.StartDistance.SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.StartDistance.SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.BarMarkLocationType.SetValue(51109); //last cell bar mark exterior
                            reinprof.CellWallNumber.SetValue(m_oCulvertData.NumberOfBoxes + 1);
                            reinprof.MeasuredFromType.SetValue(50701); //measured from start edge of culvert segment
                            reinprof.CenteredInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedVertInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedHorzInd.SetValue(((bool)(false)));
                        }
                        else if (strMark == "B2" || strMark == "BE2")
                        {
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.StartDistance.SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.StartDistance.SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.BarMarkLocationType.SetValue(51109); //cell 1 bar mark exterior
                            reinprof.CellWallNumber.SetValue(1);
                            reinprof.MeasuredFromType.SetValue(50701); //measured from start edge of culvert segment
                            reinprof.CenteredInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedVertInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedHorzInd.SetValue(((bool)(false)));

                            reinprof = reinproflist.AddWall();
                            reinprof.SetBarMarkDef(bardef);
                            if (m_oCulvertData.Units == UnitTypes.US)
                            {
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls, (int)Abosys.LengthUnitType.Inch);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                reinprof.StartDistance.SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                            }
                            else
                            {
                                reinprof.WallClearCover.SetValue(m_oCulvertData.CoverExteriorWalls * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                reinprof.StartDistance.SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                            }
                            reinprof.BarMarkLocationType.SetValue(51110); //last cell bar mark exterior
                            reinprof.CellWallNumber.SetValue(m_oCulvertData.NumberOfBoxes + 1);
                            reinprof.MeasuredFromType.SetValue(50701); //measured from start edge of culvert segment
                            reinprof.CenteredInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedVertInd.SetValue(((bool)(false)));
                            reinprof.FullyDevelopedHorzInd.SetValue(((bool)(false)));
                        }
                        else if (strMark == "B3" || strMark == "BE3")
                        {
                            for (int nCells = 0; nCells < m_oCulvertData.NumberOfBoxes - 1; nCells++)
                            {
                                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDef(bardef);
                                if (m_oCulvertData.Units == UnitTypes.US)
                                {
                                    reinprof.WallClearCover.SetValue(m_oCulvertData.CoverInterior, (int)Abosys.LengthUnitType.Inch);
                                    reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                    reinprof.StartDistance.SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                                }
                                else
                                {
                                    reinprof.WallClearCover.SetValue(m_oCulvertData.CoverInterior * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                    reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                    reinprof.StartDistance.SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                }
                                reinprof.BarMarkLocationType.SetValue(51109); //cell 1 bar mark exterior
                                reinprof.CellWallNumber.SetValue(nCells + 2);
                                reinprof.MeasuredFromType.SetValue(50701); //measured from start edge of culvert segment
                                reinprof.CenteredInd.SetValue(((bool)(false)));
                                reinprof.FullyDevelopedVertInd.SetValue(((bool)(false)));
                                reinprof.FullyDevelopedHorzInd.SetValue(((bool)(false)));

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDef(bardef);
                                if (m_oCulvertData.Units == UnitTypes.US)
                                {
                                    reinprof.WallClearCover.SetValue(m_oCulvertData.CoverInterior, (int)Abosys.LengthUnitType.Inch);
                                    reinprof.BarSpacing.SetValue(oBarMark.Spacing, (int)Abosys.LengthUnitType.Inch);
                                    reinprof.StartDistance.SetValue(oBarMark.Length / 2.0, (int)Abosys.LengthUnitType.Inch);
                                }
                                else
                                {
                                    reinprof.WallClearCover.SetValue(m_oCulvertData.CoverInterior * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                    reinprof.BarSpacing.SetValue(oBarMark.Spacing * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                    reinprof.StartDistance.SetValue((oBarMark.Length / 2.0) * m_oConvert.in_to_mm, (int)Abosys.LengthUnitType.Millimeter);
                                }
                                reinprof.BarMarkLocationType.SetValue(51110); //last cell bar mark exterior
                                reinprof.CellWallNumber.SetValue(nCells + 2);
                                reinprof.MeasuredFromType.SetValue(50701); //measured from start edge of culvert segment
                                reinprof.CenteredInd.SetValue(((bool)(false)));
                                reinprof.FullyDevelopedVertInd.SetValue(((bool)(false)));
                                reinprof.FullyDevelopedHorzInd.SetValue(((bool)(false)));
                            }
                        }
                    }
                }
                else if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                {
                    // Get mesh types.
                    BELNETEC.BrDR.Domain.Manager.BaseManagers.DoLibWeldedWireReinforcementManager meshMgr = BELNETEC.BrDR.Domain.Manager.BRIDGEWare.GetManager<BELNETEC.BrDR.Domain.Manager.BaseManagers.DoLibWeldedWireReinforcementManager>();
                    IReadOnlyList<BELNETEC.BrDR.Domain.Library.DoLibWeldedWireReinforcement> meshTypes = meshMgr.RetrieveAll();

                    if (m_oCulvertData.SheetCountInt == Mesh.SheetCount.Single)
                    {
                        if (m_oCulvertData.LapLocInt == Mesh.LapLoc.Middle)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_int_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A100" || currSheetZone.Mark == "AE100")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_v =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_v, "A100V", sheetZone_int_wall.VLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, steelreinf, meshTypes, sheetZone_int_wall, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_h =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_h, "A100H", sheetZone_int_wall.HLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, steelreinf, meshTypes, sheetZone_int_wall, m_oCulvertData.MeshType);

                            for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                            {
                                //Exterior walls
                                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof =
                                    reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_v as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_int_wall.VLegLenth, true, i + 1);

                                reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_v as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_int_wall.VLegLenth, false, i + 2);

                                //Horizontal bars
                                reinprof = reinproflist.AddTopSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_h as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_int_wall.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddTopSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_h as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearSpan * 6 - m_oCulvertData.CoverExteriorWalls + sheetZone_int_wall.HLegLenth, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_h as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_int_wall.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_h as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearSpan * 6 - m_oCulvertData.CoverExteriorWalls + sheetZone_int_wall.HLegLenth, i + 1, false);
                            }
                        }
                        else if (m_oCulvertData.LapLocInt == Mesh.LapLoc.Corner)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_int_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A100" || currSheetZone.Mark == "AE100")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            bool boAdd = barmarklist.CanAdd(true);
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_v =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            mesh_bar_mark_v.SetRebar(rebars[11]);
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_v, "A100", sheetZone_int_wall.HLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, steelreinf, meshTypes, sheetZone_int_wall, m_oCulvertData.MeshType);
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_top_slab = sheetZone_int_wall;

                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A200" || currSheetZone.Mark == "AE200")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_h =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_h, "A200", sheetZone_int_wall.HLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, steelreinf, meshTypes, sheetZone_int_wall, m_oCulvertData.MeshType);
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_bot_slab = sheetZone_int_wall;

                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B1" || currSheetZone.Mark == "BE1")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_intwall =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_intwall, "B1", sheetZone_int_wall.VLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, steelreinf, meshTypes, sheetZone_int_wall, m_oCulvertData.MeshType);

                            for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                            {
                                //Horizontal bars
                                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof =
                                    reinproflist.AddTopSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_v as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_top_slab.Spacing, sheetZone_top_slab.HLegLenth / 2.0, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_h as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_bot_slab.Spacing, sheetZone_bot_slab.HLegLenth / 2.0, i + 1, false);

                                reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_int_wall.VLegLenth, true, i + 1);

                                reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_int_wall.VLegLenth, false, i + 2);

                                reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, true, i + 1);

                                reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, false, i + 2);
                            }
                        }

                    }
                    else if (m_oCulvertData.SheetCountInt == Mesh.SheetCount.Double)
                    {
                        if (m_oCulvertData.LapLocInt == Mesh.LapLoc.Middle)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_West = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A100" || currSheetZone.Mark == "AE100")
                                    sheetZone_West = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark = barmarklist.Add();
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A100", sheetZone_West.Length, sheetZone_West.Size, sheetZone_West.Spacing, steelreinf, meshTypes, sheetZone_West, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_East = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A200" || currSheetZone.Mark == "AE200")
                                    sheetZone_East = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark2 = barmarklist.Add();
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A200", sheetZone_East.Length, sheetZone_East.Size, sheetZone_East.Spacing, steelreinf, meshTypes, sheetZone_East, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_int_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B1" || currSheetZone.Mark == "BE1")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_intwall = barmarklist.Add();
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_intwall, "B1V", sheetZone_int_wall.VLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, steelreinf, meshTypes, sheetZone_int_wall, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_intwall2 = barmarklist.Add();
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_intwall2, "B1H", sheetZone_int_wall.HLegLenth, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, steelreinf, meshTypes, sheetZone_int_wall, m_oCulvertData.MeshType);

                            for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                            {
                                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDef(mesh_bar_mark);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_West.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDef(mesh_bar_mark2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_East.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, false, i + 2);

                                reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_West.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_West.Spacing, -m_oCulvertData.ClearSpan * 6 - m_oCulvertData.CoverExteriorWalls + sheetZone_West.HLegLenth, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_West.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_West.Spacing, -m_oCulvertData.ClearSpan * 6 - m_oCulvertData.CoverExteriorWalls + sheetZone_West.HLegLenth, i + 1, false);
                            }
                        }
                        else if (m_oCulvertData.LapLocInt == Mesh.LapLoc.Corner)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_West = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A100" || currSheetZone.Mark == "AE100")
                                    sheetZone_West = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark = barmarklist.Add();
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A100", sheetZone_West.HLegLenth, sheetZone_West.Size, sheetZone_West.Spacing, steelreinf, meshTypes, sheetZone_West, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_v = barmarklist.Add();
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_v, "A100V", sheetZone_West.VLegLenth, sheetZone_West.Size, sheetZone_West.Spacing, steelreinf, meshTypes, sheetZone_West, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_East = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A200" || currSheetZone.Mark == "AE200")
                                    sheetZone_East = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark2 = barmarklist.Add();
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A200", sheetZone_East.HLegLenth, sheetZone_East.Size, sheetZone_East.Spacing, steelreinf, meshTypes, sheetZone_East, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_int_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B1" || currSheetZone.Mark == "BE1")
                                    sheetZone_int_wall = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_intwall = barmarklist.Add();
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_intwall, "B1", sheetZone_int_wall.Length, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, steelreinf, meshTypes, sheetZone_int_wall, m_oCulvertData.MeshType);

                            for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                            {
                                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddTopSlabBotBars();
                                reinprof.SetBarMarkDef(mesh_bar_mark);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_West.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars();
                                reinprof.SetBarMarkDef(mesh_bar_mark2);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_East.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls, i + 1, false);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDef(mesh_bar_mark_intwall);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, false, i + 2);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDef(mesh_bar_mark_v);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_West.VLegLenth, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDef(mesh_bar_mark_v);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, -m_oCulvertData.ClearHeight * 6 - m_oCulvertData.CoverInteriorTop + sheetZone_West.VLegLenth, false, i + 2);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDef(mesh_bar_mark_v);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, true, i + 1);

                                reinprof = reinproflist.AddWall();
                                reinprof.SetBarMarkDef(mesh_bar_mark_v);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop, false, i + 2);
                            }
                        }
                        else if (m_oCulvertData.LapLocInt == Mesh.LapLoc.None)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_West = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A100" || currSheetZone.Mark == "AE100")
                                    sheetZone_West = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A100", sheetZone_West.Length, sheetZone_West.Size, sheetZone_West.Spacing, steelreinf, meshTypes, sheetZone_West, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_East = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A200" || currSheetZone.Mark == "AE200")
                                    sheetZone_East = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark2 = barmarklist.Add();
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A200", sheetZone_East.Length, sheetZone_East.Size, sheetZone_East.Spacing, steelreinf, meshTypes, sheetZone_East, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_int_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B1" || currSheetZone.Mark == "BE1")
                                    sheetZone_int_wall = currSheetZone;
                            }
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark3 = barmarklist.Add();
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark3, "B1", sheetZone_int_wall.Length, sheetZone_int_wall.Size, sheetZone_int_wall.Spacing, steelreinf, meshTypes, sheetZone_int_wall, m_oCulvertData.MeshType);

                            for (int i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                            {
                                BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof = reinproflist.AddTopSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                double mesh_cc = ((m_oCulvertData.ClearSpan * 12) - sheetZone_West.Length) / 2;
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorTop, sheetZone_West.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls - mesh_cc, i + 1, false);

                                reinprof = reinproflist.AddBotSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverInteriorBottom, sheetZone_East.Spacing, m_oCulvertData.ClearSpan * 6 + m_oCulvertData.CoverExteriorWalls - mesh_cc, i + 1, false);

                                mesh_cc = ((m_oCulvertData.ClearHeight * 12) - sheetZone_int_wall.Length) / 2;

                                reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark3 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop - mesh_cc, true, i + 1);

                                reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                                reinprof.SetBarMarkDef(mesh_bar_mark3 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                                BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_int_wall.Spacing, m_oCulvertData.ClearHeight * 6 + m_oCulvertData.CoverInteriorTop - mesh_cc, false, i + 2);
                            }
                        }
                    }

                    double dBotThickness;
                    double dTopThickness;
                    double dExtWallThickness;
                    double dIntWallThickness;

                    dBotThickness = ((float)(m_oCulvertAnalysis.gv.AnalysisModel.rCalcBotThick) / (12.0f));
                    dTopThickness = ((float)(m_oCulvertAnalysis.gv.AnalysisModel.rCalcTopThick) / (12.0f));
                    dExtWallThickness = ((float)(m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick) / (12.0f));
                    dIntWallThickness = ((float)(m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick) / (12.0f));
                    double dCulvertOutsideWidth = ((m_oCulvertData.NumberOfBoxes * m_oCulvertData.ClearSpan) + ((m_oCulvertData.NumberOfBoxes - 1) * dIntWallThickness) + (2 * dExtWallThickness));
                    double dCulvertOutsideHeight = m_oCulvertData.ClearHeight + dBotThickness + dTopThickness;


                    if (m_oCulvertData.SheetCountExt == Mesh.SheetCount.Single)
                    {
                        if (m_oCulvertData.LapLocExt == Mesh.LapLoc.Middle)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_extt_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A300" || currSheetZone.Mark == "AE300")
                                    sheetZone_extt_wall = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A300V", sheetZone_extt_wall.VLegLenth, sheetZone_extt_wall.Size, sheetZone_extt_wall.Spacing, steelreinf, meshTypes, sheetZone_extt_wall, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark2 =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A300H", sheetZone_extt_wall.HLegLenth, sheetZone_extt_wall.Size, sheetZone_extt_wall.Spacing, steelreinf, meshTypes, sheetZone_extt_wall, m_oCulvertData.MeshType);


                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof =
                                reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_extt_wall.VLegLenth, false, 1);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_extt_wall.VLegLenth, true, m_oCulvertData.NumberOfBoxes + 1);


                            //Exterior top slab
                            reinprof = reinproflist.AddTopSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_extt_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddTopSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_extt_wall.Spacing, -dCulvertOutsideWidth * 6 + m_oCulvertData.CoverExteriorWalls + sheetZone_extt_wall.HLegLenth, 1, true);


                            //Bottom slab
                            reinprof = reinproflist.AddBotSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_extt_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_extt_wall.Spacing, -dCulvertOutsideWidth * 6 + m_oCulvertData.CoverExteriorWalls + sheetZone_extt_wall.HLegLenth, 1, true);

                        }
                        else if (m_oCulvertData.LapLocExt == Mesh.LapLoc.Corner)
                        {
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_extt_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A300" || currSheetZone.Mark == "AE300")
                                    sheetZone_extt_wall = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A300", sheetZone_extt_wall.HLegLenth, sheetZone_extt_wall.Size, sheetZone_extt_wall.Spacing, steelreinf, meshTypes, sheetZone_extt_wall, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark2 =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A300V", sheetZone_extt_wall.VLegLenth, sheetZone_extt_wall.Size, sheetZone_extt_wall.Spacing, steelreinf, meshTypes, sheetZone_extt_wall, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_bot_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A400" || currSheetZone.Mark == "AE400")
                                    sheetZone_bot_wall = currSheetZone;
                            }
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark3 =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark3, "A400", sheetZone_bot_wall.HLegLenth, sheetZone_bot_wall.Size, sheetZone_bot_wall.Spacing, steelreinf, meshTypes, sheetZone_bot_wall, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof =
                                reinproflist.AddTopSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_extt_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark3 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_bot_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_extt_wall.VLegLenth, false, 1);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_extt_wall.VLegLenth, true, m_oCulvertData.NumberOfBoxes + 1);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, false, 1);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_extt_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, true, m_oCulvertData.NumberOfBoxes + 1);
                        }
                    }
                    else if (m_oCulvertData.SheetCountExt == Mesh.SheetCount.Double)
                    {
                        if (m_oCulvertData.LapLocExt == Mesh.LapLoc.Middle)
                        {
                            //Top sheet - left cell
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_West = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A300" || currSheetZone.Mark == "AE300")
                                    sheetZone_West = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A300", sheetZone_West.Length, sheetZone_West.Size, sheetZone_West.Spacing, steelreinf, meshTypes, sheetZone_West, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_East = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A400" || currSheetZone.Mark == "AE400")
                                    sheetZone_East = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark2 =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A400", sheetZone_East.Length, sheetZone_East.Size, sheetZone_East.Spacing, steelreinf, meshTypes, sheetZone_East, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_ext_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B2" || currSheetZone.Mark == "BE2")
                                    sheetZone_ext_wall = currSheetZone;
                            }
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_extwall =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_extwall, "B2V", sheetZone_ext_wall.VLegLenth, sheetZone_ext_wall.Size, sheetZone_ext_wall.Spacing, steelreinf, meshTypes, sheetZone_ext_wall, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_extwall2 =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_extwall2, "B2H", sheetZone_ext_wall.HLegLenth, sheetZone_ext_wall.Size, sheetZone_ext_wall.Spacing, steelreinf, meshTypes, sheetZone_ext_wall, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof =
                                reinproflist.AddTopSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_West.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_East.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark_extwall as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_ext_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, false, 1);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark_extwall as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_ext_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, true, m_oCulvertData.NumberOfBoxes + 1);

                            reinprof = reinproflist.AddTopSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark_extwall2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_ext_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddTopSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark_extwall2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_ext_wall.Spacing, -dCulvertOutsideWidth * 6 + m_oCulvertData.CoverExteriorWalls + sheetZone_ext_wall.HLegLenth, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark_extwall2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_ext_wall.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark_extwall2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_ext_wall.Spacing, -dCulvertOutsideWidth * 6 + m_oCulvertData.CoverExteriorWalls + sheetZone_ext_wall.HLegLenth, 1, true);

                        }
                        else if (m_oCulvertData.LapLocExt == Mesh.LapLoc.Corner)
                        {
                            //Ext wall - LHS and Top sheet - left cell
                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_West = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A300" || currSheetZone.Mark == "AE300")
                                    sheetZone_West = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark, "A300H", sheetZone_West.HLegLenth, sheetZone_West.Size, sheetZone_West.Spacing, steelreinf, meshTypes, sheetZone_West, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark2 =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark2, "A300V", sheetZone_West.VLegLenth, sheetZone_West.Size, sheetZone_West.Spacing, steelreinf, meshTypes, sheetZone_West, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_East = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "A400" || currSheetZone.Mark == "AE400")
                                    sheetZone_East = currSheetZone;
                            }

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark3 =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark3, "A400H", sheetZone_East.HLegLenth, sheetZone_East.Size, sheetZone_East.Spacing, steelreinf, meshTypes, sheetZone_East, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark4 =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark4, "A400V", sheetZone_East.VLegLenth, sheetZone_East.Size, sheetZone_East.Spacing, steelreinf, meshTypes, sheetZone_East, m_oCulvertData.MeshType);

                            GlobalVariables.Reinforcement.WWRSheetZone sheetZone_ext_wall = new GlobalVariables.Reinforcement.WWRSheetZone();
                            foreach (GlobalVariables.Reinforcement.WWRSheetZone currSheetZone in m_oCulvertAnalysis.gv.Steel.SheetList)
                            {
                                if (currSheetZone.Mark == "B2" || currSheetZone.Mark == "BE2")
                                    sheetZone_ext_wall = currSheetZone;
                            }
                            BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef mesh_bar_mark_extwall =
                                barmarklist.Add() as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
                            BELNETECWareCreateMeshBarMark(ref mesh_bar_mark_extwall, "B2", sheetZone_ext_wall.Length, sheetZone_ext_wall.Size, sheetZone_ext_wall.Spacing, steelreinf, meshTypes, sheetZone_ext_wall, m_oCulvertData.MeshType);

                            BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile reinprof =
                                reinproflist.AddTopSlabTopBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorTopSlab, sheetZone_West.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddBotSlabBotBars() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark3 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateSlabMesh(ref reinprof, m_oCulvertData.CoverExteriorBottomSlab, sheetZone_East.Spacing, dCulvertOutsideWidth * 6 - m_oCulvertData.CoverExteriorWalls, 1, true);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark_extwall as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_ext_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, false, 1);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark_extwall as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_ext_wall.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, true, m_oCulvertData.NumberOfBoxes + 1);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_West.VLegLenth, false, 1);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark2 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_West.Spacing, -dCulvertOutsideHeight * 6 + m_oCulvertData.CoverExteriorTopSlab + sheetZone_West.VLegLenth, true, m_oCulvertData.NumberOfBoxes + 1);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark4 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_East.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, false, 1);

                            reinprof = reinproflist.AddWall() as BELNETEC.BrDR.Domain.Bridge.DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile;
                            reinprof.SetBarMarkDef(mesh_bar_mark4 as BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef);
                            BELNETECWareCreateWallMesh(ref reinprof, m_oCulvertData.CoverExteriorWalls, sheetZone_East.Spacing, dCulvertOutsideHeight * 6 - m_oCulvertData.CoverExteriorBottomSlab, true, m_oCulvertData.NumberOfBoxes + 1);

                        }

                    }
                }

                /******************************************************************************************/
                // Save the changes to the database by passing the bridge to
                // BELNETEC.BrDR.Domain.Manager.BaseManagers.BrDoManager.Save(). This method returns True on success and False on failure.
                bool boo2 = dobridgemgr.Save(dobridge);
                if (boo2)
                    MessageBox.Show("Save successful.");
                else
                {
                    BELNETEC.BrDR.Sys.Error.SysError.ReportErrors();
                }
                dobridgemgr.RemoveCachedBridge(dobridge);

                //	and end your session with the application
                BELNETEC.BrDR.Domain.Manager.BRIDGEWare.EndSession();

            }
            else
            {
                MessageBox.Show("Unable to connect to database.", "BELNETECWare Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            try
            {
                aw.EndSession();
            }
            catch
            {
            }
        }
    }
}
