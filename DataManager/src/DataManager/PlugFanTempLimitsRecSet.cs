/*
 * Reads the plug fan temperature limits table into PlugFanTempLimitsItem objects for
 * DatabaseAccess. Nine columns in a fixed order are set by ColumnNames. ValidateSchema checks that
 * order and PullData indexes by it. The IDs, construction, environment and both temperature limits
 * go through ParseInteger, while control type, the fifth parameter and the label stay as text.
 */
using System.Collections.Generic;
using System.Data;

namespace DataManager
{
    //this class is for retrieving plugfantemplimits data from ODBC using the "no data mode"
    public class PlugFanTempLimitsRecSet : DatabaseAccess
    {

        /// <summary>
        /// Ordinals run from CustomerID at 0 to LabelText at 8. MaxTemp (6) comes before MinTemp
        /// (7), so swapping those members would silently swap the two limits if the table columns
        /// were swapped too.
        /// </summary>
        private enum ColumnNames
        {
            CustomerID,
            FanConstruction,
            Environment,
            MotorManufacturerID,
            ControlType,
            Para5,
            MaxTemp,
            MinTemp,
            LabelText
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

            return "PlugFanTempLimits";
        }

        public override DataManagerItemBase CreateDataItem()
        {
            return new PlugFanTempLimitsItem();
        }

        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // Items of any other type are skipped without error.
            if (item is PlugFanTempLimitsItem)
            {
                PlugFanTempLimitsItem limitsItem = (PlugFanTempLimitsItem)item;
                limitsItem.m_nCustomerID = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.CustomerID]);
                limitsItem.m_nFanConstruction = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanConstruction]);
                limitsItem.m_nEnvironment = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Environment]);
                limitsItem.m_nMotorManufacturerID = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorManufacturerID]);
                limitsItem.m_strControlType = row[(int)ColumnNames.ControlType].ToString();
                limitsItem.m_strPara5 = row[(int)ColumnNames.Para5].ToString();
                // Both temperature limits are parsed as integers, so whatever ParseInteger makes
                // of fractional text is what gets stored.
                limitsItem.m_maxTemp = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.MaxTemp]);
                limitsItem.m_minTemp = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.MinTemp]);
                limitsItem.m_strLabelText = row[(int)ColumnNames.LabelText].ToString();
            }
        }

        /// <summary>
        /// Always uses an empty sort. The ref list is replaced by a new list cast from the base
        /// results, and the base call's flag is returned.
        /// </summary>
        public bool GetRelevantData(ref List<PlugFanTempLimitsItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> tempList = new List<DataManagerItemBase>();
            bool valid = base.GetRelevantData(tempList, strFilter, "");
            pItemList = tempList.ConvertAll(instance => (PlugFanTempLimitsItem)instance);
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
                // Names are matched ignoring case; an unknown name throws ArgumentException. A
                // mismatch between position and ordinal, such as MinTemp at i 6, only clears the
                // flag.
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
