namespace GalviDex.Base
{
    /// <summary>
    /// Ermittelt die Daten bei Bedarf von einem bestimmten IWTLangDataSource.
    /// Diese Provider-Interface wird deswegen als wichtig angesehen, sodass ggf. alternative
    /// Zugriffsverfahren angeboten werden können.
    /// </summary>
    public interface IWTLangEntriesProvider
    {
        /// <summary>
        /// Lädt nur die gewünschte Einträge vom Datenspeicher und liefert sie zurück
        /// </summary>
        IWTLangEntryData GetWTLanguageEntry(string application, string obj, string name);

        /// <summary>
        /// Loads entries for the given prefixes; IsEmpty then tells whether any were loaded.
        /// </summary>
        void LoadEntries(params string[] prefixes);

        /// <summary>
        /// Abfrage ob Einträge stattgefunden haben - s. vorherige Funktion
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Writes entries back through the data source.
        /// </summary>
        void SaveEntries(params IWTLangEntry[] entries);
    }
}
