/*
 * Keeps program settings as public properties, saved as LabelConfig key/value rows named after
 * each property. The constructor loads all rows, inserts a null-valued row for each property
 * lacking one, converts each stored string to its property's type, then replaces null strings with
 * empty strings. SaveAllConfig and SaveConfig write values back through EditLabelConfig, which
 * only updates existing rows, so they rely on the rows the constructor created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINIX.Core.Dependency;
using JALRINIX.SQL.Context;
using Model;
using SqlSugar;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace JALRINIX.SQL
{
    [ExposeServices(ServiceLifetime.Scoped)]
    public class HDConfig
    {
        ISqlSugarClient Db;

        public HDConfig(DBContext dBContext)
        {
            this.Db = dBContext.Db;

            AllPropertyAssignments();
            Defaults();
        }

        /// <summary>
        /// Each public property is a setting keyed by its exact name: renaming one makes the
        /// constructor insert a new key, and the row under the old name is no longer read.
        /// </summary>
        public bool IsTubeScan { get; set; }
        public bool IsAutomaticallyConnectSerialPort { get; set; }
        public bool IsAutomaticallyOpenTheFloatingWindow { get; set; }
        public bool IsEnablePrintOnly { get; set; }
        public int PatientIdTriggerLength { get; set; }
        public string? MonitorFilePath { get; set; }
        public string? TemplatePath { get; set; }

        public double BuiltinPaperLength { get; set; }

        public double BuiltinPaperWidth { get; set; }

        public double ExternalPaperLength { get; set; }

        public double ExternalPaperWidth { get; set; }
        public string? BuiltinPrinterName { get; set; }
        public string? ExternalPrinterName { get; set; }
        public string? BluetoothPortNumber { get; set; }

        public int BluetoothBaudRate { get; set; }

        /// <summary>
        /// 设备版本号
        /// </summary>
        public int CentralControlVersion { get; set; }
        public string? CentralControlPortType { get; set; }

        public string? CentralControlPortNumber { get; set; }
        public string? PrintPortNumber { get; set; }
        public int CentralControlBaudRate { get; set; }
        public int PrintBaudRate { get; set; }
        public string? CentralControlType { get; set; }

        public int RotarySpeed { get; set; }
        public int PaperOutputDelay { get; set; }

        public int TurningPositionOne { get; set; }

        public int TurningPositionTwo { get; set; }
        public int EdgeSeekDelay { get; set; }
        public int DelayAfterScan { get; set; }
        public bool IsStuckPipeTips { get; set; }

        public string? ProcessName { get; set; }
        public int HandleId { get; set; }

        public bool IsPrintTheReceipt { get; set; }

        public string? ReceiptTemplatePath { get; set; }

        public string? ThermometerUUID { get; set; }

        public string? SphygmomanometerUUID { get; set; }

        public string? BloodGlucoseMeterUUID { get; set; }
        /// <summary>
        /// Only the listed strings get a default; BluetoothPortNumber and the three UUID properties
        /// stay null when nothing non-null was stored.
        /// </summary>
        void Defaults()
        {
            MonitorFilePath ??= "";
            TemplatePath ??= "";
            BuiltinPrinterName ??= "";
            ExternalPrinterName ??= "";

            CentralControlPortType ??= "";
            PrintPortNumber ??= "";
            CentralControlPortNumber ??= "";
            CentralControlType ??= "";

            ProcessName ??= "";

            ReceiptTemplatePath ??= "";
        }

        public void AllPropertyAssignments()
        {
            // The rows are read once here, so keys inserted by the loop below are not in this list
            // and their properties keep their CLR defaults this time.
            List<LabelConfig> hdconfig = GetALLLabelConfig();

            // Selects public properties with no row whose Key equals the property name; the match
            // is exact and case-sensitive.
            var list = typeof(HDConfig).GetProperties().Where(info => hdconfig.Find(x => x.Key == info.Name) == null);
            foreach (var item in list)
            {
                AddKey(item.Name);
            }

            foreach (var item in hdconfig)
            {
                var p = typeof(HDConfig).GetProperty(item.Key);

                if (p != null)
                {
                    // The type is chosen by comparing full type names; a property of any type not
                    // listed here, such as an enum, still gets a row but is never loaded.
                    if (p.PropertyType.FullName == typeof(string).FullName)
                    {
                        p.SetValue(this, item.Value);

                    }
                    else if (p.PropertyType.FullName == typeof(int).FullName)
                    {
                        // Convert.ToInt32 turns a null value into 0 but throws on an empty or
                        // non-numeric string, e.g. null gives 0 and "9600" gives 9600.
                        p.SetValue(this, Convert.ToInt32(item.Value));

                    }
                    else if (p.PropertyType.FullName == typeof(bool).FullName)
                    {
                        // Convert.ToBoolean accepts "True" and "False" in any case, which is what
                        // the save methods write for a bool; null gives false.
                        p.SetValue(this, Convert.ToBoolean(item.Value));

                    }
                    else if (p.PropertyType.FullName == typeof(double).FullName)
                    {
                        // Parsing uses the current culture, as does ToString when saving, so a
                        // value such as 210.5 round-trips while the culture stays the same.
                        p.SetValue(this, Convert.ToDouble(item.Value));
                    }
                    else if (p.PropertyType.FullName == typeof(decimal).FullName)
                    {
                        p.SetValue(this, Convert.ToDecimal(item.Value));

                    }
                    else if (p.PropertyType.FullName == typeof(DateTime).FullName)
                    {
                        p.SetValue(this, Convert.ToDateTime(item.Value));

                    }
                    else if (p.PropertyType.FullName == typeof(byte).FullName)
                    {
                        p.SetValue(this, Convert.ToByte(item.Value));

                    }
                    else if (p.PropertyType.FullName == typeof(short).FullName)
                    {
                        p.SetValue(this, Convert.ToInt16(item.Value));

                    }
                    else if (p.PropertyType.FullName == typeof(long).FullName)
                    {
                        p.SetValue(this, Convert.ToInt64(item.Value));

                    }
                    else if (p.PropertyType.FullName == typeof(ushort).FullName)
                    {
                        p.SetValue(this, Convert.ToUInt16(item.Value));

                    }
                    else if (p.PropertyType.FullName == typeof(uint).FullName)
                    {
                        p.SetValue(this, Convert.ToUInt32(item.Value));

                    }
                    else if (p.PropertyType.FullName == typeof(ulong).FullName)
                    {
                        p.SetValue(this, Convert.ToUInt64(item.Value));

                    }
                    else if (p.PropertyType.FullName == typeof(byte[]).FullName)
                    {
                        p.SetValue(this, Convert.FromBase64String(item.Value));

                    }
                }
            }
        }

        void AddKey(string key, string? value = null)
        {
            AddLabelConfigKey(key, value);
        }
        /// <summary>
        /// 保存所有属性到配置表
        /// </summary>
        public void SaveAllConfig()
        {
            // Writes each public property in turn, one query and one update apiece; a null value
            // is stored as an empty string rather than null.
            foreach (var p in typeof(HDConfig).GetProperties())
            {
                EditLabelConfig(p.Name, (p.GetValue(this) ?? string.Empty).ToString());
            }
        }

        /// <summary>
        /// KeyName is the caller's argument text, e.g. SaveConfig(IsTubeScan) gives "IsTubeScan"
        /// and SaveConfig(config.IsTubeScan) gives "config.IsTubeScan", so the property is found by
        /// the name after the last dot and its current value is saved.
        /// </summary>
        public void SaveConfig(object key,
                   [CallerArgumentExpression("key")]
            string? KeyName = null)
        {
            // The compiler fills KeyName from the argument text, so it is only null or empty when
            // a caller passes that explicitly.
            if (string.IsNullOrEmpty(KeyName))
            {
                return;
            }
            // With no dot LastIndexOf returns -1, so the slice starts at 0 and takes the whole
            // text.
            var p = typeof(HDConfig).GetProperty(KeyName[(KeyName.LastIndexOf('.') + 1)..]);

            if (p != null)
            {
                EditLabelConfig(p.Name, (p.GetValue(this) ?? string.Empty).ToString());
                return;
            }
            // Fallback for a name passed as a string: SaveConfig("IsTubeScan") has argument text
            // with quotes, matching no property, while key.ToString() gives IsTubeScan. Either
            // branch stores the property's current value.
            p = typeof(HDConfig).GetProperty(key.ToString());

            if (p != null)
            {
                EditLabelConfig(p.Name, (p.GetValue(this) ?? string.Empty).ToString());
                return;
            }

        }

        List<LabelConfig> GetALLLabelConfig()
        {
            return Db.Queryable<LabelConfig>().ToList();
        }

        void AddLabelConfigKey(string key, string? value)
        {
            LabelConfig labelConfig = new() { Key = key, Value = value };
            Db.Insertable(labelConfig).ExecuteCommand();
        }

        /// <summary>
        /// Reports true only when the update affects a row; a missing key, zero affected rows or an
        /// exception all yield false. The save methods ignore this result.
        /// </summary>
        bool EditLabelConfig(string key, string? value)
        {
            var labelConfig = Db.Queryable<LabelConfig>().First(x => x.Key == key);

            if (labelConfig != null)
            {
                labelConfig.Value = value;
                try
                {
                    if (Db.Updateable(labelConfig).ExecuteCommand() != 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
