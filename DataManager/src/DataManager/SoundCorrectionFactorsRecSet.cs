/*
 * Loads SoundCorrectionFactors rows as SoundCorrectionFactorsItem objects through the inherited
 * read loop, with its own connection string. Each item holds a fan id, a sound point, an RPM range
 * and eight octave values. All of them are read at the column positions listed in ColumnNames.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SharedFunctions;

namespace DataManager
{
	public class SoundCorrectionFactorsRecSet : DatabaseAccess
	{
		public void Dispose()
		{
			base.Dispose();

		}

		public override string GetDefaultSQL()
		{
			return "SoundCorrectionFactors";
		}
		public override string GetDefaultConnect()
		{
			return "DSN=quavevelFans;UID=USER_PLACEHOLDER;PWD=PASSWORD_PLACEHOLDER";
		}
		public override DataManagerItemBase CreateDataItem()
		{
			return new SoundCorrectionFactorsItem();
		}

		/// <summary>
		/// Both RPM bounds are parsed as floats, while FanID and SoundPoint use the integer parser.
		/// MaxRPM is assigned before MinRPM, but each still comes from its own enum position:
		/// MinRPM from row[2] and MaxRPM from row[3].
		/// </summary>
		public override void PullData(DataManagerItemBase item, List<string> row)
		{
			if (item is SoundCorrectionFactorsItem)
			{
				((SoundCorrectionFactorsItem)item).m_FanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
				((SoundCorrectionFactorsItem)item).m_soundPoint = UtilityFunctions.ParseInteger(row[(int)ColumnNames.SoundPoint]);
				((SoundCorrectionFactorsItem)item).m_MaxRPM = UtilityFunctions.ParseFloat(row[(int)ColumnNames.MaxRPM]);
				((SoundCorrectionFactorsItem)item).m_MinRPM = UtilityFunctions.ParseFloat(row[(int)ColumnNames.MinRPM]);
				((SoundCorrectionFactorsItem)item).m_Octave1 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave1]);
				((SoundCorrectionFactorsItem)item).m_Octave2 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave2]);
				((SoundCorrectionFactorsItem)item).m_Octave3 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave3]);
				((SoundCorrectionFactorsItem)item).m_Octave4 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave4]);
				((SoundCorrectionFactorsItem)item).m_Octave5 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave5]);
				((SoundCorrectionFactorsItem)item).m_Octave6 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave6]);
				((SoundCorrectionFactorsItem)item).m_Octave7 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave7]);
				((SoundCorrectionFactorsItem)item).m_Octave8 = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Octave8]);
			}
		}
		/// <summary>
		/// Builds a new list for the caller from the base read. The filter text goes after WHERE,
		/// and no ORDER BY is added.
		/// </summary>
		public bool GetRelevantData(ref List<SoundCorrectionFactorsItem> pItemList, string strFilter)
		{
			List<DataManagerItemBase> db = new List<DataManagerItemBase>();
			bool bRetVal = base.GetRelevantData(db, strFilter);
			pItemList = db.ConvertAll((instance) => (SoundCorrectionFactorsItem)instance);
			return bRetVal;

		}

		/// <summary>
		/// Passes only if every schema column sits at the ordinal of its same-named enum member. An
		/// unknown name throws ArgumentException from Enum.Parse.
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
		/// There are twelve columns: ordinals 0 to 3 identify the row, and 4 to 11 hold the octave
		/// values.
		/// </summary>
		private enum ColumnNames
		{
			FanID,
			SoundPoint,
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
