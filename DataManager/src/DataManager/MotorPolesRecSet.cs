/*
 * Loads rows of the motor poles table into MotorPolesItem objects through the DatabaseAccess hooks
 * it overrides: a fixed connection string, the table name, an item factory, a row mapper and a
 * schema check. ColumnNames fixes each column's position. ValidateSchema checks the table against
 * that order, and PullData reads by the same ordinals. Family and drive type stay as text, while
 * frequency, the two RPM limits and poles go through ParseInteger.
 */
using System.Collections.Generic;
using System.Data;

namespace DataManager
{
    //this class is for retrieving motor poles table data from ODBC using the "no data mode"
    public class MotorPolesRecSet : DatabaseAccess
    {

        /// <summary>
        /// Ordinals 0 to 5 are the expected column indexes. The str and int prefixes are part of
        /// the names, which must match the table's column names ignoring case; the code does not
        /// check them as types.
        /// </summary>
        private enum ColumnNames
        {
            strFamily,
            strDriveType,
            intFrequency,
            intMinRPM,
            intMaxRPM,
            intPoles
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

            return "MotorPoles";
        }

        public override DataManagerItemBase CreateDataItem()
        {
            return new MotorPolesItem();
        }

        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // Items of any other type are ignored without error.
            if (item is MotorPolesItem)
            {
                MotorPolesItem polesItem = (MotorPolesItem)item;
                polesItem.m_Family = row[(int)ColumnNames.strFamily].ToString();
                polesItem.m_DriveType = row[(int)ColumnNames.strDriveType].ToString(); ;
                polesItem.m_Frequency = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.intFrequency]);
                polesItem.m_MinRPM = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.intMinRPM]);
                polesItem.m_MaxRPM = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.intMaxRPM]);
                polesItem.m_Poles = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.intPoles]);
            }

        }

        /// <summary>
        /// Unlike the motor performance lookup, no sort can be given: an empty sort is always
        /// passed. The ref list is replaced with the cast results.
        /// </summary>
        public bool GetRelevantData(ref List<MotorPolesItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> tempList = new List<DataManagerItemBase>();
            bool valid = base.GetRelevantData(tempList, strFilter, "");
            pItemList = tempList.ConvertAll(instance => (MotorPolesItem)instance);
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
                // A column name outside the enum throws ArgumentException. A known name at the
                // wrong index, such as intPoles first (ordinal 5 at i 0), clears the flag.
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
