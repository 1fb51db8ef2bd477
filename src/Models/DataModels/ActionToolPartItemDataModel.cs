/*
 * A numbered item row that links an Id, Nbr, UNr and description to one ActionToolPartDataModel,
 * with each setter going through SetField.
 */
using System.ComponentModel.DataAnnotations;

namespace GalviDex.Models.DataModels
{
    /// <summary>
    /// Derives from BaseModel, not BaseDataModel, so it has no table name or IsModified flag and
    /// keeps its own Id field.
    /// </summary>
    public class ActionToolPartItemDataModel : BaseModel
    {
        private int _id;
        private int _nbr;
        private int _uNr;
        private string _descript;
        private ActionToolPartDataModel _ActionToolPart;

        public int Id
        {
            get => _id;
            set => SetField(ref _id, value);
        }

        public int Nbr
        {
            get => _nbr;
            set => SetField(ref _nbr, value);
        }

        public int UNr
        {
            get => _uNr;
            set => SetField(ref _uNr, value);
        }

        public string Descript
        {
            get => _descript;
            set => SetField(ref _descript, value);
        }

        public ActionToolPartDataModel ActionToolPart
        {
            get => _ActionToolPart;
            set => SetField(ref _ActionToolPart, value);
        }
    }
}
