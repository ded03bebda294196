/*
 * Reads VSD rows into VSDDataItem objects through the inherited read loop. Here the source name is
 * instance state rather than a constant. The constructor sets it, SetDefaultSQL can replace it,
 * and GetDefaultSQL returns whatever value is current when GetRelevantData runs.
 */
using System;
using System.Data;
using SharedFunctions;
using System.Collections.Generic;

namespace DataManager
{
	public class VSDDataRecSet : DatabaseAccess
	{

		public VSDDataRecSet()
		{
			m_strDefaultSQL = "PlugVSDData";
		}
		public void Dispose()
		{
			base.Dispose();

		}

		public override string GetDefaultConnect()
		{
			return "DSN=quavevelFans;UID=USER_PLACEHOLDER;PWD=PASSWORD_PLACEHOLDER";
		}
		public override string GetDefaultSQL()
		{
			return m_strDefaultSQL;
		}

		/// <summary>
		/// Affects only reads started after this call. The text is placed directly after SELECT *
		/// from in the query, so it must be valid in that position.
		/// </summary>
		public void SetDefaultSQL(string sql)
		{
			m_strDefaultSQL = sql;
		}
		public override DataManagerItemBase CreateDataItem()
		{
			return new VSDDataItem();
		}

		/// <summary>
		/// FanMotorCode stays as text, and the power and current figures at positions 1 to 3 are
		/// parsed as floats.
		/// </summary>
		public override void PullData(DataManagerItemBase item, List<string> row)
		{
			if (item is VSDDataItem)
			{
				((VSDDataItem)item).m_strFanMotorCode = row[(int)ColumnNames.FanMotorCode].ToString();
				((VSDDataItem)item).m_fVSDPower = UtilityFunctions.ParseFloat(row[(int)ColumnNames.VSDPower]);
				((VSDDataItem)item).m_fInputCurrent = UtilityFunctions.ParseFloat(row[(int)ColumnNames.InputCurrent]);
				((VSDDataItem)item).m_fFanPower = UtilityFunctions.ParseFloat(row[(int)ColumnNames.FanPower]);
			}
		}

		public bool GetRelevantData(ref List<VSDDataItem> pItemList, string strFilter)
		{
			List<DataManagerItemBase> db = new List<DataManagerItemBase>();
			bool bRetVal = base.GetRelevantData(db, strFilter);
			pItemList = db.ConvertAll((instance) => (VSDDataItem)instance);
			return bRetVal;
		}
		/// <summary>
		/// Column n must parse, ignoring case, to the member with ordinal n, and an unknown name
		/// throws from Enum.Parse.
		/// </summary>
		public override bool ValidateSchema(DataTable tableSchema)
		{
			bool bRetVal = true;
			int i = 0;
			foreach (DataRow it in tableSchema.Rows)
			{
				string colName = it["ColumnName"].ToString();
				ColumnNames parseCol = (ColumnNames)Enum.Parse(typeof(ColumnNames), colName, true);
				if ((int)parseCol != i)
				{
					bRetVal = false;
				}
				i++;
			}
			return bRetVal;
		}
		private enum ColumnNames
		{
			FanMotorCode,
			VSDPower,
			InputCurrent,
			FanPower
		}
		private string m_strDefaultSQL;

	}
}
