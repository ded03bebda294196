/*
 * Maps rows of the fan performance source onto FanPerfItem objects for the DatabaseAccess base
 * class. The overrides give the base its connect string, its source text, a fresh FanPerfItem and
 * the per-row mapping in PullData, which reads each field at the position fixed in ColumnNames.
 * GetRelevantData wraps the base query and casts its results to FanPerfItem. ValidateSchema checks
 * that the source columns arrive in the enum's order. The source text is the only instance state,
 * and SetDefaultSQL can replace it; IsNumberIdInArray is a separate ID filter helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using SharedFunctions;


namespace DataManager
{
    public class FanPerfRecSet : DatabaseAccess
    {
        /// <summary>
        /// Each member's value is the zero-based position of that column in a row. PullData indexes
        /// rows by these numbers and ValidateSchema compares them with the real column order, so
        /// any reordering or renumbering must match the source exactly. For example, MotorCode = 6
        /// means row[6] is read as the motor code.
        /// </summary>
        private enum ColumnNames
        {
            FanID = 0,
            FanCode = 1,
            FanFamily = 2,
            FanFamilyID = 3,
            Size = 4,
            Impeller = 5,
            MotorCode = 6,
            ImpellerDiameter = 7,
            NominalDiameter = 8,
            FanConstruction = 9,
            InertiaMoment = 10,
            InletArea = 11,
            TestRPM = 12,
            MinimumRPM = 13,
            MaximumRPM = 14,
            MinimumKW = 15,
            MaximumKW = 16,
            qLimMin = 17,
            qLimMax = 18,
            pLimMin = 19,
            pLimMax = 20,
            ShaftDiameter = 21,
            MINIECSize = 22,
            MAXIECSize = 23,
            SpeedCorrection = 24,
            MaximumSmokeRPM = 25,
            ATEXMaxkW = 26,
            NumberOfBlades = 27,
            TaperHubAvailable = 28,
            ConeKFactor = 29,
            UseFanMotorLink = 30,
            UseFMEGLookUp = 31
        }

        /// <summary>
        /// Source text returned by GetDefaultSQL. It starts as the FanPerformance name and
        /// SetDefaultSQL replaces it whole.
        /// </summary>
        private string m_strDefaultSQL;
        public FanPerfRecSet()
        {
            m_strDefaultSQL = "FanPerformance";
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
            return m_strDefaultSQL;
        }
        /// <summary>
        /// Overwrites what every later GetDefaultSQL call returns, so call it before the fetch that
        /// should use it. No check is made, so null or empty text is stored as given.
        /// </summary>
        public void SetDefaultSQL(string sql)
        {
            m_strDefaultSQL = sql;
        }

        public override DataManagerItemBase CreateDataItem()
        {
            return new FanPerfItem();
        }
        /// <summary>
        /// Casts only after the is check, so an item of any other type is left untouched. Floats go
        /// through ParseFloat; blade count, construction, family ID, size and fan ID go through
        /// ParseInteger; the three flags go through ParseBoolAsBool; codes and names are copied as
        /// text. The row needs entries 0 to 31, or indexing throws ArgumentOutOfRangeException. A
        /// null text entry makes ToString throw NullReferenceException.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is FanPerfItem)
            {

                ((FanPerfItem)item).m_ImpellerDiameter = UtilityFunctions.ParseFloat(row[(int)ColumnNames.ImpellerDiameter]);
                ((FanPerfItem)item).m_NominalDiameter = UtilityFunctions.ParseFloat(row[(int)ColumnNames.NominalDiameter]);
                ((FanPerfItem)item).m_InertiaMoment = UtilityFunctions.ParseFloat(row[(int)ColumnNames.InertiaMoment]);
                ((FanPerfItem)item).m_OutletArea = UtilityFunctions.ParseFloat(row[(int)ColumnNames.InletArea]);
                ((FanPerfItem)item).m_TestRPM = UtilityFunctions.ParseFloat(row[(int)ColumnNames.TestRPM]);
                ((FanPerfItem)item).m_MinimumRPM = UtilityFunctions.ParseFloat(row[(int)ColumnNames.MinimumRPM]);
                ((FanPerfItem)item).m_MaximumRPM = UtilityFunctions.ParseFloat(row[(int)ColumnNames.MaximumRPM]);
                ((FanPerfItem)item).m_MinimumKW = UtilityFunctions.ParseFloat(row[(int)ColumnNames.MinimumKW]);
                ((FanPerfItem)item).m_MaximumKW = UtilityFunctions.ParseFloat(row[(int)ColumnNames.MaximumKW]);
                ((FanPerfItem)item).m_qLimMin = UtilityFunctions.ParseFloat(row[(int)ColumnNames.qLimMin]);
                ((FanPerfItem)item).m_qLimMax = UtilityFunctions.ParseFloat(row[(int)ColumnNames.qLimMax]);
                ((FanPerfItem)item).m_pLimMin = UtilityFunctions.ParseFloat(row[(int)ColumnNames.pLimMin]);
                ((FanPerfItem)item).m_pLimMax = UtilityFunctions.ParseFloat(row[(int)ColumnNames.pLimMax]);
                ((FanPerfItem)item).m_ShaftDiameter = UtilityFunctions.ParseFloat(row[(int)ColumnNames.ShaftDiameter]);
                ((FanPerfItem)item).m_maxIEC = UtilityFunctions.ParseFloat(row[(int)ColumnNames.MAXIECSize]);
                ((FanPerfItem)item).m_minIEC = UtilityFunctions.ParseFloat(row[(int)ColumnNames.MINIECSize]);
                ((FanPerfItem)item).m_maxSmokeRPM = UtilityFunctions.ParseFloat(row[(int)ColumnNames.MaximumSmokeRPM]);
                ((FanPerfItem)item).m_atexMaxKw = UtilityFunctions.ParseFloat(row[(int)ColumnNames.ATEXMaxkW]);
                ((FanPerfItem)item).m_fSpeedCorrection = UtilityFunctions.ParseFloat(row[(int)ColumnNames.SpeedCorrection]);
                ((FanPerfItem)item).m_fConeKFactor = UtilityFunctions.ParseFloat(row[(int)ColumnNames.ConeKFactor]);


                ((FanPerfItem)item).m_NumberOfBlades = UtilityFunctions.ParseInteger(row[(int)ColumnNames.NumberOfBlades]);
                ((FanPerfItem)item).m_bTaperHubAvailable = UtilityFunctions.ParseBoolAsBool(row[(int)ColumnNames.TaperHubAvailable]);
                ((FanPerfItem)item).m_FanConstruction = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanConstruction]);
                ((FanPerfItem)item).m_nFanFamilyID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanFamilyID]);
                ((FanPerfItem)item).m_nSize = UtilityFunctions.ParseInteger(row[(int)ColumnNames.Size]);
                ((FanPerfItem)item).m_bUseFanMotorLink = UtilityFunctions.ParseBoolAsBool(row[(int)ColumnNames.UseFanMotorLink]);
                ((FanPerfItem)item).m_bUseFMEGLookUp = UtilityFunctions.ParseBoolAsBool(row[(int)ColumnNames.UseFMEGLookUp]);

                ((FanPerfItem)item).m_FanID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
                ((FanPerfItem)item).m_strImpeller = row[(int)ColumnNames.Impeller].ToString();
                ((FanPerfItem)item).m_strMotorCode = row[(int)ColumnNames.MotorCode].ToString();
                ((FanPerfItem)item).m_strFanCode = row[(int)ColumnNames.FanCode].ToString();
                ((FanPerfItem)item).m_strFanFamily = row[(int)ColumnNames.FanFamily].ToString();
            }
        }

        /// <summary>
        /// Lets the base fill an untyped list using the filter and an empty third argument. It then
        /// assigns the caller a new list of FanPerfItem casts, so the list passed in is not
        /// modified. Every element must really be a FanPerfItem, or ConvertAll throws
        /// InvalidCastException. The returned flag is the base call's result, unchanged.
        /// </summary>
        public bool GetRelevantData(ref List<FanPerfItem> pItemList, String strFilter)
        {
            List<DataManagerItemBase> itemList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(itemList, strFilter, "");
            pItemList = itemList.ConvertAll(instance => (FanPerfItem)instance);
            return bRet;
        }
        /// <summary>
        /// Walks the schema rows in order, parses each ColumnName case-insensitively into
        /// ColumnNames, and clears the result when the member's value differs from the row's
        /// position. The loop keeps going after a mismatch. A name with no member makes Enum.Parse
        /// throw ArgumentException instead of returning false, and an empty schema returns true.
        /// Example: a third column named Size gives i = 2 against Size = 4, so the result is false.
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
        /// <summary>
        /// An empty array matches any ID; otherwise a linear scan stops at the first equal element.
        /// Example: 7 against {} gives true, against {3, 7} gives true at index 1, and against {3}
        /// gives false. A null array throws NullReferenceException at Length.
        /// </summary>
        public bool IsNumberIdInArray(int lFanID, int[] anFanIDs)
        {
            bool bRet = false;

            if (anFanIDs.Length == 0)
                bRet = true;
            for (int i = 0; i < anFanIDs.Length; i++)
            {
                if (lFanID == anFanIDs[i])
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }

    }
}
