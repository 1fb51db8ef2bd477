using System;
using System.Data;
using System.Data.Common;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;

using GalviDex.Base;
using GalviDex.Base.Drawing;
using GalviDex.Base.JHelper;
using GalviDex.Platform.Graphics;

namespace GalviDex.Platform.WTEntities
{
	/// <summary>
	/// Keyed by ID with Nr as the key name. The base class takes no automatic key, so Nr is set
	/// explicitly from the constructor or the source row.
	/// </summary>
	[DBTable("MasksSub", "ID", KeyName = "Nr")]
	public class MasksSub : WTDataBoundWithNumNoAutoKey, IUpdatableFromCat
	{
		private short _Nr;
		private short _MaskNr;
		private string _MasksSubCode;
		/// <summary>
		/// Reserved sub codes. "00" and "99" are compared as two-character text, not as numbers.
		/// </summary>
		public const string MaskSubCode_NONE = "00";
		public const string MaskSubCode_SOME = "99";
		private byte[] _MasksSubPic;

		[DBFieldShort(Autonumber = true)]
		public short Nr
		{
			get { return _Nr; }
			set { SetField(ref _Nr, value); }
		}

		[DBFieldShort]
		public short MaskNr
		{
			get { return _MaskNr; }
			set { SetField(ref _MaskNr, value); }
		}

		[DBFieldString(DefaultValue = null)]
		public string MasksSubCode
		{
			get { return _MasksSubCode; }
			set { SetField(ref _MasksSubCode, value); }
		}

		[DBFieldBLOB(DefaultValue = null)]
		public byte[] MasksSubPic
		{
			get { return _MasksSubPic; }
			set { SetField(ref _MasksSubPic, value); }
		}

		/// <summary>
		/// Gets the png data from the value of MasksSubPic. MasksSubPic can be in svg or png-format
		/// </summary>
		public byte[] MasksSubPicPng
		{
			get
			{
				// Conversion runs on every read, and nothing is cached. Callers reading this
				// repeatedly pay for the conversion each time.
				return MasksSubUtil.GetPngFromSvgBytes(MasksSubPic);
			}
		}

		/// <summary>
		/// Gets the content of <see cref="MasksSubPic"/> decoded as UTF-8 text, or null when there is no picture.
		/// </summary>
		public string SvgText
		{
			get
			{
				if (MasksSubPic != null)
				{
					// Decodes any stored bytes as UTF-8, even PNG data. The text is meaningful
					// only when the picture is SVG.
					return Encoding.UTF8.GetString(MasksSubPic);
				}
				else
					return null;
			}
		}

		public MasksSub() : base() { }
		public MasksSub(WTDataProvider _wtdp, int _activeNr) : base(_wtdp)
		{
			// The int number is cast to short, so values beyond the Int16 range wrap around.
			Nr = (short)_activeNr;
		}

		public override void FillDataFromSource(DataRow dr)
		{
			// Only Nr is read here. All other fields come from ReplaceDataFromCatalog, so a row
			// without those columns leaves nothing but the key set.
			Nr = WTDataProvider.GetFieldValue<short>(dr, nameof(Nr));

			// Von WT-Katalog update, wenn möglich.
			ReplaceDataFromCatalog(dr);
		}

		public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
		{
			// Uses the wtdp argument as the data provider of the new entity.
			return new MasksSub(wtdp, keyvalue);
		}

		public void FillDataFromCatalog(DataRow dr)
		{
			this.FillDataFromSource(dr);
		}

		public void ReplaceDataFromCatalog(DataRow dr)
		{
			MaskNr = WTDataProvider.GetFieldValue<short>(dr, nameof(MaskNr));
			MasksSubCode = WTDataProvider.GetFieldValue<string>(dr, nameof(MasksSubCode));
			MasksSubPic = WTDataProvider.GetFieldValue<byte[]>(dr, nameof(MasksSubPic));
		}

		/// <summary>
		/// Gets the code (<see cref="MasksSubCode"/>) of the mask sub as it is stored in the WTData-database.
		/// </summary>
		/// <param name="nr">The Nr (ID) of the entity.</param>
		/// <returns></returns>
		public static string GetCodeByNr(short nr)
		{
			// nr is a short, so it is formatted as a plain integer into the SQL. Returns null when
			// no row matches.
			return WTDataProvider.GetDefaultInstance().GetScalar<string>($"SELECT MasksSubCode FROM MasksSub WHERE Nr={nr}", null);
		}

		/// <summary>
		/// Finds the corresponding Nr of a mask sub given its code and the parent mask nr.
		/// </summary>
		/// <param name="maskNr">The Nr of the parent mask.</param>
		/// <param name="code">The code.</param>
		/// <returns></returns>
		public static short? FindNrByCode(short maskNr, string code)
		{
			// Single quotes in code are doubled so that it stays inside the SQL string literal.
			// For example, the code a'b becomes 'a''b'. A null code becomes '' and matches only an
			// empty code.
			return WTDataProvider.GetDefaultInstance().GetScalar<short?>($"SELECT Nr FROM MasksSub WHERE MaskNr={maskNr} AND MasksSubCode='{code?.Replace("'", "''")}'", null);
		}

		/// <summary>
		/// Gets a value indicating whether Mask sub images in the WTData are stored in SVG-format.
		/// True if the picture of the mask sub with MaskNr 2 and code '01' is an SVG image.
		/// </summary>
		public static bool AreSvgImagesInWTData => MasksSubUtil.GetImageFormat(WTDataProvider.GetDefaultInstance().GetScalar<byte[]>("SELECT TOP 1 MasksSubPic FROM MasksSub WHERE MaskNr=2 AND MasksSubCode='01'", null)) == ImageFormats.Svg;

		/// <summary>
		/// Gets the rows 'Nr', 'MaskNr', 'MasksSubCode', 'MasksSubPic' from the table 'MasksSub' in the WTData database.
		/// </summary>
		/// <returns></returns>
		public static DataRow[] GetMasksSubDataRows()
		{
			// Ordered by mask, then code, then Nr, so sub entries of a mask come out grouped and
			// in a stable order.
			return WTDataProvider.GetDefaultInstance()
				.FillDataTable("SELECT Nr, MaskNr, MasksSubCode, MasksSubPic FROM MasksSub ORDER BY MaskNr, MasksSubCode, Nr")
				.Rows.OfType<DataRow>().ToArray();
		}
	}
}
