/*
 * Builds the system data dictionary from every data-dictionary payload and hands it to
 * SysDataDictionary. Initialize fetches the payloads, fills one BrObjectInitializer per
 * table/attribute pair through SetBrObjectInit, and stores it under lowercased names. Then it
 * loads the whole map in one call. Because the map is cleared first, calling Initialize again
 * rebuilds the map rather than adding to it.
 */
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Data;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.Helpers
{
    /// <summary>
    /// System Data Dictionary Initialization Helper
    /// </summary>
    public class SysDataDictionaryInitializationHelper
    {
        /// <summary>
        /// InitDictionary map
        /// </summary>
        public Dictionary<Tuple<string, string>, BrObjectInitializer> InitDictionaryMap => m_InitDictionaryMap;

        /// <summary>
        /// initialize
        /// </summary>
        public bool Initialize()
        {
            // Clearing first lets a second call rebuild the map instead of failing on duplicate
            // keys.
            m_InitDictionaryMap.Clear();

            // A null result means no payloads could be retrieved; the method then fails before
            // anything is loaded.
            var enumerable = BRIDGEWare.GetManager<DoSysDataDictionarySummaryManager>().RetrieveAllPayloads();

            if (enumerable == null)
                return false;

            foreach (var abwSysDataDictionaryPayload in enumerable)
            {
                BrObjectInitializer brObjectInitializer = new BrObjectInitializer();
                SetBrObjectInit(brObjectInitializer, abwSysDataDictionaryPayload);

                // Keys are the lowercased table and attribute names, so two payloads that differ
                // only in case share a key, and Dictionary.Add throws on the second one.
                if (brObjectInitializer != null)
                    m_InitDictionaryMap.Add(Tuple.Create(abwSysDataDictionaryPayload.TableName.ToLower(), abwSysDataDictionaryPayload.AttributeName.ToLower()), brObjectInitializer);
            }

            // The complete map goes to SysDataDictionary in one call; its failure makes Initialize
            // return false.
            if (!SysDataDictionary.LoadData(m_InitDictionaryMap))
                return false;

            return true;
        }

        /// <summary>
        /// Sets the local BrObjectInit from the given BrObjectInit
        /// </summary>
        protected void SetBrObjectInit(BrObjectInitializer brInit, Payload.Sys.AbwSysDataDictionaryPayload payload)
        {
            brInit.ReadOnly = false;
            brInit.Nullable = payload.NullAllowedInd;
            brInit.DataType = payload.DataType;
            // A missing bitmask defaults to Logical and Schedule combined; otherwise the stored
            // value is converted to a 16-bit mask.
            brInit.CriticalDataItemBitmask = (payload.CriticalDataItemBitmask == null) ?  Convert.ToUInt16(BrCriticalTypeRequired.Logical |BrCriticalTypeRequired.Schedule) : Convert.ToUInt16(payload.CriticalDataItemBitmask);
            brInit.BinaryDefaultValue = (byte[])null;
            brInit.BoolDefaultValue = false;

            // Each missing unit or type id becomes 0.
            brInit.StoredUnitId = !payload.StoredUnitId.HasValue ? 0 : payload.StoredUnitId.Value;
            brInit.SiUnitId = !payload.SiUnitId.HasValue ? 0 : payload.SiUnitId.Value;
            brInit.UsUnitId = !payload.UsUnitId.HasValue ? 0 : payload.UsUnitId.Value;
            brInit.RealMinValue = payload.MinRealValue;
            brInit.RealMaxValue =  payload.MaxRealValue;

            brInit.RealDefaultSiValue = payload.DefaultSiValue;
            brInit.RealDefaultUsValue = payload.DefaultUsValue;
            brInit.SiEditMask = payload.SiMask;
            brInit.UsEditMask = payload.UsMask;

            brInit.TypeDefaultTypeId = !payload.DefaultType.HasValue ? 0 : payload.DefaultType.Value;
            brInit.TypeCategoryId = !payload.TypeCategoryId.HasValue ? 0 : payload.TypeCategoryId.Value;

            brInit.TimeMinValue = DateTime.MinValue;
            brInit.TimeMaxValue = DateTime.MaxValue;
            brInit.TimeDefaultValue = new DateTime();
            // True only when the indicator is present and true; null counts as false.
            brInit.TimeStoresGmtDateTime = (payload.StoresGmtTimestampInd != null && payload.StoresGmtTimestampInd == true);

            brInit.IntMinValue = payload.MinIntValue;
            brInit.IntMaxValue = payload.MaxIntValue;
            brInit.IntDefaultValue = payload.DefaultIntValue;

            // No string length means no limit, stored as Int32.MaxValue.
            brInit.StringMaxLength = !payload.StringLength.HasValue ? Int32.MaxValue : payload.StringLength.Value;
            brInit.StringDefaultValue = string.Empty;

            // NullDefault is only ever cleared here, and only when a usable default exists;
            // otherwise the initializer keeps its existing value. For example, a Type attribute
            // named "SPAN_TYPE" with a DefaultType clears it, while a Type attribute without the
            // suffix needs DefaultIntValue instead. The suffix test is case-sensitive.
            if (payload.DataType == BrDataType.Type)
            {
                // If this is a type attribute (ending with "_TYPE"), the default value should be a DefaultType - not a null.

                // Otherwise the default should be either an IntDefault or a SiDefault
                if (payload.AttributeName.EndsWith("_TYPE"))
                {
                    if (payload.DefaultType.HasValue)
                        brInit.NullDefault = false;
                }
                else
                    if (payload.DefaultIntValue.HasValue)
                    brInit.NullDefault = false;
            }
            else if (payload.DataType == BrDataType.Int)
            {
                if (payload.DefaultIntValue.HasValue)
                    brInit.NullDefault = false;
            }
            else if (payload.DataType == BrDataType.Float || payload.DataType == BrDataType.Double)
            {
                // Floating values need both the SI and the US default; if only one is present,
                // NullDefault is left unchanged.
                if (payload.DefaultSiValue.HasValue && payload.DefaultUsValue.HasValue)
                    brInit.NullDefault = false;
            }

            //do not change the ordering
            if (payload.DataType == BrDataType.Bool)
            {
                // The name is lowercased before matching. "Deck_Ind" forces NullDefault to true,
                // while "NHS_IND" becomes "nhs_ind", matches the exclusion and is left unchanged.
                if (payload.AttributeName.ToLower().EndsWith("_ind") && payload.AttributeName.ToLower().CompareTo("nhs_ind") != 0)
                {
                    brInit.NullDefault = true;
                }
            }

        }
        /// <summary>
        /// Protected so derived helpers can reach the same map that InitDictionaryMap exposes.
        /// </summary>
        protected Dictionary<Tuple<string, string>, BrObjectInitializer> m_InitDictionaryMap = new Dictionary<Tuple<string, string>, BrObjectInitializer>();
    }
}
