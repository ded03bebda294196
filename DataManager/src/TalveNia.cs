/*
 * Converts selection inputs, results and motor lists between objects and XML strings using
 * XmlSerializer. SelectionData is the serialized run record: an Inputs element plus an
 * AllFanResults array, with results numbered as they are added. Translation has serialize methods
 * that write through a StringWriter with the default namespace declarations removed. Its
 * deserialize methods return an eFS_ERROR code and replace the caller's object through a ref
 * parameter; some catch parse failures and report ErrBadFormedXml, while others let the
 * serializer's exception reach the caller.
 */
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

    /// <summary>
    /// Only empties the result list; the inputs object is kept.
    /// </summary>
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

    /// <summary>
    /// Numbers each result from the running counter before appending it. Example: three adds give
    /// ResultNumber 1, 2 and 3; after RemoveLastResult the next add gets 4, because the counter is
    /// never decremented.
    /// </summary>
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

    /// <summary>
    /// Throws ArgumentOutOfRangeException when there are no results, so check GetResultCount first.
    /// </summary>
    public ResultSelectionData GetResultHeadPosition()
    {
        return m_resultDataList[0];
    }

    /// <summary>
    /// Returns the result at zero-based nPos, or null once nPos reaches the list size; a negative
    /// nPos throws.
    /// </summary>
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

    /// <summary>
    /// Removes from the list only, leaving the numbering counter unchanged; on an empty list
    /// RemoveAt throws.
    /// </summary>
    public void RemoveLastResult()
    {
        m_resultDataList.RemoveAt(m_resultDataList.Count - 1);
    }

    public IEnumerable<ResultSelectionData> GetResults()
    {
        return m_resultDataList;
    }

    /// <summary>
    /// Like GetNextResult, gives null for an index at or past the end but throws for a negative
    /// one.
    /// </summary>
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
                // Mapping the empty prefix to the empty namespace stops the serializer adding the
                // xsi and xsd namespace declarations to the root element.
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


    /// <summary>
    /// Serializes the whole SelectionData, inputs and all results, into strXML and returns ErrOk; a
    /// serializer failure surfaces as an exception rather than as an error code.
    /// </summary>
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

    /// <summary>
    /// Sets the minimum and maximum fan counts to 1 on the caller's object first. A successful
    /// parse replaces that object with the deserialized one, so those values remain only when
    /// parsing fails and the original is kept.
    /// </summary>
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

    /// <summary>
    /// This method has no catch, so malformed, empty or null XML throws to the caller instead of
    /// returning an error code.
    /// </summary>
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


    /// <summary>
    /// The fan-count defaults go onto the inputs of the current SelectionData; a successful parse
    /// swaps in a new SelectionData whose result counter starts again at 0.
    /// </summary>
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


    /// <summary>
    /// This method has no catch either: bad XML throws from Deserialize instead of returning
    /// ErrBadFormedXml.
    /// </summary>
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
        return SharedFunctions.UtilityFunctions.TranslateSuccessFlag(nErr);
    }
}
