/*
 * Exercises each table service against a fresh database copy: rows are added, read back, edited or
 * deleted, and the counts and Ids are checked. Edits and deletes match rows by Id, so the tests
 * pass objects read back from the database, whose Ids are set, not the ones they built. The
 * statistics tests set the static current run first, because StatisticalService works on
 * StatisticalData rather than on arguments.
 */
using JALRINIX.Core.GlobalData;
using Model;
using Xunit;

namespace JALRINIX.SQL.Tests
{
    public class ServiceTests : DatabaseTest
    {
        [Fact]
        public void BaseInfosAreFoundByPatientAndAllDeleted()
        {
            var service = new BaseInfoService(ctx);
            service.AddBaseInfos(new[] { new BaseInfo { PatientID = "P1" }, new BaseInfo { PatientID = "P1" }, new BaseInfo { PatientID = "P2" } });

            Assert.Equal(2, service.GetBaseInfos("P1").Count);
            Assert.Single(service.GetBaseInfos("P2"));
            // A patient with no rows gives an empty list, not null.
            Assert.Empty(service.GetBaseInfos("P9"));

            service.DelectAllBaseInfo();
            Assert.Empty(service.GetBaseInfos("P1"));
            Assert.Empty(service.GetBaseInfos("P2"));
        }

        [Fact]
        public void ColorConfigurationsAreAddedEditedLookedUpAndDeleted()
        {
            var service = new ColorConfigurationService(ctx);
            service.AddColorConfiguration(new ColorConfiguration { DynamicColor = "red", FixedColor = "R1" });
            service.AddColorConfiguration(new ColorConfiguration { DynamicColor = "blue", FixedColor = "B1" });

            var red = service.GetAllColorConfigurations().Single(c => c.DynamicColor == "red");
            red.FixedColor = "R2";
            // The update matches on Id and writes the other columns, so R2 replaces R1.
            service.EditColorConfiguration(red);

            Assert.Equal("R2", service.GetFixedColor("red"));
            Assert.Equal("B1", service.GetFixedColor("blue"));
            Assert.Null(service.GetFixedColor("green"));

            // Only red is deleted, so blue is left as the single row.
            service.DelectColorConfiguration(new[] { red });
            Assert.Equal("blue", Assert.Single(service.GetAllColorConfigurations()).DynamicColor);
        }

        [Fact]
        public async Task LogsAreListedAndDeleted()
        {
            ctx.Db.Insertable(new List<Logs> { new Logs(), new Logs() }).ExecuteCommand();
            var service = new LogsService(ctx);

            var logs = service.GetALLLogs();
            Assert.Equal(2, logs.Count);
            // The sync and async lists return the same Ids in the same order.
            Assert.Equal(logs.Select(l => l.Id), (await service.GetALLLogsAsync()).Select(l => l.Id));

            service.DeleteLogs(logs.Take(1));
            // Take(1) deleted the first log, so only the second remains.
            Assert.Equal(logs[1].Id, Assert.Single(service.GetALLLogs()).Id);
        }

        [Fact]
        public void PrintInfosAreAddedListedAndDeleted()
        {
            var service = new Print_infoService(ctx);
            service.AddPrint_Infos(new[] { new Print_info(), new Print_info() });

            var infos = service.GetALLPrint_Infos();
            Assert.Equal(2, infos.Count);

            service.DeletePrint_Infos(infos);
            Assert.Empty(service.GetALLPrint_Infos());
        }

        [Fact]
        public void TheCurrentRunIsSavedAndItsAbnormalEntriesAppended()
        {
            var service = new StatisticalService(ctx);
            // A new run has Id 0 until it is saved.
            StatisticalData.Statistical = new Statistical();

            service.SaveStatistical();
            service.AddAbnormal("jam");
            service.AddAbnormal("cut");

            var saved = Assert.Single(service.GetAllStatistical());
            // The test expects saving to write the new row's Id back onto the static run, which
            // later AddAbnormal calls rely on.
            Assert.Equal(saved.Id, StatisticalData.Statistical.Id);
            Assert.NotEqual(0, saved.Id);
            // Each call appends ";" and its text: null, then ";jam", then ";jam;cut".
            Assert.Equal(";jam;cut", saved.Abnormal);
        }

        [Fact]
        public void WithNoCurrentRunNothingIsSaved()
        {
            var service = new StatisticalService(ctx);
            // With no current run, both calls below are expected to write nothing and throw
            // nothing.
            StatisticalData.Statistical = null;

            service.SaveStatistical();
            service.AddAbnormal("jam");

            Assert.Empty(service.GetAllStatistical());
        }

        [Fact]
        public void TemplateSettingsAreAddedUpdatedAndDeleted()
        {
            var service = new TemplateSettingService(ctx);
            service.AddTemplateSetting(new TemplateSetting());
            service.AddTemplateSetting(new TemplateSetting());

            var settings = service.GetAllTemplateSetting();
            Assert.Equal(2, settings.Count);
            // A key-only row: the update sets Id to itself and leaves the row unchanged.
            service.UpdateTemplateSetting(settings[0]);

            service.DeleteTemplateSetting(settings[0]);
            Assert.Equal(settings[1].Id, Assert.Single(service.GetAllTemplateSetting()).Id);
        }
    }
}
