/*
 * Recalculates a tool's geometry from the parts it is built from and persists it. A BindingTool
 * loads its ordered part list when built with a provider. AdjustToolRecord then derives diameter,
 * lengths, arcs, coolant, collision values and the X offset from those parts and from a cutter and
 * an assembly dictionary, and ends by writing the record through DBUpdate. Renumbering keeps the
 * previous key in OriginalToolNr, so DBUpdate or UpdateToolNr can move the row to the current Nr.
 * Collision values come from a separate PartCalcList query that is walked in reverse position
 * order.
 */
namespace GalviDex.Platform.WTEntities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GalviDex.Base;
    using GalviDex.Shared.Misc.x32Compat;

    /// <WTsummary>
    /// Tool to manage and handle a assemblied Tool<sbr/> 
    /// </WTsummary>>

    public class BindingTool : Tool_allData
    {
        public bool IsLoaded;

        public bool PrepareCopy;

        public BindingTool()
        {
        }

        /// <WTsummary>
        /// Create a new Tool instance with the specified Data Provider and Internal Ident.<sbr/>
        /// </WTsummary>>
        public BindingTool(WTDataProvider wtdp = null, long activeNr = 0)
                    : base(wtdp, activeNr)
        {
            // ToolPartsList already exists here because its initializer runs before the base
            // constructor. The parameterless constructor skips this load and leaves the list
            // empty.
            ToolPartsList.Load((int)activeNr);
        }

        /// <summary>
        /// Key the row had when last synchronized; it differs from Nr after a renumbering until
        /// DBUpdate or UpdateToolNr succeeds.
        /// </summary>
        public long OriginalToolNr { get; set; }

        public bool UpdateToolNr()
        {
            // Moves the row from OriginalToolNr to the current Nr. Only when at least one row
            // changed are OriginalToolNr, Changed and the part list brought in line. Otherwise
            // false is returned and the old key is kept, so a later call can retry.
            string command = string.Format("UPDATE {0} SET Nr={1} WHERE Nr={2}", TableName, Nr, OriginalToolNr);
            if (WTDP.ExecuteNonQuery(command) > 0)
            {
                OriginalToolNr = Nr;
                Changed = true;
                ToolPartsList.Load(NrAsInt);
                return true;
            }
            return false;
        }

        protected override void AssignValuesToUpdateParameters()
        {
            // Order matters: every parameter is filled from current values first, then Nr is
            // overwritten with OriginalToolNr. Reversed, the current Nr would win.
            AssignValuesToCommandParameters(UpdateCommand);
            AssignValueToCommandParameter(UpdateCommand, "Nr", OriginalToolNr);
        }

        /// <WTsummary>
        /// Update database with field values from CommandParameters.<sbr/>
        /// This function checks if Entity is 'Added' or 'Changed' state and generates the
        /// correct sql statement for Inserting or Updating.<sbr/>
        /// </WTsummary>>
        public override int DBUpdate()
        {
            // The base update runs outside the try, so its failures are not wrapped. Only the
            // renumbering step reports through WTDataBoundException with the update command text.
            int rtn = base.DBUpdate();
            try
            {
                if (OriginalToolNr != Nr)
                {
                    // After the field update, the key itself is moved from the old number to the
                    // current key value.
                    string command = $"UPDATE {TableName} SET Nr={GetKeyValue()} WHERE {KeyName}={OriginalToolNr}";
                    WTDP.ExecuteNonQuery(command);

                    // Delete old, if add new.
                    EntityChangeObserver.NotifyDataChange(EntityContext.Tool, this, (int)OriginalToolNr, UpdateMode.ById, EntityState.Deleted);
                    EntityChangeObserver.NotifyDataChange(EntityContext.Tool, this, NrAsInt, UpdateMode.ById, EntityState.Added);
                    // Syncing the key here makes a second DBUpdate skip this branch.
                    OriginalToolNr = Nr;
                }
            }
            catch (Exception e)
            {
                throw new WTDataBoundException("Tool Ident-Nr update failed for " +
                                        Diag.OleDbCommand2String(UpdateCommand) +
                                        "\n\tInner exception:\n\t" + e.Message, e);
            }
            return rtn;
        }

		/// <summary>
		/// Read by AdjustToolRecord and CalculateWeightAndPrice; reloaded for the new number by
		/// UpdateToolNr.
		/// </summary>
		public BindingToolPartList ToolPartsList { get; } = new BindingToolPartList(null, 0);

        /// <summary>
        /// Works on local copies of diameter, length, radius and arc, refines them from the
        /// name-giving part, the cutter data and several parts, then writes them back at the end
        /// together with X1, Width and DMC.
        /// </summary>
        public void AdjustToolRecord(IWTCompDictionary wtCompCutter, IWTCompDictionary wtCompAssembly)
        {
            float cLength, dmWp, cRadius, cArc;
            bool isDmVal = false;
            int? posWp = null;
            float? dmWpVal = null;
            int maskNrNG = -1, maskNrWP = -1;

            //Load defaults to calculation
            dmWp = this.DMC;
            cLength = this.CLength;
            cRadius = this.CRadius;
            cArc = this.CArc;
            // Reads the first part, so adjusting relies on the list holding at least one part.
            this.NonMetric = this.ToolPartsList[0].NonMetric;
            // Price and weight are set before the Locked check, but a locked tool returns before
            // DBUpdate, so this method persists nothing for it.
            CalculateWeightAndPrice();

            if (this.Locked)
            {
                return;
            }

            float? adjDMVal = GetAdjDMVal(out isDmVal, out posWp, out dmWpVal);
            if (adjDMVal.HasValue)
            {
                dmWp = (float)adjDMVal;

            }

            var partNG = GetPartNG(false);
            var partMainNG = GetPartNG(true);
            var partCut = GetPartCut();
            if (partNG != null)
            {
                maskNrNG = partNG.MaskNr;

                // Without an adjustment the name-giving part's DMC is used. With a shifted head
                // (posWp set) the shift is added to it, e.g. DMC 16 and shift 2 give 18. Any other
                // adjustment is kept as the diameter itself.
                if (!adjDMVal.HasValue)
                {
                    dmWp = partNG.DMC;
                }
                else if (posWp.HasValue)
                {
                    dmWp = partNG.DMC + (float)adjDMVal;
                }

                cLength = partNG.CLength;
                cRadius = partNG.CRadius;
                // Mask 6 stores the part's main arc in CArcLMain instead of CMainArc.
                if (maskNrNG == 6)
                {
                    this.CArcLMain = partNG.CMainArc;
                }
                else
                {
                    this.CMainArc = partNG.CMainArc;
                    this.CFreeArc = partNG.CFreeArc;
                }



                // Dividing by 25.4 converts millimetres to inches for non-metric tools, e.g. a
                // total length of 127 becomes 5.
                Length = this.NonMetric ? wtCompAssembly.GetSingle("totalLength") / 25.4f : wtCompAssembly.GetSingle("totalLength");
                Z1 = this.NonMetric ? wtCompAssembly.GetSingle("totalLength") / 25.4f : wtCompAssembly.GetSingle("totalLength");
                R1 = partNG.CRadius;
                cArc = partNG.CArc;
                if (maskNrNG == 12)
                {
                    Ds = partNG.CWidth;
                }


                this.CFreeArc = partNG.CFreeArc;
                if (maskNrNG >= 1 && maskNrNG <= 6)
                {
                    this.Da = partNG.DMNose;
                }

                if (maskNrNG >= 5 && maskNrNG <= 6)
                {
                    this.La = partNG.ZNose;
                }

                if (maskNrNG != 14)
                {
                    Teeth = partNG.Teeth;
                }

                // Description and design come from the main name-giving part, with null turned
                // into an empty string.
                this.Descript = partMainNG.Descript == null ? string.Empty : partMainNG.Descript;
                this.Design = partMainNG.Design == null ? string.Empty : partMainNG.Design;

                this.MaskNr = partNG.MaskNr;
                this.ClassNr = partNG.UClass;
                this.CenterCut = partNG.CenterCut;
                this.Sense = partNG.Sense;
            }

            // Cutter data mostly fills gaps: radius, arc, diameter and length are taken from it
            // only while still zero. For masks 1 to 4 the arc is instead twice the main arc copied
            // above.
            if (wtCompCutter.Count > 0)
            {
                if (cRadius == 0)
                {
                    cRadius = wtCompCutter.GetSingle("CRadius");
                }

                if ((maskNrNG >= 1) && (maskNrNG <= 4))
                {
                    cArc = this.CMainArc * 2f;
                }
                else if (maskNrNG != 5)
                {
                    if (cArc.Equals(0))
                    {
                        cArc = wtCompCutter.GetSingle("CArc");
                    }
                }

                if (dmWp.Equals(0))
                {
                    dmWp = wtCompCutter.GetSingle("DMC");
                }

                if (Length.Equals(0))
                {
                    Length = this.NonMetric ? wtCompAssembly.GetSingle("totalLength") / 25.4f : wtCompAssembly.GetSingle("totalLength");
                }

                maskNrWP = wtCompCutter.GetShort("MaskNr");
                switch (maskNrWP)
                {
                    case 2:
                    case 4:
                    case 14:
                        this.DMMin = wtCompCutter.GetSingle("DMMin");
                        break;
                    case 7:
                        this.DMMin = wtCompCutter.GetSingle("CWidth");

                        break;

                }
                if (maskNrWP >= 13 && maskNrWP <= 14)
                {
                    CWidth = wtCompCutter.GetSingle("CWidth");
                }

                this.Sort = wtCompCutter.GetString("Sort") ?? string.Empty;
                this.Preferred = partCut.Preferred;
            }

            var grCount = 0;
            var dmMax = 0f;
            var arcDm = 0f;
            // With more than one mask 5 or 6 part, the largest diameter (adjusted or plain) wins,
            // and the arc comes from that part. Because ties use >=, a later part of equal
            // diameter wins, e.g. diameters 10 then 12 give dmWp 12 and the second part's arc.
            foreach (var pt in ToolPartsList.OrderBy(stp => stp.Pos))
            {
                if (pt.Part.MaskNr == 6 || pt.Part.MaskNr == 5)
                {
                    grCount++;
                    float? dmTemp = pt.AdjDMVal;
                    if ((dmTemp ?? pt.Part.DMC) >= dmMax)
                    {
                        dmMax = dmTemp ?? pt.Part.DMC;
                        float? arcTemp = pt.AdjArcVal;
                        arcDm = arcTemp ?? pt.Part.CArc;
                    }
                }
            }
            if (grCount > 1)
            {
                dmWp = dmMax;
                cArc = arcDm;
            }

            if (maskNrNG >= 1 && maskNrNG <= 6)
            {
                // A negative part width is used as a direct offset; otherwise half the diameter
                // excess is used, e.g. dmWp 20 and width 8 give Xc 6.
                Xc = ((partNG.CWidth < 0) ? (partNG.CWidth * -1) : (float)((dmWp - partNG.CWidth) / 2.0f));
            }
            else if(maskNrNG == 7)
            {
                Dp = partNG.DMNose;
            }

            if (dmWp > 0)
            {
                // Width still holds its value from before this run; cWidth2 is assigned to it only
                // at the end.
                if (Width.Equals(0))
                {
                    Orientation = 9;
                }
            }

            // Collisions use the final diameter, including the multi-part override above.
            this.UpdateCollisions(dmWp);

            float cWidth2 = this.NonMetric ? wtCompAssembly.GetSingle("totalWidth") / 25.4f : wtCompAssembly.GetSingle("totalWidth");

            this.Coolent = true;
            float ArcSummary = 0f;
            var checkThroughCoolant = new List<short> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15 };
            // Coolent stays true only if every part with one of these masks has coolant. With no
            // such part it stays true.
            foreach (var tp in this.ToolPartsList.Where(p => checkThroughCoolant.Contains(p.Part.MaskNr)))
            {
                this.Coolent = this.Coolent && tp.Coolent;                
            }

            foreach (var pt in this.ToolPartsList)
            {
                ArcSummary += pt.AdjArcVal ?? pt.ArcInfluence;
            }
            // sign is true when the summed arc is zero or positive.
            bool sign = true;
            if (!ArcSummary.Equals(0))
            {
                sign = ArcSummary / Math.Abs(ArcSummary) >= 0;
            }

            if (wtCompCutter.Count > 0)
            {
                if (((maskNrWP >= 5) && (maskNrWP <= 6)))
                {
                    X1 = 0;
                }
                else
                {
                    if (dmWp > 0)
                    {
                        X1 = dmWp;
                    }
                    else
                    {
                        if (!cWidth2.Equals(0))
                        {
                            X1 = sign ? cWidth2 : cWidth2 * -1;
                        }
                    }
                }
            }

            double beta = 0;
            float xSum = 0, zSum = 0, arcSum = 0;
            float xCalc = 0, zCalc = 0;
            short grCou = 0;
            grCou = 1;
            {
                // Each part's X/Z offset is rotated by the arcs of all parts before it, since beta
                // grows only after the part is added. For example, a first part with z 10 and arc
                // 90, which ToRadian maps to a right angle, followed by a part with z 5 gives xSum
                // 5 and zSum 10.
                foreach (var pt in ToolPartsList)
                {
                    xCalc = pt.AdjXVal ?? pt.XInfluence;
                    zCalc = pt.AdjZVal ?? pt.ZInfluence;
                    arcSum = pt.AdjArcVal ?? pt.ArcInfluence;

                    float xValue = Convert.ToSingle((Math.Cos(beta.ToRadian()) * xCalc) + (Math.Sin(beta.ToRadian()) * zCalc));
                    float zValue = Convert.ToSingle((Math.Cos(beta.ToRadian()) * zCalc) - (Math.Sin(beta.ToRadian()) * xCalc)); 
                    
                    xSum += xValue;
                    zSum += zValue;
                    beta += arcSum;
                }
            }

            xSum *= grCou;

            // Masks 1 to 4 use the diameter as X instead of the summed offsets; without a
            // name-giving part X is zero.
            if (partNG != null)
            {
                if (((maskNrNG >= 1) && (maskNrNG <= 4)))
                {
                    xSum = dmWp;
                }
            }
            else
            {
                xSum = 0;
            }

            X1 = xSum;
            this.CLength = cLength;
            this.CRadius = cRadius;
            this.CArc = cArc;
            Width = cWidth2;
          
            // R1 ends as the final radius, replacing the part radius set earlier.
            this.R1 = cRadius;
            this.DMC = dmWp;
            if (partNG != null)
            {
                if (partNG.MasksSubNr == 56)
                {
                    // For this sub-mask, Dp is what remains of the tool diameter after the part
                    // diameter and twice its width, e.g. 30 − 20 − 2·2 = 6.
                    Dp = this.DMC - partNG.DMC - (2 * partNG.CWidth);
                }
            }



            // Persists the adjusted values, including any pending renumbering.
            DBUpdate();
        }

        private void CalculateWeightAndPrice()
        {
            // Both totals are sums over every part, so an empty list gives zero.
            this.Price = this.ToolPartsList.Sum(tp => tp.ActualPrice);
            this.Weight = this.ToolPartsList.Sum(tp => tp.Weight);
        }

        /// <summary>
        /// Walks parts in list order. Name-giving parts overwrite the result with their adjustment,
        /// even null; cutter parts set it only while it is still null. The first DMChange part ends
        /// the walk and adds to the result so far (null counts as 0). A 251 sub-mask adds its shift
        /// and reports its index, e.g. name-giving adjustment 2 plus shift 1.5 returns 3.5. Any
        /// other DMChange part adds its adjusted or plain DMC.
        /// </summary>
        private float? GetAdjDMVal(out bool dmChange, out int? shiftDmPos, out float? shiftDmVal)
        {
            dmChange = false;
            float? retVal = null;
            shiftDmPos = null;
            shiftDmVal = null;
            foreach (var pt in this.ToolPartsList)
            {
                if (pt.Part.DMChange)
                {
                    if (retVal == null)
                    {
                        retVal = 0;
                    }

                    if (pt.MasksSubNr == 251)
                    {
                        shiftDmPos = this.ToolPartsList.IndexOf(pt);
                        shiftDmVal = pt.AdjDMVal ?? 0;
                        return retVal + shiftDmVal;
                    }
                    else
                    {
                        dmChange = pt.AdjDMVal == null;
                        return retVal + (pt.AdjDMVal ?? pt.Part.DMC);
                    }
                }

                if (pt.Part.NameGiving)
                {
                    retVal = pt.AdjDMVal;
                }

                if (retVal == null && pt.Part.Cutter)
                {
                    retVal = pt.AdjDMVal;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sets RColl from the first of body diameter, neck diameter (null as 0) or conflict
        /// diameter that exceeds the cutting diameter, e.g. cutDm 10, DMC 8 and head value 3 give
        /// 11. The conflict check compares without the head value and also sets LColl. If none
        /// exceeds it, RColl is left unchanged.
        /// </summary>
        private void GetCollForPos(PartCalc part, float cutDm, float adjDmHeadValue)
        {
            if (part.DMC + adjDmHeadValue > cutDm)
            {
                this.RColl = part.DMC + adjDmHeadValue;
            }
            else
            {
                float helper;
                helper = part.NeckDia ?? 0;
                if (helper + adjDmHeadValue > cutDm)
                {
                    this.RColl = helper + adjDmHeadValue;
                }
                else
                {
                    if (part.DMConflict > cutDm)
                    {
                        this.RColl = part.DMConflict + adjDmHeadValue;
                        this.LColl = part.ZConflict;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the 1-based position of the first part with sub-mask 251 and writes its
        /// adjustment (null as 0) into adjDmHeadValue. With no such part it returns null and leaves
        /// the value untouched.
        /// </summary>
        private int? GetAdjHeadPos(PartCalcList partList, ref float adjDmHeadValue)
        {
            for (int i = 0; i < partList.Count; i++)
            {
                if (partList[i].MasksSubNr == 251)
                {
                    adjDmHeadValue = partList[i].AdjDMVal ?? 0;
                    return i + 1;
                }
            }
            return null;
        }

        /// <summary>
        /// Resets RColl and LColl and walks the tool's parts from the last position, starting at
        /// the first name-giving part. It stops at the first part, other than mask 11, that yields
        /// a right collision, then sums the Z lengths of the parts walked before it into LColl.
        /// </summary>
        private void UpdateCollisions(float DMC_v)
        {
            try
            {
                var zAdjusted = new Dictionary<int, float>();

                bool startCalc = false;
                int hlpPos = 1;
                int startPos = 0;

                this.RColl = 0;
                this.LColl = 0;

                // Variables, adjusted so far
                var partCalcList = new PartCalcList(this.WTDP, this.NrAsInt);
                partCalcList.Load();
                // Reversing the Pos-ordered query makes positions count from the far end of the
                // tool.
                partCalcList.Reverse();
                float adjDmHeadValue = 0;
                var adjHeadPos = GetAdjHeadPos(partCalcList, ref adjDmHeadValue);
                foreach (PartCalc partCalc in partCalcList)
                {
                    if (!startCalc)
                    {
                        startCalc = partCalc.NameGiving;
                    }

                    if (startCalc)
                    {
                        // Z lengths are keyed by walk position; positions before the name-giving
                        // part are never stored and count as zero below.
                        zAdjusted.Add(hlpPos, partCalc.AdjZVal ?? partCalc.ZInfluence);
                        if (partCalc.MaskNr != 11)
                        {
                            GetCollForPos(partCalc, DMC_v,
                                         !(adjHeadPos > hlpPos) ? 0 : adjDmHeadValue);
                            if (this.RColl > 0)
                            {
                                startPos = hlpPos;
                                break;
                            }
                        }
                    }

                    hlpPos += 1;
                }

                // Compute left coll if right collision>0
                if (startPos > 0)
                {
                    // Adds to any LColl already set by the conflict branch, e.g. stored lengths 5
                    // and 7 before a collision at position 3 add 12.
                    for (hlpPos = 1; hlpPos <= startPos - 1; hlpPos++)
                    {
                        this.LColl += zAdjusted.ContainsKey(hlpPos) ? zAdjusted[hlpPos] : 0;
                    }
                }
            }
            catch (Exception e)
            {
                throw new WTDataBoundException("Tool Ident-Nr Recalculation of parameters failed \n\tInner exception:\n\t" +
                                        e.Message, e);
            }
        }

        /// <summary>
        /// Lightweight part rows for one tool, used only for the collision calculation.
        /// </summary>
        public class PartCalcList : EntitiesList<PartCalc>
        {
            private readonly int toolID;

            public PartCalcList(WTDataProvider wtdp, int toolID)
                : base(wtdp)
            {
                this.toolID = toolID;
            }

            protected override string GetQuery()
            {
                // Joins tools, tool parts and parts for the given tool number, ordered by
                // position; the line breaks only format the SQL text.
                return string.Format("SELECT Parts.ID, ToolParts.Pos, ToolParts.AdjZVal, ToolParts.AdjDMVal, {0}" +
                        "                        Parts.NameGiving, Parts.MaskNr, Parts.MasksSubNr, Parts.DMC, Parts.DMConflict, {0}" +
                        "                        Parts.DMNose, Parts.NeckDia, Parts.ZConflict, Parts.ZInfluence {0}" +
                        "                    FROM Tools {0}" +
                        "                    INNER JOIN {0}" +
                        "                            (Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID) {0}" +
                        "                    ON Tools.Nr = ToolParts.ToolNr {0}" +
                        "                    WHERE ((Tools.Nr)={1}) ORDER BY ToolParts.Pos;", "\n", toolID);
            }
        }
        
        /// <summary>
        /// Maps one query row; position and adjustments come from ToolParts, the rest from Parts.
        /// </summary>
        [DBTable("Parts", "ID", KeyName = "ID")]
        public class PartCalc : WTEntity
        {
            [DBFieldShort(DefaultValue = null)]
            public short Pos { get; set; }

            [DBFieldFloat]
            public float? AdjDMVal { get; set; }

            [DBFieldFloat]
            public float? AdjZVal { get; set; }

            [DBFieldInt]
            public int ID { get; set; }

            [DBFieldBool]
            public bool NameGiving { get; set; }

            [DBFieldShort]
            public short MaskNr { get; set; }

            [DBFieldShort]
            public short MasksSubNr { get; set; }

            [DBFieldFloat]
            public float DMC { get; set; }

            [DBFieldFloat]
            public float DMConflict { get; set; }

            [DBFieldFloat]
            public float DMNose { get; set; }

            [DBFieldFloat(DefaultValue = null)]
            public float? NeckDia { get; set; }

            [DBFieldFloat]
            public float ZConflict { get; set; }

            [DBFieldFloat]
            public float ZInfluence { get; set; }

            /// <summary>
            /// Rows are filled by the list load, so no provider or key is given here.
            /// </summary>
            public PartCalc()
                : base(null, 0)
            {
            }
        }
    }
}
