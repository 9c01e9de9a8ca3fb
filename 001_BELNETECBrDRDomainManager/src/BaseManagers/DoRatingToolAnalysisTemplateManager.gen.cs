/*
 * Declares the persistence contract for rating tool analysis templates, looked up by id or name
 * and with name-uniqueness queries. It also supplies the two ways a template domain object is
 * built. Create first requires the user's create privilege for templates. It then follows the base
 * class hooks and the domain lifecycle calls over a new AbwRatingToolAnalTemplatePayloadCache.
 * CreateDomainFromPayloadCache wraps an existing cache without that check or those hooks. Both
 * paths attach an external reference service and build relationships from a freshly populated
 * domain-payload map, and both return null on failure.
 */
using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoRatingToolAnalysisTemplateManager : DoManagerBase
    {
        public abstract Domain.General.DoRatingToolAnalysisTemplate Retrieve(Int32 iTemplateId);

        public abstract Domain.General.DoRatingToolAnalysisTemplate RetrieveByName(String sName);

        /// <summary>
        /// Unlike some other managers, RetrieveAll is public here.
        /// </summary>
        public abstract IReadOnlyList<Domain.General.DoRatingToolAnalysisTemplate> RetrieveAll();

        public abstract bool Save(Domain.General.DoRatingToolAnalysisTemplate doRatingToolAnalysisTemplate);

        public abstract bool Delete(Int32 iTemplateId);

        public abstract bool IsUniqueName(String sName);

        public abstract bool IsUniqueName(String sName, Int32 iTemplateId);

        public abstract String FindUniqueName(String sName, Domain.General.DoRatingToolAnalysisTemplate doRatingToolAnalysisTemplate);

        public Domain.General.DoRatingToolAnalysisTemplate Create()
        {
            // The privilege check comes before PreCreate. A user without the
            // BDRatingToolAnalysisTemplate create privilege gets an error naming that privilege
            // and a null result, and no hook runs and no cache is created.
            if (!BELNETEC.BrDR.Sys.Security.SysSecurity.CanCreate(BELNETEC.BrDR.Sys.Privilege.BDRatingToolAnalysisTemplate))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("User does not have " + BELNETEC.BrDR.Sys.Security.SysSecurity.GetPrivilegeName(BELNETEC.BrDR.Sys.Privilege.BDRatingToolAnalysisTemplate) + " create privilege for DoRatingToolAnalysisTemplate");
                return null;
            }
            if (!PreCreate())
            {
                return null;
            }
            Payload.Cache.AbwRatingToolAnalTemplatePayloadCache thisPayloadCache = new Payload.Cache.AbwRatingToolAnalTemplatePayloadCache();
            // PostCreatePayloadCache can veto creation after the empty cache exists. In that case
            // null is returned with nothing logged here.
            if (!PostCreatePayloadCache(thisPayloadCache))
            {
                return null;
            }
            Domain.General.DoRatingToolAnalysisTemplate thisDomain = new Domain.General.DoRatingToolAnalysisTemplate();
            IDoDataControlObject thisDataObject = thisDomain;
            // CreateNew connects the domain object to the cache and to the current template
            // record. If it returns false, the failure is logged and creation stops.
            if (!thisDataObject.CreateNew((Payload.PayloadCacheBase)thisPayloadCache, (Payload.PayloadBase)thisPayloadCache.RatingToolAnalTemplatePayloadRecord.Current))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to create new DoRatingToolAnalysisTemplate class in DoRatingToolAnalysisTemplateManager!");
                return null;
            }
            DoExternalReferenceService thisReferenceService = new DoExternalReferenceService();
            thisDataObject.SetExternalReferenceService((IDoExternalReferenceService)thisReferenceService);
            DoDomainPayloadMap thisDomainPayloadMap = new DoDomainPayloadMap();
            // PopulateDomainPayloadMap has to fill the map before CreateInternalRelationships uses
            // it. Swapping the two calls would build relationships from an empty map.
            thisDataObject.PopulateDomainPayloadMap(thisDomainPayloadMap);
            thisDataObject.CreateInternalRelationships(thisDomainPayloadMap);
            if (!thisDataObject.PostCreateNewEarly())
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to post create new early DoRatingToolAnalysisTemplate class in DoRatingToolAnalysisTemplateManager");
                return null;
            }
            // Defaults go in between the early and late post-create calls, in the default system
            // unit, so only the late call and PostCreate see them.
            thisDomain.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
            if (!thisDataObject.PostCreateNewLate())
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to post create new late DoRatingToolAnalysisTemplate class in DoRatingToolAnalysisTemplateManager");
                return null;
            }
            // PostCreate is the last hook and receives the finished template. If it returns false,
            // null is returned.
            if (!PostCreate(thisDomain))
            {
                return null;
            }
            return thisDomain;
        }

        /// <summary>
        /// There is no privilege check and no PreCreate, PostCreate, early or late hooks on this
        /// path, and no defaults are applied. The cache must be an
        /// AbwRatingToolAnalTemplatePayloadCache, or the cast throws InvalidCastException.
        /// </summary>
        protected Domain.General.DoRatingToolAnalysisTemplate CreateDomainFromPayloadCache(Payload.PayloadCacheBase payloadCache)
        {
            Payload.General.AbwRatingToolAnalTemplatePayloadRecord thisRecord = ((Payload.Cache.AbwRatingToolAnalTemplatePayloadCache)payloadCache).RatingToolAnalTemplatePayloadRecord;
            Domain.General.DoRatingToolAnalysisTemplate thisDomain = new Domain.General.DoRatingToolAnalysisTemplate();
            IDoDataControlObject thisDataObject = thisDomain;
            if (!thisDataObject.Create(payloadCache, (Payload.PayloadBase)thisRecord.Current))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to create DoRatingToolAnalysisTemplate in DoRatingToolAnalysisTemplateManager!");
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
