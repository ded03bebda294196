/*
 * Defines the enumerations shared by the selection code, with compiler warning 1591 (missing XML
 * documentation on public members) turned off here and restored at the file's end. The error and
 * warning enums are plain integer codes, and TranslateSuccessFlag turns an error code into text by
 * using it as an index into its message array. Each member of the option enums carries an XmlEnum
 * code, which XmlSerializer writes and reads. GetCode compares the same text, ignoring case, when
 * parsing input, and GetXmlAttrNameFromEnumValue and GetXMLValuesForEnum read it back.
 * GetXmlAttrNameFromEnumValue takes element [0] of each member's XmlEnum attributes, so a member
 * added without one makes GetCode throw if that member is reached before a match.
 */
#pragma warning disable 1591

using System.Xml.Serialization;

namespace _FS_ENUMS
{

    #region Enums

    #region FanSelect Errors

    /// <summary>
    ///Fan Select error codes returned by the selections.
    /// </summary>
    public enum eFS_ERROR : int
    {
        /// <summary>
        /// Numbering runs implicitly from 0, and TranslateSuccessFlag reads its message at the same
        /// index. Inserting a member therefore moves every later code off its message. For example,
        /// ErrMissingCustomMotorData is 67 and index 67 of the array is "Missing custom motor
        /// data".
        /// </summary>
        ErrOk = 0,
        ErrAhuCasingTooSmallForFan,
        ErrBadFormedXml,
        ErrOperatingPointBelowMinSurge,
        ErrOperatingPointAboveMaxSurge,
        ErrTaperHubUnavailableForFan,
        ErrNoSuitableMotorFound,
        ErrFanFailedToConverge,
        ErrMaxRpmExceededForFan,
        ErrMinRpmNotReachedForFan,
        ErrKwGreaterThanMaxForFan,
        ErrKwLessThanMinForFan,
        ErrNoFanFoundToRun,
        ErrInvalidEnvironment,
        ErrInvalidContType,
        ErrImNotAvailableWithAtex,
        ErrMotorSelectMethodInvalid,
        ErrInvalidSelectionType,
        ErrInletScreenInvalid,
        ErrTaperSelectionInvalid,
        ErrUnableToOpenDataFile,
        ErrTaperNotAvailableWithAtex,
        ErrInvalidPassword,
        ErrConnectionMethodInvalid,
        ErrThermistorSelectionInvalid,
        ErrStartcalcSelectionInvalid,
        ErrMinFanSizeGtMax,
        ErrMinMaxValueInvalid,
        ErrMotorTypeNotAvailable,
        ErrVoltagePhaseFreqEntered,
        ErrInvTemperature,
        ErrInvElevation,
        ErrInvOperatinFreqRange,
        ErrInvDensity,
        ErrInvMotorMargin,
        ErrInvModelCode,
        ErrSpecifiedMotorCodeNotFound,
        ErrEcMotorsUseVoltCont,
        ErrInvalidOperatingFreqForMotor,
        ErrIncorrectDataFileVersion,
        ErrUnableToLoadDatawarehouse,
        ErrLoadingDatawarehouseFunctions,
        ErrMotorLessThanPartLoadLimit,
        ErrControllerNotAllowedWith_2speedMotors,
        ErrInvalidMotorSpeedSelection,
        ErrInvStyrOption,
        ErrNegativePressureCalculated,
        ErrConstantUnableToSelectAirflow,
        ErrHandedTypeInvalid,
        ErrDuctedTypeInvalid,
        ErrBothStaticTotalPressEntered,
        ErrBeltAndClutchNotAllowed,
        ErrClutchOnlyAllowedWithGxFan,
        ErrConstantAirflowOnlyAllowedWithClutch,
        ErrLfAndClutchNotAllowed,
        ErrConnectionMethodAndClutchNotAvailable,
        ErrIncorrectMotorDataFileVersion,
        ErrFreqIsNotAllowed,
        /// <summary>
        /// The codes from here to ErrInvalidMaterial (58 to 62) land on "Unspecified Error" entries
        /// in TranslateSuccessFlag, and so do the three ErrPkg codes (64 to 66).
        /// ErrCannotHaveFcAttached (63) has its own message.
        /// </summary>
        ErrInsulationUnavailableForFan,
        ErrNoDataFoundForFan,
        ErrInvalidCalcMethod,
        ErrInvalidBoga,
        ErrInvalidMaterial,
        ErrCannotHaveFcAttached,
        ErrPkgRenovation_1phase,
        ErrPkgOnlyAvailWInsualted,
        ErrPkgOnlyAvailWNormal,
        ErrMissingCustomMotorData,
        /// <summary>
        /// The implicit numbering continues through 68 to 73. THERMISTOR_OPTION_UNAVAILABLE, at 73,
        /// is the last index of the 74-entry message array.
        /// </summary>
        ATEX_NOT_THREE_SPEED,
        SLIDERS_REQUIRE_CONTROL,
        POINT_INSIDE_LIMITS,
        POINT_OUTSIDE_LIMITS_ANY_MOTOR,
        MOTOR_DATA_NOT_AVAILABLE,
        THERMISTOR_OPTION_UNAVAILABLE,

        /// <summary>
        /// 99 is past the end of the message array, so TranslateSuccessFlag returns an empty string
        /// for it.
        /// </summary>
        ErrUndefined = 99,
    };

    /// <summary>
    ///Fan Select warnings.
    /// </summary>
    public enum eFS_WARNING : int
    {
        /// <summary>
        /// Warnings start at 1, so 0 is not a named warning. The implicit members run up to
        /// WarMotorVoltageChangedForRenovtnPkg at 10.
        /// </summary>
        WarMotorEffiencyDifferentThanReq = 1,
        WarMotorTempSensorIncludedAsStd,
        WarStyrFailedToSelect,
        WarMotorPartLoadLimitFailed,
        WarSlowStartUpWarning,
        WarFmegLessThanMin,
        WarTrafoStepTooLow,
        WarTrafoStepTooHigh,
        WarCasingSmallerThanOptimal,
        WarMotorVoltageChangedForRenovtnPkg,
        WarUndefined = 99,
    };

    #endregion FanSelect Errors

    /// <summary>
    /// Fan Connection Method
    /// </summary>
    public enum eCONNECTION_METHOD : int
    {
        /// <summary>
        /// GetConnectionMethodFromID matches these codes. The last two use the member names
        /// themselves as codes, so input must read "eVERTICAL_UP" or "eVERTICAL_DOWN", in any case.
        /// </summary>
        [XmlEnum("STD")]
        CmStandard = 0,
        [XmlEnum("RAL")]
        CmRal,
        [XmlEnum("RLT")]
        CmRlt,
        [XmlEnum("eVERTICAL_UP")]
        eVERTICAL_UP,
        [XmlEnum("eVERTICAL_DOWN")]
        eVERTICAL_DOWN,
    };

    /// <summary>
    /// Control method, CtUseAvailable = allow programme to use what is available
    /// </summary>
    public enum eCONTROL_TYPE : int
    {
        /// <summary>
        /// At -1, this member fails the lower bound check in TranslateControlType, which then
        /// returns an empty string. Enum.GetValues lists it last because values are sorted as
        /// unsigned, but GetCode still finds "NotDef".
        /// </summary>
        [XmlEnum("NotDef")]
        CtUseAvailable = -1,
        [XmlEnum("FreqConv")]
        CtFc,        // Frequency Converter
        [XmlEnum("IntegralMotor")]
        CtIm,        // Internal
        [XmlEnum("VoltageControl")]
        CtVoltage,   // External Integral stepped speed
        [XmlEnum("NoControl")]
        CtNone,      // No control 1 speed envrm
        /// <summary>
        /// TranslateControlType maps values 0 to 5 to fi, im, voltage, none, none and loose, so
        /// CtTrafo (4) and CtNone (3) both give "none".
        /// </summary>
        [XmlEnum("Trafo")]
        CtTrafo, // transformers - not used on enum list but used with code
        [XmlEnum("FCLoose")]
        CtFcLoose, // loose frequency controller
        /// <summary>
        /// CtFcNotSupplied is 6, and every later member is past the six-entry mapping array, so
        /// TranslateControlType returns an empty string for all of them.
        /// </summary>
        [XmlEnum("FCNotSupplied")]
        CtFcNotSupplied,   // not supplied frequency controller
        [XmlEnum("INLET_CONTROL")]
        INLET_CONTROL,
        [XmlEnum("POTENTIOMETER")]
        POTENTIOMETER,
        [XmlEnum("THREE_SPEEDS")]
        THREE_SPEEDS,
        [XmlEnum("TWO_SPEED")]
        TWO_SPEED,
        [XmlEnum("WAVE_INVERTERLESS")]
        WAVE_INVERTERLESS,
        [XmlEnum("eCT_DIRECT_ON_LINE_STARTER")]
        eCT_DIRECT_ON_LINE_STARTER,
        [XmlEnum("eCT_REVERSIABLE")]
        eCT_REVERSIABLE,
        [XmlEnum("eCT_STAR_DELTA")]
        eCT_STAR_DELTA,
        [XmlEnum("eCT_SOFT_STARTER")]
        eCT_SOFT_STARTER,
        [XmlEnum("eCT_SINGLE_TWO_SPEED")]
        eCT_SINGLE_TWO_SPEED,
    };

    /// <summary>
    /// The environment to operate the fan.
    /// EnvNotDefined = environment not allocated to a fan
    /// </summary>
    public enum eENVIRONMENT : int
    {
        /// <summary>
        /// GetEnvironmentFromID("notdef") returns EnvNotDefined, because the comparison ignores
        /// case.
        /// </summary>
        [XmlEnum("NotDef")]
        EnvNotDefined = -1,
        [XmlEnum("Normal")]
        EnvNormal = 0,
        [XmlEnum("ATEX")]
        EnvAtex = 1,
        /// <summary>
        /// Text must read "Smoke" to produce EnvMarine, since GetCode compares only the XmlEnum
        /// code and never the member name.
        /// </summary>
        [XmlEnum("Smoke")]
        EnvMarine = 2
    };

    /// <summary>
    /// eFAN_CONSTRUCTION = construction type (can be more than one code, like
    /// Standard and GMEB if motor is in thew fan
    /// </summary>
    public enum eFAN_CONSTRUCTION : int
    {
        /// <summary>
        /// These members are numbered implicitly, from 0 for FcHorz to 8 for
        /// FcPmPlugHorzFcIncluded.
        /// </summary>
        [XmlEnum("HORZ")]
        FcHorz = 0,
        [XmlEnum("VERT")]
        FcVert,
        [XmlEnum("HORZ_EC")]
        FcHorzEc,
        [XmlEnum("VERT_EC")]
        FcVertEc,
        [XmlEnum("HP_HORZ")]
        FcHighPressureHorz,
        [XmlEnum("STEF")]
        FcStef,
        [XmlEnum("STEF_EC")]
        FcStefEc,
        [XmlEnum("PM_HORZ")]
        FcPmPlugHorz,
        [XmlEnum("PM_HORZ_FC_INCLUDED")]
        FcPmPlugHorzFcIncluded,

        /// <summary>
        /// Numbering jumps to 20 here. FcGmebVert is therefore 21 and carries the code "NotDef",
        /// and FcGmebHorzEc is 22. The next four values (27 to 30) are set explicitly, so 23 to 26
        /// are unused.
        /// </summary>
        [XmlEnum("GMEB_HORZ")]
        FcGmebHorz = 20,
        [XmlEnum("NotDef")]
        FcGmebVert,
        [XmlEnum("GMEB_HORZ_EC")]
        FcGmebHorzEc,
        [XmlEnum("GMEB_HORZ_PM_FC")]
        FcGmebHorzPmFc = 27,
        [XmlEnum("GMEB_HORZ_PM_IM")]
        FcGmebHorzPmIm = 28,
        [XmlEnum("GMEB_FLOOR_EC")]
        FcGmebFloorEc = 29,
        [XmlEnum("HP_MARINE")]
        FcGpmbHighPress = 30,

        /// <summary>
        /// The codes from ECI at 101 onward are implicit, so ECEI_INTERNAL_ROTOR is 102 and each
        /// later member adds one. Inserting a member shifts every numeric value after it.
        /// </summary>
        [XmlEnum("STD_AND_GMEB_HORZ")]
        FcStdAndGmebHorz = 100,
        [XmlEnum("ECI")]
        ECI = 101,
        [XmlEnum("ECEI_INTERNAL_ROTOR")]
        ECEI_INTERNAL_ROTOR,
        [XmlEnum("ECEI_EXTERNAL_ROTOR_OUTLET_BOX")]
        ECEI_EXTERNAL_ROTOR_OUTLET_BOX,
        [XmlEnum("ECIS_IEC")]
        ECIS_IEC,
        [XmlEnum("ECIS_EC")]
        ECIS_EC,
        [XmlEnum("EVOLUTION_FAN")]
        EVOLUTION_FAN,
        [XmlEnum("LARGE_EVO")]
        LARGE_EVO,
        [XmlEnum("LARGE_BLADE_EVO")]
        LARGE_BLADE_EVO,
        [XmlEnum("VAV_EVOLUTION")]
        VAV_EVOLUTION,
        [XmlEnum("SCROLL_FAN")]
        SCROLL_FAN,
        [XmlEnum("TUBEAXIAL")]
        TUBEAXIAL,
        [XmlEnum("VANEAXIAL")]
        VANEAXIAL,
        [XmlEnum("TUBEAXIAL_NO_ROOF_CAP")]
        TUBEAXIAL_NO_ROOF_CAP,
        [XmlEnum("VANEAXIAL_NO_ROOF_CAP")]
        VANEAXIAL_NO_ROOF_CAP,
        [XmlEnum("MIXED_FLOW_NO_ROOF_CAP")]
        MIXED_FLOW_NO_ROOF_CAP,
        [XmlEnum("D50_CAD_HOOD")]
        D50_CAD_HOOD,
        [XmlEnum("D65_CAD_HOOD")]
        D65_CAD_HOOD,
        [XmlEnum("D50_CAD_NO_HOOD")]
        D50_CAD_NO_HOOD,
        [XmlEnum("D65_CAD_NO_HOOD")]
        D65_CAD_NO_HOOD,
        [XmlEnum("eConstructionWall")]
        eConstructionWall,
        [XmlEnum("eConstructionWallHorizontal")]
        eConstructionWallHorizontal,
        [XmlEnum("eConstructionFan")]
        eConstructionFan,
        [XmlEnum("eConstructionPlug")]
        eConstructionPlug,
        [XmlEnum("eConstructionTown")]
        eConstructionTown,
        [XmlEnum("eConstructionMobile")]
        eConstructionMobile,
        [XmlEnum("eConstructionPond")]
        eConstructionPond,
        [XmlEnum("eConstructionIntegrated")]
        eConstructionIntegrated,
        [XmlEnum("eConstructionIndoor")]
        eConstructionIndoor,
        [XmlEnum("eConstructionCustomer")]
        eConstructionCustomer,
        [XmlEnum("eConstructionRectangularBox")]
        eConstructionRectangularBox,
        [XmlEnum("eFC_SPARK_RESISTANT")]
        eFC_SPARK_RESISTANT,
        [XmlEnum("eFC_CONTROLLED_SPARK_RESISTANT")]
        eFC_CONTROLLED_SPARK_RESISTANT,
        [XmlEnum("eFC_PLUG_ON_AN_AHU_WALL")]
        eFC_PLUG_ON_AN_AHU_WALL,
        [XmlEnum("eFC_QUAVEVEL_ONE_ELEMENT")]
        eFC_QUAVEVEL_ONE_ELEMENT,
        [XmlEnum("eFC_FAN_SECTION_FERMER")]
        eFC_FAN_SECTION_FERMER,
        [XmlEnum("eFC_WALLFLEX")]
        eFC_WALLFLEX,
        [XmlEnum("eFC_WALLFLEX_ECHO")]
        eFC_WALLFLEX_ECHO,
        [XmlEnum("eFC_HYGRATION")]
        eFC_HYGRATION,
        [XmlEnum("eFC_HYGRATION_ECHO")]
        eFC_HYGRATION_ECHO,
        [XmlEnum("eFC_PROVAIR")]
        eFC_PROVAIR,
        [XmlEnum("eFC_UVFLEX")]
        eFC_UVFLEX,
        [XmlEnum("eFC_UVFLEX_UVLocking")]
        eFC_UVFLEX_UVLocking,
        [XmlEnum("eFC_UVLocking")]
        eFC_UVLocking,
        [XmlEnum("eAXIAL_CENT_PITCH")]
        eAXIAL_CENT_PITCH,
        [XmlEnum("eAXIAL_CENT_FIXED")]
        eAXIAL_CENT_FIXED,
        [XmlEnum("eAXIAL_FLO_VAR_PITCH")]
        eAXIAL_FLO_VAR_PITCH,
        [XmlEnum("eMIXED_FLOW_AERO")]
        eMIXED_FLOW_AERO,
        [XmlEnum("eMIXED_FLOW_FBERO")]
        eMIXED_FLOW_FBERO,
        [XmlEnum("eCENTRIFUGAL")]
        eCENTRIFUGAL,
        [XmlEnum("eCENTRIFUGAL_35S")]
        eCENTRIFUGAL_35S,
        [XmlEnum("eCENTRIFUGAL_35STA")]
        eCENTRIFUGAL_35STA,
    };

    /// <summary>
    /// Code to indicate if the fan is an GT1, GT3, GT5, GX, GP, STEF fan type
    /// </summary>
    public enum eFAN_FAMILY : int
    {
        [XmlEnum("GT1")]
        FfGt1 = 1,
        [XmlEnum("STEF")]
        FfStef = 2,
        [XmlEnum("GT3")]
        FfGt3 = 3,
        [XmlEnum("GX")]
        FfGx = 4,
        [XmlEnum("GT5")]
        FfGt5 = 5,
        [XmlEnum("GP")]
        FfGp = 6,
        [XmlEnum("STEF_EC")]
        FfStefEc = 7,
        [XmlEnum("BOX")]
        FfBox = 8,
        [XmlEnum("STOF")]
        FfStof = 9,
        [XmlEnum("STOF_EC")]
        FfStofEc = 10,
        [XmlEnum("BDMX_AC")]
        FfBdmxAc = 11,
        [XmlEnum("BDMX_EC")]
        FfBdmxEc = 12,
        /// <summary>
        /// FAN_ALL is declared after the member with value 12, yet it holds 0. Enum.GetValues
        /// returns members sorted by value, so GetCode checks FAN_ALL first, and declaration order
        /// does not change any number. DIRECT_DRIVE_AXIAL follows from 13 as 14.
        /// </summary>
        [XmlEnum("FAN_ALL")]
        FAN_ALL = 0,
        [XmlEnum("BACKWARD_CURVED_CENTRIFUGAL")]
        BACKWARD_CURVED_CENTRIFUGAL = 13,
        [XmlEnum("DIRECT_DRIVE_AXIAL")]
        DIRECT_DRIVE_AXIAL,
    };

    /// <summary>
    /// HtStandard = standard hub, HtTaper = tapered hub
    /// </summary>
    public enum eHUB_TYPE : int
    {
        /// <summary>
        /// GetHubTypeFromID accepts only "Std" or "Taper", in any case. Any other text, including
        /// an empty string, leads GetCode to throw ArgumentException.
        /// </summary>
        [XmlEnum("Std")]
        HtStandard = 0,
        [XmlEnum("Taper")]
        HtTaper,
    }

    /// <summary>
    /// Selection can be by peak power at operation point, or at highest operation
    /// point
    /// </summary>
    public enum eMOTOR_SEL_METHOD : int
    {
        /// <summary>
        /// XML carries these two options as "PeakPower" (0) and "OpPoint" (1).
        /// </summary>
        [XmlEnum("PeakPower")]
        MsmPeakPower = 0,
        [XmlEnum("OpPoint")]
        MsmOperationPoint
    };

    /// <summary>
    /// Calculation method to be used when using start method function
    /// </summary>
    public enum eSTART_TIME_METHOD : int
    {
        [XmlEnum("Direct")]
        StcDirect = 0,
        [XmlEnum("Star")]
        StcStarDelta,
    }

    /// <summary>
    /// Temperature sensor type connected to the motor
    /// </summary>
    public enum eTHERMISTOR : int
    {
        /// <summary>
        /// GetThermistorFromID maps NO_THERM, BI_METAL, THERM and Thermistor_Wired_Out to 0 through
        /// 3.
        /// </summary>
        [XmlEnum("NO_THERM")]
        NoThermistor = 0,
        [XmlEnum("BI_METAL")]
        BiMetallicThermoContact,	// Bimetallic sensor type
        [XmlEnum("THERM")]
        Thermistor,

        /// <summary>
        /// This member is 3 by implicit numbering.
        /// </summary>
        [XmlEnum("Thermistor_Wired_Out")]
        Thermistor_Wired_Out,    };

    /// <summary>
    /// This class contains the enumeration of the codes that hold YES or NO
    /// </summary>
    public enum eYES_NO : int
    {
        /// <summary>
        /// No is 0 and Yes is 1. GetYesNoFromText("YES") returns Yes because case is ignored.
        /// GetBoolFromNumber returns No for any text that parses to 0 or less, such as "-2", and
        /// returns Yes for "3".
        /// </summary>
        [XmlEnum("No")]
        No,
        [XmlEnum("Yes")]
        Yes,
    }

    #endregion Enums
}
#pragma warning restore 1591
