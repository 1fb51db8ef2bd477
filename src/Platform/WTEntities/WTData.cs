/*
 * Holds the database version pair MainVersion and Version, read from and written to the WTData
 * table as one record. The select and update commands carry no WHERE clause, so they read and
 * overwrite the table's rows as a whole. Catalog rows replace both values.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("WTData", "ID", KeyName = "MainVersion")]
    public class WTData : WTDataBound, IUpdatableFromCat
    {
        public WTData(WTDataProvider wtdp = null) : base(wtdp) { }

        private int _MainVersion;
        private int _Version;

        [DBFieldInt]
        public int MainVersion { get => _MainVersion; set { SetField(ref _MainVersion, value); } }
        [DBFieldInt]
        public int Version { get => _Version; set { SetField(ref _Version, value); } }

        protected override DbCommand GetSelectCommand()
        {
            return WTDP.GetCommand($"SELECT MainVersion, Version FROM {TableName};", null, null);
        }

        public override DbCommand UpdateCommand
        {
            get
            {
                // The positional ? parameters take MainVersion first and Version second.
                return WTDP.GetCommand($"UPDATE {TableName} SET MainVersion=?, Version=?;", null, null);
            }
        }

        public void SetVer(int mainVer, int ver)
        {
            MainVersion = mainVer;
            Version = ver;
        }

        /// <summary>
        /// Joins the two numbers with the current culture's currency decimal separator and parses
        /// the result with the current culture, e.g. 3 and 12 give 3.12.
        /// </summary>
        private float VersionAsSingle => Convert.ToSingle(MainVersion.ToString() + CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator + Version.ToString());

        public override string ToString()
        {
            return $@"{GetType().Name}: v{MainVersion}.{Version}";
        }

        /// <summary>
        /// Left empty, since the select command has no parameters.
        /// </summary>
        protected override void AssignValuesToSelectParameters(DbCommand selectCommand)
        {
        }

        /// <summary>
        /// Returns a fresh WTData on wtdp; keyvalue plays no part.
        /// </summary>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new WTData(wtdp);
        }

        public void FillDataFromCatalog(DataRow dr)
        {
            ReplaceDataFromCatalog(dr);
        }

        public void ReplaceDataFromCatalog(DataRow dr)
        {
            Version = WTDataProvider.GetFieldValue<int>(dr, "Version");
            MainVersion = WTDataProvider.GetFieldValue<int>(dr, "MainVersion");
        }
    }
}
