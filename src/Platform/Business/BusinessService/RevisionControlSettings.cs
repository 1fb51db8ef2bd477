using GalviDex.Base;

namespace GalviDex.Platform.Business.BusinessService
{
    /// <summary>
    /// Track modes of the revision control, stored as AppSettings.TrackMode.
    /// </summary>
    public enum TrackModes
    {
        ISO = 1,
        FDA = 2
    }

    /// <summary>
    /// The revision control settings; each property reads and writes its AppSettings entry.
    /// </summary>
    public class RevisionControlSettings
    {
        private static AppSettings Settings => AppSettings.GetInstance();

        public bool TrackParts { get => Settings.TrackParts; set => Settings.TrackParts = value; }
        public bool TrackTools { get => Settings.TrackTools; set => Settings.TrackTools = value; }
        public bool TrackToolLists { get => Settings.TrackToolLists; set => Settings.TrackToolLists = value; }
        public bool TrackNCFolder { get => Settings.TrackNCFolder; set => Settings.TrackNCFolder = value; }
        public bool RCCommentMandatory { get => Settings.RCCommentMandatory; set => Settings.RCCommentMandatory = value; }
        public TrackModes TrackMode { get => (TrackModes)Settings.TrackMode; set => Settings.TrackMode = (int)value; }
    }
}
