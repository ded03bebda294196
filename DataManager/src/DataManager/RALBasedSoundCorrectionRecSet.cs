/*
 * Loads rows of the PlugRALBasedSoundCorrection source into RALBasedSoundCorrectionItem objects
 * through the inherited read loop. It is the only record set here that keeps the base class
 * connection string rather than overriding GetDefaultConnect. Columns are located by position:
 * ColumnNames gives each field its ordinal, PullData indexes the row with it, and ValidateSchema
 * checks that the source's column order agrees.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SharedFunctions;

namespace DataManager
{
	public class RALBasedSoundCorrectionRecSet : DatabaseAccess
	{
		public void Dispose()
		{
			base.Dispose();

		}

		public override string GetDefaultSQL()
		{
			return "[PlugRALBasedSoundCorrection]";
		}
		public override DataManagerItemBase CreateDataItem()
		{
			return new RALBasedSoundCorrectionItem();
		}

		/// <summary>
		/// Each field comes from row[(int)ColumnNames.X], so Octave1a is read from index 6 and
		/// Octave8b from index 21. A row with fewer than 22 cells throws
		/// ArgumentOutOfRangeException. An item of any other type is left untouched.
		/// </summary>
		public override void PullData(DataManagerItemBase item, List<string> row)
		{
			if (item is RALBasedSoundCorrectionItem)
			{
				((RALBasedSoundCorrectionItem)item).m_FanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
				((RALBasedSoundCorrectionItem)item).m_soundPoint = UtilityFunctions.ParseInteger(row[(int)ColumnNames.SoundPoint]);
				((RALBasedSoundCorrectionItem)item).m_MinRPM = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MinRPM]);
				((RALBasedSoundCorrectionItem)item).m_MaxRPM = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MaxRPM]);
				((RALBasedSoundCorrectionItem)item).m_KMin = UtilityFunctions.ParseFloat(row[(int)ColumnNames.KMin]);
				((RALBasedSoundCorrectionItem)item).m_KMax = UtilityFunctions.ParseFloat(row[(int)ColumnNames.KMax]);
				((RALBasedSoundCorrectionItem)item).m_Octave1a = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave1a]);
				((RALBasedSoundCorrectionItem)item).m_Octave2a = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave2a]);
				((RALBasedSoundCorrectionItem)item).m_Octave3a = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave3a]);
				((RALBasedSoundCorrectionItem)item).m_Octave4a = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave4a]);
				((RALBasedSoundCorrectionItem)item).m_Octave5a = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave5a]);
				((RALBasedSoundCorrectionItem)item).m_Octave6a = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave6a]);
				((RALBasedSoundCorrectionItem)item).m_Octave7a = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave7a]);
				((RALBasedSoundCorrectionItem)item).m_Octave8a = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave8a]);
				((RALBasedSoundCorrectionItem)item).m_Octave1b = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave1b]);
				((RALBasedSoundCorrectionItem)item).m_Octave2b = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave2b]);
				((RALBasedSoundCorrectionItem)item).m_Octave3b = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave3b]);
				((RALBasedSoundCorrectionItem)item).m_Octave4b = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave4b]);
				((RALBasedSoundCorrectionItem)item).m_Octave5b = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave5b]);
				((RALBasedSoundCorrectionItem)item).m_Octave6b = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave6b]);
				((RALBasedSoundCorrectionItem)item).m_Octave7b = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave7b]);
				((RALBasedSoundCorrectionItem)item).m_Octave8b = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave8b]);
			}
		}
		/// <summary>
		/// Replaces the caller's list with a new one rather than appending to it. No sort is
		/// passed, so rows arrive in whatever order the source returns them. CreateDataItem returns
		/// this item type, so each cast matches.
		/// </summary>
		public bool GetRelevantData(ref List<RALBasedSoundCorrectionItem> pItemList, string strFilter)
		{
			List<DataManagerItemBase> db = new List<DataManagerItemBase>();
			bool bRetVal = base.GetRelevantData(db, strFilter);
			pItemList = db.ConvertAll((instance) => (RALBasedSoundCorrectionItem)instance);
			return bRetVal;
		}
		/// <summary>
		/// Walks the schema rows in column order and requires the n-th column's name to parse,
		/// ignoring case, to the member with ordinal n. A name outside the enum makes Enum.Parse
		/// throw ArgumentException. A known name in the wrong place only turns the result false,
		/// and the loop carries on.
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
		/// Member order is the contract with the source, since PullData uses these ordinals as row
		/// indexes.
		/// </summary>
		private enum ColumnNames
		{
			FanID,
			SoundPoint,
			MinRPM,
			MaxRPM,
			KMin,
			KMax,
			Octave1a,
			Octave2a,
			Octave3a,
			Octave4a,
			Octave5a,
			Octave6a,
			Octave7a,
			Octave8a,
			Octave1b,
			Octave2b,
			Octave3b,
			Octave4b,
			Octave5b,
			Octave6b,
			Octave7b,
			Octave8b
		}
	}
}
