using System;
using System.Linq;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Event;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys.Error;
using Xunit;
using static SolmeVan.Tests.BrDR.BrDRTestDatabase;

namespace SolmeVan.Tests.BrDR
{
    /// <summary>
    /// The managers' jobs on the PostgreSQL test database, in a session started behind the licence.
    /// </summary>
    [Collection("BrDR session")]
    public class ManagerTests : IDisposable
    {
        public ManagerTests() => Assert.True(BrDRTestDatabase.StartSession("brdr"), Errors());

        public void Dispose() => BRIDGEWare.EndSession();

        [Fact]
        public void ALibraryItemIsSavedRetrievedRenamedAndDeleted()
        {
            var manager = BRIDGEWare.GetManager<DoLibBoltManager>();
            var bolt = manager.Create();
            ((AbwLibBoltPayloadCache)bolt.GetPayloadCache()).LibBoltPayloadRecord.Current.Name = "A325 " + Guid.NewGuid();
            Assert.True(manager.Save(bolt), Errors());
            var sName = ((AbwLibBoltPayloadCache)bolt.GetPayloadCache()).LibBoltPayloadRecord.Current.Name;

            var retrieved = manager.Retrieve(bolt.LibBoltId);
            Assert.Equal(sName, ((AbwLibBoltPayloadCache)retrieved.GetPayloadCache()).LibBoltPayloadRecord.Current.Name);
            Assert.Equal(bolt.LibBoltId, manager.RetrieveByName(sName).LibBoltId);
            Assert.False(manager.IsUniqueName(sName));

            var copy = manager.Create();
            Assert.Equal(sName + " Copy", manager.FindUniqueName(sName, copy));

            Assert.True(manager.Delete(bolt.LibBoltId), Errors());
            Assert.Null(manager.Retrieve(bolt.LibBoltId));
            Assert.True(manager.IsUniqueName(sName));
        }

        [Fact]
        public void AUserWithoutTheCreatePrivilegeGetsNothing()
        {
            BRIDGEWare.EndSession();
            Assert.True(BrDRTestDatabase.StartSession("guest"), Errors());

            Assert.Null(BRIDGEWare.GetManager<DoLibBoltManager>().Create());
            Assert.Contains(SysError.Errors, e => e.Message.Contains("create privilege for DoLibBolt"));
        }

        [Fact]
        public void ABridgeIsSavedListedAndCheckedInAndOut()
        {
            var manager = BRIDGEWare.GetManager<DoBridgeManager>();
            var bridge = manager.Create();
            var sAgencyCode = "B" + Guid.NewGuid().ToString("N").Substring(0, 12);
            bridge.AgencyCode.SetValue(sAgencyCode);
            bridge.Name.SetValue("Culvert bridge");
            var culvert = bridge.StructDefList.Add<DoCulvertStructDef>();
            culvert.Name.SetValue("Culvert Def");
            var culvertDef = culvert.CulvertDefList.Add<DoReinforcedConcreteBoxCulvertDef>();
            culvertDef.ReinforcedConcreteBoxCulvertDefCellList.Add().CellWidth.SetValue(10, 489);
            culvertDef.ReinforcedConcreteBoxCulvertDefCellList.Add().CellWidth.SetValue(10, 489);
            var concrete = bridge.ConcreteMaterialList.Add();
            concrete.CompStrength28.SetValue(4.0, 0);
            culvert.SetDefaultConcrete(concrete);
            Assert.True(manager.Save(bridge), Errors());
            int iBridgeId = bridge.BridgeId;

            var summaries = BRIDGEWare.GetManager<DoBridgeSummaryManager>();
            Assert.Single(summaries.RetrieveAllByAgencyCode(new[] { sAgencyCode }));
            Assert.Equal("Culvert bridge", summaries.RetrievePayload(iBridgeId).Name);

            Assert.True(manager.IsBridgeCheckedOut(iBridgeId), Errors());
            Assert.True(manager.CheckInBridge(iBridgeId, "done"), Errors());
            Assert.False(manager.IsBridgeCheckedOut(iBridgeId));
            Assert.True(manager.CheckOutBridge(iBridgeId, "again"), Errors());
            Assert.True(manager.IsBridgeCheckedOut(iBridgeId));

            manager.RemoveCachedBridge(iBridgeId);
            var read = manager.Retrieve(iBridgeId);
            Assert.Equal(sAgencyCode, read.AgencyCode.GetValue());
            var readCulvert = Assert.IsType<DoCulvertStructDef>(read.StructDefList.Single());
            var readDef = Assert.IsType<DoReinforcedConcreteBoxCulvertDef>(readCulvert.CulvertDefList.Single());
            Assert.All(readDef.ReinforcedConcreteBoxCulvertDefCellList, c => Assert.Equal(3.048, c.CellWidth.GetValue(490), 9));
            Assert.Equal(2, readDef.ReinforcedConcreteBoxCulvertDefCellList.Count);
            Assert.Equal(4.0, read.ConcreteMaterialList.Single().CompStrength28.GetValue());
        }

        [Fact]
        public void SystemTablesAreRead()
        {
            var units = BRIDGEWare.GetManager<DoSysUnitSummaryManager>();
            Assert.Equal("in", units.RetrievePayload(491).UnitName);
            Assert.Equal(8, units.RetrieveAll().Count);
            Assert.Contains(BRIDGEWare.GetManager<DoSysTypeSummaryManager>().RetrieveAllPayloads(), t => t.TypeName == "Culvert");
        }

        [Fact]
        public void APreferenceTemplateIsSavedAndRead()
        {
            var manager = BRIDGEWare.GetManager<DoGeneralPreferenceTemplateManager>();
            var template = manager.Create();
            var sName = "Template " + Guid.NewGuid();
            ((AbwGenprefTemplatePayloadCache)template.GetPayloadCache()).GenprefTemplatePayloadRecord.Current.Name = sName;
            Assert.True(manager.Save(template), Errors());

            Assert.Equal(template.GenprefTemplateId, manager.RetrieveByName(sName).GenprefTemplateId);
            Assert.Contains(manager.RetrieveAll(), t => t.GenprefTemplateId == template.GenprefTemplateId);
        }

        [Fact]
        public void AnalysisResultsAreSavedAndReadBack()
        {
            var bridges = BRIDGEWare.GetManager<DoBridgeManager>();
            var bridge = bridges.Create();
            bridge.AgencyCode.SetValue("R" + Guid.NewGuid().ToString("N").Substring(0, 12));
            var member = (DoSuperStructSpanningMember)bridge.StructDefList.Add<DoSuperStructDef>().SuperStructMemberList.Add<DoSuperStructSpanningMember>();
            var alt = member.SuperStructSpanningMemberAltList.Add();
            Assert.True(bridges.Save(bridge), Errors());

            var results = BRIDGEWare.GetManager<DoBridgeResultsManager>();
            var analysisEvent = BRIDGEWare.GetManager<DoEventManager>().Create<DoAnalysisEvent>();
            analysisEvent.EventTimestamp.SetValue(DateTime.UtcNow.AddMinutes(1));
            var vehicles = BRIDGEWare.GetManager<DoLibVehicleManager>();
            var truck = vehicles.Create();
            truck.Name.SetValue("Truck " + Guid.NewGuid());
            truck.LibraryType.SetValue(22904);
            Assert.True(vehicles.Save(truck), Errors());
            var pair = vehicles.Create();
            pair.Name.SetValue("Pair " + Guid.NewGuid());
            var eventVehicle = analysisEvent.AnalysisEventVehicleList.Add();
            eventVehicle.SetLibVehicle(truck);
            eventVehicle.SetAdjacentVehicle(pair);
            var bridgeResults = results.Create(analysisEvent);
            var memberResults = results.AddMemberResults(bridgeResults);
            memberResults.SetSuperStructSpanningMemberAlt(alt);
            memberResults.Key1 = alt;
            memberResults.PointOfInterestList.Add();
            memberResults.PointOfInterestList.Add();
            Assert.True(results.Save(analysisEvent, bridge.BridgeId), Errors());

            var read = results.Retrieve(analysisEvent.EventId, bridge.BridgeId);
            var readMember = read.MemberResultsAnalysisEventList.Single();
            Assert.Equal(2, readMember.PointOfInterestList.Count);
            Assert.Equal(alt.SuperStructSpngMbrAltId, readMember.GetSuperStructSpanningMemberAlt().SuperStructSpngMbrAltId);
            Assert.True(readMember.UpToDateInd.GetValue());
            Assert.True(pair.VehicleId > 0, "adjacent vehicle not saved");

            var events = BRIDGEWare.GetManager<DoEventManager>();
            var importEvent = events.Create<DoImportEvent>();
            importEvent.EventTimestamp.SetValue(DateTime.UtcNow);
            Assert.True(events.Save(importEvent), Errors());
            Assert.Contains(importEvent.EventId, events.RetrieveAllEventsOfType<DoImportEvent>().Keys);
        }
    }
}
