/*
 * Maps rows of the MotorPowerVoltageCoeffs source into ECoEffsItem objects, each holding a fan ID,
 * frequency, motor power, pole count, six power coefficients and four voltage coefficients. It
 * plugs into DatabaseAccess by supplying a connection string, the source name, an item factory, a
 * row reader and a schema check. The private enum ties each column to the index that both the
 * reader and the check use. Callers use GetRelevantData to receive typed items once the base class
 * has filled its own list.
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
	public class ECoEffsRecSet : DatabaseAccess
    {
        // Column indexing for the DataTable in use
        private enum ColumnNames
        {
            /// <summary>
            /// Each enum value is a zero-based column position: FanID is 0 and VoltageCoeffD is 13,
            /// so the source must return these fourteen columns in exactly this order, and
            /// inserting a member shifts every later index.
            /// </summary>
            FanID,
            Frequency,
            Power,
            Poles,
            PowerCoeffA,
            PowerCoeffB,
            PowerCoeffC,
            PowerCoeffD,
            PowerCoeffE,
            PowerCoeffF,
            VoltageCoeffA,
            VoltageCoeffB,
            VoltageCoeffC,
            VoltageCoeffD,
        }

        /// <summary>
        /// Declared without override, so it hides rather than overrides a base Dispose; its only
        /// work is to forward to the base implementation.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
        }

        public override string GetDefaultConnect()
        {
            // The same connection string is repeated in each of these record sets, so a change to
            // it has to be made in all of them.
            return "DSN=exampleFans;UID=<user>;PWD=<password>";
        }

        public override string GetDefaultSQL()
        {
            // A bare source name is returned here rather than a full SELECT statement.
            return "MotorPowerVoltageCoeffs";
        }

        // For Creation of each derived item
        public override DataManagerItemBase CreateDataItem()
        {
            return new ECoEffsItem();
        }

        // Reading of Specific data to derived item
        public override void PullData(DataManagerItemBase item, List<string> row)
        {
            // An item of any other type is left untouched and no error is raised. Fields are read
            // by enum position, so a row with fewer than fourteen entries throws on the first
            // index it lacks.
            if (item is ECoEffsItem)
            {
                ((ECoEffsItem)item).m_nFanID	= UtilityFunctions.ParseInteger(row[(int)ColumnNames.FanID]);
                ((ECoEffsItem)item).m_nFreq = UtilityFunctions.ParseInteger(row[(int)ColumnNames.Frequency]);
                ((ECoEffsItem)item).m_fMotorkW = UtilityFunctions.ParseFloat(row[(int)ColumnNames.Power]);
                ((ECoEffsItem)item).m_poles = UtilityFunctions.ParseInteger(row[(int)ColumnNames.Poles]);
                ((ECoEffsItem)item).m_fPowerCoeffA = UtilityFunctions.ParseFloat(row[(int)ColumnNames.PowerCoeffA]);
                ((ECoEffsItem)item).m_fPowerCoeffB = UtilityFunctions.ParseFloat(row[(int)ColumnNames.PowerCoeffB]);
                ((ECoEffsItem)item).m_fPowerCoeffC = UtilityFunctions.ParseFloat(row[(int)ColumnNames.PowerCoeffC]);
                ((ECoEffsItem)item).m_fPowerCoeffD = UtilityFunctions.ParseFloat(row[(int)ColumnNames.PowerCoeffD]);
                ((ECoEffsItem)item).m_fPowerCoeffE = UtilityFunctions.ParseFloat(row[(int)ColumnNames.PowerCoeffE]);
                ((ECoEffsItem)item).m_fPowerCoeffF = UtilityFunctions.ParseFloat(row[(int)ColumnNames.PowerCoeffF]);
                ((ECoEffsItem)item).m_fVoltageCoeffA = UtilityFunctions.ParseFloat(row[(int)ColumnNames.VoltageCoeffA]);
                ((ECoEffsItem)item).m_fVoltageCoeffB = UtilityFunctions.ParseFloat(row[(int)ColumnNames.VoltageCoeffB]);
                ((ECoEffsItem)item).m_fVoltageCoeffC = UtilityFunctions.ParseFloat(row[(int)ColumnNames.VoltageCoeffC]);
                ((ECoEffsItem)item).m_fVoltageCoeffD = UtilityFunctions.ParseFloat(row[(int)ColumnNames.VoltageCoeffD]);
            }
        }

        public bool GetRelevantData(ref List<ECoEffsItem> pItemList, string strFilter)
        {
            List<DataManagerItemBase> list = new List<DataManagerItemBase>();

            bool bret = base.GetRelevantData(list, strFilter, "");

            // Each base item is cast back to ECoEffsItem, and an element of another type throws
            // InvalidCastException. The caller's list reference is replaced whatever bret holds,
            // so anything it referred to before is dropped.
            pItemList = list.ConvertAll<ECoEffsItem>(instance => (ECoEffsItem)instance);

            return bret;
        }

        public override bool ValidateSchema(DataTable tableSchema)
        {
            bool retval = true;
            int column           = 0;
            foreach (DataRow schemaRow in tableSchema.Rows)
            {
                // This should deal with the column name string format
                string name = schemaRow["ColumnName"].ToString();

#pragma warning disable 168
                // Enum.Parse ignores case and throws ArgumentException for a name that is not a
                // member, so an unexpected column ends validation with an exception instead of a
                // false result.
                ColumnNames cIndx = (ColumnNames)Enum.Parse(typeof(ColumnNames), name, true);
#pragma warning restore 168

                // Check enum and schema index are the same (only required when introduced but who knows?)
                if (column != (int)cIndx)
                {
                    // A misplaced column only clears the flag, and the loop goes on parsing the
                    // remaining names. Example: if Poles arrives at position 2, it parses to 3,
                    // and 2 != 3 gives false.
                    retval = false;
                }
                column++;
            }
            // A schema with fewer columns than the enum still returns true as long as the columns
            // present keep their positions.
            return retval;
        }
    }
}

#endregion
