/*
 * Maps rows of the motor performance table onto MotorPerfItem objects by supplying DatabaseAccess
 * with a connection string, a query text, an item factory, a row mapper and a schema check. The
 * private ColumnNames enum fixes the position of every column. ValidateSchema confirms that the
 * table's columns arrive in enum order, and PullData then reads each value by that same ordinal,
 * so the two depend on one shared ordering. GetRelevantData wraps the base lookup and hands back a
 * typed list. The query text lives in an instance field, so a caller can replace the default table
 * name through SetDefaultSQL.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DataManager
{
    //this class is for retrieving motor performance data from ODBC using the "no data mode"
    public class MotorPerfRecSet : DatabaseAccess
    {
        /// <summary>
        /// The query text that GetDefaultSQL returns. It starts as the table name and can be
        /// replaced through SetDefaultSQL.
        /// </summary>
        private string m_strDefaultSQL;

        public MotorPerfRecSet()
        {
            m_strDefaultSQL = "MotorPerformance";
        }

        /// <summary>
        /// Forwards to the base class's Dispose and adds no cleanup of its own.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Builds the same fixed ODBC connection string on every call. Changing the data source or
        /// login means editing this literal and the matching literals in the sibling record set
        /// classes.
        /// </summary>
        public override string GetDefaultConnect()
        {
            // Return a string object that contains 
            //  connection parameters.

            string str = "DSN=quavevelFans;UID=appuser;PWD=<password>";
            return str;
        }

        public override string GetDefaultSQL()
        {
            // Return a string object that contains the SQL.

            return m_strDefaultSQL;
        }

        /// <summary>
        /// The text is not checked, so null or empty is stored as given and returned by
        /// GetDefaultSQL.
        /// </summary>
        public void SetDefaultSQL(string sql)
        {
            m_strDefaultSQL = sql;
        }

        /// <summary>
        /// Returns a new, empty MotorPerfItem. PullData fills only items of this type, so the
        /// factory and the mapper must name the same class.
        /// </summary>
        public override DataManagerItemBase CreateDataItem()
        {
            return new MotorPerfItem();
        }

        /// <summary>
        /// Each member's ordinal is the zero-based column index the code expects. For example,
        /// MotorID is 0, Power1 is 11 and MotorLength is 56, which makes 57 columns in all. Members
        /// must stay in table column order, including columns that PullData does not copy.
        /// Inserting, removing or reordering one shifts every later index and makes ValidateSchema
        /// reject the table.
        /// </summary>
        private enum ColumnNames
        {
            //The Motor ID, used for reference only.
            MotorID,
            // Motor type ID also used for reference.
            MotorTypeID,
            //This is the group of the motor, i.e 2P, 4PY etc...
            MotorTypeGroup,
            //The motor Code. 
            MotorCode,

            //Format type of motor code.
            MotorCodeFormat,
            //Phase and Voltage avilable
            Phase, 
            Voltage,
            MotorSpeedID,

            //Available Poles and Frequency and if it is mounting.
            Poles,
            Frequency,
            Mounting,

            Power1,
            Power2,

            RPM1,
            RPM2,
            Amp1,
            Amp2,
            StartingTorque,
            StartingTorque2,
            MaximumTorque,
            MaximumTorque2,
            ShaftDiameter,
            ShaftHeight,
            IECCode,
            IECCodeFull,
            MotorShaftLength,
            FRadial,
            BearingExponent,
            Weight,
            Efficiency4_4,
            Efficiency3_4,
            Efficiency2_4,
            Efficiency1_4,

            Efficiency2speed4_4,
            Efficiency2speed3_4,
            Efficiency2speed2_4,
            Efficiency2speed1_4,

            OrderCode,
            ManufactureCode,
            MotorCodeSuffix,
            MotorPriceCode,
            MotorText1,
            MotorText2,
            Thermistor,
            ThermistorPricingCode,
            TempSensorAvailable,
            DirectDriveCode,
            MaxMotorRPM,
            CosFii1_100,
            CosFii2_200,
            Material,
            ChangeDate,
            Memo,
            FanMotorCodeSuffix,
            EffClass,
            LubInterval,
            MotorLength
        }
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // An item that is not a MotorPerfItem is left untouched and no error is raised.
            if (item is MotorPerfItem)
            {    
                MotorPerfItem perfItem = (MotorPerfItem)item;

                // Row entries are already strings, so ToString just returns them and text fields
                // take the value as stored. Statement order follows field type, not column order:
                // each value is found by its enum ordinal, such as row[2] for MotorTypeGroup, so
                // these lines can be reordered freely.
                perfItem.m_MotorTypeGroup = row[(int)ColumnNames.MotorTypeGroup].ToString();
                perfItem.m_OrderCode = row[(int)ColumnNames.OrderCode].ToString();
                perfItem.m_ManufactureCode = row[(int)ColumnNames.ManufactureCode].ToString();
                perfItem.m_MotorCodeSuffix = row[(int)ColumnNames.MotorCodeSuffix].ToString();
                perfItem.m_MotorPriceCode = row[(int)ColumnNames.MotorPriceCode].ToString();
                perfItem.m_MotorText1 = row[(int)ColumnNames.MotorText1].ToString();
                perfItem.m_MotorText2 = row[(int)ColumnNames.MotorText2].ToString();

                perfItem.m_MotorCode = row[(int)ColumnNames.MotorCode].ToString();
                perfItem.m_ThermistorPricingCode = row[(int)ColumnNames.ThermistorPricingCode].ToString();
                perfItem.m_DirectDriveCode = row[(int)ColumnNames.DirectDriveCode].ToString();
                perfItem.m_strFanMotorCodeSuffix = row[(int)ColumnNames.FanMotorCodeSuffix].ToString();
                perfItem.m_Mounting = row[(int)ColumnNames.Mounting].ToString();
                perfItem.m_EffClass = row[(int)ColumnNames.EffClass].ToString();
                perfItem.m_IECCode = row[(int)ColumnNames.IECCode].ToString();

                // ID, count and code columns go through ParseInteger, and that helper decides what
                // blank or non-numeric text becomes.
                perfItem.m_nMotorID = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorID]);
                perfItem.m_MaxMotorRPM = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.MaxMotorRPM]);
                perfItem.m_LubInterval = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.LubInterval]);
                perfItem.m_nMotorTypeID = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorTypeID]);
                perfItem.m_MotorCodeFormat = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorCodeFormat]);
                perfItem.m_Phase = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Phase]);
                perfItem.m_Voltage = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Voltage]);
                perfItem.m_MotorSpeedID = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorSpeedID]);
                perfItem.m_Poles = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Poles]);
                perfItem.m_Frequency = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Frequency]);
                perfItem.m_TempSensorAvailable = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.TempSensorAvailable]);
                // MotorLength is the highest index read (56), so a row with fewer than 57 entries
                // makes the list indexer throw ArgumentOutOfRangeException.
                perfItem.m_MotorLength = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorLength]);

                // Power, speed, current, torque, dimension, weight and efficiency columns go
                // through ParseFloat instead.
                perfItem.m_Power1 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Power1]);
                perfItem.m_Power2 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Power2]);
                perfItem.m_RPM1 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.RPM1]);
                perfItem.m_RPM2 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.RPM2]);
                perfItem.m_Amp1 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Amp1]);
                perfItem.m_Amp2 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Amp2]);
                perfItem.m_StartingTorque = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.StartingTorque]);
                perfItem.m_StartingTorque2 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.StartingTorque2]);
                perfItem.m_MaximumTorque = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.MaximumTorque]);
                perfItem.m_MaximumTorque2 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.MaximumTorque2]);
                perfItem.m_ShaftDiameter = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.ShaftDiameter]);
                perfItem.m_ShaftHeight = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.ShaftHeight]);
                perfItem.m_MotorShaftLength = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.MotorShaftLength]);
                perfItem.m_FRadial = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.FRadial]);
                perfItem.m_BearingExponent = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.BearingExponent]);
                perfItem.m_Weight = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Weight]);
                perfItem.m_Efficiency4_4 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Efficiency4_4]);
                perfItem.m_Efficiency3_4 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Efficiency3_4]);
                perfItem.m_Efficiency2_4 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Efficiency2_4]);
                perfItem.m_Efficiency1_4 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Efficiency1_4]);

                perfItem.m_Efficiency2speed4_4 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Efficiency2speed4_4]);
                perfItem.m_Efficiency2speed3_4 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Efficiency2speed3_4]);
                perfItem.m_Efficiency2speed2_4 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Efficiency2speed2_4]);
                perfItem.m_Efficiency2speed1_4 = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.Efficiency2speed1_4]);

                // Thermistor is column 43 but is read last. It is stored as an integer, while
                // ThermistorPricingCode above stays text.
                perfItem.m_Thermistor = SharedFunctions.UtilityFunctions.ParseInteger(row[(int)ColumnNames.Thermistor]);

            }

        }

        /// <summary>
        /// Fetches through the base method into a list of the base item type, then casts each
        /// element to MotorPerfItem. The ref list is replaced by a new list, not appended to. The
        /// returned flag is whatever the base call reports. Filter and sort text pass through
        /// unchanged, and sort defaults to empty.
        /// </summary>
        public bool GetRelevantData(ref List<MotorPerfItem> pItemList, string filter, string strSort = "")
        {
            List<DataManagerItemBase> tempList = new List<DataManagerItemBase>();
            bool valid = base.GetRelevantData(tempList, filter, strSort);
            // ConvertAll casts every element, so any element of another item type would throw
            // InvalidCastException.
            pItemList = tempList.ConvertAll(instance => (MotorPerfItem)instance);
            return valid;
        }

        // This function checks the table columns to verfiy that the correct type of table is read.
        public override bool ValidateSchema(DataTable tableSchema)
        {
            // Starts valid and can only turn false, so a schema with no rows passes.
            bool bValid = true;
            int i = 0;

            foreach (DataRow row in tableSchema.Rows)
            {
                string strName = row["ColumnName"].ToString();
                // Names are matched ignoring case, so "motorid" maps to MotorID. A name that is
                // not in the enum makes Enum.Parse throw ArgumentException rather than return
                // false.
                ColumnNames eName = (ColumnNames)Enum.Parse(typeof(ColumnNames), strName, true);

                // Position is compared with ordinal. If the third column were MotorCode (ordinal
                // 3) instead of MotorTypeGroup, i would be 2 and the schema is rejected. The loop
                // keeps going after a mismatch, so a later unknown name can still throw.
                if (i != (int)eName)
                {
                    bValid = false;
                }
                i += 1;

            }
            return bValid;
        }

    }
}
