namespace _FC_ENUMS
{
	/*
     * Main Error Codes returned by DLL
     */

	public enum eFC_ERROR : int
	{
		/// <summary>
		/// Values 0 to 15 run in sequence, and FcErrUndefined is fixed at 99. Inserting a member
		/// above FcErrCreateGraphNotFound shifts every later value.
		/// </summary>
		FcErrOk = 0,
		FcErrBadFormedXml,
		FcErrInvUnits,				// Invalid units entered
		FcErrInvAirflow,			// Invalid airflow
		FcErrInvPressure,			// Invalid pressure
		FcErrInvDensity,			// Invalid density
		FcErrInvRpm,				// Invalid rpm
		FcErrNoDataFoundForFan,		// No matching fan data found
		FcErrInvPassword,			// Invalid password
		FcErrNoFansForCustomer,		// Customer does not have permissions for this fan
		FcErrInvFanId,				// Invalid fan ID entered
		FcErrMotorIdReqd,			// Motor code required
		FcErrInvEffyCurve,			// Invalid effy curve
		FcErrLoadingFanperfData,	// Cannot access fanperf MDB
		FcErrLoadingDll,			// Cannot load DLL
		FcErrCreateGraphNotFound,	// Tried to create the graph without selecting a fan

		FcErrUndefined = 99,
	}

	/// <summary>
	/// Enumeration of efficiency curves available for plotting
	/// </summary>
	public enum eEFFICIENCY_CURVE : int
	{
		EffNone = 0,
		EffStaticEff,
		EffTotalEff,
		EffFanmotorStaticEff,
		EffEcFanmotorStaticEff,
		EffFanmotorTotalEff,
		EffEcFanmotorTotalEff,
		EffSfpValues,
		EffSfpValuesEc,
		EffSfpLines,
		EffSfpLinesEc
	}

	/// <summary>
	/// Airflow in m3/s, L/s, m3/hr, ft3/min
	/// </summary>
	public enum eFG_AIRFLOW_UNITS : int
	{
		/// <summary>
		/// -1 marks no unit chosen, so the real units start at 0 with m3/s.
		/// </summary>
		AuNotDef = -1,
		AuM3PerS = 0,
		AuLPerS,
		AuM3PerHr,
		AuFt3PerMin
	}

	/// <summary>
	/// Density in kg/m3 or lb/ft3
	/// </summary>
	public enum eFG_DENSITY_UNITS : int
	{
		DuNotDef = -1,
		DuKgPerM3 = 0,
		DuLbPerFt3,
	}

	/// <summary>
	/// File format for image
	/// </summary>
	public enum eFG_FILE_FORMAT : int
	{
		/// <summary>
		/// FfBitmap is 0, so it is the default format.
		/// </summary>
		FfBitmap,
		FfJpg,
		FfPng,
		FfEmf,
		FfWmf,
	}

	/// <summary>
	/// Font size for the graph.
	/// </summary>
	public enum eFG_FONT_SIZE : int
	{
		FszUseDefault = 0,
		FszTiny,
		FszSmall,
		FszMed,
		FszMedLge,
		FszLarge
	}

	/// <summary>
	/// Width of graph in pixels.  Provides guideline for font size.
	/// </summary>
	public enum eFG_GRAPH_SIZE : int
	{
		/// <summary>
		/// No member has the value 0, so default(eFG_GRAPH_SIZE) is not a named size.
		/// </summary>
		GsTiny = 1,
		GsSmall = 2,
		GsMed = 3,
		GsMedLge = 4,
		GsLarge = 5,
	}

	/// <summary>
	/// Power in kW or bhp
	/// </summary>
	public enum eFG_POWER_UNITS : int
	{
		PwruNotDef = -1,
		PwruKw = 0,
		PwruBhp
	}

	/// <summary>
	/// Pressure in Pa or in. wg
	/// </summary>
	public enum eFG_PRESSURE_UNITS : int
	{
		PressuNotDef = -1,
		PressuPa = 0,
		PressuInwg
	}

	/// <summary>
	/// Transform ratio curves available
	/// </summary>
	public enum eTRANSFORMERS_CURVE : int
	{
		/// <summary>
		/// TrcNone is -1, TrcAll is 0, and TrcStep1 to TrcStep5 take the values 1 to 5.
		/// </summary>
		TrcNone = -1,
		TrcAll = 0,
		TrcStep1,
		TrcStep2,
		TrcStep3,
		TrcStep4,
		TrcStep5,
	}
}
