/*
 * Reads FanMotorCodeFormat rows into FanMotorCodeFormatItem objects that pair a customer ID with
 * three format values, all parsed as integers. DatabaseAccess drives reading through the overrides
 * here: connection string and source name, item creation, row filling by enum index, and a column
 * order check. GetRelevantData is the typed wrapper around the base query.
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
	public class FanMotorCodeFormatRecSet : DatabaseAccess
    {
        // Column indexing for the DataTable in use
        private enum ColumnNames
        {
            /// <summary>
            /// CustomerID is column 0, and the three format columns follow at positions 1 to 3 in
            /// this order.
            /// </summary>
            CustomerID,
            MotorCodeFormat,
            FanCodeFormat,
            FanMotorCodeFormat,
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
            return "FanMotorCodeFormat";
        }

        // For Creation of each derived item
        public override DataManagerItemBase CreateDataItem()
        {
            return new FanMotorCodeFormatItem();
        }

        // Reading of Specific data to derived item
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // CustomerID is an integer here, whereas FanAvailabilityRecSet stores its CustomerID
            // as a string. A row with fewer than four entries throws.
            if (item is FanMotorCodeFormatItem)
            {
                ((FanMotorCodeFormatItem)item).m_CustomerID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.CustomerID]);
                ((FanMotorCodeFormatItem)item).m_MotorCodeFormat = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorCodeFormat]);
                ((FanMotorCodeFormatItem)item).m_FanCodeFormat = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanCodeFormat]);
                ((FanMotorCodeFormatItem)item).m_FanMotorCodeFormat = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanMotorCodeFormat]);
            }
        }

        public bool GetRelevantData(ref List<FanMotorCodeFormatItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> list = new List<DataManagerItemBase>();

            bool bret = base.GetRelevantData(list, strFilter, "");

            // Converting back to FanMotorCodeFormatItem throws on any other element type, and the
            // caller's list is replaced whatever the base call returned.
            pItemList = list.ConvertAll<FanMotorCodeFormatItem>(instance => (FanMotorCodeFormatItem)instance);

            return bret;
        }

        public override bool ValidateSchema(DataTable tableSchema)
        {
            bool retval = true;
            int column = 0;
            foreach (DataRow schemaRow in tableSchema.Rows)
            {
                // This should deal with the column name string format
                string name = schemaRow["ColumnName"].ToString();

#pragma warning disable 168
                // Example: with MotorCodeFormat and FanCodeFormat swapped, position 1 parses to 2
                // and position 2 parses to 1, so the result is false.
                ColumnNames cIndx = (ColumnNames)Enum.Parse(typeof(ColumnNames), name, true);
#pragma warning restore 168

                // Check enum and schema index are the same (only required when introduced but who knows?)
                if (column != (int)cIndx)
                {
                    // The loop keeps going after a mismatch, so every column name is still parsed,
                    // and an unknown one still throws.
                    retval = false;
                }
                column++;
            }
            return retval;
        }
    }
}
#endregion
