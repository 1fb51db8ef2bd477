/*
 * Maps the Commissions table to an entity with caption, subject, address, text, start and end
 * dates and a state. GetNewInstance and GetNewDefaultCaption build new commissions whose captions
 * end in a dash and a three-digit counter, reading existing captions from the database unless a
 * list is passed in. The Address property caches an AddressType that the AddressNr setter drops on
 * change. MarkAsDone saves the final state. A nested mapper turns commission numbers into the
 * numbers of their actions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
	[DBTable("", ID_NAME, TableName = TABLE_NAME, KeyName = "Nr")]
	[EntityContext(EntityContext.Commission)]
	public class Commission : WTAutoNrEntity, ITempSettingBound
	{
		const string TABLE_NAME = "Commissions";

        private string _Caption;
        [DBFieldString(DefaultValue = null)]
        public string Caption { get => _Caption; set => SetField(ref _Caption, value, nameof(Caption)); }

        private string _Subject;
		[DBFieldString(DefaultValue = null)]
		public string Subject { get { return _Subject; } set { SetField(ref _Subject, value, nameof(Subject)); } }

		private int? _AddressNr;
		[DBFieldInt(DefaultValue = null)]
		public int? AddressNr { get { return _AddressNr; } set { if(_AddressNr != value) _Address = null; SetField(ref _AddressNr, value, nameof(AddressNr)); } }

        private string _Text;
        /// <summary>
        /// The column name is wrapped in brackets in SQL.
        /// </summary>
        [DBFieldString(DefaultValue = null, DBFieldName = "[" + nameof(Text) + "]")]
        public string Text { get { return _Text; } set { SetField(ref _Text, value, nameof(Text)); } }

        private DateTime? _DateStart;
		[DBFieldDateTime(DefaultValue = null)]
		public DateTime? DateStart { get { return _DateStart; } set { SetField(ref _DateStart, value, nameof(DateStart)); } }

		private DateTime? _DateEnd;
		[DBFieldDateTime(DefaultValue = null)]
		public DateTime? DateEnd { get { return _DateEnd; } set { SetField(ref _DateEnd, value, nameof(DateEnd)); } }

		private short _StateNr;
		[DBFieldShort(DBFieldName = "State")]
		public short StateNr { get { return _StateNr; } set { SetField(ref _StateNr, value, nameof(StateNr)); } }
		
		public CommissionStates CommissionState { get { return (CommissionStates)StateNr; } set { StateNr = (short)value; } }

		public AddressType _Address;
		public AddressType Address
		{
			// Builds the AddressType once per AddressNr but calls FillData on every read; without
			// an AddressNr it returns null.
			get
			{
				if(_Address == null)
					if(AddressNr.HasValue)
						_Address = new AddressType(WTDP, AddressNr.Value);
				if(_Address != null)
					_Address.FillData();
				return _Address;
			}
		}

        public Commission() : base()
        {}

        Commission(WTDataProvider wtdp = null) : base(wtdp)
        {}

		/// <summary>
		/// Starts the commission now with a generated caption and the given address and state,
		/// without saving it.
		/// </summary>
		public static Commission GetNewInstance(string defaultCaption = null, int? addressNr = null, CommissionStates commissionState = CommissionStates.Active)
		{
			return new Commission()
			{
				Caption = GetNewDefaultCaption(defaultCaption),
				DateStart = DateTime.Now,
				AddressNr = addressNr,
				CommissionState = commissionState
			};
		}

		public static string GetNewDefaultCaption(string defaultCaption = null, IEnumerable<string> existingCaptions = null)
		{
			const int COUNTER_DIGITS = 3;

			var wtdp = WTDataProvider.GetDefaultInstance();
			int counter = 1;

			// Column width from the database keeps the caption within size. Example: width 20
			// leaves 16 characters of prefix, then "-" and three digits.
			int captionsSize = new FieldProperties(wtdp, TABLE_NAME, "Caption").ColumnSize;

			defaultCaption = (defaultCaption ?? $"{DateTime.Now:yyyy-MM-dd}").Left(captionsSize - COUNTER_DIGITS - 1) + "-"; // max nummer dazu, dann -

			if(existingCaptions == null)
				existingCaptions = wtdp.FillDataTable($"SELECT Caption FROM {TABLE_NAME} WHERE Caption LIKE '{defaultCaption.Replace("'", "''")}%' ORDER BY Caption DESC")
					.AsEnumerable().Select(dr => dr[0].ToString());

            // Materialized once so the query or sequence is not run again by Any and Where.
            var captions = existingCaptions as IList<string> ?? existingCaptions.ToList();

			if(captions.Any())
			{
				try
				{
					// Only captions whose rest after the prefix ends in three digits count.
					// Example: "Job-007" and "Job-012" give 13. With none matching, Max throws
					// InvalidOperationException, which is caught and leaves the counter at 1.
					counter = captions.Where(c => c.StartsWith(defaultCaption) && Regex.IsMatch(c.Substring(defaultCaption.Length), "[0-9]{" + COUNTER_DIGITS + "}$"))
					.Select(c => Convert.ToInt32(c.Right(COUNTER_DIGITS)))
					.Max() + 1;
				}
				catch(InvalidOperationException)
				{
				}
			}

			// Pads to three digits; counters past 999 come out longer.
			return $"{defaultCaption}{counter:000}";
		}

		public int MarkAsDone()
		{
			CommissionState = CommissionStates.Done;
			DateEnd = DateTime.Now;
			// Returns the result of DBUpdate after setting Done and the end time.
			return DBUpdate();
		}

		// just implement ITempSettingBound, that it may be used for ActiveObjects
		public string SettingName() { return SETTING; }
		public const string SETTING = "ActiveCommissionNr";

		public class CommissionsToActionsValueMapper : IValueMapper
		{
			public static readonly IValueMapper Instance = new CommissionsToActionsValueMapper();
			public IEnumerable<object> Map(IEnumerable<object> srcValues)
			{
				var commissionNrs = srcValues.ToArray();
				// Returns early on empty input, since an empty IN list would be invalid SQL.
				if(!commissionNrs.Any())
					return new object[0];

                // The numbers are joined straight into the IN list of the query.
                return WTDataProvider.GetDefaultInstance().FillDataTable($"SELECT Nr FROM Actions WHERE CommissionNr IN ({string.Join(",", commissionNrs)})").Rows.Cast<DataRow>()
                    .Select(dr => WTDataProvider.GetFieldValue(dr, "Nr"));
            }
		}

	}
}
