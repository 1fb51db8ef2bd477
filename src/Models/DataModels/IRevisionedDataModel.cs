namespace GalviDex.Models.DataModels
{
    /// <summary>
    /// A data model whose revisions are kept in a revisions table (e.g. RCNCFolders), where the
    /// column RevisionEntityFieldName holds the model's ID.
    /// </summary>
    public interface IRevisionedDataModel
    {
        int ID { get; }
        string RevisionEntityFieldName { get; }
        string RevisionsTableName { get; }
    }
}
