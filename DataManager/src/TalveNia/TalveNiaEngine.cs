/*
 * Exposes the engine's external entry points, each taking and returning XML strings and an
 * integer. A selection call turns commas into dots, deserializes the inputs, initialises and loads
 * a PlugDataManager, runs PlugFanSelection on a SelectionData, and serializes that SelectionData
 * back as the output. Each stage runs only while the error code is still ErrOk, and a failed call
 * that produced no results gets an error result added before serialization. GetAvailableMotors
 * takes a looser path and returns a motor count rather than an error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.IO;
using _FS_ENUMS;
using System.Runtime.InteropServices;
using DataManager;
using static DataManager.PlugDataManager;
using TalveNia.MotorSelect;

namespace TalveNia
{
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;

    public class TalveNiaEngine : ITalveNia
    {
        //-------------------- Core external functions ---------------------------

        public TalveNiaEngine()
        { }

        /// <summary>
        /// Returns the eFS_ERROR value cast to int, and fills strOutputs even when that value is an
        /// error.
        /// </summary>
        public int SelectFans(string strInputs, ref string strOutputs)
        {
            // Check the protocol - Just for testing the comms
            if (strInputs == "hello")
            {
                strOutputs = "How do you do";
                return (int)eFS_ERROR.ErrOk;
            }

            // Replaces every comma in the whole XML with a dot, so a decimal comma such as 1,5
            // reaches the parser as 1.5; commas inside text values are changed too.
            strInputs = ConvertInputsToInternalNumbers(strInputs);

            eFS_ERROR nErr = eFS_ERROR.ErrOk;

            Translation pTrans = new Translation();

            // TRANSLATE THE INPUTS FROM XML
            InputSelectionData pInputData = new InputSelectionData();
            try
            {
                nErr = pTrans.TransferXMLToInputData(strInputs, ref pInputData);
            }
            catch (Exception)
            {
                // TransferXMLToInputData catches its own parse errors, so this handler covers only
                // failures outside that catch, such as serializer construction.
                nErr = eFS_ERROR.ErrBadFormedXml;
            }

            PlugDataManager pDataMgr = new PlugDataManager();

            SelectionData selectionData = new SelectionData();

            if (nErr == eFS_ERROR.ErrOk)
            {
                // The DLL path, data path and file name come from the parsed inputs, so loading
                // can only start after a good parse.
                pDataMgr.Initialise(pInputData.DLLPath, pInputData.DataPath, pInputData.DataFileName);
                nErr = pDataMgr.LoadPersistentData();
                // Assigned even when loading fails; after a parse failure selectionData keeps the
                // default inputs created by its constructor.
                selectionData.m_inputData = pInputData;
            }

            if (nErr == eFS_ERROR.ErrOk)
            {
                PlugFanSelection pSelection = new PlugFanSelection();

                pSelection.SetDataManager(pDataMgr);

                nErr = pSelection.SelectFans(selectionData);
            }

            // Runs after every path, including early failures, so a failed run with no results
            // still outputs one result carrying the error code and its message.
            GenerateErrorResultIfRequired(selectionData, nErr);

            // TRANSLATE THE OUTPUT TO XML
            pTrans.TransferResultSelectionDataToXMLString(selectionData, ref strOutputs, strInputs, pInputData.GetDebugMode());

            return (int)nErr;
        }

        /// <summary>
        /// Follows the same pipeline as SelectFans, with a second XML string of custom motor data
        /// that is parsed after the inputs and passed to the data manager once the persistent data
        /// has loaded.
        /// </summary>
        public int SelectFansCustomMotors(string strInputs, string strMotors, ref string strOutputs)
        {
            // Check the protocol - Just for testing the comms
            if (strInputs == "hello")
            {
                strOutputs = "How do you do";
                return (int)eFS_ERROR.ErrOk;
            }

            strInputs = ConvertInputsToInternalNumbers(strInputs);
            // The motor XML gets the same comma-to-dot conversion as the inputs.
            strMotors = ConvertInputsToInternalNumbers(strMotors);

            eFS_ERROR nErr = eFS_ERROR.ErrOk;

            Translation pTrans = new Translation();

            // TRANSLATE THE INPUTS FROM XML
            InputSelectionData pInputData = new InputSelectionData();
            CustomMotorData customMotors = new CustomMotorData();
            try
            {
                nErr = pTrans.TransferXMLToInputData(strInputs, ref pInputData);

                if (nErr == eFS_ERROR.ErrOk)
                {
                    // This call has no catch of its own, so bad, empty or null motor XML throws
                    // into the catch below and gives ErrBadFormedXml.
                    nErr = pTrans.TransferXMLToMotorData(strMotors, ref customMotors);
                }

                // Runs whatever code the earlier steps returned without throwing, so an empty
                // motor string or a motor set with no performance rows reports
                // ErrMissingCustomMotorData even over an input-parse error.
                if (string.IsNullOrEmpty(strMotors) || (customMotors != null && customMotors.MotorPerfItem.Count() <= 0))
                {
                    nErr = eFS_ERROR.ErrMissingCustomMotorData;
                }
                
            }
            catch (Exception)
            {
                nErr = eFS_ERROR.ErrBadFormedXml;
            }

            // Set on pInputData whatever nErr is; selectionData only takes that object when
            // parsing succeeded.
            pInputData.IsCustomMotorSelection = true;

            PlugDataManager pDataMgr = new PlugDataManager();

            SelectionData selectionData = new SelectionData();
            
            if (nErr == eFS_ERROR.ErrOk)
            {
                pDataMgr.Initialise(pInputData.DLLPath, pInputData.DataPath, pInputData.DataFileName);
                nErr = pDataMgr.LoadPersistentData();
                if (nErr == eFS_ERROR.ErrOk)
                {
                    // Custom motors are passed in only after LoadPersistentData succeeds, and a
                    // failure here stops the selection.
                    nErr = pDataMgr.SetCustomMotors(customMotors);
                }
                selectionData.m_inputData = pInputData;
            }
            
            if (nErr == eFS_ERROR.ErrOk)
            {
                PlugFanSelection pSelection = new PlugFanSelection();

                pSelection.SetDataManager(pDataMgr);

                nErr = pSelection.SelectFans(selectionData);
            }

            GenerateErrorResultIfRequired(selectionData, nErr);

            // TRANSLATE THE OUTPUT TO XML
            pTrans.TransferResultSelectionDataToXMLString(selectionData, ref strOutputs, strInputs, pInputData.GetDebugMode());

            return (int)nErr;
        }


        /// <summary>
        /// Adds a result only for a failed run that has no results, setting its success flag and
        /// translated message. A failure that already produced results is left as it is, and
        /// nothing is added to a successful run with no results.
        /// </summary>
        private void GenerateErrorResultIfRequired(SelectionData pSelectionData, eFS_ERROR err)
        {
            if(err != eFS_ERROR.ErrOk && pSelectionData.GetResultCount() == 0)
            {
                ResultSelectionData pResultSel = new ResultSelectionData();
                pResultSel.SetSuccessFlag(err);
                pResultSel.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(err));
                pSelectionData.AddResult(pResultSel);
            }
        }

        /// <summary>
        /// Uses the single-path Initialise and returns whatever string CreateDataFiles produces.
        /// </summary>
        public string CreateDataFiles(string strDataPath)
        {
            PlugDataManager pDataMgr = new PlugDataManager();

            pDataMgr.Initialise(strDataPath);

            return pDataMgr.CreateDataFiles();
        }

        private string CreateXMLStringFromListPair(List<Tuple<string, string>> keysVals)
        {
            return "";
        }

        /// <summary>
        /// A null input stays null through the null-conditional operator.
        /// </summary>
        private string ConvertInputsToInternalNumbers(string strInputs)
        {
            return strInputs?.Replace(',', '.');
        }


        /// <summary>
        /// Returns the number of motor types found, not an error code; the parse and load results
        /// are not checked, so a failure shows only in the count and the output XML.
        /// </summary>
        public int GetAvailableMotors(string strInputXML, ref string strOutputXML)
        {
            PlugDataManager pDataMgr = new PlugDataManager();

            PlugFanSelection pSelection = new PlugFanSelection();

            pSelection.SetDataManager(pDataMgr);

            Translation pTrans = new Translation();

            // TRANSLATE THE INPUTS FROM XML
            SelectionData selectionData = new SelectionData();
            // Passing the field by ref lets the deserialized object replace selectionData's inputs
            // directly. Unlike the selection calls, no comma conversion is applied first.
            pTrans.TransferXMLToInputData(strInputXML, ref selectionData.m_inputData);

            bool bDebugMode = selectionData.GetInputData().GetDebugMode();
            
            
            string strDataPath = "";
            string strDataFileName = ""; 
            string strDLLPath = "";

            if (selectionData.GetInputData() != null)
            {
                strDataFileName = selectionData.GetInputData().GetDataFileName();
                strDataPath = selectionData.GetInputData().GetDataPath();
                strDLLPath = selectionData.GetInputData().GetDLLPath();
                
                // Overrides any manufacturer given in the XML with 0 before GetMotorTypes reads
                // these inputs.
                selectionData.GetInputData().SetMotorManufacturer(0);
            }

            if (bDebugMode)
            {
                // In debug mode the raw input XML is written to DebugMotorInputs.xml under the
                // data path, and any write failure is swallowed so it cannot stop the motor
                // lookup.
                string strDebugFile = selectionData.GetInputData().GetDataPath() + "\\DebugMotorInputs.xml";

                try
                {
                    using (StreamWriter sw = new StreamWriter(strDebugFile))

                        sw.Write(strInputXML);
                }
                catch
                {
                    
                }
            }

            // When only a data path is given, it also serves as the DLL path.
            if (!string.IsNullOrEmpty(strDataPath) && string.IsNullOrEmpty(strDLLPath) )
            {
                strDLLPath = strDataPath;
            }

            // Without a file name the single-path Initialise is used; both branches discard the
            // LoadPersistentData result.
            if (string.IsNullOrEmpty(strDataFileName))
            {
                pDataMgr.Initialise(strDataPath);
                pDataMgr.LoadPersistentData();
            }
            else
            {
                pDataMgr.Initialise(strDLLPath, strDataPath, strDataFileName);
                pDataMgr.LoadPersistentData();
            }
            
            MotorTypes motorTypes = new MotorTypes();

            pSelection.GetMotorTypes(selectionData, motorTypes);

            pTrans.TransferMotorTypesToXMLString(ref strOutputXML, motorTypes);
            
            return motorTypes.Motor.Count;
        }
    }

    // ======================================================
    //                 UNMANAGED
    // ======================================================
    internal sealed class NativeMethods
    {
        /// <summary>Allocates a new console for the calling process.</summary>
        /// <returns>nonzero if the function succeeds; otherwise, zero.</returns>
        /// <remarks>A process can be associated with only one console, so the AllocConsole function fails if the calling process already has a console.</remarks>
        [DllImport("kernel32.dll")]
        public static extern bool AllocConsole();

        /// <summary>
        /// Detaches the calling process from its console.
        /// </summary>
        /// <returns>nonzero if the function succeeds; otherwise, zero.</returns>
        /// <remarks>If the calling process is not already attached to a console, the error code returned is ERROR_INVALID_PARAMETER (87).</remarks>
        [DllImport("kernel32.dll")]
        public static extern bool FreeConsole();
    }   
}
