using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.General;
using BELNETEC.BrDR.Repository.Bridge;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using BELNETEC.BrDR.Domain.Manager;
using static BELNETEC.BrDR.Sys.Security.SysSecurity;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
  /// <summary>
  /// Database-backed bridge properties manager. All of its repositories share one BrContext built
  /// over a single connection, and they report failures through OnRepositoryErrorAction.
  /// </summary>
  internal class DoBridgePropertiesManagerDatabase : DoBridgePropertiesManager
  {
    #region "Properties"

    private BrContext m_BrContext;
    private AbwVSqlBridgeGroupRepository m_AbwVSqlBridgeGroupRepository;
    private AbwVBridgeGroupRepository m_AbwVBridgeGroupRepository;
    private AbwVBridgeCheckoutStatusRepository m_AbwVBridgeCheckoutStatusRepository;
    private AbwBridgeExchangeRepository m_AbwBridgeExchangeRepository;
    private AbwGroupBridgeRepository m_AbwGroupBridgeRepository;

    #endregion

    #region "Construction"

    public DoBridgePropertiesManagerDatabase()
    {
      // The connection is fetched once per manager instance. Every repository below reads through
      // this same context.
      DbConnection connection = SysDatabase.GetConnection();
      m_BrContext = new BrContext(connection);

      m_AbwVSqlBridgeGroupRepository = new AbwVSqlBridgeGroupRepository(m_BrContext, OnRepositoryErrorAction);
      m_AbwVBridgeGroupRepository = new AbwVBridgeGroupRepository(m_BrContext, OnRepositoryErrorAction);
      m_AbwVBridgeCheckoutStatusRepository = new AbwVBridgeCheckoutStatusRepository(m_BrContext, OnRepositoryErrorAction);
      m_AbwBridgeExchangeRepository = new AbwBridgeExchangeRepository(m_BrContext, OnRepositoryErrorAction);
      m_AbwGroupBridgeRepository = new AbwGroupBridgeRepository(m_BrContext, OnRepositoryErrorAction);
    }

    #endregion

    #region "Retrieval"

    /// <summary>
    /// Retrieves the <see cref="T:BELNETEC.BrDR.Domain.General.DoBridgeProperties" /> object based on the <paramref name="iBridgeId" />.
    /// </summary>
    /// <param name="iBridgeId">The bridge identifier.</param>
    /// <returns>
    /// Returns the <see cref="T:BELNETEC.BrDR.Domain.General.DoBridgeProperties" /> object based on the <paramref name="iBridgeId" />.
    /// </returns>
    public override DoBridgeProperties RetrieveByBridgeId(int iBridgeId)
    {
      DoBridgeProperties doBridgeProperties = InternalRetrieve(iBridgeId);
      return doBridgeProperties;
    }

    /// <summary>Retrieves the specified bridge identifier list.</summary>
    /// <param name="bridgeIdEnumerable">The bridge identifier enumerable.</param>
    /// <returns></returns>
    public override IReadOnlyList<DoBridgeProperties> RetrieveByBridgeId(IEnumerable<int> bridgeIdEnumerable)
    {
      List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
      List<DoBridgeProperties> retList = new List<DoBridgeProperties>();

      // Ids are sent in batches of at most 100 per query. For example, 250 ids give three queries
      // of 100, 100 and 50. An empty input never enters the loop, so no query runs and an empty
      // list is returned.
      int iMax = 100;
      int iBridgeIdCount = bridgeIdList.Count;
      int index = 0;
      while (index < iBridgeIdCount)
      {
        // iLoopMax is an absolute end index, not a batch length. The inner loop advances index
        // itself, so each pass of the while loop starts where the previous batch stopped.
        int iLoopMax = Math.Min(iBridgeIdCount, index + iMax);

        StringBuilder sb = new StringBuilder();
        sb.Append("bridge_id IN (");

        for (; index < iLoopMax; index++)
        {
          int bridgeId = bridgeIdList[index];
          // Only the last id in a batch closes the parenthesis. A batch therefore reads like
          // "bridge_id IN (4, 7, 9)".
          if (index < iLoopMax - 1)
          {
            sb.Append(string.Format("{0}, ", bridgeId));
          }
          else
          {
            sb.Append(string.Format("{0})", bridgeId));
          }
        }

        // Each batch also fetches check-out and exchange data for its own bridges. Results are
        // appended batch by batch, so they do not follow input order. An id repeated within one
        // batch matches its row once, but an id repeated in two different batches is returned
        // twice.
        IReadOnlyList<DoBridgeProperties> partialRetrieveDoBridgePropertiesList = InternalRetrieveAll(null, null, null, sb.ToString());
        retList.AddRange(partialRetrieveDoBridgePropertiesList);
      }

      return retList.AsReadOnly();
    }

    /// <summary>
    /// Retrieves all bridges by the specified <paramref name="sFilter" />.
    /// </summary>
    /// <param name="sFilter">The filter.</param>
    /// <returns>
    /// Returns a list of <see cref="T:BELNETEC.BrDR.Domain.General.DoBridgeProperties" /> objects filtered by the specified <paramref name="sFilter" />.
    /// </returns>
    public override IReadOnlyList<DoBridgeProperties> RetrieveByFilter(string sFilter)
    {
      IReadOnlyList<DoBridgeProperties> retList = InternalRetrieveAll(null, null, null, sFilter);
      return retList;
    }

    /// <summary>
    /// Retrieves all bridges by the specified <paramref name="iGroupId" />.
    /// </summary>
    /// <param name="iGroupId">The GROUP identifier.</param>
    /// <returns>
    /// Returns a list of <see cref="T:BELNETEC.BrDR.Domain.General.DoBridgeProperties" /> objects filtered by the specified <paramref name="iGroupId" />.
    /// </returns>
    public override IReadOnlyList<DoBridgeProperties> RetrieveByGroup(int iGroupId)
    {
      IReadOnlyList<DoBridgeProperties> retList = InternalRetrieveAll(iGroupId, null, null, null);
      return retList;
    }

    /// <summary>
    /// Retrieves all bridges by the specified <paramref name="iGroupId" /> and <paramref name="sFilter" />.
    /// </summary>
    /// <param name="iGroupId">The GROUP identifier.</param>
    /// <param name="sFilter">The filter.</param>
    /// <returns>
    /// Returns a list of <see cref="T:BELNETEC.BrDR.Domain.General.DoBridgeProperties" /> objects filtered by the specified <paramref name="iGroupId" />
    /// and <paramref name="sFilter" />.
    /// </returns>
    public override IReadOnlyList<DoBridgeProperties> RetrieveByGroupAndFilter(int iGroupId, string sFilter)
    {
      IReadOnlyList<DoBridgeProperties> retList = InternalRetrieveAll(iGroupId, null, null, sFilter);
      return retList;
    }

    /// <summary>
    /// Retrieves all bridges.
    /// </summary>
    /// <returns>
    /// Returns a list of <see cref="T:BELNETEC.BrDR.Domain.General.DoBridgeProperties" /> objects.
    /// </returns>
    public override IReadOnlyList<DoBridgeProperties> RetrieveAll()
    {
      IReadOnlyList<DoBridgeProperties> retList = InternalRetrieveAll(null, null, null, null);
      return retList;
    }

    /// <summary>
    /// Retrieves all bridges in a sequential range.
    /// </summary>
    /// <param name="iStartRange">The starting position of the range.</param>
    /// <param name="iEndRange">The end of the range.</param>
    /// <returns>
    /// Returns a list of <see cref="T:BELNETEC.BrDR.Domain.General.DoBridgeProperties" /> objects.
    /// </returns>
    public override IReadOnlyList<DoBridgeProperties> RetrieveAll(int iStartRange, int iEndRange)
    {
      IReadOnlyList<DoBridgeProperties> retList = InternalRetrieveAll(null, iStartRange, iEndRange, null);
      return retList;
    }

    /// <summary>
    /// Retrieves all bridges in a sequential range.
    /// </summary>
    /// <param name="iGroupId">The GROUP identifier.</param>
    /// <param name="iStartRange">The starting position of the range.</param>
    /// <param name="iEndRange">The end of the range.</param>
    /// <returns>
    /// Returns a list of <see cref="T:BELNETEC.BrDR.Domain.General.DoBridgeProperties" /> objects.
    /// </returns>
    public override IReadOnlyList<DoBridgeProperties> RetrieveByGroup(int iGroupId, int iStartRange, int iEndRange)
    {
      IReadOnlyList<DoBridgeProperties> retList = InternalRetrieveAll(iGroupId, iStartRange, iEndRange, null);
      return retList;
    }

    /// <summary>
    /// Retrieves all deleted bridges.
    /// </summary>
    /// <returns>
    /// Returns a list of <see cref="T:BELNETEC.BrDR.Domain.General.DoBridgeProperties" /> objects.
    /// </returns>
    public override IReadOnlyList<DoBridgeProperties> RetrieveDeletedBridges()
    {
      IReadOnlyList<DoBridgeProperties> retList = InternalRetrieveAll(null, null, null, null, true);
      return retList;
    }

    #endregion

    #region "Count"

    /// <summary>
    /// Gets the count.
    /// </summary>
    /// <returns>
    /// Returns a count of the number of bridges in the database.
    /// </returns>
    public override int GetCount()
    {
      int count = m_AbwVSqlBridgeGroupRepository.GetCount();
      return count;
    }

    /// <summary>
    /// Gets the count based on the GroupId.
    /// </summary>
    /// <param name="iGroupId">The GROUP identifier.</param>
    /// <returns>
    /// Returns a count of the number of bridges in the database for a
    /// specific GroupId.
    /// </returns>
    public override int GetCount(int iGroupId)
    {
      // Get the AbwGroupBridgePayload
      AbwGroupBridgePayload abwGroupBridgePayload = m_AbwGroupBridgeRepository.Read(iGroupId);
      if (abwGroupBridgePayload == null)
      {
        // -1 means the group row was not found, which keeps it distinct from a group that exists
        // but has zero bridges.
        return -1;
      }

      int count = 0;
      if (abwGroupBridgePayload.UseSqlInd == true)
      {
        string sqlWhere = abwGroupBridgePayload.SqlText;
        // A SQL group with blank SqlText is counted with the unfiltered GetCount instead of the
        // where-based count.
        if (string.IsNullOrWhiteSpace(sqlWhere))
        {
          count = m_AbwVSqlBridgeGroupRepository.GetCount();
        }
        else
        {
          count = m_AbwVSqlBridgeGroupRepository.GetCountWhereNotIncludeDeleteBridges(sqlWhere);
        }
      }
      else
      {
        // Groups that do not use SQL are counted by their stored bridge membership.
        count = m_AbwVBridgeGroupRepository.GetCountByGroupId(iGroupId);
      }

      return count;
    }

    /// <summary>
    /// Gets the count for the records retrieved using m_AbwSqlBridgeGroup.
    /// </summary>
    /// <returns>
    /// Returns a count of the number of bridges in the database for a org.
    /// </returns>
    public override int GetSqlBridgeGroupCount()
    {
      int count = m_AbwVSqlBridgeGroupRepository.GetCountWhereNotIncludeDeleteBridges(string.Empty);
      return count;
    }

    /// <summary>
    /// Gets the count of the deleted bridges.
    /// </summary>
    /// <returns>
    /// Returns the count of the deleted bridges.
    /// </returns>
    public override int GetDeletedBridgesCount()
    {
      int count = m_AbwVSqlBridgeGroupRepository.GetDeletedBridgesCount();
      return count;
    }

    #endregion

    #region "Internal Retrieve"

    /// <summary>
    /// Retrieves the specified bridge identifier.
    /// </summary>
    /// <param name="iBridgeId">The bridge identifier.</param>
    /// <returns>Returns the <see cref="DoBridgeProperties"/>.</returns>
    private DoBridgeProperties InternalRetrieve(int iBridgeId)
    {
      DoBridgeProperties doBridgeProperties = null;
      try
      {
        IReadOnlyList<AbwVSqlBridgeGroupPayload> abwVSqlBridgeGroupPayloadList = m_AbwVSqlBridgeGroupRepository.ReadAllWhere(string.Format("bridge_id = {0}", iBridgeId));
        // Zero rows and more than one row both return null, the same value returned on an
        // exception. Callers cannot tell these cases apart.
        if (abwVSqlBridgeGroupPayloadList.Count != 1)
        {
          return null;
        }
        AbwVSqlBridgeGroupPayload abwVSqlBridgeGroupPayload = abwVSqlBridgeGroupPayloadList[0];
        
        doBridgeProperties = new DoBridgeProperties();
        // The base properties must be loaded first, because the check-out and exchange lookups
        // read BridgeId from this object.
        doBridgeProperties.CreateSqlBridgeGroupPayload(abwVSqlBridgeGroupPayload);

        InternalRetrieveBridgeCheckOutData(doBridgeProperties);
        InternalRetrieveBridgeExchangeData(doBridgeProperties);
      }
      catch (System.Exception ex)
      {
        // Exceptions never leave this method. They are logged and turned into a null result.
        SysError.Add("Error retrieving DoBridgeProperties!", "InternalRetrieve", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\DatabaseManagers\DoBridgePropertiesManagerDatabase.cs", 195);
        SysError.Add(ex, "InternalRetrieve", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\DatabaseManagers\DoBridgePropertiesManagerDatabase.cs", 196);
        return null;
      }

      return doBridgeProperties;
    }

    /// <summary>
    /// Retrieves all bridges for the specified group (or all bridges if the specified group is null)
    /// and for the specified bridgeFilter (or all bridges if the specified bridgeFilter is blank).
    /// </summary>
    /// <param name="iGroupId">The GROUP identifier.</param>
    /// <param name="iStartRange">The starting position of the bridge selection range</param>
    /// <param name="iEndRange">The ending position of the bridge selection range.</param>
    /// <param name="sBridgeFilter">The bridge filter.</param>
    /// <param name="bIncludeDeleted">If true includes deleted bridges in list. If false (default) excludes deleted bridges.</param>
    /// <returns>
    /// Returns an ObservableCollection of DoBridgeProperties.
    /// </returns>
    private IReadOnlyList<DoBridgeProperties> InternalRetrieveAll(int? iGroupId, int? iStartRange, int? iEndRange, string sBridgeFilter, bool bIncludeDeleted = false)
    {
      List<DoBridgeProperties> retList = new List<DoBridgeProperties>();
      Dictionary<int, DoBridgeProperties> bridgeIdToDoBridgePropertiesDic = new Dictionary<int, DoBridgeProperties>();

      // Get the bridges.
      try
      {
        // bUseSql defaults to true. With no group id, or a group id whose row is not found, the
        // query runs against the SQL view and uses only sBridgeFilter as its where clause.
        bool bUseSql = true;
        string sSqlGroupFilter = null;

        // Get the sql group filter if there is one
        if (iGroupId != null)
        {
          AbwGroupBridgePayload abwGroupBridgePayload = m_AbwGroupBridgeRepository.Read(iGroupId.Value);
          if (abwGroupBridgePayload != null)
          {
            if (abwGroupBridgePayload.UseSqlInd == true)
            {
              bUseSql = true;
              sSqlGroupFilter = abwGroupBridgePayload.SqlText;
            }
            else
            {
              // This branch is reached only when iGroupId has a value and the group row exists, so
              // iGroupId.Value in the else branch below is always set.
              bUseSql = false;
            }
          }
        }

        // Use a Sql filter
        if (bUseSql == true)
        {
          // Get the Sql where filter for the group bridges
          string sBridgeWhere = GetSqlGroupBridgeFilter(sBridgeFilter, sSqlGroupFilter);
          IReadOnlyList<AbwVSqlBridgeGroupPayload> abwVSqlBridgeGroupPayloadList = m_AbwVSqlBridgeGroupRepository.ReadAllRange(sBridgeWhere, iStartRange, iEndRange, bIncludeDeleted);
          foreach (var abwVSqlBridgeGroupPayload in abwVSqlBridgeGroupPayloadList)
          {
            DoBridgeProperties doBridgeProperties = new DoBridgeProperties();
            doBridgeProperties.CreateSqlBridgeGroupPayload(abwVSqlBridgeGroupPayload);
            int iBridgeId = abwVSqlBridgeGroupPayload.BridgeId;
            retList.Add(doBridgeProperties);
            // Dictionary.Add throws if the repository returns two rows with the same BridgeId. The
            // catch below then makes the whole call return null.
            bridgeIdToDoBridgePropertiesDic.Add(iBridgeId, doBridgeProperties); 
          }
        }
        else
        {
          // Just retrieve the bridges for a group.
          IReadOnlyList<AbwVBridgeGroupPayload> abwVBridgeGroupPayloadList = m_AbwVBridgeGroupRepository.ReadAllRange(iGroupId.Value, iStartRange, iEndRange, bIncludeDeleted);
          foreach (var abwVBridgeGroupPayload in abwVBridgeGroupPayloadList)
          {
            DoBridgeProperties doBridgeProperties = new DoBridgeProperties();
            doBridgeProperties.CreateBridgeGroupPayload(abwVBridgeGroupPayload);
            int iBridgeId = abwVBridgeGroupPayload.BridgeId;
            retList.Add(doBridgeProperties);
            bridgeIdToDoBridgePropertiesDic.Add(iBridgeId, doBridgeProperties);
          }
        }
        
        // Enrichment runs after the range and filter have already been applied, so only the
        // bridges actually returned are looked up. The check-out step runs before the exchange
        // step, and both use the same list.
        InternalRetrieveAllBridgeCheckOutData(retList);
        InternalRetrieveAllBridgeExchangeData(retList);
      }
      catch (System.Exception ex)
      {
        SysError.Add("Error retrieving DoBridgeProperties!", "InternalRetrieveAll", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\DatabaseManagers\DoBridgePropertiesManagerDatabase.cs", 274);
        SysError.Add(ex, "InternalRetrieveAll", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\DatabaseManagers\DoBridgePropertiesManagerDatabase.cs", 275);

        // Failure returns null, not an empty list. An empty list means the query succeeded with no
        // matches.
        return null;
      }

      return retList.AsReadOnly();
    }

    #endregion

    #region "BridgeCheckOutData"

    /// <summary>
    /// Retrieves the <see cref="DoBridgeProperties.IsBridgeCheckedOut"/>,  <see cref="DoBridgeProperties.IsStructDefCheckedOut"/>, and <see cref="DoBridgeProperties.LockedByUser"/> 
    /// for the specified <paramref name="doBridgeProperties"/>.
    /// </summary>
    /// <param name="doBridgeProperties">The do bridge properties.</param>
    private void InternalRetrieveBridgeCheckOutData(DoBridgeProperties doBridgeProperties)
    {
      int iBridgeId = doBridgeProperties.BridgeId.GetValue();

      // Retrieve the bridge check out payload
      IReadOnlyList<AbwVBridgeCheckoutStatusPayload> abwVBridgeCheckoutStatus = m_AbwVBridgeCheckoutStatusRepository.ReadAllWhere(string.Format("bridge_id = {0}", iBridgeId));
      // With no check-out rows, IsBridgeCheckedOut, IsStructDefCheckedOut and LockedByUser keep
      // whatever values the object already had.
      if (abwVBridgeCheckoutStatus == null || abwVBridgeCheckoutStatus.Count == 0)
      {
        return;
      }

      int? iPlusUserId = null;
      foreach (var readOnlyCheckOutStatusPayload in abwVBridgeCheckoutStatus)
      {
        // A row with no StructDefId is a whole-bridge check-out, and its person always replaces
        // any earlier choice. A structure-definition row sets the person only when none is chosen
        // yet or when it belongs to SysSecurity.UserId. When rows are mixed, the chosen person
        // therefore depends on the order the repository returns them.
        if (readOnlyCheckOutStatusPayload.StructDefId == null)
        {
          doBridgeProperties.IsBridgeCheckedOut = true;
          iPlusUserId = readOnlyCheckOutStatusPayload.PersonId;
        }
        else
        {
          doBridgeProperties.IsStructDefCheckedOut = true;
          if (iPlusUserId == null || readOnlyCheckOutStatusPayload.PersonId == SysSecurity.UserId)
          {
            iPlusUserId = readOnlyCheckOutStatusPayload.PersonId;
          }
        }
      }

      if (iPlusUserId != null)
      {
        // Each single-bridge lookup retrieves the user separately. The list version below shares a
        // cache instead.
        DoUser doUser = BRIDGEWare.GetManager<DoUserManager>().Retrieve(iPlusUserId.Value);
        doBridgeProperties.LockedByUser = doUser;
      }
    }

    /// <summary>
    /// Retrieves the <see cref="DoBridgeProperties.IsBridgeCheckedOut" />,<see cref="DoBridgeProperties.IsStructDefCheckedOut" />, and<see cref="DoBridgeProperties.LockedByUser" />
    /// for all the <paramref name="bridgePropertiesList"/>.
    /// </summary>
    /// <param name="bridgePropertiesList">The bridge properties list.</param>
    private void InternalRetrieveAllBridgeCheckOutData(List<DoBridgeProperties> bridgePropertiesList)
    {

      List<AbwVBridgeCheckoutStatusPayload> retrieveAbwVBridgeCheckoutStatusList = new List<AbwVBridgeCheckoutStatusPayload>();

      // NOTE: There is a limit of 2100 bind variables in a sql statement. Therefore, the retrieve is done
      // in batches of 100 bridge_ids.
      int iMax = 100;
      int i = 0;
      while (i < bridgePropertiesList.Count)
      {
        List<int> bridgeIdList = new List<int>();
        // iLoop is the size of this batch. For example, with 250 bridges it is 100, then 100, then
        // 50.
        int iLoop = Math.Min(iMax, bridgePropertiesList.Count - i);
        for (int j = i; j < (iLoop + i); j++)
        {
          bridgeIdList.Add(bridgePropertiesList[j].BridgeId.GetValue());
        }

        // Build the bridgeId sql string
        StringBuilder sb = new StringBuilder();
        sb.Append("bridge_id IN (");
        for (int k = 0; k < bridgeIdList.Count; k++)
        {
          sb.Append(bridgeIdList[k]);
          if (k < bridgeIdList.Count - 1)
          {
            sb.Append(", ");
          }
        }
        sb.Append(")");

        // Retrieve the checkout dataset
        IReadOnlyList<AbwVBridgeCheckoutStatusPayload> partialAbwVBridgeCheckoutStatusList = m_AbwVBridgeCheckoutStatusRepository.ReadAllWhere(sb.ToString());

        // Add the data to the master list
        retrieveAbwVBridgeCheckoutStatusList.AddRange(partialAbwVBridgeCheckoutStatusList);

        // Increase the bridge group
        i += iMax;
      }


      // Loop through the checkout dataset and organize it by bridge_id
      Dictionary<int, List<AbwVBridgeCheckoutStatusPayload>> bridgeIdCheckoutStatusListDic = new Dictionary<int, List<AbwVBridgeCheckoutStatusPayload>>();
      // One bridge can have several check-out rows: one for the whole bridge and some for
      // structure definitions. They are grouped so each bridge's rows are evaluated together.
      foreach (var checkoutStatusPayload in retrieveAbwVBridgeCheckoutStatusList)
      {
        int iBridgeId = checkoutStatusPayload.BridgeId;
        if (!bridgeIdCheckoutStatusListDic.ContainsKey(iBridgeId))
        {
          bridgeIdCheckoutStatusListDic.Add(iBridgeId, new List<AbwVBridgeCheckoutStatusPayload>());
        }

        bridgeIdCheckoutStatusListDic[iBridgeId].Add(checkoutStatusPayload);
      }
      
      // The cache is keyed by person id so a user who holds many bridges is retrieved once.
      // Whatever Retrieve returns, including null, is cached and reused.
      Dictionary<int, DoUser> userIdToDoUserDictionary = new Dictionary<int, DoUser>();
      DoUserManager doUserManager = BRIDGEWare.GetManager<DoUserManager>();

      // Assign the checkout data back to the bridge.
      // Looping through the bridgePropertiesList ensures that bridges not found in the checkout dataset will be populated
      foreach (DoBridgeProperties doBridgeProperties in bridgePropertiesList)
      {
        int iBridgeId = doBridgeProperties.BridgeId.GetValue();

        // Check if the bridgeIdCheckoutStatusListDic contains this bridgeId, which indicates that values were
        // returned from the database
        if (bridgeIdCheckoutStatusListDic.ContainsKey(iBridgeId))
        {
          List<AbwVBridgeCheckoutStatusPayload> abwVBridgeCheckoutStatusPayloadList = bridgeIdCheckoutStatusListDic[iBridgeId];
          int? iPlusUserId = null;
          // The precedence here must stay identical to the single-bridge version above, so both
          // retrieval paths report the same locking user.
          foreach (var readOnlyCheckOutStatusPayload in abwVBridgeCheckoutStatusPayloadList)
          {
            if (readOnlyCheckOutStatusPayload.StructDefId == null)
            {
              doBridgeProperties.IsBridgeCheckedOut = true;
              iPlusUserId = readOnlyCheckOutStatusPayload.PersonId;
            }
            else
            {
              doBridgeProperties.IsStructDefCheckedOut = true;
              if (iPlusUserId == null || readOnlyCheckOutStatusPayload.PersonId == SysSecurity.UserId)
              {
                iPlusUserId = readOnlyCheckOutStatusPayload.PersonId;
              }
            }
          }

          if (iPlusUserId != null)
          {
            DoUser doUser = null;
            
            // Check whether the doUser already exists in the dictionary
            if (userIdToDoUserDictionary.ContainsKey(iPlusUserId.Value))
            {
              doUser = userIdToDoUserDictionary[iPlusUserId.Value];
            }
            else
            {
              doUser = doUserManager.Retrieve(iPlusUserId.Value);

              // Add the doUser to the dict.
              userIdToDoUserDictionary.Add(iPlusUserId.Value, doUser);
            }
            doBridgeProperties.LockedByUser = doUser;
          }
        }
      }
    }

    #endregion

    #region "BridgeExchangeData"

    /// <summary>
    /// Retrieves the BridgeExchange data for the specified doBridgeProperties.
    /// </summary>
    /// <param name="doBridgeProperties">The do bridge properties.</param>
    private void InternalRetrieveBridgeExchangeData(DoBridgeProperties doBridgeProperties)
    {
      int iBridgeId = doBridgeProperties.BridgeId.GetValue();

      // Only the row flagged as the latest exchange is considered. Older exchange rows for the
      // bridge are ignored.
      IReadOnlyList<AbwBridgeExchangePayload> abwBridgeExchangePayloadList = m_AbwBridgeExchangeRepository.ReadAllWhere(string.Format("bridge_id = {0} AND latest_exchange_ind = 'T'", iBridgeId));
      if (abwBridgeExchangePayloadList == null || abwBridgeExchangePayloadList.Count == 0)
      {
        return;
      }
      else if (abwBridgeExchangePayloadList.Count > 1)
      {
        // When more than one latest row exists, the error is logged and no exchange flags are set
        // for this bridge.
        SysError.Add(string.Format("Multiple Bridge Exchange records found for bridge_id {0}.", iBridgeId), "InternalRetrieveBridgeExchangeData", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\DatabaseManagers\DoBridgePropertiesManagerDatabase.cs", 446);
        return;
      }

      AbwBridgeExchangePayload bridgeExchangePayload = abwBridgeExchangePayloadList[0];

      // Populate the bridgeExchange payload
      PopulateBridgeExchangeData(bridgeExchangePayload, doBridgeProperties);
    }

    /// <summary>
    /// Retrieves the <see cref="DoBridgeProperties.IsBeingExchanged" />
    /// </summary>
    /// <param name="bridgePropertiesList">The bridge properties list.</param>
    private void InternalRetrieveAllBridgeExchangeData(List<DoBridgeProperties> bridgePropertiesList)
    {
      List<AbwBridgeExchangePayload> retrieveAbwBridgeExchangePayloadList = new List<AbwBridgeExchangePayload>();

      // NOTE: There is a limit of 2100 bind variables in a sql statement. Therefore, the retrieve is done
      // in batches of 100 bridge_ids.
      int iMax = 100;
      int i = 0;
      while (i < bridgePropertiesList.Count)
      {
        List<int> bridgeIdList = new List<int>();
        // Same batching as the check-out query: at most 100 ids per statement, and the last batch
        // holds the remainder.
        int iLoop = Math.Min(iMax, bridgePropertiesList.Count - i);
        for (int j = i; j < (iLoop + i); j++)
        {
          bridgeIdList.Add(bridgePropertiesList[j].BridgeId.GetValue());
        }

        // Build the bridgeId sql string
        StringBuilder sb = new StringBuilder();
        // The latest-exchange condition is placed outside the IN list, so it applies to every id
        // in the batch.
        sb.Append("latest_exchange_ind ='T' AND bridge_id IN (");
        for (int k = 0; k < bridgeIdList.Count; k++)
        {
          sb.Append(bridgeIdList[k]);
          if (k < bridgeIdList.Count - 1)
          {
            sb.Append(", ");
          }
        }
        sb.Append(")");

        // Retrieve the bridgeExchange dataset
        IReadOnlyList<AbwBridgeExchangePayload> partialAbwBridgeExchangePayloadList = m_AbwBridgeExchangeRepository.ReadAllWhere(sb.ToString());

        // Add the data to the master list
        retrieveAbwBridgeExchangePayloadList.AddRange(partialAbwBridgeExchangePayloadList);

        // Increase the bridge group
        i += iMax;
      }


      // Loop through the bridgeExchange dataset and organize it by bridge_id
      // Because there should only be 1 bridgeExchange record per bridge, organize it to bridge_id->bridgeExchangePayload
      Dictionary<int, AbwBridgeExchangePayload> bridgeIdBridgeExchangePayloadDic = new Dictionary<int, AbwBridgeExchangePayload>();
      HashSet<int> duplicateBridgeIds = new HashSet<int>();
      List<int> errorReportBridgeIds = new List<int>();
      foreach (var bridgeExchangePayload in retrieveAbwBridgeExchangePayloadList)
      {
        int iBridgeId = bridgeExchangePayload.BridgeId;
        // The first payload for a bridge is stored. A second one marks the bridge as duplicated,
        // and errorReportBridgeIds records each duplicated id only once, no matter how many extra
        // rows arrive.
        if (bridgeIdBridgeExchangePayloadDic.ContainsKey(iBridgeId) && !duplicateBridgeIds.Contains(iBridgeId))
        {
          duplicateBridgeIds.Add(iBridgeId);
          errorReportBridgeIds.Add(iBridgeId);
        }
        else if (!bridgeIdBridgeExchangePayloadDic.ContainsKey(iBridgeId))
        {
          bridgeIdBridgeExchangePayloadDic.Add(iBridgeId, bridgeExchangePayload);
        }
      }

      // Duplicates are logged only after the whole dataset has been scanned, so each bridge
      // produces exactly one message.
      foreach (var bridgeId in errorReportBridgeIds)
      {
        SysError.Add(string.Format("Multiple Bridge Exchange records found for bridge_id {0}.", bridgeId), "InternalRetrieveAllBridgeExchangeData", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\DatabaseManagers\DoBridgePropertiesManagerDatabase.cs", 511);
      }

      // Assign the bridgeExchange data back to the bridge.
      // Looping through the bridgePropertiesList ensures that bridges not found in the bridgeExchange dataset will be populated
      foreach (DoBridgeProperties doBridgeProperties in bridgePropertiesList)
      {
        int iBridgeId = doBridgeProperties.BridgeId.GetValue();

        // Check if the bridgeIdBridgeExchangePayloadDic contains this bridgeId AND it is not in the duplicateBridgeIds,
        // which indicates that values were
        // returned from the database
        if (bridgeIdBridgeExchangePayloadDic.ContainsKey(iBridgeId) && !duplicateBridgeIds.Contains(iBridgeId))
        {
          AbwBridgeExchangePayload bridgeExchangePayload = bridgeIdBridgeExchangePayloadDic[iBridgeId];

          // Populate the bridgeExchange payload
          PopulateBridgeExchangeData(bridgeExchangePayload, doBridgeProperties);
        }
      }
    }

    /// <summary>
    /// Populates the bridge exchange payload.
    /// </summary>
    /// <param name="payload">The payload.</param>
    /// <param name="doBridgeProperties">The do bridge properties.</param>
    private void PopulateBridgeExchangeData(AbwBridgeExchangePayload payload, DoBridgeProperties doBridgeProperties)
    {
      // Bridge Exchange Type = Closed Export
      if (payload.BridgeExchangeType == (int)BridgeExchangeTypeEnum.ClosedExport)
      {
        // Action Type = Started or Finished
        if (payload.ActionType == (int)BridgeExchangeActionEnum.Started ||
            payload.ActionType == (int)BridgeExchangeActionEnum.Finished)
        {
          // Bridge being exchanged
          doBridgeProperties.IsBeingExchanged = true;
          return;
        }
      }
      else if (payload.BridgeExchangeType == (int)BridgeExchangeTypeEnum.ClosedImport)
      {
        // Action Type = Started
        if (payload.ActionType == (int)BridgeExchangeActionEnum.Started)
        {
          // Bridge being exchanged
          doBridgeProperties.IsBeingExchanged = true;
          return;
        }
      }
      else if (payload.BridgeExchangeType == (int)BridgeExchangeTypeEnum.SetProtection)
      {
        // Action Type = Protected
        if (payload.ActionType == (int)BridgeExchangeActionEnum.Protected)
        {
          doBridgeProperties.IsProtected = true;
          return;
        }
      }
    }
    #endregion

    #region "GetSqlFilter"

    /// <summary>Gets the sql group bridge filter.</summary>
    /// <param name="sFilter">The filter based on the user input.</param>
    /// <param name="sSqlGroupFilter">The filter based on the sql group (org) criteria.</param>
    /// <returns>
    /// Returns the sql group bridge filter.
    /// </returns>
    private string GetSqlGroupBridgeFilter(string sFilter, string sSqlGroupFilter)
    {
      StringBuilder sb = new StringBuilder();

      // Each part is wrapped in parentheses so that an OR inside one part cannot bind across the
      // joining AND. For example, "a = 1 OR a = 2" with group text "b = 3" becomes "(a = 1 OR a =
      // 2) AND (b = 3)".
      if (!string.IsNullOrWhiteSpace(sFilter))
      {
        sb.Append("(");
        sb.Append(sFilter);
        sb.Append(")");
      }

      // AND is added only when both parts are non-blank. When both are blank the result is an
      // empty string, which the repository receives as the where clause.
      if (!string.IsNullOrWhiteSpace(sFilter) && !string.IsNullOrWhiteSpace(sSqlGroupFilter))
      {
        sb.Append(" AND ");
      }

      if (!string.IsNullOrWhiteSpace(sSqlGroupFilter))
      {
        sb.Append("(");
        sb.Append(sSqlGroupFilter);
        sb.Append(")");
      }

      return sb.ToString();
    }

    #endregion

  }
}
