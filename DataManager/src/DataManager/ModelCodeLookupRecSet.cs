/*
 * Reads the model code lookup source into ModelCodeLookupItem objects for the DatabaseAccess base
 * class, supplying its connect string, source name, item factory and per-row mapping.
 * GetRelevantData wraps the base query with a typed list, and ValidateSchema checks that the six
 * columns match ColumnNames order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using SharedFunctions;

namespace DataManager
{
    public class ModelCodeLookupRecSet : DatabaseAccess
    {
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public ModelCodeLookupRecSet()
        {

        }
        /// <summary>
        /// BaseModelCode is 0 and the rest count up, so ManufacturerID is 1 and SpecificModelCode
        /// 5. These are the positions PullData reads.
        /// </summary>
        private enum ColumnNames
        {
            BaseModelCode = 0,
            ManufacturerID,
            FreqConvConnection,
            Variant1,
            Variant2,
            SpecificModelCode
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
            return "ModelCodeLookup";
        }
        public override DataManagerItemBase CreateDataItem()
        {
            return new ModelCodeLookupItem();
        }
        /// <summary>
        /// Only the manufacturer ID is parsed, through ParseInteger. The base code, converter
        /// connection, both variants and the specific code are copied as text. Each row needs six
        /// entries, or indexing throws ArgumentOutOfRangeException.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is ModelCodeLookupItem)
            {
                ((ModelCodeLookupItem)item).m_nManufacturerID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.ManufacturerID]);
                ((ModelCodeLookupItem)item).m_strBaseModelCode = row[(int)ColumnNames.BaseModelCode].ToString();
                ((ModelCodeLookupItem)item).m_strFreqConvConnection = row[(int)ColumnNames.FreqConvConnection].ToString();
                ((ModelCodeLookupItem)item).m_strVariant1 = row[(int)ColumnNames.Variant1].ToString();
                ((ModelCodeLookupItem)item).m_strVariant2 = row[(int)ColumnNames.Variant2].ToString();
                ((ModelCodeLookupItem)item).m_strSpecificModelCode = row[(int)ColumnNames.SpecificModelCode].ToString();
            }
        }

        /// <summary>
        /// Replaces the caller's list with ModelCodeLookupItem casts of the base results, leaving
        /// the list passed in unchanged, and returns the base's flag.
        /// </summary>
        public bool GetRelevantData(ref List<ModelCodeLookupItem> pItemList, String strFilter)
        {
            List<DataManagerItemBase> itemList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(itemList, strFilter, "");
            pItemList = itemList.ConvertAll(instance => (ModelCodeLookupItem)instance);
            return bRet;
        }

        /// <summary>
        /// Compares each case-insensitive column name's member value with its position. For
        /// example, Variant2 arriving fourth gives 4 against 3, so the result is false. An unknown
        /// name throws ArgumentException.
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
