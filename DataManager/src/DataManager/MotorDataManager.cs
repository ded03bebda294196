/*
 * Keeps a motor catalogue (performance rows, availability rows, customer rows and custom motors)
 * in one MotorData object and answers filtered queries over it. Initialise sets the data path,
 * file name and an empty MotorData once; CreateMotorData fills that object from three record sets
 * and writes it to disk, while LoadPersistentData reads the same file back as gzip-compressed
 * UTF-8 JSON. GetMotorPerfData then filters the performance rows with a name/value parameter set
 * and copies each match into the caller's list. Each match is also gated by an access check that
 * turns a password into a customer ID and looks it up in the availability rows. DataPath,
 * DataFileName and LoadedMotorData are only set by Initialise, so it has to run before the other
 * calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using SharedFunctions;
using System.IO.Compression;
using _FS_ENUMS;

namespace DataManager
{
    public class MotorDataManager
    {
        #region Attributes
        /// <summary>
        /// Replaced as a whole by LoadPersistentData; every query and AddCustomMotors reads or
        /// writes through this one object.
        /// </summary>
        protected MotorData LoadedMotorData;
        /// <summary>
        /// Set on the first Initialise call, so later calls keep the first path and data object.
        /// </summary>
        protected bool Initialised;
        protected bool DataLoaded;
        protected string DataFileName;
        protected string DataPath;
        /// <summary>
        /// Becomes true only after a file has loaded; until then GetMotorPerfData returns nothing
        /// for the standard list.
        /// </summary>
        private bool m_bMotorDataLoaded;

        private MotorPerfRecSet m_motorPerfRecSet = new MotorPerfRecSet();
        private MotorAvailabilityRecSet m_motorAvailabilityRecSet = new MotorAvailabilityRecSet();
        private CustomerDataRecSet m_customerDataRecSet = new CustomerDataRecSet();

        #endregion Attributes

        /// <summary>
        /// Full paths already loaded successfully; a repeat LoadPersistentData for the same path
        /// skips the read and returns ErrOk.
        /// </summary>
        private HashSet<string> m_loadedFilePaths = new HashSet<string>();

        public MotorDataManager()
        {
            m_bMotorDataLoaded = false;
        }

        #region Initialisation
    
        /// <summary>
        /// Always returns true. Only the first call does anything; later calls leave DataPath and
        /// the loaded data as they were.
        /// </summary>
        public bool Initialise(string strDataPath)
        {
            bool ret = true;

            if (!Initialised)
            {
                Initialised = true;

                DataFileName = "PlugMotorData.djs";
                DataPath = strDataPath;

                LoadedMotorData = new MotorData();
            }
            return ret;
        }

        /// <summary>
        /// Create Motor Data
        /// </summary>
        public void CreateMotorData()
        {
            // Set filter string to nothing to get all data
            string strFilter = "";

            // Each list is filled by ref inside LoadedMotorData, so this throws if Initialise has
            // not created that object yet.
            m_motorPerfRecSet.GetRelevantData(ref LoadedMotorData.m_MotorPerfItemList, strFilter, "Power1");

            m_motorAvailabilityRecSet.GetRelevantData(ref LoadedMotorData.m_MotorAvailabilityItemList, strFilter);

            m_customerDataRecSet.GetRelevantData(ref LoadedMotorData.m_customerDataItemList, strFilter);

            // Same path that LoadPersistentData builds, so the file written below is the one
            // loaded later.
            string strFilePath = Path.Combine(DataPath, DataFileName);


            // For Debug create a test file
            string xmlFilePath = Path.Combine(DataPath, "mtors.xml");
            XMLUtility DataBuilder = new XMLUtility();
            // Writes the first motor row, when there is one.
            if (LoadedMotorData.m_MotorPerfItemList.Count > 0)
                DataBuilder.SerializeObjectAsXML<MotorPerfItem>(LoadedMotorData.m_MotorPerfItemList[0], xmlFilePath);


            // The whole MotorData object is written, custom motor list included, so a later load
            // replaces every list at once.
            JsonObjectBuilder.ZipToFile<MotorData>(strFilePath, LoadedMotorData);
        }

        /// <summary>
        /// Returns ErrOk when the file loads now or was already loaded. Any exception while
        /// opening, decompressing or parsing gives ErrUnableToOpenDataFile and keeps the previous
        /// LoadedMotorData.
        /// </summary>
        public eFS_ERROR LoadPersistentData(string fileName)
        {
            string strFilePath = Path.Combine(DataPath, this.DataFileName);
            eFS_ERROR retVal = eFS_ERROR.ErrOk;

            if (!m_loadedFilePaths.Contains(strFilePath))
            {
                try
                {
                    // The assignment happens only after deserialization succeeds, so a failed read
                    // leaves the old data in place.
                    this.LoadedMotorData = UnzipFromFileMotorData(strFilePath);

                    m_bMotorDataLoaded = true;

                    // Recorded only on success, so a failed path is tried again on the next call.
                    m_loadedFilePaths.Add(strFilePath);
                }
                catch
                {
                    retVal = eFS_ERROR.ErrUnableToOpenDataFile;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the whole compressed file into memory first, then decodes the bytes as UTF-8 and
        /// deserializes them as JSON.
        /// </summary>
        private MotorData UnzipFromFileMotorData(string fileName)
        {
            using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                using (var ms = new MemoryStream())
                {
                    using (var zip = new GZipStream(file, CompressionMode.Decompress))
                    {
                        CopyTo(zip, ms);
                    }

                    // The memory stream is separate from the gzip stream, so its bytes are still
                    // readable after the inner using block ends.
                    return JsonConvert.DeserializeObject<MotorData>(Encoding.UTF8.GetString(ms.ToArray()));
                }
            }
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0; only cnt bytes are written because the
        /// last read can be shorter than the buffer.
        /// </summary>
        private void CopyTo(Stream src, Stream dest)
        {
            byte[] bytes = new byte[4096];

            int cnt;

            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }

        /// <summary>
        /// Appends copies of matching rows to motorList and always returns 0, so callers have to
        /// check the list itself. useCustomMotors switches to the custom list and skips the
        /// loaded-file check. A null motorList gives no work at all.
        /// </summary>
        public int GetMotorPerfData(Dictionary<string, string> motorParams, List<MotorPerfItem> motorList, bool useCustomMotors = false)
        {

            List<MotorPerfItem> motorPerfItemList = LoadedMotorData.m_MotorPerfItemList;
            if (useCustomMotors == true)
            {
                motorPerfItemList = LoadedMotorData.m_CustomMotorPerfItemList;
            }

            if ((m_bMotorDataLoaded == true || useCustomMotors == true) && motorList != null)
            {
                string strUserAppMtrType = "";
                string strMotorID = "";
                string strMotorCodeFilter = "";  // From wizard - string to filter available motors
                string strMotorCodeSuffixFilter = "";
                string strPolesFilter = "";
                string strPasswordFilter = "";
                // Keys are compared case-sensitively and unknown keys are ignored. A missing key
                // leaves its filter empty, and an empty filter puts no limit on that field.
                foreach (KeyValuePair<string, string> entry in motorParams)
                {
                    string strName = entry.Key;

                    if (strName == "MotorID")
                        strMotorID = entry.Value;

                    if (strName == "MotorTypeID")
                        strUserAppMtrType = entry.Value;

                    if (strName == "MotorCode")
                        strMotorCodeFilter = entry.Value;

                    if (strName == "MotorCodeSuffix")
                        strMotorCodeSuffixFilter = entry.Value;

                    if (strName == "Poles")
                        strPolesFilter = entry.Value;

                    if (strName == "Password")
                        strPasswordFilter = entry.Value;
                }

                //  Parse data
                int lUserAppMtrType = SharedFunctions.UtilityFunctions.ParseInteger(strUserAppMtrType);

                //  Check user has access to this motor type (Derived from password)
                bool bAccessMotorType = CheckPasswordForMotor(strPasswordFilter, lUserAppMtrType);

                int lPolesFilter = SharedFunctions.UtilityFunctions.ParseInteger(strPolesFilter);


                // Go through list of db items
                foreach (MotorPerfItem motorPerfItem in motorPerfItemList)
                {
                    // With a MotorID the motor code must match exactly and access is checked
                    // against each row's own type. Without one, the code goes through
                    // DoesMotorCodeMatch and access uses the single check above.
                    if (string.IsNullOrEmpty(strMotorID) == false)
                    {
                        if (motorPerfItem.m_nMotorID == SharedFunctions.UtilityFunctions.ParseInteger(strMotorID)
                            && (motorPerfItem.m_MotorCode == strMotorCodeFilter || String.IsNullOrEmpty(strMotorCodeFilter))
                            && (motorPerfItem.m_Poles == lPolesFilter || String.IsNullOrEmpty(strPolesFilter))
                            && (motorPerfItem.m_MotorCodeSuffix == strMotorCodeSuffixFilter || String.IsNullOrEmpty(strMotorCodeSuffixFilter))
                            && (motorPerfItem.m_nMotorTypeID == lUserAppMtrType || String.IsNullOrEmpty(strUserAppMtrType))
                            && CheckPasswordForMotor(strPasswordFilter, motorPerfItem.m_nMotorTypeID)
                            )
                        {
                            // The caller gets a new item filled by CopyFrom, not the stored row.
                            MotorPerfItem currMotorPerfItem = new MotorPerfItem();
                            currMotorPerfItem.CopyFrom(motorPerfItem);
                            motorList.Add(currMotorPerfItem);
                        }
                    }
                    else
                    {
                        // strMotorID is empty in this branch, so the first clause always passes
                        // through IsNullOrEmpty.
                        if ((motorPerfItem.m_nMotorID == SharedFunctions.UtilityFunctions.ParseInteger(strMotorID) || String.IsNullOrEmpty(strMotorID))
                            && (DoesMotorCodeMatch(motorPerfItem, strMotorCodeFilter) || String.IsNullOrEmpty(strMotorCodeFilter))
                            && (motorPerfItem.m_Poles == lPolesFilter || String.IsNullOrEmpty(strPolesFilter))
                            && (motorPerfItem.m_MotorCodeSuffix == strMotorCodeSuffixFilter || String.IsNullOrEmpty(strMotorCodeSuffixFilter))
                            && (motorPerfItem.m_nMotorTypeID == lUserAppMtrType || String.IsNullOrEmpty(strUserAppMtrType))
                            && bAccessMotorType
                            )
                        {
                            MotorPerfItem currMotorPerfItem = new MotorPerfItem();
                            currMotorPerfItem.CopyFrom(motorPerfItem);
                            motorList.Add(currMotorPerfItem);
                        }
                    }

                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the stored list itself, so changes the caller makes to it change the loaded
        /// data.
        /// </summary>
        public List<MotorPerfItem> GetLoadedMotorData(bool useCustomMotors = false)
        {
            if(useCustomMotors == true)
            {
                return LoadedMotorData.m_CustomMotorPerfItemList;
            }
            return LoadedMotorData.m_MotorPerfItemList;
        }

        /// <summary>
        /// This function searches to see if the getting access to a particular password gets access to a specific MotorID
        /// </summary>
        private bool CheckPasswordForMotor(string strPassword, int lMotorTypeID)
        {
            bool retVal = CheckMotorTypeIsValid(strPassword, lMotorTypeID);




            return retVal;
        }

        /// <summary>
        /// Checks in order: an empty request matches, then an exact match, then rules for the row's
        /// code format. The Substring calls throw when a code is shorter than the fixed offsets (12
        /// or 14 characters).
        /// </summary>
        private bool DoesMotorCodeMatch(MotorPerfItem motorPerfItem, string strMotorCode)
        {
            if (String.IsNullOrEmpty(strMotorCode))
            {
                return true;
            }
            else if (motorPerfItem.m_MotorCode == strMotorCode)
            {
                return true;  // Simple direct match
            }
            else if (motorPerfItem.m_MotorCodeFormat == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_STEC_EC)
            {
                if (motorPerfItem.m_MotorCode.Substring(0, 12) == strMotorCode.Substring(0, 12))
                    return true; // Prefix match because we cannot rely upon the die setting on the ecid7:marathon fans
            }
            else if (motorPerfItem.m_MotorCodeFormat == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_APAL)
            {
                // strMotorCode is overwritten here, so for MCF_APAL the thermistor check further
                // down compares codes that already have 'c' at index 13.
                strMotorCode = strMotorCode.Substring(0, 13) + "c" + strMotorCode.Substring(14);

                string strMtrCode = motorPerfItem.m_MotorCode;

                strMtrCode = strMtrCode.Substring(0, 13) + "c" + strMtrCode.Substring(14);

                if (strMtrCode == strMotorCode)
                {
                    return true;
                }
            }

            // A separate if, not part of the chain above, so for MCF_APAL the thermistor block
            // below still runs after a failed compare.
            if (motorPerfItem.m_MotorCodeFormat == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_HP_PLUG)
            {
                if (motorPerfItem.m_MotorCode.Substring(0, 12) == strMotorCode.Substring(0, 12))
                    return true; // Prefix match because we cannot rely upon the die setting on the ecid7:marathon fans
            }

            if (motorPerfItem.m_MotorCodeFormat == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_APAL || motorPerfItem.m_MotorCodeFormat == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_APAT)
            {
                // The sensor digit's index is counted from the end of the requested code: length
                // minus 4 for MCF_APAT, minus 3 for MCF_APAL. For a 20-character code that is 16
                // or 17, and the row code is masked at that same index.
                int nLen = strMotorCode.Length;
                int nThermistorIdx = nLen - 4;

                if (motorPerfItem.m_MotorCodeFormat == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_APAL)
                {
                    nThermistorIdx = nLen - 3;
                }

                bool bHasThermistor = motorPerfItem.m_Thermistor == 2;
                bool bHasThermoContact = motorPerfItem.m_Thermistor == 1;


                bool bThermistorAvailable = motorPerfItem.m_TempSensorAvailable == 2 || motorPerfItem.m_TempSensorAvailable == 3;
                bool bThermoContactAvailable = motorPerfItem.m_TempSensorAvailable == 1 || motorPerfItem.m_TempSensorAvailable == 3;

                // With the sensor character set to 'a' in both codes, the two codes can differ
                // only in that one position and still match.
                string strMaskedCode = strMotorCode;// to ignore characters
                strMaskedCode = strMaskedCode.Remove(nThermistorIdx, 1).Insert(nThermistorIdx, "a");

                string strMaskedRowCode = motorPerfItem.m_MotorCode;
                strMaskedRowCode = strMaskedRowCode.Remove(nThermistorIdx, 1).Insert(nThermistorIdx, "a");

                // A requested '2' needs a fitted thermistor (m_Thermistor 2) or one offered
                // (availability 2 or 3); a requested '1' needs a thermo contact (1) or
                // availability 1 or 3.
                if ((bHasThermistor || bThermistorAvailable) && strMotorCode[nThermistorIdx] == '2' && strMaskedCode == strMaskedRowCode)
                {
                    return true;
                }
                else if ((bHasThermoContact || bThermoContactAvailable) && strMotorCode[nThermistorIdx] == '1' && strMaskedCode == strMaskedRowCode)
                {
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// The first customer row whose password equals the given one wins. With no match the ref
        /// outputs keep the caller's values and false is returned.
        /// </summary>
        private bool GetCustomerCodeAndIDFromPassword(string strPassword, ref int nCustomerID, ref string strCustomerCode, ref string strCustomerModelCode)
        {
            bool bRetVal = false;

            foreach (var currMotorPerf in LoadedMotorData.m_customerDataItemList)
            {
                if (currMotorPerf.m_strPassword == strPassword)
                {
                    bRetVal = true;
                    strCustomerCode = currMotorPerf.m_strOEMCustomer;
                    nCustomerID = currMotorPerf.m_nCustomerID;
                    strCustomerModelCode = currMotorPerf.m_strCustomerModelCode;

                    break;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Type 0 is open to everyone. Otherwise the password gives a customer ID, and access needs
        /// an availability row with the same manufacturer ID and a CustomerID that parses to that
        /// customer. For example, customer 12 asking for type 3 needs a row (3, "12"). ID 999
        /// passes on the first row, but an empty availability list still denies.
        /// </summary>
        private bool CheckMotorTypeIsValid(string strPassword, int nMotorID)
        {
            bool retVal = false;

            int nCustomerID = -1;
            string strCustomerCode = "";
            string strCustomerModelCode = "";

            if (nMotorID == 0)
            {
                return true; // 0 motor type is all users
            }

            // The return value is ignored; an unknown password leaves nCustomerID at -1, so only a
            // row whose CustomerID parses to -1 would grant access.
            GetCustomerCodeAndIDFromPassword(strPassword, ref nCustomerID, ref strCustomerCode, ref strCustomerModelCode);

            foreach (var currMotorPerf in LoadedMotorData.m_MotorAvailabilityItemList)
            {
                if (nCustomerID == 999 || // for any infrastructure models to be configured to all
                    (currMotorPerf.m_MotorManufacturerID == nMotorID
                    && nCustomerID == SharedFunctions.UtilityFunctions.ParseInteger(currMotorPerf.m_CustomerID)))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
        #endregion Initialisation

        /// <summary>
        /// Loads the file named by DataFileName under DataPath.
        /// </summary>
        public eFS_ERROR LoadPersistentData()
        {
           return LoadPersistentData(DataFileName);
        }

        /// <summary>
        /// Replaces the custom list on every call instead of appending to it, and needs
        /// LoadedMotorData to exist. Always returns ErrOk.
        /// </summary>
        internal eFS_ERROR AddCustomMotors(CustomMotorData customMotors)
        {
            LoadedMotorData.m_CustomMotorPerfItemList = new List<MotorPerfItem>();

            foreach (CustomMotorPerfItem customMotor in customMotors.MotorPerfItem)
            {
                LoadedMotorData.m_CustomMotorPerfItemList.Add(new MotorPerfItem(customMotor));
            }

            return eFS_ERROR.ErrOk;
        }
    }
}
