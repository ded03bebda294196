/*
 * Loads the motor manufacturers source into MotorManufacturersItem objects for the DatabaseAccess
 * base class, supplying its connect string, source name, item factory and per-row mapping.
 * GetRelevantData returns a typed list, and ValidateSchema checks the three columns follow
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
    public class MotorManufacturersRecSet : DatabaseAccess
    {
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public MotorManufacturersRecSet()
        {

        }
        /// <summary>
        /// Manufacturer is 0, MotorManufacturerID 1 and ApplicationManufacturerID 2. These are the
        /// row positions PullData reads.
        /// </summary>
        private enum ColumnNames
        {
            Manufacturer = 0,
            MotorManufacturerID,
            ApplicationManufacturerID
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
            return "MotorManufacturers";
        }
        public override DataManagerItemBase CreateDataItem()
        {
            return new MotorManufacturersItem();
        }
        /// <summary>
        /// The manufacturer name is copied as text and both IDs go through ParseInteger. A row
        /// shorter than three entries throws ArgumentOutOfRangeException.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is MotorManufacturersItem)
            {
                ((MotorManufacturersItem)item).m_Manufacturer = row[(int)ColumnNames.Manufacturer].ToString();
                ((MotorManufacturersItem)item).m_MotorManufacturerID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorManufacturerID]);
                ((MotorManufacturersItem)item).m_ApplicationManufacturerID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.ApplicationManufacturerID]);
            }
        }

        /// <summary>
        /// Assigns the caller a new list of MotorManufacturersItem casts of the base results and
        /// returns the base's flag. A foreign element type throws InvalidCastException.
        /// </summary>
        public bool GetRelevantData(ref List<MotorManufacturersItem> pItemList, String strFilter)
        {
            List<DataManagerItemBase> itemList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(itemList, strFilter, "");
            pItemList = itemList.ConvertAll(instance => (MotorManufacturersItem)instance);
            return bRet;
        }

        /// <summary>
        /// Example: MotorManufacturerID arriving first gives 1 against position 0, so the result is
        /// false. An empty schema gives true, and an unknown name throws from Enum.Parse.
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
