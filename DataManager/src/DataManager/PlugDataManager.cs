/*
 * Answers plug-fan lookups from the inherited fanData tables: sound boundary multipliers and
 * corrections, fan classification by wildcard pattern, AHU casing size limits, fan-wall
 * arrangements and the motor group for a fan construction. Initialise first reads configuration
 * rows from m_dataCreationMethodRecSet, which can set the run mode, queries, file creation, file
 * name and path, and then calls the base Initialise. The two sound lookups first map the fan ID
 * through m_FanEquivalentsMap, so fans listed as equivalent share one set of rows. Every lookup
 * walks its list in stored order and, except for the list-building and maximum queries, takes the
 * first row that matches.
 */
using System;
using System.Collections.Generic;
using SharedFunctions;

namespace DataManager
{
    public class PlugDataManager : DataManagerWorker
    {
        public PlugDataManager()
            : base()
        {
        }

        public void Dispose()
        {
            base.Dispose();
        }



        /// <summary>
        /// Does nothing and returns true once Initialised is set. Within the rows, a later row with
        /// the same action overwrites an earlier one. A "DataPath" row replaces the path argument
        /// before the base call, and if the rows cannot be read the base is still called with the
        /// given path.
        /// </summary>
        public override bool Initialise(string strDataPath)
        {
            bool ret = true;
            List<DataCreationMethodItem> loadedMethods = new List<DataCreationMethodItem>();

            try
            {
                if (!Initialised)
                {
                    string strFilter = "";

                    if (m_dataCreationMethodRecSet.GetRelevantData(ref loadedMethods, strFilter))
                    {
                        foreach (var currMethod in loadedMethods)
                        {
                            if (currMethod.m_strAction == "RunMethod")
                            {
                                // Only the exact value "DB" changes LoadFromFile; any other value
                                // leaves it as it was.
                                if (currMethod.m_strValue == "DB")
                                    LoadFromFile = false;
                            }
                            else if (currMethod.m_strAction == "MotorDataQry")
                            {
                                if (!String.IsNullOrEmpty(currMethod.m_strValue))
                                {
                                    MotorDataQuery = currMethod.m_strValue;
                                }
                            }
                            else if (currMethod.m_strAction == "FanDataQry")
                            {
                                if (!String.IsNullOrEmpty(currMethod.m_strValue))
                                {
                                    FanDataQuery = currMethod.m_strValue;
                                }
                            }
                            else if (currMethod.m_strAction == "CreateDataFiles")
                            {
                                if (currMethod.m_strValue == "Yes")
                                    CreateDataFile = true;
                            }
                            else if (currMethod.m_strAction == "DataFileName")
                            {
                                if (!String.IsNullOrEmpty(currMethod.m_strValue))
                                {
                                    DataFileName = currMethod.m_strValue;
                                }
                            }
                            else if (currMethod.m_strAction == "DataPath")
                            {
                                if (!String.IsNullOrEmpty(currMethod.m_strValue))
                                    strDataPath = currMethod.m_strValue;
                            }

                            // Each configuration item is disposed once its values have been read.
                            if (currMethod != null)
                                currMethod.Dispose();
                        }
                    }

                    // The same path is passed as both the DLL path and the data path.
                    ret = base.Initialise(strDataPath, strDataPath, DataFileName);

                    strDataPath = strDataPath + @"\" + DataFileName;
                }
            }
            catch
            {
                // Any exception from reading configuration or from the base Initialise is reported
                // only as false.
                ret = false;
            }


            return ret;
        }

        public override bool Initialise(string strDLLPath, string strDataPath, string strDataFileName)
        {
            return base.Initialise(strDLLPath, strDataPath, strDataFileName);
        }

        /// <summary>
        /// Uses the equivalent fan's ID when one is mapped, otherwise the given ID; for example,
        /// fan 120 mapped to 100 reads fan 100's row. The first matching row fills all five
        /// outputs. With no row they stay unchanged and false is returned.
        /// </summary>
        public bool GetBoundryMultipliers(int lFanID, ref float fLowerBoundryMult, ref float fUpperBoundryMult, ref int nTransition, ref int nLowerBoundrykFactor, ref int nUpperBoundrykFactor)
        {
            bool retVal = false;

            long lActualFanID = 0;
            // A miss sets lActualFanID to 0, so it has to be set back to the requested ID.
            if (fanData.m_FanEquivalentsMap.TryGetValue(lFanID, out lActualFanID) == false)
            {
                lActualFanID = lFanID;
            }

            foreach (var boundaryMult in fanData.m_soundBoundaryMultiplierItemList)
            {
                if (boundaryMult.m_FanID == lActualFanID)
                {
                    fLowerBoundryMult = boundaryMult.m_fLowerBound;
                    fUpperBoundryMult = boundaryMult.m_fUpperBound;
                    nLowerBoundrykFactor = boundaryMult.m_nLowerKFactor;
                    nUpperBoundrykFactor = boundaryMult.m_nUpperKFactor;
                    nTransition = boundaryMult.m_nTransitionRegion;
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Appends a copy of every row for the fan and returns true even when none are found, so
        /// callers check the list's count.
        /// </summary>
        public bool GetBoundarySoundData(ref List<SoundBoundaryCorrectionItem> rBoundrySoundData, int lFanID)
        {
            bool retVal = true;

            long lActualFanID = 0;
            if (fanData.m_FanEquivalentsMap.TryGetValue(lFanID, out lActualFanID) == false)
            {
                lActualFanID = lFanID;
            }

            foreach (var currBoundryCorrection in fanData.m_soundBoundaryCorrectionItemList)
            {
                if (currBoundryCorrection.m_FanID == lActualFanID)
                {
                    SoundBoundaryCorrectionItem currBoundrySound = new SoundBoundaryCorrectionItem();
                    currBoundrySound.CopyFrom(currBoundryCorrection);

                    rBoundrySoundData.Add(currBoundrySound);
                }
            }

            return retVal;
        }

        public bool GetFanClassification(string strFanCode, ref string strTUVClass, ref string strDINClass)
		{
			bool retVal = false;           	

			// Null rows are skipped. An empty pattern matches any fan code, because the loop below
			// never runs.
			foreach( var currClassItem in fanData.m_plugClassificationDataItemList)
			{
                if(currClassItem == null)
					continue;

				bool bCurrMatch = true;

				string strFanType = currClassItem.m_strParameter1;
				// Only the pattern's length is compared, so the pattern works as a prefix. For
				// example, "AB*" matches "ABXYZ". A fan code shorter than the pattern does not match.
				int nLen = strFanType.Length;
				       
				for (int i = 0; i < nLen && bCurrMatch; i++)
				{
					// '*' stands for any single character at its position; every other character
					// must be equal.
					if (i >= strFanCode.Length || (strFanType[i] != strFanCode[i] && strFanType[i] != '*'))
						bCurrMatch = false;
				}

				if( bCurrMatch)
				{
					retVal = true;
					strTUVClass = currClassItem.m_strTUVClassification;
					strDINClass = currClassItem.m_strDINClassification;
					break;
				}
			}

			return retVal;
		}

        /// <summary>
        /// RAL maps to "RAL" and RLT maps to "RLT_FW" or "RLT_SF" depending on bFanWall; any other
        /// method keeps the "RAL" default. Construction, size and method string must all match. The
        /// first such row fills the outputs, otherwise they stay unchanged and false is returned.
        /// </summary>
        public bool GetAHUCasingSizeLimits(int nFanConstruction, _FS_ENUMS.eCONNECTION_METHOD connectionMethod, int nSize, bool bFanWall, float fAhuWidth, float fAhuHeight, ref int minWdth, ref int minHght, ref int warnWdth, ref int warnHght)
        {
            bool retVal = false;

            string strConnectionMethod = "RAL";

            switch (connectionMethod)
            {
                case _FS_ENUMS.eCONNECTION_METHOD.CmRal:
                    strConnectionMethod = "RAL";
                    break;
                case _FS_ENUMS.eCONNECTION_METHOD.CmRlt:
                    if (bFanWall)
                        strConnectionMethod = "RLT_FW";
                    else
                        strConnectionMethod = "RLT_SF";
                    break;
            }

            foreach (var currRec in fanData.m_FanAhuCasingCheckItemList)
            {
                if (currRec.m_FanConstruction != nFanConstruction)
                    continue;

                if (currRec.m_FanSize == nSize)
                { 
                    if (strConnectionMethod == currRec.m_ConnectionMethod)
                    {
                        minWdth = currRec.m_MinWidth;
                        minHght = currRec.m_MinHeight;
                        warnWdth = currRec.m_WarnWidth;
                        warnHght = currRec.m_WarnHeight;
                        retVal = true;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns the fan-wall ("RLT_FW") row with the smallest size for the construction, or null
        /// when there is none. On equal sizes the first row is kept, because the test is strictly
        /// less than.
        /// </summary>
        public FanAhuCasingCheckItem GetMinFanSizeInFanWall(int nFanConstruction)
        {
            FanAhuCasingCheckItem retVal = null;

            int nSize = Int32.MaxValue;

            foreach (var currRec in fanData.m_FanAhuCasingCheckItemList)
            {
                if (currRec.m_FanConstruction != nFanConstruction || currRec.m_ConnectionMethod != "RLT_FW")
                    continue;

                if (currRec.m_FanSize < nSize)
                {
                    nSize = currRec.m_FanSize;
                    retVal = currRec;
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Appends the stored items themselves, not copies, and returns true if at least one has
        /// the requested fan count.
        /// </summary>
        public bool GetArrangementsForFanQuantity(int nFanQuantity, ref List<PlugFanWallArrangementItem> pArrangements)
        {
            bool retVal = false;

            foreach (var currArr in fanData.m_PlugFanWallArrangementItemList)
            {
                if (currArr.m_NumberOfFans == nFanQuantity) 
				{
					pArrangements.Add(currArr);
					retVal = true;
				}
			}

			return retVal;
		}

		/// <summary>
		/// First fan-wall row for this construction and size, or null when none exists.
		/// </summary>
		public FanAhuCasingCheckItem GetFanWallDimension(int nFanSize, int nFanConstruction)
		{
			FanAhuCasingCheckItem retVal = null;

            foreach (var currItem in fanData.m_FanAhuCasingCheckItemList)
			{
                if (currItem.m_FanConstruction != nFanConstruction)
                    continue;

                if (currItem.m_ConnectionMethod != "RLT_FW")
                    continue;

                if (currItem.m_FanSize == nFanSize)
				{
                    retVal = currItem;
					break;
				}
			}

			return retVal;
		}

        /// <summary>
        /// Largest fan count over all arrangements; an empty list gives 0.
        /// </summary>
        public int GetFanWallMaxFanQuantity()
        {
            int retVal = 0;

            foreach (var currItem in fanData.m_PlugFanWallArrangementItemList)
            {
                if (currItem.m_NumberOfFans > retVal)
                        retVal = currItem.m_NumberOfFans;
            }
            return retVal;
        }
        
        /// <summary>
        /// Constructions not named in any of the three groups give MgUndefined.
        /// </summary>
        public MOTOR_GROUP GetMotorGroup(_FS_ENUMS.eFAN_CONSTRUCTION nFanConstruction)
        {
            MOTOR_GROUP nMotorGroup = MOTOR_GROUP.MgUndefined;

            if (nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz
                || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded
                || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcGmebHorzPmFc
                || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcGmebHorzPmIm)
            {
                nMotorGroup = MOTOR_GROUP.MgPmMotor;
            }
            else if
            (nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorzEc
               || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcVertEc
               || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcGmebHorzEc
               || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcGmebFloorEc
              )
            {
                nMotorGroup = MOTOR_GROUP.MgEcMotor;
            }
            else if
            (nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz
               || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcVert
               || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcGmebHorz
               || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcGmebVert
               || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHighPressureHorz
               || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcGpmbHighPress
              )
            {
                nMotorGroup = MOTOR_GROUP.MgAcMotor;
            }


            return nMotorGroup;
        }

    }

    /// <summary>
    /// One row of boundary sound correction data for a fan: an RPM range and eight octave values,
    /// keyed by fan ID, sound path, arrangement and boundary type.
    /// </summary>
    public class SoundBoundaryCorrectionItem : DataManagerItemBase
    {
        public int m_FanID;
        public string m_strSoundPath;
        public string m_strArrangement;
        public string m_strBoundryType;
        public int m_MinRPM;
        public int m_MaxRPM;
        public float m_Octave1;
        public float m_Octave2;
        public float m_Octave3;
        public float m_Octave4;
        public float m_Octave5;
        public float m_Octave6;
        public float m_Octave7;
        public float m_Octave8;

        /// <summary>
        /// Declared with new, so it runs only when called through this type; a call through a
        /// DataManagerItemBase reference reaches the base method.
        /// </summary>
        public new void Dispose()
        {

        }

        /// <summary>
        /// Copies all fourteen fields one by one; GetBoundarySoundData uses it to give callers
        /// their own items.
        /// </summary>
        public void CopyFrom(SoundBoundaryCorrectionItem rhs)
        {
            m_FanID = rhs.m_FanID;
            m_strSoundPath = rhs.m_strSoundPath;
            m_strArrangement = rhs.m_strArrangement;
            m_strBoundryType = rhs.m_strBoundryType;
            m_MinRPM = rhs.m_MinRPM;
            m_MaxRPM = rhs.m_MaxRPM;
            m_Octave1 = rhs.m_Octave1;
            m_Octave2 = rhs.m_Octave2;
            m_Octave3 = rhs.m_Octave3;
            m_Octave4 = rhs.m_Octave4;
            m_Octave5 = rhs.m_Octave5;
            m_Octave6 = rhs.m_Octave6;
            m_Octave7 = rhs.m_Octave7;
            m_Octave8 = rhs.m_Octave8;
        }
    }
}
