/*
 * Reads the motor dependency source into MotorDependencyItem objects through the DatabaseAccess
 * base class, supplying its connect string, source name, item factory and per-row mapping.
 * GetRelevantData returns a typed list, and ValidateSchema checks the three columns against
 * ColumnNames order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using SharedFunctions;

namespace DataManager
{
    public class MotorDependencyRecSet : DatabaseAccess
    {
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public MotorDependencyRecSet()
        {

        }
        /// <summary>
        /// Row positions 0 to 2, read by PullData and checked by ValidateSchema.
        /// </summary>
        private enum ColumnNames
        {
            MotorManufacturerID = 0,
            FanConstruction,
            FanFamily
        }
        public void Dispose()
        {
            base.Dispose();
        }

        public override string GetDefaultConnect()
        {
            // Fixed ODBC-style connect string that names a data source.
            return "DSN=FanCatalog;UID=db_user;PWD=YOUR_PASSWORD";
        }
        public override string GetDefaultSQL()
        {
            return "MotorDependency";
        }
        public override DataManagerItemBase CreateDataItem()
        {
            return new MotorDependencyItem();
        }
        /// <summary>
        /// The manufacturer ID and construction go through ParseInteger, while the fan family is
        /// copied as text. Items of other types are skipped.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is MotorDependencyItem)
            {
                ((MotorDependencyItem)item).m_MotorManufacturerID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorManufacturerID]);
                ((MotorDependencyItem)item).m_FanConstruction = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanConstruction]);
                ((MotorDependencyItem)item).m_FanFamily = row[(int)ColumnNames.FanFamily].ToString();
            }
        }

        /// <summary>
        /// Replaces the caller's list with MotorDependencyItem casts of the base results and passes
        /// the base's flag through.
        /// </summary>
        public bool GetRelevantData(ref List<MotorDependencyItem> pItemList, String strFilter)
        {
            List<DataManagerItemBase> itemList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(itemList, strFilter, "");
            pItemList = itemList.ConvertAll(instance => (MotorDependencyItem)instance);
            return bRet;
        }

        /// <summary>
        /// Returns false if any column's member value differs from its position, for example
        /// FanFamily first gives 2 against 0. An unknown name throws from Enum.Parse.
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
