/*
 * Maps rows of SoundBoundryCorrection into SoundBoundaryCorrectionItem objects through the
 * inherited read loop, using its own connection string. ColumnNames fixes the position of each of
 * the 14 columns. PullData reads cells by those positions, and ValidateSchema confirms them
 * against the schema the read returns.
 */
using System;
using System.Data;
using SharedFunctions;
using System.Collections.Generic;

namespace DataManager
{
	public class SoundBoundaryCorrectionRecSet : DatabaseAccess
	{
		public void Dispose()
		{
			base.Dispose();

		}

		public override string GetDefaultSQL()
		{
			return "SoundBoundryCorrection";
		}
		public override string GetDefaultConnect()
		{
			return "DSN=quavevelFans;UID=USER_PLACEHOLDER;PWD=PASSWORD_PLACEHOLDER";
		}
		public override DataManagerItemBase CreateDataItem()
		{
			return new SoundBoundaryCorrectionItem();
		}

		/// <summary>
		/// SoundPath, Arrangement and BoundryType are copied as text, while the other columns go
		/// through the shared integer and float parsers. For example, Octave1 is taken from row[6],
		/// which comes after the four identifying columns and the two RPM bounds.
		/// </summary>
		public override void PullData(DataManagerItemBase item, List<string> row)
		{
			if (item is SoundBoundaryCorrectionItem)
			{
				((SoundBoundaryCorrectionItem)item).m_FanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
				((SoundBoundaryCorrectionItem)item).m_strSoundPath = row[(int)ColumnNames.SoundPath].ToString();
				((SoundBoundaryCorrectionItem)item).m_strArrangement = row[(int)ColumnNames.Arrangement].ToString();
				((SoundBoundaryCorrectionItem)item).m_strBoundryType = row[(int)ColumnNames.BoundryType].ToString();
				((SoundBoundaryCorrectionItem)item).m_MinRPM = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MinRPM]);
				((SoundBoundaryCorrectionItem)item).m_MaxRPM = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MaxRPM]);
				((SoundBoundaryCorrectionItem)item).m_Octave1 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave1]);
				((SoundBoundaryCorrectionItem)item).m_Octave2 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave2]);
				((SoundBoundaryCorrectionItem)item).m_Octave3 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave3]);
				((SoundBoundaryCorrectionItem)item).m_Octave4 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave4]);
				((SoundBoundaryCorrectionItem)item).m_Octave5 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave5]);
				((SoundBoundaryCorrectionItem)item).m_Octave6 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave6]);
				((SoundBoundaryCorrectionItem)item).m_Octave7 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave7]);
				((SoundBoundaryCorrectionItem)item).m_Octave8 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave8]);
			}
		}
		/// <summary>
		/// Swaps the caller's list for a new one holding exactly the rows that strFilter matched.
		/// An empty result gives an empty list and false.
		/// </summary>
		public bool GetRelevantData(ref List<SoundBoundaryCorrectionItem> pItemList, string strFilter)
		{
			List<DataManagerItemBase> db = new List<DataManagerItemBase>();
			bool bRetVal = base.GetRelevantData(db, strFilter);
			pItemList = db.ConvertAll((instance) => (SoundBoundaryCorrectionItem)instance);
			return bRetVal;
		}

		/// <summary>
		/// Column n must be named like ColumnNames member n, ignoring case. An unrecognised name
		/// makes Enum.Parse throw instead of returning false.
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

		/// <summary>
		/// The spelling BoundryType must match the source's column name, or ValidateSchema cannot
		/// parse it.
		/// </summary>
		private enum ColumnNames
		{
			FanID,
			SoundPath,
			Arrangement,
			BoundryType,
			MinRPM,
			MaxRPM,
			Octave1,
			Octave2,
			Octave3,
			Octave4,
			Octave5,
			Octave6,
			Octave7,
			Octave8
		}
	}
}
