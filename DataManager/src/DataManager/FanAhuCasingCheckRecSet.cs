/*
 * Loads rows of PlugFanAhuCasingCheck into FanAhuCasingCheckItem objects that pair a fan
 * construction, fan size and connection method with minimum and warning width and height values.
 * DatabaseAccess drives the work through the overrides here: it takes the connection string and
 * source name, creates items with CreateDataItem and fills each with PullData. ValidateSchema
 * checks the returned columns against the enum order. GetRelevantData is the typed entry point
 * that callers use.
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
	public class FanAhuCasingCheckRecSet : DatabaseAccess
    {
        // Column indexing for the DataTable in use
        private enum ColumnNames
        {
            /// <summary>
            /// Position matters as well as the name: ConnectionMethod is column 2 and WarnHeight is
            /// column 6, so seven columns are expected in this order.
            /// </summary>
            FanConstruction,
            FanSize,
            ConnectionMethod,
            MinWidth,
            MinHeight,
            WarnWidth,
            WarnHeight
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
            return "PlugFanAhuCasingCheck";
        }

        // For Creation of each derived item
        public override DataManagerItemBase CreateDataItem()
        {
            // Returns a fresh FanAhuCasingCheckItem on each call; PullData fills only this type,
            // so the two must change together.
            return new FanAhuCasingCheckItem();
        }

        // Reading of Specific data to derived item
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // ConnectionMethod is kept as text while the other six columns go through
            // ParseInteger. The assignments run in a different order from the columns, which is
            // harmless because every read uses its enum index.
            if (item is FanAhuCasingCheckItem)
            {
                ((FanAhuCasingCheckItem)item).m_ConnectionMethod = row[(int)ColumnNames.ConnectionMethod].ToString();
                ((FanAhuCasingCheckItem)item).m_FanConstruction = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanConstruction]);
                ((FanAhuCasingCheckItem)item).m_FanSize = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanSize]);
                ((FanAhuCasingCheckItem)item).m_MinWidth = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MinWidth]);
                ((FanAhuCasingCheckItem)item).m_MinHeight = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MinHeight]);
                ((FanAhuCasingCheckItem)item).m_WarnWidth = UtilityFunctions.ParseInteger(row[(int)ColumnNames.WarnWidth]);
                ((FanAhuCasingCheckItem)item).m_WarnHeight = UtilityFunctions.ParseInteger(row[(int)ColumnNames.WarnHeight]);
            }
        }

        public bool GetRelevantData(ref List<FanAhuCasingCheckItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> list = new List<DataManagerItemBase>();;

            bool bret = base.GetRelevantData(list, strFilter, "");

            // The cast throws if the base list holds any item that is not a FanAhuCasingCheckItem.
            // The ref argument is reassigned even when the base call returns false.
            pItemList = list.ConvertAll<FanAhuCasingCheckItem>(instance => (FanAhuCasingCheckItem)instance);

            return bret;
        }

        public override bool ValidateSchema(DataTable tableSchema)
        {
            bool retval = true;
            int  column = 0;
            foreach (DataRow schemaRow in tableSchema.Rows)
            {
                // This should deal with the column name string format
                string name = schemaRow["ColumnName"].ToString();

#pragma warning disable 168
                // Parsing is case-insensitive, so a column named fansize still maps to FanSize,
                // but an unknown name throws rather than failing the check.
                ColumnNames cIndx = (ColumnNames)Enum.Parse(typeof(ColumnNames), name, true);
#pragma warning restore 168
                
                // Check enum and schema index are the same (only required when introduced but who knows?)
                if (column != (int)cIndx)
                {
                    retval = false;
                }
                // column counts schema rows, giving the position that each parsed enum value is
                // compared against.
                column++;
            }
            return retval;
        }
    }
}
#endregion
