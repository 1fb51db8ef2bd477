using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Une liste des porte-outils utilisés par un job
    /// </summary>
    [EntityContext(EntityContext.JobDuplo)]
    [DBTable("JobDuplos", "ID")]
    public class JobDuplos : WTEntity
    {
        private int _JobId;
        private int _DuploId;
        private int? _ToolListTool;
        protected string _How;

        [DBFieldLong(Autonumber = true)]
        public long ID
        {
            get => _Nr;
            set => SetField(ref _Nr, value, nameof(ID));
        }

        public int IDAsInt
        {
            get => NrAsInt;
            set => Nr = value;
        }

        [DBFieldInt]
        public int JobId
        {
            get => _JobId;
            set => SetField(ref _JobId, value, nameof(JobId));
        }

        [DBFieldInt]
        public int DuploId
        {
            get => _DuploId;
            set => SetField(ref _DuploId, value, nameof(DuploId));
        }

        [DBFieldNullableLong]
        public int? ToolListTool
        {
            get => _ToolListTool;
            set => SetField(ref _ToolListTool, value, nameof(ToolListTool));
        }

        [DBFieldString]
        public string How
        {
            get => _How;
            set => SetField(ref _How, value, nameof(How));
        }

        public JobDuplos():base()
        {
        }

        public JobDuplos(WTDataProvider _wtdp = null, long _activeNr = 0):base(_wtdp, _activeNr)
        {
        }

        /// <summary>
        /// Lazily filled on the first get and kept until the setter replaces it. Assigning null
        /// makes the next get run the query again, so deletes or replacements done by the methods
        /// below only show here after such a reset.
        /// </summary>
        private static List<JobDuplos> _toolDuplosUsedInJobs;
        /// <summary>
        /// Returns any WTDuplo instance that are used in any job that is already in production,
        /// using JobDuplos.JobId and JobDuplos.DuploId
        /// </summary>
        public static List<JobDuplos> ToolDuplosUsedInJobs
        {
            get => _toolDuplosUsedInJobs ??= GetToolDuplosUsedInJobs().ToList();
            set => _toolDuplosUsedInJobs = value;
        }

        private static WTDataProvider wtdp => WTDataProvider.WTDP;

        /// <summary>
        /// Retire le porte-outil associé au job spécifié.
        /// Remarque: Supprime aussi les JobAddOn associés.
        /// </summary>
        /// <param name="duploId"></param>
        /// <param name="jobId"></param>
        public static void RemoveToolDuploFromJob(int duploId, int jobId)
        {
            // JobAddOn rows are deleted first because they point at JobDuplos.Id through
            // JobDuploId. Once the JobDuplos rows are gone, the subselect finds nothing and their
            // add-ons would stay behind.
            wtdp.ExecuteNonQuery(string.Format(
               "DELETE FROM JobAddOn WHERE JobDuploId IN (SELECT JobDuplos.Id FROM JobDuplos WHERE JobDuplos.DuploId = {0} AND JobDuplos.JobID = {1})",
               duploId, jobId));

            wtdp.ExecuteNonQuery(string.Format("DELETE FROM JobDuplos WHERE DuploId = {0} AND JobID = {1}",
                duploId, jobId));
            // The notification carries a throwaway entity holding only the two ids. Subscribers
            // get the duplo id as the key with ById, not the JobDuplos row id.
            EntityChangeObserver.NotifyDataChange(EntityContext.JobDuplo, new JobDuplos() { DuploId = duploId, JobId = jobId }, duploId, UpdateMode.ById, EntityState.Deleted);
        }

        /// <summary>
        /// Retire le porte-outil de tous les jobs.
        /// </summary>
        /// <param name="duploId"></param>
        public static void RemoveToolDuploFromJobs(int duploId)
        {
            // Covers every job the duplo belongs to, so the add-ons go before the JobDuplos rows,
            // in the same order as above.
            wtdp.ExecuteNonQuery(string.Format("DELETE FROM JobAddOn WHERE JobAddOn.JobDuploId IN (SELECT JobDuplos.Id FROM JobDuplos WHERE JobDuplos.DuploId = {0})", duploId));
            wtdp.ExecuteNonQuery(string.Format("DELETE JobDuplos FROM JobDuplos WHERE DuploId = {0};", duploId));
            // UpdateAny is used because several rows across different jobs may have been removed
            // by one id.
            EntityChangeObserver.NotifyDataChange(EntityContext.JobDuplo, new JobDuplos() { DuploId = duploId }, duploId, UpdateMode.UpdateAny, EntityState.Deleted);

        }

        /// <summary>
        /// Retire les porte-outils de libre disposition associés à un job
        /// </summary>
        /// <param name="jobId"></param>
        public static void RemoveFreeDuplosFromJob(int jobId)
        {
            // Only rows with no ToolListTool link count as free. Rows tied to a tool list entry
            // and their add-ons are left alone.
            wtdp.ExecuteNonQuery(string.Format("DELETE FROM JobAddOn WHERE JobDuploId IN (SELECT Id FROM JobDuplos WHERE ToolListTool IS NULL AND JobId = {0})", jobId));
            wtdp.ExecuteNonQuery(string.Format("DELETE FROM JobDuplos WHERE ToolListTool IS NULL AND JobId = {0}", jobId));
            // No key is passed, so the notification identifies the deleted rows only through the
            // JobId on the sample entity.
            EntityChangeObserver.NotifyDataChange(EntityContext.JobDuplo, new JobDuplos() { JobId = jobId }, null, UpdateMode.UpdateAny, EntityState.Deleted);
        }

        /// <summary>
        /// Supprime les porte-outil pour un job
        /// !! Supprime de la DB !!
        /// </summary>
        public static void RemoveAllDuplosFromJob(int jobId)
        {
            wtdp.ExecuteNonQuery(string.Format("DELETE FROM JobAddOn WHERE JobDuploId IN (SELECT Id FROM JobDuplos WHERE JobId = {0})", jobId));
            wtdp.ExecuteNonQuery(string.Format("DELETE FROM JobDuplos WHERE JobId = {0}", jobId));
            EntityChangeObserver.NotifyDataChange(EntityContext.JobDuplo, new JobDuplos() { JobId = jobId }, null, UpdateMode.UpdateAny, EntityState.Deleted);
        }

        /// <summary>
        /// Replace a duplo in a given job with another one by its id.
        /// </summary>
        /// <param name="jobId">The id of the job.</param>
        /// <param name="prevDuploId">The id of the duplo being replaced (old).</param>
        /// <param name="newDuploId">The new id of duplo replacing the old one.</param>
        public static void ReplaceToolDuplosForJob(int jobId, int prevDuploId, int newDuploId)
        {
            // Only DuploId is changed, so the row keeps its Id and any JobAddOn rows pointing at
            // it stay attached to the new duplo.
            wtdp.ExecuteNonQuery(string.Format("UPDATE JobDuplos SET DuploId={0} WHERE JobId={1} AND DuploId = {2}", newDuploId, jobId, prevDuploId));
            // Observers see the change as a delete of the old pair followed by an add of the new
            // one, in that order.
            EntityChangeObserver.NotifyDataChange(EntityContext.JobDuplo, new JobDuplos() { DuploId = prevDuploId, JobId = jobId }, prevDuploId, UpdateMode.ById, EntityState.Deleted);
            EntityChangeObserver.NotifyDataChange(EntityContext.JobDuplo, new JobDuplos() { DuploId = newDuploId, JobId = jobId }, newDuploId, UpdateMode.ById, EntityState.Added);
        }

        /// <summary>
        /// Returns any WTDuplo instance that are used in any job that is already in production.
        /// Only duplos whose current location or its parent location is of type 3 are counted as "in use"
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<JobDuplos> GetToolDuplosUsedInJobs(int? excludeLocation = null)
        {
            // An empty string leaves the query unchanged. Otherwise the filter drops rows whose
            // current location's parent has this LocationId.
            var curLocationExclusion = (excludeLocation) is null ? "" : "AND NOT UpLocationOfCurLocation.LocationId = " + excludeLocation;
            // Duplos with no ToolListTool link are not counted. Jobs must have a Status strictly
            // between 30 and 70, so 31 to 69. The inner join to the parent location leaves out
            // duplos whose current location has no parent row.
            var sql = @"SELECT ToolDuplos.Id AS DuploId, Jobs.Id AS JobId FROM Jobs INNER JOIN (((Locations AS CurLocation INNER JOIN ToolDuplos ON CurLocation.LocationId = ToolDuplos.CurLoc) INNER JOIN JobDuplos ON ToolDuplos.Id = JobDuplos.DuploId) INNER JOIN Locations AS UpLocationOfCurLocation ON CurLocation.UpLocationId = UpLocationOfCurLocation.LocationId) ON Jobs.Id = JobDuplos.JobId WHERE NOT (JobDuplos.ToolListTool IS NULL) AND (CurLocation.LocationTypeId = 3 OR UpLocationOfCurLocation.LocationTypeId = 3) AND Jobs.Status>30 AND Jobs.Status<70 " + curLocationExclusion;
            // This is an iterator, so the query runs on enumeration, not on the call.
            using (var dt = wtdp.FillDataTable(sql))
                foreach (DataRow dr in dt.Rows)
                    yield return new JobDuplos() { DuploId = dr.Field<int>("DuploId"), JobId = dr.Field<int>("JobId") };
        }
    }
}
