/*
 * Checks how HDConfig maps its public properties onto LabelConfig key/value rows. On loading it
 * adds a row for each property that has none, reads stored text into typed values and leaves
 * unknown keys alone. SaveAllConfig writes every property, while SaveConfig writes one key, named
 * either by a string or by the argument as written. Tests that parse decimals set the current
 * culture to invariant so "2.5" reads as 2.5.
 */
using System.Globalization;
using Model;
using Xunit;

namespace JALRINIX.SQL.Tests
{
    public class HDConfigTests : DatabaseTest
    {
        /// <summary>
        /// Reads the rows directly, so the checks see what is stored rather than what HDConfig
        /// holds.
        /// </summary>
        List<LabelConfig> Rows() => ctx.Db.Queryable<LabelConfig>().ToList();

        void Store(string key, string value) =>
            ctx.Db.Insertable(new LabelConfig { Key = key, Value = value }).ExecuteCommand();

        [Fact]
        public void LoadingAddsEveryPropertyAsAKeyAndDefaultsStrings()
        {
            var config = new HDConfig(ctx);

            // Exactly one row per property, and since nothing has been saved, every value is null.
            Assert.Equal(typeof(HDConfig).GetProperties().Select(p => p.Name).Order(), Rows().Select(r => r.Key).Order());
            Assert.All(Rows(), r => Assert.Null(r.Value));
            Assert.Equal("", config.TemplatePath);
            Assert.Null(config.BluetoothPortNumber);
            Assert.Equal(0, config.RotarySpeed);

            // A second load finds every key present and adds no duplicates.
            new HDConfig(ctx);
            Assert.Equal(typeof(HDConfig).GetProperties().Length, Rows().Count);
        }

        [Fact]
        public void StoredValuesLoadTypedAndUnknownKeysAreIgnored()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Store("IsTubeScan", "True");
            Store("RotarySpeed", "5");
            Store("BuiltinPaperLength", "2.5");
            Store("BluetoothPortNumber", "COM3");
            Store("NoSuchKey", "x");

            var config = new HDConfig(ctx);

            Assert.True(config.IsTubeScan);
            Assert.Equal(5, config.RotarySpeed);
            Assert.Equal(2.5, config.BuiltinPaperLength);
            Assert.Equal("COM3", config.BluetoothPortNumber);
            // The unknown key keeps its row and value, and adds one to the row count.
            Assert.Equal("x", Rows().Single(r => r.Key == "NoSuchKey").Value);
            Assert.Equal(typeof(HDConfig).GetProperties().Length + 1, Rows().Count);
        }

        [Fact]
        public void NonNumericTextForAnIntKeyThrows()
        {
            Store("RotarySpeed", "fast");

            // "fast" cannot be read as an int, so loading throws instead of falling back to 0.
            Assert.Throws<FormatException>(() => new HDConfig(ctx));
        }

        [Fact]
        public void SaveAllConfigWritesEveryValue()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var config = new HDConfig(ctx);
            config.IsTubeScan = true;
            config.RotarySpeed = 7;
            config.BuiltinPaperLength = 3.5;
            config.SaveAllConfig();

            var loaded = new HDConfig(ctx);
            Assert.True(loaded.IsTubeScan);
            Assert.Equal(7, loaded.RotarySpeed);
            Assert.Equal(3.5, loaded.BuiltinPaperLength);
            // Strings default to "", so the saved value is "" rather than null.
            Assert.Equal("", Rows().Single(r => r.Key == "TemplatePath").Value);
        }

        [Fact]
        public void SaveConfigSavesOneKeyNamedByArgumentTextOrByString()
        {
            var config = new HDConfig(ctx);
            // The local shares the property's name: the key comes from how the argument is
            // written, not from its value 9.
            int RotarySpeed = 9;
            config.RotarySpeed = RotarySpeed;
            config.PatientIdTriggerLength = 12;
            config.PaperOutputDelay = 4;
            config.PrintBaudRate = 9600;

            config.SaveConfig(RotarySpeed);
            config.SaveConfig("PatientIdTriggerLength");
            config.SaveConfig(config.PrintBaudRate);

            var loaded = new HDConfig(ctx);
            Assert.Equal(9, loaded.RotarySpeed);
            Assert.Equal(12, loaded.PatientIdTriggerLength);
            Assert.Equal(9600, loaded.PrintBaudRate);
            // PaperOutputDelay was set but never saved, so the reload gives 0.
            Assert.Equal(0, loaded.PaperOutputDelay);
        }
    }
}
