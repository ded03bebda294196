/*
 * Declares record classes for rows of shared fan, motor, frequency converter, sound-correction and
 * plug-fan-wall data. Each class derives from DataManagerItemBase and keeps its state in public
 * fields that nothing here validates. Every class offers CopyFrom, which overwrites the receiving
 * instance's own declared fields from another instance of the same class, and a Dispose that only
 * forwards to the base class. MotorPerfItem is the one class with more behaviour: it can be built
 * from a CustomMotorPerfItem, or created empty and then filled by TransferFromStringArrays from
 * parallel lists of names and text values. None of the classes holds static state.
 */
using System.Collections.Generic;
using System.Linq;
using SharedFunctions;
using DataManager;
#pragma warning disable 1591

// Shared Database types

public class FanPerfItem : DataManagerItemBase
{
	/// <summary>
	/// Holds one fan row as plain fields. Paired limits such as m_MinimumRPM and m_MaximumRPM,
	/// m_qLimMin and m_qLimMax, or m_minIEC and m_maxIEC are not checked against each other here,
	/// so code that reads them must cope with whatever values were loaded.
	/// </summary>
	public int		m_FanID;
	public float	m_ImpellerDiameter;
	public float	m_NominalDiameter;
	public float	m_InertiaMoment;
	public float	m_OutletArea;
	public float	m_TestRPM;
	public float	m_MinimumRPM;
	public float	m_MaximumRPM;
	public float	m_MinimumKW;
	public float	m_MaximumKW;
	public float	m_qLimMin;
	public float	m_qLimMax;
	public float	m_pLimMin;
	public float	m_pLimMax;
	public float	m_ShaftDiameter;
	public float	m_maxIEC;
	public float	m_minIEC;
	public float	m_maxSmokeRPM;
	public float	m_atexMaxKw;
	public int		m_NumberOfBlades;
	public bool		m_bTaperHubAvailable;
	public float	m_fConeKFactor;
	public int		m_FanConstruction;
	public string	m_strFanFamily;
	public int		m_nFanFamilyID;
	public int		m_nSize;
	public string	m_strImpeller;
	public string	m_strMotorCode;
	public string	m_strFanCode;
	public float	m_fSpeedCorrection;

	/// <summary>
	/// These two flags are plain data like the rest, and CopyFrom carries them over with the other
	/// fields, so a copied item keeps the same settings.
	/// </summary>
	public bool m_bUseFanMotorLink;
	public bool m_bUseFMEGLookUp;

	/// <summary>
	/// Forwards to the base Dispose and adds no work of its own. It is not marked override, so a
	/// call through a DataManagerItemBase reference goes straight to the base method, which here
	/// reaches the same code.
	/// </summary>
	public void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Overwrites every field declared in FanPerfItem with the value from rhs, in place. Other
	/// references to this object therefore see the new values. Strings end up shared with rhs,
	/// which has no effect because strings are immutable. State held by DataManagerItemBase is not
	/// touched, and a null rhs throws NullReferenceException on the first read.
	/// </summary>
	public void CopyFrom(FanPerfItem rhs)
	{
		m_FanID = rhs.m_FanID;
		m_ImpellerDiameter = rhs.m_ImpellerDiameter;
		m_NominalDiameter = rhs.m_NominalDiameter;
		m_InertiaMoment = rhs.m_InertiaMoment;
		m_OutletArea = rhs.m_OutletArea;
		m_TestRPM = rhs.m_TestRPM;
		m_MinimumRPM = rhs.m_MinimumRPM;
		m_MaximumRPM = rhs.m_MaximumRPM;
		m_MinimumKW = rhs.m_MinimumKW;
		m_MaximumKW = rhs.m_MaximumKW;
		m_qLimMin = rhs.m_qLimMin;
		m_qLimMax = rhs.m_qLimMax;
		m_pLimMin = rhs.m_pLimMin;
		m_pLimMax = rhs.m_pLimMax;
		m_ShaftDiameter = rhs.m_ShaftDiameter;
		m_maxIEC = rhs.m_maxIEC;
		m_minIEC = rhs.m_minIEC;
		m_maxSmokeRPM = rhs.m_maxSmokeRPM;
		m_atexMaxKw = rhs.m_atexMaxKw;
		m_NumberOfBlades = rhs.m_NumberOfBlades;
		m_bTaperHubAvailable = rhs.m_bTaperHubAvailable;
		m_fConeKFactor = rhs.m_fConeKFactor;
		m_FanConstruction = rhs.m_FanConstruction;
		m_strFanFamily = rhs.m_strFanFamily;
		m_nFanFamilyID = rhs.m_nFanFamilyID;
		m_nSize = rhs.m_nSize;
		m_strImpeller = rhs.m_strImpeller;
		m_fSpeedCorrection = rhs.m_fSpeedCorrection;
		m_strMotorCode = rhs.m_strMotorCode;
		m_strFanCode = rhs.m_strFanCode;
		m_bUseFanMotorLink = rhs.m_bUseFanMotorLink;
		m_bUseFMEGLookUp = rhs.m_bUseFMEGLookUp;
	}
}

/// <summary>
/// Groups a fan ID with an impeller string, a size and a family ID as one row; nothing here derives
/// any of them from the others.
/// </summary>
public class FanTypeXRefItem : DataManagerItemBase
{
	public int m_FanID;
	public string m_Impeller;
	public int m_FanSize;
	public int m_FamilyID;

	public void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Does the same in-place copy as FanPerfItem.CopyFrom, over these four fields.
	/// </summary>
	public void CopyFrom(FanTypeXRefItem rhs)
	{
		m_FanID = rhs.m_FanID;
		m_Impeller = rhs.m_Impeller;
		m_FanSize = rhs.m_FanSize;
		m_FamilyID = rhs.m_FamilyID;
	}
}

/// <summary>
/// Keys a weight by model code text and shaft height text. The shaft height is a string here but a
/// float m_ShaftHeight in MotorPerfItem, so matching the two needs a conversion.
/// </summary>
public class FanWeightsItem : DataManagerItemBase
{
	public string m_ModelCode;
	public string m_strShaftHeight;
	public float m_Weight;
	public void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Copies the three fields; their order has no effect because no assignment reads another
	/// field.
	/// </summary>
	public void CopyFrom(FanWeightsItem rhs)
	{
		m_ModelCode = rhs.m_ModelCode;
		m_Weight = rhs.m_Weight;
		m_strShaftHeight = rhs.m_strShaftHeight;
	}
}

/// <summary>
/// Currents and weight are double here, while the fan and motor records in this class group use
/// float. Values moved between them are widened or narrowed.
/// </summary>
public class FrequencyConverterItem : DataManagerItemBase
{
	public int m_nPhase;
	public int m_nSupplyVoltage;
	public string m_strFilter;
	public double m_dOutputCurrent;
	public string m_strSTYRCode;
	public bool m_bStyrInstalled;
	public string m_strManufacturerCode;
	public double m_dInputCurrent;
	public string m_strMotorCable;
	public string m_strFC_IP_class;
	public string m_strFCDimension;
	public string m_strInputOutputSignals;
	public double m_dWeight;

	public void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Copies all thirteen fields in place. The m_bStyrInstalled flag and m_strSTYRCode are copied
	/// independently, so a copy keeps whatever combination rhs held.
	/// </summary>
	public void CopyFrom(FrequencyConverterItem rhs)
	{
		m_nPhase = rhs.m_nPhase;
		m_nSupplyVoltage = rhs.m_nSupplyVoltage;
		m_strFilter = rhs.m_strFilter;
		m_dOutputCurrent = rhs.m_dOutputCurrent;
		m_strSTYRCode = rhs.m_strSTYRCode;
		m_bStyrInstalled = rhs.m_bStyrInstalled;
		m_strManufacturerCode = rhs.m_strManufacturerCode;
		m_dInputCurrent = rhs.m_dInputCurrent;
		m_strMotorCable = rhs.m_strMotorCable;
		m_strFC_IP_class = rhs.m_strFC_IP_class;
		m_strFCDimension = rhs.m_strFCDimension;
		m_strInputOutputSignals = rhs.m_strInputOutputSignals;
		m_dWeight = rhs.m_dWeight;
	}
}

/// <summary>
/// m_strPara1 to m_strPara5 are free-form strings; nothing in this class gives them meaning or
/// checks their content.
/// </summary>
public class MinFMEGValuesItem : DataManagerItemBase
{
	public string m_strPara1;
	public string m_strPara2;
	public string m_strPara3;
	public string m_strPara4;
	public string m_strPara5;
	/// <summary>
	/// Both limits are int, so a fractional value must be rounded before it is stored here.
	/// </summary>
	public int m_minFMEGValues;
	public int m_futureMinFMEGValues;
	public string m_strInstallationCategory;
	public string m_strPressureType;

	public void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Copies the nine fields in place, with the same string-sharing and null-rhs behaviour as the
	/// other CopyFrom methods.
	/// </summary>
	public void CopyFrom(MinFMEGValuesItem rhs)
	{
		m_strPara1 = rhs.m_strPara1;
		m_strPara2 = rhs.m_strPara2;
		m_strPara3 = rhs.m_strPara3;
		m_strPara4 = rhs.m_strPara4;
		m_strPara5 = rhs.m_strPara5;
		m_minFMEGValues = rhs.m_minFMEGValues;
		m_futureMinFMEGValues = rhs.m_futureMinFMEGValues;
		m_strInstallationCategory = rhs.m_strInstallationCategory;
		m_strPressureType = rhs.m_strPressureType;
	}
}

/// <summary>
/// Holds a base model code, a manufacturer ID, a converter connection string and two variant
/// strings next to a specific model code, all stored as given.
/// </summary>
public class ModelCodeLookupItem : DataManagerItemBase
{
	public string	m_strBaseModelCode;
	public int		m_nManufacturerID;
	public string	m_strFreqConvConnection;
	public string	m_strVariant1;
	public string	m_strVariant2;
	public string	m_strSpecificModelCode;

	public void Dispose()
	{
		base.Dispose();
	}

	public void CopyFrom(ModelCodeLookupItem rhs)
	{
		m_strBaseModelCode = rhs.m_strBaseModelCode;
		m_nManufacturerID = rhs.m_nManufacturerID;
		m_strFreqConvConnection = rhs.m_strFreqConvConnection;
		m_strVariant1 = rhs.m_strVariant1;
		m_strVariant2 = rhs.m_strVariant2;
		m_strSpecificModelCode = rhs.m_strSpecificModelCode;
	}
}

/// <summary>
/// m_ATEXMotor and m_SmokeMotor are int, not bool, so readers compare numbers, and any integer, not
/// only 0 or 1, can be stored.
/// </summary>
public class MotorAvailabilityItem : DataManagerItemBase
{
	public string	m_CustomerID;
	public int		m_MotorManufacturerID;
	public string	m_strMotorType;
	public int		m_ATEXMotor;
	public int		m_SmokeMotor;
	public string	m_ControlType;
	public int		m_nFanFamilyID;
	public int		m_nFanConstruction;

	public void Dispose()
	{
		base.Dispose();
	}

	public void CopyFrom(MotorAvailabilityItem rhs)
	{
		m_CustomerID = rhs.m_CustomerID;
		m_MotorManufacturerID = rhs.m_MotorManufacturerID;
		m_strMotorType = rhs.m_strMotorType;
		m_ATEXMotor = rhs.m_ATEXMotor;
		m_SmokeMotor = rhs.m_SmokeMotor;
		m_ControlType = rhs.m_ControlType;
		m_nFanFamilyID = rhs.m_nFanFamilyID;
		m_nFanConstruction = rhs.m_nFanConstruction;
	}
}

/// <summary>
/// The fan family is a string here, whereas MotorAvailabilityItem carries an int m_nFanFamilyID.
/// FanPerfItem holds both m_strFanFamily and m_nFanFamilyID, which makes it the record that relates
/// the two forms.
/// </summary>
public class MotorDependencyItem : DataManagerItemBase
{
	public int m_MotorManufacturerID;
	public int m_FanConstruction;
	public string m_FanFamily;

	public void Dispose()
	{
		base.Dispose();
	}

	public void CopyFrom(MotorDependencyItem rhs)
	{
		m_MotorManufacturerID = rhs.m_MotorManufacturerID;
		m_FanConstruction = rhs.m_FanConstruction;
		m_FanFamily = rhs.m_FanFamily;
	}
}

/// <summary>
/// Carries two separate int IDs for one manufacturer name. CopyFrom keeps both, and neither is
/// computed from the other here.
/// </summary>
public class MotorManufacturersItem : DataManagerItemBase
{
	public string m_Manufacturer;
	public int m_MotorManufacturerID;
	public int m_ApplicationManufacturerID;

	public void Dispose()
	{
		base.Dispose();
	}

	public void CopyFrom(MotorManufacturersItem rhs)
	{
		m_Manufacturer = rhs.m_Manufacturer;
		m_MotorManufacturerID = rhs.m_MotorManufacturerID;
		m_ApplicationManufacturerID = rhs.m_ApplicationManufacturerID;
	}
}

/// <summary>
/// A motor row can come into being in three ways: built from a CustomMotorPerfItem, or built empty
/// and then filled by CopyFrom or by TransferFromStringArrays. Fields whose own comments mark them
/// as old are still copied and parsed like the rest.
/// </summary>
public class MotorPerfItem : DataManagerItemBase
{
	public int 		m_nMotorID;
	public int		m_nMotorTypeID;
	public string	m_MotorTypeGroup;
	public string	m_MotorCode;
	public int		m_MotorCodeFormat;
	public int		m_Phase;
	public int		m_Voltage;
	public int		m_MotorSpeedID; // Old..not used
	public int		m_Poles;
	public int		m_Frequency;
	public float	m_Power1;
	public float	m_Power2; // Old..not used
	public float	m_RPM1;
	public float	m_RPM2; // Old..not used
	public float	m_Amp1;
	public float	m_Amp2;
	public float	m_StartingTorque;
	public float	m_StartingTorque2;
	public float	m_MaximumTorque;
	public float	m_MaximumTorque2;
	public float	m_ShaftDiameter;
	public float	m_ShaftHeight;
	public string	m_IECCode;
	public float	m_MotorShaftLength; // Old; Not used
	public float	m_FRadial; // Old; Not used
	public float	m_BearingExponent;// Old; Not used
	public float	m_Weight;
	public float	m_Efficiency4_4;
	public float	m_Efficiency3_4;
	public float	m_Efficiency2_4;
	public float	m_Efficiency1_4;
	public float	m_Efficiency2speed1_4;
	public float	m_Efficiency2speed2_4;
	public float	m_Efficiency2speed3_4;
	public float	m_Efficiency2speed4_4;
	public string	m_OrderCode;
	public string	m_ManufactureCode;
	public string	m_MotorCodeSuffix;
	public string	m_MotorPriceCode;
	public string	m_MotorText1; // Old; Not used
	public string	m_MotorText2; // Old; Not used
	public int		m_Thermistor;
	public string	m_ThermistorPricingCode;
	public int		m_TempSensorAvailable;
	public string	m_DirectDriveCode;
	public int		m_MaxMotorRPM;
	public string	m_strFanMotorCodeSuffix;
	public string	m_Mounting; // Not used
	public string	m_EffClass;
	public int		m_LubInterval;
	public int		m_MotorLength;

	public float	m_CosFii1_100;				// Full load power factor
	public float	m_CosFii2_100;				// 2Speed, Low speed, full load power factor...NOT USED

	/// <summary>
	/// m_MotorCodeFormat is an int rather than this enum. Comparing it with these members needs a
	/// cast, and values outside 0 to 6 are stored without error.
	/// </summary>
	public enum eMP_MOTOR_CODE_FORMAT
	{
		MCF_UNDEFINED = 0,
		MCF_APAL = 1,
		MCF_APAT = 2,
		MCF_STEF = 3,
		MCF_HP_PLUG = 4,
		MCF_STEC_EC = 5,	// EC motor from UW4G (DM4 only?) iFan controlled
		MCF_PLUG_PM = 6
	};

	// Custom motor constructor
	public MotorPerfItem(CustomMotorPerfItem motor)
	{
		// Fills only the fields that CustomMotorPerfItem supplies, and its single Efficiency value
		// goes to m_Efficiency4_4. Every other field keeps its type default: strings such as
		// m_MotorTypeGroup, m_OrderCode and m_IECCode stay null, while m_Efficiency3_4, the
		// torques and m_Weight stay 0.
		m_nMotorID = motor.MotorID;
		m_nMotorTypeID = motor.MotorTypeID;
		m_MotorCode = motor.MotorCode;
		m_Poles = motor.Poles;
		m_Phase = motor.Phase;
		m_Voltage = motor.Voltage;
		m_Frequency = motor.Frequency;
		m_Power1 = motor.Power1;
		m_RPM1 = motor.RPM1;
		m_Amp1 = motor.Amp1;
		m_ShaftHeight = motor.ShaftHeight;
		m_Efficiency4_4 = motor.Efficiency;
		m_MaxMotorRPM = motor.MaxMotorRPM;
		// m_EffClass and m_MotorPriceCode are set to empty strings rather than left null, so code
		// that reads them as text gets a value. m_LubInterval and m_RPM2 are written as zero,
		// which equals their defaults.
		m_EffClass = "";
		m_LubInterval = 0;
		m_MotorPriceCode = "";
		m_RPM2 = 0.0f;
	}

	/// <summary>
	/// Needed because declaring the constructor above removes the compiler-supplied parameterless
	/// one. It leaves every field at its default so that CopyFrom or TransferFromStringArrays can
	/// fill the item afterwards.
	/// </summary>
	public MotorPerfItem()
	{
	}

	public void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Overwrites every field declared in MotorPerfItem from rhs, including those marked old or not
	/// used, so the copy matches rhs field for field. No assignment depends on another, so their
	/// order does not matter.
	/// </summary>
	public void CopyFrom(MotorPerfItem rhs)
	{
		m_nMotorID = rhs.m_nMotorID;
		m_nMotorTypeID = rhs.m_nMotorTypeID;
		m_MotorTypeGroup = rhs.m_MotorTypeGroup;
		m_MotorCode = rhs.m_MotorCode;
		m_MotorCodeFormat = rhs.m_MotorCodeFormat;
		m_MotorSpeedID = rhs.m_MotorSpeedID;
		m_Poles = rhs.m_Poles;
		m_Phase = rhs.m_Phase;
		m_Voltage = rhs.m_Voltage;
		m_Frequency = rhs.m_Frequency;
		m_Power1 = rhs.m_Power1;
		m_Power2 = rhs.m_Power2;
		m_RPM1 = rhs.m_RPM1;
		m_RPM2 = rhs.m_RPM2;
		m_Amp1 = rhs.m_Amp1;
		m_Amp2 = rhs.m_Amp2;
		m_StartingTorque = rhs.m_StartingTorque;
		m_MaximumTorque = rhs.m_MaximumTorque;
		m_ShaftDiameter = rhs.m_ShaftDiameter;
		m_ShaftHeight = rhs.m_ShaftHeight;
		m_IECCode = rhs.m_IECCode;
		m_Weight = rhs.m_Weight;
		m_Efficiency4_4 = rhs.m_Efficiency4_4;
		m_Efficiency3_4 = rhs.m_Efficiency3_4;
		m_Efficiency2_4 = rhs.m_Efficiency2_4;
		m_Efficiency1_4 = rhs.m_Efficiency1_4;
		m_Efficiency2speed1_4 = rhs.m_Efficiency2speed1_4;
		m_Efficiency2speed2_4 = rhs.m_Efficiency2speed2_4;
		m_Efficiency2speed3_4 = rhs.m_Efficiency2speed3_4;
		m_Efficiency2speed4_4 = rhs.m_Efficiency2speed4_4;
		m_FRadial = rhs.m_FRadial;
		m_StartingTorque2 = rhs.m_StartingTorque2;
		m_MaximumTorque2 = rhs.m_MaximumTorque2;
		m_BearingExponent = rhs.m_BearingExponent;
		m_MotorShaftLength = rhs.m_MotorShaftLength;
		m_OrderCode = rhs.m_OrderCode;
		m_ManufactureCode = rhs.m_ManufactureCode;
		m_MotorCodeSuffix = rhs.m_MotorCodeSuffix;
		m_MotorPriceCode = rhs.m_MotorPriceCode;
		m_DirectDriveCode = rhs.m_DirectDriveCode;
		m_MotorText1 = rhs.m_MotorText1;
		m_MotorText2 = rhs.m_MotorText2;
		m_Thermistor = rhs.m_Thermistor;
		m_ThermistorPricingCode = rhs.m_ThermistorPricingCode;
		m_TempSensorAvailable = rhs.m_TempSensorAvailable;
		m_MaxMotorRPM = rhs.m_MaxMotorRPM;
		m_strFanMotorCodeSuffix = rhs.m_strFanMotorCodeSuffix;
		m_Mounting = rhs.m_Mounting;
		m_EffClass = rhs.m_EffClass;
		m_LubInterval = rhs.m_LubInterval;
		m_MotorLength = rhs.m_MotorLength;
		m_CosFii1_100 = rhs.m_CosFii1_100;
		m_CosFii2_100 = rhs.m_CosFii2_100;
	}

	// CalcO2 does not write to db. motor_perf are read using Api calls.
	public void TransferFromStringArrays(List<string> lstrElements, List<string> lstrValues)
	{
		// Walks the two lists in parallel: the name at index i selects a field, and the text at
		// the same index becomes its value. lstrValues must hold at least as many entries as
		// lstrElements, or indexing it throws ArgumentOutOfRangeException; extra values are
		// ignored. Fields whose names do not appear keep their current values, so the method can
		// also update an item that is already filled.
		for (int i = 0; i < lstrElements.Count; i++)
		{
			// Names are matched exactly and case-sensitively; an unknown name fails every test and
			// is skipped. Most names equal the field name without its prefix, but MotorID fills
			// m_nMotorID and FanMotorCodeSuffix fills m_strFanMotorCodeSuffix. If a name repeats,
			// the later pair wins. For example, names Poles and RPM1 with values 4 and 1450 set
			// m_Poles through ParseInteger and m_RPM1 through ParseFloat.
			string strElement = lstrElements[i];
			// Numeric text goes through UtilityFunctions.ParseInteger or ParseFloat.
			if (strElement == "MotorID")
				m_nMotorID = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "MotorTypeID")
				m_nMotorTypeID = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "MotorTypeGroup")
				m_MotorTypeGroup = lstrValues[i];
			else if (strElement == "MotorCode")
				m_MotorCode = lstrValues[i];
			else if (strElement == "MotorCodeFormat")
				m_MotorCodeFormat = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "Phase")
				m_Phase = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "Voltage")
				m_Voltage = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "MotorSpeedID")
				m_MotorSpeedID = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "Poles")
				m_Poles = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "Frequency")
				m_Frequency = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "Power1")
				m_Power1 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Power2")
				m_Power2 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "RPM1")
				m_RPM1 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "RPM2")
				m_RPM2 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Amp1")
				m_Amp1 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Amp2")
				m_Amp2 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "StartingTorque")
				m_StartingTorque = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "StartingTorque2")
				m_StartingTorque2 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "MaximumTorque")
				m_MaximumTorque = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "MaximumTorque2")
				m_MaximumTorque2 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "ShaftDiameter")
				m_ShaftDiameter = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "ShaftHeight")
				m_ShaftHeight = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "IECCode")
				m_IECCode = lstrValues[i];
			else if (strElement == "MotorShaftLength")
				m_MotorShaftLength = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "FRadial")
				m_FRadial = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "BearingExponent")
				m_BearingExponent = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Weight")
				m_Weight = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Efficiency4_4")
				m_Efficiency4_4 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Efficiency3_4")
				m_Efficiency3_4 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Efficiency2_4")
				m_Efficiency2_4 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Efficiency1_4")
				m_Efficiency1_4 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Efficiency2speed4_4")
				m_Efficiency2speed4_4 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Efficiency2speed3_4")
				m_Efficiency2speed3_4 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Efficiency2speed2_4")
				m_Efficiency2speed2_4 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "Efficiency2speed1_4")
				m_Efficiency2speed1_4 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "OrderCode")
				m_OrderCode = lstrValues[i];
			else if (strElement == "ManufactureCode")
				m_ManufactureCode = lstrValues[i];
			else if (strElement == "MotorCodeSuffix")
				m_MotorCodeSuffix = lstrValues[i];
			else if (strElement == "MotorPriceCode")
				m_MotorPriceCode = lstrValues[i];
			else if (strElement == "MotorText1")
				m_MotorText1 = lstrValues[i];
			else if (strElement == "MotorText2")
				m_MotorText2 = lstrValues[i];
			else if (strElement == "Thermistor")
				m_Thermistor = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "ThermistorPricingCode")
				m_ThermistorPricingCode = lstrValues[i];
			else if (strElement == "TempSensorAvailable")
				m_TempSensorAvailable = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "DirectDriveCode")
				m_DirectDriveCode = lstrValues[i];
			else if (strElement == "MaxMotorRPM")
				m_MaxMotorRPM = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "FanMotorCodeSuffix")
				m_strFanMotorCodeSuffix = lstrValues[i];
			else if (strElement == "Mounting")
				m_Mounting = lstrValues[i];
			else if (strElement == "EffClass")
				m_EffClass = lstrValues[i];
			else if (strElement == "LubInterval")
				m_LubInterval = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "MotorLength")
				m_MotorLength = UtilityFunctions.ParseInteger(lstrValues[i]);
			else if (strElement == "CosFii1_100")
				m_CosFii1_100 = UtilityFunctions.ParseFloat(lstrValues[i]);
			else if (strElement == "CosFii2_100")
				m_CosFii2_100 = UtilityFunctions.ParseFloat(lstrValues[i]);
		}
	}
}

/// <summary>
/// Pairs family and drive type strings with a frequency, a pole count and an RPM range. m_MinRPM
/// and m_MaxRPM are ints and are not checked against each other.
/// </summary>
public class MotorPolesItem : DataManagerItemBase
{
	public string m_Family;
	public string m_DriveType;
	public int m_Frequency;
	public int m_MaxRPM;
	public int m_MinRPM;
	public int m_Poles;

	public void Dispose()
	{
		base.Dispose();
	}

	public void CopyFrom(MotorPolesItem rhs)
	{
		m_Family = rhs.m_Family;
		m_DriveType = rhs.m_DriveType;
		m_Frequency = rhs.m_Frequency;
		m_MaxRPM = rhs.m_MaxRPM;
		m_MinRPM = rhs.m_MinRPM;
		m_Poles = rhs.m_Poles;
	}
}

/// <summary>
/// Holds a fan family and one more parameter string next to two float limits. Each value is stored
/// only as loaded or copied.
/// </summary>
public class PartLoadTableItem : DataManagerItemBase
{
	public string m_strFanFamily;
	public string m_strPara2;
	public float m_minPartLoad;
	public float m_SFPLimit;

	public void Dispose()
	{
		base.Dispose();
	}

	public void CopyFrom(PartLoadTableItem rhs)
	{
		m_strFanFamily = rhs.m_strFanFamily;
		m_strPara2 = rhs.m_strPara2;
		m_minPartLoad = rhs.m_minPartLoad;
		m_SFPLimit = rhs.m_SFPLimit;
	}
}

// PlugFans only item
// PlugClassificationDataItem
public class PlugClassificationDataItem : DataManagerItemBase
{
	/// <summary>
	/// Holds two string parameters and two classification strings; the class does nothing beyond
	/// storing and copying them.
	/// </summary>
	public string m_strParameter1;
	public string m_strParameter2;
	public string m_strTUVClassification;
	public string m_strDINClassification;

	public void Dispose()
	{
		base.Dispose();
	}

	public void CopyFrom(PlugClassificationDataItem rhs)
	{
		m_strParameter1 = rhs.m_strParameter1;
		m_strParameter2 = rhs.m_strParameter2;
		m_strTUVClassification = rhs.m_strTUVClassification;
		m_strDINClassification = rhs.m_strDINClassification;
	}
}

// PlugFans only item
// PlugFanWallArrangementItem
public class PlugFanWallArrangementItem : DataManagerItemBase
{
	/// <summary>
	/// m_InsideAHU is an int, not a bool, so any integer can be stored and readers compare it as a
	/// number.
	/// </summary>
	public int m_ArrangementNumber;
	public int m_NumberOfFans;
	public int m_FanConstruction;
	public int m_InsideAHU;
	/// <summary>
	/// Each item gets its own five-element array when it is constructed, so instances share column
	/// storage only if a caller assigns one array to two items.
	/// </summary>
	public int[] m_Columns = new int[5];
	public string m_ArrangementCode;

	public void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Copies the five column values into this item's own array instead of taking rhs's array, so
	/// later changes to rhs.m_Columns do not show up here. Both arrays must hold at least five
	/// elements, or the copy throws IndexOutOfRangeException. Entries past index 4 are not copied.
	/// </summary>
	public void CopyFrom(PlugFanWallArrangementItem rhs)
	{
		m_ArrangementNumber = rhs.m_ArrangementNumber;
		m_NumberOfFans = rhs.m_NumberOfFans;
		m_FanConstruction = rhs.m_FanConstruction;
		m_InsideAHU = rhs.m_InsideAHU;
		m_Columns[0] = rhs.m_Columns[0];
		m_Columns[1] = rhs.m_Columns[1];
		m_Columns[2] = rhs.m_Columns[2];
		m_Columns[3] = rhs.m_Columns[3];
		m_Columns[4] = rhs.m_Columns[4];
		m_ArrangementCode = rhs.m_ArrangementCode;
	}
}

// PlugFans only item
// PlugFanWallDimensionsItem
public class PlugFanWallDimensionsItem : DataManagerItemBase
{
	/// <summary>
	/// Keeps size, connection method and construction as int codes next to an int height and width.
	/// </summary>
	public int m_FanSize;
	public int m_ConnectionMethod;
	public int m_FanConstruction;
	public int m_Height;
	public int m_Width;

	public void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Copies the five fields in a different order from their declarations. The order has no effect
	/// because each assignment is independent.
	/// </summary>
	public void CopyFrom(PlugFanWallDimensionsItem rhs)
	{
		m_FanConstruction = rhs.m_FanConstruction;
		m_ConnectionMethod = rhs.m_ConnectionMethod;
		m_FanSize = rhs.m_FanSize;
		m_Width = rhs.m_Width;
		m_Height = rhs.m_Height;
	}
}

/// <summary>
/// Stores nine float coefficients, A to I, with a motor kW range, a pole number kept as a string, a
/// fan family and a VSD flag. The class does not evaluate the coefficients.
/// </summary>
public class PowerFromMainsCoeffsItem : DataManagerItemBase
{
	/// <summary>
	/// This is a string, not a bool, so it holds text rather than true or false.
	/// </summary>
	public string m_strUseAdjustedPower;
	public float m_fMotorKwMin;
	public float m_fMotorKwMax;
	public string m_strPoleNumber;
	public string m_strFanFamily;
	public bool m_bHasVSD;
	public float m_fCoeffA;
	public float m_fCoeffB;
	public float m_fCoeffC;
	public float m_fCoeffD;
	public float m_fCoeffE;
	public float m_fCoeffF;
	public float m_fCoeffG;
	public float m_fCoeffH;
	public float m_fCoeffI;

	public void Dispose()
	{
		base.Dispose();
	}

	public void CopyFrom(PowerFromMainsCoeffsItem rhs)
	{
		m_strUseAdjustedPower = rhs.m_strUseAdjustedPower;
		m_strFanFamily = rhs.m_strFanFamily;
		m_bHasVSD = rhs.m_bHasVSD;
		m_fMotorKwMin = rhs.m_fMotorKwMin;
		m_fMotorKwMax = rhs.m_fMotorKwMax;
		m_strPoleNumber = rhs.m_strPoleNumber;
		m_fCoeffA = rhs.m_fCoeffA;
		m_fCoeffB = rhs.m_fCoeffB;
		m_fCoeffC = rhs.m_fCoeffC;
		m_fCoeffD = rhs.m_fCoeffD;
		m_fCoeffE = rhs.m_fCoeffE;
		m_fCoeffF = rhs.m_fCoeffF;
		m_fCoeffG = rhs.m_fCoeffG;
		m_fCoeffH = rhs.m_fCoeffH;
		m_fCoeffI = rhs.m_fCoeffI;
	}
}

/// <summary>
/// Stores two sets of eight octave values, suffixed a and b, as separate named fields rather than
/// arrays. Code that picks an octave by number has to map the number to a field itself.
/// </summary>
public class RALBasedSoundCorrectionItem : DataManagerItemBase
{
	public int m_FanID;
	/// <summary>
	/// m_MinRPM with m_MaxRPM, and m_KMin with m_KMax, are paired bounds stored as given; nothing
	/// here enforces that the minimum is at or below the maximum.
	/// </summary>
	public int m_soundPoint;
	public int m_MaxRPM;
	public int m_MinRPM;
	public float m_KMin;
	public float m_KMax;
	public float m_Octave1a;
	public float m_Octave2a;
	public float m_Octave3a;
	public float m_Octave4a;
	public float m_Octave5a;
	public float m_Octave6a;
	public float m_Octave7a;
	public float m_Octave8a;
	public float m_Octave1b;
	public float m_Octave2b;
	public float m_Octave3b;
	public float m_Octave4b;
	public float m_Octave5b;
	public float m_Octave6b;
	public float m_Octave7b;
	public float m_Octave8b;

	public void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Copies all twenty-two fields in place, both octave sets included, so a copy matches rhs
	/// exactly.
	/// </summary>
	public void CopyFrom(RALBasedSoundCorrectionItem rhs)
	{
		m_FanID = rhs.m_FanID;
		m_soundPoint = rhs.m_soundPoint;
		m_MaxRPM = rhs.m_MaxRPM;
		m_MinRPM = rhs.m_MinRPM;
		m_KMin = rhs.m_KMin;
		m_KMax = rhs.m_KMax;
		m_Octave1a = rhs.m_Octave1a;
		m_Octave2a = rhs.m_Octave2a;
		m_Octave3a = rhs.m_Octave3a;
		m_Octave4a = rhs.m_Octave4a;
		m_Octave5a = rhs.m_Octave5a;
		m_Octave6a = rhs.m_Octave6a;
		m_Octave7a = rhs.m_Octave7a;
		m_Octave8a = rhs.m_Octave8a;
		m_Octave1b = rhs.m_Octave1b;
		m_Octave2b = rhs.m_Octave2b;
		m_Octave3b = rhs.m_Octave3b;
		m_Octave4b = rhs.m_Octave4b;
		m_Octave5b = rhs.m_Octave5b;
		m_Octave6b = rhs.m_Octave6b;
		m_Octave7b = rhs.m_Octave7b;
		m_Octave8b = rhs.m_Octave8b;
	}
}

/// <summary>
/// The bounds are float, while the transition region and both K factors are int, so fractional K
/// factors cannot be stored.
/// </summary>
public class SoundBoundaryMultiplierItem : DataManagerItemBase
{
	public int m_FanID;
	public float m_fLowerBound;
	public float m_fUpperBound;
	public int m_nTransitionRegion;
	public int m_nUpperKFactor;
	public int m_nLowerKFactor;

	public void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Copies the six fields. The K factors come before the transition region, which has no effect
	/// because no assignment reads another field.
	/// </summary>
	public void CopyFrom(SoundBoundaryMultiplierItem rhs)
	{
		m_FanID = rhs.m_FanID;
		m_fLowerBound = rhs.m_fLowerBound;
		m_fUpperBound = rhs.m_fUpperBound;
		m_nUpperKFactor = rhs.m_nUpperKFactor;
		m_nLowerKFactor = rhs.m_nLowerKFactor;
		m_nTransitionRegion = rhs.m_nTransitionRegion;
	}
}
#pragma warning restore 1591
