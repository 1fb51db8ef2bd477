/*
 * Writes audit rows that record which entity, user and workstation are tied to a state change, and
 * trims the table to its newest entries. Add is the entry point and ignores types without the
 * LoggedEntity attribute. ReduceLogSize runs separately and removes rows whose Id lies more than
 * MaxLogLen below the highest Id.
 */
using System;
using System.Reflection;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("EntityLog", "Id")]
    public class EntityLog : WTEntity
    {
        private static readonly GalviDex.Base.Logger log = GalviDex.Base.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string _Entity;
        private int _EntityKey;
        private int? _AppUserId;
        private int? _WorkstationId;
        private DateTime _Timestamp;
        private short _LogStateAsShort;

        public EntityLog() : base(null) { }
        /// <summary>
        /// The base gets key 0, and the id is then set through Id, which stores it in the shared
        /// key field _Nr.
        /// </summary>
        public EntityLog(GalviDex.Base.WTDataProvider _wtdp = null, int id = 0) : base(_wtdp, 0)
        {
            Id = id;
        }

        [DBFieldInt("Id", Autonumber = true)]
        public int Id { get => NrAsInt; set => SetField(ref _Nr, value); }
        [DBFieldString("Entity")]
        public string Entity { get => _Entity; set => SetField(ref _Entity, value); }
        [DBFieldInt]
        public int EntityKey { get => _EntityKey; set => SetField(ref _EntityKey, value); }
        [DBFieldNullableInt]
        public int? AppUserId { get => _AppUserId; set => SetField(ref _AppUserId, value); }
        [DBFieldNullableInt]
        public int? WorkstationId { get => _WorkstationId; set => SetField(ref _WorkstationId, value); }
        /// <summary>
        /// The brackets quote the column name because TIMESTAMP is an SQL keyword.
        /// </summary>
        [DBFieldDateTime(DBFieldName = "[Timestamp]")]
        public DateTime Timestamp { get => _Timestamp; set => SetField(ref _Timestamp, value); }
        [DBFieldShort(DBFieldName = "LogState")]
        public short LogStateAsShort { get => _LogStateAsShort; set => SetField(ref _LogStateAsShort, value); }
        /// <summary>
        /// Stored in the short column LogState; the cast does not check that the number is a
        /// defined LogStates member.
        /// </summary>
        public LogStates LogState
        {
            get => (LogStates)LogStateAsShort;
            set => LogStateAsShort = (short)value;
        }

        public override string ToString()
        {
            return $"{nameof(EntityLog)}({Id}/{LogState}({LogStateAsShort})): Entity='{Entity}', EntityKey={EntityKey}, AppUserId={AppUserId}, WorkstationId={WorkstationId}, Timestamp={Timestamp:s}";
        }

        private static int MaxLogLen = 10000;

        public static void Add(WTEntity entity, LogStates logState)
        {
            // Only log entities which are refernced by LoggedEntity attribute
            if (entity == null || !Attribute.IsDefined(entity.GetType(), typeof(Platform.WTEntities.LoggedEntity))) return;

            try
            {
                EntityLog EL = new EntityLog()
                {
                    // Fill log entry details
                    Entity = entity.TableName,
                    EntityKey = entity.NrAsInt,
                    AppUserId = WTTechApplication.appUser?.AppUserId,
                    WorkstationId = LanriNorApp.Workstation?.WorkstationId,
                    Timestamp = DateTime.Now,
                    LogState = logState
                };
                log.Trace($"Adding entity log record: {EL}");
                // DBInsert runs while the message argument is built, so the row is inserted even
                // when trace output is off. A result of 0 or less is reported as FAILED.
                log.Trace($"    ...adding entity log record " + (EL.DBInsert() > 0 ? "OK" : "FAILED"));
            }
            catch (Exception e)    // do nothing in case of an exception (to avoid any exception reports)
            {
                // Failures only produce a warning, and the caller carries on as if logging had
                // succeeded.
                log.Warn("EntityLog.Add failed \n\tInner exception:\n\t{0}", e.Message);
            }
        }

        public static void ReduceLogSize()
        {
            WTDataProvider _wtdp = WTDataProvider.GetDefaultInstance();
            // With a highest Id of 25000 and a MaxLogLen of 10000, rows with Id below 15000 are
            // deleted and Ids 15000 to 25000 remain. Nothing runs when no default provider is
            // returned.
            _wtdp?.ExecuteNonQuery($"DELETE FROM {nameof(EntityLog)} WHERE Id < ((SELECT Max(Id) FROM {nameof(EntityLog)}) - {MaxLogLen})");
        }
    }
}
