using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Sys;

namespace BELNETEC.BrDR.Domain.Helpers
{
    /// <summary>
    /// The library and preference data that a session loads once when it starts.
    /// </summary>
    public static class DomainInitializationHelper
    {
        private static IReadOnlyList<DoSysAnalysisModule> s_DoAnalysisModules;
        private static DoLibDefault s_DoLibDefault;
        private static IReadOnlyList<DoGeneralPreference> s_DoGeneralPreferences;
        private static DoGeneralPreferenceTemplate s_DefaultDoGeneralPreferenceTemplate;
        private static IReadOnlyList<DoLibTimberSpecies> s_DoLibTimberSpecies;
        private static IReadOnlyList<DoLibTimberGradingRuleAgency> s_DoLibTimberGradingRuleAgencies;
        private static IReadOnlyList<DoLibTimberSizeClassification> s_DoLibTimberSizeClassifications;
        private static IReadOnlyList<DoLibTimberCommercialGrade> s_DoLibTimberCommercialGrades;
        private static IReadOnlyList<DoControlOption> s_DoControlOptions;
        private static IReadOnlyList<DoSysLrfdLimitState> s_DoSysLrfdLimitStates;
        private static IReadOnlyList<DoSysSuperStructStage> s_DoSysSuperStructStages;
        private static IReadOnlyList<DoAgencyBridgeDesignParameter> s_DoAgencyBridgeDesignParameters;
        private static IReadOnlyList<DoAgencyEnvironmentalParameter> s_DoAgencyEnvironmentalParameters;
        private static IReadOnlyList<DoSysDesignWaterLevel> s_DoSysDesignWaterLevels;

        public static void SetDoAnalysisModuleEnumerable(IReadOnlyList<DoSysAnalysisModule> doAnalysisModules) => s_DoAnalysisModules = doAnalysisModules;
        public static void SetDoLibDefault(DoLibDefault doLibDefault) => s_DoLibDefault = doLibDefault;
        public static DoLibDefault GetDoLibDefault() => s_DoLibDefault;
        public static void SetDoGeneralPreferenceEnumerable(IReadOnlyList<DoGeneralPreference> doGeneralPreferences) => s_DoGeneralPreferences = doGeneralPreferences;
        public static void SetDefaultDoGeneralPreferenceTemplate(DoGeneralPreferenceTemplate doGeneralPreferenceTemplate) => s_DefaultDoGeneralPreferenceTemplate = doGeneralPreferenceTemplate;
        public static DoGeneralPreferenceTemplate GetDefaultDoGeneralPreferenceTemplate() => s_DefaultDoGeneralPreferenceTemplate;
        public static void SetDoLibTimberSpeciesEnumerable(IReadOnlyList<DoLibTimberSpecies> doLibTimberSpecies) => s_DoLibTimberSpecies = doLibTimberSpecies;
        public static void SetDoLibTimberGradingRuleAgencyEnumerable(IReadOnlyList<DoLibTimberGradingRuleAgency> doLibTimberGradingRuleAgencies) => s_DoLibTimberGradingRuleAgencies = doLibTimberGradingRuleAgencies;
        public static void SetDoLibTimberSizeClassificationEnumerable(IReadOnlyList<DoLibTimberSizeClassification> doLibTimberSizeClassifications) => s_DoLibTimberSizeClassifications = doLibTimberSizeClassifications;
        public static void SetDoLibTimberCommercialGradeEnumerable(IReadOnlyList<DoLibTimberCommercialGrade> doLibTimberCommercialGrades) => s_DoLibTimberCommercialGrades = doLibTimberCommercialGrades;
        public static void SetDoControlOptionEnumerable(IReadOnlyList<DoControlOption> doControlOptions) => s_DoControlOptions = doControlOptions;
        public static void SetDoSysLrfdLimitStateEnumerable(IReadOnlyList<DoSysLrfdLimitState> doSysLrfdLimitStates) => s_DoSysLrfdLimitStates = doSysLrfdLimitStates;
        public static void SetDoSysuperStructStageEnumerable(IReadOnlyList<DoSysSuperStructStage> doSysSuperStructStages) => s_DoSysSuperStructStages = doSysSuperStructStages;
        public static void SetDoAgencyBridgeDesignParameterEnumerable(IReadOnlyList<DoAgencyBridgeDesignParameter> doAgencyBridgeDesignParameters) => s_DoAgencyBridgeDesignParameters = doAgencyBridgeDesignParameters;
        public static void SetDoAgencyEnvironmentalParameterEnumerable(IReadOnlyList<DoAgencyEnvironmentalParameter> doAgencyEnvironmentalParameters) => s_DoAgencyEnvironmentalParameters = doAgencyEnvironmentalParameters;
        public static void SetDoSysDesignWaterLevelList(IReadOnlyList<DoSysDesignWaterLevel> doSysDesignWaterLevels) => s_DoSysDesignWaterLevels = doSysDesignWaterLevels;
    }
}
