/*
 * Loads the motor availability source into MotorAvailabilityItem objects through the
 * DatabaseAccess base class, which gets its connect string, source name, item factory and row
 * mapping from the overrides here. GetRelevantData returns a typed list, and ValidateSchema checks
 * that the eight columns follow ColumnNames order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using SharedFunctions;

namespace DataManager
{
    public class MotorAvailabilityRecSet : DatabaseAccess
    {
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public MotorAvailabilityRecSet()
        {

        }
        /// <summary>
        /// CustomerID is 0 through SmokeMotor at 7; for example, ATEXMotor is row[5]. PullData and
        /// ValidateSchema both depend on these positions.
        /// </summary>
        private enum ColumnNames
        {
            CustomerID = 0,
            FanFamilyID,
            FanConstruction,
            MotorManufacturerID,
            MotorType,
            ATEXMotor,
            ControlType,
            SmokeMotor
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
            return "MotorAvailability";
        }
        public override DataManagerItemBase CreateDataItem()
        {
            return new MotorAvailabilityItem();
        }
        /// <summary>
        /// The customer ID, motor type and control type stay text. The ATEX and smoke columns,
        /// family ID, construction and manufacturer ID go through ParseInteger, so the two motor
        /// flags are held as integers, not booleans. A row with fewer than eight entries throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is MotorAvailabilityItem)
            {
                ((MotorAvailabilityItem)item).m_CustomerID = row[(int)ColumnNames.CustomerID].ToString();
                ((MotorAvailabilityItem)item).m_strMotorType = row[(int)ColumnNames.MotorType].ToString();
                ((MotorAvailabilityItem)item).m_ControlType = row[(int)ColumnNames.ControlType].ToString();
                ((MotorAvailabilityItem)item).m_ATEXMotor = UtilityFunctions.ParseInteger(row[(int)ColumnNames.ATEXMotor]);
                ((MotorAvailabilityItem)item).m_SmokeMotor = UtilityFunctions.ParseInteger(row[(int)ColumnNames.SmokeMotor]);
                ((MotorAvailabilityItem)item).m_nFanFamilyID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanFamilyID]);
                ((MotorAvailabilityItem)item).m_nFanConstruction = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanConstruction]);
                ((MotorAvailabilityItem)item).m_MotorManufacturerID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorManufacturerID]);
            }
        }

        /// <summary>
        /// Assigns the caller a new list of MotorAvailabilityItem casts of the base results and
        /// returns the base's flag. An element of another type throws InvalidCastException.
        /// </summary>
        public bool GetRelevantData(ref List<MotorAvailabilityItem> pItemList, String strFilter)
        {
            List<DataManagerItemBase> itemList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(itemList, strFilter, "");
            pItemList = itemList.ConvertAll(instance => (MotorAvailabilityItem)instance);
            return bRet;
        }

        /// <summary>
        /// An empty schema passes. A column whose case-insensitive name maps to a different
        /// position fails, such as MotorType at position 3 against 4, and a name outside the enum
        /// throws.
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
