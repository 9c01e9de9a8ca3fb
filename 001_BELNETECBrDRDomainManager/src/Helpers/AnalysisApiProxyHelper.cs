/*
 * Runs an analysis for a girder member alternative through three delegates that outside code
 * registers ahead of time. The static setters store the delegates in static fields, so every
 * instance shares them. DoAnalysis creates an analysis API object, builds a components object from
 * the supplied helper, then passes both with the member alternative to the analysis action.
 */
using System;

using BELNETEC.BrDR.Domain.Bridge;

namespace BELNETEC.BrDR.Domain.Manager.Helpers
{
    /// <summary>
    /// AnalysisApiProxyHelper helper methods and functions
    /// </summary>
    public class AnalysisApiProxyHelper
    {
        /// <summary>
        /// Shared by all instances; stays null until the matching Set method is called.
        /// </summary>
        private static Func<object> m_CreateAnalysisApiFunc;
        private static Func<AnalysisApiProxyComponentsHelper, object> m_CreateAnalysisComponentsFunc;
        private static Action<object, DoGirderMemberAlt, object> m_DoAnalysisGirderMemberAltAction;

        /// <summary>
        /// Sets the factory method for creating a new AnalysisApi
        /// </summary>
        public static void SetCreateNewAnalysisApiFunc(Func<object> createAnalysisApiFunc)
        {
            m_CreateAnalysisApiFunc = createAnalysisApiFunc;
        }
        
        /// <summary>
        /// Create Components
        /// </summary>
        public static void SetCreateAnalysisComponentsFunc(Func<AnalysisApiProxyComponentsHelper, object> createAnalysisComponentsFunc)
        {
            m_CreateAnalysisComponentsFunc = createAnalysisComponentsFunc;
        }
       
        /// <summary>
        /// Do Analysis
        /// </summary>
        public static void SetDoAnalysisAction(Action<object, DoGirderMemberAlt, object> doAnalysisGirderMemberAltAction)
        {
            m_DoAnalysisGirderMemberAltAction = doAnalysisGirderMemberAltAction;
        }

        /// <summary>
        /// Returns false and does nothing if any delegate is unregistered; true only means the
        /// action was invoked, not that the analysis succeeded.
        /// </summary>
        public bool DoAnalysis(DoGirderMemberAlt doGirderMemberAlt, AnalysisApiProxyComponentsHelper analysisApiProxyComponentsHelper)
        {
            // Each static field is read once into a local so that the null check and the call use
            // the same delegate, even if a setter runs on another thread in between.
            var createAnalysisApiFuncLocal = m_CreateAnalysisApiFunc;
            var createAnalysisComponentsFuncLocal = m_CreateAnalysisComponentsFunc;
            var doAnalysisGirderMemberAltActionLocal = m_DoAnalysisGirderMemberAltAction;

            if ((createAnalysisApiFuncLocal == null) || (createAnalysisComponentsFuncLocal == null) || (doAnalysisGirderMemberAltActionLocal == null))
                return false;

            // The API object must be created before the action is called, because the action
            // receives it as its first argument.
            var analysisApi = createAnalysisApiFuncLocal();

            var analysisApiProxyComponents = createAnalysisComponentsFuncLocal(analysisApiProxyComponentsHelper);

            doAnalysisGirderMemberAltActionLocal(analysisApi, doGirderMemberAlt, analysisApiProxyComponents);

            return true;
        }
    }
}
