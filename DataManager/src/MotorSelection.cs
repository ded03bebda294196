/*
 * Selects motors for one chosen fan and records each accepted motor on the fan results.
 * DoSelectMotor loads candidates through one of several data-manager lookups and drops those that
 * fail the input requirements. It then walks them in list order: a sizing test, picked from the
 * control type and fan construction, sets the operating and maximum frequency and the voltage, and
 * part-load, ATEX power, frequency and thermistor checks follow. Each accepted motor is written
 * into the last entry of fanResults, a new entry built from the starting fan result is appended
 * for the next motor, and when any motor was accepted the trailing spare is removed at the end.
 * GenerateMotorCode rewrites characters of the database motor code with DeriveVoltageCode and
 * SetCodeFor60HzMotor, while a set of pole counts, read by ShouldRunThisRecord and shrunk by
 * RemovePoleRecord, limits which pole counts the blower branch still accepts.
 */
using DataManager;
using SharedFunctions;
using System;
using System.Collections.Generic;

/// <summary>
/// Motor selection-specific class.
/// </summary>
public class MotorSelection
{
    /// <summary>
    /// Constructor
    /// </summary>
    public MotorSelection()
    {
    }

    /// <summary>
    /// Used to clean up resources.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Handles selection of the correct motor given thier RPM and power requirements.
    /// </summary>
    /// <param name="pDataManager">Data manager object containing database access, and other unit conversion functions.</param>
    /// <param name="pSelectionData"></param>
    /// <param name="pThisFanData"></param>
    /// <param name="fanResults">Parameter containing fan selections; the current selection needs to be present, so this is where we will add motor information.</param>
    /// <param name="nFamily">Fan families.</param>
    /// <param name="lCustomerID"></param>
    /// <param name="nErrCode">Error code, if any.</param>
    /// <param name="bJustGetValidCode">For check fan/motor combo</param>
    /// <returns>The number of selected motors.</returns>
    public int DoSelectMotor(PlugDataManager pDataManager, SelectionData pSelectionData,
        FanPerfItem pThisFanData, ref List<ResultSelectionData> fanResults, _FS_ENUMS.eFAN_FAMILY nFamily,
        int lCustomerID, ref _FS_ENUMS.eFS_ERROR nErrCode, bool bJustGetValidCode, 
        bool bUsingLinkedMotors, float dMaxPowerFromFanCurveData, int nNumFans)
    {
        // One CalculationRoutines instance serves every candidate for the derate, starting-time
        // and IEC shaft-height checks.
        CalculationRoutines pCalcRoutines = new CalculationRoutines();
        // Counts accepted motors; it is the return value and is compared with nPoleRecordsRequired
        // at the top of each loop pass to stop the search early.
        int nNumberMotors = 0;
        // Filled by whichever GetDataForMotorSelection overload the branches below pick; the
        // selection loop takes motors in this list's order, so an earlier motor is preferred over
        // a later one that passes the same checks.
        List<MotorPerfItem> Motors = new List<MotorPerfItem>();
        // Initialize variables
        InputSelectionData pInputs = pSelectionData.GetInputData();
        // The model code steers three later decisions: whether the base model lookup runs, which
        // motor lookup is used, and, when longer than 10 characters, the existing-model handling
        // of the control type.
        string strPartialModelCode = pInputs.GetModelCode();
        // Stays true unless LookUpBaseModelCode succeeds; when the model code is longer than 10
        // characters and this is still true, the control type is given a default before sizing.
        bool bSkipGetBaseModelCode = true;

        if (!string.IsNullOrEmpty(strPartialModelCode) && !pInputs.IsCustomMotorSelection)
        {
            // Get the base model if a partial model code was found
            string baseMotorCode, baseUserInputsCode;
            // Seeds for the ref arguments of the base-model lookup, whose boolean result is what
            // decides bSkipGetBaseModelCode.
            baseMotorCode = baseUserInputsCode = "*";
            string userPartialInputsCode = "";
            int nManufacturer = pInputs.GetMotorManufacturer();
            _FS_ENUMS.eCONTROL_TYPE eControl = _FS_ENUMS.eCONTROL_TYPE.CtUseAvailable;
            bool bSuccess = pDataManager.LookUpBaseModelCode(strPartialModelCode, ref nManufacturer, 
                ref eControl, ref baseMotorCode, ref baseUserInputsCode, 
                ref userPartialInputsCode);
            if (bSuccess)
                bSkipGetBaseModelCode = false;
        }

        // Line frequency used to turn speed ratios into hertz; in the existing-model block it is
        // replaced by the first candidate's frequency.
        int nFrequency = pInputs.GetMotorFrequency();
        // A value of -1 lets the linked, general and customer lookups be chosen; any other value
        // falls through to the user-motor lookup in the last branch, and a positive value also
        // forces pole filtering and lifts the motor count limit.
        int nUserIDSpecified = pInputs.GetUserSpecMotorID();

        // Get the motor data from the database
        if (!string.IsNullOrEmpty(pThisFanData.m_strMotorCode))
        {
            // A motor code on the fan data wins over every other route; if it yields no data, the
            // method sets ErrSpecifiedMotorCodeNotFound and returns 0 without touching fanResults.
            if (!pDataManager.GetDataForMotorSelection(pSelectionData, Motors, pThisFanData.m_strMotorCode, lCustomerID))
            {
                nErrCode = _FS_ENUMS.eFS_ERROR.ErrSpecifiedMotorCodeNotFound;
                return 0;
            }
        }
        else if (bUsingLinkedMotors && (nUserIDSpecified == -1) && !pInputs.IsCustomMotorSelection)
        {
            // Linked motors come from the fan code when no model code was given, otherwise from
            // the partial model code. An empty list here is not treated as an error: the loop
            // accepts nothing and nErrCode ends as ErrNoSuitableMotorFound.
            if (string.IsNullOrEmpty(strPartialModelCode))
            {
                bool bIsLinkedMotor = true;
                pDataManager.GetDataForMotorSelection(pSelectionData, pThisFanData.m_strFanCode, Motors, lCustomerID, bIsLinkedMotor);
            }
            else
            {
                bool bIsLinkedMotor = false;
                pDataManager.GetDataForMotorSelection(pSelectionData, strPartialModelCode, Motors, lCustomerID, bIsLinkedMotor);
            }
        }
        // A fan code carries no 18-character motor part for the customer-motor lookup below, so
        // its motors are chosen as in a selection without a code.
        else if (((string.IsNullOrEmpty(strPartialModelCode) || strPartialModelCode.Length < 18) && (nUserIDSpecified == -1)) || pInputs.IsCustomMotorSelection)
        {
            // Custom selections, and selections with a short or absent model code and no user
            // motor ID, get the general motor list for the customer; as with the linked lookup, no
            // error is raised here.
            pDataManager.GetDataForMotorSelection(pSelectionData, Motors, lCustomerID);
        }
        else if (nUserIDSpecified == -1)
        {
            // customer motors
            if (!pDataManager.GetDataForMotorSelection(pSelectionData, Motors, lCustomerID, 
                strPartialModelCode))
            {
                // Reached only with a model code of 18 or more characters and no user motor ID; if
                // no customer motors are found, the method returns 0 with
                // MOTOR_DATA_NOT_AVAILABLE.
                nErrCode = _FS_ENUMS.eFS_ERROR.MOTOR_DATA_NOT_AVAILABLE;
                return 0;
            }
        }
        else if (!pDataManager.GetDataForMotorSelection(Motors, nUserIDSpecified, 
            pInputs.GetMotorManufacturer(), pInputs.GetPassword()))
        {
            // Reached with a user motor ID other than -1, no fan motor code and no custom
            // selection; the motor is fetched by ID, manufacturer and password, and a failure
            // returns 0.
            nErrCode = _FS_ENUMS.eFS_ERROR.MOTOR_DATA_NOT_AVAILABLE;
            return 0;
        }

        // get the current fan result
        ResultSelectionData pThisFanResult = new ResultSelectionData(fanResults[0]);

        // Filtering happens before nPoleRecordsRequired is set, so the Motors.Count + 1 used below
        // counts only the motors that survive this step.
        Motors.RemoveAll(m => !pDataManager.DoesMotorMatchInputRequirements(pInputs, m));

        // Default result if no motor passes. An accepted motor sets ErrOk, but a later candidate
        // that is rejected can still write its own code, so the value returned is whichever was
        // set last.
        nErrCode = _FS_ENUMS.eFS_ERROR.ErrNoSuitableMotorFound;
        // Fan speed at the duty point, the fan's maximum speed and the impeller power at that
        // maximum feed the cube-law power estimate below.
        float dNewFanRPM = (float)pThisFanResult.GetFanRPM();
        float dMaxFanSpeed = pThisFanResult.GetMaxFanRPMSpeed();

        float dMaxKW = (float)pThisFanResult.GetMaxImpellerPwr();

        bool bConvertStaticUnit = true;
        bool bNoRestriction = false;
        int nMotorPlus = 0;
        // Backward curved centrifugal fans get no margin; every other family uses the input margin
        // percentage.
        switch (nFamily)
        {
            case _FS_ENUMS.eFAN_FAMILY.BACKWARD_CURVED_CENTRIFUGAL:
                nMotorPlus = 0;
                break;
            case _FS_ENUMS.eFAN_FAMILY.DIRECT_DRIVE_AXIAL:
                nMotorPlus = pInputs.GetMotorSelectionMargin();
                break;
            default:
                nMotorPlus = pInputs.GetMotorSelectionMargin();
                break;
        }
        // Turns the percentage into a multiplier on required power; for example, a margin of 15
        // gives 1 + 15 / 100.0 = 1.15.
        float dSelectionMargin = (float)(1.0 + nMotorPlus / 100.0);

        // if this is existing model; reset control if this is not possible
        if (pInputs.GetModelCode().Length > 10)
        {
            // Model codes longer than 10 characters count as existing models: bNoRestriction later
            // lets a motor below the part-load limit pass with warning 4 instead of being
            // rejected.
            bNoRestriction = true;
            if (bSkipGetBaseModelCode)
            {
                // For axial constructions (tube or vane, with or without roof cap), an undefined
                // control becomes CtFc and any chosen control is kept; every other construction is
                // set to CtNone whatever control was given.
                _FS_ENUMS.eFAN_CONSTRUCTION nFanConstruction = pInputs.GetFanConstruction();
                // if control type is not defined for fans that can be inverted, give a default
                if (pInputs.GetControl() == _FS_ENUMS.eCONTROL_TYPE.CtUseAvailable &&
                    (nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.TUBEAXIAL || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.VANEAXIAL ||
                     nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.TUBEAXIAL_NO_ROOF_CAP || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.VANEAXIAL_NO_ROOF_CAP))
                    pInputs.SetControl(_FS_ENUMS.eCONTROL_TYPE.CtFc);
                else if (nFanConstruction != _FS_ENUMS.eFAN_CONSTRUCTION.TUBEAXIAL && nFanConstruction != _FS_ENUMS.eFAN_CONSTRUCTION.VANEAXIAL &&
                         nFanConstruction != _FS_ENUMS.eFAN_CONSTRUCTION.TUBEAXIAL_NO_ROOF_CAP && nFanConstruction != _FS_ENUMS.eFAN_CONSTRUCTION.VANEAXIAL_NO_ROOF_CAP)
                    pInputs.SetControl(_FS_ENUMS.eCONTROL_TYPE.CtNone);
            }

            // Only the first candidate is examined: an integral motor type forces CtIm, and its
            // frequency replaces the input frequency for all later hertz calculations.
            foreach (MotorPerfItem pMotor in Motors)
            {
                if (pMotor == null)
                    break; // there are no motors!
                if (pDataManager.IsIntegralMotor(pMotor.m_nMotorTypeID))
                    pInputs.SetControl(_FS_ENUMS.eCONTROL_TYPE.CtIm);
                nFrequency = pMotor.m_Frequency;
                break; // break after the first record since this is an existing model selection
            }
        }

        // Read after the existing-model block, so any default or forced control set there decides
        // the sizing branch.
        _FS_ENUMS.eCONTROL_TYPE eControlTypeID = pInputs.GetControl();
        _FS_ENUMS.eFAN_CONSTRUCTION eFanConstruction = pInputs.GetFanConstruction();

        // The chosen value picks a branch of the sizing switch: 1 sizes by frequency (constant Hz
        // or frequency converter), 2 by voltage and 5 is CAD. Values 3 and 4 accept no motor
        // unless bJustGetValidCode is set, and 99 rejects the motor.
        int nSpeedControlMethod = -1; // in this value, the lower the number the higher in priority it is
        switch (eControlTypeID)
        {
            case _FS_ENUMS.eCONTROL_TYPE.CtNone:
            case _FS_ENUMS.eCONTROL_TYPE.CtFc:
            case _FS_ENUMS.eCONTROL_TYPE.CtIm:
            case _FS_ENUMS.eCONTROL_TYPE.TWO_SPEED:
            case _FS_ENUMS.eCONTROL_TYPE.WAVE_INVERTERLESS:
                nSpeedControlMethod = 1;
                break;
            case _FS_ENUMS.eCONTROL_TYPE.CtVoltage:
                nSpeedControlMethod = 2;
                break;
            // Any control type not listed above, CtUseAvailable among them, maps to method 3.
            default:
                nSpeedControlMethod = 3;
                break;
        }

        if (eFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.D50_CAD_HOOD || eFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.D65_CAD_HOOD || 
            eFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.D50_CAD_NO_HOOD || eFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.D65_CAD_NO_HOOD)
        {
            // The four CAD constructions use the CAD branch whatever control type was chosen.
            nSpeedControlMethod = 5;
        }

        // Scales power by air density relative to 1.2; for example, a density of 1.5 gives 1.25
        // and a density of 1.2 gives 1.
        double AirDensityFactor = pInputs.GetAirDensity() / 1.2; 
        // Shaft power at the duty point; the voltage and CAD branches size from this value rather
        // than from dCorrectedPower.
        double dNewFanHP = pThisFanResult.GetFanShaftPower();
        double dCorrectedPower = dNewFanHP;

        if (!pDataManager.IsCombinedFanMotorPerf(pInputs.GetFanConstruction()))
        {
            // Fan law: power scales with the cube of speed. At 1200 rpm against a 1500 rpm
            // maximum, with 10 kW maximum impeller power and a density factor of 1, this gives
            // 0.8³ × 10 = 5.12 kW.
            dCorrectedPower = Math.Pow((dNewFanRPM / dMaxFanSpeed), 3) * dMaxKW * (float)AirDensityFactor;
        }
        else
        {
            // Where fan and motor performance are combined, the power drawn from the mains is
            // taken directly as the requirement.
            dCorrectedPower = pThisFanResult.GetPowerFromMains1();
        }

        float dNewFanRPMValue = (float)pThisFanResult.GetFanRPM();
        int nPhase = pInputs.GetMotorPhase();
        int nPoles = pInputs.GetNumPoles();
        // Any hertz limit, model code or positive user motor ID asks GetMotorPoles to filter the
        // pole set, and bJustGetValidCode forces the filter as well.
        bool bFilterRadwHashSet = pInputs.GetMinOperatingHz() != 0 || pInputs.GetMaxOperatingHz() != 0 ||
            !string.IsNullOrEmpty(strPartialModelCode) || nUserIDSpecified > 0;

        if (bJustGetValidCode)
            bFilterRadwHashSet = true;

        // Get poles required
        HashSet<int> radwPoles = new HashSet<int>();
        // Fills radwPoles with the pole counts still to be served; an entry of -1 makes
        // ShouldRunThisRecord accept any pole count.
        pDataManager.GetMotorPoles(nFamily, eControlTypeID, nFrequency, (int)dNewFanRPMValue, 
            ref radwPoles, bFilterRadwHashSet);
        // By default one motor is accepted per pole count. An unset motor power (-1), linked
        // motors or a custom selection raise the cap to 999. Axial constructions then cut it to 1,
        // and bJustGetValidCode or a positive user motor ID finally set it above the list size.
        int nPoleRecordsRequired = radwPoles.Count;

        // if user does not want to run all motors regardless, only output number of motors for selected Hz
        if ((pInputs.GetMotorPower() == -1.0) || bUsingLinkedMotors || pInputs.IsCustomMotorSelection)
            nPoleRecordsRequired = 999;

        // if fan construction type does not allow for the use of multiple motor polarities, to output rest of motors
        if (pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.TUBEAXIAL || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.VANEAXIAL ||
            pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.TUBEAXIAL_NO_ROOF_CAP || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.VANEAXIAL_NO_ROOF_CAP)
            nPoleRecordsRequired = 1;
        // Count + 1 can never be reached, because each candidate adds at most one motor, so the
        // loop runs through the whole list.
        if (bJustGetValidCode || nUserIDSpecified > 0)
            nPoleRecordsRequired = Motors.Count + 1;

        // Declared outside the loop, these keep the previous candidate's values whenever a branch
        // does not assign them; for instance, the voltage branch leaves dOperatingFrequency
        // unchanged. Whatever they hold when a motor is accepted is stored on its result.
        float dOperatingFrequency = 0;
        float dRecordMaxFrequency = 0;
        double dOperatingVoltage = 0;

        // Find all motors with my selected fan that satisfies the minimum HP Requirement
        foreach (MotorPerfItem pMotor in Motors)
        {
            // Stops as soon as the required number of motors has been accepted.
            if (nNumberMotors >= nPoleRecordsRequired)
                break;

            // Always the last entry: once a motor is accepted, a new entry is appended, so the
            // next accepted motor is written into a fresh result.
            ResultSelectionData pThisResultAfterCheckAgainstMotorTable = fanResults[fanResults.Count - 1];

            // Null entries, and motors not allowed with this fan for the customer, are skipped
            // without changing nErrCode.
            if (pMotor != null && pDataManager.IsFanMotorComboAllowed(pThisResultAfterCheckAgainstMotorTable.GetFanID(), pMotor.m_MotorCode,
                lCustomerID))
            {
                // Starts false for every candidate; only a branch that explicitly accepts the
                // motor sets it true.
                bool bUseMotorSet = false;
                // The motor's first power rating is the output it can supply; for the two CAD
                // constructions without a hood, the maximum power from the fan curve is used
                // instead.
                float combinedshaftpowermotoroutput = pMotor.m_Power1;

                // power from fan map
                if (pInputs.GetFanConstruction() ==  _FS_ENUMS.eFAN_CONSTRUCTION.D50_CAD_NO_HOOD || pInputs.GetFanConstruction() ==  _FS_ENUMS.eFAN_CONSTRUCTION.D65_CAD_NO_HOOD)
                    combinedshaftpowermotoroutput = dMaxPowerFromFanCurveData;

                // pick the first motor that satisfies the HP requirement, since they are already in ascending order
                if (pMotor.m_Power1 != 0)
                {
                    // Remains 0 unless the blower branch calculates a starting time; the value is
                    // stored on the result either way.
                    float dMotorStartingTimeSeconds = 0;
                    int nPole = pMotor.m_Poles;

                    // if user supplied a motor code, return first RPM matching the Pole number above
                    if (!bJustGetValidCode)
                    {
                        // Outputs of CalculateStartingTime; of these, only the starting time in
                        // seconds is kept on the result.
                        float dMotorStartingTorqueLbSqrFt = 0;
                        float dMotorStartingTorquePercent = 0;
                        float dMotorStallTorquePercent = 0;
                        float dMotorSyncSpeedRPM = pMotor.m_RPM1;
                        // A positive pole or phase input restricts candidates to that value; 0 or
                        // less accepts any.
                        if ((nPoles > 0 && nPoles != nPole) || (nPhase > 0 && nPhase != pMotor.m_Phase))
                            continue;
                        // Fan speed as a fraction of the motor's rated speed; for example, 1200 /
                        // 1450 ≈ 0.83.
                        float dCalculatedVariableMotorSpeed = dNewFanRPM / dMotorSyncSpeedRPM;

                        // For the constant-speed controls, a single-phase input with motor output
                        // above 2.2 kW sends sizing to case 99. nSpeedControlMethod is not
                        // restored afterwards, so every later candidate in this call is also
                        // handled by case 99.
                        if (eControlTypeID == _FS_ENUMS.eCONTROL_TYPE.CtIm || eControlTypeID == _FS_ENUMS.eCONTROL_TYPE.CtNone ||
                            eControlTypeID == _FS_ENUMS.eCONTROL_TYPE.TWO_SPEED || eControlTypeID == _FS_ENUMS.eCONTROL_TYPE.WAVE_INVERTERLESS)
                        {
                            // skip motors that should not be used with constant Hz - not valid combo when motor size
                            // is not filtered out already
                            if (combinedshaftpowermotoroutput > 2.2f && nPhase == 1)
                                nSpeedControlMethod = 99;
                        }

                        switch (nSpeedControlMethod)
                        {
                            case 1: // blower
                                {
                                    // Speed at which fan power rises to the motor's output, by the
                                    // cube-root fan law. With 7.5 kW output and 5.12 kW required
                                    // at 1200 rpm, (7.5 / 5.12)^0.3333 ≈ 1.136, giving about 1363
                                    // rpm.
                                    double dMaxRPMAtMotorPower = (float)Math.Pow(combinedshaftpowermotoroutput / dCorrectedPower, 0.3333) * dNewFanRPM;
                                    // Frequency needed to run the motor at fan speed; for example,
                                    // 1200 / 1450 × 50 ≈ 41.4 Hz.
                                    dOperatingFrequency = dNewFanRPM / dMotorSyncSpeedRPM * nFrequency;
                                    _FS_ENUMS.eENVIRONMENT nEnv = pInputs.GetEnvironment();

                                    // Multiplies the required power in the margin test; 1 means no
                                    // correction.
                                    float dAtexCorrection = 1.0f;

                                    if (nEnv == _FS_ENUMS.eENVIRONMENT.EnvAtex)
                                    {
                                        // The ATEX factor is inverted so that a derating below 1
                                        // raises the required power. At 41.4 Hz the linear formula
                                        // gives about 0.775, so the required power grows by about
                                        // 1.29.
                                        dAtexCorrection = CalculateAtexCorrection(dOperatingFrequency);
                                        dAtexCorrection = 1 / dAtexCorrection;
                                    }
                                    else
                                    {
                                        // added kw correction
                                        if (dNewFanRPM < dMotorSyncSpeedRPM)
                                        {
                                            // Below rated speed, required power is raised by 3 /
                                            // (s² + 2s). At s ≈ 0.83 (1200 / 1450) that is 3 /
                                            // 2.34 ≈ 1.28, and at s = 1 it is exactly 1.
                                            double kwcorrection = Math.Pow(dCalculatedVariableMotorSpeed, 2);
                                            kwcorrection += (2 * dCalculatedVariableMotorSpeed);

                                            dAtexCorrection = (float)(3 / kwcorrection);
                                        }
                                    }
                                   
                                    if (!bUsingLinkedMotors)
                                    {
                                        // Outside the linked route, a pole count no longer in the
                                        // set ends this branch with the motor rejected, unless the
                                        // selection is custom.
                                        if (!ShouldRunThisRecord(radwPoles, nPole, true) && !pInputs.IsCustomMotorSelection)
                                            break;
                                    }
                                    // check power in different environments
                                    float dDerate = pCalcRoutines.CalculateDerate((float)pInputs.GetTemperature(), pInputs.GetElevation());
                                    // Rejects when the margined, corrected power reaches the
                                    // derated motor output. For example, 1.15 × 5.12 × 1.28 ≈ 7.54
                                    // kW reaches 7.5 kW, so a 7.5 kW motor with a derate of 1 is
                                    // rejected.
                                    if (dSelectionMargin * dCorrectedPower * dAtexCorrection >= (dDerate * combinedshaftpowermotoroutput))
                                        break;

                                    // Generate derated max Hz ( note: max Hz = operating Hz if applied to the same motor
                                    if (dOperatingFrequency <= 10 || dOperatingFrequency >= 100 || ((nEnv == _FS_ENUMS.eENVIRONMENT.EnvAtex) && dOperatingFrequency < 15))
                                    {
                                        // An operating frequency of 10 Hz or less, of 100 Hz or
                                        // more, or under 15 Hz for ATEX skips straight to the next
                                        // candidate with this error code.
                                        nErrCode = _FS_ENUMS.eFS_ERROR.ErrInvalidOperatingFreqForMotor;
                                        bUseMotorSet = false;
                                        continue;
                                    }

                                    // Frequency at which fan power equals motor output. For
                                    // example, 5.12 / 7.5 ≈ 0.683, whose cube root is ≈ 0.880;
                                    // 1200 / 0.880 ≈ 1363 rpm, which on a 1450 rpm, 50 Hz motor is
                                    // about 47 Hz.
                                    dRecordMaxFrequency = (float)((dNewFanRPM / Math.Pow(dCorrectedPower / combinedshaftpowermotoroutput, 0.33333)) / dMotorSyncSpeedRPM * nFrequency);
                                    if (nEnv == _FS_ENUMS.eENVIRONMENT.EnvAtex)
                                    {
                                        float dPrevCorrection = dAtexCorrection;
                                        float dCurrRPM = 0;
                                        float dPrevRPM = 0.0f;
                                        float dComparison = 2;
                                        int nNumIterations = 0;
                                        // For ATEX, the correction depends on frequency and the
                                        // frequency on the correction, so the code iterates. Each
                                        // pass derates the motor output, recomputes the reachable
                                        // speed and frequency and re-evaluates the correction,
                                        // stopping once speed moves by under 1 rpm or after 10
                                        // passes.
                                        while (Math.Abs(dComparison) >= 1 && nNumIterations < 10)
                                        {
                                            dPrevRPM = dCurrRPM;
                                            float dKWoutput = dPrevCorrection * combinedshaftpowermotoroutput;
                                            dCurrRPM = (float)(Math.Pow(dKWoutput / dCorrectedPower, 1.0 / 3.0) * dNewFanRPM);
                                            float dCurrHz = dCurrRPM / dMotorSyncSpeedRPM * nFrequency;
                                            dPrevCorrection = CalculateAtexCorrection(dCurrHz);

                                            dComparison = dCurrRPM - dPrevRPM;
                                            ++nNumIterations;

                                            // The final pass's derated output sets the maximum
                                            // frequency, replacing the value computed before the
                                            // loop.
                                            if ((Math.Abs(dComparison) < 1) || (nNumIterations == 10))
                                                dRecordMaxFrequency = (float)(Math.Pow(dKWoutput / dCorrectedPower, 1.0 / 3.0) * dNewFanRPM / dMotorSyncSpeedRPM * nFrequency);
                                        }


                                        // Bound ATEX Max Hz between 20 to 90 Hz
                                        if (dRecordMaxFrequency > 90.0f)
                                            dRecordMaxFrequency = 90.0f;
                                        if (dRecordMaxFrequency < 20.0f)
                                            dRecordMaxFrequency = 20.0f;

                                    }

                                    // A minimum or maximum of 0 Hz leaves that side open; outside
                                    // the window the motor stays rejected, though the voltage is
                                    // still computed below.
                                    if ((pInputs.GetMinOperatingHz() == 0 || dOperatingFrequency >= pInputs.GetMinOperatingHz())
                                        && (pInputs.GetMaxOperatingHz() == 0 || dOperatingFrequency <= pInputs.GetMaxOperatingHz()))
                                    {
                                        // The motor must be able to run at least at the fan's duty
                                        // speed; otherwise it is rejected.
                                        if (pMotor.m_MaxMotorRPM >= dNewFanRPM)
                                        {
                                            // The speed limit is the lower of the fan's and the
                                            // motor's maximum. If full motor power would drive
                                            // past it, the maximum frequency is capped to that
                                            // speed; for ATEX, this happens only when it lowers
                                            // the value already found.
                                            float dMaxAllowedRPM = Math.Min(pThisResultAfterCheckAgainstMotorTable.GetMaxFanRPMSpeed(), pMotor.m_MaxMotorRPM);
                                            if (dMaxRPMAtMotorPower > dMaxAllowedRPM)
                                            {
                                                if (nEnv != _FS_ENUMS.eENVIRONMENT.EnvAtex || dRecordMaxFrequency > dMaxAllowedRPM / dMotorSyncSpeedRPM * nFrequency)
                                                    dRecordMaxFrequency = dMaxAllowedRPM / dMotorSyncSpeedRPM * nFrequency;
                                            }

                                            // Calculate Starting Time, only calculate starting time if motor is applied to all models
                                            bUseMotorSet = pCalcRoutines.CalculateStartingTime(pInputs.GetStartingtimeCalculation(), pThisFanData.m_InertiaMoment,
                                                (float)pThisResultAfterCheckAgainstMotorTable.GetFanRPM(),
                                                (float)pThisResultAfterCheckAgainstMotorTable.GetFanShaftPower(), pMotor.m_Power1,
                                                pMotor.m_MaximumTorque, pMotor.m_StartingTorque, bConvertStaticUnit,
                                                pMotor.m_Power2, pMotor.m_MaximumTorque2, pMotor.m_StartingTorque2, pMotor.m_RPM1,
                                                pMotor.m_RPM2, eControlTypeID, ref dMotorStartingTimeSeconds,
                                                ref dMotorStallTorquePercent, ref dMotorStartingTorquePercent,
                                                ref dMotorStartingTorqueLbSqrFt);

                                            // For IEC size;
                                            if (bUseMotorSet && (pMotor.m_ShaftHeight > 0.0f))
                                            {
                                                // A motor that passed the starting-time check and
                                                // has a shaft height is then held to the fan's IEC
                                                // range; a shaft height of 0 skips this test.
                                                int nThisShaftHeight = (int)pMotor.m_ShaftHeight;
                                                bUseMotorSet = pCalcRoutines.CheckMotorIEC(pThisFanData.m_minIEC, pThisFanData.m_maxIEC,
                                                    nThisShaftHeight);
                                            }

                                            // Linked motors are accepted here whatever the
                                            // starting-time and IEC checks returned.
                                            if (bUsingLinkedMotors)
                                                bUseMotorSet = true;
                                        }
                                        else
                                            bUseMotorSet = false;
                                    }

                                    // Applies in every environment, after the ATEX bound of 20 to
                                    // 90 Hz.
                                    if (dRecordMaxFrequency > 90)
                                        dRecordMaxFrequency = 90;

                                    // Voltage rises linearly from 0 at 10 Hz to 10 at the maximum
                                    // frequency. With a 50 Hz maximum the slope is 10 / 40 = 0.25,
                                    // so 41.4 Hz gives 0.25 × 31.4 ≈ 7.85.
                                    float dVoltageSlope = 10f / (dRecordMaxFrequency - 10f);
                                    dOperatingVoltage = dVoltageSlope * dOperatingFrequency - 10f * dVoltageSlope;
                                    break;
                                }
                            case 2: // voltage
                                {
                                    float dDerate = pCalcRoutines.CalculateDerate((float)pInputs.GetTemperature(), pInputs.GetElevation());
                                    // The voltage branch checks the fan's shaft power against the
                                    // total maximum power of all fans, not against the motor
                                    // rating.
                                    double MaxFanPower = pThisFanData.m_MaximumKW * nNumFans;

                                    // The margined shaft power must fit within the derated total.
                                    // For example, 5 kW × 1.15 = 5.75 kW passes against two fans
                                    // of 3 kW each with a derate of 1.
                                    if (dNewFanHP * dSelectionMargin <= (MaxFanPower * dDerate))
                                    {
                                        ECoEffsItem pECoEffsItem = new ECoEffsItem();
                                        // Coefficients of a cubic in speed ratio, looked up by fan
                                        // and by the motor's frequency, power and pole count.
                                        pDataManager.GetPowerVoltageCoEffs(pThisFanData.m_FanID, pMotor.m_Frequency, pMotor.m_Power1, pMotor.m_Poles, ref pECoEffsItem);

                                        // calculate op voltage
                                        double speedratio = dNewFanRPM / pThisFanData.m_MaximumRPM;
                                        // Operating voltage from the cubic at the duty speed ratio
                                        // dNewFanRPM / m_MaximumRPM.
                                        dOperatingVoltage = pECoEffsItem.m_fVoltageCoeffA * (Math.Pow(speedratio, 3.0)) +
                                            (pECoEffsItem.m_fVoltageCoeffB * (Math.Pow(speedratio, 2.0))) +
                                            (pECoEffsItem.m_fVoltageCoeffC * speedratio) + pECoEffsItem.m_fVoltageCoeffD;

                                        // Cube-law power at duty speed, scaled by motor output and
                                        // air density.
                                        double dNewPower = Math.Pow((dNewFanRPM / pThisFanData.m_MaximumRPM), 3) * combinedshaftpowermotoroutput * AirDensityFactor;

                                        // This reduces to roughly m_MaximumRPM divided by the cube
                                        // root of the density factor; with a factor of 1.25, the
                                        // speed is about m_MaximumRPM / 1.077.
                                        double dNewRPM = (float)Math.Pow(combinedshaftpowermotoroutput / dNewPower, 0.3333) * dNewFanRPM;

                                        // Calculate fan speed using airdensity
                                        if (AirDensityFactor > 1)
                                        {
                                            speedratio = dNewRPM / pThisFanData.m_MaximumRPM;
                                            double dOpenAirVoltage = pECoEffsItem.m_fVoltageCoeffA * (Math.Pow(speedratio, 3.0)) +
                                                (pECoEffsItem.m_fVoltageCoeffB * (Math.Pow(speedratio, 2.0))) +
                                                (pECoEffsItem.m_fVoltageCoeffC * speedratio) + pECoEffsItem.m_fVoltageCoeffD;

                                            // In this branch, the maximum-frequency value carries
                                            // the voltage reached at that reduced speed, and the
                                            // motor is accepted only if this voltage is at least
                                            // the operating voltage. A density factor of 1 or
                                            // below accepts the motor at once.
                                            dRecordMaxFrequency = (float)dOpenAirVoltage;

                                            if (dOpenAirVoltage >= dOperatingVoltage)
                                                bUseMotorSet = true;
                                            else
                                                bUseMotorSet = false;
                                        }
                                        else
                                            bUseMotorSet = true;
                                    }
                                    else
                                        bUseMotorSet = false;
                                    

                                    break;
                                }
                            case 5: // CAD
                                {
                                    float dDerate = pCalcRoutines.CalculateDerate((float)pInputs.GetTemperature(), pInputs.GetElevation());
                                    // Total maximum power of all fans, used both to rescale the
                                    // required power and as an upper bound in the acceptance test.
                                    double dCAD_MaxKw = pThisFanData.m_MaximumKW * nNumFans;

                                    // The CAD branch overwrites dCorrectedPower, and later motors
                                    // in the loop see this overwritten value.
                                    dCorrectedPower = dNewFanHP;

                                    // Speed the motor output could sustain at the duty-point shaft
                                    // power, capped next at the fan's maximum speed.
                                    double dNewRPM = (float)Math.Pow(combinedshaftpowermotoroutput / dCorrectedPower, 0.3333) * dNewFanRPM;

                                    dRecordMaxFrequency = 0;

                                    double dMaxRPM = Math.Min(dNewRPM, pThisFanData.m_MaximumRPM);
                                    // Required power is rescaled from the total maximum power by
                                    // the cube of duty speed over that capped speed.
                                    dCorrectedPower = Math.Pow(dNewFanRPM / dMaxRPM, 3) * dCAD_MaxKw;

                                    // Accepts when the margined power is below the derated motor
                                    // output and no more than the total maximum power.
                                    if (((dSelectionMargin * dCorrectedPower) < dDerate * combinedshaftpowermotoroutput) && ((dSelectionMargin * dCorrectedPower) <= dCAD_MaxKw))
                                    {
                                        // Stop on the 2nd rating plate change in Spreadsheet. Software to reflect Spreadsheet
                                        if (pMotor.m_RPM2 > 0)
                                        {
                                            // Motors with a second rated speed take their
                                            // frequencies from it: 1200 rpm on a 1400 rpm, 50 Hz
                                            // rating gives about 42.9 Hz, and the maximum
                                            // frequency is the fan's maximum speed on the same
                                            // scale.
                                            if ((pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.D50_CAD_NO_HOOD || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.D65_CAD_NO_HOOD) || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.D65_CAD_HOOD || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.D50_CAD_HOOD)
                                            {

                                                dOperatingFrequency = dNewFanRPM / pMotor.m_RPM2 * nFrequency;
                                                dRecordMaxFrequency = (pThisFanData.m_MaximumRPM / pMotor.m_RPM2) * nFrequency;
                                            }
                                            else
                                            {
                                                dOperatingFrequency = dNewFanRPM / dMotorSyncSpeedRPM * nFrequency;
                                                dRecordMaxFrequency = (float)(dNewFanRPM / Math.Pow(dCorrectedPower / combinedshaftpowermotoroutput, 0.33333) / dMotorSyncSpeedRPM * nFrequency);
                                            }
                                        }
                                        else
                                        {
                                            // Without a second rated speed, the frequencies follow
                                            // the same formulas as the blower branch.
                                            dOperatingFrequency = dNewFanRPM / dMotorSyncSpeedRPM * nFrequency;
                                            dRecordMaxFrequency = (float)(dNewFanRPM / Math.Pow(dCorrectedPower / combinedshaftpowermotoroutput, 0.33333) / dMotorSyncSpeedRPM * nFrequency); 
                                        }
                                        
                                        bUseMotorSet = true;
                                    }
                                    else
                                        bUseMotorSet = false;

                                    // Voltage runs linearly from 0 at 250 rpm to 10 at the fan's
                                    // maximum speed. With a 1250 rpm maximum, 1000 rpm gives 0.01
                                    // × 1000 − 2.5 = 7.5.
                                    double dVoltagePerRPM = 10d / (pThisFanData.m_MaximumRPM - 250);
                                    dOperatingVoltage = dVoltagePerRPM * dNewFanRPM - (250 * dVoltagePerRPM);
                                }
                                break;
                            // Reached from the single-phase check above; the motor is rejected.
                            case 99:
                                bUseMotorSet = false;
                                break;
                            case 3: // Hz
                                break;
                            case 4: // Two Speed
                                break;
                            default: // anything not defined above
                                bUseMotorSet = false;
                                break;
                        }
                        float dPartLoad = 0;
                        if (bUseMotorSet && !pDataManager.IsCombinedFanMotorPerf(pInputs.GetFanConstruction()))
                        {
                            // Part load is duty shaft power per fan over motor output. For
                            // example, 2 kW on one fan with a 7.5 kW motor gives about 0.27, which
                            // falls under a limit of 0.3.
                            dPartLoad = (float)pThisResultAfterCheckAgainstMotorTable.GetFanShaftPower() / combinedshaftpowermotoroutput / nNumFans;
                            if (pDataManager.GetPartLoadLimitForFanFamily(pInputs.GetFanConstruction()) > dPartLoad)
                            {
                                // Below the part-load limit, linked motors, existing models and an
                                // unset motor power (-1) only add warning 4. Otherwise the motor
                                // is rejected, and outside a custom selection the break ends the
                                // whole motor search, not just this candidate.
                                if (!bUsingLinkedMotors && !bNoRestriction && pInputs.GetMotorPower() != -1)
                                {
                                    bUseMotorSet = false;
                                    nErrCode = _FS_ENUMS.eFS_ERROR.ErrMotorLessThanPartLoadLimit;

                                    if (pInputs.IsCustomMotorSelection)
                                        continue;
                                    break;

                                }
                                else
                                    pThisResultAfterCheckAgainstMotorTable.AddWarning(4);
                            }
                        }
                        else if (bUseMotorSet && bUsingLinkedMotors)
                        {
                            // Linked motors on combined fan-motor performance are never rejected
                            // for part load, only warned.
                            dPartLoad = (float)pThisResultAfterCheckAgainstMotorTable.GetFanShaftPower() / combinedshaftpowermotoroutput / nNumFans;
                            if (pDataManager.GetPartLoadLimitForFanFamily(pInputs.GetFanConstruction()) > dPartLoad)
                            {
                                pThisResultAfterCheckAgainstMotorTable.AddWarning(4);
                            }
                        }
                        
                    }
                    else
                    {
                        // For IEC size;
                        if (pMotor.m_ShaftHeight > 0.0f)
                        {
                            // When only a valid code is wanted, the sole check is the fan's IEC
                            // range, and motors without a shaft height pass.
                            int nThisShaftHeight = (int)pMotor.m_ShaftHeight;
                            bUseMotorSet = pCalcRoutines.CheckMotorIEC(pThisFanData.m_minIEC, pThisFanData.m_maxIEC, nThisShaftHeight);
                        }
                        else
                            bUseMotorSet = true;
                    }

                    // check ATEX IEC size criteria
                    if (bUseMotorSet && pInputs.GetEnvironment() == _FS_ENUMS.eENVIRONMENT.EnvAtex)
                    {
                        // An accepted motor whose output exceeds the fan's ATEX maximum stops the
                        // motor search entirely.
                        float fMaxATEXMotorKW = pThisFanData.m_atexMaxKw;

                        if (combinedshaftpowermotoroutput > fMaxATEXMotorKW)
                        {
                            bUseMotorSet = false;
                            break;
                        }
                    }

                    // Except for CAD, an operating frequency above the maximum rejects the motor;
                    // both values may still hold an earlier candidate's numbers when this
                    // candidate's branch did not set them.
                    if (nSpeedControlMethod != 5 && dOperatingFrequency > dRecordMaxFrequency)
                    {
                        bUseMotorSet = false;
                    }

                    if (bUseMotorSet)
                    {
                        // Bind the data

                        string strMotorCode = pMotor.m_MotorCode;
                        // The database code is stored first; GenerateMotorCode then derives the
                        // printed code from it.
                        string strNewMotorCode = strMotorCode;
                        pThisResultAfterCheckAgainstMotorTable.SetMotorDBCode(strMotorCode);
                        GenerateMotorCode(pDataManager, pInputs, pThisResultAfterCheckAgainstMotorTable, pMotor, strMotorCode, ref strNewMotorCode);
                        pThisResultAfterCheckAgainstMotorTable.SetMotorCode(strNewMotorCode);

                        // Sensor-availability values 2 and 3 count as thermistor-capable, and 1
                        // and 3 as thermo-contact-capable.
                        bool bMotorHasThermistor = (pMotor.m_TempSensorAvailable == 2 || pMotor.m_TempSensorAvailable == 3);
                        bool bMotorHasBimetalicThermoContact = (pMotor.m_TempSensorAvailable == 1 || pMotor.m_TempSensorAvailable == 3);

                        // The flag is set when the motor always has the device, or when the input
                        // asks for it and the motor can take it.
                        if ((pMotor.m_Thermistor == (int)_FS_ENUMS.eTHERMISTOR.Thermistor) || (pInputs.GetThermistor() == _FS_ENUMS.eTHERMISTOR.Thermistor && bMotorHasThermistor))
                            pThisResultAfterCheckAgainstMotorTable.SetThermistor(true);
                        else
                            pThisResultAfterCheckAgainstMotorTable.SetThermistor(false);

                        if ((pMotor.m_Thermistor == (int)_FS_ENUMS.eTHERMISTOR.BiMetallicThermoContact) || (pInputs.GetThermistor() == _FS_ENUMS.eTHERMISTOR.BiMetallicThermoContact && bMotorHasBimetalicThermoContact))
                            pThisResultAfterCheckAgainstMotorTable.SetBimetalicThermoContact(true);
                        else
                            pThisResultAfterCheckAgainstMotorTable.SetBimetalicThermoContact(false);

                        // 'L' Model option chosen, but not available; regardless, move on
                        if (((pInputs.GetThermistor() == _FS_ENUMS.eTHERMISTOR.Thermistor) && !pThisResultAfterCheckAgainstMotorTable.GetThermistor()) || ((pInputs.GetThermistor() == _FS_ENUMS.eTHERMISTOR.BiMetallicThermoContact) && !pThisResultAfterCheckAgainstMotorTable.GetBimetalicThermoContact()))
                        {
                            // A requested device the motor cannot provide rejects it; the motor
                            // codes and flags already written stay on the last result until a
                            // later accepted motor overwrites them.
                            nErrCode = _FS_ENUMS.eFS_ERROR.THERMISTOR_OPTION_UNAVAILABLE;
                            bUseMotorSet = false;
                            continue;
                        }
                        else
                        {
                            // Warning 2 marks a motor that has a device the input did not ask for.
                            if ((pInputs.GetThermistor() == _FS_ENUMS.eTHERMISTOR.NoThermistor) && (pMotor.m_Thermistor > 0))
                                pThisResultAfterCheckAgainstMotorTable.AddWarning(2);

                            // Stores the motor's ratings, together with the frequencies and
                            // starting time found for this candidate, on the result.
                            pThisResultAfterCheckAgainstMotorTable.SetMotorRatedSpeed(pMotor.m_RPM1);
                            pThisResultAfterCheckAgainstMotorTable.SetOperatingFrequency(dOperatingFrequency);
                            pThisResultAfterCheckAgainstMotorTable.SetMaxFrequency(dRecordMaxFrequency);
                            pThisResultAfterCheckAgainstMotorTable.SetStartingTime(dMotorStartingTimeSeconds);
                            pThisResultAfterCheckAgainstMotorTable.SetSelectedMotor(pMotor);
                            pThisResultAfterCheckAgainstMotorTable.SetCurrent(pMotor.m_Amp1 * nNumFans);
                            pThisResultAfterCheckAgainstMotorTable.SetIECSize(pMotor.m_ShaftHeight);
                            pThisResultAfterCheckAgainstMotorTable.SetIECCode(pMotor.m_IECCode);
                            pThisResultAfterCheckAgainstMotorTable.SetMotorShaftDia(pMotor.m_ShaftDiameter);

                            double dMaxFanSpeedDueToMaxHz = 0;
                            // Outside the voltage branch, the fan's maximum speed comes from the
                            // maximum frequency scaled by the rated speed, and is capped at the
                            // fan's own maximum speed. For example, 60 Hz on a 50 Hz, 1450 rpm
                            // motor gives 1740 rpm.
                            if (nSpeedControlMethod != 2)
                            {
                                dMaxFanSpeedDueToMaxHz = dRecordMaxFrequency / pMotor.m_Frequency * pMotor.m_RPM1;

                                dMaxFanSpeedDueToMaxHz = Math.Min(dMaxFanSpeedDueToMaxHz, dMaxFanSpeed);
                            }
                            else
                                dMaxFanSpeedDueToMaxHz = dMaxFanSpeed;

                            pThisResultAfterCheckAgainstMotorTable.SetMaxFanMotorRPM(dMaxFanSpeedDueToMaxHz);

                            // CAD results report the second rated speed as the synchronous speed.
                            if (nSpeedControlMethod == 5)
                                pThisResultAfterCheckAgainstMotorTable.SetSyncMotorRPM(pMotor.m_RPM2);
                            else
                                pThisResultAfterCheckAgainstMotorTable.SetSyncMotorRPM(pMotor.m_RPM1);
                            // Constructions without a roof cap or hood record a motor weight of 0.
                            switch (eFanConstruction)
                            {
                                case _FS_ENUMS.eFAN_CONSTRUCTION.MIXED_FLOW_NO_ROOF_CAP:
                                case _FS_ENUMS.eFAN_CONSTRUCTION.TUBEAXIAL_NO_ROOF_CAP:
                                case _FS_ENUMS.eFAN_CONSTRUCTION.VANEAXIAL_NO_ROOF_CAP:
                                case _FS_ENUMS.eFAN_CONSTRUCTION.D50_CAD_NO_HOOD:
                                case _FS_ENUMS.eFAN_CONSTRUCTION.D65_CAD_NO_HOOD:
                                    pThisResultAfterCheckAgainstMotorTable.SetMotorWeight(0);
                                    break;
                                default:
                                    pThisResultAfterCheckAgainstMotorTable.SetMotorWeight(pMotor.m_Weight);
                                    break;
                            }
                            // For the voltage and CAD branches this is the derived voltage; for
                            // the blower branch it is the value from the linear hertz scale.
                            pThisResultAfterCheckAgainstMotorTable.SetOperatingVoltage(dOperatingVoltage);
                            pThisResultAfterCheckAgainstMotorTable.SetMotorID(pMotor.m_nMotorID);
                            // Efficiency Class
                            if (pMotor.m_EffClass != null)
                            {
                                // The efficiency class is copied when present, and an asterisk in
                                // it adds warning 1.
                                pThisResultAfterCheckAgainstMotorTable.SetEffyClass(pMotor.m_EffClass);
                                if (pMotor.m_EffClass.IndexOf("*") != -1)
                                    pThisResultAfterCheckAgainstMotorTable.AddWarning(1);
                            }
                            // Lube Interval
                            pThisResultAfterCheckAgainstMotorTable.SetLubeInterval(pMotor.m_LubInterval);

                            // Price Table
                            pThisResultAfterCheckAgainstMotorTable.SetMotorPriceCode(pMotor.m_MotorPriceCode);

                            // Combined fan-motor performance reports the second power rating;
                            // other constructions report the first.
                            if (pDataManager.IsCombinedFanMotorPerf(pInputs.GetFanConstruction()))
                                pThisResultAfterCheckAgainstMotorTable.SetMotorRatedPower(pMotor.m_Power2);
                            else
                                pThisResultAfterCheckAgainstMotorTable.SetMotorRatedPower(pMotor.m_Power1);

                            // The count rises before a new entry, built from the starting fan
                            // result, is appended; the next accepted motor will be written into
                            // that new entry.
                            nNumberMotors++;

                            ResultSelectionData newResult = new ResultSelectionData(pThisFanResult);

                            fanResults.Add(newResult);

                            // remove used pole record 
                            if (pInputs.GetMotorPower() != -1.0 && !bUsingLinkedMotors)
                                RemovePoleRecord(radwPoles, nPole);
                            // Unless motor power is unset or motors are linked, the pole count has
                            // just been removed from the set, so the blower branch will not accept
                            // a second motor with the same poles unless a -1 entry remains.
                            nErrCode = _FS_ENUMS.eFS_ERROR.ErrOk;
                        }
                    }
                }
            }
        }

        // in case none of the motors match the criteria, don't show it
        if (nNumberMotors < fanResults.Count && nNumberMotors != 0)
        {
            // Drops the spare entry appended after the last accepted motor. Starting from one
            // entry and accepting two motors gives three entries, and 2 < 3 removes the third;
            // with no accepted motor, the list is left as it arrived.
            fanResults.RemoveAt(fanResults.Count - 1);
        }

        // The working copy is disposed after the loop, once every appended entry has been built
        // from it.
        if (pThisFanResult != null)
            pThisFanResult.Dispose();

        // Clears the candidate list before returning the count.
        Motors.Clear();
        return nNumberMotors;
    }

    /// <summary>
    /// Calculates the ATEX power correction for a given operating frequency.
    /// </summary>
    /// <param name="operatingHz">Frequency.</param>
    /// <returns>ATEX correction factor.</returns>
    private float CalculateAtexCorrection(float operatingHz)
    {
        // Above 45 Hz the correction is a cubic in frequency; at or below 45 Hz it is a straight
        // line. For example, 50 Hz gives about 0.870 and 41.4 Hz about 0.775. At 45 Hz the line
        // gives about 0.849 while the cubic gives about 0.856, so the two pieces do not join
        // exactly.
        float correction = 1.0f;
        if (operatingHz > 45.0f)
        {
            correction = (float)(0.0000046 * Math.Pow(operatingHz, 3) - 0.0009861 * Math.Pow(operatingHz, 2) + (0.0654088 * operatingHz) - 0.5101007);
        }
        else
            correction = (float)(0.020714 * operatingHz - 0.082857);
        return correction;
    }

    /// <summary>
    /// Determins the motor code based from the motor selection parameters.
    /// 
    /// FormatID = 1 is blower
    /// FormatID = 2 is Hz
    /// FormatID = 4 is direct drive
    /// FormatID = 8 is predetermined in database
    /// </summary>
    /// <param name="pDataManager">Data manager object containing database access, and other unit conversion functions.</param>
    /// <param name="pInputs">Input parameters.</param>
    /// <param name="pFanResult">Calculated fan results.</param>
    /// <param name="currMotor">Selected motor.</param>
    /// <param name="strDBCode">Motor code from reference database.</param>
    /// <param name="newMotorCode">New motor code.</param>
    public void GenerateMotorCode(PlugDataManager pDataManager, InputSelectionData pInputs, ResultSelectionData pFanResult,
        MotorPerfItem currMotor, string strDBCode, ref string newMotorCode)
    {
        // The motor's code format decides which characters of the database code are rewritten.
        int motorFormatID = currMotor.m_MotorCodeFormat;

        string outputCode;
        outputCode = strDBCode;
        // m_Thermistor marks a device fitted on the motor, while m_TempSensorAvailable marks a
        // device that may be chosen.
        bool bMotorHasThermistor = (currMotor.m_Thermistor == (int)_FS_ENUMS.eTHERMISTOR.Thermistor);
        bool bMotorHasBimetalicThermoContact = (currMotor.m_Thermistor == (int)_FS_ENUMS.eTHERMISTOR.BiMetallicThermoContact);
        bool bThermistorAvailable = (currMotor.m_TempSensorAvailable == 2 || currMotor.m_TempSensorAvailable == 3);
        bool bThermoContactAvailable = (currMotor.m_TempSensorAvailable == 1 || currMotor.m_TempSensorAvailable == 3);

        // Positions are counted from the end of the database code, so the same rules apply to
        // codes of any length.
        int codeLength = strDBCode.Length;

        _FS_ENUMS.eTHERMISTOR nInputThermistor = pInputs.GetThermistor();

        string controlString = UtilityFunctions.TranslateControlType(pInputs.GetControl());
        // Both are fixed true, so calls from this method always use DeriveVoltageCode's one-speed,
        // direct-drive tables.
        bool isOneSpeed = true;
        bool isDirect = true;

        if (motorFormatID == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_APAL || motorFormatID == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_APAT)
        {
            // direct or one speed                
            int  thermistorPosition = codeLength - 4;
            // The thermistor character is fourth from last for MCF_APAT and third from last for
            // MCF_APAL; in a 20-character code, that is index 16 or 17.
            if(motorFormatID == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_APAL)
                thermistorPosition = codeLength - 3;

            // Order of precedence: a device fitted on the motor first, then a requested device the
            // motor can take, otherwise "0".
            if (bMotorHasThermistor)
                outputCode = outputCode.Substring(0, thermistorPosition) + "2" + outputCode.Substring(thermistorPosition + 1);
            else if (bMotorHasBimetalicThermoContact)
                outputCode = outputCode.Substring(0, thermistorPosition) + "1" + outputCode.Substring(thermistorPosition + 1);
            else if (nInputThermistor == _FS_ENUMS.eTHERMISTOR.BiMetallicThermoContact && bThermoContactAvailable)
                outputCode = outputCode.Substring(0, thermistorPosition) + "1" + outputCode.Substring(thermistorPosition + 1);
            else if (nInputThermistor == _FS_ENUMS.eTHERMISTOR.Thermistor && bThermistorAvailable)
                outputCode = outputCode.Substring(0, thermistorPosition) + "2" + outputCode.Substring(thermistorPosition + 1);
            else
                outputCode = outputCode.Substring(0, thermistorPosition) + "0" + outputCode.Substring(thermistorPosition + 1);

            // MCF_APAL then has its fifth-from-last character replaced by the first character of
            // the electrical code; an empty electrical code leaves it unchanged.
            if (motorFormatID == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_APAL)
            {
                // Blower uses electrical code...etc
                string electricalCode = "";
                DeriveVoltageCode(ref electricalCode, currMotor.m_Voltage, currMotor.m_Frequency, UtilityFunctions.ParseInteger(currMotor.m_IECCode),
                    currMotor.m_Poles, isOneSpeed, isDirect, controlString, currMotor.m_nMotorTypeID);

                if (!string.IsNullOrEmpty(electricalCode))
                    outputCode = outputCode.Substring(0, codeLength - 5) + electricalCode[0] + outputCode.Substring((codeLength - 5) + 1);
            }

        }
        else if (motorFormatID == (int)MotorPerfItem.eMP_MOTOR_CODE_FORMAT.MCF_HP_PLUG)
        {
            // Direct Drive
            if (pInputs.GetFanConstruction() != _FS_ENUMS.eFAN_CONSTRUCTION.TUBEAXIAL && pInputs.GetFanConstruction() != _FS_ENUMS.eFAN_CONSTRUCTION.VANEAXIAL &&
                pInputs.GetFanConstruction() != _FS_ENUMS.eFAN_CONSTRUCTION.TUBEAXIAL_NO_ROOF_CAP && pInputs.GetFanConstruction() != _FS_ENUMS.eFAN_CONSTRUCTION.VANEAXIAL_NO_ROOF_CAP)
            {
                
                // hack fix
                int nThermistorPos = codeLength - 3;
                // For MCF_HP_PLUG, axial constructions keep the database code. Other constructions
                // get a thermistor character third from last, which defaults to "d" but is taken
                // from the input model code's third-from-last character when that code is longer
                // than 15 characters and the character parses to 2 through 6.
                string strThermistorCode = "d";
                string userInputCode = pInputs.GetModelCode();
                if (userInputCode.Length > 15)
                {
                    string strPotentialThermistorCode = userInputCode[userInputCode.Length - 3].ToString();
                    int nPotentialThermistor = UtilityFunctions.ParseInteger(strPotentialThermistorCode);
                    if (nPotentialThermistor >= 2 && nPotentialThermistor <= 6)
                        strThermistorCode = strPotentialThermistorCode;
                }

                outputCode = outputCode.Substring(0, nThermistorPos) + strThermistorCode[0] + outputCode.Substring(nThermistorPos + 1);

                
                string electricalCode = "";
            
                // Applies the same fifth-from-last electrical-code replacement as the MCF_APAL
                // branch.
                DeriveVoltageCode(ref electricalCode, currMotor.m_Voltage, currMotor.m_Frequency, UtilityFunctions.ParseInteger(currMotor.m_IECCode),
                    currMotor.m_Poles, isOneSpeed, isDirect, controlString, currMotor.m_nMotorTypeID);

                if (!string.IsNullOrEmpty(electricalCode))
                    outputCode = outputCode.Substring(0, codeLength - 5) + electricalCode[0] + outputCode.Substring((codeLength - 5) + 1);
            }

        }
        else if (motorFormatID == 8)
        {
            // Format 8 looks the motor code up from the fan code; on success, that result replaces
            // the code entirely, otherwise the unmodified database code is returned.
            string strNewMotorCode = "";
            // Pull from Database
            string fanCode = pFanResult.GetFanCode();
            int vendorID = currMotor.m_nMotorTypeID;
            string useMotorCode = "*";
            string userInputs = "*";
            _FS_ENUMS.eCONTROL_TYPE eControlT = _FS_ENUMS.eCONTROL_TYPE.CtUseAvailable;
            if (pDataManager.LookUpMotorFromFanCode(fanCode, ref vendorID,
                eControlT, ref useMotorCode, ref userInputs, ref strNewMotorCode))
            {
                newMotorCode = strNewMotorCode;
                return;
            }

        }

        // All other formats, and a failed format 8 lookup, return outputCode.
        newMotorCode = outputCode;
    }

    /// <summary>
    /// Checks whether a particular record is still acceptable.
    /// </summary>
    /// <param name="radwAvailablePoles">Number of poles required.</param>
    /// <param name="nPoleForRecord">The number of poles this current record is set to run in.</param>
    /// <param name="bAllowMinus1">Whether to run this record.</param>
    /// <returns></returns>
    private bool ShouldRunThisRecord(HashSet<int> radwAvailablePoles, int nPoleForRecord, bool bAllowMinus1)
    {
        // Returns true if the set holds the record's pole count, or holds -1 while bAllowMinus1 is
        // set. For example, {2, 4} accepts 4 and rejects 6, {-1} accepts any pole count, and an
        // empty set accepts none.
        bool bRunThisRecord = false;
        foreach (int nPole in radwAvailablePoles)
        {
            // Run record for all poles if specified OR if only the specified pole exists
            if ((nPole == -1 && bAllowMinus1 != false) || nPole == nPoleForRecord)
            {
                bRunThisRecord = true;
            }
        }
        return bRunThisRecord;
    }

    /// <summary>
    /// Determines motor code based on some hard coded values.
    /// </summary>
    /// <param name="code">Motor code.</param>
    /// <param name="voltage">Operating voltage.</param>
    /// <param name="iecSize">Shaft motor size.</param>
    /// <param name="poleNumber">Number of poles. Used to indicate number of speed rotations per minute, where the number is 2 * 60 / RPM.</param>
    /// <param name="isOneSpeed">Whether the motor is a single speed (single RPM) motor.</param>
    /// <param name="isDirect">Whether the fan is est up for direct drive.</param>
    /// <returns></returns>
    private bool SetCodeFor60HzMotor(ref string code, int voltage, int iecSize, int poleNumber, bool isOneSpeed, bool isDirect)
    {
        // means it's not a cad fan...
        if (!isOneSpeed && !isDirect)
            return false;

        // Only 440 V has codes here; any other voltage returns false and leaves code unchanged.
        // One-speed motors get "6" below size 101, "7" above 111 with fewer than 7 poles, "6" with
        // 8 poles below 133 and "7" with 8 poles above 159. So size 132 gives "7" with 4 poles and
        // "6" with 8 poles, while size 105 with 2 poles matches nothing.
        bool doesMotorExist = true;

        if (isOneSpeed)
        {
            if (voltage == 440)
            {
                if (iecSize < 101)
                {
                    code = "6";
                }
                else if (iecSize > 111 && poleNumber < 7)
                {
                    code = "7";
                }
                else if ((iecSize < 133 && poleNumber == 8))
                {
                    code = "6";
                }
                else if ((iecSize > 159 && poleNumber == 8))
                {
                    code = "7";
                }
                else
                    doesMotorExist = false;
            }
            else
                doesMotorExist = false;
        }
        else if (voltage == 440)
        {
            // Multi-speed direct motors at 440 V always get "7".
            code = "7";
        }
        else
            doesMotorExist = false;

        return doesMotorExist;
    }

    /// <summary>
    /// Formats the electrical section of the motor code.
    /// </summary>
    /// <param name="code">Output string.</param>
    /// <param name="voltage">Operating voltage.</param>
    /// <param name="frequency">Operating frequency.</param>
    /// <param name="iecSize">Shaft motor size.</param>
    /// <param name="poleNumber">Number of poles. Used to indicate number of speed rotations per minute, where the number is 2 * 60 / RPM.</param>
    /// <param name="isOneSpeed">Whether the motor is a single speed (single RPM) motor.</param>
    /// <param name="isDirect">Whether the fan is est up for direct drive.</param>
    /// <param name="strControlString">Motor control type, such as PAM, Direct, or VFD.</param>
    /// <param name="nMotorTypeID">ID Type of the Motor; this will be replaced soon with a lookup value table.
    /// 171, 172, 181, 182 correspond to ATB motors.
    /// </param>
    private void DeriveVoltageCode(ref string code, int voltage, int frequency, int iecSize, int poleNumber, bool isOneSpeed,
        bool isDirect, string strControlString, int nMotorTypeID)
    {
        // Motor type IDs 171 and 181 use this voltage table: 220, 230 and 380 V give "1" below
        // size 101 and "2" otherwise, 440 V gives "6" or "7", and other voltages leave code as
        // passed in.
        if (nMotorTypeID == 171 || nMotorTypeID == 181)
        {
            switch (voltage)
            {
                case 220:
                    code = iecSize < 101 ? "1" : "2";
                    break;
                case 230:
                    code = iecSize < 101 ? "1" : "2";
                    break;
                case 380:
                    code = iecSize < 101 ? "1" : "2";
                    break;
                case 440:
                    code = iecSize < 101 ? "6" : "7";
                    break;
            }
        }
        else
        {
            // One-speed motors at 50 Hz use the direct or non-direct tables; every other frequency
            // goes to SetCodeFor60HzMotor.
            if (isOneSpeed)
            {
                if (frequency == 50)
                {
                    if (isDirect)
                    {
                        // A voltage missing from a table leaves code unchanged, and an empty code
                        // is skipped by the callers.
                        switch (voltage)
                        {
                            case 230:
                                code = "1";
                                break;
                            case 400:
                                code = iecSize < 101 ? "1" : "2";
                                break;
                            case 415:
                                code = "4";
                                break;
                            case 440:
                                code = "7";
                                break;
                            case 500:
                                code = "5";
                                break;
                        }
                    }
                    else
                    {
                        switch (voltage)
                        {
                            case 400:
                                code = "2";
                                break;
                            case 440:
                                code = "2";
                                break;
                            case 500:
                                code = "5";
                                break;
                        }
                    }
                }
                else
                {
                    SetCodeFor60HzMotor(ref code, voltage, iecSize, poleNumber, isOneSpeed, isDirect);
                }
            }
            else
            {
                // Multi-speed motors at 50 Hz use only a direct table: at 400 V, sizes from 101 to
                // 111 get no code, and 230 V gives "X" from size 250 up. Non-direct multi-speed
                // motors at 50 Hz get no code.
                if (frequency == 50)
                {
                    if (isDirect)
                    {
                        switch (voltage)
                        {
                            case 230:
                                code = iecSize < 250 ? "1" : "X";
                                break;
                            case 400:
                                if (iecSize < 101)
                                {
                                    code = "4";
                                }
                                else if (iecSize > 111)
                                {
                                    code = "2";
                                }
                                break;
                            case 415:
                                code = "4";
                                break;
                            case 500:
                                code = "5";
                                break;
                        }
                    }
                }
                else
                {
                    SetCodeFor60HzMotor(ref code, voltage, iecSize, poleNumber, isOneSpeed, isDirect);
                }
            }
        }

    }

    /// <summary>
    /// Removes the motor 
    /// </summary>
    /// <param name="radwAvailablePoles"></param>
    /// <param name="nPolesFromDB"></param>
    private void RemovePoleRecord(HashSet<int> radwAvailablePoles, int nPolesFromDB)
    {
        // Removing an absent pole count does nothing; a -1 entry is removed only when nPolesFromDB
        // is -1.
        if (radwAvailablePoles.Contains(nPolesFromDB))
            radwAvailablePoles.Remove(nPolesFromDB);
    }
}
