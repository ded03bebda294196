/*
 * Reads rows of FanCurveEquivalents into FanCurveEquivalentsItem pairs of a fan ID and an
 * equivalent fan ID, both parsed as integers. It has the same shape as FanEquivalentsRecSet and
 * differs only in source name and item type. The base class uses the factory, row reader and
 * schema check defined here, and GetRelevantData converts the base list into the typed one.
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
	public class FanCurveEquivalentsRecSet : DatabaseAccess
    {
        // Column indexing for the DataTable in use
        private enum ColumnNames
        {
            /// <summary>
            /// FanID must be the first column and EquivalentFanID the second; both PullData and
            /// ValidateSchema rely on these positions.
            /// </summary>
            FanID,
            EquivalentFanID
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
            return "FanCurveEquivalents";
        }

        // For Creation of each derived item
        public override DataManagerItemBase CreateDataItem()
        {
            return new FanCurveEquivalentsItem();
        }

        // Reading of Specific data to derived item
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // A row with fewer than two entries throws when indexed, and an item of another type
            // is left unchanged.
            if (item is FanCurveEquivalentsItem)
            {
                ((FanCurveEquivalentsItem)item).m_FanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
                ((FanCurveEquivalentsItem)item).m_EquivalentFanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.EquivalentFanID]);
            }
        }

        public bool GetRelevantData(ref List<FanCurveEquivalentsItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> list = new List<DataManagerItemBase>();

            bool bret = base.GetRelevantData(list, strFilter, "");

            // The cast throws on any element of another type, and the ref list is reassigned even
            // if the base call fails.
            pItemList = list.ConvertAll<FanCurveEquivalentsItem>(instance => (FanCurveEquivalentsItem)instance);

            return bret;
        }

        public override bool ValidateSchema(DataTable tableSchema)
        {
            bool retval = true;
            int column           = 0;
            foreach (DataRow schemaRow in tableSchema.Rows)
            {
                // This should deal with the column name string format
                string name = schemaRow["ColumnName"].ToString();

#pragma warning disable 168
                // Any column name other than these two makes Enum.Parse throw, so a third column
                // fails validation by exception rather than by a false result.
                ColumnNames cIndx = (ColumnNames)Enum.Parse(typeof(ColumnNames), name, true);
#pragma warning restore 168

                // Check enum and schema index are the same (only required when introduced but who knows?)
                if (column != (int)cIndx)
                {
                    // Example: EquivalentFanID at position 0 parses to 1, so 0 != 1 and the method
                    // will return false.
                    retval = false;
                }
                column++;
            }
            return retval;
        }
    }
}

#endregion
