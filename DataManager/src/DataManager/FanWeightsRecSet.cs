/*
 * Turns rows of the fan weights source into FanWeightsItem objects for the DatabaseAccess base
 * class, supplying its connect string, source name, item factory and per-row mapping.
 * GetRelevantData returns the typed list, and ValidateSchema confirms that the three columns come
 * in ColumnNames order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using SharedFunctions;

namespace DataManager
{
    public class FanWeightsRecSet : DatabaseAccess
    {

        /// <summary>
        /// Empty constructor
        /// </summary>
        public FanWeightsRecSet()
        {

        }
        /// <summary>
        /// Positions 0 to 2 in each row. PullData and ValidateSchema both rely on this order, so a
        /// reordered source column breaks both.
        /// </summary>
        private enum ColumnNames
        {
            ModelCode,
            ShaftHeight,
            Weight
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
            return "FanWeights";
        }
        public override DataManagerItemBase CreateDataItem()
        {
            return new FanWeightsItem();
        }
        /// <summary>
        /// The model code and shaft height are copied as text with no parsing; only Weight goes
        /// through ParseFloat. Items of other types are ignored, and a row shorter than three
        /// entries throws ArgumentOutOfRangeException.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is FanWeightsItem)
            {
                ((FanWeightsItem)item).m_ModelCode = row[(int)ColumnNames.ModelCode].ToString();
                ((FanWeightsItem)item).m_strShaftHeight = row[(int)ColumnNames.ShaftHeight].ToString();
                ((FanWeightsItem)item).m_Weight = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Weight]);
            }
        }

        /// <summary>
        /// Swaps the caller's list for a new FanWeightsItem list cast from the base results and
        /// passes the base's success flag through. An element of another type throws
        /// InvalidCastException.
        /// </summary>
        public bool GetRelevantData(ref List<FanWeightsItem> pItemList, String strFilter)
        {
            List<DataManagerItemBase> itemList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(itemList, strFilter, "");
            pItemList = itemList.ConvertAll(instance => (FanWeightsItem)instance);
            return bRet;
        }

        /// <summary>
        /// Returns true for an empty schema. Otherwise it returns false if any column sits at a
        /// position other than its member's value, such as Weight at position 1 against value 2. A
        /// name outside the enum throws from Enum.Parse.
        /// </summary>
        public override bool ValidateSchema(System.Data.DataTable tableSchema)
        {
            bool bRet = true;
            int i = 0;
            foreach (DataRow row in tableSchema.Rows)
            {
                String colName = row["ColumnName"].ToString();
                ColumnNames enumVal = (ColumnNames)Enum.Parse(typeof(ColumnNames), colName, true);
                if (i != (int)enumVal) bRet = false;
                i++;
            }
            return bRet;
        }

    }
}
