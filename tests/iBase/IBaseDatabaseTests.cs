using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using MivoVo.iBase.Common.Models;
using MivoVo.iBase.Database;
using Xunit;

namespace MivoVo.Tests.iBase
{
    public class IBaseDatabaseTests : IDisposable
    {
        private readonly DirectoryInfo _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "iBase_" + Guid.NewGuid().ToString("N")));
        private readonly ApplicationManager _applicationManager = new ApplicationManager();

        public IBaseDatabaseTests()
        {
            // jak w programie: kontekst bazy repozytorium (konfiguracja SQLite) działa przed eksportem
            DbConfiguration.SetConfiguration(new MivoVo.Database.SQLiteConfiguration());

            var securityFile = Path.Combine(_folder.FullName, "iBase.ids");
            File.WriteAllText(securityFile, "analityk=tajne\n");
            _applicationManager.SecurityFile = new FileInfo(securityFile);
        }

        [Fact]
        public void LogonChecksSecurityFile()
        {
            Assert.False(_applicationManager.Logon("analityk", "złe"));
            Assert.False(_applicationManager.IsLoggedOn);
            Assert.True(_applicationManager.Logon("analityk", "tajne"));
        }

        [Fact]
        public void ExportWritesModelMetadataSequencesAndRelations()
        {
            _applicationManager.Logon("analityk", "tajne");
            _applicationManager.CreateDatabase("Eksport");
            var location = _applicationManager.GetDatabaseLocation();

            using (var context = DatabaseContext.GetDatabaseContext("analityk", location, _applicationManager.GetDatabasePassword()))
            {
                context.Configuration.AutoDetectChangesEnabled = false;
                Assert.True(context.Database.CreateIfNotExists());
                context.AddSequenceTables();
                context.RegisterMetadata();

                var legalEntity = context.CreateObject<LegalEntity>();
                legalEntity.EntityName = "Firma";
                var krsNumber = context.CreateObject<KrsNumber>();
                krsNumber.Number = "0000012345";
                var relation = context.CreateObject<RelationFromLegalEntityToKrsNumber>();
                context.RegisterRelation<LegalEntity, RelationFromLegalEntityToKrsNumber, KrsNumber>(legalEntity.Id, relation.Id, krsNumber.Id);
                context.SaveChanges();

                context.InsertRegisteredRelations();
                context.UpdateSequenceTables();
                Assert.Equal("POD1", legalEntity.Id);
            }

            using (var connection = new SQLiteConnection("Data Source=" + location))
            {
                connection.Open();
                Func<string, object> scalar = sql => new SQLiteCommand(sql, connection).ExecuteScalar();
                Assert.Equal("Firma", scalar("SELECT Nazwa_podmiotu FROM Podmiot WHERE Unique_ID='POD1'"));
                Assert.Equal(2L, scalar("SELECT NextId FROM _Podmiot_NextID"));
                Assert.Equal(2L, scalar("SELECT COUNT(*) FROM _LinkEnd WHERE Link_ID='R011'"));
                Assert.Equal(34L, scalar("SELECT COUNT(*) FROM _DataTable"));
                Assert.Equal(1L, scalar("SELECT COUNT(*) FROM _DataStore"));
                Assert.True((long)scalar("SELECT COUNT(*) FROM _LabelPart") > 0);
                Assert.True((long)scalar("SELECT NextID FROM _NextID") > 34);
                Assert.Equal(1L, scalar("SELECT COUNT(*) FROM sqlite_master WHERE type='index' AND name='Podmiot_PK_Podmiot'"));
            }
        }

        public void Dispose()
        {
            _applicationManager.Dispose();
            SQLiteConnection.ClearAllPools();
            _folder.Delete(true);
        }
    }
}
