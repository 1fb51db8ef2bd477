namespace GalviDex.Base
{
    /// <summary>
    /// Application, object and name together identify one entry.
    /// </summary>
    public interface IWTLangEntryKey
    {
        string Application { get; set; }
        string Object { get; set; }
        string Name { get; set; }
    }

    /// <summary>
    /// Enthält die eigentlichen Sprachdaten
    /// </summary>
    public interface IWTLangEntryData
    {
        string Caption { get; set; }
        string ToolTip { get; set; }
        int HelpContextId { get; set; }
        /// <summary>
        /// False when no translation exists; the captions then fall back to defaults.
        /// </summary>
        bool Found { get; set; }
    }

    /// <summary>
    /// Enthält ergänzende Angaben, die mit der Sprache nicht viel am Hut haben
    /// </summary>
    public interface IWTLangEntryHandling
    {
        string Comment { get; set; }
    }

    /// <summary>
    /// One entry joins its key, language data and handling comment; Key is derived from them.
    /// </summary>
    public interface IWTLangEntry : 
        IWTLangEntryKey, 
        IWTLangEntryData,
        IWTLangEntryHandling
    {
        string Key { get; }
    }
}
