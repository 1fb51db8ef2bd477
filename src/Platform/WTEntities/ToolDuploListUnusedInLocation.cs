/*
 * Lists the tool duplos stored in a section directly under the machine location held in ParentId,
 * leaving out locked duplos and duplos still tied to a job, oldest MDate first.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    public class ToolDuploListUnusedInLocation : ForeignEntitiesList<ToolDuplo> 
    {
        public ToolDuploListUnusedInLocation(int machineLocationId) : base(null, machineLocationId, null)
        {
        }

        protected override string GetQuery()
        {
            // A duplo counts as tied when its lowest job status is below 70: jobs at 80 and 60
            // give MIN 60, so the duplo is dropped. A duplo whose jobs are all 70 or above, or
            // that has no job, gives no JobD row and passes the IS NULL test. CurLoc must be a
            // section whose UpLocationId is the machine location, so a duplo stored directly at
            // the machine location is not listed.
            return $"SELECT ToolDuplos.Id AS ID, {ItemDBMeta.GetFieldsAsString(null, false, true, false, true)} " +
                   @"FROM   ((ToolDuplos 
                     INNER JOIN Locations AS Sections 
                             ON ToolDuplos.CurLoc = Sections.LocationId) 
                    INNER JOIN Locations AS MLocation 
                            ON Sections.UpLocationId = MLocation.LocationId) 
                   LEFT JOIN (SELECT JobDuplos.DuploId 
                              FROM   JobDuplos 
                                     INNER JOIN Jobs 
                                             ON JobDuplos.JobId = Jobs.Id 
                              GROUP  BY DuploId 
                              HAVING MIN(Jobs.Status) < " + $"{70}" +
                   @") AS JobD 
                          ON ToolDuplos.Id = JobD.DuploId 
            WHERE  ( JobD.DuploId IS NULL ) 
                   AND ToolDuplos.Locked = 0 
                   AND MLocation.LocationId = " + $"{this.ParentId}" + @" 
            ORDER  BY ToolDuplos.MDate;";
        }
    }
}
