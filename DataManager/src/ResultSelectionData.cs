/*
 * Holds one fan-and-motor selection result and maps it to and from XML through XmlSerializer under
 * the type name FanResult. Values live in public fields reached through Get/Set pairs. Many
 * doubles are XmlIgnore and reach the XML only through float properties that round them when
 * written; others are written at full precision, and some are kept out of the XML entirely.
 * SuccessFlag and IsOptimalSolution are typed views over int fields, and assigning SuccessFlag
 * also rewrites RunMessage, so a custom message has to be set after the flag. Duplicate copies a
 * result field by field, and AddWarning fills eight warning slots in order.
 */
using System;
using System.Xml.Serialization;
using SharedFunctions;

/// <summary>
/// Serializable plus XmlType gives the XML type the name FanResult instead of the class name.
/// Public fields and read-write properties without XmlIgnore become child elements, and
/// XmlSerializer runs the parameterless constructor before reading, so any element missing from the
/// input leaves the constructor's default in place.
/// </summary>
[Serializable, XmlType("FanResult")]
public class ResultSelectionData
{
    /// <summary>
    /// Raw int behind the SuccessFlag property, written as the element SuccessFlag. XmlSerializer
    /// sets this field directly, which skips the property setter, so after reading, RunMessage
    /// holds whatever its own element contained rather than a fresh translation of the flag.
    /// </summary>
    [XmlElement("SuccessFlag")]
    public int succesFlag;
    /// <summary>
    /// Replaced every time SuccessFlag is assigned, through either the property or SetSuccessFlag;
    /// any custom text must be assigned after the flag or it is lost.
    /// </summary>
    public string RunMessage;
    public string FanCode;
    public string HubCode;
    public string MotorCode;
    public string MotorPriceCode;
    public string CombinedFanMotorCode;
    /// <summary>
    /// CodeFormat and MotorCodeFormat are plain ints, serialized as they are and copied by
    /// Duplicate.
    /// </summary>
    public int CodeFormat;
    public int MotorCodeFormat;
    /// <summary>
    /// Kept out of the XML directly; it is written through ImpellerDiameterRounded at three
    /// decimals, and the same field-plus-rounded-property pattern applies to every XmlIgnore double
    /// that has a matching Rounded property below.
    /// </summary>
    [XmlIgnore]
    public double ImpellerDiameter;
    [XmlIgnore]
    public double FanShaftPower;
    /// <summary>
    /// XmlIgnore with no rounded twin, so total pressure never appears in the XML; a deserialized
    /// result reads 0 here from the constructor, and only in-memory copies made by Duplicate keep
    /// it.
    /// </summary>
    [XmlIgnore]
    public double m_dTotalPressure;
    /// <summary>
    /// Not ignored, so static pressure and the three loss values are written at full double
    /// precision, unlike the rounded reference pressure next to them.
    /// </summary>
    public double TotalStaticPressure;
    public double InletScreenLosses;
    public double CasingLosses;
    public double Losses;
    /// <summary>
    /// Exported through ReferencePressureRounded as a whole number.
    /// </summary>
    [XmlIgnore]
    public double ReferencePressure;
    [XmlIgnore]
    public double AirflowSensorMeasuredPD;
    [XmlIgnore]
    public double AirflowSensorKFactor;
    /// <summary>
    /// CalcDensity, FanMinIEC and FanMaxIEC are serialized at full precision.
    /// </summary>
    public double CalcDensity;
    public double FanMinIEC;
    public double FanMaxIEC;
    [XmlIgnore]
    public double MaxImpellerPwr;
    [XmlIgnore]
    public double FanRPM;
    [XmlIgnore]
    public double FanStaticEfficiency;
    [XmlIgnore]
    public double FanTotalEfficiency;
    [XmlIgnore]
    public double FanMotorStaticEfficiency;
    [XmlIgnore]
    public double FanMotorTotalEfficiency;
    [XmlIgnore]
    public double OperatingVoltage;

    [XmlIgnore]
    public double InletSoundLwt;
    [XmlIgnore]
    public double InletSoundLwA;
    [XmlIgnore]
    public double OutletSoundLwt;
    [XmlIgnore]
    public double OutletSoundLwA;

    /// <summary>
    /// An int, whereas MaxFanMotorRPM further down is a double exported at three decimals; the two
    /// are separate values with separate setters.
    /// </summary>
    public int MaxFanRPMSpeed;

    /// <summary>
    /// Exported at two decimals through wr2MomentOfInertiaRounded; FanWeights on the next line is
    /// written unrounded.
    /// </summary>
    [XmlIgnore]
    public double wr2MomentOfInertia;
    public double FanWeights;

    [XmlIgnore]
    public double MotorRatedPower;
    /// <summary>
    /// Written directly at full precision, while MotorRatedPower and MotorRatedEfficiency around it
    /// go out rounded to three and one decimals.
    /// </summary>
    public double MotorRatedSpeed;
    [XmlIgnore]
    public double MotorRatedEfficiency;
    public double MotorEfficiencyInPartLoad;
    public double ControlEfficiency;
    /// <summary>
    /// The two SFP values are treated differently in XML: SFPValue1 is rounded to three decimals
    /// through SFPValue1Rounded, SFPValue2 is written as the raw double. PowerFromMains1 and
    /// PowerFromMains2 follow the same split.
    /// </summary>
    [XmlIgnore]
    public double SFPValue1;
    public double SFPValue2;
    [XmlIgnore]
    public double PowerFromMains1;
    public double PowerFromMains2;
    [XmlIgnore]
    public double Current;
    public double IECSize;
    public string IECCode;
    public double MotorShaftDia;
    public double MotorShaftLength;
    public double StartingTime;
    public double MotorWeight;
    [XmlIgnore]
    public double OperatingFrequency;
    [XmlIgnore]
    public double MaxFrequency;
    /// <summary>
    /// Stored as eYES_NO so the XML carries the enum member name; the public Get and Set methods
    /// expose them as bool, with only eYES_NO.Yes reading as true.
    /// </summary>
    public _FS_ENUMS.eYES_NO BimetalicThermoContact;
    public _FS_ENUMS.eYES_NO Thermistor;
    public _FS_ENUMS.eYES_NO ThermoElement;

    /// <summary>
    /// FanID and MotorID default to 0 and are serialized as plain ints; Width, Height and Length
    /// are serialized at full precision.
    /// </summary>
    public int FanID;
    public int MotorID;
    public double Width;
    public double Height;
    public double Length;

    public string DataVersion;
    public int LubeInterval;
    /// <summary>
    /// Free-form strings copied and serialized as given; no setter here checks their content, and
    /// they stay null until set.
    /// </summary>
    public string VSDFlag;
    public string InstallationCategory;
    public string FMEGPressureType;
    [XmlIgnore]
    public double PeakAirflowForFMEGcalc;
    public double PeakPressureForFMEGcalc;
    [XmlIgnore]
    public double PeakSFPForFMEGcalc;
    [XmlIgnore]
    public double PeakMainsPowerForFMEGcalc;
    [XmlIgnore]
    public double MaxHzAtStandardDensity;
    [XmlIgnore]
    public double PeakNetaForFMEGcalc;
    /// <summary>
    /// Int, written as is, while the other peak values for the FMEG calculation are doubles
    /// exported at one or two decimals.
    /// </summary>
    public int PeakRPMForFMEGcalc;
    public int FMEGValue;
    public int FMEGMinCurrValue;
    public int FMEGMinNextValue;

    public int TempFanMin;
    public int TempFanMax;
    public string TempFanLabel;
    public string TUVClassification;
    public string DINClassification;

    /// <summary>
    /// Plain public field with no Get or Set pair; it starts at 0, is copied by Duplicate and is
    /// written to XML.
    /// </summary>
    public int ResultNumber;

    /// <summary>
    /// This block of m_d fields has no rounded twins, so inlet area, total sound power, surround
    /// levels and the max power that follows stay in memory only and reset to 0 on deserialization.
    /// </summary>
    [XmlIgnore]
    public double m_dInletArea;
    [XmlIgnore]
    public double m_dTotalSoundPower;
    [XmlIgnore]
    public double m_dLPAInSurround;
    [XmlIgnore]
    public double m_dSurroundSoundLwt;
    [XmlIgnore]
    public double m_dSurroundSoundLWA;

    [XmlIgnore]
    public double m_dMaxPower;
    [XmlIgnore]
    public double MaxFanMotorRPM;
    /// <summary>
    /// SyncMotorRPM is written at full precision; MaxFanMotorRPM above and the VSD and fan power
    /// values below are exported rounded to three decimals.
    /// </summary>
    public double SyncMotorRPM;
    [XmlIgnore]
    public double VSDPower;
    [XmlIgnore]
    public double VSDInputCurrent;
    [XmlIgnore]
    public double FanPower;
    [XmlIgnore]
    public double AtexMaxPower;

    /// <summary>
    /// Both start as empty instances from these initialisers, which also run before the copy
    /// constructor's Duplicate call; SetInletSound and SetOutletSound later replace the reference
    /// with the caller's own object.
    /// </summary>
    public AcousticBands InletSound = new AcousticBands();
    public AcousticBands OutletSound = new AcousticBands();

    /// <summary>
    /// Eight integer slots, Val0 to Val7, in which 0 marks a free slot; AddWarning writes into the
    /// first free one.
    /// </summary>
    public Warnings Warnings = new Warnings();

    /// <summary>
    /// Holds the int value of eYES_NO.Yes or eYES_NO.No and is written as IsOptimalSolution; the
    /// bool property of the same name reads and writes it.
    /// </summary>
    [XmlElement("IsOptimalSolution")]
    public int isOptimalSolution;
      
    /// <summary>
    /// Defaults to 1 in the constructor rather than 0, so a result that never sets it, or XML
    /// without the element, counts one fan.
    /// </summary>
    public int FanQuantity;
    public string ArrangementCode;
    /// <summary>
    /// RAL factor is XmlIgnore with no rounded property, so it is absent from the XML.
    /// </summary>
    [XmlIgnore]
    public double m_dRALFactor;

    /// <summary>
    /// Puts every numeric result to 0 and every thermal flag to No, with FanQuantity at 1 and
    /// ArrangementCode at the empty string. Other string fields keep the language default of null,
    /// and XmlSerializer relies on this constructor when it creates instances.
    /// </summary>
    public ResultSelectionData()
    {
        // Goes through the property, so RunMessage is filled with the translation of ErrUndefined
        // at construction time.
        SuccessFlag = _FS_ENUMS.eFS_ERROR.ErrUndefined;
        isOptimalSolution = 0;
        ImpellerDiameter = 0;
        FanShaftPower = 0;
        m_dTotalPressure = 0;
        TotalStaticPressure = 0;
        InletScreenLosses = 0;
        CasingLosses = 0;
        Losses = 0;
        ReferencePressure = 0;
        FanMinIEC = 0;
        FanMaxIEC = 0;
        MaxImpellerPwr = 0;
        FanRPM = 0;
        FanStaticEfficiency = 0;
        FanTotalEfficiency = 0;
        FanMotorStaticEfficiency = 0;
        FanMotorTotalEfficiency = 0;
        OperatingVoltage = 0;

        m_dInletArea = 0;
        m_dTotalSoundPower = 0;
        m_dLPAInSurround = 0;
        InletSoundLwt = 0;
        InletSoundLwA = 0;
        OutletSoundLwt = 0;
        OutletSoundLwA = 0;
        m_dSurroundSoundLwt = 0;
        m_dSurroundSoundLWA = 0;

        MaxFanRPMSpeed = 0;
        m_dMaxPower = 0;

        wr2MomentOfInertia = 0;
        FanWeights = 0;
        CodeFormat = 0;
        MotorCodeFormat = 0;
        MotorRatedPower = 0;
        MotorRatedSpeed = 0;
        MotorEfficiencyInPartLoad = 0;
        MotorRatedEfficiency = 0;
        Current = 0;
        IECSize = 0;
        MotorShaftDia = 0;
        MotorShaftLength = 0;
        StartingTime = 0;
        MotorWeight = 0;
        OperatingFrequency = 0;
        MaxFrequency = 0;
        AirflowSensorMeasuredPD = 0;
        AirflowSensorKFactor = 0;
        SFPValue1 = 0;
        SFPValue2 = 0;
        PowerFromMains1 = 0;
        PowerFromMains2 = 0;
        ControlEfficiency = 0;
        Width = 0;
        Height = 0;
        Length = 0;
        BimetalicThermoContact = _FS_ENUMS.eYES_NO.No;
        Thermistor = _FS_ENUMS.eYES_NO.No;
        ThermoElement = _FS_ENUMS.eYES_NO.No;
        m_dRALFactor = 0;
        FanID = 0;
        MotorID = 0;
        CalcDensity = 0;
        // m_fMinClearance, m_dOutletVelocity and the other m_ fields set here are declared at the
        // end of the class and are all kept out of the XML.
        m_fMinClearance = 0;
        LubeInterval = 0;
        FanID = 0;
        m_dOutletVelocity = 0;
        PeakAirflowForFMEGcalc = 0;
        PeakPressureForFMEGcalc = 0;
        PeakSFPForFMEGcalc = 0;
        PeakMainsPowerForFMEGcalc = 0;
        MaxHzAtStandardDensity = 0;
        PeakRPMForFMEGcalc = 0;
        PeakNetaForFMEGcalc = 0;
        FMEGValue = 0;
        FMEGMinCurrValue = 0;
        FMEGMinNextValue = 0;

        TempFanMin = 0;
        TempFanMax = 0;
        m_dMaxFanEfficiency = 0;
        m_dSelectedSoundPower = 0;
        m_bPowerCalculatedFromCoefficients = false;
        MaxFanMotorRPM = 0;
        SyncMotorRPM = 0;
        VSDPower = 0;
        VSDInputCurrent = 0;
        FanPower = 0;
        // Stored as the int isOptimalSolution; this overrides the plain 0 assigned above with the
        // eYES_NO.No value.
        IsOptimalSolution = false;
        // One fan is the default count.
        FanQuantity = 1;
        m_nFanSizeID = 0;
        ResultNumber = 0;
        // Only ArrangementCode is given an empty string; FanCode, MotorCode and the other strings
        // remain null until set.
        ArrangementCode = "";
    }

    public void Dispose()
    {

    }

    /// <summary>
    /// Copy constructor; field initialisers run first, then Duplicate overwrites them.
    /// </summary>
    public ResultSelectionData(ResultSelectionData rhs)
    {
        // Duplicate ends with m_selectedMotor.CopyFrom, which needs an existing MotorPerfItem; the
        // field initialiser supplies that instance before this body runs.
        Duplicate(rhs);
    }

    /// <summary>
    /// Copies the values of rhs into this object. The acoustic bands, warnings and selected motor
    /// get fresh copies so later edits to one result do not show in the other.
    /// </summary>
    public void Duplicate(ResultSelectionData rhs)
    {
        // The flag is copied first because its setter overwrites RunMessage with a translated
        // text; the next line then restores the source's own message, which may have been
        // customised.
        SuccessFlag = rhs.SuccessFlag;
        RunMessage = rhs.RunMessage;
        FanCode = rhs.FanCode;
        HubCode = rhs.HubCode;
        MotorCode = rhs.MotorCode;
        CombinedFanMotorCode = rhs.CombinedFanMotorCode;
        // Numeric and enum fields are copied by value, and string fields copy references to
        // immutable strings, so no later edit to one result shows in the other for these fields.
        ImpellerDiameter = rhs.ImpellerDiameter;
        FanShaftPower = rhs.FanShaftPower;
        m_dTotalPressure = rhs.m_dTotalPressure;
        TotalStaticPressure = rhs.TotalStaticPressure;
        InletScreenLosses = rhs.InletScreenLosses;
        CasingLosses = rhs.CasingLosses;
        Losses = rhs.Losses;
        ReferencePressure = rhs.ReferencePressure;
        FanMinIEC = rhs.FanMinIEC;
        FanMaxIEC = rhs.FanMaxIEC;
        MaxImpellerPwr = rhs.MaxImpellerPwr;
        FanRPM = rhs.FanRPM;
        FanStaticEfficiency = rhs.FanStaticEfficiency;
        FanTotalEfficiency = rhs.FanTotalEfficiency;
        FanMotorStaticEfficiency = rhs.FanMotorStaticEfficiency;
        FanMotorTotalEfficiency = rhs.FanMotorTotalEfficiency;
        OperatingVoltage = rhs.OperatingVoltage;
        m_dInletArea = rhs.m_dInletArea;
        m_dTotalSoundPower = rhs.m_dTotalSoundPower;
        m_dLPAInSurround = rhs.m_dLPAInSurround;
        InletSound = new AcousticBands(rhs.InletSound);
        OutletSound = new AcousticBands(rhs.OutletSound);
        InletSoundLwt = rhs.InletSoundLwt;
        InletSoundLwA = rhs.InletSoundLwA;
        OutletSoundLwt = rhs.OutletSoundLwt;
        OutletSoundLwA = rhs.OutletSoundLwA;
        m_dSurroundSoundLwt = rhs.m_dSurroundSoundLwt;
        m_dSurroundSoundLWA = rhs.m_dSurroundSoundLWA;
        MaxFanRPMSpeed = rhs.MaxFanRPMSpeed;
        m_dMaxPower = rhs.m_dMaxPower;
        wr2MomentOfInertia = rhs.wr2MomentOfInertia;
        FanWeights = rhs.FanWeights;
        CodeFormat = rhs.CodeFormat;
        MotorCodeFormat = rhs.MotorCodeFormat;
        MotorRatedPower = rhs.MotorRatedPower;
        MotorRatedSpeed = rhs.MotorRatedSpeed;
        MotorEfficiencyInPartLoad = rhs.MotorEfficiencyInPartLoad;
        MotorRatedEfficiency = rhs.MotorRatedEfficiency;
        Current = rhs.Current;
        IECSize = rhs.IECSize;
        IECCode = rhs.IECCode;
        MotorShaftDia = rhs.MotorShaftDia;
        MotorShaftLength = rhs.MotorShaftLength;
        StartingTime = rhs.StartingTime;
        MotorWeight = rhs.MotorWeight;
        OperatingFrequency = rhs.OperatingFrequency;
        MaxFrequency = rhs.MaxFrequency;
        AirflowSensorMeasuredPD= rhs.AirflowSensorMeasuredPD;
        AirflowSensorKFactor= rhs.AirflowSensorKFactor;
        SFPValue1 = rhs.SFPValue1;
        SFPValue2 = rhs.SFPValue2;
        PowerFromMains1 = rhs.PowerFromMains1;
        PowerFromMains2 = rhs.PowerFromMains2;
        ControlEfficiency = rhs.ControlEfficiency;
        Width = rhs.Width;
        Height = rhs.Height;
        Length = rhs.Length;
        BimetalicThermoContact = rhs.BimetalicThermoContact;
        Thermistor = rhs.Thermistor;
        ThermoElement = rhs.ThermoElement;
        m_dRALFactor = rhs.m_dRALFactor;
        FanID = rhs.FanID;
        MotorID = rhs.MotorID;
        CalcDensity = rhs.CalcDensity;
        m_dSelectedSoundPower = rhs.m_dSelectedSoundPower;
        DataVersion = rhs.DataVersion;
        m_strEffyClass = rhs.m_strEffyClass;
        LubeInterval = rhs.LubeInterval;
        FanID = rhs.FanID;
        Warnings = new Warnings(rhs.Warnings);
        m_dOutletVelocity = rhs.m_dOutletVelocity;
        m_dMaxFanEfficiency = rhs.m_dMaxFanEfficiency;
        FMEGValue = rhs.FMEGValue;
        FMEGMinCurrValue = rhs.FMEGMinCurrValue;
        FMEGMinNextValue = rhs.FMEGMinNextValue;
        VSDFlag = rhs.VSDFlag;
        InstallationCategory = rhs.InstallationCategory;
        FMEGPressureType = rhs.FMEGPressureType;
        PeakAirflowForFMEGcalc = rhs.PeakAirflowForFMEGcalc;
        PeakPressureForFMEGcalc = rhs.PeakPressureForFMEGcalc;
        PeakSFPForFMEGcalc = rhs.PeakSFPForFMEGcalc;
        PeakMainsPowerForFMEGcalc = rhs.PeakMainsPowerForFMEGcalc;
        MaxHzAtStandardDensity = rhs.MaxHzAtStandardDensity;
        PeakRPMForFMEGcalc = rhs.PeakRPMForFMEGcalc;
        PeakNetaForFMEGcalc = rhs.PeakNetaForFMEGcalc;
        TempFanMin = rhs.TempFanMin;
        TempFanMax = rhs.TempFanMax;
        TempFanLabel = rhs.TempFanLabel;
        TUVClassification = rhs.TUVClassification;
        DINClassification = rhs.DINClassification;
        m_bPowerCalculatedFromCoefficients = rhs.m_bPowerCalculatedFromCoefficients;
        MaxFanMotorRPM = rhs.MaxFanMotorRPM;
        SyncMotorRPM = rhs.SyncMotorRPM;
        VSDPower = rhs.VSDPower;
        FanPower = rhs.FanPower;
        // Copied through the bool property, so the int is normalised: a source int equal to Yes
        // stays Yes, and any other value, including one that never went through the setter,
        // becomes No.
        IsOptimalSolution = rhs.IsOptimalSolution;
        FanQuantity = rhs.FanQuantity;
        m_nFanSizeID = rhs.m_nFanSizeID;
        VSDInputCurrent = rhs.VSDInputCurrent;
        ResultNumber = rhs.ResultNumber;
        MotorPriceCode = rhs.MotorPriceCode;
        AtexMaxPower = rhs.AtexMaxPower;
        ArrangementCode = rhs.ArrangementCode;
        m_fMinClearance = rhs.m_fMinClearance;
        m_strAccessoryCode = rhs.m_strAccessoryCode;
        m_strMotorDBCode = rhs.m_strMotorDBCode;
        m_selectedMotor.CopyFrom(rhs.m_selectedMotor);
    }

    /// <summary>
    /// Casts the stored int back to eFS_ERROR, so an int read from XML that matches no enum member
    /// is returned as that raw number.
    /// </summary>
    public _FS_ENUMS.eFS_ERROR GetSuccessFlag()
    {
        return SuccessFlag;
    }

    public string GetRunMessage()
    {
        return RunMessage;
    }

    public string GetFanCode()
    {
        return FanCode;
    }

    public string GetHubCode()
    {
        return HubCode;
    }

    public string GetMotorCode()
    {
        return MotorCode;
    }

    public string GetMotorPriceCode()
    {
        return MotorPriceCode;
    }

    public string GetCombinedFanMotorCode()
    {
        return CombinedFanMotorCode;
    }

    public double GetImpellerDiameter()
    {
        return ImpellerDiameter;
    }
    
    public double GetFanShaftPower()
    {
        return FanShaftPower;
    }

    public double GetTotalPressure()
    {
        return m_dTotalPressure;
    }
    
    public double GetTotalStaticPressure()
    {
        return TotalStaticPressure;
    }
    public double GetInletScreenLosses()
    {
        return InletScreenLosses;
    }
    public double GetCasingLosses()
    {
        return CasingLosses;
    }
    public double GetLosses()
    {
        return Losses;
    }

    public double GetReferencePressure()
    {
        return ReferencePressure;
    }

    public double GetFanMinIEC()
    {
        return FanMinIEC;
    }

    public double GetFanMaxIEC()
    {
        return FanMaxIEC;
    }

    public double GetMaxImpellerPwr()
    {
        return MaxImpellerPwr;
    }

    public double GetFanRPM()
    {
        return FanRPM;
    }

    public double GetFanStaticEfficiency()
    {
        return FanStaticEfficiency;
    }

    public double GetFanTotalEfficiency()
    {
        return FanTotalEfficiency;
    }

    public double GetFanMotorStaticEfficiency()
    {
        return FanMotorStaticEfficiency;
    }

    public double GetFanMotorTotalEfficiency()
    {
        return FanMotorTotalEfficiency;
    }

    public double GetOperatingVoltage()
    {
        return OperatingVoltage;
    }

    public double GetInletArea()
    {
        return m_dInletArea;
    }

    public double GetTotalSoundPower()
    {
        return m_dTotalSoundPower;
    }

    public double GetLPAInSurround()
    {
        return m_dLPAInSurround;
    }

    /// <summary>
    /// Returns the stored instance itself, so changes made through the returned object alter this
    /// result; GetOutletSound behaves the same way.
    /// </summary>
    public AcousticBands GetInletSound()
    {
        return InletSound;
    }

    public AcousticBands GetOutletSound()
    {
        return OutletSound;
    }

    public double GetInletSoundLwt()
    {
        return InletSoundLwt;
    }

    public double GetInletSoundLWA()
    {
        return InletSoundLwA;
    }

    public double GetOutletSoundLwt()
    {
        return OutletSoundLwt;
    }

    public double GetOutletSoundLWA()
    {
        return OutletSoundLwA;
    }

    public double GetSurroundSoundLwt()
    {
        return m_dSurroundSoundLwt;
    }

    public double GetSurroundSoundLWA()
    {
        return m_dSurroundSoundLWA;
    }

    public int GetMaxFanRPMSpeed()
    {
        return MaxFanRPMSpeed;
    }

    /// <summary>
    /// Returns a value that is not serialized, so on a result read from XML it is 0.
    /// </summary>
    public double GetMaxPower()
    {
        return m_dMaxPower;
    }

    public double Getwr2MomentOfInertia()
    {
        return wr2MomentOfInertia;
    }

    public double GetFanWeights()
    {
        return FanWeights;
    }

    public int GetCodeFormat()
    {
        return CodeFormat;
    }

    public int GetMotorCodeFormat()
    {
        return MotorCodeFormat;
    }

    public double GetMotorRatedPower()
    {
        return MotorRatedPower;
    }

    public double GetMotorRatedSpeed()
    {
        return MotorRatedSpeed;
    }

    public double GetMotorEfficiencyInPartLoad()
    {
        return MotorEfficiencyInPartLoad;
    }

    public double GetMotorRatedEfficiency()
    {
        return MotorRatedEfficiency;
    }

    public double GetCurrent()
    {
        return Current;
    }

    public double GetIECSize()
    {
        return IECSize;
    }

    public string GetIECCode()
    {
        return IECCode;
    }

    public double GetMotorShaftDia()
    {
        return MotorShaftDia;
    }

    public double GetAtexMaxPower()
    {
        return AtexMaxPower;
    }

    public double GetMotorShaftLength()
    {
        return MotorShaftLength;
    }

    public double GetStartingTime()
    {
        return StartingTime;
    }

    public double GetMotorWeight()
    {
        return MotorWeight;
    }

    public double GetOperatingFrequency()
    {
        return OperatingFrequency;
    }

    public double GetMaxFrequency()
    {
        return MaxFrequency;
    }

    public double GetAirflowSensorMeasuredPD()
    {
        return AirflowSensorMeasuredPD;
    }

    public double GetAirflowSensorKFactor()
    {
        return AirflowSensorKFactor;
    }

    public double GetSFPValue1()
    {
        return SFPValue1;
    }

    public double GetSFPValue2()
    {
        return SFPValue2;
    }

    public double GetPowerFromMains1()
    {
        return PowerFromMains1;
    }

    public double GetPowerFromMains2()
    {
        return PowerFromMains2;
    }

    public double GetControlEfficiency()
    {
        return ControlEfficiency;
    }

    public double GetWidth()
    {
        return Width;
    }

    public double GetHeight()
    {
        return Height;
    }

    public double GetLength()
    {
        return Length;
    }

    /// <summary>
    /// Only eYES_NO.Yes gives true; any other stored value gives false. GetThermistor and
    /// GetThermoElement follow the same rule.
    /// </summary>
    public bool GetBimetalicThermoContact()
    {
        return BimetalicThermoContact == _FS_ENUMS.eYES_NO.Yes;
    }

    public bool GetThermistor()
    {
        return Thermistor == _FS_ENUMS.eYES_NO.Yes;
    }

    public bool GetThermoElement()
    {
        return ThermoElement == _FS_ENUMS.eYES_NO.Yes;
    }

    public double GetRALFactor()
    {
        return m_dRALFactor;
    }

    public int GetFanID()
    {
        return FanID;
    }

    public int GetMotorID()
    {
        return MotorID;
    }

    public double GetCalcDensity()
    {
        return CalcDensity;
    }

    public string GetDataVersion()
    {
        return DataVersion;
    }

    /// <summary>
    /// A float, unlike most results here, and in-memory only, so it is 0 after deserialization.
    /// </summary>
    public float GetMinClearance()
    {
        return m_fMinClearance;
    }

    public string GetEffyClass()
    {
        return m_strEffyClass;
    }

    public int GetLubeInterval()
    {
        return LubeInterval;
    }

    /// <summary>
    /// Returns the live Warnings object that AddWarning writes into.
    /// </summary>
    public Warnings GetWarnings()
    {
        return Warnings;
    }

    public double GetOutletVelocity()
    {
        return m_dOutletVelocity;
    }

    public string GetVSDFlag()
    {
        return VSDFlag;
    }

    public string GetInstallationCategory()
    {
        return InstallationCategory;
    }

    public string GetFMEGPressureType()
    {
        return FMEGPressureType;
    }

    public double GetPeakAirflowForFMEGcalc()
    {
        return PeakAirflowForFMEGcalc;
    }

    public double GetPeakPressureForFMEGcalc()
    {
        return PeakPressureForFMEGcalc;
    }

    public double GetPeakSFPForFMEGcalc()
    {
        return PeakSFPForFMEGcalc;
    }

    public double GetPeakMainsPowerForFMEGcalc()
    {
        return PeakMainsPowerForFMEGcalc;
    }

    public double GetMaxHzAtStandardDensity()
    {
        return MaxHzAtStandardDensity;
    }

    public int GetPeakRPMForFMEGcalc()
    {
        return PeakRPMForFMEGcalc;
    }

    public double GetPeakNetaForFMEGcalc()
    {
        return PeakNetaForFMEGcalc;
    }

    public int GetFMEGValue()
    {
        return FMEGValue;
    }

    public int GetFMEGMinCurrValue()
    {
        return FMEGMinCurrValue;
    }

    public int GetFMEGMinNextValue()
    {
        return FMEGMinNextValue;
    }

    public int GetTempFanMin()
    {
        return TempFanMin;
    }

    public int GetTempFanMax()
    {
        return TempFanMax;
    }

    public string GetTempFanLabel()
    {
        return TempFanLabel;
    }

    public string GetTUVClassification()
    {
        return TUVClassification;
    }

    public string GetDINClassification()
    {
        return DINClassification;
    }

    public string GetAccessoryCode()
    {
        return m_strAccessoryCode ;
    }

    public string GetMotorDBCode()
    {
        return m_strMotorDBCode;
    }

    public double GetMaxFanMotorRPM()
    {
        return MaxFanMotorRPM;
    }

    public double GetSyncMotorRPM()
    {
        return SyncMotorRPM;
    }

    public double GetVSDPower()
    {
        return VSDPower;
    }

    public double GetVSDInputCurrent()
    {
        return VSDInputCurrent;
    }

    public double GetFanPower()
    {
        return FanPower;
    }

    /// <summary>
    /// True only when the stored int equals eYES_NO.Yes.
    /// </summary>
    public bool GetIsOptimalSolution()
    {
        return IsOptimalSolution;
    }

    public int GetFanQuantity()
    {
        return FanQuantity;
    }

    public string GetArrangementCode()
    {
        return ArrangementCode;
    }



    /// <summary>
    /// Assigning through the property also replaces RunMessage with the translated text of the new
    /// flag.
    /// </summary>
    public void SetSuccessFlag(_FS_ENUMS.eFS_ERROR nSuccessFlag)
    {
        this.SuccessFlag = nSuccessFlag;
    }

    /// <summary>
    /// Call after SetSuccessFlag, since a later flag change discards this message.
    /// </summary>
    public void SetRunMessage(string strRunMessage)
    {
        this.RunMessage = strRunMessage;
    }

    public void SetFanCode(string strFanCode)
    {
        this.FanCode = strFanCode;
    }

    public void SetHubCode(string strHubCode)
    {
        this.HubCode = strHubCode;
    }

    public void SetMotorCode(string strMotorCode)
    {
        this.MotorCode = strMotorCode;
    }

    public void SetMotorPriceCode(string strMotorPriceCode)
    {
        this.MotorPriceCode = strMotorPriceCode;
    }

    public void SetCombinedFanMotorCode(string strCombinedFanMotorCode)
    {
        this.CombinedFanMotorCode = strCombinedFanMotorCode;
    }

    public void SetImpellerDiameter(double dImpellerDiameter)
    {
        this.ImpellerDiameter = dImpellerDiameter;
    }

    public void SetFanShaftPower(double dFanShaftPower)
    {
        this.FanShaftPower = dFanShaftPower;
    }

    public void SetTotalStaticPressure(double dTotalStaticPressure)
    {
        this.TotalStaticPressure = dTotalStaticPressure;
    }

    public void SetInletScreenLosses(double dInletScreenLosses)
    {
        this.InletScreenLosses = dInletScreenLosses;
    }

    public void SetCasingLosses(double dCasingLosses)
    {
        this.CasingLosses = dCasingLosses;
    }

    public void SetLosses(double dLosses)
    {
        this.Losses = dLosses;
    }

    public void SetReferencePressure(double dReferencePressure)
    {
        this.ReferencePressure = dReferencePressure;
    }

    public void SetFanMinIEC(double dFanMinIEC)
    {
        this.FanMinIEC = dFanMinIEC;
    }

    public void SetFanMaxIEC(double dFanMaxIEC)
    {
        this.FanMaxIEC = dFanMaxIEC;
    }

    public void SetFanRPM(double dFanRPM)
    {
        this.FanRPM = dFanRPM;
    }

    public void SetMaxImpellerPwr(double dMaxImpellerPwr)
    {
        this.MaxImpellerPwr = dMaxImpellerPwr;
    }

    public void SetFanStaticEfficiency(double dFanStaticEfficiency)
    {
        this.FanStaticEfficiency = dFanStaticEfficiency;
    }

    public void SetFanTotalEfficiency(double dFanTotalEfficiency)
    {
        this.FanTotalEfficiency = dFanTotalEfficiency;
    }

    public void SetFanMotorStaticEfficiency(double dFanMotorStaticEfficiency)
    {
        this.FanMotorStaticEfficiency = dFanMotorStaticEfficiency;
    }

    public void SetFanMotorTotalEfficiency(double dFanMotorTotalEfficiency)
    {
        this.FanMotorTotalEfficiency = dFanMotorTotalEfficiency;
    }

    public void SetOperatingVoltage(double dOperatingVoltage)
    {
        this.OperatingVoltage = dOperatingVoltage;
    }

    public void SetInletArea(double dInletArea)
    {
        this.m_dInletArea = dInletArea;
    }

    public void SetTotalSoundPower(double dTotalSoundPower)
    {
        this.m_dTotalSoundPower = dTotalSoundPower;
    }

    public void SetLPAInSurround(double dLPAInSurround)
    {
        this.m_dLPAInSurround = dLPAInSurround;
    }

    /// <summary>
    /// Keeps the caller's reference rather than a copy, so the caller and this result share one
    /// AcousticBands until Duplicate gives a copy its own instance. SetOutletSound does the same.
    /// </summary>
    public void SetInletSound(AcousticBands pInletSound)
    {
        this.InletSound = pInletSound;
    }

    public void SetOutletSound(AcousticBands pOutletSound)
    {
        this.OutletSound = pOutletSound;
    }

    public void SetInletSoundLwt(double dInletSoundLwt)
    {
        this.InletSoundLwt = dInletSoundLwt;
    }

    public void SetInletSoundLWA(double dInletSoundLWA)
    {
        this.InletSoundLwA = dInletSoundLWA;
    }

    public void SetOutletSoundLwt(double dOutletSoundLwt)
    {
        this.OutletSoundLwt = dOutletSoundLwt;
    }

    public void SetOutletSoundLWA(double dOutletSoundLWA)
    {
        this.OutletSoundLwA = dOutletSoundLWA;
    }

    public void SetSurroundSoundLwt(double dSurroundSoundLwt)
    {
        this.m_dSurroundSoundLwt = dSurroundSoundLwt;
    }

    public void SetSurroundSoundLWA(double dSurroundSoundLWA)
    {
        this.m_dSurroundSoundLWA = dSurroundSoundLWA;
    }

    public void SetMaxFanRPMSpeed(int nMaxFanRPMSpeed)
    {
        this.MaxFanRPMSpeed = nMaxFanRPMSpeed;
    }

    public void SetMaxPower(double dMaxPower)
    {
        this.m_dMaxPower = dMaxPower;
    }

    public void Setwr2MomentOfInertia(double dwr2MomentOfInertia)
    {
        this.wr2MomentOfInertia = dwr2MomentOfInertia;
    }

    public void SetFanWeights(double dFanWeights)
    {
        this.FanWeights = dFanWeights;
    }

    public void SetCodeFormat(int nCodeFormat)
    {
        this.CodeFormat = nCodeFormat;
    }

    public void SetMotorCodeFormat(int nMotorCodeFormat)
    {
        this.MotorCodeFormat = nMotorCodeFormat;
    }

    public void SetMotorRatedPower(double dMotorRatedPower)
    {
        this.MotorRatedPower = dMotorRatedPower;
    }

    public void SetMotorRatedSpeed(double dMotorRatedSpeed)
    {
        this.MotorRatedSpeed = dMotorRatedSpeed;
    }

    public void SetMotorRatedEfficiency(double dMotorRatedEfficiency)
    {
        this.MotorRatedEfficiency = dMotorRatedEfficiency;
    }

    public void SetCurrent(double dCurrent)
    {
        this.Current = dCurrent;
    }

    public void SetIECSize(double dIECSize)
    {
        this.IECSize = dIECSize;
    }

    public void SetIECCode(string strIECCode)
    {
        this.IECCode = strIECCode;
    }

    public void SetMotorShaftDia(double dMotorShaftDia)
    {
        this.MotorShaftDia = dMotorShaftDia;
    }

    public void SetMotorShaftLength(double dMotorShaftLength)
    {
        this.MotorShaftLength = dMotorShaftLength;
    }

    public void SetStartingTime(double dStartingTime)
    {
        this.StartingTime = dStartingTime;
    }

    public void SetMotorWeight(double dMotorWeight)
    {
        this.MotorWeight = dMotorWeight;
    }

    public void SetOperatingFrequency(double dOperatingFrequency)
    {
        this.OperatingFrequency = dOperatingFrequency;
    }

    public void SetMaxFrequency(double dMaxFrequency)
    {
        this.MaxFrequency = dMaxFrequency;
    }

    public void SetAirflowSensorMeasuredPD(double dAirflowSensorMeasuredPD)
    {
        this.AirflowSensorMeasuredPD = dAirflowSensorMeasuredPD;
    }

    public void SetAirflowSensorKFactor(double dAirflowSensorKFactor)
    {
        this.AirflowSensorKFactor = dAirflowSensorKFactor;
    }

    public void SetSFPValue1(double dSFPValue1)
    {
        this.SFPValue1 = dSFPValue1;
    }

    public void SetSFPValue2(double dSFPValue2)
    {
        this.SFPValue2 = dSFPValue2;
    }

    public void SetPowerFromMains1(double dPowerFromMains1)
    {
        this.PowerFromMains1 = dPowerFromMains1;
    }

    public void SetPowerFromMains2(double dPowerFromMains2)
    {
        this.PowerFromMains2 = dPowerFromMains2;
    }

    public void SetControlEfficiency(double dControlEfficiency)
    {
        this.ControlEfficiency = dControlEfficiency;
    }

    public void SetWidth(double dWidth)
    {
        this.Width = dWidth;
    }

    public void SetHeight(double dHeight)
    {
        this.Height = dHeight;
    }

    public void SetLength(double dLength)
    {
        this.Length = dLength;
    }

    /// <summary>
    /// Starts from No and switches to Yes only for true, so a false argument always clears a
    /// previous Yes.
    /// </summary>
    public void SetBimetalicThermoContact(bool bBimetalicThermoContact)
    {
        BimetalicThermoContact = _FS_ENUMS.eYES_NO.No;
        if (bBimetalicThermoContact)
            BimetalicThermoContact = _FS_ENUMS.eYES_NO.Yes;
    }

    public void SetThermistor(bool bThermistor)
    {
        Thermistor = _FS_ENUMS.eYES_NO.No;
        if (bThermistor)
            Thermistor = _FS_ENUMS.eYES_NO.Yes;
    }

    public void SetThermoElement(bool bThermoElement)
    {
        ThermoElement = _FS_ENUMS.eYES_NO.No;
        if (bThermoElement)
            ThermoElement = _FS_ENUMS.eYES_NO.Yes;
    }

    public void SetMotorEfficiencyInPartLoad(double dMotorEfficiencyInPartLoad)
    {
        this.MotorEfficiencyInPartLoad = dMotorEfficiencyInPartLoad;
    }

    public void SetRALFactor(double dRALFactor)
    {
        this.m_dRALFactor = dRALFactor;
    }

    public void SetFanID(int lFanID)
    {
        this.FanID = lFanID;
    }

    public void SetMotorID(int lMotorID)
    {
        this.MotorID = lMotorID;
    }

    public void SetCalcDensity(double dCalcDensity)
    {
        this.CalcDensity = dCalcDensity;
    }

    public void SetDataVersion(string strDataVersion)
    {
        this.DataVersion = strDataVersion;
    }

    public void SetMinClearance(float fMinClearance)
    {
        m_fMinClearance = fMinClearance;
    }

    public void SetEffyClass(string strEffyClass)
    {
        m_strEffyClass = strEffyClass;
    }

    public void SetLubeInterval(int lLubeInterval)
    {
        this.LubeInterval = lLubeInterval;
    }

    /// <summary>
    /// Writes nWarning into the first slot among Val0 to Val7 that holds 0. For example, with Val0
    /// = 12 and Val1 = 0, AddWarning(7) sets Val1 = 7. Nothing checks for duplicates, so adding the
    /// same code twice uses two slots, and passing 0 leaves the slots unchanged.
    /// </summary>
    public void AddWarning(int nWarning)
    {
        if (Warnings.Val0 == 0)
        {
            Warnings.Val0 = nWarning;
        }
        else if (Warnings.Val1 == 0)
        {
            Warnings.Val1 = nWarning;
        }
        else if (Warnings.Val2 == 0)
        {
            Warnings.Val2 = nWarning;
        }
        else if (Warnings.Val3 == 0)
        {
            Warnings.Val3 = nWarning;
        }
        else if (Warnings.Val4 == 0)
        {
            Warnings.Val4 = nWarning;
        }
        else if (Warnings.Val5 == 0)
        {
            Warnings.Val5 = nWarning;
        }
        else if (Warnings.Val6 == 0)
        {
            Warnings.Val6 = nWarning;
        }
        else if (Warnings.Val7 == 0)
        {
            // When all eight slots are non-zero, no branch matches and the warning is dropped
            // without any error.
            Warnings.Val7 = nWarning;
        }
    }

    public void SetOutletVelocity(double dOutletVelocity)
    {
        this.m_dOutletVelocity = dOutletVelocity;
    }

    public void SetVSDFlag(string strVSDFlag)
    {
        this.VSDFlag = strVSDFlag;
    }

    public void SetInstallationCategory(string strInstallationCategory)
    {
        this.InstallationCategory = strInstallationCategory;
    }

    public void SetFMEGPressureType(string strFMEGPressureType)
    {
        this.FMEGPressureType = strFMEGPressureType;
    }

    public void SetPeakAirflowForFMEGcalc(double dPeakAirflowForFMEGcalc)
    {
        this.PeakAirflowForFMEGcalc = dPeakAirflowForFMEGcalc;
    }

    public void SetPeakPressureForFMEGcalc(double dPeakPressureForFMEGcalc)
    {
        this.PeakPressureForFMEGcalc = dPeakPressureForFMEGcalc;
    }

    public void SetPeakSFPForFMEGcalc(double dPeakSFPForFMEGcalc)
    {
        this.PeakSFPForFMEGcalc = dPeakSFPForFMEGcalc;
    }

    public void SetPeakMainsPowerForFMEGcalc(double dPeakMainsPowerForFMEGcalc)
    {
        this.PeakMainsPowerForFMEGcalc = dPeakMainsPowerForFMEGcalc;
    }

    public void SetMaxHzAtStandardDensity(double dMaxHzAtStandardDensity)
    {
        this.MaxHzAtStandardDensity = dMaxHzAtStandardDensity;
    }

    public void SetPeakNetaForFMEGcalc(double dPeakNetaForFMEGcalc)
    {
        this.PeakNetaForFMEGcalc = dPeakNetaForFMEGcalc;
    }

    public void SetPeakRPMForFMEGcalc(int nPeakRPMForFMEGcalc)
    {
        this.PeakRPMForFMEGcalc = nPeakRPMForFMEGcalc;
    }

    public void SetFMEGValue(int nFMEGValue)
    {
        this.FMEGValue = nFMEGValue;
    }

    public void SetFMEGMinCurrValue(int nFMEGMinCurrValue)
    {
        this.FMEGMinCurrValue = nFMEGMinCurrValue;
    }

    public void SetFMEGMinNextValue(int nFMEGMinNextValue)
    {
        this.FMEGMinNextValue = nFMEGMinNextValue;
    }

    public void SetTempFanMin(int nTempFanMin)
    {
        this.TempFanMin = nTempFanMin;
    }

    public void SetTempFanMax(int nTempFanMax)
    {
        this.TempFanMax = nTempFanMax;
    }

    public void SetTempFanLabel(string strTempFanLabel)
    {
        this.TempFanLabel = strTempFanLabel;
    }

    public void SetTUVClassification(string strTUVClassification)
    {
        this.TUVClassification = strTUVClassification;
    }

    public void SetDINClassification(string strDINClassification)
    {
        this.DINClassification = strDINClassification;
    }

    public void SetAccessoryCode(string strAccessoryCode)
    {
        this.m_strAccessoryCode = strAccessoryCode;
    }

    public void SetMotorDBCode(string strMotorDBCode)
    {
        m_strMotorDBCode = strMotorDBCode;
    }

    public void SetMaxFanMotorRPM(double dMaxFanMotorRPM)
    {
        MaxFanMotorRPM = dMaxFanMotorRPM;
    }

    public void SetSyncMotorRPM(double dSyncMotorRPM)
    {
        SyncMotorRPM = dSyncMotorRPM;
    }

    public void SetVSDPower(double dVSDPower)
    {
        VSDPower = dVSDPower;
    }

    public void SetVSDInputCurrent(double dVSDInputCurrent)
    {
        VSDInputCurrent = dVSDInputCurrent;
    }

    public void SetFanPower(double dFanPower)
    {
        FanPower = dFanPower;
    }

    public void SetAtexMaxPower(double dAtexMaxPower)
    {
        AtexMaxPower = dAtexMaxPower;
    }

    /// <summary>
    /// Stored through the property as the int value of Yes or No.
    /// </summary>
    public void SetIsOptimalSolution(bool bIsOptimalSolution)
    {
        IsOptimalSolution = bIsOptimalSolution;
    }

    public void SetFanQuantity(int nFanQuantity)
    {
        FanQuantity = nFanQuantity;
    }

    public void SetArrangementCode(string strArrangementCode)
    {
        ArrangementCode = strArrangementCode;
    }

    public void SetSelectedSoundPower(double dSelectedSoundPower)
    {
        m_dSelectedSoundPower = dSelectedSoundPower;
    }

    public double GetSelectedSoundPower()
    {
        return m_dSelectedSoundPower;
    }

    public void SetMaxFanEfficiency(double dMaxFanEfficiency)
    {
        m_dMaxFanEfficiency = dMaxFanEfficiency;
    }

    public double GetMaxFanEfficiency()
    {
        return m_dMaxFanEfficiency;
    }

    /// <summary>
    /// Copies pMotor's data into the result's own MotorPerfItem instead of keeping the caller's
    /// reference, so later changes to pMotor do not show here.
    /// </summary>
    public void SetSelectedMotor(MotorPerfItem pMotor)
    {
        m_selectedMotor.CopyFrom(pMotor);
    }

    /// <summary>
    /// Returns the internal instance, so edits made through it change this result directly.
    /// </summary>
    public MotorPerfItem GetSelectedMotor()
    {
        return m_selectedMotor;
    }

    public void SetPowerCalculatedFromCoefficients(bool bPowerCalculatedFromCoefficients)
    {
        m_bPowerCalculatedFromCoefficients = bPowerCalculatedFromCoefficients;
    }

    public bool GetPowerCalculatedFromCoefficients()
    {
        return m_bPowerCalculatedFromCoefficients;
    }

    public void SetFanSizeID(int nFanSizeID)
    {
        m_nFanSizeID = nFanSizeID;
    }

    public int GetFanSizeID()
    {
        return m_nFanSizeID;
    }

    /// <summary>
    /// Typed view over succesFlag, kept out of the XML itself because the int field carries the
    /// value.
    /// </summary>
    [XmlIgnore]
    public _FS_ENUMS.eFS_ERROR SuccessFlag
    {
        get
        {
            return (_FS_ENUMS.eFS_ERROR)succesFlag;
        }
        set
        {
            succesFlag = (int)value;
            // Every assignment, including the one in the constructor and in Duplicate, refreshes
            // RunMessage from the flag through UtilityFunctions.TranslateSuccessFlag.
            RunMessage = UtilityFunctions.TranslateSuccessFlag(value);
        }
    }

    /// <summary>
    /// Exports ImpellerDiameter under its own element name: the getter rounds the double to three
    /// decimals and narrows it to float, and the setter used during reading widens the float back
    /// to double.
    /// </summary>
    [XmlElement("ImpellerDiameter")]
    public float ImpellerDiameterRounded
    {
        get
        {
            // Example: 0.63149 is rounded to 0.631, so the XML shows 0.631 and the extra digits
            // are not kept.
            return (float)Math.Round(ImpellerDiameter, 3);
        }
        set
        {
            // On reading, the field receives the already rounded value, so a result read from XML
            // cannot recover the unrounded diameter; the float-to-double widening can also change
            // the last binary digits.
            ImpellerDiameter = value;
        }
    }

    [XmlElement("FanShaftPower")]
    public float FanShaftPowerRounded
    {
        get
        {
            // Three decimals: a shaft power of 7.48261 is written as 7.483.
            return (float)Math.Round(FanShaftPower, 3);
        }
        set
        {
            FanShaftPower = value;
        }
    }

    [XmlElement("ReferencePressure")]
    public float ReferencePressureRounded
    {
        get
        {
            // Rounded to a whole number with the default midpoint rule of Math.Round, which goes
            // to the even neighbour: 248.5 becomes 248, while 249.5 becomes 250.
            return (float)Math.Round(ReferencePressure, 0);
        }
        set
        {
            ReferencePressure = value;
        }
    }

    [XmlElement("AirflowSensorMeasuredPD")]
    public float AirflowSensorMeasuredPDRounded
    {
        get
        {
            // Whole number: a measured value of 312.4 is written as 312.
            return (float)Math.Round(AirflowSensorMeasuredPD, 0);
        }
        set
        {
            AirflowSensorMeasuredPD = value;
        }
    }

    [XmlElement("AirflowSensorKFactor")]
    public float AirflowSensorKFactorRounded
    {
        get
        {
            // Two decimals: a K-factor of 1.237 becomes 1.24.
            return (float)Math.Round(AirflowSensorKFactor, 2);
        }
        set
        {
            AirflowSensorKFactor = value;
        }
    }

    [XmlElement("MaxImpellerPwr")]
    public float MaxImpellerPwrRounded
    {
        get
        {
            // Two decimals: 11.004 becomes 11, which the XML shows as 11.
            return (float)Math.Round(MaxImpellerPwr, 2);
        }
        set
        {
            MaxImpellerPwr = value;
        }
    }

    [XmlElement("FanRPM")]
    public float FanRPMRounded
    {
        get
        {
            // Whole revolutions with midpoint-to-even: 1450.5 is written as 1450 and 1451.5 as
            // 1452, so equal fractions can round in different directions.
            return (float)Math.Round(FanRPM, 0);
        }
        set
        {
            FanRPM = value;
        }
    }

    [XmlElement("FanStaticEfficiency")]
    public float FanStaticEfficiencyRounded
    {
        get
        {
            // One decimal: an efficiency of 68.47 becomes 68.5. The total, fan-motor static and
            // fan-motor total efficiencies below use the same precision.
            return (float)Math.Round(FanStaticEfficiency, 1);
        }
        set
        {
            FanStaticEfficiency = value;
        }
    }

    [XmlElement("FanTotalEfficiency")]
    public float FanTotalEfficiencyRounded
    {
        get
        {
            return (float)Math.Round(FanTotalEfficiency, 1);
        }
        set
        {
            FanTotalEfficiency = value;
        }
    }

    [XmlElement("FanMotorStaticEfficiency")]
    public float FanMotorStaticEfficiencyRounded
    {
        get
        {
            return (float)Math.Round(FanMotorStaticEfficiency, 1);
        }
        set
        {
            FanMotorStaticEfficiency = value;
        }
    }

    [XmlElement("FanMotorTotalEfficiency")]
    public float FanMotorTotalEfficiencyRounded
    {
        get
        {
            return (float)Math.Round(FanMotorTotalEfficiency, 1);
        }
        set
        {
            FanMotorTotalEfficiency = value;
        }
    }

    [XmlElement("OperatingVoltage")]
    public float OperatingVoltageRounded
    {
        get
        {
            // One decimal: 399.96 becomes 400.
            return (float)Math.Round(OperatingVoltage, 1);
        }
        set
        {
            OperatingVoltage = value;
        }
    }

    [XmlElement("InletSoundLwt")]
    public float InletSoundLwtRounded
    {
        get
        {
            // One decimal, the same for all four inlet and outlet sound levels: 84.26 becomes
            // 84.3. The band values inside InletSound and OutletSound are serialized by their own
            // type, not by these properties.
            return (float)Math.Round(InletSoundLwt, 1);
        }
        set
        {
            InletSoundLwt = value;
        }
    }

    [XmlElement("InletSoundLwA")]
    public float InletSoundLwARounded
    {
        get
        {
            return (float)Math.Round(InletSoundLwA, 1);
        }
        set
        {
            InletSoundLwA = value;
        }
    }

    [XmlElement("OutletSoundLwt")]
    public float OutletSoundLwtRounded
    {
        get
        {
            return (float)Math.Round(OutletSoundLwt, 1);
        }
        set
        {
            OutletSoundLwt = value;
        }
    }

    [XmlElement("OutletSoundLwA")]
    public float OutletSoundLwARounded
    {
        get
        {
            return (float)Math.Round(OutletSoundLwA, 1);
        }
        set
        {
            OutletSoundLwA = value;
        }
    }

    [XmlElement("wr2MomentOfInertia")]
    public float wr2MomentOfInertiaRounded
    {
        get
        {
            // Two decimals: 0.3456 becomes 0.35.
            return (float)Math.Round(wr2MomentOfInertia, 2);
        }
        set
        {
            wr2MomentOfInertia = value;
        }
    }

    [XmlElement("MotorRatedPower")]
    public float MotorRatedPowerRounded
    {
        get
        {
            // Three decimals: 5.5004 becomes 5.5.
            return (float)Math.Round(MotorRatedPower, 3);
        }
        set
        {
            MotorRatedPower = value;
        }
    }

    [XmlElement("MotorRatedEfficiency")]
    public float MotorRatedEfficiencyRounded
    {
        get
        {
            // One decimal, matching the fan efficiencies: 91.26 becomes 91.3.
            return (float)Math.Round(MotorRatedEfficiency, 1);
        }
        set
        {
            MotorRatedEfficiency = value;
        }
    }

    [XmlElement("SFPValue1")]
    public float SFPValue1Rounded
    {
        get
        {
            // Three decimals; SFPValue2 has no such property and is written unrounded.
            return (float)Math.Round(SFPValue1, 3);
        }
        set
        {
            SFPValue1 = value;
        }
    }

    [XmlElement("PowerFromMains1")]
    public float PowerFromMains1Rounded
    {
        get
        {
            // Three decimals; PowerFromMains2 is written unrounded.
            return (float)Math.Round(PowerFromMains1, 3);
        }
        set
        {
            PowerFromMains1 = value;
        }
    }

    [XmlElement("Current")]
    public float CurrentRounded
    {
        get
        {
            // Two decimals: 10.456 becomes 10.46.
            return (float)Math.Round(Current, 2);
        }
        set
        {
            Current = value;
        }
    }

    [XmlElement("OperatingFrequency")]
    public float OperatingFrequencyRounded
    {
        get
        {
            // Two decimals: 47.836 becomes 47.84. MaxFrequency and MaxHzAtStandardDensity use the
            // same precision.
            return (float)Math.Round(OperatingFrequency, 2);
        }
        set
        {
            OperatingFrequency = value;
        }
    }

    [XmlElement("MaxFrequency")]
    public float MaxFrequencyRounded
    {
        get
        {
            return (float)Math.Round(MaxFrequency, 2);
        }
        set
        {
            MaxFrequency = value;
        }
    }

    [XmlElement("PeakAirflowForFMEGcalc")]
    public float PeakAirflowForFMEGcalcRounded
    {
        get
        {
            // Two decimals, like the peak SFP and peak mains power, even though SFPValue1 itself
            // is written at three.
            return (float)Math.Round(PeakAirflowForFMEGcalc, 2);
        }
        set
        {
            PeakAirflowForFMEGcalc = value;
        }
    }

    [XmlElement("PeakSFPForFMEGcalc")]
    public float PeakSFPForFMEGcalcRounded
    {
        get
        {
            return (float)Math.Round(PeakSFPForFMEGcalc, 2);
        }
        set
        {
            PeakSFPForFMEGcalc = value;
        }
    }

    [XmlElement("PeakMainsPowerForFMEGcalc")]
    public float PeakMainsPowerForFMEGcalcRounded
    {
        get
        {
            return (float)Math.Round(PeakMainsPowerForFMEGcalc, 2);
        }
        set
        {
            PeakMainsPowerForFMEGcalc = value;
        }
    }

    [XmlElement("MaxHzAtStandardDensity")]
    public float MaxHzAtStandardDensityRounded
    {
        get
        {
            return (float)Math.Round(MaxHzAtStandardDensity, 2);
        }
        set
        {
            MaxHzAtStandardDensity = value;
        }
    }

    [XmlElement("PeakNetaForFMEGcalc")]
    public float PeakNetaForFMEGcalcRounded
    {
        get
        {
            // One decimal, the same precision as the efficiency values.
            return (float)Math.Round(PeakNetaForFMEGcalc, 1);
        }
        set
        {
            PeakNetaForFMEGcalc = value;
        }
    }

    [XmlElement("MaxFanMotorRPM")]
    public float MaxFanMotorRPMRounded
    {
        get
        {
            // Three decimals, unlike FanRPM, which is written as a whole number.
            return (float)Math.Round(MaxFanMotorRPM, 3);
        }
        set
        {
            MaxFanMotorRPM = value;
        }
    }

    [XmlElement("VSDPower")]
    public float VSDPowerRounded
    {
        get
        {
            // VSDPower, VSDInputCurrent, FanPower and AtexMaxPower are all written at three
            // decimals: 2.34567 becomes 2.346.
            return (float)Math.Round(VSDPower, 3);
        }
        set
        {
            VSDPower = value;
        }
    }

    [XmlElement("VSDInputCurrent")]
    public float VSDInputCurrentRounded
    {
        get
        {
            return (float)Math.Round(VSDInputCurrent, 3);
        }
        set
        {
            VSDInputCurrent = value;
        }
    }

    [XmlElement("FanPower")]
    public float FanPowerRounded
    {
        get
        {
            return (float)Math.Round(FanPower, 3);
        }
        set
        {
            FanPower = value;
        }
    }

    [XmlElement("AtexMaxPower")]
    public float AtexMaxPowerRounded
    {
        get
        {
            return (float)Math.Round(AtexMaxPower, 3);
        }
        set
        {
            AtexMaxPower = value;
        }
    }
    
    /// <summary>
    /// Bool view over isOptimalSolution; only this int field reaches the XML.
    /// </summary>
    [XmlIgnore]
    public bool IsOptimalSolution
    {
        get
        {
            // Compares with the int value of Yes, so any other stored number, including one read
            // from XML, counts as false.
            return isOptimalSolution == (int)_FS_ENUMS.eYES_NO.Yes;
        }
        set
        {
            // Stores only one of the two enum values, so values set through this property always
            // read back consistently.
            isOptimalSolution = value ? ((int)_FS_ENUMS.eYES_NO.Yes) : ((int)_FS_ENUMS.eYES_NO.No);
        }
    }

    /// <summary>
    /// All fields from here to the end are XmlIgnore with no rounded twins, so they exist only in
    /// memory; they are set through their Set methods and carried over by Duplicate.
    /// </summary>
    [XmlIgnore]
    public string m_strAccessoryCode;
    [XmlIgnore]
    public double m_dOutletVelocity;
    [XmlIgnore]
    public double m_dMaxFanEfficiency;
    [XmlIgnore]
    public double m_dSelectedSoundPower;
    [XmlIgnore]
    public bool m_bPowerCalculatedFromCoefficients;
    [XmlIgnore]
    public string m_strMotorDBCode;
    [XmlIgnore]
    public float m_fMinClearance;
    [XmlIgnore]
    public string m_strEffyClass;
    /// <summary>
    /// Created here so that SetSelectedMotor and Duplicate always have an instance to copy into;
    /// the reference itself is never replaced by those methods.
    /// </summary>
    [XmlIgnore]
    public MotorPerfItem m_selectedMotor = new MotorPerfItem();
    /// <summary>
    /// Fan size ID, default 0, in-memory only.
    /// </summary>
    [XmlIgnore]
    public int m_nFanSizeID;
}
