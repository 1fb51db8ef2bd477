/*
 * Stores a match code (the Code and Text columns of the MatchCodes table plus owner data from a
 * join) and holds static logic that decides whether a tool part may be matched. The Setup methods
 * write match settings into the ToolMatchConfig returned by GetInstance, and
 * GetPartIfExistsAndMatchcodesOK later reads them back. GetPartIfExistsAndMatchcodesOK loads a
 * MatchingToolPart and passes it through CheckMatchCodes. CheckMatchCodes applies the adapter and
 * direction rules and uses MatchCodesOK, which tries each of three C-side slots in turn through
 * MatchIsOk. The Setup calls must therefore run before the check for the check to see the current
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("MatchCodes", "ID", KeyName = "ID")]
    [EntityContext(EntityContext.MatchCode)]
    [DBMetaDescriptor(typeof(MatchCodeMetaDescriptor))]
    public class MatchCode : FKOwner, IUpdatableFromCat, ITempSettingBound
    {
        private string _Code;
        [DBFieldString] public string Code { get => _Code; set => SetField(ref _Code, value, nameof(Code)); }
        /// <summary>
        /// Name is another name for Code, so renaming the entity through the base Name property
        /// rewrites the code itself.
        /// </summary>
        public override string Name { get => Code; set => Code = value; }

        private string _Text;
        [DBFieldString(DBFieldName = "[Text]")]
        public string Text { get => _Text; set => SetField(ref _Text, value, nameof(Text)); }
        /// <summary>
        /// Not marked as a DB field; it is only filled from the Owner.Description alias in the
        /// select queries.
        /// </summary>
        public string OwnerDescription { get; set; }

        public MatchCode() : base()
        { }
        public MatchCode(WTDataProvider _wtdp = null, int id = 0) : base(_wtdp, id)
        { }

        public override void FillDataFromSource(DataRow dr)
        {
            base.FillDataFromSource(dr);
            // The column names read here match the aliases in the select queries, including OName
            // and OwnerDescription, which come from the joined Owner row.
            Code = WTDataProvider.GetFieldValue<string>(dr, nameof(Code));
            Text = WTDataProvider.GetFieldValue<string>(dr, nameof(Text));
            OName = WTDataProvider.GetFieldValue<string>(dr, nameof(OName));
            OwnerDescription = WTDataProvider.GetFieldValue<string>(dr, nameof(OwnerDescription));
        }

        protected override string GetNewName(long newNr)
        {
            // The localized text falls back to "New " plus the runtime type name when the message
            // id cannot be resolved.
            string myName = wtLangLazy.Value.GetMsgSafe(NewNameLangId, "New " + GetType().Name);
            string nrStr = newNr.ToString();
            // Keeps the result within 14 characters. For myName "New MatchCode" (13) and nr "7",
            // 13+1+1=15 > 14, so 14-4-1=9 characters are kept, giving "New Match... 7", which is
            // exactly 14.
            if ((myName.Length + nrStr.Length + 1) > 14)
            {
                return myName.Substring(0, 14 - "... ".Length - nrStr.Length) + "... " + nrStr;
            }
            return myName + " " + nrStr;
        }

        public override string ToString()
        {
            return base.ToString() + ", Code='" + Code + "', Text='" + Text + "'";
        }

        #region ITempSettingBound

        public string SettingName()
        {
            // The key under which the active match code's ID is stored as a setting.
            // GetWTDataBoundInstance rebuilds the entity from that stored key.
            return "ActiveMatchCodeID";
        }

        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new MatchCode(wtdp, keyvalue);
        }

        #endregion

        #region IUpdatableFromCat

        public void FillDataFromCatalog(DataRow dr)
        {
            // A catalog row is handled the same way as a database row, including base fields and
            // owner data.
            FillDataFromSource(dr);
        }

        public void ReplaceDataFromCatalog(DataRow dr)
        {
            // Unlike FillDataFromCatalog, this replaces only Code and Text. ID, owner and base
            // fields stay as they are.
            Code = WTDataProvider.GetFieldValue<string>(dr, nameof(Code));
            Text = WTDataProvider.GetFieldValue<string>(dr, nameof(Text));
        }

        #endregion IUpdatableFromCat

        [Obsolete("Seems unused in LanriNor, 2023-04-04")]
        protected override string GetSelectAllQuery()
        {
            // Same join as the meta descriptor's query, but it returns every row, sorted by Code,
            // and has no ID filter.
            return @"SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, MatchCodes.OwnerNr, Owner.Description AS OwnerDescription, Owner.OName AS OName 
FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr 
ORDER BY MatchCodes.Code;";
        }

        #region Matching

        /// <summary>
        /// This property calls GetInstance each time it is read. It holds no reference of its own,
        /// so any state shared by the setup methods and the check lives in the object that
        /// GetInstance returns.
        /// </summary>
        private static ToolMatchConfig gToolMatchConfig => ToolMatchConfig.GetInstance();

        /// <summary>
        /// Sets the direction that decides which side CheckMatchCodes compares against the part,
        /// and enables the check. Within this class it is the only place that sets
        /// ToolMatchCheckEnabled to true.
        /// </summary>
        public static void SetupMatchSettingsForPart(bool addinFromRight)
        {
            gToolMatchConfig.ToolDirectionC = addinFromRight;
            gToolMatchConfig.ToolMatchCheckEnabled = true;
        }

        public static void SetupMatchSettings(IMatchingPart cPart, long? toolMachineMatch, IMatchingPart mPart = null)
        {
            // These two assignments run before the null check, so they are made even when Reset
            // follows.
            gToolMatchConfig.ToolMachineMatch = toolMachineMatch;
            gToolMatchConfig.ToolMatchFirst = false;

            if (cPart == null)
            {
                gToolMatchConfig.Reset();
                return;
            }

            // The M-side values come from mPart when one is given and otherwise from cPart. The
            // three C-side slots always come from cPart.
            var tmpMPart = mPart ?? cPart;
            gToolMatchConfig.ToolMatchM1 = tmpMPart.MatchM1;
            gToolMatchConfig.ToolMatchMMode1 = tmpMPart.MatchMMode1;
            gToolMatchConfig.ToolMatchSize1 = tmpMPart.MatchSize1;

            gToolMatchConfig.ToolMatchC1 = cPart.MatchC1;
            gToolMatchConfig.ToolMatchCMode1 = cPart.MatchCMode1;
            gToolMatchConfig.ToolMatchCMin1 = cPart.MatchCMin1;
            gToolMatchConfig.ToolMatchCMax1 = cPart.MatchCMax1;

            gToolMatchConfig.ToolMatchC2 = cPart.MatchC2;
            gToolMatchConfig.ToolMatchCMode2 = cPart.MatchCMode2;
            gToolMatchConfig.ToolMatchCMin2 = cPart.MatchCMin2;
            gToolMatchConfig.ToolMatchCMax2 = cPart.MatchCMax2;

            gToolMatchConfig.ToolMatchC3 = cPart.MatchC3;
            gToolMatchConfig.ToolMatchCMode3 = cPart.MatchCMode3;
            gToolMatchConfig.ToolMatchCMin3 = cPart.MatchCMin3;
            gToolMatchConfig.ToolMatchCMax3 = cPart.MatchCMax3;
        }

        public static MatchingToolPart GetPartIfExistsAndMatchcodesOK(int NewPartID)
        {
            var newMatchingPart = new MatchingToolPart(DrabeRel.WTDP, NewPartID);
            // Returns null both when the part does not exist and when its codes fail the check, so
            // callers cannot tell the two cases apart.
            if (!newMatchingPart.Exists(true) || !CheckMatchCodes(newMatchingPart))
            {
                return null;
            }
            return newMatchingPart;
        }

        private static bool CheckMatchCodes(MatchingToolPart Part)
        {
            // The part is accepted at once when checking is disabled or the part is a measure
            // point.
            if (gToolMatchConfig.ToolMatchCheckEnabled && !Part.MeasurePoint)
            {
                #region Machine Part
                // An adapter part is rejected when a machine match value is set and differs from
                // the part's MatchM1. If ToolMachineMatch is null, this rule is skipped.
                if (gToolMatchConfig.ToolMachineMatch != null && Part.Adapter && (gToolMatchConfig.ToolMachineMatch != Part.MatchM1))
                {
                    return false;
                }
                #endregion

                // When ToolMatchFirst is true, every part that passed the adapter rule is accepted
                // without any code comparison.
                if (!gToolMatchConfig.ToolMatchFirst)
                {
                    #region AddOn Part
                    // Add-on parts skip the code comparison.
                    if (Part.AddOn)
                    {
                        return true;
                    }
                    #endregion

                    #region The others
                    if (gToolMatchConfig.ToolDirectionC)
                    {
                        // match m with gToolMatchConfig.ToolMatchC1..3 (=c) from machine

                        if (MatchCodesOK(
                            gToolMatchConfig.ToolMatchC1, gToolMatchConfig.ToolMatchCMode1, gToolMatchConfig.ToolMatchCMin1, gToolMatchConfig.ToolMatchCMax1,
                            gToolMatchConfig.ToolMatchC2, gToolMatchConfig.ToolMatchCMode2, gToolMatchConfig.ToolMatchCMin2, gToolMatchConfig.ToolMatchCMax2,
                            gToolMatchConfig.ToolMatchC3, gToolMatchConfig.ToolMatchCMode3, gToolMatchConfig.ToolMatchCMin3, gToolMatchConfig.ToolMatchCMax3,
                            Part.MatchM1, Part.MatchMMode1, Part.MatchSize1)
                       )
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // match m with Part.MatchC1..3 (=c)

                        if (MatchCodesOK(
                            Part.MatchC1, Part.MatchCMode1, Part.MatchCMin1, Part.MatchCMax1,
                            Part.MatchC2, Part.MatchCMode2, Part.MatchCMin2, Part.MatchCMax2,
                            Part.MatchC3, Part.MatchCMode3, Part.MatchCMin3, Part.MatchCMax3,
                            gToolMatchConfig.ToolMatchM1, gToolMatchConfig.ToolMatchMMode1, gToolMatchConfig.ToolMatchSize1)
                       )
                        {
                            return true;
                        }
                    }
                    #endregion

                    // Neither direction found a matching slot, so the part is rejected.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// match m with (c1 .. c2 .. c3), m is needed / required
        /// </summary>
        private static bool MatchCodesOK(int? C1, short CMode1, float CMin1, float CMax1, int? C2, short CMode2, float CMin2, float CMax2, int? C3, short CMode3, float CMin3, float CMax3, int? M1, short MMode1, float Size1)
        {
            // Without an M value nothing can match, even if a C slot is also empty.
            if (!M1.HasValue)
            {
                return false;
            }

            // Evaluation short-circuits, so the first slot that matches (1, then 2, then 3)
            // decides, and the remaining slots are not checked.
            return MatchIsOk(C1, CMode1, CMin1, CMax1, M1, Size1) || MatchIsOk(C2, CMode2, CMin2, CMax2, M1, Size1) || MatchIsOk(C3, CMode3, CMin3, CMax3, M1, Size1);
        }

        private static bool MatchIsOk(int? C, short CMode, float CMin, float CMax, int? M, float Size)
        {
            // An empty C slot never matches. The slot must also hold the same code as M before its
            // mode is looked at.
            if (C.HasValue && C == M)
            {
                // Mode 1 accepts any size. Mode 2 needs Size to equal CMin exactly, as a float
                // comparison. Mode 3 accepts CMin..CMax inclusive, so with min 10, max 20 a size
                // of 20 passes and 21 fails. Any other mode value falls through to false.
                switch (CMode)
                {
                    case 1:
                        return true;
                    case 2:
                        return CMin == Size;
                    case 3:
                        return CMin <= Size && CMax >= Size;
                }
            }

            return false;
        }

        #endregion

        protected class MatchCodeMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public MatchCodeMetaDescriptor(WTDataProvider wtdp = null) : base(wtdp)
            { }

            protected override string GetSelectQuery()
            {
                // The @ID parameter is filled from the name that GetSelectParamNames returns, so
                // the two must stay in step.
                return @"SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, 
       MatchCodes.OwnerNr, Owner.Description AS OwnerDescription, Owner.OName AS OName
FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr 
WHERE ID = @ID;";
            }
            protected override string[] GetSelectParamNames()
            {
                return new[] { "ID" };
            }

            protected override IEnumerable<string> GetUpdateFields(string[] updateProps = null)
            {
                // The updateProps argument is ignored. An update writes only Code and Text,
                // bracketed as in Text's field attribute, and never owner or number columns.
                return new[] { "Code", "[Text]" };
            }

        }

    }
}
