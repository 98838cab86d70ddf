// Does the caller's part: the device program creates the context and the services and runs each job.
using JALRINIX.Core.GlobalData;
using JALRINIX.SQL;
using JALRINIX.SQL.Context;
using Model;

// Every service below is built on this one context, so all of them read and write the same
// database file.
var ctx = new DBContext();

// Loading adds a LabelConfig row for each setting that has none and turns the stored text into
// typed values; strings with nothing stored come back as "".
var config = new HDConfig(ctx);
Console.Write($"settings loaded: IsTubeScan={config.IsTubeScan} RotarySpeed={config.RotarySpeed} BuiltinPaperLength={config.BuiltinPaperLength} TemplatePath='{config.TemplatePath}'");
config.IsTubeScan = !config.IsTubeScan;
config.RotarySpeed += 10;
config.BuiltinPaperLength += 0.5;
// SaveAllConfig writes every property back, so the three edits above and every unchanged value are
// stored together.
config.SaveAllConfig();
config.PatientIdTriggerLength = 8;
// Saves only the key named by the string, so this stores 8 and leaves every other row as it is.
config.SaveConfig("PatientIdTriggerLength");
// A fresh HDConfig reads the values back from the stored rows, so the second printout shows what
// was saved rather than what was edited in memory.
config = new HDConfig(ctx);
Console.WriteLine($"; saved and reloaded: IsTubeScan={config.IsTubeScan} RotarySpeed={config.RotarySpeed} BuiltinPaperLength={config.BuiltinPaperLength} PatientIdTriggerLength={config.PatientIdTriggerLength}");

var baseInfos = new BaseInfoService(ctx);
// Two rows share P1, so a lookup by patient returns a list and not a single row.
baseInfos.AddBaseInfos(new[] { new BaseInfo { PatientID = "P1" }, new BaseInfo { PatientID = "P1" }, new BaseInfo { PatientID = "P2" } });
// With no earlier rows for these IDs this gives P1=2 P2=1 unknown=0; an ID with no rows yields an
// empty list, not null.
string counts() => $"P1={baseInfos.GetBaseInfos("P1").Count} P2={baseInfos.GetBaseInfos("P2").Count} unknown={baseInfos.GetBaseInfos("P9").Count}";
string before = counts();
// Removes the rows for both patients, so the second count prints zeros.
baseInfos.DelectAllBaseInfo();
Console.WriteLine($"patient base info: {before}; after delete all: {counts()}");

var colors = new ColorConfigurationService(ctx);
colors.AddColorConfiguration(new ColorConfiguration { DynamicColor = "red", FixedColor = "R1" });
colors.AddColorConfiguration(new ColorConfiguration { DynamicColor = "blue", FixedColor = "B1" });
// The row is taken from the listed rows so that its Id is set; edits and deletes match rows on Id.
var red = colors.GetAllColorConfigurations().First(c => c.DynamicColor == "red");
red.FixedColor = "R2";
colors.EditColorConfiguration(red);
// Green has no row, so the lookup returns null and prints as "null".
Console.Write($"colour configuration: red={colors.GetFixedColor("red")} blue={colors.GetFixedColor("blue")} green={colors.GetFixedColor("green") ?? "null"}");
colors.DelectColorConfiguration(colors.GetAllColorConfigurations());
Console.WriteLine($"; after delete: {colors.GetAllColorConfigurations().Count} rows");

// Log rows are written straight through the client; with only an identity column, each insert uses
// DEFAULT VALUES and gets a new Id.
ctx.Db.Insertable(new List<Logs> { new Logs(), new Logs() }).ExecuteCommand();
var logs = new LogsService(ctx);
var allLogs = logs.GetALLLogs();
Console.Write($"logs: {allLogs.Count} listed, {(await logs.GetALLLogsAsync()).Count} listed async");
// Deletes by Id exactly the rows listed above.
logs.DeleteLogs(allLogs);
Console.WriteLine($"; after delete: {logs.GetALLLogs().Count}");

var prints = new Print_infoService(ctx);
prints.AddPrint_Infos(new[] { new Print_info(), new Print_info() });
var allPrints = prints.GetALLPrint_Infos();
prints.DeletePrint_Infos(allPrints);
Console.WriteLine($"print records: {allPrints.Count} listed; after delete: {prints.GetALLPrint_Infos().Count}");

var statistics = new StatisticalService(ctx);
// StatisticalService works on this static current run, and with it left null nothing is saved, so
// it must be set first.
StatisticalData.Statistical = new Statistical();
statistics.SaveStatistical();
// Each call appends ";" and the text, so Abnormal becomes ";paper jam;no tube".
statistics.AddAbnormal("paper jam");
statistics.AddAbnormal("no tube");
Console.WriteLine($"run statistics: run {StatisticalData.Statistical.Id} saved; stored runs: {string.Join(", ", statistics.GetAllStatistical().Select(s => $"{s.Id}:'{s.Abnormal}'"))}");

var templates = new TemplateSettingService(ctx);
templates.AddTemplateSetting(new TemplateSetting());
templates.AddTemplateSetting(new TemplateSetting());
// Takes the last two listed rows as the two just added.
var added = templates.GetAllTemplateSetting().TakeLast(2).ToList();
// TemplateSetting has only its key, so this update sets Id to itself and changes nothing.
templates.UpdateTemplateSetting(added[0]);
templates.DeleteTemplateSetting(added[1]);
Console.WriteLine($"template settings: added {added[0].Id} and {added[1].Id}, updated {added[0].Id}, deleted {added[1].Id}; stored: {string.Join(", ", templates.GetAllTemplateSetting().Select(t => t.Id))}");

// The device program ships the tube colours; the example puts its own in and takes them out again.
ctx.Db.Insertable(new List<TubeColor> { new TubeColor { TubeColorName = "Purple", TubeCode = 1 }, new TubeColor { TubeColorName = "Yellow", TubeCode = 2 } }).ExecuteCommand();
// Code 1 is Purple's tube code, so Purple becomes the passageway colour and Yellow does not.
ctx.Db.Insertable(new PassagewayTubeColorCode { TubeColorCode = 1 }).ExecuteCommand();
var tubes = new TubeService(ctx);
// With only these rows this prints Yellow->2, 1->Purple, Purple=True, Yellow=False, Grey=False.
Console.WriteLine($"tube look-ups: Yellow->{tubes.GetTubeCode("Yellow")} 1->{tubes.GetTubeColor(1)} passageway Purple={tubes.IsPassgewayColor("Purple")} Yellow={tubes.IsPassgewayColor("Yellow")} Grey={tubes.IsPassgewayColor("Grey")}");
string tables() => $"{string.Join(", ", tubes.GetAllTubeColor().Select(t => $"{t.TubeColorName}={t.TubeCode}"))} | passageway codes {string.Join(", ", tubes.GetAllPassagewayTubeColorCode().Select(p => p.TubeColorCode))}";
before = tables();
var tubeColors = tubes.GetAllTubeColor();
tubeColors[0].TubeColorName = "Lavender";
// Saving updates stored rows by Id, so the first row is renamed to Lavender. Passageway code 1 now
// belongs to Lavender.
tubes.SaveAllTubeColor(tubeColors);
tubes.SaveAllPassagewayTubeColorCode(tubes.GetAllPassagewayTubeColorCode());
Console.WriteLine($"tube tables: {before}; after rename and save: {tables()}");
// Deletes, matched by Id, each row the service now lists from both tables.
ctx.Db.Deleteable(tubes.GetAllTubeColor()).ExecuteCommand();
ctx.Db.Deleteable(tubes.GetAllPassagewayTubeColorCode()).ExecuteCommand();
