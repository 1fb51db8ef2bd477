using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.WTProcess
{
    /// <summary>
    /// How far a job has got with a status step; Done: the step is reached.
    /// </summary>
    public enum COMPLETION
    {
        Done
    }

    /// <summary>
    /// Job states of the process module, as the JobStatus table names them.
    /// </summary>
    public static class Base
    {
        /// <summary>
        /// The JobStatus caption of a status (0, 10 ... 80); the number itself when the table has
        /// none. Every job type and completion shares the table's caption.
        /// </summary>
        public static string GetStatusText(JobTypes jobType, int status, COMPLETION completion)
        {
            return WTDataProvider.WTDP.GetScalar("SELECT Caption FROM JobStatus WHERE ID = @ID;", new[] { "@ID" }, new object[] { status }, status.ToString());
        }
    }
}
