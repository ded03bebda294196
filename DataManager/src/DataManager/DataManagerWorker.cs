/*
 * Holds one fan engine data set and answers the lookups that fan and motor selection make against
 * it. CreateDataFiles pulls every recordset into a FanEngineData object and writes it as
 * gzip-compressed JSON; LoadPersistentData reads that file back through
 * UnzipFromFileFanEngineData. Initialise has to run first so that DataPath and DataFileName point
 * at the file. Motor performance rows live in a MotorDataManager, which is initialised, created
 * and loaded alongside the fan data and then queried with dictionaries of criteria. The query
 * methods walk the lists inside fanData and match on IDs and codes, where "*", -1 or 0 usually
 * acts as a wildcard, and many of them translate a fan ID through an equivalents map first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using _FS_ENUMS;
using System.IO;
using SharedFunctions;
using System.IO.Compression;
using Newtonsoft.Json;
using TalveNia.MotorSelect;

namespace DataManager
{
    /// <summary>
    /// A single instance owns the loaded data. Every lookup reads the shared fanData lists, so
    /// calls made before the data is loaded or created see only what a fresh FanEngineData holds.
    /// </summary>
    public class DataManagerWorker
    {
        /// <summary>
        /// The whole fan data set. LoadPersistentData replaces it with the deserialised file, and
        /// CreateDataFiles fills its lists in place before writing it out. Some getters hand back
        /// its rows directly rather than copies, so changes made by callers reach this shared data.
        /// </summary>
        protected FanEngineData fanData;

        /// <summary>
        /// Default name of the compressed data file. The three-argument Initialise replaces it, and
        /// Initialise(string) can take a different name from a DataFileName row.
        /// </summary>
        protected string DataFileName = "CentriFlowData.djs";
        protected bool CreateDataFile;
        /// <summary>
        /// Starts true and is set to false by Initialise(string) when a RunMethod row has the value
        /// "DB".
        /// </summary>
        protected bool LoadFromFile;
        /// <summary>
        /// Once true, the three-argument Initialise keeps the paths from its first call, and
        /// Initialise(string) skips reading the creation-method rows entirely.
        /// </summary>
        protected bool Initialised;
        /// <summary>
        /// Makes LoadPersistentData a one-time load: after a run that does not throw, later calls
        /// return ErrOk without touching the file.
        /// </summary>
        protected bool DataLoaded;
        /// <summary>
        /// Folder of the data file. CreateDataFiles appends a backslash to it permanently when it
        /// lacks a trailing separator.
        /// </summary>
        protected string DataPath;
        protected string DLLPath;
        protected string MotorDataQuery;
        protected string FanDataQuery;
        protected bool m_bCreateDataFile;
        protected string m_strDataPath;
        protected string m_strDLLPath;
        protected string m_strDataFileName;
        protected string m_strMotorDataQuery;
        protected string m_strFanDataQuery;
        protected bool m_bInitialised;
        protected bool m_bDataLoaded;
        /// <summary>
        /// Store for motor performance rows. It is given the data path during Initialise, loaded in
        /// LoadPersistentData, and queried through GetMotorPerfData and GetLoadedMotorData.
        /// </summary>
        protected MotorDataManager MotorData;

        /// <summary>
        /// Each recordset below is read only by CreateDataFiles, which copies its rows into the
        /// matching list in fanData. The creation-method recordset is also read by
        /// Initialise(string).
        /// </summary>
        protected CustomerDataRecSet m_customerDataRecSet = new CustomerDataRecSet();
        protected DataCreationMethodRecSet m_dataCreationMethodRecSet = new DataCreationMethodRecSet();
        protected DisallowedFanMotorsRecSet m_disallowedFanMotorsRecSet = new DisallowedFanMotorsRecSet();
        protected FanAvailabilityRecSet m_fanAvailabilityRecSet = new FanAvailabilityRecSet();
        protected FanCurveDataRecSet m_fanCurveDataRecSet = new FanCurveDataRecSet();
        protected FanDimensionsRecSet m_fanDimensionsRecSet = new FanDimensionsRecSet();
        protected FanPerfRecSet m_fanPerfRecSet = new FanPerfRecSet();
        protected MotorAvailabilityRecSet m_motorAvailabilityRecSet = new MotorAvailabilityRecSet();
        protected MotorDependencyRecSet m_motorDependencyRecSet = new MotorDependencyRecSet();
        protected MotorPolesRecSet m_motorPolesRecSet = new MotorPolesRecSet();
        protected PartLoadTableRecSet m_partLoadTableRecSet = new PartLoadTableRecSet();
        protected RALBasedSoundCorrectionRecSet m_RALBasedSoundCorrectionRecSet = new RALBasedSoundCorrectionRecSet();
        protected FanEquivalentsRecSet m_FanEquivalentsRecSet = new FanEquivalentsRecSet();
        protected FanCurveEquivalentsRecSet m_FanCurveEquivalentsRecSet = new FanCurveEquivalentsRecSet();
        protected SoundCorrectionFactorsRecSet m_soundCorrectionFactorsRecSet = new SoundCorrectionFactorsRecSet();
        protected FanWeightsRecSet m_fanWeightsRecSet = new FanWeightsRecSet();
        protected VersionRecSet m_versionRecSet = new VersionRecSet();
        protected ECoEffsRecSet m_ECoEffsRecSet = new ECoEffsRecSet();
        protected FanMotorLinkDataRecSet m_fanMotorLinkDataRecSet = new FanMotorLinkDataRecSet();
        protected PowerFromMainsCoeffsRecSet m_powerFromMainsCoeffsRecSet = new PowerFromMainsCoeffsRecSet();
        protected FrequencyConverterRecSet m_frequencyConverterRecSet = new FrequencyConverterRecSet();
        protected SoundBoundaryMultiplierRecSet m_soundBoundaryMultiplierRecSet = new SoundBoundaryMultiplierRecSet();
        protected SoundBoundaryCorrectionRecSet m_soundBoundaryCorrectionRecSet = new SoundBoundaryCorrectionRecSet();
        protected MinFMEGValuesRecSet m_minFMEGValuesRecSet = new MinFMEGValuesRecSet();
        protected PlugFanTempLimitsRecSet m_fanTemperatureLimitsRecSet = new PlugFanTempLimitsRecSet();
        protected ModelCodeLookupRecSet m_modelCodeLookupItemRecSet = new ModelCodeLookupRecSet();
        protected PlugClassificationDataRecSet m_plugClassificationDataRecSet = new PlugClassificationDataRecSet();
        protected VSDDataRecSet m_VSDDataRecSet = new VSDDataRecSet();
        protected FanAhuCasingCheckRecSet m_FanAhuCasingCheckRecSet = new FanAhuCasingCheckRecSet();
        protected PlugFanWallArrangementRecSet m_PlugFanWallArrangementRecSet = new PlugFanWallArrangementRecSet();

        /// <summary>
        /// Staging list for fan equivalents. Only the map built from it is stored in fanData,
        /// whereas curve equivalents keep both their list and their map in fanData.
        /// </summary>
        protected List<FanEquivalentsItem> m_fanEquivalentsItemList = new List<FanEquivalentsItem>();


        /// <summary>
        /// Motor type IDs that LoadMotorData treats as already loaded, so it does not query
        /// MotorData for them again.
        /// </summary>
        protected HashSet<long> m_adwLoadedMotors = new HashSet<long>();

        /// <summary>
        /// Starts with data-file creation off, loading from file on, and the instance neither
        /// initialised nor loaded. The fan and motor stores are created empty here.
        /// </summary>
        public DataManagerWorker()
        {
            this.CreateDataFile = false;
            this.LoadFromFile = true;
            this.Initialised = false;
            this.DataLoaded = false;

            MotorData = new MotorDataManager();
            fanData = new FanEngineData();
        }

        /// <summary>
        /// Only drops the two stores. Any later lookup, load or create then dereferences null and
        /// throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            fanData = null;
            MotorData = null;
        }

        /// <summary>
        /// Records the DLL path, data path and file name only on the first call, because it sets
        /// Initialised there. MotorData is still re-initialised with the new data path on every
        /// call. It always returns true.
        /// </summary>
        public virtual bool Initialise(string strDLLPath, string strDataPath, string strDataFileName)
        {
            bool bRet = true;
            if (Initialised == false)
            {
                this.Initialised = true;
                this.DataFileName = strDataFileName;
                this.DataPath = strDataPath;
                this.DLLPath = strDLLPath;
            }
            MotorData.Initialise(strDataPath);
            return bRet;
        }

        /// <summary>
        /// Reads the data-creation-method rows to configure the run, then records the paths through
        /// the three-argument overload. It does nothing once Initialised is set, and it returns
        /// false if any step throws.
        /// </summary>
        public virtual bool Initialise(string strDataPath)
        {
            bool bRet = true;

            // Starts from the current file name so that a missing or empty DataFileName row keeps
            // the default.
            string strTempDataFileName = this.DataFileName;

            List<DataCreationMethodItem> loadedMethods = new List<DataCreationMethodItem>();

            try
            {
                if (this.Initialised == false)
                {
                    String rstrCriteria = "";
                    // Rows are applied in list order, so with two DataFileName or DataPath rows
                    // the later one wins. Empty values are ignored. RunMethod reacts only to "DB"
                    // and CreateDataFiles only to "Yes", so any other value leaves the constructor
                    // defaults in place.
                    if (m_dataCreationMethodRecSet.GetRelevantData(ref loadedMethods, rstrCriteria))
                    {
                        foreach (DataCreationMethodItem currMethod in loadedMethods)
                        {
                            if (currMethod.m_strAction == "RunMethod")
                            {
                                if (currMethod.m_strValue == "DB")
                                {
                                    this.LoadFromFile = false;
                                }
                            }

                            else if (currMethod.m_strAction == "MotorDataQry")
                            {
                                if (!String.IsNullOrEmpty(currMethod.m_strValue))
                                {
                                    this.MotorDataQuery = currMethod.m_strValue;
                                }
                            }

                            else if (currMethod.m_strAction == "FanDataQry")
                            {
                                if (!String.IsNullOrEmpty(currMethod.m_strValue))
                                {
                                    this.FanDataQuery = currMethod.m_strValue;
                                }
                            }

                            else if (currMethod.m_strAction == "CreateDataFiles")
                            {
                                if (currMethod.m_strValue == "Yes")
                                {
                                    this.CreateDataFile = true;
                                }
                            }

                            else if (currMethod.m_strAction == "DataFileName")
                            {
                                if (!String.IsNullOrEmpty(currMethod.m_strValue))
                                {
                                    strTempDataFileName = currMethod.m_strValue;
                                }
                            }

                            else if (currMethod.m_strAction == "DataPath")
                            {
                                if (!String.IsNullOrEmpty(currMethod.m_strValue))
                                {
                                    strDataPath = currMethod.m_strValue;
                                }
                            }

                            // Each row is disposed once its value has been applied, because only
                            // the extracted strings are kept.
                            if (currMethod != null)
                                currMethod.Dispose();
                        }
                    }

                    // The resolved data path serves as both the DLL path and the data path.
                    // Initialised is still false at this point, so the overload records these
                    // values and sets the flag.
                    Initialise(strDataPath, strDataPath, strTempDataFileName);

                    strDataPath = strDataPath + "\\" + strTempDataFileName;
                }
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Gathers every recordset into fanData, builds the two equivalents maps, writes the
        /// compressed file and then creates the motor data. The result is a message string rather
        /// than a flag. On failure the exception text follows "Data creation failed" directly, with
        /// no separator between them.
        /// </summary>
        public virtual string CreateDataFiles()
        {
            string strResult = "";
            // Makes sure a separator ends the folder. For example, "C:\Data" becomes "C:\Data\"
            // and the file becomes "C:\Data\CentriFlowData.djs" with the default name. A null or
            // empty DataPath is left as it is, so only the bare file name is used.
            if (!String.IsNullOrEmpty(DataPath) && DataPath[DataPath.Length - 1] != '\\' && DataPath[DataPath.Length - 1] != '/')
                DataPath += "\\";

            string FullDataPathAndFilename = DataPath + DataFileName;
            // The success text is set before any work is done. Only the catch block replaces it.
            strResult = "Data created at: " + FullDataPathAndFilename;

            try
            {
                String rstrCriteria = "";
                // Version and fan availability rows are queried with the CallingProgram=1
                // criterion; every other recordset gets the empty criterion.
                String rstrCriteriaversion = @"CallingProgram=1";
                m_versionRecSet.GetRelevantData(ref fanData.m_versionItemList, rstrCriteriaversion);
                m_customerDataRecSet.GetRelevantData(ref fanData.m_customerDataItemList, rstrCriteria);
                m_dataCreationMethodRecSet.GetRelevantData(ref fanData.m_dataCreationMethodItemList, rstrCriteria);
                m_disallowedFanMotorsRecSet.GetRelevantData(ref fanData.m_disallowedFanMotorsItemList, rstrCriteria);
                m_fanAvailabilityRecSet.GetRelevantData(ref fanData.m_fanAvailabilityItemList, rstrCriteriaversion);
                m_fanDimensionsRecSet.GetRelevantData(ref fanData.m_fanDimensionsItemList, rstrCriteria);
                m_motorAvailabilityRecSet.GetRelevantData(ref fanData.m_motorAvailabilityItemList, rstrCriteria);
                m_motorDependencyRecSet.GetRelevantData(ref fanData.m_motorDependencyItemList, rstrCriteria);
                m_motorPolesRecSet.GetRelevantData(ref fanData.m_motorPolesItemList, rstrCriteria);
                m_partLoadTableRecSet.GetRelevantData(ref fanData.m_partLoadTableItemList, rstrCriteria);
                m_RALBasedSoundCorrectionRecSet.GetRelevantData(ref fanData.m_RALBasedSoundCorrectionItemList, rstrCriteria);

                // Fan equivalents go into the staging list and are then turned into a map. A
                // duplicate fan ID makes CreateMap throw ArgumentException, which the catch turns
                // into the failure message, so no file is written.
                m_FanEquivalentsRecSet.GetRelevantData(ref m_fanEquivalentsItemList, rstrCriteria);
                fanData.m_FanEquivalentsMap = CreateMap(m_fanEquivalentsItemList);
                m_FanCurveEquivalentsRecSet.GetRelevantData(ref fanData.m_FanCurveEquivalentsItemList, rstrCriteria);
                fanData.m_FanCurveEquivalentsMap = CreateMap(fanData.m_FanCurveEquivalentsItemList);

                m_soundCorrectionFactorsRecSet.GetRelevantData(ref fanData.m_soundCorrectionFactorsItemList, rstrCriteria);
                m_fanCurveDataRecSet.GetRelevantData(ref fanData.m_fanCurveDataItemList, rstrCriteria);
                m_fanWeightsRecSet.GetRelevantData(ref fanData.m_fanWeightsItemList, rstrCriteria);
                m_fanPerfRecSet.GetRelevantData(ref fanData.m_fanPerfItemList, rstrCriteria);
                m_ECoEffsRecSet.GetRelevantData(ref fanData.m_ECoEffsItemList, rstrCriteria);
                m_fanMotorLinkDataRecSet.GetRelevantData(ref fanData.m_fanMotorLinkDataItemList, rstrCriteria);
                m_powerFromMainsCoeffsRecSet.GetRelevantData(ref fanData.m_powerFromMainsCoeffsItemList, rstrCriteria);
                m_minFMEGValuesRecSet.GetRelevantData(ref fanData.m_minFMEGValuesItemList, rstrCriteria);
                m_fanTemperatureLimitsRecSet.GetRelevantData(ref fanData.m_PlugFanTempLimitsItemList, rstrCriteria);
                m_soundBoundaryMultiplierRecSet.GetRelevantData(ref fanData.m_soundBoundaryMultiplierItemList, rstrCriteria);
                m_soundBoundaryCorrectionRecSet.GetRelevantData(ref fanData.m_soundBoundaryCorrectionItemList, rstrCriteria);
                m_modelCodeLookupItemRecSet.GetRelevantData(ref fanData.m_modelCodeLookupItemList, rstrCriteria);
                m_plugClassificationDataRecSet.GetRelevantData(ref fanData.m_plugClassificationDataItemList, rstrCriteria);
                m_VSDDataRecSet.GetRelevantData(ref fanData.m_VSDDataItemList, rstrCriteria);
                m_FanAhuCasingCheckRecSet.GetRelevantData(ref fanData.m_FanAhuCasingCheckItemList, rstrCriteria);
                m_PlugFanWallArrangementRecSet.GetRelevantData(ref fanData.m_PlugFanWallArrangementItemList, rstrCriteria);
                m_frequencyConverterRecSet.GetRelevantData(ref fanData.m_frequencyConverterItemList, rstrCriteria);

                // The file is written only after every list is filled, so an exception earlier in
                // the sequence leaves any existing file untouched. Motor data creation runs only
                // if the write succeeded.
                JsonObjectBuilder.ZipToFile<FanEngineData>(FullDataPathAndFilename, fanData);
                MotorData.CreateMotorData();
            }
            catch(Exception e)
            {
                strResult = "Data creation failed" + e.Message;
            }

            return strResult;
        }

        /// <summary>
        /// Maps each fan ID to its equivalent fan ID. Dictionary.Add throws ArgumentException on a
        /// repeated m_FanID, so each fan may appear only once in the list.
        /// </summary>
        private Dictionary<long,long> CreateMap(List<FanEquivalentsItem> fanEquivalentsItemList)
        {
            Dictionary<long, long> vMap = new Dictionary<long, long>();

            foreach (FanEquivalentsItem item in fanEquivalentsItemList)
            {
                vMap.Add(item.m_FanID, item.m_EquivalentFanID);
            }

            return vMap;
        }

        /// <summary>
        /// The same mapping for curve equivalents. A separate overload is needed because the row
        /// type differs, and a repeated m_FanID throws here too.
        /// </summary>
        private Dictionary<long, long> CreateMap(List<FanCurveEquivalentsItem> fanCurveEquivalentsItemList)
        {
            Dictionary<long, long> vMap = new Dictionary<long, long>();

            foreach (FanCurveEquivalentsItem item in fanCurveEquivalentsItemList)
            {
                vMap.Add(item.m_FanID, item.m_EquivalentFanID);
            }

            return vMap;
        }

        /// <summary>
        /// Loads the data file once, then the motor data. Path.Combine lets DataPath work with or
        /// without a trailing separator. A missing file, a bad gzip stream or bad JSON throws and
        /// returns ErrUnableToOpenDataFile with DataLoaded still false, so a later call tries
        /// again.
        /// </summary>
        public virtual eFS_ERROR LoadPersistentData()
        {
            eFS_ERROR lErr = eFS_ERROR.ErrOk;

            if (DataLoaded == false)
            {
                try
                {
                    string  strFileName = Path.Combine(DataPath, DataFileName);

                    // fanData is replaced before the motor data is loaded. If the motor load
                    // throws, the new fan data stays even though the call reports an open error.
                    fanData = UnzipFromFileFanEngineData(strFileName);

                    if(lErr == eFS_ERROR.ErrOk )
                    {
                        // An error returned here, rather than thrown, still sets DataLoaded. That
                        // error is returned once, and later calls report ErrOk without loading
                        // again.
                        lErr = MotorData.LoadPersistentData();
                    }

                    DataLoaded = true;
                }

                catch (Exception)
                {
                    lErr = eFS_ERROR.ErrUnableToOpenDataFile;
                }
            }

            return lErr;
        }

        /// <summary>
        /// Passes custom motor definitions straight to the motor store and returns its error code
        /// unchanged.
        /// </summary>
        public eFS_ERROR SetCustomMotors(CustomMotorData customMotors)
        {
         return   MotorData.AddCustomMotors(customMotors);
        }

        /// <summary>
        /// Opens the file read-only, inflates the whole gzip stream into memory, decodes it as
        /// UTF-8 and deserialises it with Json.NET. The whole file is held in memory. A missing
        /// file, corrupt data or JSON that does not fit FanEngineData throws to the caller.
        /// </summary>
        public FanEngineData UnzipFromFileFanEngineData(string fileName)
        {
            using (FileStream originalFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                using (MemoryStream decompressedStream = new MemoryStream())
                {
                    using (GZipStream decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                    {
                        // The GZipStream is closed before ToArray is read. MemoryStream.ToArray
                        // still returns the bytes after that, so no data is lost.
                        CopyTo(decompressionStream, decompressedStream);
                    }
                    string json = Encoding.UTF8.GetString(decompressedStream.ToArray());
                    return JsonConvert.DeserializeObject<FanEngineData>(json);
                }
            }
        }

        /// <summary>
        /// The generic form of the same steps: read the file, gunzip it, decode UTF-8 and
        /// deserialise into T.
        /// </summary>
        private T UnzipFromFile<T>(string fileName)
        {
            using (FileStream originalFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                using (MemoryStream decompressedStream = new MemoryStream())
                {
                    using (GZipStream decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                    {
                        CopyTo(decompressionStream, decompressedStream);
                    }
                    string json = Encoding.UTF8.GetString(decompressedStream.ToArray());
                    return JsonConvert.DeserializeObject<T>(json);
                }
            }
        }
        /// <summary>
        /// Copies in chunks of 4096 bytes until Read returns 0. Only the count actually read is
        /// written each time, so 10000 bytes go across as 4096, 4096 and 1808.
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
        /// Adds to the caller's set the pole counts of GP rows whose drive type matches the
        /// translated control type or is "*", and whose frequency matches. The RPM limits are
        /// exclusive: with MinRPM 700 and MaxRPM 1500, a selected speed of 1450 qualifies but 1500
        /// does not. bAllPoleCounts skips the speed test. The HashSet keeps each pole count once,
        /// and the method always returns true without clearing the set first.
        /// </summary>
        public virtual bool GetMotorPoles(eFAN_FAMILY nFamily, eCONTROL_TYPE nControlType, int nFrequency, int nSelRPM, ref HashSet<int> radwAvailablePoles, bool bAllPoleCounts)
        {
            bool bRet = true;

            String contTypeID = UtilityFunctions.TranslateControlType(nControlType);

            foreach (MotorPolesItem row in fanData.m_motorPolesItemList)
            {
                if (row.m_Family == "GP")
                {
                    if (row.m_DriveType == contTypeID || row.m_DriveType == "*")
                    {
                        if (row.m_Frequency == nFrequency)
                        {
                            if ((row.m_MaxRPM > nSelRPM && row.m_MinRPM < nSelRPM) || bAllPoleCounts)
                            {
                                radwAvailablePoles.Add(row.m_Poles);
                            }
                        }
                    }
                }
            }

            return bRet;
        }
        /// <summary>
        /// Returns the minimum part load of the first qualifying GP row, or 1.0 if there is none.
        /// Because &amp;&amp; binds tighter than ||, a row qualifies for any construction other
        /// than the two wall types, while the wall types accept only rows whose m_strPara2 is
        /// "HPRESS".
        /// </summary>
        public virtual float GetPartLoadLimitForFanFamily(eFAN_CONSTRUCTION nFanConstruction)
        {
            float fLimit = 1.0f;
            foreach (PartLoadTableItem pPartLoadTableItem in fanData.m_partLoadTableItemList)
            {
                if (pPartLoadTableItem.m_strFanFamily == "GP")
                {
                    if(nFanConstruction != eFAN_CONSTRUCTION.eConstructionWall && nFanConstruction != eFAN_CONSTRUCTION.eConstructionWallHorizontal ||
                        pPartLoadTableItem.m_strPara2 == "HPRESS")
                    {
                        fLimit = pPartLoadTableItem.m_minPartLoad;
                        break;
                    }
                }
            }
            return fLimit;
        }
        /// <summary>
        /// Uses the same row test as GetPartLoadLimitForFanFamily, but there is no break here, so
        /// the last qualifying GP row supplies the SFP limit. If no row qualifies the result is
        /// 1.0.
        /// </summary>
        public virtual float GetSFPPartLoadLimitForFanFamily(eFAN_CONSTRUCTION nFanConstruction)
        {
            float fLimit = 1.0f;
            foreach (PartLoadTableItem pPartLoadTableItem in fanData.m_partLoadTableItemList)
            {
                if (pPartLoadTableItem.m_strFanFamily == "GP")
                {
                    if (nFanConstruction != eFAN_CONSTRUCTION.eConstructionWall && nFanConstruction != eFAN_CONSTRUCTION.eConstructionWallHorizontal ||
                        pPartLoadTableItem.m_strPara2 == "HPRESS")
                    {
                        fLimit = pPartLoadTableItem.m_SFPLimit;
                    }
                }
            }
            return fLimit;
        }

        /// <summary>
        /// Builds the candidate fans, narrows them by model code and customer, then copies their
        /// performance rows into fanPerfItemList. bUsingLinkedMotors is only ever set to true,
        /// never reset, so its value before the call matters. The return value is true only when a
        /// performance row was found.
        /// </summary>
        public virtual bool GetDataForFanSelection(SelectionData pSelectionData,List<long> adwCustomerFanIDs,List<FanPerfItem> fanPerfItemList,
            int nCustomerID, int lFanIDFromModelCode, ref bool bUsingLinkedMotors)
        {
            bool bRet;
            InputSelectionData pInputs = pSelectionData.GetInputData();
            String strModelCode = pInputs.GetModelCode();
            eFAN_CONSTRUCTION eFanConstruction = pInputs.GetFanConstruction();
            List<long> candidateFanIds = new List<long>();
            List<String> astrFanAndMotorCodes = new List<String>();

            // First tries the fan-motor link rows for this construction, which also require the
            // fan to be in the customer's list. If none match, every GP fan becomes a candidate.
            if (GetFansToRunUsingConstructionCode(eFanConstruction, pInputs.GetMotorManufacturer(), pInputs.GetControl(),
                adwCustomerFanIDs, candidateFanIds, astrFanAndMotorCodes))
            {
                bUsingLinkedMotors = true;
            }
            else
            {
                GetFansForFanFamily(eFAN_FAMILY.FfGp, candidateFanIds);
            }

            List<Int64> radwFanIDs = new List<Int64>();

            // Without a model code, customer 999 takes every candidate. Other customers keep only
            // their own IDs that are candidates, in their own order: candidates {10, 20} with
            // customer IDs {20, 30} give {20}. With a model code, only the fan decoded from it is
            // kept, provided it is a candidate and belongs to customer 999 or to the customer's
            // list.
            if (String.IsNullOrEmpty(strModelCode))
            {
                if (nCustomerID == 999)
                {
                    radwFanIDs.AddRange(candidateFanIds);
                }
                else
                {
                    for (int i = 0; i < adwCustomerFanIDs.Count; i++)
                    {
                        Int64 nFanID = adwCustomerFanIDs[i];
                        if (UtilityFunctions.IsNumberIdInArray(nFanID, candidateFanIds))
                        {
                            radwFanIDs.Add(nFanID);
                        }
                    }
                }
            }
            else
            {
                if (UtilityFunctions.IsNumberIdInArray(lFanIDFromModelCode, candidateFanIds))
                {
                    if (nCustomerID == 999 || (UtilityFunctions.IsNumberIdInArray(lFanIDFromModelCode, adwCustomerFanIDs)))
                    {
                        radwFanIDs.Add(lFanIDFromModelCode);
                    }
                }
            }

            // The list is passed by ref but is added to, not replaced, so rows already in it count
            // towards the result.
            bRet = GetFanPerformanceRecords(radwFanIDs, pInputs, ref fanPerfItemList);

            return bRet;
        }

        /// <summary>
        /// Walks the link rows for this construction code. A control of -1 accepts any control
        /// type, and a manufacturer of 0 accepts any manufacturer. Each fan code is resolved to the
        /// first performance row in the customer's list. For each match the fan ID is added, and
        /// the motor code then the fan code are appended, so astrFanAndMotorCodes alternates motor
        /// and fan. The same fan ID can be added more than once when several link rows share a fan
        /// code.
        /// </summary>
        public bool GetFansToRunUsingConstructionCode(eFAN_CONSTRUCTION nConstructionCode, int nManufacturerID,
            eCONTROL_TYPE contType, List<Int64> adwCustomerFanIDs, List<Int64> radwFanIDs, List<string> astrFanAndMotorCodes)
        {
            bool bRet = false;

            foreach (FanMotorLinkDataItem row in fanData.m_fanMotorLinkDataItemList)
            {
                if (row.m_nFanConstruction == (int)nConstructionCode)
                {
                    if (row.m_nControl == -1 || row.m_nControl == (int)contType)
                    {
                        if (nManufacturerID == row.m_nMotorManufacturer || row.m_nMotorManufacturer == 0)
                        {
                            FanPerfItem FanPerfRecord = GetFanPerfFromFanCode(row.m_strFanCode, adwCustomerFanIDs);
                            if (FanPerfRecord != null && UtilityFunctions.IsNumberIdInArray(FanPerfRecord.m_FanID, adwCustomerFanIDs))
                            {
                                radwFanIDs.Add(FanPerfRecord.m_FanID);
                                astrFanAndMotorCodes.Add(row.m_strMotorCode);
                                astrFanAndMotorCodes.Add(row.m_strFanCode);
                                bRet = true;
                            }
                        }
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Returns the first performance row with this fan code whose fan ID is in the given list,
        /// or null if there is none. The row returned is the shared one, not a copy.
        /// </summary>
        public FanPerfItem GetFanPerfFromFanCode(string strFanCode, List<Int64> adwCustomerFanIDs)
        {
            FanPerfItem fanPerfItem = null;
            foreach (FanPerfItem row in fanData.m_fanPerfItemList)
            {
                if (strFanCode == row.m_strFanCode && UtilityFunctions.IsNumberIdInArray(row.m_FanID, adwCustomerFanIDs))
                {
                    fanPerfItem = row;
                    break;
                }
            }
            return fanPerfItem;
        }

        /// <summary>
        /// True only when the model code starts with "GPEV". The Substring calls need at least 13
        /// characters; a shorter code throws ArgumentOutOfRangeException.
        /// </summary>
        public virtual bool IsVerticalFan(string strModelCode)
        {
            bool bRet = false;

            string strFanType = strModelCode.Substring(0, 4);
            string strInletBoxType = strModelCode.Substring(10, 3);

            if (strFanType == "GPEV")
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Tests the sixth character of the model code. A code shorter than six characters throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public virtual bool IsECFan(string strModelCode)
        {
            return strModelCode.Substring(5, 1) == "3";
        }

        /// <summary>
        /// Loads every motor row for this motor code and returns the first one whose motor type the
        /// customer may use. It returns null when no row qualifies. Every row not returned is
        /// disposed.
        /// </summary>
        public virtual MotorPerfItem GetMotorRecordFromMotorCode(string strMotorCode, int nCustomerID)
        {
            MotorPerfItem pMPI = null;
            string strModifiedMotorCode = strMotorCode;
            if(strModifiedMotorCode.Length > 13)
                strModifiedMotorCode = strModifiedMotorCode.Substring(0, 13) + "c" + strModifiedMotorCode.Substring(14);
            
            List<Int64> allMotorIDs = new List<Int64>();

            // GetMotorsForCustomerLite adds manufacturer IDs, and these are compared against each
            // row's m_nMotorTypeID below.
            GetMotorsForCustomerLite(nCustomerID, allMotorIDs);

            // The motor query here uses a fixed password assembled from three literals, not one
            // supplied by the caller.
            string strSecurity = "PLACEHOLDER_";
            strSecurity += "MOTOR_DATA_";
            strSecurity += "PASSWORD";
            List<MotorPerfItem> motorList = new List<MotorPerfItem>();
            LoadSingleMotor(strMotorCode, ref motorList, strSecurity);

            bool bGotMotor = false;
            foreach (MotorPerfItem currPMPI in motorList)
            {
                // Once a motor has been kept, later rows are disposed too. For rows of types 5, 7
                // and 7 with {7} allowed, the first is disposed as not allowed, the second is kept
                // and the third is disposed.
                if (UtilityFunctions.IsNumberIdInArray(currPMPI.m_nMotorTypeID, allMotorIDs) == false || bGotMotor == true)
                {
                    //delete the record as its not needed only need 1 suitable motor record
                    if (currPMPI != null)
                        currPMPI.Dispose();
                }
                else
                {
                    pMPI = currPMPI;
                    bGotMotor = true;
                }
            }

            return pMPI;
        }

        /// <summary>
        /// Queries the motor store by motor code and password and passes the caller's list for the
        /// results. The return value is always true and says nothing about whether anything was
        /// found.
        /// </summary>
        protected bool LoadSingleMotor(string strMotorCode, ref List<MotorPerfItem> pMotorList, string strPassword)
        {
            Dictionary<string, string> queryCriteria = new Dictionary<string, string>();
            queryCriteria.Add("MotorCode", strMotorCode);
            queryCriteria.Add("Password", strPassword);
            MotorData.GetMotorPerfData(queryCriteria, pMotorList, false);

            return true;
        }

        /// <summary>
        /// The same query keyed by motor ID, with the ID sent as a decimal string. It also always
        /// returns true.
        /// </summary>
        protected bool LoadSingleMotor(int nMotorID, ref List<MotorPerfItem> pMotorList, string strPassword)
        {
            Dictionary<string, string> queryCriteria = new Dictionary<string, string>();
            queryCriteria.Add("MotorID", nMotorID.ToString());
            queryCriteria.Add("Password", strPassword);
            MotorData.GetMotorPerfData(queryCriteria, pMotorList, false);

            return true;
        }

        /// <summary>
        /// Collects the manufacturer IDs that the customer may use, where a "*" customer matches
        /// every customer. Unlike GetMotorsForCustomer it ignores family, control type and
        /// environment, and it can add the same ID more than once.
        /// </summary>
        public bool GetMotorsForCustomerLite(int nCustomerID, List<Int64> radwMotorTypeIDs)
        {
            bool bRet = true;

            foreach (MotorAvailabilityItem row in fanData.m_motorAvailabilityItemList)
            {
                if (row.m_CustomerID == "*" || UtilityFunctions.ParseInteger(row.m_CustomerID) == nCustomerID)
                {
                    radwMotorTypeIDs.Add(row.m_MotorManufacturerID);
                }
            }
            return bRet;
        }

        /// <summary>
        /// Copies the curve rows of the fan, or of its curve equivalent, into the caller's list and
        /// then scales them for the fan quantity. It always returns ErrOk, even when no rows are
        /// found.
        /// </summary>
        public eFS_ERROR GetFanCurveData(List<FanCurveDataItem> rFanCurveData, int lFanID,int nFanQuantity)
        {
            eFS_ERROR lErr = eFS_ERROR.ErrOk;

            Int64 translatedFanID = 0;
            // Fan IDs missing from the map stand for themselves. With a map entry 15 to 12, fan 15
            // reads the curve rows of fan 12.
            if (!fanData.m_FanCurveEquivalentsMap.TryGetValue(lFanID, out translatedFanID))
                translatedFanID = lFanID;

            FunctionTimer pFT = new FunctionTimer("GetFanCurveData");
            foreach (FanCurveDataItem item in fanData.m_fanCurveDataItemList)
            {
                if (item.m_FanID == translatedFanID)
                {
                    FanCurveDataItem pFCDI = new FanCurveDataItem();
                    pFCDI.CopyFrom(item);
                    rFanCurveData.Add(pFCDI);
                }
            }


            // Scaling runs over the whole list, so items the caller put there before this call are
            // scaled as well.
            ApplyFanQuantityToData(ref rFanCurveData, nFanQuantity);

            return lErr;
        }

        /// <summary>
        /// Treats the quantity as identical fans running in parallel. Power and airflow are
        /// multiplied by the quantity, and sound adds 10·log10(n) dB: 80 dB for two fans gives
        /// 10·log10(2·10^8), about 83.0 dB, and four fans give about 86.0 dB. A quantity of 0 gives
        /// zero power and a sound of negative infinity.
        /// </summary>
        public void ApplyFanQuantityToData(ref List<FanCurveDataItem> pFanCurveData, int nFanQuantity)
        {
            if (nFanQuantity == 1) //if there is only 1 fan there is nothing to do so return
                return;

            foreach (FanCurveDataItem currData in pFanCurveData)
            {
                currData.m_Power = currData.m_Power * nFanQuantity;
                currData.m_Airflow = currData.m_Airflow * nFanQuantity;
                currData.m_Sound = (float)(10f * Math.Log10(Math.Pow(10f, (currData.m_Sound / 10f)) * (float)nFanQuantity));
            }
        }

        /// <summary>
        /// Copies the sound correction rows of the fan into the caller's list. The fan ID is
        /// translated through the fan equivalents map, not the curve map. It always returns true.
        /// </summary>
        public bool GetSoundData(List<SoundCorrectionFactorsItem> rSoundData, int lFanID)
        {
            bool bRet = true;

            Int64 translatedFanID = 0;
            if (!fanData.m_FanEquivalentsMap.TryGetValue(lFanID, out translatedFanID))
                translatedFanID = lFanID;

            foreach (SoundCorrectionFactorsItem item in fanData.m_soundCorrectionFactorsItemList)
            {
                if (item.m_FanID == translatedFanID)
                {
                    SoundCorrectionFactorsItem pSCFI = new SoundCorrectionFactorsItem();
                    pSCFI.CopyFrom(item);
                    rSoundData.Add(pSCFI);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Copies the RAL rows of the fan whose speed and K-factor ranges contain the inputs. Each
        /// lower limit is exclusive and each upper limit inclusive: with MinRPM 1000 and MaxRPM
        /// 2000, 1000 rpm is rejected and 2000 rpm is accepted. It always returns true.
        /// </summary>
        public bool GetRALSoundData(int lFanID, double dKFactor, double dRPM, List<RALBasedSoundCorrectionItem> ralSoundDataList)
        {
            bool bRet = true;

            Int64 translatedFanID = 0;
            if (!fanData.m_FanEquivalentsMap.TryGetValue(lFanID, out translatedFanID))
                translatedFanID = lFanID;

            foreach (RALBasedSoundCorrectionItem currRALData in fanData.m_RALBasedSoundCorrectionItemList)
            {
                if (currRALData.m_FanID == translatedFanID)
                {
                    if (dRPM > currRALData.m_MinRPM && dRPM <= currRALData.m_MaxRPM && dKFactor > currRALData.m_KMin && dKFactor <= currRALData.m_KMax)
                    {
                        RALBasedSoundCorrectionItem pFRSRI = new RALBasedSoundCorrectionItem();
                        pFRSRI.CopyFrom(currRALData);
                        ralSoundDataList.Add(pFRSRI);
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Lists the motors of the chosen manufacturer whose rated power lies within 1% of the
        /// requested power and whose type the customer may use. Copies are appended to
        /// availableMotors. It always returns true, whether or not anything was added.
        /// </summary>
        public bool GetDataForMotorSelection(SelectionData pSelectionData,List<MotorPerfItem> availableMotors,int nCustomerID)
        {
            bool bRet = true;
            String strSecurity;
            Double dfMotorPower;
            Int32 nMotorManufacturerID;

            InputSelectionData pInputs = pSelectionData.GetInputData();
            strSecurity = pInputs.GetPassword();

            MotorTypes motorTypes = new MotorTypes();

            GetMotorsForCustomer(nCustomerID, motorTypes, pInputs);

            dfMotorPower = pInputs.GetMotorPower();
            // A requested power of -1 means any power; it is turned into 0, which the filter below
            // treats as no power limit.
            if (dfMotorPower == -1.0)
            {
                dfMotorPower = 0.0;
            }

            nMotorManufacturerID = pInputs.GetMotorManufacturer();

            // The manufacturer's motors are loaded first so that GetLoadedMotorData can return
            // them.
            LoadMotorData(nMotorManufacturerID, strSecurity);

            List<MotorPerfItem> pLoadedMotors = MotorData.GetLoadedMotorData(pInputs.IsCustomMotorSelection);

            foreach (MotorPerfItem row in pLoadedMotors)
            {
                Double dePower1;
                dePower1 = row.m_Power1;
                if (row.m_nMotorTypeID == nMotorManufacturerID)
                {
                    // With both bounds exclusive, a request for 7.5 kW accepts only a P1 strictly
                    // between 7.425 and 7.575.
                    if ((dfMotorPower == 0.0) || (dfMotorPower != 0.0 && (dfMotorPower) * 0.99 < dePower1 && (dfMotorPower) * 1.01 > dePower1))
                    {
                        if(UtilityFunctions.IsNumberIdInArray(row.m_nMotorTypeID,
                            motorTypes.Motor.Select(m => m.MotorTypeID).ToList()))
                        {
                            MotorPerfItem pMPI = new MotorPerfItem();
                            pMPI.CopyFrom(row);
                            availableMotors.Add(pMPI);
                        }
                    }
                }
            }
            
            return bRet;
        }
        
        //For calling after a custom fan has been selected
        public bool GetDataForMotorSelection(SelectionData pSelectionData, List<MotorPerfItem> availableMotors, string strMotorCode, int nCustomerID)
        {
            int nPhase = 0;
            int nVoltage = 0;
            double dfMotorPower = 0;
            string strSecurity = "";
            bool bFan = false;

            MotorTypes motorTypes = new MotorTypes();

            bool bRet=false;
            if (pSelectionData != null)
            {
                InputSelectionData pInputs = pSelectionData.GetInputData();
                bFan = pInputs.GetFanConstruction() == eFAN_CONSTRUCTION.eConstructionFan;
                if (!bFan)
                {
                    nPhase = pInputs.GetMotorPhase();
                    nVoltage = pInputs.GetMotorVoltage();
                    dfMotorPower = pInputs.GetMotorPower();
                    strSecurity = pInputs.GetPassword();

                    GetMotorsForCustomer(nCustomerID, motorTypes, pInputs);
                }

                bRet = true;
            }

            if (dfMotorPower == -1.0)
            {
                dfMotorPower = 0.0;
            }

            // bRet is true whenever the selection is non-null, so this condition holds in every
            // case and the fixed password is always the one sent to LoadSingleMotor.
            if (pSelectionData == null | bRet)   //dont run security when called from fan selection - already ran then
            {
                strSecurity = "PLACEHOLDER_";
                strSecurity += "MOTOR_DATA_";
                strSecurity += "PASSWORD";
            }

            List<MotorPerfItem> motorPerfList = new List<MotorPerfItem>();

            LoadSingleMotor(strMotorCode, ref motorPerfList, strSecurity);

            foreach (MotorPerfItem row in motorPerfList)
            {
                // The non-short-circuit | evaluates both sides of each test. The motor type Select
                // below therefore runs even when the selection is null or the construction is a
                // plain fan.
                if ((row.m_Phase == nPhase) | (nPhase == 0))
                {
                    if ((row.m_Voltage == nVoltage) | (nVoltage == 0))
                    {
                        // The power tolerance is ±0.005 and inclusive: a request for 5.5 accepts a
                        // P1 from 5.495 to 5.505.
                        if ((dfMotorPower == 0.0) | (row.m_Power1 >= dfMotorPower-0.005 && row.m_Power1 <= dfMotorPower+0.005))
                        {
                            if (UtilityFunctions.IsNumberIdInArray(row.m_nMotorTypeID,
                                motorTypes.Motor.Select(m => m.MotorTypeID).ToList()) | (pSelectionData == null) | bFan)
                            {
                                MotorPerfItem pMPI = new MotorPerfItem();
                                pMPI.CopyFrom(row);
                                availableMotors.Add(pMPI);
                            }
                        }
                    }
                }
            }

            // Only copies were handed to the caller, so every loaded row can be disposed.
            foreach (MotorPerfItem motor in motorPerfList)
                motor.Dispose();

            return availableMotors.Count > 0;
        }

        /// <summary>
        /// Finds motors for a fan model code. The last 18 characters of the code are the motor
        /// suffix, and its ninth character is the pole count: a '4' at index 8 gives 4 poles. The
        /// model code must not be null, because its Length is read before the emptiness test.
        /// </summary>
        public bool GetDataForMotorSelection(SelectionData pSelectionData, List<MotorPerfItem> availableMotors, int nCustomerID, string strModelCode)
        {
            InputSelectionData pInputs = pSelectionData.GetInputData();
            String strSecurity = pInputs.GetPassword();

            MotorTypes motorTypes = new MotorTypes();

            GetMotorsForCustomer(nCustomerID, motorTypes, pInputs);

            // A code too short for its last 18 characters or its pole digit leaves them empty and 0.
            string strModelCodeSuffix = strModelCode.Length >= 18 ? strModelCode.Substring(strModelCode.Length - 18) : "";

            int nNumPoles = strModelCode.Length > 8 ? UtilityFunctions.ParseInteger(strModelCode.Substring(8, 1)) : 0; //pole count is the 9th col in model code = 8 in array

            int lUserSpecMotorID = pInputs.GetUserSpecMotorID();

            // With no model code, the suffix is empty and the pole count is 0, so only loaded
            // motors with 0 poles and an empty suffix can match, unless a specific user motor ID
            // was given.
            if (String.IsNullOrEmpty(strModelCode))
            {
                List<MotorPerfItem> pLoadedMotors = MotorData.GetLoadedMotorData(false);

                foreach (MotorPerfItem row in pLoadedMotors)
                {
                    if (lUserSpecMotorID == -1)
                    {
                        if (row.m_Poles == nNumPoles && row.m_strFanMotorCodeSuffix == strModelCodeSuffix)
                        {
                            if (UtilityFunctions.IsNumberIdInArray(row.m_nMotorTypeID,
                               motorTypes.Motor.Select(x => x.MotorTypeID).ToList()))
                            {
                                MotorPerfItem pMPI = new MotorPerfItem();
                                pMPI.CopyFrom(row);
                                availableMotors.Add(pMPI);
                            }
                        }
                    }
                    else
                    {
                        // A user-specified motor ID takes only the first loaded row with that ID
                        // and skips the customer motor type filter.
                        if (row.m_nMotorID == lUserSpecMotorID)
                        {
                            MotorPerfItem pMPI = new MotorPerfItem();
                            pMPI.CopyFrom(row);
                            availableMotors.Add(pMPI);
                            break;
                        }
                    }
                }
            }
            else
            {
                if (lUserSpecMotorID == -1)
                {
                    List<MotorPerfItem> pLoadedMotors = new List<MotorPerfItem>();
                    // Without a user motor, the suffix is queried as a motor code with the fixed
                    // password. Qualifying rows are copied and every loaded row is then disposed.
                    strSecurity = "PLACEHOLDER_";
                    strSecurity += "MOTOR_DATA_";
                    strSecurity += "PASSWORD";
                    LoadSingleMotor(strModelCodeSuffix, ref pLoadedMotors, strSecurity);

                    foreach (MotorPerfItem row in pLoadedMotors)
                    {
                        if (UtilityFunctions.IsNumberIdInArray(row.m_nMotorTypeID,
                                   motorTypes.Motor.Select(x => x.MotorTypeID).ToList()))
                        {
                            MotorPerfItem pMPI = new MotorPerfItem();
                            pMPI.CopyFrom(row);
                            availableMotors.Add(pMPI);
                        }

                        if (row != null)
                            row.Dispose();
                    }
                }
                else
                {
                    // The user motor is loaded with the caller's password straight into
                    // availableMotors, without the customer type filter.
                    LoadSingleMotor(lUserSpecMotorID, ref availableMotors, strSecurity);
                }
            }
            return availableMotors.Count > 0;
        }

        /// <summary>
        /// Turns a fan code or a fan-motor code into motor codes from the link rows, then runs the
        /// motor-code overload for each one. That overload reports whether the shared list is
        /// non-empty, so once one motor has been added every later call also yields true. With no
        /// motor codes the result is false.
        /// </summary>
        public bool GetDataForMotorSelection(SelectionData pSelectionData, String strFanOrMotorCode, List<MotorPerfItem> availableMotors, int nCustomerID, bool bUseFanCode)
        {
            bool bRet = false;

            List<String> astrMotorCodes = new List<String>();

            if (bUseFanCode == true)
            {
                eCONTROL_TYPE nControlType = pSelectionData.GetInputData().GetControl();
                GetMotorsToRunUsingFanCode(strFanOrMotorCode, nControlType, pSelectionData.GetInputData().GetMotorManufacturer(), astrMotorCodes);
            }
            else
            {
                GetMotorsToRunUsingFanMotorCode(strFanOrMotorCode, astrMotorCodes);
            }

            foreach (String motorCode in astrMotorCodes)
            {
                bRet |= GetDataForMotorSelection(pSelectionData, availableMotors, motorCode, nCustomerID);
            }

            return bRet;
        }

        /// <summary>
        /// With a motor ID of 0, the manufacturer's series is loaded and only the first loaded
        /// motor of that type is copied. Otherwise the single motor is queried by ID. pMotorList is
        /// the caller's list itself, not a copy. It always returns true.
        /// </summary>
        public bool GetDataForMotorSelection(List<MotorPerfItem> availableMotors, int nMotorID, int nMotorTypeID, string strPassword)
        {
            bool bRet = true;
            List<MotorPerfItem> pMotorList = availableMotors;

            if (nMotorID == 0)
            {
                //load the series not the specific motor
                LoadMotorData(nMotorTypeID, strPassword);

                List<MotorPerfItem> pLoadedMotors = MotorData.GetLoadedMotorData(false);

                foreach (MotorPerfItem row in pLoadedMotors)
                {
                    if (row.m_nMotorTypeID == nMotorTypeID)
                    {
                        MotorPerfItem pMPI = new MotorPerfItem();
                        pMPI.CopyFrom(row);
                        pMotorList.Add(pMPI);
                        break;
                    }
                }
            }
            else
            {
                LoadSingleMotor(nMotorID, ref pMotorList, strPassword);

                // The fallback checks the whole caller list, so it runs only when that list was
                // empty before the call and the query added nothing.
                if (pMotorList.Count == 0) // If not found in DB, must be loaded in from engine file
                {
                    List<MotorPerfItem> pLoadedMotors = MotorData.GetLoadedMotorData(false);

                    foreach (MotorPerfItem row in pLoadedMotors)
                    {
                        if (row.m_nMotorID == nMotorID)
                        {
                            MotorPerfItem pMPI = new MotorPerfItem();
                            pMPI.CopyFrom(row);
                            pMotorList.Add(pMPI);
                            break;
                        }
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// All three tests must pass. An input of 400 V, 0 Hz and phase 3 accepts any three-phase
        /// 400 V motor, whatever its frequency.
        /// </summary>
        public bool DoesMotorMatchInputRequirements(InputSelectionData input, MotorPerfItem motor)
        {
            // As in CheckPhaseVoltageAndHz, 0 for voltage, frequency or phase means any.
            return (input.GetMotorVoltage() == motor.m_Voltage || input.GetMotorVoltage() == 0) &&
                   (input.GetMotorFrequency() == motor.m_Frequency || input.GetMotorFrequency() == 0) &&
                   (motor.m_Phase == input.GetMotorPhase() || input.GetMotorPhase() == 0);
        }

        /// <summary>
        /// Like the overload that takes a password, but it uses the fixed password and has no
        /// fallback to loaded motors. A type ID of 0 matches any type, so with both IDs 0 the first
        /// loaded motor is taken.
        /// </summary>
        public bool GetDataForMotorSelection(List<MotorPerfItem> availableMotors, int nMotorID, int nMotorTypeID)
        {
            bool bRet = true;
            List<MotorPerfItem> pMotorList = availableMotors;

            string strPassword = "";

            strPassword += "PLACEHOLDER_";
            strPassword += "MOTOR_DATA_";
            strPassword += "PASSWORD";


            if (nMotorID == 0)
            {
                //load the series not the specific motor
                LoadMotorData(nMotorTypeID, strPassword);

                List<MotorPerfItem> pLoadedMotors = MotorData.GetLoadedMotorData(false);

                foreach (MotorPerfItem row in pLoadedMotors)
                {
                    if (row.m_nMotorTypeID == nMotorTypeID || nMotorTypeID == 0)
                    {
                        MotorPerfItem pMPI = new MotorPerfItem();
                        pMPI.CopyFrom(row);
                        pMotorList.Add(pMPI);
                        break;
                    }
                }
            }
            else
            {
                LoadSingleMotor(nMotorID, ref pMotorList, strPassword);  //use the ID as now using seperate ID for un and watercooled motors
            }
            return bRet;
        }

        /// <summary>
        /// Collects the motor codes linked to a fan code for this control type, where -1 in a row
        /// accepts any control. Unlike GetFansToRunUsingConstructionCode, the manufacturer must
        /// match exactly; a 0 in the row is not a wildcard here. It returns true if any code was
        /// added.
        /// </summary>
        public bool GetMotorsToRunUsingFanCode(string strFanCode, eCONTROL_TYPE nControlType, int manufacturerCode, List<String> astrMotorCodes)
        {
            bool bRet = false;

            foreach (FanMotorLinkDataItem row in fanData.m_fanMotorLinkDataItemList)
            {
                if (row.m_strFanCode == strFanCode && manufacturerCode == row.m_nMotorManufacturer)
                {
                    if (row.m_nControl == -1 || row.m_nControl == (int)nControlType)
                    {
                        astrMotorCodes.Add(row.m_strMotorCode);
                        bRet = true;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Collects every motor code linked to this fan-motor code, repeats included, and returns
        /// true if any was found.
        /// </summary>
        public bool GetMotorsToRunUsingFanMotorCode(string strFanMotorCode, List<String> astrMotorCodes)
        {
            bool bRet = false;

            foreach (FanMotorLinkDataItem row in fanData.m_fanMotorLinkDataItemList)
            {
                if (row.m_strFanMotorCode == strFanMotorCode)
                {
                    astrMotorCodes.Add(row.m_strMotorCode);
                    bRet = true;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Copies into pFMLDItem the first link row that either has this fan-motor code, or has
        /// this fan code together with the given or the modified motor code. pFMLDItem is left
        /// unchanged when the result is false.
        /// </summary>
        public bool GetLinkedFanData(string strFanOrFanMotorCode, string strMotorCode, FanMotorLinkDataItem pFMLDItem)
        {
            bool bRet = false;

            string strModifiedMotorCode = strMotorCode;
            // A motor code of 14 characters or more gets a "c" at index 13. Both the original and
            // the modified code are tried against the link rows.
            if (!String.IsNullOrEmpty(strModifiedMotorCode) && strModifiedMotorCode.Length > 13)
                strModifiedMotorCode = strModifiedMotorCode.Substring(0, 13) + "c" + strModifiedMotorCode.Substring(14);

            // For example, the 16-character code "ABCDEFGHIJKLMNOP" is also tried as
            // "ABCDEFGHIJKLMcOP".
            foreach (FanMotorLinkDataItem item in fanData.m_fanMotorLinkDataItemList)
            {
                if (item.m_strFanMotorCode == strFanOrFanMotorCode ||
                    (item.m_strFanCode == strFanOrFanMotorCode && (item.m_strMotorCode == strMotorCode || item.m_strMotorCode == strModifiedMotorCode)))
                {
                    pFMLDItem.CopyFrom(item);
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Adds the ID of every performance row in the family. A fan with several rows is added
        /// several times. It always returns true.
        /// </summary>
        public bool GetFansForFanFamily(eFAN_FAMILY nFamilyID, List<Int64> radwFanIDs)
        {
            bool bRet = true;

            foreach (FanPerfItem item in fanData.m_fanPerfItemList)
            {
                if (item.m_nFanFamilyID == (int)nFamilyID)
                {
                    radwFanIDs.Add(item.m_FanID);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Copies the performance rows whose fan ID is in the list. Their construction must equal
        /// the input construction, unless the model code is longer than 10 characters, in which
        /// case any construction passes. A null model code throws. The result counts rows the list
        /// already held as well.
        /// </summary>
        public bool GetFanPerformanceRecords(List<Int64> radwFanIDs, InputSelectionData pInputs, ref List<FanPerfItem> fanPerfItemList)
        {
            foreach (FanPerfItem item in fanData.m_fanPerfItemList)
            {
                if (UtilityFunctions.IsNumberIdInArray(item.m_FanID, radwFanIDs))
                {
                    if ((int)(pInputs.GetFanConstruction()) == item.m_FanConstruction || pInputs.GetModelCode().Length > 10)
                    {
                        FanPerfItem fanPerfItem = new FanPerfItem();
                        fanPerfItem.CopyFrom(item);
                        fanPerfItemList.Add(fanPerfItem);
                    }
                }
            }
            return fanPerfItemList.Count > 0;
        }

        /// <summary>
        /// Returns the weight of the first row with this weight code whose shaft height is "*" or
        /// equals the parsed value exactly as a float. It returns 0.0 when no row matches.
        /// </summary>
        public double GetWeightForFan(string strFanWeightCode, float fShaftHeight)
        {
            double fWeight = 0.0;

            foreach (FanWeightsItem item in fanData.m_fanWeightsItemList)
            {
                if (item.m_ModelCode == strFanWeightCode)
                {
                    if (item.m_strShaftHeight == "*" || fShaftHeight == UtilityFunctions.ParseFloat(item.m_strShaftHeight))
                    {
                        fWeight = item.m_Weight;
                        break;
                    }
                }
            }
            return fWeight;
        }

        /// <summary>
        /// Takes the customer fields from the first row whose password matches. When none matches
        /// it returns false and leaves every ref argument as it was.
        /// </summary>
        public bool GetCustomerCodeAndIDFromPassword(string strPassword, ref int nCustomerID, ref string strCustomerCode,
                                                     ref string strCustomerModelCode, ref string strPFMCalcType)
        {
            bool bRet = false;

            foreach (CustomerDataItem item in fanData.m_customerDataItemList)
            {
                if (item.m_strPassword == strPassword)
                {
                    bRet = true;
                    strCustomerCode = item.m_strOEMCustomer;
                    nCustomerID = item.m_nCustomerID;
                    strCustomerModelCode = item.m_strCustomerModelCode;
                    strPFMCalcType = item.m_strMainsPowerCalcType;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// The same match as GetCustomerCodeAndIDFromPassword, with the three code formats also
        /// taken from the matching row.
        /// </summary>
        public bool GetCustomerDetailsFromPassword(string strPassword, ref int nCustomerID, ref string strCustomerCode, 
                                                          ref string strCustomerModelCode, ref string strPFMCalcType,
                                                          ref int nFanCodeFormat, ref int nMotorCodeFormat, ref int nFanMotorCodeFormat)
        {
            bool bRet = false;

            foreach (CustomerDataItem item in fanData.m_customerDataItemList)
            {
                if (item.m_strPassword == strPassword)
                {
                    bRet = true;
                    strCustomerCode = item.m_strOEMCustomer;
                    nCustomerID = item.m_nCustomerID;
                    strCustomerModelCode = item.m_strCustomerModelCode;
                    strPFMCalcType = item.m_strMainsPowerCalcType;
                    nFanCodeFormat = item.m_nFanCodeFormat;
                    nMotorCodeFormat = item.m_nMotorCodeFormat;
                    nFanMotorCodeFormat = item.m_nFanMotorCodeFormat;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Adds the fan IDs available to this customer, where "*" rows apply to every customer. It
        /// always returns true.
        /// </summary>
        public bool GetFansForCustomer(int nCustomerID, List<Int64> radwFanIDs)
        {
            bool bRet = true;

            foreach (FanAvailabilityItem item in fanData.m_fanAvailabilityItemList)
            {
                if (item.m_strCustomerID == "*" || UtilityFunctions.ParseInteger(item.m_strCustomerID) == nCustomerID)
                {
                    radwFanIDs.Add(item.m_lFanID);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Fills motorTypes with the distinct GP motor types that pass every filter: control type,
        /// environment, customer, manufacturer (0 means any), construction (-1 means any) and the
        /// motor dependency table. It always returns true.
        /// </summary>
        public bool GetMotorsForCustomer(int nCustomerID, MotorTypes motorTypes, InputSelectionData pInputs)
        {
            bool bRet = true;
            eCONTROL_TYPE nControlType = pInputs.GetControl();
            eENVIRONMENT nEnvironment = pInputs.GetEnvironment();

            bool bWantATEX = false;
            if (nEnvironment == eENVIRONMENT.EnvAtex)
                bWantATEX = true;

            bool bWantSmoke = false;
            if (nEnvironment == eENVIRONMENT.EnvMarine)
                bWantSmoke = true;

            bool bWantIM = false;
            if (nControlType == eCONTROL_TYPE.CtIm)
                bWantIM = true;

            foreach (MotorAvailabilityItem row in fanData.m_motorAvailabilityItemList.Where(cm => cm.m_nFanFamilyID == (int)eFAN_FAMILY.FfGp))
            {
                // CtUseAvailable accepts every row. Otherwise an integral-motor request accepts
                // only "im" rows, and any other control accepts only rows that are not "im".
                if ((nControlType == eCONTROL_TYPE.CtUseAvailable) || ((row.m_ControlType == "im" && bWantIM != false) || (row.m_ControlType != "im" && !bWantIM)))
                {
                    // Unless the environment is undefined, both flags must equal what is wanted.
                    // For ATEX, a row flagged ATEX but not smoke passes, while one flagged for
                    // both fails. An ordinary defined environment accepts only rows with neither
                    // flag set.
                    if ((nEnvironment == eENVIRONMENT.EnvNotDefined) ||
                        (((row.m_ATEXMotor != 0) == bWantATEX) && ((row.m_SmokeMotor != 0) == bWantSmoke)))
                    {
                        if (row.m_CustomerID == "*" || UtilityFunctions.ParseInteger(row.m_CustomerID) == nCustomerID)
                        {
                            if (pInputs.GetMotorManufacturer() == row.m_MotorManufacturerID || pInputs.GetMotorManufacturer() == 0)
                            {
                                if ((int)(pInputs.GetFanConstruction()) == row.m_nFanConstruction || row.m_nFanConstruction == -1)
                                {
                                    if (IsMotorValidForThisSelection(pInputs, row.m_MotorManufacturerID))
                                    {
                                        // Types are kept distinct by ID, so the description of the
                                        // first passing row for a type is the one stored.
                                        bool bFound = false;

                                        foreach (MotorTypeInfo info in motorTypes.Motor)
                                        {
                                            if (info.MotorTypeID == row.m_MotorManufacturerID)
                                            {
                                                bFound = true;
                                                break;
                                            }
                                        }
                                        if (!bFound)
                                        {
                                            MotorTypeInfo pInfo = new MotorTypeInfo();
                                            pInfo.MotorTypeID = row.m_MotorManufacturerID;
                                            pInfo.MotorTypeDesc = row.m_strMotorType;
                                            motorTypes.Motor.Add(pInfo);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Hands back the shared row itself rather than a copy. When no row matches, rFanDimensions
        /// keeps whatever it held. It always returns true.
        /// </summary>
        public bool GetFanDimensions(ref FanDimensionsItem rFanDimensions, int lFanID)
        {
            bool bRet = true;

            foreach (FanDimensionsItem item in fanData.m_fanDimensionsItemList)
            {
                if (item.m_lFanID == lFanID)
                {
                    rFanDimensions = item;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// A combination is disallowed when a row names this motor code, with the customer and fan
        /// each matching or set to -1. In every other case it is allowed.
        /// </summary>
        public bool IsFanMotorComboAllowed(int lFanID, string strMotorCode, int lCustomerID)
        {
            bool bRet = true;

            foreach (DisallowedFanMotorsItem item in fanData.m_disallowedFanMotorsItemList)
            {
                if (item.m_lCustomerID == lCustomerID || item.m_lCustomerID == -1)
                {
                    if (item.m_lFanID == lFanID || item.m_lFanID == -1)
                    {
                        if (item.m_strMotorCode == strMotorCode)
                        {
                            bRet = false;
                            break;
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Loads the manufacturer's motors and reports whether any of them matches the phase,
        /// voltage and frequency, where 0 means any value. isCustomMotor picks which loaded set is
        /// searched.
        /// </summary>
        public bool CheckPhaseVoltageAndHz(Int64 nMotorManufacturerID, int nMotorPhase,
                                                    int nMotorVoltage, int nMotorFreq, String strPassword, bool isCustomMotor)
        {
            bool bRet = false;

            LoadMotorData((int)nMotorManufacturerID, strPassword);

            List<MotorPerfItem> pLoadedMotors = MotorData.GetLoadedMotorData(isCustomMotor);

            foreach (MotorPerfItem row in pLoadedMotors)
            {
                if (row.m_nMotorTypeID == nMotorManufacturerID)
                {
                    if (nMotorPhase == row.m_Phase || nMotorPhase == 0)
                    {
                        if (nMotorVoltage == row.m_Voltage || nMotorVoltage == 0)
                        {
                            if (nMotorFreq == row.m_Frequency || nMotorFreq == 0)
                            {
                                bRet = true;
                                break;
                            }
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// The same check as CheckPhaseVoltageAndHz plus an exact speed ID, which has no wildcard.
        /// It always searches the standard loaded set.
        /// </summary>
        public bool CheckPhaseVoltageAndHzAndSpeed(int nMotorManufacturerID, int nMotorPhase,
                                                int nMotorVoltage, int nMotorFreq, int nSpeed, String strPassword)
        {
            bool bRet = false;

            LoadMotorData(nMotorManufacturerID, strPassword);

            List<MotorPerfItem> pLoadedMotors = MotorData.GetLoadedMotorData(false);

            foreach (MotorPerfItem row in pLoadedMotors)
            {
                if (row.m_nMotorTypeID == nMotorManufacturerID)
                {
                    if (nMotorPhase == row.m_Phase || nMotorPhase == 0)
                    {
                        if (nMotorVoltage == row.m_Voltage || nMotorVoltage == 0)
                        {
                            if (nMotorFreq == row.m_Frequency || nMotorFreq == 0)
                            {
                                if (nSpeed == row.m_MotorSpeedID)
                                {
                                    bRet = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            
            return bRet;
        }

        /// <summary>
        /// Returns the data version of the first item only. An empty list or a null first item
        /// gives an empty string.
        /// </summary>
        public string GetVersionData()
        {
            string rstrVer = "";

            foreach (VersionItem item in fanData.m_versionItemList)
            {
                if (item == null)
                    break;
                else
                    rstrVer = item.m_DataVersion;
                break;//should only be 1 version
            }

            return rstrVer;
        }


        /// <summary>
        /// Copies the three code formats of the first row for this customer. When no row matches
        /// the ref values keep what they held, and the method returns true either way.
        /// </summary>
        public bool GetFanMotorCodeFormat(int lCustomerID, ref int nFanCodeFormat, ref int nMotorCodeFormat, ref int nFanMotorCodeFormat)
        {
            bool bRet = true;

            foreach (CustomerDataItem item in fanData.m_customerDataItemList)
            {
                if (item.m_nCustomerID == lCustomerID)
                {
                    nFanCodeFormat = item.m_nFanCodeFormat;
                    nMotorCodeFormat = item.m_nMotorCodeFormat;
                    nFanMotorCodeFormat = item.m_nFanMotorCodeFormat;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// True when some dependency row names this manufacturer for the input construction, or for
        /// -1, which stands for any construction.
        /// </summary>
        public bool IsMotorValidForThisSelection(InputSelectionData pInputs, int nMotorManufacturerID)
        {
            bool bRet = false;

            int lFanConstruction = (int)(pInputs.GetFanConstruction());

            foreach (MotorDependencyItem item in fanData.m_motorDependencyItemList)
            {
                if (lFanConstruction == item.m_FanConstruction || item.m_FanConstruction == -1)
                {
                    if (nMotorManufacturerID == item.m_MotorManufacturerID)
                    {
                        bRet = true;
                        break;
                    }
                }
            }

            return bRet;
        }

        public bool GetPowerVoltageCoEffs(int lFanID, int nFreq, float fPower, int nPoles, ref ECoEffsItem rCoeffs)
        {
            bool bRet = false;

            // The coefficients are zeroed first, so a failed lookup leaves zeros in the caller's
            // item. On success the row is copied into it, so the shared row is never written.
            rCoeffs.m_fPowerCoeffA = 0.0f;
            rCoeffs.m_fPowerCoeffB = 0.0f;
            rCoeffs.m_fPowerCoeffC = 0.0f;
            rCoeffs.m_fPowerCoeffD = 0.0f;
            rCoeffs.m_fPowerCoeffE = 0.0f;
            rCoeffs.m_fPowerCoeffF = 0.0f;

            rCoeffs.m_fVoltageCoeffA = 0.0f;
            rCoeffs.m_fVoltageCoeffB = 0.0f;
            rCoeffs.m_fVoltageCoeffC = 0.0f;
            rCoeffs.m_fVoltageCoeffD = 0.0f;

            // Like the curve data, these coefficients use the fan curve equivalents map, not the
            // fan equivalents map.
            Int64 translatedFanID = 0;
            if (!fanData.m_FanCurveEquivalentsMap.TryGetValue(lFanID, out translatedFanID))
                translatedFanID = lFanID;

            // Rows are tested in list order and the first match wins. A row with kW, poles or
            // frequency set to 0 accepts any value, so such a row placed earlier hides more
            // specific rows after it.
            foreach (ECoEffsItem row in fanData.m_ECoEffsItemList)
            {
                if (row.m_nFanID == translatedFanID)
                {
                    if (row.m_fMotorkW == fPower || row.m_fMotorkW == 0.0f)
                    {
                        if (row.m_poles == 0 || row.m_poles == nPoles)
                        {
                            if (row.m_nFreq == nFreq || row.m_nFreq == 0)
                            {
                                rCoeffs.CopyFrom(row);
                                bRet = true;
                                break;
                            }
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Writes the fan code of the first link row with this fan-motor code. rstrFanCode is left
        /// unchanged when nothing matches.
        /// </summary>
        public bool GetFanCodeFromFanMotorCode(string strFanMotorCode, ref string rstrFanCode)
        {
            bool bRet = false;

            foreach (FanMotorLinkDataItem item in fanData.m_fanMotorLinkDataItemList)
            {
                if (item.m_strFanMotorCode == strFanMotorCode)
                {
                    rstrFanCode = item.m_strFanCode;
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// With no break in the loop, the last row with this fan ID is returned. It is the shared
        /// row, not a copy, and the result is null when no row matches.
        /// </summary>
        public FanPerfItem GetFanPerfRecordsFromFanID(long lFanID)
        {
            FanPerfItem fan = null;

            foreach (FanPerfItem item in fanData.m_fanPerfItemList)
            {
                if (lFanID == item.m_FanID)
                {
                    fan = item;
                }
            }

            return fan;
        }

        /// <summary>
        /// Adds the shared link rows whose customer ID matches exactly; there is no wildcard here.
        /// The result counts rows the list already held as well.
        /// </summary>
        public bool GetProductsForCustomer(int nCustomerID,  List<FanMotorLinkDataItem> rFanMotorList)
        {
            foreach (FanMotorLinkDataItem row in fanData.m_fanMotorLinkDataItemList)
            {
                if (row.m_nCustomerID == nCustomerID)
                {
                    rFanMotorList.Add(row);
                }
            }

            return rFanMotorList.Count > 0;
        }

        /// <summary>
        /// Only the first availability row with this manufacturer ID decides the answer; later rows
        /// for the same ID are never read.
        /// </summary>
        public bool IsIntegralMotor(int nMotorManufacturerID)
        {
            bool bRet = false;

            foreach (MotorAvailabilityItem row in fanData.m_motorAvailabilityItemList)
            {
                if (nMotorManufacturerID == row.m_MotorManufacturerID)
                {
                    if(row.m_ControlType == "im")
                        bRet = true;
                    break;
                }
            }

            return bRet;
        }



        /// <summary>
        /// Returns the first fan of this construction, available to the customer, that the model
        /// code points to, or 0 if none does. A row without a fan code is matched through its motor
        /// code. A row with a fan code only needs that code to appear anywhere in the model code.
        /// </summary>
        public int GetFanIDForFanMotorCombo(string strModelCode, int nFanConstruction, int nCustomerID)
        {
            int nFanId = 0;

            List<Int64> adwFanIDs = new List<Int64>();
            GetFansForCustomer(nCustomerID, adwFanIDs);

            foreach (FanPerfItem row in fanData.m_fanPerfItemList)
            {
                if (row.m_FanConstruction == nFanConstruction)
                {
                    if (String.IsNullOrEmpty(row.m_strFanCode))
                    {
                        // The row's motor code needs at least 12 characters. Its first 12 must
                        // occur in the model code at an index above 0, so a prefix at the very
                        // start does not count. The last two characters of both codes must be
                        // equal.
                        string strMotorCodePrefix = row.m_strMotorCode.Substring(0, 12);
                        if ((strModelCode.IndexOf(strMotorCodePrefix) > 0) &&
                            (strModelCode.Substring(strModelCode.Length - 2) == row.m_strMotorCode.Substring(row.m_strMotorCode.Length-2)) )
                        {
                            // Characters 10 to 12 of the model code are parsed as the fan size, so
                            // the model code needs at least 13 characters in this branch.
                            string strSizeSubstring = strModelCode.Substring(10, 3);
                            if (row.m_nSize == UtilityFunctions.ParseInteger(strSizeSubstring) && UtilityFunctions.IsNumberIdInArray(row.m_FanID, adwFanIDs))
                            {
                                nFanId = row.m_FanID;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if ((strModelCode.IndexOf(row.m_strFanCode) >= 0) && UtilityFunctions.IsNumberIdInArray(row.m_FanID, adwFanIDs))
                        {
                            nFanId = row.m_FanID;
                            break;
                        }
                    }
                }
            }

            return nFanId;
        }

        /// <summary>
        /// afCoeffs must hold at least nine elements, which are zeroed first so that a miss returns
        /// false with zeros. The first row matching family, VSD flag, power band and pole string,
        /// or "*", supplies the nine coefficients. The power band includes its minimum and excludes
        /// its maximum: with 0.75 and 1.1, a power of 0.75 matches but 1.1 falls to the next band.
        /// </summary>
        public bool GetPowerFromMainsCoeffs(float fMotorPower, string strPoles, string strFanFamily,
                                                    bool bHasVSD, float[] afCoeffs)
        {
            bool bRet = false;

            for (int i = 0; i < 9; i++)
                afCoeffs[i] = 0.0f;
            foreach (PowerFromMainsCoeffsItem row in fanData.m_powerFromMainsCoeffsItemList)
            {
                if (strFanFamily != row.m_strFanFamily)
                    continue;

                if (bHasVSD != row.m_bHasVSD)
                    continue;

                if (fMotorPower < row.m_fMotorKwMin || fMotorPower >= row.m_fMotorKwMax)
                    continue;

                if (strPoles != row.m_strPoleNumber && row.m_strPoleNumber != "*")
                    continue;

                afCoeffs[0] = row.m_fCoeffA;
                afCoeffs[1] = row.m_fCoeffB;
                afCoeffs[2] = row.m_fCoeffC;
                afCoeffs[3] = row.m_fCoeffD;
                afCoeffs[4] = row.m_fCoeffE;
                afCoeffs[5] = row.m_fCoeffF;
                afCoeffs[6] = row.m_fCoeffG;
                afCoeffs[7] = row.m_fCoeffH;
                afCoeffs[8] = row.m_fCoeffI;
                bRet = true;
                break;
            }

            return bRet;
        }

        /// <summary>
        /// Returns the minimum FMEG value of the first row whose five parameters each equal the
        /// input or are "*". The future value, installation category and pressure type come from
        /// the same row. With no match it returns 0 and leaves the refs unchanged.
        /// </summary>
        public int GetMinFMEGValue(string strPara1, string strPara2, string strPara3, string strPara4, string strPara5,
                                          ref string rstrInstallationCategory, ref string rstrPressureType, ref int nFutureMinFMEG)
        {
            int nRet = 0;

            foreach (MinFMEGValuesItem row in fanData.m_minFMEGValuesItemList)
            {
                if (row.m_strPara1 == strPara1 || row.m_strPara1 == "*")
                {
                    if (row.m_strPara2 == strPara2 || row.m_strPara2 == "*")
                    {
                        if (row.m_strPara3 == strPara3 || row.m_strPara3 == "*")
                        {
                            if (row.m_strPara4 == strPara4 || row.m_strPara4 == "*")
                            {
                                if (row.m_strPara5 == strPara5 || row.m_strPara5 == "*")
                                {
                                    nRet = row.m_minFMEGValues;
                                    nFutureMinFMEG = row.m_futureMinFMEGValues;
                                    rstrInstallationCategory = row.m_strInstallationCategory;
                                    rstrPressureType = row.m_strPressureType;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return nRet;
        }

        /// <summary>
        /// The first row matching customer, construction, environment, control type and m_strPara5
        /// sets the limits and label and ends the search. Rows use -1 or "*" as wildcards. When no
        /// row matches, all three outputs keep their values.
        /// </summary>
        public void GetFanTemperatureLimits(int nCustomerID, int nFanConstruction, eENVIRONMENT nEnv, int nMotorManufacturer,
                                          string controlType, String strPara5, ref int rnMaxTemp, ref int rnMinTemp, ref string rstrLabelText)
        {
            foreach (PlugFanTempLimitsItem row in fanData.m_PlugFanTempLimitsItemList)
            {
                if (row.m_nCustomerID == nCustomerID || row.m_nCustomerID == -1)
                {
                    if (row.m_nFanConstruction == nFanConstruction || row.m_nFanConstruction == -1)
                    {
                        if (row.m_nEnvironment == (int)nEnv || row.m_nEnvironment == -1)
                        {
                            if (row.m_strControlType == controlType || row.m_strControlType == "*")
                            {
                                if (row.m_strPara5 == strPara5 || row.m_strPara5 == "*")
                                {
                                    rnMaxTemp = row.m_maxTemp;
                                    rnMinTemp = row.m_minTemp;
                                    rstrLabelText = row.m_strLabelText;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True for the eight listed constructions and false for every other.
        /// </summary>
        public bool IsCombinedFanMotorPerf(eFAN_CONSTRUCTION nFanConstruction)
        {
            bool bRet = false;

            if (nFanConstruction == eFAN_CONSTRUCTION.eConstructionPlug || nFanConstruction == eFAN_CONSTRUCTION.eConstructionTown ||
                nFanConstruction == eFAN_CONSTRUCTION.eConstructionMobile || nFanConstruction == eFAN_CONSTRUCTION.eConstructionPond ||
                nFanConstruction == eFAN_CONSTRUCTION.eConstructionIntegrated || nFanConstruction == eFAN_CONSTRUCTION.eConstructionIndoor ||
                nFanConstruction == eFAN_CONSTRUCTION.eConstructionCustomer || nFanConstruction == eFAN_CONSTRUCTION.eConstructionRectangularBox)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Copies every RAL row of the fan or its equivalent. Unlike GetRALSoundData it applies no
        /// speed or K-factor range. It always returns true.
        /// </summary>
        public bool GetRALCoefficients(int lFanID, List<RALBasedSoundCorrectionItem> ralSoundDataList)
        {
            bool bRet = true;

            Int64 translatedFanID = 0;
            if (!fanData.m_FanEquivalentsMap.TryGetValue(lFanID, out translatedFanID))
                translatedFanID = lFanID;

            foreach (RALBasedSoundCorrectionItem item in fanData.m_RALBasedSoundCorrectionItemList)
            {
                if (item.m_FanID == translatedFanID)
                {
                    RALBasedSoundCorrectionItem pRALC = new RALBasedSoundCorrectionItem();
                    pRALC.CopyFrom(item);
                    ralSoundDataList.Add(pRALC);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Finds the specific code for a base code, manufacturer, control type and two variants.
        /// Rows use "*" or manufacturer 0 as wildcards, and the first match wins. A control type
        /// outside the four mapped ones becomes an empty string, which matches only "*" rows or
        /// rows with an empty connection.
        /// </summary>
        public bool LookUpSpecificModelCode(String strBaseCode, int nManufacturerID, eCONTROL_TYPE eControlType,
                                                    String rstrVar1, String rstrVar2, ref String rstrResultCode)
        {
            bool bRet = false;

            string strControlType = ConvertControlType(eControlType);

            foreach (ModelCodeLookupItem row in fanData.m_modelCodeLookupItemList)
            {
                if ((row.m_strBaseModelCode == strBaseCode || row.m_strBaseModelCode == "*"))
                {
                    if ((row.m_nManufacturerID == nManufacturerID || row.m_nManufacturerID == 0) )
                    {
                        if (row.m_strFreqConvConnection == strControlType || row.m_strFreqConvConnection == "*")
                        {
                            if (row.m_strVariant1 == rstrVar1 || row.m_strVariant1 == "*")
                            {
                                if (row.m_strVariant2 == rstrVar2 || row.m_strVariant2 == "*")
                                {
                                    bRet = true;
                                    rstrResultCode = row.m_strSpecificModelCode;
                                    break;
                                }
                            }
                        }
                    }
                }
            }


            return bRet;
        }

        /// <summary>
        /// The reverse of LookUpSpecificModelCode. Here the wildcards sit on the input side:
        /// manufacturer -1, CtUseAvailable and variant "*". On a match it writes back the base
        /// code, manufacturer and variants, and turns the row's connection into a control type.
        /// </summary>
        public bool LookUpBaseModelCode(String strSpecificModelCode, ref int nManufacturerID, ref eCONTROL_TYPE eControlType,
                                                    ref string rstrVar1, ref string rstrVar2, ref string rstrBaseCode)
        {
            bool bRet = false;

            string strControlType = "";

            if (eControlType == eCONTROL_TYPE.CtFc)
                strControlType = "FreqConv";
            else if (eControlType == eCONTROL_TYPE.CtFcLoose)
                strControlType = "FCLoose";
            else if (eControlType == eCONTROL_TYPE.CtFcNotSupplied)
                strControlType = "FCNotSupplied";
            else if (eControlType == eCONTROL_TYPE.CtIm)
                strControlType = "IntegralMotor";

            foreach (ModelCodeLookupItem row in fanData.m_modelCodeLookupItemList)
            {
                if (row.m_strSpecificModelCode == strSpecificModelCode)
                {
                    if (row.m_nManufacturerID == nManufacturerID || nManufacturerID == -1)
                    {
                        if (row.m_strFreqConvConnection == strControlType || eControlType == eCONTROL_TYPE.CtUseAvailable)
                        {
                            if (row.m_strVariant1 == rstrVar1 || rstrVar1 == "*")
                            {
                                if (row.m_strVariant2 == rstrVar2 || rstrVar2 == "*")
                                {
                                    bRet = true;
                                    rstrBaseCode = row.m_strBaseModelCode;
                                    nManufacturerID = row.m_nManufacturerID;

                                    if (row.m_strFreqConvConnection == "FreqConv")
                                    {
                                        eControlType = eCONTROL_TYPE.CtFc;
                                    }
                                    else if (row.m_strFreqConvConnection == "FCLoose")
                                    {
                                        eControlType = eCONTROL_TYPE.CtFcLoose;
                                    }
                                    else if (row.m_strFreqConvConnection == "FCNotSupplied")
                                    {
                                        eControlType = eCONTROL_TYPE.CtFcNotSupplied;
                                    }
                                    else if (row.m_strFreqConvConnection == "IntegralMotor")
                                    {
                                        eControlType = eCONTROL_TYPE.CtIm;
                                    }
                                    else if(row.m_strFreqConvConnection != "*")
                                    {
                                        bRet = false;
                                    }

                                    rstrVar1 = row.m_strVariant1;
                                    rstrVar2 = row.m_strVariant2;

                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Looks the fan code up as a base code and returns that row's specific code as the motor
        /// code, together with the row's variants. Manufacturer -1 and variant "*" act as wildcards
        /// on the input side. The first matching row wins.
        /// </summary>
        public bool LookUpMotorFromFanCode(string strFanModelCode, ref int nManufacturerID, eCONTROL_TYPE eControlType,
                                                 ref string rstrVar1, ref string rstrVar2, ref string rstrMotorCode)
        {
            bool bRet = false;

            foreach (ModelCodeLookupItem row in fanData.m_modelCodeLookupItemList)
            {
                if (row.m_strBaseModelCode == strFanModelCode)
                {
                    if (row.m_nManufacturerID == nManufacturerID || nManufacturerID == -1)
                    {
                        if (row.m_strVariant1 == rstrVar1 || rstrVar1 == "*")
                        {
                            if (row.m_strVariant2 == rstrVar2 || rstrVar2 == "*")
                            {
                                bRet = true;
                                rstrMotorCode = row.m_strSpecificModelCode;
                                rstrVar1 = row.m_strVariant1;
                                rstrVar2 = row.m_strVariant2;
                                break;
                            }
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Copies the VSD power, input current and fan power of the first row with this fan-motor
        /// code. The refs are left unchanged when none matches.
        /// </summary>
        public bool LookUpVSDDataFromModelCode(string strFanModelCode, ref float fVSDPower, ref float fInputCurrent, ref float fFanPower)
        {
            bool bRet = false;

            foreach (VSDDataItem item in fanData.m_VSDDataItemList)
            {
                if (item.m_strFanMotorCode == strFanModelCode)
                {
                    fVSDPower = item.m_fVSDPower;
                    fInputCurrent = item.m_fInputCurrent;
                    fFanPower = item.m_fFanPower;
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Unless the type is in m_adwLoadedMotors, queries the motor store by type and password
        /// with a null result list, so the loaded rows stay inside MotorData and are read later
        /// through GetLoadedMotorData. It returns true only when the type was already in the set.
        /// </summary>
        protected bool LoadMotorData(int lMotorType, string strPassword)
        {
            bool bRet = false;

            if (!UtilityFunctions.IsNumberIdInArray(lMotorType, m_adwLoadedMotors.ToList()))
            {
                Dictionary<string, string> queryCriteria = new Dictionary<string, string>();
                queryCriteria.Add("MotorTypeID", lMotorType.ToString());
                queryCriteria.Add("Password", strPassword);
                MotorData.GetMotorPerfData(queryCriteria, null, false);
            }
            else
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Maps the four frequency converter and integral motor control types to the connection
        /// names used in the model code lookup rows. Every other control type maps to an empty
        /// string.
        /// </summary>
        protected string ConvertControlType(eCONTROL_TYPE eControlType)
        {
            string strControlType = "";

            if (eControlType == eCONTROL_TYPE.CtFc)
                strControlType = "FreqConv";
            else if (eControlType == eCONTROL_TYPE.CtFcLoose)
                strControlType = "FCLoose";
            else if (eControlType == eCONTROL_TYPE.CtFcNotSupplied)
                strControlType = "FCNotSupplied";
            else if (eControlType == eCONTROL_TYPE.CtIm)
                strControlType = "IntegralMotor";

            return strControlType;
        }
    }
}
