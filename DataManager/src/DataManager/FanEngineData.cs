/*
 * Holds the in-memory tables for fan and motor selection and the ODBC record-set readers that fill
 * some of them. FanEngineData and MotorData are plain containers with one public list per table,
 * each created empty so callers can add to it without a null check. Each RecSet class gives
 * DatabaseAccess its table name, connection string and item factory, copies one row of strings
 * into a typed item in PullData, and checks column order in ValidateSchema. Cells are read by
 * position, using the private ColumnNames enum values as indices, so each enum's order must match
 * its table's column order.
 */
using System;
using System.Collections.Generic;

namespace DataManager
{
    public class FanEngineData 
    {
        public List<CustomerDataItem> m_customerDataItemList = new List<CustomerDataItem>();
        public List<DataCreationMethodItem> m_dataCreationMethodItemList = new List<DataCreationMethodItem>();
        public List<DisallowedFanMotorsItem> m_disallowedFanMotorsItemList = new List<DisallowedFanMotorsItem>();
        public List<FanAvailabilityItem> m_fanAvailabilityItemList = new List<FanAvailabilityItem>();
        public List<FanCurveDataItem> m_fanCurveDataItemList = new List<FanCurveDataItem>();
        public List<FanDimensionsItem> m_fanDimensionsItemList = new List<FanDimensionsItem>();
        public List<FanMotorCodeFormatItem> m_fanMotorCodeFormatItemList = new List<FanMotorCodeFormatItem>();
        public List<FanPerfItem> m_fanPerfItemList = new List<FanPerfItem>();
        public List<MotorAvailabilityItem> m_motorAvailabilityItemList = new List<MotorAvailabilityItem>();
        public List<MotorManufacturersItem> m_motorManufacturersItemList = new List<MotorManufacturersItem>();
        public List<MotorDependencyItem> m_motorDependencyItemList = new List<MotorDependencyItem>();
        public List<MotorPolesItem> m_motorPolesItemList = new List<MotorPolesItem>();
        public List<PartLoadTableItem> m_partLoadTableItemList = new List<PartLoadTableItem>();
        public List<MinFMEGValuesItem> m_minFMEGValuesItemList = new List<MinFMEGValuesItem>();
        public List<PlugFanTempLimitsItem> m_PlugFanTempLimitsItemList = new List<PlugFanTempLimitsItem>();
        public List<RALBasedSoundCorrectionItem> m_RALBasedSoundCorrectionItemList = new List<RALBasedSoundCorrectionItem>();
        /// <summary>
        /// Unlike the other members these are keyed maps, so calling Add with a key that is already
        /// present throws; the code here only creates them empty.
        /// </summary>
        public Dictionary<long, long> m_FanEquivalentsMap = new Dictionary<long, long>();
        public Dictionary<long, long> m_FanCurveEquivalentsMap = new Dictionary<long, long>();
        public List<SoundCorrectionFactorsItem> m_soundCorrectionFactorsItemList = new List<SoundCorrectionFactorsItem>();
        public List<FanWeightsItem> m_fanWeightsItemList = new List<FanWeightsItem>();
        public List<VersionItem> m_versionItemList = new List<VersionItem>();
        public List<ECoEffsItem> m_ECoEffsItemList = new List<ECoEffsItem>();
        public List<FanMotorLinkDataItem> m_fanMotorLinkDataItemList = new List<FanMotorLinkDataItem>();
        public List<PowerFromMainsCoeffsItem> m_powerFromMainsCoeffsItemList = new List<PowerFromMainsCoeffsItem>();
        public List<FrequencyConverterItem> m_frequencyConverterItemList = new List<FrequencyConverterItem>();
        public List<ModelCodeLookupItem> m_modelCodeLookupItemList = new List<ModelCodeLookupItem>();
        public List<PlugClassificationDataItem> m_plugClassificationDataItemList = new List<PlugClassificationDataItem>();
        public List<VSDDataItem> m_VSDDataItemList = new List<VSDDataItem>();
        public List<FanAhuCasingCheckItem> m_FanAhuCasingCheckItemList = new List<FanAhuCasingCheckItem>();
        public List<PlugFanWallArrangementItem> m_PlugFanWallArrangementItemList = new List<PlugFanWallArrangementItem>();
        public List<FanCurveEquivalentsItem> m_FanCurveEquivalentsItemList = new List<FanCurveEquivalentsItem>();
        public List<SoundBoundaryMultiplierItem> m_soundBoundaryMultiplierItemList = new List<SoundBoundaryMultiplierItem>();
        public List<SoundBoundaryCorrectionItem> m_soundBoundaryCorrectionItemList = new List<SoundBoundaryCorrectionItem>();

    }

    public class MotorData
    {
        public List<MotorPerfItem> m_MotorPerfItemList = new List<MotorPerfItem>();
        public List<MotorAvailabilityItem> m_MotorAvailabilityItemList = new List<MotorAvailabilityItem>();
        public List<CustomerDataItem> m_customerDataItemList = new List<CustomerDataItem>();

        /// <summary>
        /// Custom motor performance rows share the MotorPerfItem type with m_MotorPerfItemList but
        /// are kept in a separate list.
        /// </summary>
        public List<MotorPerfItem> m_CustomMotorPerfItemList = new List<MotorPerfItem>();
    }

    /// <summary>
    /// Reads the CustomerData table, turning each row into a CustomerDataItem with the customer id,
    /// OEM name, password, model code, code-format numbers and option strings.
    /// </summary>
    public class CustomerDataRecSet : DatabaseAccess
    {

        /// <summary>
        /// Each value is both the zero-based cell index used in PullData and the position expected
        /// in ValidateSchema, so inserting or reordering a member shifts every read after it.
        /// Example: CustomMotors is 9, so it is read from row[9].
        /// </summary>
        private enum ColumnNames
        {
            CustomerID,
            OEMCustomer,
            Password,
            CustomerModelCode,
            FanCodeFormat,
            MotorCodeFormat,
            FanMotorCodeFormat,
            FanCurveOptions,
            MainsPowerCalcType,
            CustomMotors
        }

        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Returns an ODBC connection string naming the PlugFanData DSN; every record set in this
        /// file returns the same string.
        /// </summary>
        public override string GetDefaultConnect()
        {
            return @"DSN=PlugFanData;UID=<user>;PWD=<password>";
        }

        /// <summary>
        /// The value is the bare table name, not a full query.
        /// </summary>
        public override string GetDefaultSQL()
        {
            return "CustomerData";
        }

        /// <summary>
        /// Returns a new empty item; PullData fills it only when it is a CustomerDataItem.
        /// </summary>
        public override DataManagerItemBase CreateDataItem()
        {
            return new CustomerDataItem();
        }

        /// <summary>
        /// Copies one row of string cells into the item by column position and leaves items of any
        /// other type untouched. The int.Parse calls throw FormatException on an empty or
        /// non-numeric cell and OverflowException beyond Int32 range, while text columns are copied
        /// as they are.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if(item is CustomerDataItem)
            { 
                (item as CustomerDataItem).m_strOEMCustomer = row[(int)CustomerDataRecSet.ColumnNames.OEMCustomer].ToString();
                (item as CustomerDataItem).m_strPassword = row[(int)CustomerDataRecSet.ColumnNames.Password].ToString();
                (item as CustomerDataItem).m_nCustomerID = int.Parse(row[(int)CustomerDataRecSet.ColumnNames.CustomerID]);
                (item as CustomerDataItem).m_strCustomerModelCode = row[(int)CustomerDataRecSet.ColumnNames.CustomerModelCode].ToString();
                (item as CustomerDataItem).m_nFanCodeFormat = int.Parse(row[(int)CustomerDataRecSet.ColumnNames.FanCodeFormat]);
                (item as CustomerDataItem).m_nMotorCodeFormat = int.Parse(row[(int)CustomerDataRecSet.ColumnNames.MotorCodeFormat]);
                (item as CustomerDataItem).m_nFanMotorCodeFormat = int.Parse(row[(int)CustomerDataRecSet.ColumnNames.FanMotorCodeFormat]);
                (item as CustomerDataItem).m_strFanCurveOptions = row[(int)CustomerDataRecSet.ColumnNames.FanCurveOptions].ToString();
                (item as CustomerDataItem).m_strMainsPowerCalcType = row[(int)CustomerDataRecSet.ColumnNames.MainsPowerCalcType].ToString();
                (item as CustomerDataItem).m_nCustomMotorSelection = int.Parse(row[(int)CustomerDataRecSet.ColumnNames.CustomMotors]);
            }
        }

        /// <summary>
        /// Runs the base query with strFilter and an empty third argument, then replaces the
        /// caller's list with a new typed list made by as-casting each base item. An item of
        /// another type becomes a null entry rather than being dropped, and the base return value
        /// is passed back unchanged.
        /// </summary>
        public bool GetRelevantData(ref List<CustomerDataItem> pItemList, string strFilter)
        {
            
            List<DataManagerItemBase> pList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(pList, strFilter, "");

            pItemList = pList.ConvertAll<CustomerDataItem>(delegate (DataManagerItemBase instance)
            {
                return instance as CustomerDataItem;
            });
            return bRet;
        }

        /// <summary>
        /// Walks the schema rows in order and requires each ColumnName to map, ignoring case, to
        /// the enum member whose value equals its position. Example: columns CustomerID then
        /// Password put Password, value 2, at position 1, so the result is false. A name with no
        /// enum member makes Enum.Parse throw ArgumentException instead of returning false, and
        /// because only order is compared, fewer columns in the right order still return true.
        /// </summary>
        public override bool ValidateSchema(System.Data.DataTable tableSchema)
        {
            bool bRet = true;

            int nCount = 0;
            foreach (var col in tableSchema.Rows)
            {
                string strColName = (col as System.Data.DataRow)["ColumnName"].ToString();
                ColumnNames colEnum = (ColumnNames)Enum.Parse(typeof(ColumnNames), strColName, true);
                // A mismatch does not end the loop, so every remaining name is still parsed and
                // can still throw.
                if (nCount != (int)(colEnum))
                {
                    bRet = false;
                }
                nCount++;
            }
            return bRet;
        }
    }

    /// <summary>
    /// Reads the DataCreationMethod table as pairs of Action and Value text.
    /// </summary>
    public class DataCreationMethodRecSet : DatabaseAccess
    {
        private enum ColumnNames
        {
            Action,
            Value
        }

        public void Dispose()
        {
            base.Dispose();
        }

        public override string GetDefaultConnect()
        {
            return @"DSN=PlugFanData;UID=<user>;PWD=<password>";
        }

        public override string GetDefaultSQL()
        {
            return "DataCreationMethod";
        }

        public override DataManagerItemBase CreateDataItem()
        {
            return new DataCreationMethodItem();
        }

        /// <summary>
        /// Both columns are copied as text without parsing.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is DataCreationMethodItem)
            {
                (item as DataCreationMethodItem).m_strAction = row[(int)DataCreationMethodRecSet.ColumnNames.Action].ToString();
                (item as DataCreationMethodItem).m_strValue = row[(int)DataCreationMethodRecSet.ColumnNames.Value].ToString();
            }
        }

        /// <summary>
        /// Same typed wrapper as CustomerDataRecSet.GetRelevantData, with the same as-cast
        /// conversion and unchanged return value.
        /// </summary>
        public bool GetRelevantData(ref List<DataCreationMethodItem> pItemList, string strFilter)
        {
            
            List<DataManagerItemBase> pList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(pList, strFilter, "");

            pItemList = pList.ConvertAll<DataCreationMethodItem>(delegate (DataManagerItemBase instance)
            {
                return instance as DataCreationMethodItem;
            });
            return bRet;
            
        }

        /// <summary>
        /// Same order check as CustomerDataRecSet: each column name must parse to the member whose
        /// value is its position.
        /// </summary>
        public override bool ValidateSchema(System.Data.DataTable tableSchema)
        {
            bool bRet = true;

            int nCount = 0;
            foreach (var col in tableSchema.Rows)
            {
                string strColName = (col as System.Data.DataRow)["ColumnName"].ToString();
                ColumnNames colEnum = (ColumnNames)Enum.Parse(typeof(ColumnNames), strColName, true);
                if (nCount != (int)(colEnum))
                {
                    bRet = false;
                }
                nCount++;
            }
            return bRet;
        }
    }

    /// <summary>
    /// Reads rows of FanID, CustomerID and MotorCode from the DisallowedFanMotors table.
    /// </summary>
    public class DisallowedFanMotorsRecSet : DatabaseAccess
    {
        private enum ColumnNames
        {
            FanID,
            CustomerID,
            MotorCode
        }

        public void Dispose()
        {
            base.Dispose();
        }

        public override string GetDefaultConnect()
        {
            return @"DSN=PlugFanData;UID=<user>;PWD=<password>";
        }

        public override string GetDefaultSQL()
        {
            return "DisallowedFanMotors";
        }

        public override DataManagerItemBase CreateDataItem()
        {
            return new DisallowedFanMotorsItem();
        }

        /// <summary>
        /// FanID and CustomerID go through SharedFunctions.UtilityFunctions.ParseInteger rather
        /// than int.Parse, so that helper decides how a bad cell is handled; MotorCode is kept as
        /// text.
        /// </summary>
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            if (item is DisallowedFanMotorsItem)
            {
                (item as DisallowedFanMotorsItem).m_lFanID = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)DisallowedFanMotorsRecSet.ColumnNames.FanID]);
                (item as DisallowedFanMotorsItem).m_lCustomerID = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)DisallowedFanMotorsRecSet.ColumnNames.CustomerID]);
                (item as DisallowedFanMotorsItem).m_strMotorCode = row[(int)DisallowedFanMotorsRecSet.ColumnNames.MotorCode].ToString();
            }
        }

        /// <summary>
        /// Typed wrapper over the base query, with the same conversion rules as
        /// CustomerDataRecSet.GetRelevantData.
        /// </summary>
        public bool GetRelevantData(ref List<DisallowedFanMotorsItem> pItemList, string strFilter)
        {
            
            List<DataManagerItemBase> pList = new List<DataManagerItemBase>();
            bool bRet = base.GetRelevantData(pList, strFilter, "");

            pItemList = pList.ConvertAll<DisallowedFanMotorsItem>(delegate (DataManagerItemBase instance)
            {
                return instance as DisallowedFanMotorsItem;
            });
            return bRet;
            
        }

        /// <summary>
        /// Same position-by-position column check as the other record sets.
        /// </summary>
        public override bool ValidateSchema(System.Data.DataTable tableSchema)
        {
            bool bRet = true;

            int nCount = 0;
            foreach (var col in tableSchema.Rows)
            {
                string strColName = (col as System.Data.DataRow)["ColumnName"].ToString();
                ColumnNames colEnum = (ColumnNames)Enum.Parse(typeof(ColumnNames), strColName, true);
                if (nCount != (int)(colEnum))
                {
                    bRet = false;
                }
                nCount++;
            }
            return bRet;
        }
    }
}
