/*
 * Reads SoundBoundryMultipliers rows into SoundBoundaryMultiplierItem objects, one per row,
 * through the inherited read loop. Its six columns are described by position in ColumnNames, which
 * both PullData and ValidateSchema depend on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SharedFunctions;

namespace DataManager
{
	public class SoundBoundaryMultiplierRecSet : DatabaseAccess
	{
		public void Dispose()
		{
			base.Dispose();

		}

		public override string GetDefaultSQL()
		{
			return "SoundBoundryMultipliers";
		}
		public override string GetDefaultConnect()
		{
			return "DSN=quavevelFans;UID=USER_PLACEHOLDER;PWD=PASSWORD_PLACEHOLDER";
		}
		public override DataManagerItemBase CreateDataItem()
		{
			return new SoundBoundaryMultiplierItem();
		}

		/// <summary>
		/// The assignments are not in column order, because positions come from the enum.
		/// TransitionRegion is row[3], UpperKFactor row[4] and LowerKFactor row[5], whatever order
		/// the statements take.
		/// </summary>
		public override void PullData(DataManagerItemBase item, List<string> row)
		{
			if (item is SoundBoundaryMultiplierItem)
			{
				((SoundBoundaryMultiplierItem)item).m_FanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
				((SoundBoundaryMultiplierItem)item).m_fLowerBound = UtilityFunctions.ParseFloat(row[(int)ColumnNames.LowerBoundryMultiplier]);
				((SoundBoundaryMultiplierItem)item).m_fUpperBound = UtilityFunctions.ParseFloat(row[(int)ColumnNames.UpperBoundryMultiplier]);
				((SoundBoundaryMultiplierItem)item).m_nUpperKFactor = UtilityFunctions.ParseInteger(row[(int)ColumnNames.UpperKFactor]);
				((SoundBoundaryMultiplierItem)item).m_nLowerKFactor = UtilityFunctions.ParseInteger(row[(int)ColumnNames.LowerKFactor]);
				((SoundBoundaryMultiplierItem)item).m_nTransitionRegion = UtilityFunctions.ParseInteger(row[(int)ColumnNames.TransitionRegion]);
			}
		}
		/// <summary>
		/// Overwrites pItemList with the converted results. False means the filter matched no rows.
		/// </summary>
		public bool GetRelevantData(ref List<SoundBoundaryMultiplierItem> pItemList, string strFilter)
		{
			List<DataManagerItemBase> db = new List<DataManagerItemBase>();
			bool bRetVal = base.GetRelevantData(db, strFilter);
			pItemList = db.ConvertAll((instance) => (SoundBoundaryMultiplierItem)instance);
			return bRetVal;
		}

		/// <summary>
		/// Compares each schema row's ColumnName with the enum ordinal at that position. A mismatch
		/// sets the result false but does not stop the loop, and a name outside the enum throws
		/// from Enum.Parse.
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
			FanID,
			LowerBoundryMultiplier,
			UpperBoundryMultiplier,
			TransitionRegion,
			UpperKFactor,
			LowerKFactor
		}
	}
}
