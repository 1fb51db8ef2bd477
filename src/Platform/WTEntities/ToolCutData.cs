/*
 * Supplies cutting-data records bound to a part or to a tool, each able to store its own Nr as the
 * active entity under a separate setting name. A part record that has been marked can copy itself
 * once onto every tool linked to its part, with the link to the part removed and a note added to
 * its remark. Tool-specific copies that are already equal are skipped. A list type loads cutting
 * data for a tool or part key and sorts it by a fixed chain of fields.
 */
using GalviDex.Base;
using System.Reflection;
using System.Linq;
using System;

namespace GalviDex.Platform.WTEntities
{
    public class PartCutData : CutData, ITempSettingBound
    {
        /// <summary>
        /// Set by MarkAsSourceForToolsCutData and cleared after a generation run, so each mark
        /// leads to at most one run.
        /// </summary>
        private bool IsJustCreated = false;

        public PartCutData(WTDataProvider wtdp = null, long nr = 0) : base(wtdp, nr) { }
        public PartCutData() { }

        public override void StoreActiveCutDataNrPT() => ActiveEntity<PartCutData>.KeyValue = NrAsInt;

        public string SettingName() => "ActiveCutDataNrP";

        public void MarkAsSourceForToolsCutData() {
            IsJustCreated = true;
            log.Debug($"{this}: marked as a source for generating cutting data for related tools");
        }

        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns 0 without touching the database unless the record was marked first. The marked
        /// run requires PartId to have a value.
        /// </summary>
        public int GenerateToolsCutData() {
            if (IsJustCreated) {
                log.Debug($"{this}: started generating cutting data for related tools");
                int recsAdded = 0;
                // The remark is cut to the database column size of Rem so that the generated text
                // fits.
                int fieldLen = new FieldProperties(WTDP, this.DBMeta.TableName, "Rem").ColumnSize;
                //проверяем инструменты, с которым связана эта деталь на неописанность
                CutData genCutData = new CutData();
                genCutData.CopyFrom(this, false, false, true);//копируем все данные детали кроме ключа
                PartRelatedToolsCutDataList partRelatedTools = new PartRelatedToolsCutDataList(this.PartId.Value);
                partRelatedTools.LoadData();
                var distinctToolNrs = partRelatedTools.Select(cd => cd.ToolNr).Distinct().ToList();
                log.Debug($"    ...{distinctToolNrs.Count} relevant tools found");
                foreach (var toolNr in distinctToolNrs) {
                    //данные для этого инструмента отсутствуют что-либо в детали описано, что остутствует в инструменте
                    genCutData.Nr = 0;//удаляем ключ исходной записи - генератор новый сгенерит
                    genCutData.ToolNr = toolNr;
                    genCutData.PartId = null;//удаляет привязку к детали
                    // This is built from the part's own Rem and not from genCutData.Rem, so the
                    // suffix does not pile up across tools. "fine" becomes "fine; added from
                    // component", and an empty Rem gives just "added from component".
                    genCutData.Rem = (Rem + (string.IsNullOrEmpty(Rem) ? "" : "; ") + "added from component").Left(fieldLen);
                    // Inserts only when none of the tool's existing records is equal to the
                    // generated one, which avoids duplicates for that tool.
                    if (partRelatedTools.Where(toolCD => toolCD.ToolNr == toolNr).All(toolCD => !toolCD.IsEq(genCutData))) {
                        recsAdded += genCutData.DBInsert();
                        log.Trace($"        ...{toolNr}: OK");
                    } else {
                        log.Trace($"        ...{toolNr}: skipped");
                    }
                }
                log.Debug($"    ...{recsAdded} tools cutting data records added");
                IsJustCreated = false;
                log.Debug($"    ...finished, UNmarked as a source for generating cutting data for related tools");
                return recsAdded;
            } else {
                return 0;
            }
        }
    }

    public class ToolCutData : CutData, ITempSettingBound
    {
        public ToolCutData(WTDataProvider wtdp = null, long nr = 0) : base(wtdp, nr) { }
        public ToolCutData() { }

        public override void StoreActiveCutDataNrPT() => ActiveEntity<ToolCutData>.KeyValue = NrAsInt;

        public string SettingName() => "ActiveCutDataNrT";

    }

    #region Lists
    public class CutDataList : ForeignEntitiesList<CutData>
    {
        /// <summary>
        /// Convert.ToInt32 throws OverflowException for a key outside the int range.
        /// </summary>
        public CutDataList(WTDataProvider wtdp = null, long toolPartId = 0, string refKeyName = null) : base(wtdp, Convert.ToInt32(toolPartId), refKeyName) { }

        /// <summary>
        /// Sorts in place and returns this same list. CompareForSort is the default order.
        /// </summary>
        public CutDataList GetSorted(Comparison<CutData> comparison = null) {
            comparison = comparison ?? CompareForSort;
            Sort(comparison);
            return this;
        }

        /// <summary>
        /// Orders by DMC, then ap, then ae, and finally Nr as a tie-breaker. For example, two
        /// records with equal DMC are ordered by their ap values.
        /// </summary>
        public static int CompareForSort(CutData cd1, CutData cd2) {
            int r;
            r = cd1.DMC.CompareTo(cd2.DMC);
            if (r != 0) return r;
            r = cd1.ap.CompareTo(cd2.ap);
            if (r != 0) return r;
            r = cd1.ae.CompareTo(cd2.ae);
            if (r != 0) return r;
            r = cd1.Nr.CompareTo(cd2.Nr);
            if (r != 0) return r;
            return 0;
        }
    }

    #endregion

}
