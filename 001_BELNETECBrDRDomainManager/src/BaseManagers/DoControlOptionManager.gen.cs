namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	using System.Collections.Generic;
	
	using BELNETEC.BrDR.Domain.General;
	using BELNETEC.BrDR.Payload.Cache;

    /// <summary>
    /// Abstract base for control option managers. It declares no Create, Save or Delete, so control
    /// options can only be loaded and name-checked through this type.
    /// </summary>
    public abstract class DoControlOptionManager : DoManagerBase
    {
        #region Public Abstract Methods

        public abstract DoControlOption Retrieve(int iControlOptionId);
        public abstract DoControlOption RetrieveByName(string sName);
        public abstract IReadOnlyList<DoControlOption> RetrieveAll();
        public abstract bool IsUniqueName(string sName);
        public abstract bool IsUniqueName(string sName, int iControlOptionId);
        public abstract string FindUniqueName(string sName, DoControlOption doControlOption);
        #endregion

        /// <summary>
        /// Creates a domain object from the current payload record of the given payload cache.
        /// </summary>
        /// <param name="payloadCache">An payload cache, which contains the payload record you want in a Domain object</param>
        protected DoControlOption CreateDomainFromPayloadCache(Payload.PayloadCacheBase payloadCache)
        {
            // A cache of another type throws InvalidCastException. A null cache passes the cast
            // and fails when the record is read.
            AbwControlOptionPayloadCache abwControlOptionCache = (AbwControlOptionPayloadCache)payloadCache;
            var payload = abwControlOptionCache.ControlOptionPayloadRecord;

			DoControlOption newDoControlOption = new DoControlOption();
            IDoDataControlObject doDataControlObject = newDoControlOption;
			if (doDataControlObject.Create(payloadCache, payload.Current) == false)
            {
                BrDR.Sys.Error.SysError.Add("Failed to create DoControlOption in DoControlOptionManager!");
                return null;
            }

            // Set the external reference service
            DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
            // The service must be attached before the map is filled and relationships are built
            // from it.
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);

            // Loads the objects into the DoDomainPayloadMap
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);

            // Create the internal relationships for this object
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

			return newDoControlOption;
        }
    }
}
