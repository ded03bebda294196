/*
 * Reads the part load table into PartLoadTableItem objects for DatabaseAccess, using four columns
 * in a fixed order set by ColumnNames. ValidateSchema checks that order against the table's
 * schema, and PullData reads each field by the same ordinal. Fan family and the second parameter
 * stay as text, while the part load limit and SFP limit go through ParseFloat.
 */
using System.Collections.Generic;
using System.Data;

namespace DataManager
{
    //this class is for retrieving partload data from ODBC using the "no data mode"
    public class PartLoadTableRecSet : DatabaseAccess
    {

        /// <summary>
        /// Ordinals are column indexes 0 to 3, so a row needs at least four entries.
        /// </summary>
        private enum ColumnNames
        {
            FanFamily,
            Para2,
            PartLoadLimit,
            SFPLimit
        }

        public void Dispose()
        {
            base.Dispose();
        }

        public override string GetDefaultConnect()
        {
            // Return a string object that contains 
            //  connection parameters.

            return "DSN=quavevelFans;UID=appuser;PWD=<password>"; ;
        }

        public override string GetDefaultSQL()
        {
            // Return a string object that contains the SQL.

            return "PartLoadTable";
        }

        public override DataManagerItemBase CreateDataItem()
        {
            return new PartLoadTableItem();
        }

        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // Any other item type is skipped with no error.
            if (item is PartLoadTableItem)
            {
                PartLoadTableItem partLoadItem = (PartLoadTableItem)item;
                partLoadItem.m_strFanFamily = row[(int)ColumnNames.FanFamily].ToString();
                partLoadItem.m_strPara2 = row[(int)ColumnNames.Para2].ToString();
                // The PartLoadLimit column is stored in m_minPartLoad, so the field and column
                // names differ when searching for uses.
                partLoadItem.m_minPartLoad = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.PartLoadLimit]);
                partLoadItem.m_SFPLimit = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.SFPLimit]);
            }
        }

        /// <summary>
        /// Always passes an empty sort. The ref list is replaced by a newly cast list, and an
        /// element of another type would throw InvalidCastException.
        /// </summary>
        public bool GetRelevantData(ref List<PartLoadTableItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> tempList = new List<DataManagerItemBase>();
            bool valid = base.GetRelevantData(tempList, strFilter, "");
            pItemList = tempList.ConvertAll(instance => (PartLoadTableItem)instance);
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
                // Case-insensitive lookup; an unknown column name throws, and a known name out of
                // position, such as SFPLimit at i 2, marks the schema invalid.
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
