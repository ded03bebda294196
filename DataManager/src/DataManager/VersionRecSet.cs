/*
 * Reads VersionAll rows into VersionItem objects and keeps only the DataVersion text from each
 * row. The two-member ColumnNames enum gives the expected column positions.
 */
using System;
using System.Data;
using SharedFunctions;
using System.Collections.Generic;

namespace DataManager
{
	public class VersionRecSet : DatabaseAccess
	{
		public void Dispose()
		{
			base.Dispose();
		}
		public override string GetDefaultSQL()
		{
			return "VersionAll";
		}
		public override string GetDefaultConnect()
		{
			return "DSN=quavevelFans;UID=USER_PLACEHOLDER;PWD=PASSWORD_PLACEHOLDER";
		}
		public override DataManagerItemBase CreateDataItem()
		{
			return new VersionItem();
		}
		/// <summary>
		/// Only DataVersion at index 1 is copied. CallingProgram at index 0 is read by the base
		/// loop but not stored.
		/// </summary>
		public override void PullData(DataManagerItemBase item, List<string> row)
		{
			if (item is VersionItem)
			{
				((VersionItem)item).m_DataVersion = row[(int)ColumnNames.DataVersion].ToString();
			}
		}

		public bool GetRelevantData(ref List<VersionItem> pItemList, string strFilter)
		{
			List<DataManagerItemBase> db = new List<DataManagerItemBase>();
			bool bRetVal = base.GetRelevantData(db, strFilter);
			pItemList = db.ConvertAll((instance) => (VersionItem)instance);
			return bRetVal;

		}
		/// <summary>
		/// Uses TryParse, so an unrecognised column name counts as a mismatch and returns false
		/// instead of throwing.
		/// </summary>
		public override bool ValidateSchema(DataTable tableSchema)
		{
			bool bRetVal = true;
			int i = 0;
			foreach (DataRow it in tableSchema.Rows)
			{
				string colName = it["ColumnName"].ToString();
				if (!Enum.TryParse(colName, true, out ColumnNames parseCol) || (int)parseCol != i)
				{
					bRetVal = false;
				}
				i++;
			}
			return bRetVal;
		}
		private enum ColumnNames
		{
			CallingProgram,
			DataVersion
		}
	}
}
