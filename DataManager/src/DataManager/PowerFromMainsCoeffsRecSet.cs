/*
 * Reads the power-from-mains coefficients table into PowerFromMainsCoeffsItem objects for
 * DatabaseAccess. There are fifteen columns, fixed in order by ColumnNames, which ValidateSchema
 * checks and PullData reads by ordinal. Each row carries a fan family, a VSD flag, a motor kW
 * range, a pole number kept as text and nine coefficients parsed as floats. The VSD flag is parsed
 * with bool.Parse rather than a shared helper, so it is the one field that fails loudly on
 * unexpected text.
 */
using System.Collections.Generic;
using System.Data;

namespace DataManager
{
    //this class is for retrieving information from ODBC using the "no data mode"
    public class PowerFromMainsCoeffsRecSet : DatabaseAccess
    {

        /// <summary>
        /// Ordinals run from UseAdjustedPower at 0 to CoeffI at 14, and CoeffA to CoeffI occupy 6
        /// to 14. A row therefore needs at least fifteen entries.
        /// </summary>
        private enum ColumnNames
        {
            UseAdjustedPower,
            FanFamily,
            HasVSD,
            MotorKwMin,
            MotorKwMax,
            PoleNumber,
            CoeffA,
            CoeffB,
            CoeffC,
            CoeffD,
            CoeffE,
            CoeffF,
            CoeffG,
            CoeffH,
            CoeffI
        }

        public void Dispose()
        {
            base.Dispose();
        }

        public override string GetDefaultConnect()
        {
            // Return a string object that contains 
            //  connection parameters.

            return "DSN=quavevelFans;UID=appuser;PWD=<password>"; 
        }

        /// <summary>
        /// GetDefaultSQL returns a fixed name that differs from the class name, so the two cannot
        /// be matched by name.
        /// </summary>
        public override string GetDefaultSQL()
        {
            // Return a string object that contains the SQL.

            return "PowerFromMainsCoeffsEx";
        }


        public override DataManagerItemBase CreateDataItem()
        {
            return new PowerFromMainsCoeffsItem();
        }

        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // Items of any other type are skipped with no error.
            if (item is PowerFromMainsCoeffsItem)
            {
                PowerFromMainsCoeffsItem coeffsItem = (PowerFromMainsCoeffsItem)item;
                // UseAdjustedPower is kept as raw text, not converted to a bool.
                coeffsItem.m_strUseAdjustedPower = row[(int)ColumnNames.UseAdjustedPower].ToString();
                coeffsItem.m_strFanFamily = row[(int)ColumnNames.FanFamily].ToString();
                // bool.Parse accepts only "True" or "False", ignoring case and surrounding spaces.
                // Text such as "1" or "yes" throws FormatException, and null throws
                // ArgumentNullException, which stops the mapping of this row.
                coeffsItem.m_bHasVSD = bool.Parse(row[(int)ColumnNames.HasVSD]);
                coeffsItem.m_fMotorKwMin = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.MotorKwMin]);
                coeffsItem.m_fMotorKwMax = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.MotorKwMax]);
                // The pole number is stored as text, unlike the integer pole counts in the other
                // record sets.
                coeffsItem.m_strPoleNumber = row[(int)ColumnNames.PoleNumber].ToString();
                coeffsItem.m_fCoeffA = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.CoeffA]);
                coeffsItem.m_fCoeffB = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.CoeffB]);
                coeffsItem.m_fCoeffC = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.CoeffC]);
                coeffsItem.m_fCoeffD = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.CoeffD]);
                coeffsItem.m_fCoeffE = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.CoeffE]);
                coeffsItem.m_fCoeffF = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.CoeffF]);
                coeffsItem.m_fCoeffG = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.CoeffG]);
                coeffsItem.m_fCoeffH = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.CoeffH]);
                coeffsItem.m_fCoeffI = SharedFunctions.UtilityFunctions.ParseFloat(row[(int)ColumnNames.CoeffI]);
            }
        }

        /// <summary>
        /// Always uses an empty sort. The ref list is replaced by the cast results, and the base
        /// call's flag is returned.
        /// </summary>
        public bool GetRelevantData(ref List<PowerFromMainsCoeffsItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> tempList = new List<DataManagerItemBase>();
            bool valid = base.GetRelevantData(tempList, strFilter, "");
            pItemList = tempList.ConvertAll(instance => (PowerFromMainsCoeffsItem)instance);
            return valid;
        }

        // This function checks the table columns to verfiy that the correct type of table is read.
        public override bool ValidateSchema(DataTable tableSchema)
        {
            bool bValid = true;
            int i = 0;

            foreach (DataRow row in tableSchema.Rows)
            {
                string strName = row["ColumnName"].ToString();
                // Case-insensitive lookup; an unknown column name throws ArgumentException. A
                // known name at the wrong index, such as CoeffA at i 5, marks the schema invalid
                // but the loop continues.
                ColumnNames eName = (ColumnNames)System.Enum.Parse(typeof(ColumnNames), strName, true);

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
