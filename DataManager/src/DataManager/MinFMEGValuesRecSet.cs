/*
 * Reads the minimum FMEG values source into MinFMEGValuesItem objects through the DatabaseAccess
 * base class, which gets its connect string, source name, item factory and row mapping from the
 * overrides here. GetRelevantData returns the typed list, and ValidateSchema checks that the nine
 * columns come in ColumnNames order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using SharedFunctions;

namespace DataManager
{
    public class MinFMEGValuesRecSet : DatabaseAccess
    {

        /// <summary>
        /// Empty constructor
        /// </summary>
        public MinFMEGValuesRecSet()
        {

        }
        /// <summary>
        /// Positions start at Para1 = 0, so MinFMEG is 5, FutureMinFMEG 6 and PressureType 8.
        /// PullData indexes rows by these values.
        /// </summary>
        private enum ColumnNames
        {
            Para1 = 0,
            Para2,
            Para3,
            Para4,
            Para5,
            MinFMEG,
            FutureMinFMEG,
            InstallationCategory,
            PressureType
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
            return "MinFMEGValues";
        }
        public override DataManagerItemBase CreateDataItem()
        {
            return new MinFMEGValuesItem();
        }
        /// <summary>
        /// The five parameter columns, installation category and pressure type are copied as text.
        /// The current and future minimum values are the only parsed fields, both through
        /// ParseInteger. A row with fewer than nine entries throws ArgumentOutOfRangeException.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is MinFMEGValuesItem)
            {
                ((MinFMEGValuesItem)item).m_strPara1 = row[(int)ColumnNames.Para1].ToString();
                ((MinFMEGValuesItem)item).m_strPara2 = row[(int)ColumnNames.Para2].ToString();
                ((MinFMEGValuesItem)item).m_strPara3 = row[(int)ColumnNames.Para3].ToString();
                ((MinFMEGValuesItem)item).m_strPara4 = row[(int)ColumnNames.Para4].ToString();
                ((MinFMEGValuesItem)item).m_strPara5 = row[(int)ColumnNames.Para5].ToString();
                ((MinFMEGValuesItem)item).m_strInstallationCategory = row[(int)ColumnNames.InstallationCategory].ToString();
                ((MinFMEGValuesItem)item).m_strPressureType = row[(int)ColumnNames.PressureType].ToString();
                ((MinFMEGValuesItem)item).m_minFMEGValues = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MinFMEG]);
                ((MinFMEGValuesItem)item).m_futureMinFMEGValues = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FutureMinFMEG]);
            }
        }

        /// <summary>
        /// Assigns the caller a new list of MinFMEGValuesItem casts of the base results and passes
        /// the base's flag through. A different element type throws InvalidCastException.
        /// </summary>
        public bool GetRelevantData(ref List<MinFMEGValuesItem> pItemList, String strFilter)
        {
            List<DataManagerItemBase> itemList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(itemList, strFilter, "");
            pItemList = itemList.ConvertAll(instance => (MinFMEGValuesItem)instance);
            return bRet;
        }

        /// <summary>
        /// Example: columns Para1 to Para5 followed by FutureMinFMEG before MinFMEG give 6 against
        /// position 5 at the sixth column, so the result is false. A column not named in the enum
        /// throws from Enum.Parse.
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
