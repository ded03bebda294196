/*
 * Loads rows of the frequency converter source into FrequencyConverterItem objects through the
 * DatabaseAccess base class, which gets its connect string, source name, item factory and row
 * mapping from the overrides here. The currents, weight and installed flag are parsed with the
 * framework's own Parse methods rather than the UtilityFunctions helpers, so their text must be
 * well formed. GetRelevantData returns typed items, and ValidateSchema checks the thirteen columns
 * against ColumnNames order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using SharedFunctions;

namespace DataManager
{
    public class FrequencyConverterRecSet : DatabaseAccess
    {
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public FrequencyConverterRecSet()
        {

        }
        /// <summary>
        /// Only PhaseNumber has an explicit value; the rest count up from it, so STYRcode is 4,
        /// InputCurrent 7 and Weight 12. Inserting a member shifts every later index that PullData
        /// uses.
        /// </summary>
        private enum ColumnNames
        {
            PhaseNumber = 0,
            SupplyVoltage,
            Filter,
            OutputCurrent,
            STYRcode,
            STYR_Installed,
            ManufactureCode,
            InputCurrent,
            MotorCable,
            FCIPClass,
            FCDimension,
            InputOutputSignals,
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
            return "FrequencyConverter";
        }
        public override DataManagerItemBase CreateDataItem()
        {
            return new FrequencyConverterItem();
        }
        /// <summary>
        /// Text columns are copied as they are, and phase and voltage go through ParseInteger.
        /// STYR_Installed uses bool.Parse, which accepts only True or False in any letter case
        /// (surrounding whitespace allowed) and throws FormatException on anything else, such as 1
        /// or an empty cell. The currents and weight use double.Parse with the current culture, so
        /// reading a value like 2.5 depends on the culture's decimal separator, and empty text
        /// throws.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is FrequencyConverterItem)
            {
                ((FrequencyConverterItem)item).m_strFilter = row[(int)ColumnNames.Filter].ToString();
                ((FrequencyConverterItem)item).m_strMotorCable = row[(int)ColumnNames.MotorCable].ToString();
                ((FrequencyConverterItem)item).m_strFC_IP_class = row[(int)ColumnNames.FCIPClass].ToString();
                ((FrequencyConverterItem)item).m_strFCDimension = row[(int)ColumnNames.FCDimension].ToString();
                ((FrequencyConverterItem)item).m_strInputOutputSignals = row[(int)ColumnNames.InputOutputSignals].ToString();
                ((FrequencyConverterItem)item).m_strSTYRCode = row[(int)ColumnNames.STYRcode].ToString();
                ((FrequencyConverterItem)item).m_strManufacturerCode = row[(int)ColumnNames.ManufactureCode].ToString();
                ((FrequencyConverterItem)item).m_nPhase = UtilityFunctions.ParseInteger(row[(int)ColumnNames.PhaseNumber]);
                ((FrequencyConverterItem)item).m_nSupplyVoltage = UtilityFunctions.ParseInteger(row[(int)ColumnNames.SupplyVoltage]);
                ((FrequencyConverterItem)item).m_bStyrInstalled = bool.Parse(row[(int)ColumnNames.STYR_Installed]);
                ((FrequencyConverterItem)item).m_dInputCurrent = double.Parse(row[(int)ColumnNames.InputCurrent]);
                ((FrequencyConverterItem)item).m_dOutputCurrent = double.Parse(row[(int)ColumnNames.OutputCurrent]);
                ((FrequencyConverterItem)item).m_dWeight = double.Parse(row[(int)ColumnNames.Weight]);
            }
        }

        /// <summary>
        /// Assigns the caller a new list of FrequencyConverterItem casts of the base results and
        /// returns the base's flag. A foreign element type throws InvalidCastException.
        /// </summary>
        public bool GetRelevantData(ref List<FrequencyConverterItem> pItemList, String strFilter)
        {
            List<DataManagerItemBase> itemList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(itemList, strFilter, "");
            pItemList = itemList.ConvertAll(instance => (FrequencyConverterItem)instance);
            return bRet;
        }

        /// <summary>
        /// Names are matched case-insensitively, so a column named styr_installed maps to
        /// STYR_Installed (5) and must be the sixth column. A mismatch makes the result false, and
        /// an unknown name throws.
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
