/*
 * Fills FanDimensionsItem objects with a fan ID and an integer length, width and height read from
 * the FanDimensions source. DatabaseAccess calls CreateDataItem for each row and PullData to copy
 * the values across by enum position. ValidateSchema confirms the columns arrive in enum order,
 * and GetRelevantData returns the typed result list.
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
	public class FanDimensionsRecSet : DatabaseAccess
    {
        // Column indexing for the DataTable in use
        private enum ColumnNames
        {
            /// <summary>
            /// Indices run from 0 to 3, and PullData reads Height at index 3, so each row needs at
            /// least four entries.
            /// </summary>
            FanID,
            Length,
            Width,
            Height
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
            return "FanDimensions";
        }

        // For Creation of each derived item
        public override DataManagerItemBase CreateDataItem()
        {
            return new FanDimensionsItem();
        }

        // Reading of Specific data to derived item
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // All four columns, including the dimensions, go through ParseInteger; no field here
            // is stored as a float or a string.
            if (item is FanDimensionsItem)
            {
                ((FanDimensionsItem)item).m_lFanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
                ((FanDimensionsItem)item).m_lLength = UtilityFunctions.ParseInteger(row[(int)ColumnNames.Length]);
                ((FanDimensionsItem)item).m_lWidth = UtilityFunctions.ParseInteger(row[(int)ColumnNames.Width]);
                ((FanDimensionsItem)item).m_lHeight = UtilityFunctions.ParseInteger(row[(int)ColumnNames.Height]);
            }
        }

        public bool GetRelevantData(ref List<FanDimensionsItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> list = new List<DataManagerItemBase>();

            bool bret = base.GetRelevantData(list, strFilter, "");

            // Each element is cast to FanDimensionsItem, which throws if the base list holds
            // another type, and the caller's reference is replaced.
            pItemList = list.ConvertAll<FanDimensionsItem>(instance => (FanDimensionsItem)instance);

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
                // Matching is by name, ignoring case, so a column named WIDTH still parses to
                // Width (2); a name outside the enum throws.
                ColumnNames cIndx = (ColumnNames)Enum.Parse(typeof(ColumnNames), name, true);
#pragma warning restore 168

                // Check enum and schema index are the same (only required when introduced but who knows?)
                if (column != (int)cIndx)
                {
                    // Example: if Width and Height were swapped, position 2 would parse to Height
                    // (3), and the result would be false.
                    retval = false;
                }
                column++;
            }
            return retval;
        }
    }
}

#endregion
