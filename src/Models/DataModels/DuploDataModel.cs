/*
 * Minimal data model for the Duplos table, with only the inherited ID and no other fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    public class DuploDataModel : BaseDataModel
    {
        public override string TableName => "Duplos";
        public override Message TableNameMessage => null;
    }
}
