/*
 * Defines the persistence contract for analysis module components, which are keyed by a String
 * GUID instead of an integer id and can also be found by name. The contract also has
 * name-uniqueness queries. Create produces a new component over a fresh
 * AbwSysAnalModuleComponentPayloadCache, passing through the base class hooks and the domain
 * lifecycle calls in a fixed order. CreateDomainFromPayloadCache wraps a cache that already holds
 * a record. Both builders wire a new external reference service and a domain-payload map, and both
 * signal failure with null.
 */
using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoSysAnalysisModuleComponentManager : DoManagerBase
    {
        public abstract Domain.Sys.DoSysAnalysisModuleComponent Retrieve(String sComponentGuid);

        public abstract Domain.Sys.DoSysAnalysisModuleComponent RetrieveByName(String sName);

        public abstract IReadOnlyList<Domain.Sys.DoSysAnalysisModuleComponent> RetrieveAll();

        public abstract bool Save(Domain.Sys.DoSysAnalysisModuleComponent doSysAnalysisModuleComponent);

        public abstract bool Delete(String sComponentGuid);

        public abstract bool IsUniqueName(String sName);

        /// <summary>
        /// This overload takes the component's GUID string as its second argument, where other
        /// managers take an integer id.
        /// </summary>
        public abstract bool IsUniqueName(String sName, String sComponentGuid);

        public abstract String FindUniqueName(String sName, Domain.Sys.DoSysAnalysisModuleComponent doSysAnalysisModuleComponent);

        /// <summary>
        /// Steps run strictly in order and stop at the first false. Hook refusals from PreCreate,
        /// PostCreatePayloadCache and PostCreate return null without a message from this method.
        /// Failures in the domain calls are logged through SysError.
        /// </summary>
        public Domain.Sys.DoSysAnalysisModuleComponent Create()
        {
            if (!PreCreate())
            {
                return null;
            }
            Payload.Cache.AbwSysAnalModuleComponentPayloadCache thisPayloadCache = new Payload.Cache.AbwSysAnalModuleComponentPayloadCache();
            if (!PostCreatePayloadCache(thisPayloadCache))
            {
                return null;
            }
            Domain.Sys.DoSysAnalysisModuleComponent thisDomain = new Domain.Sys.DoSysAnalysisModuleComponent();
            IDoDataControlObject thisDataObject = thisDomain;
            // CreateNew binds the new component to the cache and to
            // SysAnalModuleComponentPayloadRecord.Current, so the cache must be created first.
            if (!thisDataObject.CreateNew((Payload.PayloadCacheBase)thisPayloadCache, (Payload.PayloadBase)thisPayloadCache.SysAnalModuleComponentPayloadRecord.Current))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to create new DoSysAnalysisModuleComponent class in DoSysAnalysisModuleComponentManager!");
                return null;
            }
            DoExternalReferenceService thisReferenceService = new DoExternalReferenceService();
            thisDataObject.SetExternalReferenceService((IDoExternalReferenceService)thisReferenceService);
            DoDomainPayloadMap thisDomainPayloadMap = new DoDomainPayloadMap();
            // The map filled here is what CreateInternalRelationships reads on the next line, so
            // the order of these two calls must not change.
            thisDataObject.PopulateDomainPayloadMap(thisDomainPayloadMap);
            thisDataObject.CreateInternalRelationships(thisDomainPayloadMap);
            if (!thisDataObject.PostCreateNewEarly())
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to post create new early DoSysAnalysisModuleComponent class in DoSysAnalysisModuleComponentManager");
                return null;
            }
            // SetDefaults sits between PostCreateNewEarly and PostCreateNewLate and uses the
            // default system unit id.
            thisDomain.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
            if (!thisDataObject.PostCreateNewLate())
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to post create new late DoSysAnalysisModuleComponent class in DoSysAnalysisModuleComponentManager");
                return null;
            }
            if (!PostCreate(thisDomain))
            {
                return null;
            }
            return thisDomain;
        }

        /// <summary>
        /// This wraps an existing cache. It uses Create instead of CreateNew, skips every hook and
        /// SetDefaults, and keeps the stored values as they are. A cache that is not an
        /// AbwSysAnalModuleComponentPayloadCache throws InvalidCastException at the cast.
        /// </summary>
        protected Domain.Sys.DoSysAnalysisModuleComponent CreateDomainFromPayloadCache(Payload.PayloadCacheBase payloadCache)
        {
            Payload.Sys.AbwSysAnalModuleComponentPayloadRecord thisRecord = ((Payload.Cache.AbwSysAnalModuleComponentPayloadCache)payloadCache).SysAnalModuleComponentPayloadRecord;
            Domain.Sys.DoSysAnalysisModuleComponent thisDomain = new Domain.Sys.DoSysAnalysisModuleComponent();
            IDoDataControlObject thisDataObject = thisDomain;
            if (!thisDataObject.Create(payloadCache, (Payload.PayloadBase)thisRecord.Current))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to create DoSysAnalysisModuleComponent in DoSysAnalysisModuleComponentManager!");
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
