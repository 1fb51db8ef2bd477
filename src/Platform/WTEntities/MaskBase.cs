/*
 * Holds a row of the Masks table with a short Nr key, a Text column and a Code. Filling from a row
 * reads Nr and Code directly and routes Text through the virtual ReplaceDataFromCatalog, which
 * subclasses can override to take Text from another source.
 */
using System.Data;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("Masks", "ID", KeyName="Nr")]
    public class MaskBase : WTDataBoundWithNumNoAutoKey
    {
        private short _Nr;

        [DBFieldShort(Autonumber=true)]
        public short Nr
        {
            get { return this._Nr; }
            set { this.SetField<short>(ref this._Nr, value, "Nr"); }
        }

        private string _Text;

        /// <summary>
        /// The column name is bracket-quoted in the mapping, since Text is also a SQL type keyword.
        /// </summary>
        [DBFieldString(DBFieldName="[Text]")]
        public string Text
        {
            get { return this._Text; }
            set { this.SetField<string>(ref _Text, value, "Text"); }
        }

        private string _Code;

        [DBFieldString()]
        public string Code
        {
            get { return this._Code; }
            set { this.SetField<string>(ref this._Code, value, "Code"); }
        }

        public string Description
        {
            // For example, Nr 5 and Code "AB" give "5; AB".
            get { return string.Format("{0}; {1}", Nr, Code); }
        }

        public MaskBase()
        {
        }

        public MaskBase(WTDataProvider _wtdp, short _activeNr)
            : base(_wtdp)
        {
            Nr = _activeNr;
        }

        public override void FillDataFromSource(System.Data.DataRow dr)
        {
            this.Nr = dr.FValue<short>("Nr");
            this.Code = dr.FValue<string>("Code");
            ReplaceDataFromCatalog(dr);
        }

        public virtual void ReplaceDataFromCatalog(DataRow dr)
        {
            this.Text = dr.FValue<string>("Text");
        }
    }
}
