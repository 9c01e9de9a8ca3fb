using System;
using System.IO;
using System.Linq;
using System.Text;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Manager.LibraryImportExport;
using BELNETEC.BrDR.Domain.Manager.SystemImportExport;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys.Error;
using Xunit;

namespace SolmeVan.Tests.BrDR
{
    /// <summary>
    /// Bridge, library and system files written by 001's drivers from the test database and read back, into it or into
    /// brdr_test_import, in sessions started behind the licence.
    /// </summary>
    [Collection("BrDR session")]
    public class ImportExportTests : IDisposable
    {
        private const string ImportDatabase = "brdr_test_import";

        private readonly string m_sFile = Path.Combine(Path.GetTempPath(), "brdr-" + Guid.NewGuid().ToString("N") + ".xml");

        public ImportExportTests() => Assert.True(BrDRTestDatabase.StartSession("brdr"), Errors());

        public void Dispose()
        {
            BRIDGEWare.EndSession();
            File.Delete(m_sFile);
        }

        private static string Errors() => string.Join("\n", SysError.Errors.Select(e => e.ToString()));

        private static string NewName(string sPrefix) => sPrefix + " " + Guid.NewGuid().ToString("N").Substring(0, 10);

        private static void StartSessionOn(string sDatabase)
        {
            BRIDGEWare.EndSession();
            Assert.True(BrDRTestDatabase.StartSession("brdr", sDatabase), Errors());
        }

        [Fact]
        public void ABridgeExportedToAFileComesBackInAnotherDatabaseWithItsNameStructureDefinitionsAndMaterials()
        {
            var manager = BRIDGEWare.GetManager<DoBridgeManager>();
            var bridge = manager.Create();
            bridge.AgencyCode.SetValue(NewName("X"));
            bridge.Name.SetValue("Exported culvert");
            var culvert = bridge.StructDefList.Add<DoCulvertStructDef>();
            culvert.Name.SetValue("Box");
            culvert.CulvertDefList.Add<DoReinforcedConcreteBoxCulvertDef>().ReinforcedConcreteBoxCulvertDefCellList.Add().CellWidth.SetValue(10, 489);
            bridge.ConcreteMaterialList.Add().CompStrength28.SetValue(3.0, 0);
            var concrete = bridge.ConcreteMaterialList.Add();
            concrete.CompStrength28.SetValue(4.5, 0);
            culvert.SetDefaultConcrete(concrete);
            Assert.True(manager.Save(bridge), Errors());
            Assert.True(manager.ExportBridge(bridge, m_sFile), Errors());

            // Imported twice, so that the keys of the file and the new ones of the other database cannot all meet.
            StartSessionOn(ImportDatabase);
            manager = BRIDGEWare.GetManager<DoBridgeManager>();
            for (int i = 0; i < 2; i++)
            {
                var imported = manager.ImportBridge(m_sFile);
                Assert.NotNull(imported);
                Assert.True(manager.Save(imported), Errors());
                manager.RemoveCachedBridge(imported.BridgeId);

                var read = manager.Retrieve(imported.BridgeId);
                Assert.Equal("Exported culvert", read.Name.GetValue());
                var readCulvert = Assert.IsType<DoCulvertStructDef>(read.StructDefList.Single());
                Assert.Equal("Box", readCulvert.Name.GetValue());
                Assert.Equal(3.048, Assert.IsType<DoReinforcedConcreteBoxCulvertDef>(readCulvert.CulvertDefList.Single()).ReinforcedConcreteBoxCulvertDefCellList.Single().CellWidth.GetValue(490), 9);
                Assert.Equal(new[] { 3.0, 4.5 }, read.ConcreteMaterialList.Select(c => c.CompStrength28.GetValue()).OrderBy(f => f));
                var defaultConcrete = read.ConcreteMaterialList.SingleOrDefault(c => Equals(c.KeyValue, ((AbwStructDefPayload)readCulvert.GetPayloads()[0]).DefaultConcreteId));
                Assert.Equal(4.5, defaultConcrete?.CompStrength28.GetValue());
            }
        }

        private static void SetExchangeFunction(string sDatabase, string sFunction)
        {
            var settings = BrDRTestDatabase.Settings;
            settings.Database = sDatabase;
            using (var connection = new Npgsql.NpgsqlConnection(settings.ConnectionString))
            {
                connection.Open();
                using (var command = new Npgsql.NpgsqlCommand("UPDATE abw_sys_database SET database_bridge_exchange_function = @p0", connection))
                {
                    command.Parameters.AddWithValue("p0", sFunction);
                    command.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void ABridgeIsExchangedFromARepositoryToAnAgencyAndBack()
        {
            SetExchangeFunction(ImportDatabase, "repository");
            try
            {
                StartSessionOn(ImportDatabase);
                var manager = BRIDGEWare.GetManager<DoBridgeManager>();
                var bridge = manager.Create();
                bridge.AgencyCode.SetValue(NewName("E"));
                bridge.Name.SetValue("Exchanged");
                Assert.True(manager.Save(bridge), Errors());
                int iRepositoryId = bridge.BridgeId;
                Assert.True(manager.CheckInBridge(iRepositoryId, "saved"), Errors());
                manager.RemoveCachedBridge(iRepositoryId);
                Assert.True(manager.ExportBridgeFromRepository(iRepositoryId, m_sFile, "to the agency"), Errors());

                StartSessionOn(null);
                manager = BRIDGEWare.GetManager<DoBridgeManager>();
                int iAgencyId = manager.ImportBridgeIntoAgency(m_sFile, "from the repository");
                Assert.True(iAgencyId > 0, Errors());
                manager.RemoveCachedBridge(iAgencyId);
                Assert.True(manager.ExportBridgeFromAgency(iAgencyId, m_sFile, "back"), Errors());

                StartSessionOn(ImportDatabase);
                manager = BRIDGEWare.GetManager<DoBridgeManager>();
                Assert.True(manager.ImportBridgeIntoRepository(m_sFile, "home"), Errors());
                Assert.False(manager.IsBridgeBeingExchanged(iRepositoryId, out _));
                Assert.Equal("Exchanged", manager.Retrieve(iRepositoryId).Name.GetValue());
            }
            finally
            {
                SetExchangeFunction(ImportDatabase, "exchange");
            }
        }

        [Fact]
        public void ABridgeFileWithAWrongHeaderIsRefused()
        {
            var manager = BRIDGEWare.GetManager<DoBridgeManager>();
            var bridge = manager.Create();
            bridge.AgencyCode.SetValue(NewName("W"));
            Assert.True(manager.Save(bridge), Errors());
            Assert.True(manager.ExportBridge(bridge, m_sFile), Errors());

            File.WriteAllText(m_sFile, File.ReadAllText(m_sFile).Replace("Version=\"7.2.0.1\"", "Version=\"9.0.0.0\""));
            Assert.Null(manager.ImportBridge(m_sFile));
            Assert.Contains(SysError.Errors, e => e.Message == "Bridge is newer than current version!");

            File.WriteAllText(m_sFile, "<BridgeDesignRatingLibraryExport />");
            Assert.Null(manager.ImportBridge(m_sFile));
        }

        private static string SaveBolt()
        {
            var bolts = BRIDGEWare.GetManager<DoLibBoltManager>();
            var bolt = bolts.Create();
            var sName = NewName("Bolt");
            ((AbwLibBoltPayloadCache)bolt.GetPayloadCache()).LibBoltPayloadRecord.Current.Name = sName;
            Assert.True(bolts.Save(bolt), Errors());
            return sName;
        }

        private void ExportBolts(params string[] names)
        {
            var settings = new LibraryExportSettings();
            foreach (var sName in names)
                settings.ConnectorsBoltIdList.Add(BRIDGEWare.GetManager<DoLibBoltManager>().RetrieveByName(sName).LibBoltId);
            Assert.True(new LibraryExportDriver().Export(settings, m_sFile), Errors());
        }

        [Fact]
        public void ALibraryExportOfTwoItemsIsImportedIntoAnotherDatabase()
        {
            var names = new[] { SaveBolt(), SaveBolt() };
            ExportBolts(names);

            StartSessionOn(ImportDatabase);
            var header = new LibraryImportExportHeader();
            Assert.True(header.Load(m_sFile), Errors());
            Assert.False(header.HasValidationWarningsOrErrors);
            var document = new LibraryImportExportDocument();
            Assert.True(document.Load(m_sFile), Errors());
            Assert.Equal(2, document.LibBoltPayloadCacheList.Count);
            var library = BRIDGEWare.GetManager<DoLibraryImportExportManager>();
            foreach (var bolt in document.LibBoltPayloadCacheList)
                Assert.True(library.IsLibConnBoltUniqueName(bolt) && library.SaveLibConnBolt(bolt), Errors());

            Assert.All(names, sName => Assert.NotNull(BRIDGEWare.GetManager<DoLibBoltManager>().RetrieveByName(sName)));
        }

        [Fact]
        public void ALibraryFileWithAChangedByteIsRefusedByItsChecksum()
        {
            var sName = SaveBolt();
            ExportBolts(sName);
            var bytes = File.ReadAllBytes(m_sFile);
            int iAt = Encoding.ASCII.GetString(bytes).IndexOf(sName) + sName.Length - 1;
            bytes[iAt] = (byte)(bytes[iAt] == 'x' ? 'y' : 'x');
            File.WriteAllBytes(m_sFile, bytes);

            var header = new LibraryImportExportHeader();
            Assert.True(header.Load(m_sFile), Errors());
            Assert.True(header.HasChecksumMismatchWarning);
            Assert.True(header.HasValidationWarningsOrErrors);
        }

        [Fact]
        public void ASystemExportIsImportedBesideTheTemplateItCameFrom()
        {
            var templates = BRIDGEWare.GetManager<DoGeneralPreferenceTemplateManager>();
            var template = templates.Create();
            var sName = NewName("Preferences");
            ((AbwGenprefTemplatePayloadCache)template.GetPayloadCache()).GenprefTemplatePayloadRecord.Current.Name = sName;
            Assert.True(templates.Save(template), Errors());
            var exportSettings = new SystemExportSettings();
            exportSettings.GenprefTemplateIdList.Add(template.GenprefTemplateId);
            Assert.True(new SystemExportDriver().Export(exportSettings, m_sFile), Errors());

            var header = new SystemImportExportHeader();
            Assert.True(header.Load(m_sFile), Errors());
            Assert.False(header.HasValidationWarningsOrErrors);
            var document = new SystemImportExportDocument();
            Assert.True(document.Load(m_sFile), Errors());
            var importSettings = new SystemImportSettings();
            foreach (var cache in document.GenprefTemplatePayloadCacheList)
                importSettings.GenprefTemplatePayloadCacheList.Add(cache);
            var result = new SystemImportResult();
            Assert.True(new SystemImportDriver().Save(importSettings, result), Errors());

            Assert.Equal(1, result.ImportCount);
            Assert.Contains(result.WarningMessageList, m => m.Contains("Importing as " + sName + " Copy"));
            Assert.NotEqual(template.GenprefTemplateId, templates.RetrieveByName(sName + " Copy").GenprefTemplateId);
        }
    }
}
