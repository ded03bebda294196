/*
 * Loads fan-to-equivalent-fan pairs from the SoundFanEquivalents source into FanEquivalentsItem
 * objects. Its layout matches FanCurveEquivalentsRecSet column for column, and the two differ in
 * source name and item type, so each keeps its own enum and parsing. The base class drives
 * creation, filling and schema checking, and GetRelevantData returns typed items.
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
	public class FanEquivalentsRecSet : DatabaseAccess
    {
        // Column indexing for the DataTable in use
        private enum ColumnNames
        {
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
            // The source name is SoundFanEquivalents here, not the FanCurveEquivalents used by the
            // similar record set.
            return "SoundFanEquivalents";
        }

        // For Creation of each derived item
        public override DataManagerItemBase CreateDataItem()
        {
            return new FanEquivalentsItem();
        }

        // Reading of Specific data to derived item
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // Both columns go through ParseInteger. An item of another type is left as it is.
            if (item is FanEquivalentsItem)
            {
                ((FanEquivalentsItem)item).m_FanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
                ((FanEquivalentsItem)item).m_EquivalentFanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.EquivalentFanID]);
            }
        }

        public bool GetRelevantData(ref List<FanEquivalentsItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> list = new List<DataManagerItemBase>();

            bool bret = base.GetRelevantData(list, strFilter, "");

            // An element that is not a FanEquivalentsItem throws InvalidCastException, and the ref
            // list is reassigned even when bret is false.
            pItemList = list.ConvertAll<FanEquivalentsItem>(instance => (FanEquivalentsItem)instance);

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
                // Case-insensitive parsing maps fanid to FanID, while an unknown column name
                // throws instead of returning false.
                ColumnNames cIndx = (ColumnNames)Enum.Parse(typeof(ColumnNames), name, true);
#pragma warning restore 168

                // Check enum and schema index are the same (only required when introduced but who knows?)
                if (column != (int)cIndx)
                {
                    // Example: a schema listing EquivalentFanID before FanID gives 1 at position 0
                    // and 0 at position 1, so both rows mismatch.
                    retval = false;
                }
                column++;
            }
            return retval;
        }
    }
}

#endregion
