/*
 * Reads the plug fan wall dimensions table into PlugFanWallDimensionsItem objects for
 * DatabaseAccess. All five columns are converted with ParseInteger. ColumnNames fixes their order:
 * ValidateSchema checks the table's schema against it, and PullData reads each value by the same
 * ordinal.
 */
using System.Collections.Generic;
using System.Data;

namespace DataManager
{
    //this class is for retrieving wall dimension data from ODBC using the "no data mode"
    public class PlugFanWallDimensionsRecSet : DatabaseAccess
    {

        /// <summary>
        /// Ordinals 0 to 4 are the expected column indexes, with Width at 3 and Height at 4.
        /// Swapping those two members would exchange the dimensions.
        /// </summary>
        private enum ColumnNames
        {
            FanConstruction,
            ConnectionMethod,
            FanSize,
            Width,
            Height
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

            return "PlugFanWallDimensions";
        }

        public override DataManagerItemBase CreateDataItem()
        {
           return new PlugFanWallDimensionsItem();
        }

        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // Items of any other type are left untouched.
            if (item is PlugFanWallDimensionsItem)
            {
                PlugFanWallDimensionsItem dimensionsItem = (PlugFanWallDimensionsItem)item;
                dimensionsItem.m_FanConstruction = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanConstruction]);
                dimensionsItem.m_ConnectionMethod = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.ConnectionMethod]);
                dimensionsItem.m_FanSize = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanSize]);
                // Width and Height are integers on the item, so whatever ParseInteger does with
                // fractional text decides the stored size.
                dimensionsItem.m_Width = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Width]);
                dimensionsItem.m_Height = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Height]);
            }
        }

        /// <summary>
        /// Passes an empty sort, replaces the ref list with a newly cast list and returns the base
        /// call's flag.
        /// </summary>
        public bool GetRelevantData(ref List<PlugFanWallDimensionsItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> tempList = new List<DataManagerItemBase>();
            bool valid = base.GetRelevantData(tempList, strFilter, "");
            pItemList = tempList.ConvertAll(instance => (PlugFanWallDimensionsItem)instance);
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
                // Names are matched ignoring case, and a name outside the enum throws
                // ArgumentException. FanSize at i 0, for example, would only set the result to
                // false.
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
