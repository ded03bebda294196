/*
 * Declares plain data holders: fan curve points, acoustic band values, warning slots, and input
 * and result records. None of the classes hold logic beyond copying and field defaults, except
 * that AcousticBands rounds its band values to one decimal place when written to XML. Many string
 * fields carry MarshalAs ByValTStr attributes, which fix the size of the inline character buffer
 * used when the object is marshaled as an unmanaged structure. Constructors and initializers
 * preset these strings either to empty or to runs of NUL characters as long as that buffer.
 */
using System;
using System.Runtime.InteropServices;
using _FS_ENUMS;
using _FC_ENUMS;
using _FC_TYPEDEFS;

/// <summary>
/// One point of a fan curve. CalculationRoutines.CalculateOperatingPoint reads a list of these in
/// list order, using m_Airflow as the spline X values and scaling pressure by the density ratio.
/// The spline code divides by differences between consecutive airflows, so the airflows must be
/// distinct, and its interval search assumes they increase.
/// </summary>
public class FanCurveData
{
    public float m_Airflow;
    public float m_Pressure;
    public float m_Power;
    public float m_Sound;
    public float m_Efficiency;

    public FanCurveData(float airflow, float pressure, float power, float sound, float efficiency)
    {
        m_Airflow = airflow;
        m_Pressure = pressure;
        m_Power = power;
        m_Sound = sound;
        m_Efficiency = efficiency;
    }

    /// <summary>
    /// Copies all five values into this existing instance, so other references to it see the new
    /// values; a null rhs throws NullReferenceException.
    /// </summary>
    public void CopyFrom(FanCurveData rhs)
    {
        // Members of FanCurveData are public, so I can access them directly.
        this.m_Airflow = rhs.m_Airflow;
        this.m_Pressure = rhs.m_Pressure;
        this.m_Power = rhs.m_Power;
        this.m_Sound = rhs.m_Sound;
        this.m_Efficiency = rhs.m_Efficiency;
    }
}

namespace _FS_ENUMS
{
    public static class ProductConstansts
    {
        /// <summary>
        /// Sets the length of fsFAN_RESULT.anWarnings each time a result is constructed; because it
        /// is a mutable static, changing it affects only results created afterwards.
        /// </summary>
        public static int MaxWarnings = 10;
    }
}

namespace _FC_TYPEDEFS
{
    /// <summary>
    /// Its path, file name and password strings start empty, while the title and subtitle start as
    /// 60 NUL characters, matching their marshaled buffer size.
    /// </summary>
    public class fcINPUTS
    {
       public double dDensity;
        public int lFanID;
        public int lMotorID;
        public double dAirflow;
        public double dPressure;
        public int nFanQuantity;
        public int nRPM;
        public int bDebugMode;

        /// <summary>
        /// Stored as IntPtr, so its size follows the process pointer width on both 32-bit and
        /// 64-bit runs.
        /// </summary>
        public IntPtr hwnGraphWnd;

        public eFG_GRAPH_SIZE eGraphSize;
        public eFG_AIRFLOW_UNITS eAirflowUnits;
        public eFG_PRESSURE_UNITS ePressureUnits;
        public eFG_DENSITY_UNITS eDensityUnits;
        public eFG_POWER_UNITS ePowerUnits;
        public int bShowLog;
        public int bShowPower;
        public int bShowSound;
        public eEFFICIENCY_CURVE eEffyCurveType;
        public int bImperialUnits;
        public eFG_FILE_FORMAT eFileFormat;
        public eFG_FONT_SIZE eFontSize;
        public int nFMEG;
        public eTRANSFORMERS_CURVE eShowTransformersStep;
       
        /// <summary>
        /// With ByValTStr and SizeConst 20, the marshaler copies the string into a fixed
        /// 20-character inline buffer whose last slot holds the terminating NUL, so at most 19
        /// characters pass through and longer text is cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szPassword = "";
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string szDataPath = "";
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string szFileName = "";
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string szOutputFileName = "";
        /// <summary>
        /// In managed code this string has Length 60 even though it shows no text, so a test such
        /// as == "" treats it as non-empty.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string szTitleOverride = new string(new char[60]);
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string szSubTitle = new string(new char[60]);

     }


    public class fcFAN_PLOT_DATA
    {
        public float fAirflow;
        public float fPressure;
        public float fPower;
    }

    public class fcRESULTS
    {
        public eFC_ERROR nSuccessFlag;
        public int lGraphHandle;
        /// <summary>
        /// Starts as 20 NUL characters, the same length as its marshaled buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string szDataVersion = new string(new char[20]);
    }

    
}





/// <summary>
/// Holds eight band values at full double precision. For XML serialization the raw fields are
/// ignored, and each value is written through a float property under the element name Val0 to Val7.
/// The XML therefore holds values rounded to one decimal, and reading it back stores that rounded
/// float rather than the original double.
/// </summary>
[Serializable]
public class AcousticBands
{ 
    /// <summary>
    /// XmlIgnore keeps the unrounded double out of the XML; the matching Rounded property supplies
    /// the element in its place.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore()]
    public double Val0;
    [System.Xml.Serialization.XmlIgnore()]
    public double Val1;
    [System.Xml.Serialization.XmlIgnore()]
    public double Val2;
    [System.Xml.Serialization.XmlIgnore()]
    public double Val3;
    [System.Xml.Serialization.XmlIgnore()]
    public double Val4;
    [System.Xml.Serialization.XmlIgnore()]
    public double Val5;
    [System.Xml.Serialization.XmlIgnore()]
    public double Val6;

    [System.Xml.Serialization.XmlIgnore()]
    public double Val7;


    /// <summary>
    /// Math.Round with one digit rounds halves to even, so 12.25 gives 12.2 before the cast to
    /// float. The setter widens the float back to double, so deserializing 12.2 leaves Val0 near
    /// 12.1999998 rather than exactly 12.2.
    /// </summary>
    [System.Xml.Serialization.XmlElement("Val0")]
    public float Val0Rounded
    {
        get
        {
            return (float)Math.Round(Val0, 1);
        }
        set
        {
            Val0 = value;
        }
    }
    /// <summary>
    /// Each remaining band follows the same round-on-write, store-float-on-read pattern as
    /// Val0Rounded.
    /// </summary>
    [System.Xml.Serialization.XmlElement("Val1")]
    public float Val1Rounded
    {
        get
        {
            return (float)Math.Round(Val1, 1);
        }
        set
        {
            Val1 = value;
        }
    }
    [System.Xml.Serialization.XmlElement("Val2")]
    public float Val2Rounded
    {
        get
        {
            return (float)Math.Round(Val2, 1);
        }
        set
        {
            Val2 = value;
        }
    }
    [System.Xml.Serialization.XmlElement("Val3")]
    public float Val3Rounded
    {
        get
        {
            return (float)Math.Round(Val3, 1);
        }
        set
        {
            Val3 = value;
        }
    }
    [System.Xml.Serialization.XmlElement("Val4")]
    public float Val4Rounded
    {
        get
        {
            return (float)Math.Round(Val4, 1);
        }
        set
        {
            Val4 = value;
        }
    }
    [System.Xml.Serialization.XmlElement("Val5")]
    public float Val5Rounded
    {
        get
        {
            return (float)Math.Round(Val5, 1);
        }
        set
        {
            Val5 = value;
        }
    }
    [System.Xml.Serialization.XmlElement("Val6")]
    public float Val6Rounded
    {
        get
        {
            return (float)Math.Round(Val6, 1);
        }
        set
        {
            Val6 = value;
        }
    }
    [System.Xml.Serialization.XmlElement("Val7")]
    public float Val7Rounded
    {
        get
        {
            return (float)Math.Round(Val7, 1);
        }
        set
        {
            Val7 = value;
        }
    }



    public AcousticBands()
    {
    }
    /// <summary>
    /// Copies the raw doubles rather than the rounded properties, so the copy keeps full precision;
    /// a null rhs throws NullReferenceException.
    /// </summary>
    public AcousticBands(AcousticBands rhs)
    {
        // Members of AcousticBands are public, so I can access them directly.
        this.Val0 = rhs.Val0;
        this.Val1 = rhs.Val1;
        this.Val2 = rhs.Val2;
        this.Val3 = rhs.Val3;
        this.Val4 = rhs.Val4;
        this.Val5 = rhs.Val5;
        this.Val6 = rhs.Val6;
        this.Val7 = rhs.Val7;

    }

}

/// <summary>
/// Eight int slots with no XmlIgnore or rounding, so every field is serialized as is; the copy
/// constructor copies each slot by value.
/// </summary>
[Serializable]
public class Warnings
{

    public Int32 Val0;
    public Int32 Val1;
    public Int32 Val2;
    public Int32 Val3;
    public Int32 Val4;
    public Int32 Val5;
    public Int32 Val6;
    public Int32 Val7;
    public Warnings()
    {
    }
    public Warnings(Warnings rhs)
    {
        // Members of Warnings are public, so I can access them directly.
        this.Val0 = rhs.Val0;
        this.Val1 = rhs.Val1;
        this.Val2 = rhs.Val2;
        this.Val3 = rhs.Val3;
        this.Val4 = rhs.Val4;
        this.Val5 = rhs.Val5;
        this.Val6 = rhs.Val6;
        this.Val7 = rhs.Val7;
    }
}


public class fsMOTOR_TYPES
{
    public Int32 nMotorID;
    public string szMotorTypeDesc;
    public fsMOTOR_TYPES()
    {
        // Sets the description to empty so it is not null right after construction.
        szMotorTypeDesc = "";
   
    }
}



 /// <summary>
 /// Unlike fcINPUTS it has no field initializers; the constructor fills each marshaled string with
 /// NUL characters, each as long as that field's SizeConst.
 /// </summary>
 public class fsINPUTS
{
    public Double dAirflow;
    public Double dStaticPressure;
    public Double dLossesFactor;
    public Double dAdditionalLosses;
    public eYES_NO InletScreen;
    public Double dAirDensity;
    public Double dTemperature;

    public Int32 nElevation;
    public Double dHumidity;
    public eENVIRONMENT eEnvironment;
    public eCONTROL_TYPE eControl;
    public Int32 nMinFanSize;
    public Int32 nMaxFanSize;
    public Int32 nMotorManufacturer;
    public Int32 nMotorPhase;
    public Int32 nMotorFrequency;
    public Int32 nMotorVoltage;
    public Int32 nNumPoles;
    public Double dMotorPower;
    public Int32 nMinOperatingHz;
    public Int32 nMaxOperatingHz;
    public eMOTOR_SEL_METHOD eMotorSelectMethod;
    public Int32 nMotorSelectionMargin;
    public eSTART_TIME_METHOD eStartingtimeCalculation;
    public eTHERMISTOR eThermistor;
    public eHUB_TYPE eHubType;
    public eCONNECTION_METHOD eConnectionMethod;
    public eFAN_CONSTRUCTION eFanConstruction;
    public Int32 nAhuWidth;
    public Int32 nAhuHeight;
    public Int32 nMinNumberOfFans;
    public Int32 nMaxNumberOfFans;
    public Int32 bRunning1FanDown;
    public Int32 bDebugMode;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
    public string szDataPath;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
    public string szDLLPath;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
    public string szDataFileName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
    public string szPassword;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
    public string szModelCode;

    public fsINPUTS()
    {
        // Because the first character is NUL, marshaling any of these strings gives the unmanaged
        // side an empty C string, even though the managed Length is the full buffer size.
        szDataPath = new System.String(new char[255]);
        szDLLPath = new System.String(new char[255]);
        szDataFileName = new System.String(new char[40]);
        szPassword = new System.String(new char[20]);
        szModelCode = new System.String(new char[40]);
    }
}




/// <summary>
/// Result for one fan. All strings start empty, and anWarnings is allocated at construction with
/// ProductConstansts.MaxWarnings slots, all zero.
/// </summary>
public class fsFAN_RESULT
{
    public eFS_ERROR nSuccessFlag;
    public Int32 nCodeFormat;
    public Int32 nMotorCodeFormat;
    public Double dImpellerDiameter;
    public Double dFanShaftPower;
    public Double dTotalStaticPressure;
    public Double dInletScreenLosses;
    public Double dCasingLosses;
    public Double dLosses;
    public Double dReferencePressure;
    public Double dAirflowSensorMeasuredPD;
    public Double dAirflowSensorKFactor;
    public Double dCalcDensity;

    public Double dFanMinIEC;
    public Double dFanMaxIEC;
    public Double dMaxImpellerPwr;
    public Double dFanRPM;
    public Double dFanStaticEfficiency;
    public Double dFanTotalEfficiency;
    public Double dFanMotorStaticEfficiency;
    public Double dFanMotorTotalEfficiency;
    public AcousticBands InletSound;
    public AcousticBands OutletSound;
    public Double dInletSoundLwt;
    public Double dInletSoundLWA;
    public Double dOutletSoundLwt;
    public Double dOutletSoundLWA;
    public Double dSurroundSoundLwt;
    public Double dSurroundSoundLWA;
    public Int32 nMaxFanRPMSpeed;
    public Double dwr2MomentOfInertia;
    public Double dFanWeights;
    public Double dMotorRatedPower;
    public Double dMotorRatedSpeed;
    public Double dMotorRatedEfficiency;
    public Double dMotorEfficiencyInPartLoad;
    public Double dControlEfficiency;
    public Double dSFPValue1;
    public Double dSFPValue2;
    public Double dPowerFromMains1;
    public Double dPowerFromMains2;
    public Double dCurrent;
    public Double dIECSize;
    public Double dMotorShaftDia;
    public Double dMotorShaftLength;
    public Double dStartingTime;
    public Double dMotorWeight;
    public Double dOperatingFrequency;
    public Double dOperatingVoltage;
    public Double dMaxFrequency;
    public Int32 bBimetalicThermoContact;
    public Int32 bThermistor;
    public Int32 bThermoElement;
    public Int32 lFanID;
    public Int32 lMotorID;

    public double dWidth;
    public double dHeight; 
    public double dLength;

    // Intallation and maintenance related items 
    public Int32 lLubeInterval;
    public Double dPeakAirflowForFMEGcalc;
    public Double dPeakPressureForFMEGcalc;
    public Double dPeakSFPForFMEGcalc;
    public Double dPeakMainsPowerForFMEGcalc;
    public Double dMaxHzAtStandardDensity;

    public Int32 nPeakRPMForFMEGcalc;
    public Double dPeakNetaForFMEGcalc;
    public Int32 nFMEGValue;
    public Int32 nFMEGMinCurrValue;
    public Int32 nFMEGMinNextValue;
    public Int32 nTempFanMin;
    public Int32 nTempFanMax;
    public Double dMaxFanMotorRPM;
    public Double dSyncMotorRPM;
    public Double dVSDPower;
    public Double dVSDInputCurrent;

    public Double dFanPower;

    // flag to the typical client that this is recommended fan.
    public Int32 bIsOptimalSolution;

    public Int32 nFanQuantity;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
    public string szRunMessage;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
    public string szFanCode;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
    public string szHubCode;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
    public string szMotorCode;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
    public string szCombinedFanMotorCode;
    public string szIECCode;
    public string szDataVersion;

    //Warning fields
    public Int32[] anWarnings = new Int32[ProductConstansts.MaxWarnings];
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
    public string szVSDFlag;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
    public string szInstallationCategory;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
    public string szFMEGPressureType;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
    public string szTempFanLabel;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
    public string szTUVClassification;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
    public string szDINClassification;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
    public string szArrangementCode;

    public fsFAN_RESULT()
    {
        // Strings start empty rather than null, so callers can read their lengths before anything
        // is assigned.
        szRunMessage = "";
        szFanCode = "";
        szHubCode = "";
        szMotorCode = "";
        szCombinedFanMotorCode = "";
        szIECCode = "";
        szDataVersion = "";
        szVSDFlag = "";
        szInstallationCategory = "";
        szFMEGPressureType = "";
        szTempFanLabel = "";
        szTUVClassification = "";
        szDINClassification = "";
        szArrangementCode = "";
    }
}

/// <summary>
/// The constructor leaves fanResults null and nNumResults zero, so a result must be assigned before
/// its members are read.
/// </summary>
public class fsRUN_RESULT
{
    public Int32 nNumResults;
    public fsFAN_RESULT fanResults;
    public fsRUN_RESULT()
    {
    }
}
