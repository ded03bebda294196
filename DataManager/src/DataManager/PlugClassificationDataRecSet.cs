/*
 * Reads the plug classification table into PlugClassificationDataItem objects for DatabaseAccess.
 * All four columns are copied as plain text with no parsing. ColumnNames fixes their order:
 * ValidateSchema checks the table's column names against that order, and PullData reads each value
 * by the same ordinal.
 */
using System.Collections.Generic;
using System.Data;

namespace DataManager
{
    //this class is for retrieving plugclassifcation data from ODBC using the "no data mode"
    public class PlugClassificationDataRecSet : DatabaseAccess
    {

        /// <summary>
        /// Ordinals 0 to 3 are the expected column indexes. Reordering members changes which value
        /// lands in which field.
        /// </summary>
        private enum ColumnNames
        {
            Parameter1,
            Parameter2,
            TUVClassification,
            DINClassification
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

            return "PlugClassification";
        }

        public override DataManagerItemBase CreateDataItem()
        {
           return new PlugClassificationDataItem();
        }

        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // Items of any other type are left unchanged.
            if (item is PlugClassificationDataItem)
            {
                PlugClassificationDataItem classificationItem = (PlugClassificationDataItem)item;
                // Values are copied verbatim, so empty cells stay empty strings and no conversion
                // can fail here.
                classificationItem.m_strParameter1 = row[(int)ColumnNames.Parameter1].ToString();
                classificationItem.m_strParameter2 = row[(int)ColumnNames.Parameter2].ToString();
                classificationItem.m_strTUVClassification = row[(int)ColumnNames.TUVClassification].ToString();
                classificationItem.m_strDINClassification = row[(int)ColumnNames.DINClassification].ToString();
            }
        }

        /// <summary>
        /// Passes the filter with an empty sort, replaces the ref list with the cast results and
        /// returns the base call's flag.
        /// </summary>
        public bool GetRelevantData(ref List<PlugClassificationDataItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> tempList = new List<DataManagerItemBase>();
            bool valid = base.GetRelevantData(tempList, strFilter, "");
            pItemList = tempList.ConvertAll(instance => (PlugClassificationDataItem)instance);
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
                // Enum.Parse ignores case but throws ArgumentException for a name outside the
                // enum. A known name out of place, such as DINClassification at i 0, sets the
                // result to false.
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
