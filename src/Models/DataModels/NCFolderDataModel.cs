/*
 * Holds an NC folder row and supplies the table, entity and field names that the revision
 * interface needs.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    public class NCFolderDataModel : BaseDataModel, IRevisionedDataModel
    {
        private string _name;
        private string _descript1;

        public string RevisionEntityFieldName => "NCFoldersNr";
        public string RevisionEntityName => "NCFolder";
        /// <summary>
        /// Joins the name and description with three spaces: Name A1 with Descript1 Main gives "A1
        /// Main". A null part becomes empty text.
        /// </summary>
        public string RevisionEntityDescription => $"{Name}   {Descript1}";
        public string RevisionsTableName => "RCNCFolders";
        public override string TableName => "NCFolders";
        public override Message TableNameMessage => null;
        public string Name { get => _name; set => SetField(ref _name, value); }
        public string Descript1 { get => _descript1; set => SetField(ref _descript1, value); }
    }
}
