/*
 * Material and material-class records mapped to the Materials and MatClasses tables. MaterialBase
 * holds the shared columns and replaces the insert. When the user settings' MasterOwnerNr is 1,
 * new rows get negative numbers counting down from the lowest key; otherwise Nr is one above the
 * value GetKey returns. Material adds the designation columns under several standards and a
 * selection name, and MatClass is a row whose Nr the database assigns. In MaterialBase's insert,
 * the key read, the insert and the key read-back all run on one connection and transaction under
 * the provider lock.
 */
using System;
using System.Data;
using System.Data.Common;
using GalviDex.Base;
using GalviDex.WTDb;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Material row keyed on Nr; Nr comes from WTNrEntity, but the DBInsert below replaces that
    /// class's own insert.
    /// </summary>
    [EntityContext(EntityContext.Material)]
    [DBTable("Materials", "ID", KeyName = "Nr")]
    public class MaterialBase : WTNrEntity
    {
        private string _Description;
        private string _Quality;
        private string _StNr;
        private long _MatClassNr;

        [DBFieldString]
        public string Description { get { return _Description; } set { SetField(ref _Description, value); } }

        [DBFieldString]
        public string Quality { get { return _Quality; } set { SetField(ref _Quality, value); } }

        [DBFieldString]
        public string StNr { get { return _StNr; } set { SetField(ref _StNr, value); } }

        [DBFieldLong]
        public long MatClassNr { get => _MatClassNr; set { SetField(ref _MatClassNr, value); } }

        /// <summary>
        /// Int view of MatClassNr; Convert.ToInt32 throws OverflowException for values outside the
        /// int range.
        /// </summary>
        public int MatClassNrAsInt { get => Convert.ToInt32(MatClassNr); set => MatClassNr = value; }
        public MaterialBase() : base(null, 0) { }

        public MaterialBase(WTDataProvider _wtdp = null, long _activeNr = 0) : base(_wtdp, _activeNr) { }

        public static MaterialBase GetInstance(WTDataProvider wtdp)
        {
            return new MaterialBase(wtdp);
        }
        public override string ToString()
        {
            return $"{GetType().Name} instance: Nr={Nr}, MatClassNr={MatClassNr}, Quality='{Quality}', StNr={StNr}, Decsription='{Description}'";
        }

        /// <summary>
        /// Picks the key reader and step, then under the lock sets Nr, inserts and reads the key
        /// back on one transaction. Unlike WTNrEntity.DBInsert it sets Nr even when one is already
        /// set.
        /// </summary>
        public override int DBInsert()
        {
            DelGetLastKey getLastKeyMethod;
            int step;
            // Owner 1 numbers downward: with lowest key -5 the new Nr is -6, and with only
            // positive keys the reader yields 0, so Nr becomes -1. An empty table makes the reader
            // throw, since it is called with raiseExceptionIfNotFound true.
            if (AppUserSettings.GetInstance().MasterOwnerNr == 1)
            {
                getLastKeyMethod = GetLastKeyLanriNor;
                // The provisional Nr is computed inside the lock and transaction, and then
                // filled into the insert parameters.
                step = -1;
            }
            else
            {
                getLastKeyMethod = GetKey;
                step = 1;
            }

            int recsAffected;
            int newNr = 0;
            using (WTDP.GetLock())
            {
                DbConnection conn = WTDP.GetConnection(true);
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    // Nr must hold the provisional key before AssignValuesToInsertParameters
                    // copies the fields into the insert command.
                    Nr = getLastKeyMethod(null, true, conn, trans) + step;
                    AssignValuesToInsertParameters();
                    recsAffected = WTDP.ExecuteNonQuery(InsertCommand, conn, trans);
                    // The read-back is the call given commitTransaction true. For owner 1 it
                    // returns the new, lowest Nr.
                    newNr = getLastKeyMethod(null, true, conn, trans, true);
                }
                catch (Exception ex)
                {
                    // An InvalidOperationException from Rollback is swallowed so that the original
                    // exception is the one rethrown.
                    try
                    {
                        trans.Rollback();
                    }
                    catch (InvalidOperationException) { }
                    throw;
                }
                finally
                {
                    WTDP.ReleaseConnection(conn);
                }
            }
            // Nr takes the read-back key only after the lock is left; if anything threw, Nr keeps
            // the provisional value from the first read.
            Nr = newNr;
            return SetUnchangedOnSuccess(recsAffected, EntityState.Added);
        }

        /// <summary>
        /// Returns the smallest key, clamped to at most 0: Min 7 gives 0 and Min -3 gives -3. A
        /// null or DBNull result, as from an empty table, throws WTRecordNotFoundException unless
        /// raiseExceptionIfNotFound is false, in which case 0 is returned.
        /// </summary>
        protected int GetLastKeyLanriNor(string cmdText = null, bool raiseExceptionIfNotFound = true, DbConnection conn = null, DbTransaction trans = null, bool commitTransaction = false)
        {
            if (cmdText == null)
                cmdText = GetLastKeyLanriNorCommandText();
            object o = WTDP.ExecuteScalar(WTDP.GetCommand(cmdText), conn, trans, commitTransaction);
            if (o != null && o != DBNull.Value)
            {
                int val = Convert.ToInt32(o);
                return val > 0 ? 0 : val;
            }

            if (raiseExceptionIfNotFound)
            {
                throw new WTRecordNotFoundException($"No records found when trying to find last value for identity column using query '{cmdText}'");
            }
            return 0;
        }

        protected string GetLastKeyLanriNorCommandText()
        {
            return $"SELECT Min({KeyName}) AS LastKey FROM {TableName};";
        }

        /// <summary>
        /// Signature shared by GetLastKeyLanriNor and GetKey, so DBInsert can choose either at run
        /// time.
        /// </summary>
        private delegate int DelGetLastKey(string cmdText = null, bool raiseExceptionIfNotFound = true, DbConnection conn = null, DbTransaction trans = null, bool commitTransaction = false);
    }

    /// <summary>
    /// Material row with one designation column per standard plus a user column.
    /// </summary>
    public class Material : MaterialBase, IAppUserSelectionBound, ISettingBound
    {
        private string _DIN;
        private string _AFNOR;
        private string _BS;
        private string _UNI;
        private string _JIS;
        private string _SS;
        private string _GOST;
        private string _UNS;
        private string _USA;
        private string _User;

        [DBFieldString]
        public string DIN { get => _DIN; set { SetField(ref _DIN, value); } }
        [DBFieldString]
        public string AFNOR { get => _AFNOR; set { SetField(ref _AFNOR, value); } }
        [DBFieldString]
        public string BS { get => _BS; set { SetField(ref _BS, value); } }
        [DBFieldString]
        public string UNI { get => _UNI; set { SetField(ref _UNI, value); } }
        [DBFieldString]
        public string JIS { get => _JIS; set { SetField(ref _JIS, value); } }
        [DBFieldString]
        public string SS { get => _SS; set { SetField(ref _SS, value); } }
        [DBFieldString]
        public string GOST { get => _GOST; set { SetField(ref _GOST, value); } }
        [DBFieldString]
        public string UNS { get => _UNS; set { SetField(ref _UNS, value); } }
        [DBFieldString]
        public string USA { get => _USA; set { SetField(ref _USA, value); } }
        /// <summary>
        /// The square brackets quote the column name, since USER is a reserved word in SQL.
        /// </summary>
        [DBFieldString(DBFieldName = "[User]")]
        public string User { get => _User; set { SetField(ref _User, value); } }

        public Material() { }

        public Material(WTDataProvider _wtdp = null, long _activeNr = 0) : base(_wtdp, _activeNr) { }

        public static Material GetInstance(WTDataProvider wtdp = null)
        {
            return new Material(wtdp);
        }

        public override string ToString()
        {
            return $"{base.ToString()}, AFNOR='{AFNOR}'";
        }

        /// <summary>
        /// Fixed selection name for IAppUserSelectionBound; MatClass returns its own.
        /// </summary>
        public string SelectionName()
        {
            return "SelMaterialNr";
        }
    }

    /// <summary>
    /// Material class row; Nr is an autonumber through WTAutoNrEntity, so WTEntity.DBInsert reads
    /// it back after the insert.
    /// </summary>
    [DBTable("MatClasses", "ID", KeyName = "Nr")]
    public class MatClass : WTAutoNrEntity, IAppUserSelectionBound, ISettingBound
    {
        private string _Description;
        private string _Quality;
        private string _DMC;

        [DBFieldString]
        public string Description { get { return _Description; } set { SetField(ref _Description, value); } }

        [DBFieldString]
        public string Quality { get { return _Quality; } set { SetField(ref _Quality, value); } }

        [DBFieldString]
        public string DMC { get { return _DMC; } set { SetField(ref _DMC, value); } }
        public MatClass() : base(null, 0) { }

        public MatClass(WTDataProvider _wtdp = null, long _activeNr = 0) : base(_wtdp, _activeNr) { }

        public static MatClass GetInstance(WTDataProvider wtdp = null)
        {
            return new MatClass(wtdp);
        }

        public override string ToString()
        {
            return $"{GetType().Name} instance: Nr={Nr}, DMC='{DMC}', Description='{Description}', Quality='{Quality}'";
        }

        public string SelectionName()
        {
            return "SelMatClassNr";
        }
    }
}
