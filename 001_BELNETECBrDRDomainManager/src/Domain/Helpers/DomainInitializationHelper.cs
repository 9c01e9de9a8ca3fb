/*
 * Keeps two session-start objects in static fields that the whole process shares, so a later set
 * replaces the value for every caller. A get before the matching set returns null. The other
 * setters accept their lists and drop them, so the order of calls matters only for the two stored
 * objects.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Sys;

namespace BELNETEC.BrDR.Domain.Helpers
{
    /// <summary>
    /// The library and preference data that a session loads once when it starts: only the library default and the default
    /// preference template are read again, so only those are kept.
    /// </summary>
    public static class DomainInitializationHelper
    {
        /// <summary>
        /// Written only by SetDoLibDefault and read by GetDoLibDefault; no lock guards it, so a
        /// reader may see the object from before or after a concurrent set.
        /// </summary>
        private static DoLibDefault s_DoLibDefault;
        /// <summary>
        /// Written only by SetDefaultDoGeneralPreferenceTemplate; it is the template as handed in,
        /// not picked from the preference list passed to SetDoGeneralPreferenceEnumerable.
        /// </summary>
        private static DoGeneralPreferenceTemplate s_DefaultDoGeneralPreferenceTemplate;

        /// <summary>
        /// Like every setter here whose body is empty, this stores nothing, so there is no getter
        /// to read the list back, and passing null has no effect.
        /// </summary>
        public static void SetDoAnalysisModuleEnumerable(IReadOnlyList<DoSysAnalysisModule> doAnalysisModules) { }
        public static void SetDoLibDefault(DoLibDefault doLibDefault) => s_DoLibDefault = doLibDefault;
        public static DoLibDefault GetDoLibDefault() => s_DoLibDefault;
        public static void SetDoGeneralPreferenceEnumerable(IReadOnlyList<DoGeneralPreference> doGeneralPreferences) { }
        public static void SetDefaultDoGeneralPreferenceTemplate(DoGeneralPreferenceTemplate doGeneralPreferenceTemplate) => s_DefaultDoGeneralPreferenceTemplate = doGeneralPreferenceTemplate;
        public static DoGeneralPreferenceTemplate GetDefaultDoGeneralPreferenceTemplate() => s_DefaultDoGeneralPreferenceTemplate;
        public static void SetDoLibTimberSpeciesEnumerable(IReadOnlyList<DoLibTimberSpecies> doLibTimberSpecies) { }
        public static void SetDoLibTimberGradingRuleAgencyEnumerable(IReadOnlyList<DoLibTimberGradingRuleAgency> doLibTimberGradingRuleAgencies) { }
        public static void SetDoLibTimberSizeClassificationEnumerable(IReadOnlyList<DoLibTimberSizeClassification> doLibTimberSizeClassifications) { }
        public static void SetDoLibTimberCommercialGradeEnumerable(IReadOnlyList<DoLibTimberCommercialGrade> doLibTimberCommercialGrades) { }
        public static void SetDoControlOptionEnumerable(IReadOnlyList<DoControlOption> doControlOptions) { }
        public static void SetDoSysLrfdLimitStateEnumerable(IReadOnlyList<DoSysLrfdLimitState> doSysLrfdLimitStates) { }
        public static void SetDoSysuperStructStageEnumerable(IReadOnlyList<DoSysSuperStructStage> doSysSuperStructStages) { }
        public static void SetDoAgencyBridgeDesignParameterEnumerable(IReadOnlyList<DoAgencyBridgeDesignParameter> doAgencyBridgeDesignParameters) { }
        public static void SetDoAgencyEnvironmentalParameterEnumerable(IReadOnlyList<DoAgencyEnvironmentalParameter> doAgencyEnvironmentalParameters) { }
        public static void SetDoSysDesignWaterLevelList(IReadOnlyList<DoSysDesignWaterLevel> doSysDesignWaterLevels) { }
    }
}
