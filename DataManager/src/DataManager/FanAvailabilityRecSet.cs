/*
 * Reads rows of FanAvailability into FanAvailabilityItem objects that carry a customer ID as text
 * and a fan ID as an integer. The base DatabaseAccess uses the overrides to connect, name the
 * source, create and fill one item per row, and check the column layout. GetRelevantData hands
 * back the typed list.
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
	public class FanAvailabilityRecSet : DatabaseAccess
    {
        // Column indexing for the DataTable in use
        private enum ColumnNames
        {
            /// <summary>
            /// CallingProg holds position 1, which puts FanID at index 2. Removing or moving
            /// CallingProg would shift FanID, and both PullData and ValidateSchema would then use
            /// the wrong index.
            /// </summary>
            CustomerID,
            CallingProg,
            FanID,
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
            return "FanAvailability";
        }

        // For Creation of each derived item
        public override DataManagerItemBase CreateDataItem()
        {
            return new FanAvailabilityItem();
        }

        // Reading of Specific data to derived item
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // CustomerID stays a string while FanID is parsed as an integer. An item of another
            // type is skipped without error.
            if (item is FanAvailabilityItem)
            {
                ((FanAvailabilityItem)item).m_strCustomerID      = row[(int)ColumnNames.CustomerID].ToString();
                ((FanAvailabilityItem)item).m_lFanID            = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
            }
        }

        public bool GetRelevantData(ref List<FanAvailabilityItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> list = new List<DataManagerItemBase>();

            bool bret = base.GetRelevantData(list, strFilter, "");

            // Casting each element back to FanAvailabilityItem throws InvalidCastException if the
            // base list contains another type, and the caller's list is replaced regardless of
            // bret.
            pItemList = list.ConvertAll<FanAvailabilityItem>(instance => (FanAvailabilityItem)instance);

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
                // Example: the columns CustomerID, CallingProg, FanID parse to 0, 1 and 2 at
                // positions 0, 1 and 2, so the check passes.
                ColumnNames cIndx = (ColumnNames)Enum.Parse(typeof(ColumnNames), name, true);
#pragma warning restore 168

                // Check enum and schema index are the same (only required when introduced but who knows?)
                if (column != (int)cIndx)
                {
                    // If FanID came first, it would parse to 2 at position 0, setting the flag to
                    // false while the remaining names are still checked.
                    retval = false;
                }
                column++;
            }
            return retval;
        }
    }
}
#endregion
