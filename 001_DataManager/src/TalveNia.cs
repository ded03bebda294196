using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using _FS_ENUMS;
using DataManager;

[Serializable]
[XmlType("RunResult")]
public class SelectionData
{
    // -----------------------------------------------------
    // One data set for the inputs
    // Another data set for the results
    // -----------------------------------------------------
    [XmlElement("Inputs")]
    public InputSelectionData m_inputData;

    [XmlArray("AllFanResults")]
    public List<ResultSelectionData> m_resultDataList;

    // Other bits
    [XmlIgnore]
    public int m_nResultCount;

    public SelectionData()
    {
        m_nResultCount = 0;
        m_inputData = new InputSelectionData();
        m_resultDataList = new List<ResultSelectionData>();
    }

    public void Dispose()
    {
        m_resultDataList.Clear();
    }

    public InputSelectionData GetInputData()
    {
        return m_inputData;
    }

    public ResultSelectionData CreateNewResult()
    {
        ResultSelectionData pResult = new ResultSelectionData();

        AddResult(pResult);

        return pResult;
    }

    public ResultSelectionData CreateNewResult(ResultSelectionData pResultToCopy)
    {
        ResultSelectionData pResult = new ResultSelectionData(pResultToCopy);

        AddResult(pResult);

        return pResult;
    }

    public void AddResult(ResultSelectionData pResult)
    {
        m_nResultCount++;
        pResult.ResultNumber = m_nResultCount;
        m_resultDataList.Add(pResult);
    }

    public int GetResultCount()
    {
        return m_resultDataList.Count;
    }

    public ResultSelectionData GetResultHeadPosition()
    {
        return m_resultDataList[0];
    }

    public ResultSelectionData GetNextResult(int nPos)
    {
        if (nPos < m_resultDataList.Count)
        {
            return m_resultDataList[nPos];
        }
        else
        {
            return null;
        }
    }

    public void RemoveLastResult()
    {
        m_resultDataList.RemoveAt(m_resultDataList.Count - 1);
    }

    public IEnumerable<ResultSelectionData> GetResults()
    {
        return m_resultDataList;
    }

    public ResultSelectionData GetResultAtIndex(int selectedIndex)
    {
        ResultSelectionData pResult = null;

        if (selectedIndex < m_resultDataList.Count)
        {
            pResult = m_resultDataList[selectedIndex];
        }

        return pResult;
    }
}


public class Translation
{
    public Translation()
    { }

    public void Dispose()
    {
    }

    public eFS_ERROR TransferMotorTypesToXMLString(ref string strOutputXML, TalveNia.MotorSelect.MotorTypes motorTypes)
    {
        eFS_ERROR nErr = eFS_ERROR.ErrOk;

        var xs = new XmlSerializer(motorTypes.GetType());

        using (var sw = new StringWriter())
        {
            using (var wr = XmlWriter.Create(sw))
            {
                var ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                xs.Serialize(wr, motorTypes, ns);

                strOutputXML = sw.ToString();

                nErr = eFS_ERROR.ErrOk;
            }
        }

        return nErr;
    }

    public string TransferInputDataToXMLString(InputSelectionData inputs)
    {
        string strReturnXML = "";

        var xs = new XmlSerializer(inputs.GetType());

        using (var sw = new StringWriter())
        {
            using (var wr = XmlWriter.Create(sw))
            {
                var ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                xs.Serialize(wr, inputs, ns);

                strReturnXML = sw.ToString();
            }
        }

        return strReturnXML;
    }

    public string TransferMotorDataToXMLString(CustomMotorData motors)
    {
        string strReturnXML = "";

        var xs = new XmlSerializer(motors.GetType());

        using (var sw = new StringWriter())
        {
            using (var wr = XmlWriter.Create(sw))
            {
                var ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                xs.Serialize(wr, motors, ns);

                strReturnXML = sw.ToString();
            }
        }

        return strReturnXML;
    }


    public eFS_ERROR TransferResultSelectionDataToXMLString(SelectionData selectionData
                                                    , ref string strXML
                                                    , string strXMLInputs
                                                    , bool bSaveToFile = false)
    {
        eFS_ERROR nErr = eFS_ERROR.ErrOk;

        var xs = new XmlSerializer(selectionData.GetType());

        using (var sw = new StringWriter())
        {
            using (var wr = XmlWriter.Create(sw))
            {
                var ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                xs.Serialize(wr, selectionData, ns);

                strXML = sw.ToString();

                nErr = eFS_ERROR.ErrOk;
            }
        }

        return nErr;
    }

    public eFS_ERROR TransferXMLToInputData(string strXML, ref InputSelectionData pInputData)
    {
        eFS_ERROR nErr = eFS_ERROR.ErrBadFormedXml;
        pInputData.SetMinNumberOfFans(1);
        pInputData.SetMaxNumberOfFans(1);

        var xs = new XmlSerializer(typeof(InputSelectionData));
        try
        {
            using (StringReader sr = new StringReader(strXML))
            {
                pInputData = (InputSelectionData) xs.Deserialize(sr);
                nErr = eFS_ERROR.ErrOk;
            }
        }
        catch (Exception)
        {
            // Malformed or mismatched XML leaves the inputs as they were and nErr at ErrBadFormedXml.
        }

        return nErr;
    }

    internal eFS_ERROR TransferXMLToMotorData(string strMotors, ref CustomMotorData customMotors)
    {
        eFS_ERROR nErr = eFS_ERROR.ErrMissingCustomMotorData;

        var xs = new XmlSerializer(typeof(CustomMotorData));
        using (StringReader sr = new StringReader(strMotors))
        {
            customMotors = (CustomMotorData)xs.Deserialize(sr);
            nErr = eFS_ERROR.ErrOk;
        }

        return nErr;
    }


    public eFS_ERROR TransferXMLToSelectionData(string strXML, ref SelectionData pSelectionData)
    {
        eFS_ERROR nErr = eFS_ERROR.ErrBadFormedXml;

        InputSelectionData pInputData = (pSelectionData.GetInputData());
        pInputData.SetMinNumberOfFans(1);
        pInputData.SetMaxNumberOfFans(1);

        var xs = new XmlSerializer(typeof(SelectionData));
        try
        {
            using (StringReader sr = new StringReader(strXML))
            {
                pSelectionData = (SelectionData)xs.Deserialize(sr);
                nErr = eFS_ERROR.ErrOk;
            }
        }
        catch (Exception)
        {
            // Malformed or mismatched XML leaves the selection as it was and nErr at ErrBadFormedXml.
        }

        return nErr;
    }


    public eFS_ERROR TransferXMLToMotorTypeData(string strXML, ref TalveNia.MotorSelect.MotorTypes motors)
    {
        eFS_ERROR nErr = eFS_ERROR.ErrBadFormedXml;

        var xs = new XmlSerializer(typeof(TalveNia.MotorSelect.MotorTypes));
        using (StringReader sr = new StringReader(strXML))
        {
            motors = (TalveNia.MotorSelect.MotorTypes)xs.Deserialize(sr);
            nErr = eFS_ERROR.ErrOk;
        }

        return nErr;
    }


    public string TranslateSuccessFlag(eFS_ERROR nErr)
    {
        string strErr = "";

        List<string> strErrList = new List<string>() {  "Pass",  
                                                        "AHU casing is too small for the fan",  
                                                        "Input XML is badly formed" ,  
                                                        "Operating point is below minimum surge line" ,  
                                                        "Operating point is above maximum surge line" ,  
                                                        "Taper hub not available for this fan" ,  
                                                        "No Suitable Motor Found",  
                                                        "Fan did not converge",  
                                                        "Maximum RPM for this fan has been exceeded" ,  
                                                        "Selected RPM is less the the minimum for this fan",  
                                                        "KW is greater than the maximum allowed for this fan",  
                                                        "KW is less  than the maximum allowed for this fan",  
                                                        "No fan found to meet size criteria or construction" ,  
                                                        "Invalid environment entered" , 
                                                        "Invalid controller type entered" , 
                                                        "Integral motor is not available with ATEX fans"   ,
                                                        "Invalid motor selection method entered" ,  
                                                        "Invalid selection type entered" , 
                                                        "Invalid inlet screen option entered" , 
                                                        "Invalid hub type entered" ,        
                                                        "Data File Not Found" , 
                                                        "Taper Hub not available with ATEX Fans" , 
                                                        "Invalid Customer Password Entered" , 
                                                        "Invalid connection method entered or invalid AHU width and or height entered",
                                                        "Invalid thermistor selection entered" , 
                                                        "Invalid starting time calculation method entered" , 
                                                        "Invalid - Min fan size greater than max fan size" ,  
                                                        "Invalid fan minimum or maximum value entered" ,  
                                                        "Motor type requested is not available" ,  
                                                        "Invalid motor phase, frequency or voltage entered" ,  
                                                        "Temperature entered is invalid for this fan" ,  
                                                        "Elevation should be between 0 and 4000m" ,  
                                                        "The operating frequency should be 10-100Hz or enter 0 for optimum",  
                                                        "Input air density or calculated air density should be between 0.5 and 2 kg/m3" ,  
                                                        "Motor Selection Margin cannot be negative" , 
                                                        "An invalid model code has been entered" , 
                                                        "Linked motor code not found in Motor Table Check Voltage" ,
                                                        "EC Motors Construction(2,3) must use Voltage Control(2)" , 
                                                        "The selected operating frequency for this motort is invalid" ,  
                                                        "Incorrect Data file version" , 
                                                        "Unable to load the data warehouse DLL" ,  
                                                        "Error loading functions from the Data Warehouse DLL" ,
                                                        "Motor Failed - Less than part load limit",
                                                        "Motor Failed - Controller not allowed with 2 speed motors",  
                                                        "Motor Failed - Motor not valid with speed selection",  
                                                        "Invalid STYR option given",  
                                                        "Negative pressure calculated - invalid inputs",
                                                        "Unable to select using constant airlfow",
                                                        "Handing type not available - please use 0 for not defined" , 
                                                        "Ducted inlet/Ducted outlet(3) is the only available duct type" , 
                                                        "Enter Either Total OR Static pressure not both",
                                                        "Belt drive not available with clutch option",
                                                        "Clutch only allowed with GX fan",
                                                        "Constant Airflow Only Allowed with Clutch Drive",
                                                        "LF Wheel type not allowed with Clutch Drive",
                                                        "Connection method not allowed with Clutch Drive",
                                                        "Incorrect version for the Motor data file",
                                                        "Freq is not allowed",
                                                        "Unspecified Error",
                                                        "Unspecified Error",
                                                        "Unspecified Error",
                                                        "Unspecified Error",
                                                        "Unspecified Error",
                                                        "Cannot selection motor with Freq Conv. Attached",
                                                        "Unspecified Error",
                                                        "Unspecified Error",
                                                        "Unspecified Error",
                                                        "Missing custom motor data",
                                                        "Three speed control is not available with ATEX fans",
                                                        "EC fans require a control",
                                                        "Operating point is outside the fan's low airflow limit",
                                                        "Operating point is outside the fan's high airflow limit",
                                                        "Motor data not available",
                                                        "Thermistor option not available for this motor" };

        if ((int)nErr < strErrList.Count)
        {
            strErr = strErrList[(int)nErr];
        }

        return strErr;
    }
}
