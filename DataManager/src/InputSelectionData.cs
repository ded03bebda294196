/*
 * A serializable bag of selection inputs: duty point, air conditions, motor options, fan and unit
 * limits, file paths, IDs and flags. XmlSerializer reads and writes it as the element "Inputs",
 * and every public field goes into the XML except IsCustomMotorSelection. Defaults are set twice,
 * first by field initializers and then by the constructor, and the constructor's values are the
 * ones an instance keeps. Duplicate copies every field from another instance. The Get/Set pairs
 * wrap the fields one to one, except that InletScreen and DebugMode are stored as eYES_NO but are
 * read and written as bool.
 */
using System.Xml.Serialization;


using System;

// *****************************************************************************************
// This class defines a set of data members that are valid for the functions in FanSelect
// manager. It is input to all the FSM functions. This includes all the inputs that are 
// required for the initial search as well as subsequent tune-ups.
// *****************************************************************************************

[Serializable, XmlType("Inputs")]
public class InputSelectionData
{
	public double	Airflow					= 0;
	public double	StaticPressure			= 0;
	public double	LossesFactor			= 0;
	public double	AdditionalLosses		= 0;
	/// <summary>
	/// Stored as an enum so it serializes by name. GetInletScreen turns it into a bool that is true
	/// only for Yes.
	/// </summary>
	public _FS_ENUMS.eYES_NO	InletScreen			= _FS_ENUMS.eYES_NO.No;
	public double	AirDensity				= 1.2;
	public double	Temperature				= 20;
	public int		Elevation				= 0;
	public double	Humidity				= 0;
	/// <summary>
	/// Has no initializer, so it starts at the enum's zero value; the constructor also writes 0 to
	/// it explicitly.
	/// </summary>
	public _FS_ENUMS.eENVIRONMENT	Environment;
	public _FS_ENUMS.eCONTROL_TYPE	Control;
	public int		MinFanSize				= 0;
	public int		MaxFanSize				= 0;
	public int		MotorManufacturer		= 0;
	public int		MotorPhase				= 3;
	public int		MotorFrequency			= 0;
	public int		MotorVoltage			= 50;
	public int		NumPoles				= 0;
	public double	MotorPower				= 0;
	public int		MinOperatingHz			= 0;
	public int		MaxOperatingHz			= 0;
	/// <summary>
	/// The constructor assigns MsmOperationPoint after this initializer runs, so the constructor's
	/// value is the one an instance actually starts with.
	/// </summary>
	public _FS_ENUMS.eMOTOR_SEL_METHOD MotorSelectMethod = _FS_ENUMS.eMOTOR_SEL_METHOD.MsmOperationPoint;
	public int MotorSelectionMargin = 5;
	public _FS_ENUMS.eSTART_TIME_METHOD StartingtimeCalculation = _FS_ENUMS.eSTART_TIME_METHOD.StcDirect;
	public _FS_ENUMS.eTHERMISTOR Thermistor = _FS_ENUMS.eTHERMISTOR.NoThermistor;
	public _FS_ENUMS.eHUB_TYPE HubType = _FS_ENUMS.eHUB_TYPE.HtStandard;
	public _FS_ENUMS.eCONNECTION_METHOD ConnectionMethod = _FS_ENUMS.eCONNECTION_METHOD.CmStandard;
	public _FS_ENUMS.eFAN_CONSTRUCTION FanConstruction = _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz;
	public int		AhuWidth				= 0;
	public int		AhuHeight				= 0;
	public int		MinNumberOfFans			= 0;
	public int		MaxNumberOfFans			= 0;
	/// <summary>
	/// The four path, password and model strings are never assigned by the constructor. They stay
	/// null until a setter, Duplicate or deserialization fills them.
	/// </summary>
	public string	DataPath;
	public string	DLLPath;
	public string	DataFileName;
	/// <summary>
	/// Written to XML like the other public strings, because only IsCustomMotorSelection carries
	/// XmlIgnore.
	/// </summary>
	public string	Password;
	public string	ModelCode;
	public _FS_ENUMS.eYES_NO	DebugMode				= _FS_ENUMS.eYES_NO.No;
	/// <summary>
	/// Both ID fields start at -1 in the initializer and again in the constructor. A
	/// caller-supplied ID replaces that value through SetUserSpecFanID or SetUserSpecMotorID.
	/// </summary>
	public int		UserSpecFanID			= -1;
	public int		UserSpecMotorID			= -1;
	public int		AHUClearance			= -1; // warning -1 means undefined
	/// <summary>
	/// XmlSerializer skips this field, so a deserialized instance keeps the false set by the
	/// constructor. Duplicate does copy it between live instances.
	/// </summary>
	[XmlIgnore]
	public bool		IsCustomMotorSelection	= false;

	#region constructors
	/// <summary>
	/// Repeats the field defaults, and these assignments win because constructors run after
	/// initializers. HubType, ConnectionMethod, FanConstruction, Thermistor and
	/// StartingtimeCalculation have named members in their initializers but are reset to 0 here.
	/// Their effective default is therefore whichever member has value 0. To change a default, edit
	/// both places.
	/// </summary>
	public InputSelectionData( )
	{
		Airflow				= 0;
		StaticPressure		= 0;
		LossesFactor		= 0;
		AdditionalLosses	= 0;
		AirDensity			= 1.2;
		Temperature			= 20;
		Elevation			= 0;
		MotorManufacturer	= 0;
		MotorVoltage		= 50;
		MotorFrequency		= 0;
		MotorPhase			= 3;
		NumPoles			= 0;
		MinOperatingHz		= 0;
		MaxOperatingHz		= 0;
		MotorSelectionMargin= 5; // this now by default gets 5% extra motor power
		AhuWidth			= 0;
		AhuHeight			= 0;
		MinFanSize			= 0;
		MaxFanSize			= 0;
		Humidity			= 0;
		MotorPower			= 0;
		// C# lets the literal 0 convert implicitly to any enum type. That is why these enum fields
		// can be given a bare 0 without a cast.
		Environment			= 0;
		Control				= 0;
		InletScreen			= 0;
		HubType				= 0;
		ConnectionMethod	= 0;
		FanConstruction		= 0;
		Thermistor			= 0;
		MotorSelectMethod	= _FS_ENUMS.eMOTOR_SEL_METHOD.MsmOperationPoint;
		StartingtimeCalculation = 0;
		DebugMode			= 0;
		UserSpecFanID		= -1;
		UserSpecMotorID		= -1;
		AHUClearance		= -1; // warning -1 means undefined
		MinNumberOfFans		= 0;
		MaxNumberOfFans		= 0;
		IsCustomMotorSelection =false;
	}
	#endregion constructors

	#region methods
	/// <summary>
	/// The class holds nothing to release, so the body is empty. The class does not declare
	/// IDisposable, so a using block cannot call this.
	/// </summary>
	public void Dispose()
	{
	}

    /// <summary>
    /// Assigns all 42 fields from rhs, including Password, the paths and IsCustomMotorSelection.
    /// Strings are copied by reference, which cannot leak changes because strings are immutable. A
    /// null rhs throws on the first read. A newly added field must also be added here, or copies
    /// will silently keep this instance's old value.
    /// </summary>
    public void Duplicate(InputSelectionData rhs)
	{
		Airflow				= rhs.Airflow;
		StaticPressure		= rhs.StaticPressure;
		LossesFactor		= rhs.LossesFactor;
		AdditionalLosses	= rhs.AdditionalLosses;
		AirDensity			= rhs.AirDensity;
		Temperature			= rhs.Temperature;
		Elevation			= rhs.Elevation;
		MotorManufacturer	= rhs.MotorManufacturer;
		MotorVoltage		= rhs.MotorVoltage;
		MotorFrequency		= rhs.MotorFrequency;
		MotorPhase			= rhs.MotorPhase;
		NumPoles			= rhs.NumPoles;
		MinOperatingHz		= rhs.MinOperatingHz;
		MaxOperatingHz		= rhs.MaxOperatingHz;
		MotorSelectionMargin= rhs.MotorSelectionMargin;
		AhuWidth			= rhs.AhuWidth;
		AhuHeight			= rhs.AhuHeight;
		MinFanSize			= rhs.MinFanSize;
		MaxFanSize			= rhs.MaxFanSize;
		Humidity			= rhs.Humidity;
		MotorPower			= rhs.MotorPower;
		UserSpecFanID		= rhs.UserSpecFanID;
		UserSpecMotorID		= rhs.UserSpecMotorID;
		AHUClearance		= rhs.AHUClearance;
		Environment			= rhs.Environment;
		Control				= rhs.Control;
		ModelCode			= rhs.ModelCode;
		Password			= rhs.Password;
		InletScreen			= rhs.InletScreen;
		HubType				= rhs.HubType;
		ConnectionMethod	= rhs.ConnectionMethod;
		FanConstruction		= rhs.FanConstruction;
		Thermistor			= rhs.Thermistor;
		MotorSelectMethod	= rhs.MotorSelectMethod;
		StartingtimeCalculation = rhs.StartingtimeCalculation;
		DebugMode			= rhs.DebugMode;
		DataPath			= rhs.DataPath;
		DLLPath				= rhs.DLLPath;
		DataFileName		= rhs.DataFileName;
		MinNumberOfFans			= rhs.MinNumberOfFans;
		MaxNumberOfFans			= rhs.MaxNumberOfFans;
		IsCustomMotorSelection	= rhs.IsCustomMotorSelection;
	}

	/// <summary>
	/// Each getter returns its field unchanged, with no unit conversion or range check. For
	/// example, GetAirDensity on a new instance returns 1.2.
	/// </summary>
	public double	GetAirflow()			{ return Airflow; }
	public double	GetStaticPressure()		{ return StaticPressure; }
	public double	GetLossesFactor()		{ return LossesFactor; }
	public double	GetAdditionalLosses()	{ return AdditionalLosses; }
	public double	GetAirDensity()			{ return AirDensity; }
	public double	GetTemperature()		{ return Temperature; }
	public int		GetElevation()			{ return Elevation; }
	public int		GetMotorManufacturer()	{ return MotorManufacturer; }
	public int		GetMotorVoltage()		{ return MotorVoltage; }
	public int		GetMotorFrequency()		{ return MotorFrequency; }
	public int		GetMotorPhase()			{ return MotorPhase; }
	public int		GetNumPoles()			{ return NumPoles; }
	public int		GetMinOperatingHz()		{ return MinOperatingHz; }
	public int		GetMaxOperatingHz()		{ return MaxOperatingHz; }
	public int		GetMotorSelectionMargin()		{ return MotorSelectionMargin; }
	public int		GetAhuWidth()			{ return AhuWidth; }
	public int		GetAhuHeight()			{ return AhuHeight; }
	public _FS_ENUMS.eENVIRONMENT GetEnvironment()	{ return Environment; }
	public _FS_ENUMS.eCONTROL_TYPE GetControl() { return Control; }
	public string	GetModelCode()			{ return ModelCode; }
	public string	GetPassword()			{ return Password; }
	/// <summary>
	/// Any value other than Yes reads as false. That includes No and any numeric value cast into
	/// the enum.
	/// </summary>
	public bool		GetInletScreen()
	{ return (InletScreen == _FS_ENUMS.eYES_NO.Yes); }
	public _FS_ENUMS.eHUB_TYPE GetHubType() { return HubType; }
	public _FS_ENUMS.eCONNECTION_METHOD GetConnectionMethod() { return ConnectionMethod; }
	public _FS_ENUMS.eFAN_CONSTRUCTION GetFanConstruction() { return FanConstruction; }
	public _FS_ENUMS.eTHERMISTOR GetThermistor() { return Thermistor; }
	public _FS_ENUMS.eMOTOR_SEL_METHOD GetMotorSelectMethod() { return MotorSelectMethod; }
	public _FS_ENUMS.eSTART_TIME_METHOD GetStartingtimeCalculation() { return StartingtimeCalculation; }
	public bool		GetDebugMode()			{ return  (DebugMode == _FS_ENUMS.eYES_NO.Yes); }
	public string	GetDataPath()			{ return DataPath; }
	public string	GetDLLPath()			{ return DLLPath; }
	public string	GetDataFileName()		{ return DataFileName; }
	public int		GetMinFanSize()			{ return MinFanSize; }
	public int		GetMaxFanSize()			{ return MaxFanSize; }
	public double	GetHumidity()			{ return Humidity; }
    public double GetMotorPower() { return MotorPower; }
	public int		GetUserSpecFanID()		{ return UserSpecFanID; }
	public int		GetUserSpecMotorID()	{ return UserSpecMotorID; }
	public int		GetAHUClearance()		{ return AHUClearance; }
	public int		GetMinNumberOfFans()	{ return MinNumberOfFans; }
	public int		GetMaxNumberOfFans()	{ return MaxNumberOfFans; }

	/// <summary>
	/// Setters store the argument as given, with no validation. For example, SetMinFanSize(10) is
	/// accepted while MaxFanSize is still 0, and SetMinNumberOfFans can exceed MaxNumberOfFans.
	/// </summary>
	public void SetAirflow(double dAirflow)						{ Airflow = dAirflow; }
	public void SetStaticPressure(double dStaticPressure)		{ StaticPressure = dStaticPressure; }
	public void SetLossesFactor(double dLossesFactor)			{ LossesFactor = dLossesFactor; }
	public void SetAdditionalLosses(double dAdditionalLosses)	{ AdditionalLosses = dAdditionalLosses; }
	public void SetAirDensity(double dAirDensity)				{ AirDensity = dAirDensity; }
	public void SetTemperature(double dTemperature)				{ Temperature = dTemperature; }
	public void SetElevation(int nElevation)					{ Elevation = nElevation; }
	public void SetMotorManufacturer(int nMotorManufacturer)	{ MotorManufacturer = nMotorManufacturer; }
	public void SetMotorVoltage(int nMotorVoltage)				{ MotorVoltage = nMotorVoltage; }
	public void SetMotorFrequency(int nMotorFrequency)			{ MotorFrequency = nMotorFrequency; }
	public void SetMotorPhase(int nMotorPhase)					{ MotorPhase = nMotorPhase; }
	public void SetNumPoles(int nNumPoles)						{ NumPoles = nNumPoles; }
	public void SetMinOperatingHz(int nMinOperatingHz)			{ MinOperatingHz = nMinOperatingHz; }
	public void SetMaxOperatingHz(int nMaxOperatingHz)			{ MaxOperatingHz = nMaxOperatingHz; }
	public void SetMotorSelectionMargin(int nMotorSelectionMargin)			{ MotorSelectionMargin = nMotorSelectionMargin; }
	public void SetAhuWidth(int nAhuWidth)						{ AhuWidth = nAhuWidth; }
	public void SetAhuHeight(int nAhuHeight)					{ AhuHeight = nAhuHeight; }
	public void SetEnvironment(_FS_ENUMS.eENVIRONMENT eEnvironment)
	{ Environment = eEnvironment; }
	public void SetControl(_FS_ENUMS.eCONTROL_TYPE eControl)	{ Control = eControl; }
	public void SetModelCode(string strModelCode)	{ ModelCode = strModelCode; }
	public void SetPassword(string strPassword)	{ Password = strPassword; }
	/// <summary>
	/// Writes the enum's zero value first and replaces it with Yes only when the flag is true. So
	/// SetInletScreen(false) stores 0, and GetInletScreen then returns false.
	/// </summary>
	public void SetInletScreen(bool bInletScreen)
	{
		InletScreen = 0;
		if(bInletScreen)
			InletScreen = _FS_ENUMS.eYES_NO.Yes;
	}
	public void SetHubType(_FS_ENUMS.eHUB_TYPE eHubType)	{ HubType = eHubType; }
	public void SetConnectionMethod(_FS_ENUMS.eCONNECTION_METHOD eConnectionMethod) { ConnectionMethod = eConnectionMethod; }
	public void SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION eFanConstruction) { FanConstruction = eFanConstruction; }
	public void SetThermistor(_FS_ENUMS.eTHERMISTOR eThermistor) { Thermistor = eThermistor; }
	public void SetMotorSelectMethod(_FS_ENUMS.eMOTOR_SEL_METHOD eMotorSelectMethod) { MotorSelectMethod = eMotorSelectMethod; }
	public void SetStartingtimeCalculation(_FS_ENUMS.eSTART_TIME_METHOD eStartingtimeCalculation) { StartingtimeCalculation = eStartingtimeCalculation; }
	/// <summary>
	/// Uses the same reset-then-set pattern as SetInletScreen. For example, SetDebugMode(true)
	/// stores Yes, and GetDebugMode then returns true.
	/// </summary>
	public void SetDebugMode(bool bDebugMode)
	{
		DebugMode = 0;
		if(bDebugMode)
			DebugMode = _FS_ENUMS.eYES_NO.Yes;
	}
	public void SetDataPath(string strDataPath)			{ DataPath = strDataPath; }
	public void SetDLLPath(string strDLLPath)			{ DLLPath = strDLLPath; }
	public void SetDataFileName(string strDataFileName)	{ DataFileName = strDataFileName; }
	public void SetMinFanSize(int nMinFanSize)			{ MinFanSize = nMinFanSize; }
	public void SetMaxFanSize(int nMaxFanSize)			{ MaxFanSize = nMaxFanSize; }
	public void SetHumidity(double dHumidity)			{ Humidity = dHumidity; }
    public void SetMotorPower(double dMotorPower) { MotorPower = dMotorPower; }
	/// <summary>
	/// The argument is stored as is. Passing -1 puts the field back to its constructor value.
	/// </summary>
	public void SetUserSpecFanID(int lUserSpecFanID)	{ UserSpecFanID = lUserSpecFanID; }
	public void SetUserSpecMotorID(int lUserSpecMotorID)		{ UserSpecMotorID = lUserSpecMotorID; }
	/// <summary>
	/// There is no check here. Any int, including negative values other than -1, is stored
	/// directly.
	/// </summary>
	public void SetAHUClearance(int nAHUClearance)		{ AHUClearance = nAHUClearance; }
	public void SetMinNumberOfFans(int nMinNumberOfFans)		{ MinNumberOfFans = nMinNumberOfFans; }
	public void SetMaxNumberOfFans(int nMaxNumberOfFans)		{ MaxNumberOfFans = nMaxNumberOfFans; }
	#endregion methods
}
