using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;

namespace GalviDex.Base
{
	/// <summary>
	/// Prints through the reporting program: the ids to print go into this session's rows of the
	/// WTDIDList table (which the reporting program reads through the IDList view), then the
	/// program is started with the location of the report in its report tree.
	/// </summary>
	public class WTPrint
	{
		private readonly WTDataProvider wtdp;
		private object[] values = new object[0];

		private WTPrint(WTDataProvider wtdp)
		{
			this.wtdp = wtdp;
		}

		public static WTPrint GetInstance(WTDataProvider wtdp) => new WTPrint(wtdp);

		/// <summary>
		/// The ids to print; an element that is itself a list of ids is taken item by item.
		/// </summary>
		public WTPrint WithValues(object[] values)
		{
			this.values = values;
			return this;
		}

		public void Print(string reportTreeLocation)
		{
			WriteIdList(wtdp, values.SelectMany(v => v is IEnumerable list && !(v is string) ? list.Cast<object>() : new[] { v }));
			LaunchWTReporting(reportTreeLocation);
		}

		/// <summary>
		/// Starts the reporting program on the report; the id list must already be written.
		/// </summary>
		public void LaunchWTReporting(string reportTreeLocation)
		{
			new WTReportingAppLauncher().LaunchWTApp($"/report:\"{reportTreeLocation}\"", TempSettings.GetInstance().UserName);
		}

		public static void Print(WTDataProvider wtdp, object id, string reportTreeLocation)
		{
			GetInstance(wtdp).WithValues(new[] { id }).Print(reportTreeLocation);
		}

		public static void Print(WTDataProvider wtdp, List<object> ids, string reportTreeLocation)
		{
			GetInstance(wtdp).WithValues(ids.ToArray()).Print(reportTreeLocation);
		}

		/// <summary>
		/// The ids of the grid's rows, read from the column idColumn (null: the grid's ValueMember);
		/// with loadIntoDB they are also written as the id list.
		/// </summary>
		public static List<object> FillIdList(WTDataProvider wtdp, WTDataBoundDataGridViewBase dgv, string idColumn = null, bool loadIntoDB = true)
		{
			List<object> ids = dgv.Rows.Cast<DataGridViewRow>()
				.Select(row => row.DataBoundItem as DataRowView)
				.Where(rowView => rowView != null)
				.Select(rowView => rowView[idColumn ?? dgv.ValueMember])
				.ToList();
			if (loadIntoDB)
			{
				WriteIdList(wtdp, ids);
			}
			return ids;
		}

		/// <summary>
		/// Replaces this session's id list (rows of its WTGUID) with the given ids.
		/// </summary>
		private static void WriteIdList(WTDataProvider wtdp, IEnumerable<object> ids)
		{
			string guid = TempSettings.GetInstance().WTGUID;
			wtdp.ExecuteNonQuery("DELETE FROM WTDIDList WHERE WTGUID = @WTGUID", new[] { "@WTGUID" }, new object[] { guid });
			foreach (object id in ids.Where(id => id != null && id != DBNull.Value))
			{
				wtdp.ExecuteNonQuery("INSERT INTO WTDIDList (ID, AppUserId, WTGUID, PTS) VALUES (@ID, @AppUserId, @WTGUID, @PTS)",
					new[] { "@ID", "@AppUserId", "@WTGUID", "@PTS" },
					new object[] { Convert.ToInt64(id), DrabeRel.WTUserId, guid, DateTime.Now });
			}
		}
	}
}
