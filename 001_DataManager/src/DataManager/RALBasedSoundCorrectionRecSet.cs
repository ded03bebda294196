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

		public override void PullData(DataManagerItemBase item, List<string> row)
		{
			if (item is RALBasedSoundCorrectionItem)
			{
				((RALBasedSoundCorrectionItem)item).m_FanID = UtilityFunctions.ParseInteger(row[0]);
				((RALBasedSoundCorrectionItem)item).m_soundPoint = UtilityFunctions.ParseInteger(row[1]);
				((RALBasedSoundCorrectionItem)item).m_MinRPM = UtilityFunctions.ParseInteger(row[2]);
				((RALBasedSoundCorrectionItem)item).m_MaxRPM = UtilityFunctions.ParseInteger(row[3]);
				((RALBasedSoundCorrectionItem)item).m_KMin = UtilityFunctions.ParseFloat(row[4]);
				((RALBasedSoundCorrectionItem)item).m_KMax = UtilityFunctions.ParseFloat(row[5]);
				((RALBasedSoundCorrectionItem)item).m_Octave1a = UtilityFunctions.ParseFloat(row[6]);
				((RALBasedSoundCorrectionItem)item).m_Octave2a = UtilityFunctions.ParseFloat(row[7]);
				((RALBasedSoundCorrectionItem)item).m_Octave3a = UtilityFunctions.ParseFloat(row[8]);
				((RALBasedSoundCorrectionItem)item).m_Octave4a = UtilityFunctions.ParseFloat(row[9]);
				((RALBasedSoundCorrectionItem)item).m_Octave5a = UtilityFunctions.ParseFloat(row[10]);
				((RALBasedSoundCorrectionItem)item).m_Octave6a = UtilityFunctions.ParseFloat(row[11]);
				((RALBasedSoundCorrectionItem)item).m_Octave7a = UtilityFunctions.ParseFloat(row[12]);
				((RALBasedSoundCorrectionItem)item).m_Octave8a = UtilityFunctions.ParseFloat(row[13]);
				((RALBasedSoundCorrectionItem)item).m_Octave1b = UtilityFunctions.ParseFloat(row[14]);
				((RALBasedSoundCorrectionItem)item).m_Octave2b = UtilityFunctions.ParseFloat(row[15]);
				((RALBasedSoundCorrectionItem)item).m_Octave3b = UtilityFunctions.ParseFloat(row[16]);
				((RALBasedSoundCorrectionItem)item).m_Octave4b = UtilityFunctions.ParseFloat(row[17]);
				((RALBasedSoundCorrectionItem)item).m_Octave5b = UtilityFunctions.ParseFloat(row[18]);
				((RALBasedSoundCorrectionItem)item).m_Octave6b = UtilityFunctions.ParseFloat(row[19]);
				((RALBasedSoundCorrectionItem)item).m_Octave7b = UtilityFunctions.ParseFloat(row[20]);
				((RALBasedSoundCorrectionItem)item).m_Octave8b = UtilityFunctions.ParseFloat(row[21]);
			}
		}
		public bool GetRelevantData(ref List<RALBasedSoundCorrectionItem> pItemList, string strFilter)
		{
			List<DataManagerItemBase> db = new List<DataManagerItemBase>();
			bool bRetVal = base.GetRelevantData(db, strFilter);
			pItemList = db.ConvertAll((instance) => (RALBasedSoundCorrectionItem)instance);
			return bRetVal;
		}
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
