/*
 * Defines the persistence contract for member results dead load cases, which can be looked up by
 * id or by name and have uniqueness checks for names. It also implements two builders. Create goes
 * through the base class hooks and the domain object's lifecycle calls to produce a new case over
 * an empty AbwResultsDlCasePayloadCache. CreateDomainFromPayloadCache wraps an existing cache
 * instead. Both builders wire an external reference service and a domain-payload map in the same
 * order, and both report failure by returning null.
 */
using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoMemberResultsDeadLoadCaseManager : DoManagerBase
    {
        public abstract Domain.BridgeResults.DoMemberResultsDeadLoadCase Retrieve(Int32 iDeadLoadCaseId);

        public abstract Domain.BridgeResults.DoMemberResultsDeadLoadCase RetrieveByName(String sName);

        /// <summary>
        /// RetrieveAll is protected, so callers outside subclasses reach cases only by id or by
        /// name.
        /// </summary>
        protected abstract IReadOnlyList<Domain.BridgeResults.DoMemberResultsDeadLoadCase> RetrieveAll();

        public abstract bool Save(Domain.BridgeResults.DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase);

        public abstract bool Delete(Int32 iDeadLoadCaseId);

        public abstract bool IsUniqueName(String sName);

        public abstract bool IsUniqueName(String sName, Int32 iDeadLoadCaseId);

        public abstract String FindUniqueName(String sName, Domain.BridgeResults.DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase);

        /// <summary>
        /// Order matters here: PreCreate, then the cache and PostCreatePayloadCache, then
        /// CreateNew, reference service, map and relationships, then the early hook, defaults, the
        /// late hook and finally PostCreate. The first step that returns false ends the method with
        /// null.
        /// </summary>
        public Domain.BridgeResults.DoMemberResultsDeadLoadCase Create()
        {
            if (!PreCreate())
            {
                return null;
            }
            Payload.Cache.AbwResultsDlCasePayloadCache thisPayloadCache = new Payload.Cache.AbwResultsDlCasePayloadCache();
            if (!PostCreatePayloadCache(thisPayloadCache))
            {
                return null;
            }
            Domain.BridgeResults.DoMemberResultsDeadLoadCase thisDomain = new Domain.BridgeResults.DoMemberResultsDeadLoadCase();
            IDoDataControlObject thisDataObject = thisDomain;
            // The domain object is created against the cache's ResultsDlCasePayloadRecord.Current
            // payload, which ties it to that record for later access.
            if (!thisDataObject.CreateNew((Payload.PayloadCacheBase)thisPayloadCache, (Payload.PayloadBase)thisPayloadCache.ResultsDlCasePayloadRecord.Current))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to create new DoMemberResultsDeadLoadCase class in DoMemberResultsDeadLoadCaseManager!");
                return null;
            }
            DoExternalReferenceService thisReferenceService = new DoExternalReferenceService();
            thisDataObject.SetExternalReferenceService((IDoExternalReferenceService)thisReferenceService);
            DoDomainPayloadMap thisDomainPayloadMap = new DoDomainPayloadMap();
            thisDataObject.PopulateDomainPayloadMap(thisDomainPayloadMap);
            // Internal relationships are built from the map that PopulateDomainPayloadMap has just
            // filled, so the map must be populated first.
            thisDataObject.CreateInternalRelationships(thisDomainPayloadMap);
            if (!thisDataObject.PostCreateNewEarly())
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to post create new early DoMemberResultsDeadLoadCase class in DoMemberResultsDeadLoadCaseManager");
                return null;
            }
            // SetDefaults runs after PostCreateNewEarly and before PostCreateNewLate, and it uses
            // the system's default unit id.
            thisDomain.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
            if (!thisDataObject.PostCreateNewLate())
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to post create new late DoMemberResultsDeadLoadCase class in DoMemberResultsDeadLoadCaseManager");
                return null;
            }
            // The base class PostCreate hook gets the fully wired object last. If it refuses, null
            // is returned with no message from this method.
            if (!PostCreate(thisDomain))
            {
                return null;
            }
            return thisDomain;
        }

        /// <summary>
        /// This builds from a cache that is already loaded. It casts to
        /// AbwResultsDlCasePayloadCache, so another cache type throws InvalidCastException. It
        /// skips the create hooks and SetDefaults, keeping the stored values as they are.
        /// </summary>
        protected Domain.BridgeResults.DoMemberResultsDeadLoadCase CreateDomainFromPayloadCache(Payload.PayloadCacheBase payloadCache)
        {
            Payload.BridgeResults.AbwResultsDlCasePayloadRecord thisRecord = ((Payload.Cache.AbwResultsDlCasePayloadCache)payloadCache).ResultsDlCasePayloadRecord;
            Domain.BridgeResults.DoMemberResultsDeadLoadCase thisDomain = new Domain.BridgeResults.DoMemberResultsDeadLoadCase();
            IDoDataControlObject thisDataObject = thisDomain;
            if (!thisDataObject.Create(payloadCache, (Payload.PayloadBase)thisRecord.Current))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to create DoMemberResultsDeadLoadCase in DoMemberResultsDeadLoadCaseManager!");
                return null;
            }
            DoExternalReferenceService thisReferenceService = new DoExternalReferenceService();
            thisDataObject.SetExternalReferenceService((IDoExternalReferenceService)thisReferenceService);
            DoDomainPayloadMap thisDomainPayloadMap = new DoDomainPayloadMap();
            thisDataObject.PopulateDomainPayloadMap(thisDomainPayloadMap);
            thisDataObject.CreateInternalRelationships(thisDomainPayloadMap);
            return thisDomain;
        }
    }
}
