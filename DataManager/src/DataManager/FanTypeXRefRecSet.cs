/*
 * Reads rows of the fan type cross-reference source into FanTypeXRefItem objects for the
 * DatabaseAccess base class. The base gets its connect string, source name, new items and per-row
 * mapping from the overrides here. GetRelevantData hands back typed results, and ValidateSchema
 * checks the column order against ColumnNames.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using SharedFunctions;

namespace DataManager
{
    public class FanTypeXRefRecSet : DatabaseAccess
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public FanTypeXRefRecSet()
        {
 
        }
        /// <summary>
        /// Implicitly numbered 0 to 3, these are the row positions PullData reads; for example,
        /// FanSize is row[2]. Member order must match the source's column order.
        /// </summary>
        private enum ColumnNames
        {
            FanID,
            Impeller,
            FanSize,
            FamilyID
        }
        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Fixed ODBC-style connect string that names a data source.
        /// </summary>
        public override string GetDefaultConnect()
        {
            return "DSN=FanCatalog;UID=db_user;PWD=YOUR_PASSWORD";
        }
        public override string GetDefaultSQL()
        {
            return "FanTypeXRef";
        }
        public override DataManagerItemBase CreateDataItem()
        {
            return new FanTypeXRefItem();
        }
        /// <summary>
        /// Fills only an item of the matching type. The fan ID, size and family ID go through
        /// ParseInteger and the impeller is copied as text. A row with fewer than four entries
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is FanTypeXRefItem)
            {
                ((FanTypeXRefItem)item).m_FanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]); 
                ((FanTypeXRefItem)item).m_Impeller = row[(int)ColumnNames.Impeller].ToString();
                ((FanTypeXRefItem)item).m_FanSize = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanSize]);
                ((FanTypeXRefItem)item).m_FamilyID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FamilyID]);
            }
        }

        /// <summary>
        /// Assigns the caller a new list of FanTypeXRefItem casts of what the base returned, so the
        /// list passed in is not changed. An element of another type throws InvalidCastException,
        /// and the base's flag is returned as is.
        /// </summary>
        public bool GetRelevantData(ref List<FanTypeXRefItem> pItemList, String strFilter)
        {
            List<DataManagerItemBase> itemList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(itemList, strFilter,"");
            pItemList = itemList.ConvertAll(instance => (FanTypeXRefItem)instance);
            return bRet;
        }

        /// <summary>
        /// Fails when a column's case-insensitive name maps to a member whose number differs from
        /// its position. For example, FanSize arriving first gives 2 against 0. An unknown column
        /// name throws from Enum.Parse, and an empty schema returns true.
        /// </summary>
        public override bool ValidateSchema(System.Data.DataTable tableSchema)
        {
            bool bRet = true;
            int i = 0;
            foreach (DataRow row in tableSchema.Rows)
            {
                String colName = row["ColumnName"].ToString();
                ColumnNames enumVal =  (ColumnNames) Enum.Parse(typeof(ColumnNames), colName,true);
                if ( i != (int) enumVal)  bRet = false;
                i++;
            }
            return bRet;
        }

    }
}
