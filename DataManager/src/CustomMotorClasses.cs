/*
 * XML-serialisable custom motor records: CustomMotorPerfItem holds one motor's ratings, and
 * CustomMotorData wraps a list of them read from an XML string.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharedFunctions;
using System.Collections.Generic;

[System.Serializable]
[XmlTypeAttribute("MotorPerfItem")]
public class CustomMotorPerfItem
{
    public int MotorID;
    public int MotorTypeID;
    public String MotorCode;
    public int Phase;
    public int Voltage;
    public int Poles;
    public int Frequency;
    public float Power1;
    public float RPM1;
    public float Amp1;
    public float ShaftHeight;
    public float Efficiency;
    public int MaxMotorRPM;

    /// <summary>
    /// Copies all thirteen fields; MotorCode shares the same string reference.
    /// </summary>
    public void CopyFrom(CustomMotorPerfItem rhs)
    {
        MotorID = rhs.MotorID;
        MotorTypeID = rhs.MotorTypeID;
        MotorCode = rhs.MotorCode;
        Poles = rhs.Poles;
        Phase = rhs.Phase;
        Voltage = rhs.Voltage;
        Frequency = rhs.Frequency;
        Power1 = rhs.Power1;
        RPM1 = rhs.RPM1;
        Amp1 = rhs.Amp1;
        ShaftHeight = rhs.ShaftHeight;
        Efficiency = rhs.Efficiency;
        MaxMotorRPM = rhs.MaxMotorRPM;
    }

}

[System.Serializable]
[XmlTypeAttribute("MotorData")]
public class CustomMotorData
{
    [XmlArray("Motors")]
    public List<CustomMotorPerfItem> MotorPerfItem;

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to build instances while deserialising.
    /// </summary>
    public CustomMotorData() { }

    /// <summary>
    /// Deserialises a complete CustomMotorData from the string and keeps only its motor list, which
    /// is null if the result is null. The reader rejects a DTD with an XmlException and resolves no
    /// external resources.
    /// </summary>
    private CustomMotorData(string motorsXML)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(CustomMotorData));

        using (System.IO.StringReader motorStringXML = new System.IO.StringReader(motorsXML))
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            using (XmlReader reader = XmlReader.Create(motorStringXML, settings))
            {
                CustomMotorData motorData = (CustomMotorData)serializer.Deserialize(reader);
                MotorPerfItem = motorData != null ? motorData.MotorPerfItem : null;
            }
        }
        
    }

}
