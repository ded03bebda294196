/*
 * Maps rows of PlugFanMotorLink into FanMotorLinkDataItem objects that tie a fan motor code to its
 * fan code, motor code, manufacturer, construction, size and rated figures. The enum fixes twenty
 * column positions. PullData reads most of those columns by position into string, integer and
 * float fields, and ValidateSchema checks that the returned names keep that order. The base
 * DatabaseAccess creates one item per row through CreateDataItem and fills it through PullData,
 * and GetRelevantData returns the results as a typed list.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

using SharedFunctions;

#endregion

#region DataAccess

namespace DataManager
{
	public class FanMotorLinkDataRecSet : DatabaseAccess
    {
        // Column indexing for the DataTable in use
        private enum ColumnNames
        {
            /// <summary>
            /// Twenty columns run from CustomerID at 0 to DIN at 19. DBMotorCode and DIN hold
            /// positions 5 and 19, which ValidateSchema checks; removing DBMotorCode would shift
            /// every later index down by one.
            /// </summary>
            CustomerID,
            FanMotorCode,
            FanCode,
            MotorCode,
            Control,
            DBMotorCode,
            MotorManufacturer,
            FanConstruction,
            Size,
            MaxNeta,
            FMEG,
            Airflow,
            Pressure,
            Power,
            RPM,
            InstallationCategory,
            EfficiencyCategory,
            VSD,
            TUVClassification,
            DIN
        }

        public void Dispose()
        {
            base.Dispose();
        }

        public override string GetDefaultConnect()
        {
            // The same connection string as in the other record sets, so all copies have to change
            // together.
            return "DSN=exampleFans;UID=<user>;PWD=<password>";
        }

        public override string GetDefaultSQL()
        {
            return "PlugFanMotorLink";
        }

        // For Creation of each derived item
        public override DataManagerItemBase CreateDataItem()
        {
            // Returns a fresh FanMotorLinkDataItem on each call; PullData only fills this type.
            return new FanMotorLinkDataItem();
        }

        // Reading of Specific data to derived item
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // Codes, installation category and TUV classification are kept as text. Efficiency
            // category, VSD, customer ID, manufacturer, control, construction, size, FMEG and RPM
            // go through ParseInteger. MaxNeta, airflow, pressure and power go through ParseFloat.
            // The reads jump around the row, but each uses its enum index; the highest index read
            // is TUVClassification at 18, so a row needs at least nineteen entries.
            if (item is FanMotorLinkDataItem)
            {
                ((FanMotorLinkDataItem)item).m_strFanMotorCode = row[(int)ColumnNames.FanMotorCode].ToString();
                ((FanMotorLinkDataItem)item).m_strFanCode = row[(int)ColumnNames.FanCode].ToString();
                ((FanMotorLinkDataItem)item).m_strMotorCode = row[(int)ColumnNames.MotorCode].ToString();
                ((FanMotorLinkDataItem)item).m_strInstallationCategory = row[(int)ColumnNames.InstallationCategory].ToString();
                ((FanMotorLinkDataItem)item).m_strTUVClassification = row[(int)ColumnNames.TUVClassification].ToString();
                ((FanMotorLinkDataItem)item).m_nEfficiencyCategory = UtilityFunctions.ParseInteger(row[(int)ColumnNames.EfficiencyCategory]);
                ((FanMotorLinkDataItem)item).m_nVSD = UtilityFunctions.ParseInteger(row[(int)ColumnNames.VSD]);
                ((FanMotorLinkDataItem)item).m_nCustomerID = UtilityFunctions.ParseInteger(row[(int)ColumnNames.CustomerID]);
                ((FanMotorLinkDataItem)item).m_nMotorManufacturer = UtilityFunctions.ParseInteger(row[(int)ColumnNames.MotorManufacturer]);
                ((FanMotorLinkDataItem)item).m_nControl = UtilityFunctions.ParseInteger(row[(int)ColumnNames.Control]);
                ((FanMotorLinkDataItem)item).m_nFanConstruction = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanConstruction]);
                ((FanMotorLinkDataItem)item).m_nSize = UtilityFunctions.ParseInteger(row[(int)ColumnNames.Size]);
                ((FanMotorLinkDataItem)item).m_nFMEG = UtilityFunctions.ParseInteger(row[(int)ColumnNames.FMEG]);
                ((FanMotorLinkDataItem)item).m_nRPM = UtilityFunctions.ParseInteger(row[(int)ColumnNames.RPM]);
                ((FanMotorLinkDataItem)item).m_fMaxNeta = UtilityFunctions.ParseFloat(row[(int)ColumnNames.MaxNeta]);
                ((FanMotorLinkDataItem)item).m_fAirflow = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Airflow]);
                ((FanMotorLinkDataItem)item).m_fPressure = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Pressure]);
                ((FanMotorLinkDataItem)item).m_fPower = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Power]);
            }
        }

        public bool GetRelevantData(ref List<FanMotorLinkDataItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> list = new List<DataManagerItemBase>();

            bool bret = base.GetRelevantData(list, strFilter, "");

            // The cast throws if the base list holds an element of another type, and the ref list
            // is reassigned even when the base call returns false.
            pItemList = list.ConvertAll<FanMotorLinkDataItem>(instance => (FanMotorLinkDataItem)instance);

            return bret;
        }

        public override bool ValidateSchema(DataTable tableSchema)
        {
            bool retval = true;
            int column = 0;
            foreach (DataRow schemaRow in tableSchema.Rows)
            {
                // This should deal with the column name string format
                string name = schemaRow["ColumnName"].ToString();

#pragma warning disable 168
                // Example: RPM reported at position 14 parses to 14 and passes, but if Power and
                // RPM were swapped, position 13 would parse to 14 and fail.
                ColumnNames cIndx = (ColumnNames)Enum.Parse(typeof(ColumnNames), name, true);
#pragma warning restore 168

                // Check enum and schema index are the same (only required when introduced but who knows?)
                if (column != (int)cIndx)
                {
                    // A mismatch only clears the flag, so the remaining names are still parsed,
                    // and an unrecognised one still throws.
                    retval = false;
                }
                column++;
            }
            // True only when every column present matched its enum position; a shorter schema
            // whose columns are all in place also returns true.
            return retval;
        }
    }
}

#endregion
