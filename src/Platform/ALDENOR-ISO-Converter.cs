/*
 * Defines cutting-tool entities that map to database fields. The abstract Cutter holds persisted
 * geometry (DMC, Teeth, CWidth, MaskNr, ZMin, NonMetric), and CalcNonDBProps derives the
 * unpersisted cutting-table values ap, ae and fz from it. The abstract ToolAndPartBase is shared
 * by tools and parts. It maps its MaskNr to operation kinds, copies values from catalog rows and
 * inserts itself inside a locked transaction, using either an explicit key or the next free one.
 * It also keeps a CutDataList in step with the parent value its subclass supplies, and
 * GetCurrentToolPart picks the active Tool or Part and fills its data.
 */
namespace GalviDex.Platform
{
	using Base;
	using Base.UserAccess;
	using GlobalData;
	using HSMService;
	using Ninject;
	using Protection;
	using System;
	using System.Collections.Concurrent;
	using System.ComponentModel;
	using System.Data;
	using System.Data.Common;
	using System.IO.Compression;
	using System.Management;
	using System.Security.Cryptography;
	using System.Threading;
	using WTCommandInterpreter;
	using WTEntities;
	using Convert = System.Convert;
	using NLogLevel = NLog.LogLevel;
	using NLogManager = NLog.LogManager;
	using Timer = System.Threading.Timer;


	namespace WTEntities
	{

		[DBTable("", "ID", KeyName = "")]
		public abstract class Cutter : WTReadOnlyEntity
		{
			/// <summary>
			/// Cutting-table values with no DB field attribute; in this class only CalcNonDBProps
			/// assigns them, and masks it does not handle leave them as they were.
			/// </summary>
			public float ap;
			public float ae;
			public float fz;

			protected bool _NonMetric;
			[DBFieldBool]
			public virtual bool NonMetric {
				get { return _NonMetric; }
				set {

					SetField(ref _NonMetric, value);
				}
			}

			private float _DMC;
			[DBFieldFloat]
			public float DMC {
				get { return _DMC; }
				set {

					SetField(ref _DMC, value);
				}
			}

			private short _Teeth;
			[DBFieldShort]
			public short Teeth {
				get { return _Teeth; }
				set {

					SetField(ref _Teeth, value);
				}
			}

			private float _CWidth;
			[DBFieldFloat]
			public float CWidth {
				get { return _CWidth; }
				set {

					SetField(ref _CWidth, value);
				}
			}

			private Int16 _MaskNr;
			[DBFieldShort]
			public Int16 MaskNr {
				get { return _MaskNr; }
				set {

					SetField(ref _MaskNr, value);
				}
			}

			private float _ZMin;
			[DBFieldFloat]
			public float ZMin {
				get { return _ZMin; }
				set {

					SetField(ref _ZMin, value);
				}
			}



			public Cutter() { }

			public Cutter(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

			public override string ToString()
			{
				return $"{base.ToString()}, Metric={!NonMetric}, DMC={DMC}, Teeth={Teeth}, CWidth={CWidth}, MaskNr={MaskNr}, ZMin={ZMin}";
			}

			/// <summary>
			/// Es werden die Schnitttabellen-Werte ap,ae und fz abgeleitet.
			/// </summary>
			public void CalcNonDBProps()
			{
				// Each mask sets only some values and leaves the rest untouched, e.g. mask 5 with
				// DMC 10 forces Teeth to 1 and gives ae 5, while ap and fz keep earlier values;
				// masks not listed change nothing.
				switch (MaskNr) {
					case 1:
					case 2:
					case 3:
					case 4:
						ae = DMC;
						break;
					
					case 5:
					case 6:
						Teeth = 1;
						ae = DMC / 2;
						break;

					case 7:
						Teeth = 1;
						// With ZMin 0 the reciprocal is skipped: non-metric gives fz 0 and metric
						// takes CWidth. Otherwise non-metric uses 1/ZMin, e.g. ZMin 0.5 gives fz
						// 2, and metric again takes CWidth.
						if (ZMin == 0) fz = (NonMetric ? 0 : CWidth);
						else fz = (NonMetric ? 1 / ZMin : CWidth);
						break;

					case 14:
						ap = CWidth;
						break;
				}
			}
		}

		/// <summary>
		/// Shared base for tool and part entities; subclasses supply CutDataListParentValue and may
		/// set _TPCutter.
		/// </summary>
		public abstract class ToolAndPartBase : RevisionedEntity
		{

			private Int16 _MaskNr;
			[DBFieldShort]
			public virtual Int16 MaskNr {
				get { return _MaskNr; }
				set {

					SetField(ref _MaskNr, value);
				}
			}

			private string _Design;
			[DBFieldString(DefaultValue = null)]
			public string Design {
				get { return _Design; }
				set {

					SetField(ref _Design, value);
				}
			}

			private string _Sort;
			[DBFieldString(DefaultValue = null)]
			public string Sort {
				get { return _Sort; }
				set {

					SetField(ref _Sort, value);
				}
			}

			private float _DMC;
			[DBFieldFloat]
			[MeasurementDetails(true)]
			public float DMC {
				get { return _DMC; }
				set {

					SetField(ref _DMC, value);
				}
			}

			private float _CLength;
			[DBFieldFloat]
			[MeasurementDetails(true)]
			public float CLength {
				get { return _CLength; }
				set {

					SetField(ref _CLength, value);
				}
			}

			private float _CRadius;
			[DBFieldFloat]
			[MeasurementDetails(true)]
			public float CRadius {
				get { return _CRadius; }
				set {

					SetField(ref _CRadius, value);
				}
			}

			private float _CWidth;
			[DBFieldFloat]
			[MeasurementDetails(true)]
			public float CWidth {
				get { return _CWidth; }
				set {

					SetField(ref _CWidth, value);
				}
			}

			private string _Descript;
			[DBFieldString(DefaultValue = null)]
			public string Descript {
				get { return _Descript; }
				set {

					SetField(ref _Descript, value);
				}
			}

			private Int16 _Teeth;
			[DBFieldShort]
			public Int16 Teeth {
				get { return _Teeth; }
				set {

					SetField(ref _Teeth, value);
				}
			}

			protected bool _NonMetric;
			[DBFieldBool]
			public virtual bool NonMetric {
				get { return _NonMetric; }
				set {

					SetField(ref _NonMetric, value);
				}
			}


			/// <summary>
			/// Cached list, created on first access by the CutDataList getter with this entity's
			/// provider.
			/// </summary>
			protected CutDataList _CutDataList;
			/// <summary>
			/// Supplied by each subclass; the cached list is reloaded whenever its ParentId differs
			/// from this value.
			/// </summary>
			protected abstract int CutDataListParentValue { get; }
			public CutDataList CutDataList {
				get {
					if (_CutDataList == null) { _CutDataList = new CutDataList(WTDP); }
					// Reloads only when the parent changed, e.g. cached for 7 and now asked for
					// 12, and only then stamps this entity's MaskNr on the items; a later MaskNr
					// change reaches them at the next reload.
					if (_CutDataList.ParentId != CutDataListParentValue) {
						_CutDataList.Load(CutDataListParentValue);
						foreach (var item in _CutDataList) { item.MaskNr = MaskNr; }
					}
					return _CutDataList;
				}
			}

			protected Cutter _TPCutter;
			public virtual Cutter TPCutter { get { return _TPCutter; } }

			public virtual string CutDataWTReportingLocation { get { return ""; } }

			protected ToolAndPartBase() { }
			protected ToolAndPartBase(WTDataProvider _wtdp = null, long _activeNr = 0) : base(_wtdp, _activeNr) { }

			public override int DBInsert()
			{
				// A newNr of 0 makes DBInsert(int) pick the next key itself.
				return DBInsert(0);
			}
			public int DBInsert(int newNr)
			{
				// Creation and modification data and the log entry are set before the lock and the
				// transaction are taken.
				UpdateCreationData();
				UpdateModificationData();
				EntityLog.Add(this, LogStates.Add);
				using (WTDP.GetLock()) {
					DbConnection conn = WTDP.GetConnection(true);
					DbTransaction trans = conn.BeginTransaction();
					try {
						// The last key is read inside the same lock and transaction as the insert,
						// so with last key 41 the row gets 42; a non-zero newNr is used as given.
						SetKeyValues(newNr == 0 ? GetLastKey(false, conn, trans) + 1 : newNr);
						AssignValuesToInsertParameters();
						return SetUnchangedOnSuccess(WTDP.ExecuteNonQuery(InsertCommand, conn, trans, true), EntityState.Added);

					} catch (Exception ex) {
						// An InvalidOperationException from Rollback is swallowed so the wrapping
						// exception carries the original failure.
						try { trans.Rollback(); } catch (InvalidOperationException) { }
						throw new WTDataBoundException($"DBInsert transaction failed for {this}, rolled back", ex);
					} finally {
						// Runs on success and failure, returning the connection to the provider.
						WTDP.ReleaseConnection(conn);
					}
				}
			}


			public override string ToString()
			{
				return $"{base.ToString()}, Metric={!NonMetric}, DMC={DMC}, Teeth={Teeth}, CWidth={CWidth}, MaskNr={MaskNr}";
			}

			/// <summary>
			/// Klärt ab, auf welche Bearbeitung sich die übergebene Id bezieht.
			/// </summary>
			/// <returns>Der Operationstyp gemäß Werkzeugmaske.</returns>
			public OperationTypes GetOperationType()
			{
				// Returns flag combinations; masks 13 and 14 share Planen|Lathe, mask 15 gives
				// Lathe alone, and any mask not listed yields NoNum.
				switch (MaskNr) {
					case 1:
					case 2:
					case 3:
					case 4:
						return OperationTypes.Planen | OperationTypes.Milling;
					case 5:
					case 6:
						return OperationTypes.Drilling | OperationTypes.Reaming | OperationTypes.Drillout;
					case 7:
						return OperationTypes.Screw;
					case 14:
					case 13:
						return OperationTypes.Planen | OperationTypes.Lathe;
					case 15:
						return OperationTypes.Lathe;
					default:
						return OperationTypes.NoNum;
				}
			}

			public virtual void ReplaceDataFromCatalog(DataRow dr)
			{
				// Overwrites ten persisted properties through their setters, each from the catalog
				// column of the same name.
				MaskNr = WTDataProvider.GetFieldValue<Int16>(dr, "MaskNr");
				Design = WTDataProvider.GetFieldValue<string>(dr, "Design");
				Sort = WTDataProvider.GetFieldValue<string>(dr, "Sort");
				DMC = WTDataProvider.GetFieldValue<float>(dr, "DMC");
				CLength = WTDataProvider.GetFieldValue<float>(dr, "CLength");
				CRadius = WTDataProvider.GetFieldValue<float>(dr, "CRadius");
				CWidth = WTDataProvider.GetFieldValue<float>(dr, "CWidth");
				Descript = WTDataProvider.GetFieldValue<string>(dr, "Descript");
				Teeth = WTDataProvider.GetFieldValue<Int16>(dr, "Teeth");
				NonMetric = WTDataProvider.GetFieldValue<bool>(dr, "NonMetric");
			}


			public virtual string CutDataEntityDescription { get { return $"{Nr} {Descript}"; } }

			public static ToolAndPartBase GetCurrentToolPart(string entityName, WTDataProvider wtdp)
			{
				ToolAndPartBase returnValue;

				var tempSettings = TempSettings.GetInstance();

				// Name matching is case-sensitive; "Menu" prefers the active Tool and falls back
				// to the active Part, and any other name returns null without filling.
				if (entityName.Equals("Menu")) { returnValue = (ActiveEntity<Tool>.Instance as ToolAndPartBase) ?? ActiveEntity<Part>.Instance; }
				else if (entityName.Equals("Tool")) { returnValue = ActiveEntity<Tool>.Instance; }
				else if (entityName.Equals("Part")) { returnValue = ActiveEntity<Part>.Instance; }
				else return null;

				// FillData runs only when an active entity was found.
				returnValue?.FillData();

				return returnValue;
			}
		}
	}
}
