/*
 * Reads the plug fan wall arrangement table into PlugFanWallArrangementItem objects for
 * DatabaseAccess. The ten columns are fixed in order by ColumnNames, which ValidateSchema checks
 * and PullData reads by ordinal. Most values go through ParseInteger. InsideAHU goes through
 * ParseBoolAsInt, the five column counts fill an array on the item, and the arrangement code stays
 * as text.
 */
using System.Collections.Generic;
using System.Data;

namespace DataManager
{
    //this class is for retrieving wall arrangement data from ODBC using the "no data mode"
    public class PlugFanWallArrangementRecSet : DatabaseAccess
    {

        /// <summary>
        /// ArrangementNumber is column 0, Col1 to Col5 are ordinals 4 to 8, and ArrangementCode is
        /// 9, so a row needs at least ten entries.
        /// </summary>
        private enum ColumnNames
        {
            ArrangementNumber,
            FanConstruction,
            InsideAHU,
            NumberOfFans,
            Col1,
            Col2,
            Col3,
            Col4,
            Col5,
            ArrangementCode
        }

        public void Dispose()
        {
            base.Dispose();
        }

        public override string GetDefaultConnect()
        {
            // Return a string object that contains 
            //  connection parameters.

            return "DSN=quavevelFans;UID=appuser;PWD=<password>";
        }

        public override string GetDefaultSQL()
        {
            // Return a string object that contains the SQL.

            return "PlugFanWallArrangement";
        }

        public override DataManagerItemBase CreateDataItem()
        {
            return new PlugFanWallArrangementItem();
        }

        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // Items of any other type are ignored.
            if (item is PlugFanWallArrangementItem)
            {
                PlugFanWallArrangementItem arrangementItem = (PlugFanWallArrangementItem)item;
                // Values are read by ordinal, so ArrangementNumber, though assigned third, still
                // comes from column 0.
                arrangementItem.m_FanConstruction = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanConstruction]);
                arrangementItem.m_NumberOfFans = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.NumberOfFans]);
                arrangementItem.m_ArrangementNumber = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.ArrangementNumber]);
                // InsideAHU is converted through ParseBoolAsInt rather than ParseInteger, and the
                // result is stored in m_InsideAHU.
                arrangementItem.m_InsideAHU = SharedFunctions.UtilityFunctions.ParseBoolAsInt(row[(int)ColumnNames.InsideAHU]);
                // Col1 to Col5 go to m_Columns indexes 0 to 4, so the item's array must hold at
                // least five slots or these writes throw.
                arrangementItem.m_Columns[0] = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Col1]);
                arrangementItem.m_Columns[1] = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Col2]);
                arrangementItem.m_Columns[2] = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Col3]);
                arrangementItem.m_Columns[3] = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Col4]);
                arrangementItem.m_Columns[4] = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Col5]);
                arrangementItem.m_ArrangementCode = row[(int)ColumnNames.ArrangementCode].ToString();
            }
        }

        /// <summary>
        /// Always passes an empty sort, replaces the ref list with the cast results and returns the
        /// base call's flag.
        /// </summary>
        public bool GetRelevantData(ref List<PlugFanWallArrangementItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> tempList = new List<DataManagerItemBase>();
            bool valid =  base.GetRelevantData(tempList, strFilter, "");
            pItemList = tempList.ConvertAll(instance => (PlugFanWallArrangementItem)instance);
            return valid;
        }

        // This function checks the table columns to verfiy that the correct type of table is read.
        public override bool ValidateSchema(DataTable tableSchema)
        {
            bool bValid = true;
            int i = 0;

            foreach (DataRow row in tableSchema.Rows)
            {
                string strName = row["ColumnName"].ToString();
                // Case-insensitive lookup that throws for unknown names. A known name out of
                // position, such as Col1 at i 3, only makes the result false.
                ColumnNames eName = (ColumnNames)System.Enum.Parse(typeof(ColumnNames), strName, true);

                if (i != (int)eName)
                {
                    bValid = false;
                }
                i += 1;

            }
            return bValid;
        }
    }
}
