/*
 * Maps one PartsDimming row, keyed by field name plus optional submask, and gives it a sort index
 * that PartsDimmingCache uses as its dictionary key.
 */
using System;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("PartsDimming", "ID", KeyName = "FieldName, MasksSubNr")]
    public class PartsDimming : WTDataBoundWithCompoundKey
    {
        private string _fieldName;
        private short? _masksSubNr;

        public PartsDimming() : base(null)
        {
        }

        [DBFieldString(DefaultValue = null)]
        public string FieldName
        {
            get => _fieldName;
            set => SetField(ref _fieldName, value?.Trim());
        }

        [DBFieldNullableShort]
        public short? MasksSubNr
        {
            get => _masksSubNr;
            set => SetField(ref _masksSubNr , value);
        }

        internal string SortIndex => GetSortIndex(FieldName, MasksSubNr);

        internal static string GetSortIndex(string fieldName, short? masksSubNr)
        {
            // Uses ten-digit padding as in PartsDefaults: "X" with submask 7 gives "X+0000000007",
            // and a null submask gives "X+", the field-wide entry.
            return $"{fieldName}+{masksSubNr:0000000000}";
        }

        public override int DBInsert()
        {
            // The name is trimmed on assignment, so a whitespace-only name also fails here before
            // anything is written.
            if (string.IsNullOrEmpty(FieldName))
            {
                throw new ArgumentException("FieldName must be set before. Whitespace chars are trimmed.");
            }
            return base.DBInsert();
        }

        public override string ToString()
        {
            return $@"{base.ToString()}, FieldName='{FieldName}', MasksSubNr={MasksSubNr}, SI={SortIndex}";
        }

        public int CompareTo(PartsDefaults other)
        {
            return string.Compare(SortIndex, other.SortIndex, StringComparison.Ordinal);
        }
    }
}
