/*
 * Turns rows of FanCurveData into FanCurveDataItem points, each holding a fan ID, a sequence
 * number and float airflow, pressure, power, sound and efficiency values. DatabaseAccess calls the
 * overrides to connect, pick the source, and create each item and fill it from a row. It validates
 * the column layout with ValidateSchema. Unlike the other record sets, GetRelevantData passes the
 * Sequence column name to the base call.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

using SharedFunctions;

#endregion

#region DataAccess

namespace DataManager
{
	public class FanCurveDataRecSet : DatabaseAccess
    {
        // Column indexing for the DataTable in use
        private enum ColumnNames
        {
            /// <summary>
            /// Seven columns in this exact order: Sequence is index 1 and Efficiency is index 6, so
            /// a row needs at least seven entries.
            /// </summary>
            FanID,
            Sequence,
            Airflow,
            Pressure,
            Power,
            Sound,
            Efficiency
        }

        public void Dispose()
        {
            base.Dispose();
        }

        public override string GetDefaultConnect()
        {
            return "DSN=exampleFans;UID=<user>;PWD=<password>";
        }

        public override string GetDefaultSQL()
        {
            return "FanCurveData";
        }

        // For Creation of each derived item
        public override DataManagerItemBase CreateDataItem()
        {
            return new FanCurveDataItem();
        }

        // Reading of Specific data to derived item
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // FanID and Sequence go through ParseInteger, and the five measurements go through
            // ParseFloat. A non-matching item type is ignored.
            if (item is FanCurveDataItem)
            {
                ((FanCurveDataItem)item).m_FanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
                ((FanCurveDataItem)item).m_Sequence = UtilityFunctions.ParseInteger(row[(int)ColumnNames.Sequence]);
                ((FanCurveDataItem)item).m_Airflow = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Airflow]);
                ((FanCurveDataItem)item).m_Pressure = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Pressure]);
                ((FanCurveDataItem)item).m_Power = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Power]);
                ((FanCurveDataItem)item).m_Sound = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Sound]);
                ((FanCurveDataItem)item).m_Efficiency = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Efficiency]);
            }
        }

        public bool GetRelevantData(ref List<FanCurveDataItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> list = new List<DataManagerItemBase>();

            // The third argument names the Sequence column here, while every other record set
            // passes an empty string in that place.
            bool bret = base.GetRelevantData(list, strFilter, "Sequence");

            // The ref list is replaced by a new list of casts, and an element that is not a
            // FanCurveDataItem throws.
            pItemList = list.ConvertAll<FanCurveDataItem>(instance => (FanCurveDataItem)instance);

            return bret;
        }

        public override bool ValidateSchema(DataTable tableSchema)
        {
            bool retval = true;
            int  column = 0;
            foreach (DataRow schemaRow in tableSchema.Rows)
            {
                // This should deal with the column name string format
                string name = schemaRow["ColumnName"].ToString();

#pragma warning disable 168
                // Example: Airflow reported at position 2 parses to 2 and passes, while Power at
                // position 2 parses to 4 and fails.
                ColumnNames cIndx = (ColumnNames)Enum.Parse(typeof(ColumnNames), name, true);
#pragma warning restore 168

                // Check enum and schema index are the same (only required when introduced but who knows?)
                if (column != (int)cIndx)
                {
                    // Clearing the flag does not stop the loop, so a later unknown name can still
                    // throw after a mismatch.
                    retval = false;
                }
                column++;
            }
            return retval;
        }
    }
}

#endregion
