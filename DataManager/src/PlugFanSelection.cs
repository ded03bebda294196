/*
 * Selects plug fans for a requested airflow and pressure, and fills one result for each fan, fan
 * quantity and motor solution. SelectFans resolves the customer from the password, may derive
 * inputs from a model code, validates the inputs in CheckInputs and fetches candidate fans; it
 * then calls CalculateSingleFan for each fan that ShouldRunThisFan accepts (for fan walls, once
 * per quantity with the best arrangement), and finally SetOptimalFans flags the preferred results.
 * CalculateSingleFan chains CalculateFanPerformance, CalculateSoundPerformance, motor selection,
 * mains power, SFP, code generation, weights, FMEG and temperature limits. SetDataManager must be
 * called before anything else. ShouldRunThisFan must accept a fan before that fan's code is
 * generated, because GenerateFanCode reads m_strFanSize. GetValidFanMotorCombinations sweeps input
 * combinations through the same steps and writes the unique fan and motor pairs to a CSV file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using DataManager;
using System.Diagnostics;
using Newtonsoft.Json;
using TalveNia;

/// <summary>
/// Each selection call overwrites the fields below (customer, fan size text, data version), so all
/// calls made on one instance share them and read whatever the last call left.
/// </summary>
public class PlugFanSelection 
{
    /// <summary>
    /// Source of every database lookup in this class. It is null until SetDataManager runs, so any
    /// selection, validation or code-generation method called before that fails on its first
    /// lookup.
    /// </summary>
    PlugDataManager m_pDataManager;
    /// <summary>
    /// One motor selector is reused for every fan and every call. DoSelectMotor receives the result
    /// list by reference and returns how many motor solutions it placed there.
    /// </summary>
    MotorSelection m_motorSelect = new MotorSelection();
    /// <summary>
    /// Reused for every solution. DoEnergyCalculation returns the control and motor efficiencies by
    /// reference, and those values feed the mains power step in CalculateSingleFan.
    /// </summary>
    CEnergyCalcs  m_energyCalcs = new CEnergyCalcs();
    /// <summary>
    /// Shared routines for the operating point solution and for the sound arrays (SPLINF, YHAT1,
    /// DensityCorrections). CalculateFanPerformance also makes a local instance, which it uses only
    /// for the impeller speed correction.
    /// </summary>
    SharedFunctions.CalculationRoutines m_calcRoutines = new SharedFunctions.CalculationRoutines();
    /// <summary>
    /// Filled by the password lookup in SelectFans and GetMotorTypes. SelectFans clears it first,
    /// so it stays empty when the lookup sets nothing, and that empty value is what produces
    /// ErrInvalidPassword.
    /// </summary>
    string m_strCustomerCode;
    /// <summary>
    /// Customer ID from the same password lookup. It scopes the fan list, motor list, temperature
    /// limits and motor selection, and a value of 999 switches on a flag in DoEnergyCalculation.
    /// </summary>
    int m_nCustomerID;
    /// <summary>
    /// Three-digit size text written only by ShouldRunThisFan when it accepts a fan.
    /// GenerateFanCode and GetAtexFanCode insert it into built codes, so it always holds the size
    /// of the last accepted fan.
    /// </summary>
    string m_strFanSize;
    /// <summary>
    /// Assembly version plus data version, set at the start of SelectFans and stamped on every
    /// result, including failed ones.
    /// </summary>
    string m_strDataVersion;

    /// <summary>
    /// Tells ApplySoundCorrectionFactors whether to add the AHU octave corrections (sound points 11
    /// to 15). Only the difference between ScNoCorrection and any other value matters there.
    /// </summary>
    public enum SOUND_CORRECTION_TYPE : int
    {
        ScNoCorrection = 0,
        ScRalravoAhuCorrection = 1,
        ScAhuRalCorrection = 2,
    }

    /// <summary>
    /// Only the customer ID is reset here. The data manager has to be supplied separately through
    /// SetDataManager before any selection.
    /// </summary>
    public PlugFanSelection()
    {
        m_nCustomerID = 0;
    }

    /// <summary>
    /// Releases nothing. The data manager passed to SetDataManager is not touched here.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Main entry point. Results are appended to pSelectionData as they are calculated, and failed
    /// calculations stay in it as results with an error flag. The returned code is the first
    /// failing step among password, model code and input checks. If all of those pass, it is
    /// whatever the last calculated fan returned, or ErrNoFanFoundToRun when no fan passed the
    /// filters.
    /// </summary>
    public _FS_ENUMS.eFS_ERROR SelectFans(SelectionData pSelectionData)
    {
        _FS_ENUMS.eFS_ERROR eReturn = _FS_ENUMS.eFS_ERROR.ErrOk;
        // GetVersionString gives only major.minor. For example, "3.2" and a data version "D17"
        // become "3.2 - D17".
        m_strDataVersion = GetVersionString() + " - " + m_pDataManager.GetVersionData();
        InputSelectionData pInputData = pSelectionData.GetInputData();
        int nLocalFanID = -1;
        string strPassword = "";
        // Cleared before the lookup. If the password matches no customer and nothing is written
        // back, the empty code is caught below as ErrInvalidPassword.
        this.m_strCustomerCode = "";
        string strCountryCode = "";
        this.m_pDataManager.GetCustomerCodeAndIDFromPassword(pInputData.GetPassword(), ref m_nCustomerID, ref m_strCustomerCode, ref strPassword, ref strCountryCode);
        // Fan IDs this customer may use. The list scopes both the model code lookup and the
        // candidate fan fetch.
        List<long> dwCustomerFanIDs = new List<long>(); 
        m_pDataManager.GetFansForCustomer(m_nCustomerID, dwCustomerFanIDs);

        // A model code longer than three characters overwrites the construction, control, motor
        // manufacturer and fan ID inputs before validation. The boolean picks the alternative ID
        // bases in GetFanIDFromModelCode. A model code error is kept only if the password check
        // passes, and it skips CheckInputs.
        if (pInputData.GetModelCode().Length > 3)
        {
            eReturn = this.SetInputsBasedOnModelCode(pSelectionData, dwCustomerFanIDs, m_strCustomerCode == "JONKOPING2");
        }

        // The password check comes last among the preliminary checks, so an invalid password
        // replaces any model code error.
        if (String.IsNullOrEmpty(this.m_strCustomerCode))
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrInvalidPassword;
        }
        else if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
        {
            // CheckInputs may also write a calculated air density into the inputs, which the
            // performance calculation later reads through GetAdr.
            eReturn = CheckInputs(pInputData);
        }
        bool bFanFound = false;
        // Set either by the caller or by SetInputsBasedOnModelCode. The data manager uses it to
        // narrow the candidate fans.
        nLocalFanID = pInputData.GetUserSpecFanID();
        // A RAL or RLT connection is the condition for copying arrangement codes onto results
        // further down. Whether fans are looped per quantity is decided separately, by
        // FanWallUtility.IsSelectingFanWall.
        bool bFanWallConnection = _FS_ENUMS.eCONNECTION_METHOD.CmRal == pInputData.GetConnectionMethod() || _FS_ENUMS.eCONNECTION_METHOD.CmRlt == pInputData.GetConnectionMethod();

        FanWallUtility fanWallUtil = new FanWallUtility();
        bool selectingFanWall = fanWallUtil.IsSelectingFanWall(pInputData);

        // Nothing is calculated when any earlier check failed. SetOptimalFans still runs at the
        // end.
        if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
        {
            List<FanPerfItem> pFanPerfData = new List<FanPerfItem>();
            bool bUsingLinkedMotors = false;

            // This call fills pFanPerfData and may switch bUsingLinkedMotors on. A false return
            // leaves bFanFound false, so the method reports ErrNoFanFoundToRun.
            if (this.m_pDataManager.GetDataForFanSelection(pSelectionData, dwCustomerFanIDs, pFanPerfData, m_nCustomerID, nLocalFanID, ref bUsingLinkedMotors))
            {
                if (selectingFanWall)
                {
                    // The quantity range is inclusive. For example, minimum 2 and maximum 4 try 2,
                    // 3 and 4 fans; a minimum above the maximum tries none.
                    int minFanQty = fanWallUtil.GetMinFanQty(pSelectionData);
                    int maxFanQty = fanWallUtil.GetMaxFanQty(m_pDataManager, pSelectionData);
                    for (int numFans = minFanQty; numFans <= maxFanQty; numFans++)
                    {
                        List<PlugFanWallArrangementItem> arrangements = new List<PlugFanWallArrangementItem>();
                        // Quantities with no stored arrangement are skipped entirely.
                        if (m_pDataManager.GetArrangementsForFanQuantity(numFans, ref arrangements))
                        {
                            foreach (FanPerfItem pThisFanData in pFanPerfData)
                            {
                                // Rejects fans of another construction or outside the size range.
                                // As a side effect it stores the size text that the code
                                // generation below needs.
                                if (ShouldRunThisFan(pSelectionData, pThisFanData))
                                {
                                    // Picks one arrangement per fan and quantity. If there is
                                    // none, or the utility declines the fan for this quantity, no
                                    // result is created for it.
                                    PlugFanWallArrangementItem bestArrangement = fanWallUtil.GetBestFanWallArrangement(ref arrangements, m_pDataManager, pThisFanData, pSelectionData);
                                    if (bestArrangement != null && fanWallUtil.ShouldCalculateThisFan(m_pDataManager, pSelectionData, pThisFanData, numFans))
                                    {
                                        // The result is added to the selection before it is
                                        // calculated, so a failing fan still leaves a result
                                        // carrying its error.
                                        ResultSelectionData pFanResult = pSelectionData.CreateNewResult();
                                        eReturn = this.CalculateSingleFan(pSelectionData, pThisFanData, pFanResult, bUsingLinkedMotors, bestArrangement);
                                        // The single best arrangement is wrapped in a one-element
                                        // list. ApplyArrangementCodesToResults then stamps its
                                        // code on every result that has the same quantity and fan
                                        // ID, including the extra motor solutions just added.
                                        if (bFanWallConnection)
                                        {
                                            List<PlugFanWallArrangementItem> bestArrangements = new List<PlugFanWallArrangementItem>();
                                            bestArrangements.Insert(0, bestArrangement);
                                            this.ApplyArrangementCodesToResults(pSelectionData, ref bestArrangements, numFans, pThisFanData.m_nSize, pThisFanData.m_FanID);
                                        }
                                        // Set even when the calculation failed. "Found" means that
                                        // at least one fan passed the filters, not that one
                                        // succeeded.
                                        bFanFound = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without a fan wall every candidate is run once, with no arrangement, so
                    // CalculateSingleFan works with a quantity of 1.
                    foreach (FanPerfItem pThisFanData in pFanPerfData)
                    {
                        if (ShouldRunThisFan(pSelectionData, pThisFanData))
                        {
                            ResultSelectionData pFanResult = pSelectionData.CreateNewResult();
                            eReturn = this.CalculateSingleFan(pSelectionData, pThisFanData, pFanResult, bUsingLinkedMotors, null);
                            bFanFound = true;
                        }
                    }
                }
            }
            if (!bFanFound)
            {
                eReturn = _FS_ENUMS.eFS_ERROR.ErrNoFanFoundToRun;
            }
        }

        // Runs on every path. Only results whose success flag is ErrOk take part in picking
        // optimal solutions.
        this.SetOptimalFans(pSelectionData);

        return eReturn;
    }

    /// <summary>
    /// Fills pFanResult, and for each further motor solution one more result, for a single fan at
    /// the current duty. A fan ID of 0 returns ErrOk without touching the result.
    /// TestFanMotorComboWillSelect calls this repeatedly with changing airflow and pressure.
    /// </summary>
    public _FS_ENUMS.eFS_ERROR CalculateSingleFan(SelectionData pSelectionData, FanPerfItem pThisFanData, ResultSelectionData pFanResult, bool bUsingLinkedMotors, PlugFanWallArrangementItem pArrangement = null)
    {
        _FS_ENUMS.eFS_ERROR eReturn = _FS_ENUMS.eFS_ERROR.ErrOk;
        int lFanID = pThisFanData.m_FanID;
        InputSelectionData pInputData = pSelectionData.GetInputData();
        List<FanCurveDataItem> vFanCurveData = new List<FanCurveDataItem>();
        // One fan unless an arrangement is given. The quantity then scales the curve request, the
        // impeller area, the power windows and the weights.
        int numFans = 1;

        if (pArrangement != null)
        {
            numFans = pArrangement.m_NumberOfFans;
        }

        _FS_ENUMS.eFAN_CONSTRUCTION fanConstruction = pInputData.GetFanConstruction();
        SharedFunctions.FunctionTimer ftCalcSingleFan = new SharedFunctions.FunctionTimer("Calculate Single Fan");
        if (lFanID != 0)
        {
            // Curve data is requested for numFans fans. An ErrOk return with no points becomes
            // ErrNoDataFoundForFan.
            eReturn = this.m_pDataManager.GetFanCurveData(vFanCurveData, lFanID, numFans);

            if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
            {
                if (vFanCurveData.Count > 0)
                {
                    List<SoundCorrectionFactorsItem> vSoundData = new List<SoundCorrectionFactorsItem>();
                   
                    // The return value is not checked. With an empty list the sound corrections
                    // find no rows and the octave arrays keep their starting values.
                    this.m_pDataManager.GetSoundData(vSoundData, lFanID);
                    if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
                    {
                        // A first fan code is set before the performance calculation, from the
                        // result's current IEC size and fan ID. It is replaced later, once motor
                        // selection has filled the result.
                        pFanResult.SetFanCode(GenerateFanCode(pInputData, pFanResult, pThisFanData));
                        pFanResult.SetFanSizeID(pThisFanData.m_nSize);
                        // CalculateFanPerformance sets the success flag itself; setting it again
                        // here keeps the flag equal to the returned code.
                        eReturn = this.CalculateFanPerformance(pSelectionData, pFanResult, pThisFanData, vFanCurveData, vSoundData, numFans, pArrangement);
                        pFanResult.SetSuccessFlag(eReturn);

                        // The hub check runs after the performance calculation. Its error bypasses
                        // everything below, and the closing else branch writes it onto the result.
                        if (!this.IsHubSelectionValidForFan(pThisFanData, pInputData))
                        {
                            eReturn = _FS_ENUMS.eFS_ERROR.ErrTaperHubUnavailableForFan;
                        }
                        if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
                        {
                            if (pFanResult.GetSuccessFlag() == _FS_ENUMS.eFS_ERROR.ErrOk)
                            {
                                // Sound runs before motor selection and only on pFanResult. Extra
                                // motor solutions therefore take their sound data from whatever
                                // DoSelectMotor copies into them.
                                this.CalculateSoundPerformance(lFanID, pSelectionData, pFanResult, vSoundData, vFanCurveData, numFans);
                                List<ResultSelectionData> pMotorSolutionSet = new List<ResultSelectionData>();
                                pMotorSolutionSet.Add(pFanResult);
                                float fMaxFanPowerReturn = 0.0f;
                                // Only these two constructions pass a maximum power, the highest
                                // power point on the curve; every other construction passes 0.
                                if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_BLADE_EVO || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.VAV_EVOLUTION)
                                {
                                    fMaxFanPowerReturn = this.GetMaxPowerFromFanCurveData(vFanCurveData);
                                }
                                
                                // The list starts with pFanResult. DoSelectMotor may add further
                                // solutions and returns their count, and it sets eReturn by
                                // reference when no motor fits.
                                int nSolutions = this.m_motorSelect.DoSelectMotor(this.m_pDataManager, pSelectionData, pThisFanData, ref pMotorSolutionSet, _FS_ENUMS.eFAN_FAMILY.FAN_ALL, this.m_nCustomerID, ref eReturn, false, bUsingLinkedMotors, fMaxFanPowerReturn, numFans);

                                // With no motor, the result keeps the calculated fan performance
                                // but carries the motor selection error as its message and flag.
                                if (nSolutions == 0)
                                {
                                    pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
                                    pFanResult.SetSuccessFlag(eReturn);
                                    pFanResult.SetFanQuantity(numFans);
                                }
                                else
                                {
                                    SharedFunctions.FunctionTimer ftProcessSolutions = new SharedFunctions.FunctionTimer("Process solutions - partload/energy etc");

                                    // Index 0 is pFanResult, which is already in the selection, so
                                    // only solutions 1 and up are added. Every later step in this
                                    // loop works on the current solution.
                                    for (int i = 0; i < nSolutions; i++)
                                    {
                                        pFanResult = pMotorSolutionSet[i];
                                        if (i > 0)
                                        {
                                            pSelectionData.AddResult(pFanResult);
                                        }
                                        pFanResult.SetFanQuantity(numFans);

                                        // Part-load limit for the fan family. A model code longer
                                        // than ten characters sets it to 0, so every load fraction
                                        // passes the check further down.
                                        float fMinPowerForEnergyCalculations = this.m_pDataManager.GetSFPPartLoadLimitForFanFamily(pInputData.GetFanConstruction());
                                        if (pInputData.GetModelCode().Length > 10)
                                        {
                                            fMinPowerForEnergyCalculations = 0.0f;
                                        }

                                        int customerID = 0;
                                        string customerCode = "";
                                        string customerPassword = "";
                                        string customerCountry = "";

                                        // The password is looked up again only to get the customer
                                        // country for the energy calculation. The local variables
                                        // leave the class fields unchanged.
                                        this.m_pDataManager.GetCustomerCodeAndIDFromPassword(pInputData.GetPassword(), ref customerID, ref customerCode, ref customerPassword, ref customerCountry);

                                        float controlEffyForPowerCalc = 0f;
                                        float motorEffyForPowerCalc = 0f;
                                        float fFanShaftPower = (float)pFanResult.GetFanShaftPower();
                                        float fPowerFromMainsReturn = 0;
                                        float dFanEfficiency = 0;

                                        // Fills the control and motor efficiencies by reference.
                                        // The motor efficiency is then used in the mains power
                                        // calculation of the else branch below.
                                        m_energyCalcs.DoEnergyCalculation(pSelectionData, pFanResult, this.m_nCustomerID == 999, fMinPowerForEnergyCalculations, customerCountry, ref controlEffyForPowerCalc, ref motorEffyForPowerCalc);
                                        
                                        MotorPerfItem selectedMotor = pFanResult.GetSelectedMotor();

                                        ECoEffsItem pItem = new ECoEffsItem();

                                        // Voltage power coefficients are looked up by fan ID and
                                        // by the selected motor's frequency, power and poles. A
                                        // found set selects the polynomial path below.
                                        bool bGotCoEffs = this.m_pDataManager.GetPowerVoltageCoEffs(pThisFanData.m_FanID, pFanResult.GetSelectedMotor().m_Frequency, pFanResult.GetSelectedMotor().m_Power1, pFanResult.GetSelectedMotor().m_Poles, ref pItem);

                                        // The non-short-circuit | means the coefficient lookup
                                        // above has always run. Combined fan-motor constructions
                                        // take the polynomial path even when no coefficients were
                                        // found, and then use pItem as it was created.
                                        if (this.m_pDataManager.IsCombinedFanMotorPerf(pInputData.GetFanConstruction()) | bGotCoEffs)
                                        {
                                            // The reference speed is the fan's maximum RPM. For
                                            // ECI and FcHorzEc with a selected motor, it is the
                                            // motor's RPM1 instead, and the power is also divided
                                            // by the motor's full-load efficiency.
                                            int nReferenceRPM = (int)pThisFanData.m_MaximumRPM;
                                            double dMotorEfficiency = 1.0;
                                            if (pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECI || pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorzEc)
                                            {
                                                if (pFanResult.GetSelectedMotor() != null)
                                                {
                                                    dMotorEfficiency = pFanResult.GetSelectedMotor().m_Efficiency4_4 / 100.0;
                                                    nReferenceRPM = (int)pFanResult.GetSelectedMotor().m_RPM1;
                                                }
                                            }
                                            // Example: fan 1200 rpm against a reference of 1500
                                            // gives a ratio of 0.8. The factor is A·0.8^5 +
                                            // B·0.8^4 + C·0.8^3 + D·0.8^2 + E·0.8 + F. With shaft
                                            // power 2.0, factor 1.1 and efficiency 0.9, mains
                                            // power is 2.0·1.1/0.9 ≈ 2.44.
                                            double speedRatio = pFanResult.GetFanRPM() / nReferenceRPM;
                                            double mainsPowerFactor = pItem.m_fPowerCoeffA * Math.Pow(speedRatio, 5) +
                                                pItem.m_fPowerCoeffB * Math.Pow(speedRatio, 4) +
                                                pItem.m_fPowerCoeffC * Math.Pow(speedRatio, 3) +
                                                pItem.m_fPowerCoeffD * Math.Pow(speedRatio, 2) +
                                                pItem.m_fPowerCoeffE * speedRatio +
                                                pItem.m_fPowerCoeffF;
                                            double mainsPower = pFanResult.GetFanShaftPower() * mainsPowerFactor / dMotorEfficiency;
                                            // Pressure times airflow over ten over mains power.
                                            // For example, 500 × 2.0 / 10 / 1.25 = 80.
                                            double fanMotorStaticEfficiency = pFanResult.GetTotalStaticPressure() * pInputData.GetAirflow() / 10.0 / mainsPower;
                                            pFanResult.SetMaxImpellerPwr(pThisFanData.m_MaximumKW);
                                            pFanResult.SetPowerFromMains1(mainsPower);
                                            pFanResult.SetFanMotorStaticEfficiency(fanMotorStaticEfficiency);
                                            pFanResult.SetFanMotorTotalEfficiency(0.0);
                                        }
                                        else
                                        {
                                            // Load fraction per fan. For example, 6.0 shaft power
                                            // over 3 fans against a motor m_Power1 of 2.5 gives
                                            // 6.0/2.5/3 = 0.8.
                                            float fLoadFraction = fFanShaftPower / selectedMotor.m_Power1 / numFans;
                                        
                                            string strPowerType = selectedMotor.m_Poles.ToString();
                                            float[] fPowerFromMainsCoeffs = new float[9];
                                            // CALC_NEW is used unless the construction is one of
                                            // the five listed below. Those switch to one of two
                                            // model types split at a speed-weighted fraction of
                                            // 0.042.
                                            string strModelType = "CALC_NEW";
                                            bool bCurve1 = true;

                                            float fPowerFraction = fLoadFraction;

                                            if ((pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz) || (pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN) || (pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR) || (pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECI) || (pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_EVO))
                                            {
                                                // Example: fan 1200 rpm, motor RPM1 1500, load 0.8
                                                // gives 0.8 × 0.8 = 0.64. That is at least 0.042, so
                                                // GM_GTE042 is chosen and 0.64 replaces the plain
                                                // load fraction.
                                                double dPowerFractionOfRPM = pFanResult.GetFanRPM() / selectedMotor.m_RPM1 * fLoadFraction;
                                                if (dPowerFractionOfRPM >= 0.042)
                                                {
                                                    strModelType = "GM_GTE042";
                                                }
                                                else
                                                {
                                                    strModelType = "GM_LT042";
                                                }
                                                fPowerFraction = (float)dPowerFractionOfRPM;
                                            }                                         

                                            // Fills the nine-element array for the motor power,
                                            // pole count and model type. Those coefficients drive
                                            // the mains power formula in the next call.
                                            this.m_pDataManager.GetPowerFromMainsCoeffs(selectedMotor.m_Power1, strPowerType, strModelType, bCurve1, fPowerFromMainsCoeffs);

                                            // Returns mains power and fan efficiency by reference.
                                            // The control type and motor efficiency come from the
                                            // energy calculation above.
                                            m_energyCalcs.CalculatePowerFromMainsQuavevel2011(pInputData.GetControl(), motorEffyForPowerCalc, selectedMotor.m_Efficiency4_4, fFanShaftPower, fPowerFraction, fPowerFromMainsCoeffs, ref fPowerFromMainsReturn, ref dFanEfficiency);

                                            // Mains power is stored only at or above the part-load
                                            // limit, or when linked motors are in use. Otherwise
                                            // the result keeps the value it already held.
                                            if (fLoadFraction >= fMinPowerForEnergyCalculations | bUsingLinkedMotors)
                                            {
                                                pFanResult.SetPowerFromMains1(fPowerFromMainsReturn);
                                            }

                                            // Uses the newly computed mains power whether or not
                                            // it was stored, so the efficiency is set even below
                                            // the part-load limit.
                                            double dTotalEfficiency = pFanResult.GetTotalStaticPressure() * pInputData.GetAirflow() / 10.0 / fPowerFromMainsReturn;
                                            pFanResult.SetFanMotorStaticEfficiency(dTotalEfficiency);
                                        }

                                        // Runs after the mains power steps, on the same result.
                                        m_energyCalcs.DoSFPCalculation(pSelectionData, pFanResult);

                                        FanMotorLinkDataItem linkedFanData = null;
                                        if (bUsingLinkedMotors)
                                        {
                                            linkedFanData = new FanMotorLinkDataItem();
                                            // FcHorz and EVOLUTION_FAN build their code from the
                                            // fan's own code, and the combined code is that code
                                            // plus the motor code. Other linked constructions take
                                            // the combined code from the link table.
                                            if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN)
                                            {
                                                string strLinkedFanCode = GenerateFanCode(pInputData, pFanResult, pThisFanData, pThisFanData.m_strFanCode);
                                                // The lookup result is not checked. linkedFanData
                                                // stays as created when no link is found, and the
                                                // FMEG block below reads it.
                                                this.m_pDataManager.GetLinkedFanData(pThisFanData.m_strFanCode, pFanResult.GetMotorCode(), linkedFanData);
                                                pFanResult.SetCombinedFanMotorCode(strLinkedFanCode + pFanResult.GetMotorCode());
                                                pFanResult.SetFanCode(strLinkedFanCode);
                                            }
                                            else
                                            {
                                                // The link is looked up first by the motor's
                                                // database code and, failing that, by its motor
                                                // code.
                                                if (!this.m_pDataManager.GetLinkedFanData(pThisFanData.m_strFanCode, pFanResult.GetMotorDBCode(), linkedFanData))
                                                {
                                                    this.m_pDataManager.GetLinkedFanData(pThisFanData.m_strFanCode, pFanResult.GetMotorCode(), linkedFanData);
                                                }
                                                // The combined fan-motor code from the link table
                                                // becomes the base code. For these constructions the
                                                // fan code and the combined code are the same
                                                // string.
                                                string strLinkedFanCode = GenerateFanCode(pInputData, pFanResult, pThisFanData, linkedFanData.m_strFanMotorCode);
                                                pFanResult.SetCombinedFanMotorCode(strLinkedFanCode);
                                                pFanResult.SetFanCode(strLinkedFanCode);
                                            }
                                        }
                                        else
                                        {
                                            // Without linked motors, the combined code is simply
                                            // the fan code followed by the motor code.
                                            pFanResult.SetFanCode(GenerateFanCode(pInputData, pFanResult, pThisFanData, ""));
                                            pFanResult.SetCombinedFanMotorCode(pFanResult.GetFanCode() + pFanResult.GetMotorCode());
                                        }

                                        // Only Atex FcHorz fans get a hub code; every other case
                                        // gets an empty string.
                                        pFanResult.SetHubCode(GenerateHubCode(pInputData, pFanResult));

                                        // The weight code is built from the fan code and combined
                                        // code set just above, so it must come after them.
                                        string fanWeightCode = GenerateFanWeightCode(pInputData, pFanResult);

                                        // Weight per fan, looked up by weight code and motor shaft
                                        // height, times the number of fans.
                                        pFanResult.SetFanWeights(this.m_pDataManager.GetWeightForFan(fanWeightCode, pFanResult.GetSelectedMotor().m_ShaftHeight) * numFans);

                                        pFanResult.SetWidth(0);
                                        pFanResult.SetHeight(0);
                                        pFanResult.SetLength(0);
                                       
                                        pFanResult.SetDataVersion(this.m_strDataVersion);
                                        // For combined fan-motor constructions, shaft power and
                                        // IEC limits are zeroed. This happens after the energy,
                                        // SFP and weight steps above have already used them.
                                        if (this.m_pDataManager.IsCombinedFanMotorPerf(pInputData.GetFanConstruction()))
                                        {
                                            pFanResult.SetFanShaftPower(0.0);
                                            pFanResult.SetFanMinIEC(0.0);
                                            pFanResult.SetFanMaxIEC(0.0);
                                        }
                                                                               
                                        // The empty test standard is passed for both standard
                                        // arguments of the FMEG lookup.
                                        string strTestStandard = "";
                                        // Smoke is the impeller category for every environment
                                        // other than Normal and Atex.
                                        string strImpeller = "Smoke";

                                        if (pInputData.GetEnvironment() == _FS_ENUMS.eENVIRONMENT.EnvNormal)
                                        {
                                            strImpeller = "Normal";
                                        }
                                        else if (pInputData.GetEnvironment() == _FS_ENUMS.eENVIRONMENT.EnvAtex)
                                        {
                                            strImpeller = "Atex";
                                        }

                                        string strProductGroup = "GP";
                                        int nFmegValue = 0;
                                        string currentInstallationCategory = "";
                                        string currentPressureType = "";
                                        int nNextFmeg = 0;

                                        // A positive minimum FMEG means the fan falls under the
                                        // FMEG rules. With linked motors the values come from the
                                        // link table; otherwise they are calculated. A zero or
                                        // negative minimum clears all FMEG fields.
                                        nFmegValue = this.m_pDataManager.GetMinFMEGValue(strProductGroup, strImpeller, pThisFanData.m_strImpeller, strTestStandard, strTestStandard, ref currentInstallationCategory, ref currentPressureType, ref nNextFmeg);
                                        if (nFmegValue > 0)
                                        {
                                            pFanResult.SetFMEGMinNextValue(nNextFmeg);
                                            pFanResult.SetFMEGMinCurrValue(nFmegValue);
                                            if (bUsingLinkedMotors && linkedFanData != null)
                                            {
                                                pFanResult.SetFMEGValue(linkedFanData.m_nFMEG);
                                                pFanResult.SetInstallationCategory(linkedFanData.m_strInstallationCategory);
                                                string pressureType = "static";
                                                // An efficiency category of 2 means total pressure;
                                                // any other value means static.
                                                if (linkedFanData.m_nEfficiencyCategory == 2)
                                                {
                                                    pressureType = "total";
                                                }
                                                pFanResult.SetFMEGPressureType(pressureType);
                                                // A VSD value of 2 is reported as "No", and every
                                                // other value as "Yes".
                                                if (linkedFanData.m_nVSD == 2)
                                                {
                                                    pFanResult.SetVSDFlag("No");
                                                }
                                                else
                                                {
                                                    pFanResult.SetVSDFlag("Yes");
                                                }
                                                pFanResult.SetPeakAirflowForFMEGcalc(linkedFanData.m_fAirflow);
                                                pFanResult.SetPeakMainsPowerForFMEGcalc(linkedFanData.m_fPower);
                                                pFanResult.SetPeakNetaForFMEGcalc(linkedFanData.m_fMaxNeta);
                                                pFanResult.SetPeakPressureForFMEGcalc(linkedFanData.m_fPressure);
                                                pFanResult.SetPeakRPMForFMEGcalc(linkedFanData.m_nRPM);
                                                // Peak SFP is power over airflow, set only for a
                                                // positive airflow. For example, 3.0 over 2.5 gives
                                                // 1.2.
                                                if (linkedFanData.m_fAirflow > 0f)
                                                {
                                                    pFanResult.SetPeakSFPForFMEGcalc(linkedFanData.m_fPower / linkedFanData.m_fAirflow);
                                                }
                                                // linkedFanData cannot be null inside this
                                                // branch, so it is always disposed here.
                                                if (linkedFanData != null)
                                                {
                                                    linkedFanData.Dispose();
                                                }
                                            }
                                            else
                                            {
                                                // With updateSelectedMotor false, the calculation
                                                // does not change the motor chosen for this result.
                                                CFMEGCalculation fmegCalc = new CFMEGCalculation();
                                                bool updateSelectedMotor = false;
                                                int nCalcdFmegValue = fmegCalc.CalculateFMEGForSelection(this, pInputData, pFanResult, pThisFanData, vFanCurveData, updateSelectedMotor);
                                                pFanResult.SetFMEGValue(nCalcdFmegValue);
                                                pFanResult.SetInstallationCategory(currentInstallationCategory);
                                                pFanResult.SetFMEGPressureType(currentPressureType);
                                                // A calculated FMEG below the current minimum adds
                                                // warning code 6 but leaves the result successful.
                                                if (nCalcdFmegValue < nFmegValue)
                                                {
                                                    pFanResult.AddWarning(6); 
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Zeroed because no FMEG minimum applies to this
                                            // impeller.
                                            pFanResult.SetFMEGValue(0);
                                            pFanResult.SetFMEGMinCurrValue(0);
                                            pFanResult.SetFMEGMinNextValue(0);
                                        }
                                                                               
                                        string strClassificationTUV = "";
                                        string strClassificationDIN = "";
                                        // Looked up by the final fan code. Codes with no
                                        // classification get whatever the lookup leaves in the two
                                        // empty strings.
                                        this.m_pDataManager.GetFanClassification(pFanResult.GetFanCode(), ref strClassificationTUV, ref strClassificationDIN);
                                        pFanResult.SetTUVClassification(strClassificationTUV);
                                        pFanResult.SetDINClassification(strClassificationDIN);
                                        
                                        int nFanTempMax = 0;
                                        int nFanTempMin = 0;
                                        string strFanTempLabel = "";
                                         
                                        MotorPerfItem pMotorPerfItem = pFanResult.GetSelectedMotor();

                                        string strFluidCategory = "";

                                        // Temperature limits depend on customer, construction,
                                        // environment, motor type and control type. No fluid
                                        // category is given.
                                        this.m_pDataManager.GetFanTemperatureLimits(this.m_nCustomerID, pThisFanData.m_FanConstruction, pInputData.GetEnvironment(), pMotorPerfItem.m_nMotorTypeID, SharedFunctions.UtilityFunctions.TranslateControlType(pInputData.GetControl()), strFluidCategory, ref nFanTempMax, ref nFanTempMin, ref strFanTempLabel);

                                        pFanResult.SetTempFanMin(nFanTempMin);
                                        pFanResult.SetTempFanMax(nFanTempMax);
                                        pFanResult.SetTempFanLabel(strFanTempLabel);

                                        float fMinPower = 0;
                                        float fMinCurrent = 0;
                                        float fVfdPower = 0;
                                        // VSD minimum power, minimum current and drive power are
                                        // looked up by the final fan code.
                                        this.m_pDataManager.LookUpVSDDataFromModelCode(pFanResult.GetFanCode(), ref fMinPower, ref fMinCurrent, ref fVfdPower);
                                        pFanResult.SetVSDPower(fMinPower);
                                        pFanResult.SetVSDInputCurrent(fMinCurrent);
                                        pFanResult.SetFanPower(fVfdPower);

                                        // Every solution starts as not optimal; SetOptimalFans
                                        // flags the chosen ones after all fans are calculated.
                                        pFanResult.SetIsOptimalSolution(false);

                                        pFanResult.SetAtexMaxPower(0.0);
                                        // Atex maximum power scales the impeller's maximum power
                                        // by the cube of maximum motor speed over maximum fan
                                        // speed, then by the density ratio. For example,
                                        // (1650/1500)^3 = 1.331, times 4.0 and 1.0, gives 5.324.
                                        if (pInputData.GetEnvironment() == _FS_ENUMS.eENVIRONMENT.EnvAtex)
                                        {
                                            double dImpellerPwrMaxRpm = Math.Pow(pFanResult.GetMaxFanMotorRPM() / pFanResult.GetMaxFanRPMSpeed(), 3.0) * pFanResult.GetMaxImpellerPwr() * GetAdr(pInputData);
                                            pFanResult.SetAtexMaxPower(dImpellerPwrMaxRpm);
                                        }
                                    }
                                }
                            }
                        }
                        else//If CalculateFanPerformance IS NOT successful
                        {
                            pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
                            pFanResult.SetSuccessFlag(eReturn);
                            pFanResult.SetFanQuantity(numFans);
                        }
                    }
                    // Clearing only empties the local list; CalculateFanPerformance already nulled
                    // its own reference to it.
                    vSoundData.Clear();
                }
                else//If Fan Curve data fails to load
                {
                    // The curve request succeeded but returned no points.
                    eReturn = _FS_ENUMS.eFS_ERROR.ErrNoDataFoundForFan;
                }
            }
        }
        vFanCurveData.Clear();
        return eReturn;
    }

    /// <summary>
    /// Computes the duty point for one fan, or for nFanQuantity identical fans. It adds casing and
    /// screen losses to the static pressure, checks the system line against the fan's limits,
    /// solves the speed and shaft power, applies speed corrections, checks speed and power windows,
    /// and interpolates sound power at the duty airflow. On any error it zeroes speed, diameter and
    /// efficiencies. The error goes into the run message and the success flag.
    /// </summary>
    public _FS_ENUMS.eFS_ERROR CalculateFanPerformance(SelectionData pSelectionData, ResultSelectionData pFanResult, FanPerfItem pThisFanData, List<FanCurveDataItem> fanCurveData, List<SoundCorrectionFactorsItem> soundData, int nFanQuantity, PlugFanWallArrangementItem pArrangement = null)
    {
        _FS_ENUMS.eFS_ERROR eReturn = _FS_ENUMS.eFS_ERROR.ErrOk;
        InputSelectionData pInputs = pSelectionData.GetInputData();

        SharedFunctions.FunctionTimer ftCalcFanPerf = new SharedFunctions.FunctionTimer("CalculateFanPerformance");
        double airFlow = pInputs.GetAirflow();
        double staticPressure = pInputs.GetStaticPressure();
        // Not used again; the system k-factor below divides by airflow squared directly.
        double airFlowSquared = airFlow * airFlow;

        SharedFunctions.CalculationRoutines calcRoutines = new SharedFunctions.CalculationRoutines();

        // Ratio of actual air density to 1.2. It scales velocity pressure, the pressure limits and
        // the sound density correction.
        double adr = GetAdr(pInputs);
        double systemfullPresssure = 0;
        double totalPressureFactor = 0;
        int lFanType = pThisFanData.m_FanConstruction;
        bool bIsRalravoFan = false;
        // This group of constructions gets reduced casing losses, its own inlet screen factors and
        // the AHU casing size check.
        if (lFanType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.ECI ||
            lFanType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.FcHorzEc ||
            lFanType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.SCROLL_FAN ||
            lFanType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.ECEI_EXTERNAL_ROTOR_OUTLET_BOX ||
            lFanType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.LARGE_BLADE_EVO ||
            lFanType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.VAV_EVOLUTION)
        {
            bIsRalravoFan = true;
        }
        double impDia = pThisFanData.m_ImpellerDiameter;
        // The area term is diameter squared times quantity, with no π/4. For example, 0.5 diameter
        // and 2 fans give 0.5; airflow 2.0 then gives v = 4.0.
        double impA2 = impDia * impDia * (double)nFanQuantity;
        double v = airFlow / impA2;

        double velocitySquared = v * v;
        // Velocity pressure is 0.5 × density × v², with density as 1.2 × adr. For example, v = 4.0
        // at adr 1.0 gives 16 × 1.2 × 0.5 = 9.6.
        double velocityPressure = velocitySquared * 1.2 * adr * 0.5;

        double staticPressureFactor = 0;
        double internalPressureLoss = 0;
        double RALFactor = 0;
        double lossesFactorPressure = 0;
        float minRPM = 0f;

        // Fan-wall loss handling depends only on a RAL or RLT connection, not on the arrangement's
        // fan count.
        bool bSelectingFanWall = _FS_ENUMS.eCONNECTION_METHOD.CmRal == pInputs.GetConnectionMethod() || _FS_ENUMS.eCONNECTION_METHOD.CmRlt == pInputs.GetConnectionMethod();

        if (bSelectingFanWall)
        {
            // These constructions check the AHU size against stored limits. The others are judged
            // by the clearance ratio from CalculateRALPressureLosses.
            if (bIsRalravoFan || lFanType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.LARGE_EVO)
            {
                int tAhuHeight = pInputs.GetAhuHeight();
                int tAhuWidth = pInputs.GetAhuWidth();
                // Returns 0 (fits), 1 (fits but below the recommended size) or 2 (too small). A 2
                // stops here with a casing error; a 1 adds warning code 9 and continues.
                int casingSizeCheck = CheckAHUCasingSize(lFanType, pInputs.GetConnectionMethod(), pThisFanData.m_nSize, pArrangement, tAhuWidth, tAhuHeight);
                if (casingSizeCheck == 2)
                {
                    eReturn = _FS_ENUMS.eFS_ERROR.ErrAhuCasingTooSmallForFan;
                    pFanResult.SetSuccessFlag(eReturn);
                    return eReturn;
                }
                else if (casingSizeCheck == 1)
                {
                    pFanResult.AddWarning(9);
                }
                // Only a RAL connection stores a RAL factor on the result. An RLT connection gets
                // its loss from CalculateRLTPressureLosses further down.
                if (_FS_ENUMS.eCONNECTION_METHOD.CmRal == pInputs.GetConnectionMethod())
                {
                    this.CalculateRALPressureLosses(pSelectionData, pThisFanData, pFanResult);
                }
            }
            else
            {
                // Other constructions compute and store the RAL factor. Below a clearance ratio of
                // 0.2 the casing is too small; for example, a 0.1 gap on each side of a 0.5
                // impeller gives 0.2 / 1.0 = 0.2, which just passes.
                double clearanceRatio = this.CalculateRALPressureLosses(pSelectionData, pThisFanData, pFanResult);
                if (clearanceRatio < 0.2)
                {
                    eReturn = _FS_ENUMS.eFS_ERROR.ErrAhuCasingTooSmallForFan;
                    pFanResult.SetSuccessFlag(eReturn);
                    return eReturn;
                }
            }
        }
        // Internal loss factor from the inputs. It multiplies velocity pressure together with the
        // RAL factor.
        internalPressureLoss = pInputs.GetLossesFactor();

        // An RLT connection returns the loss as a pressure directly. Its -1 for too little
        // clearance makes the negative check below fail.
        if (_FS_ENUMS.eCONNECTION_METHOD.CmRlt == pInputs.GetConnectionMethod())
        {
            lossesFactorPressure = this.CalculateRLTPressureLosses(pSelectionData, pThisFanData, pFanResult, (float)adr, pArrangement);
        }
        else
        {
            if (bSelectingFanWall)
            {
                // Set only for RAL or RLT connections; otherwise the RAL factor stays 0 and only
                // the internal loss factor applies.
                RALFactor = pFanResult.GetRALFactor();
            }
            pFanResult.SetImpellerDiameter(impDia);           
            // For example, a velocity pressure of 9.6 with RAL factor 0.2 and internal factor 0.5
            // gives 9.6 × 0.7 = 6.72.
            lossesFactorPressure = velocityPressure * (RALFactor + internalPressureLoss);
            if (bIsRalravoFan)
            {
                // Fans in the bIsRalravoFan group keep only 30 % of the casing loss, so 100 Pa
                // becomes 30 Pa.
                lossesFactorPressure = lossesFactorPressure * 0.3;
            }
        }
        // Negative losses come from the -1 returned by CalculateRLTPressureLosses. They mean the
        // clearance ratio was below 0.3, and the fan is rejected.
        if (lossesFactorPressure < 0.0)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrAhuCasingTooSmallForFan;
            pFanResult.SetSuccessFlag(eReturn);
            return eReturn;
        }
        pFanResult.SetCasingLosses(lossesFactorPressure);
        double fromInletScreen = 0.0;
        float fInletScreenLossFactor;

        // The inlet screen loss is a factor times velocity pressure. The factor is 0.35 by
        // default; for the ralravo group it is 0.409 with RLT and 0.6 otherwise. For example, 9.6
        // × 0.35 = 3.36.
        if (pInputs.GetInletScreen())
        {
            fInletScreenLossFactor = 0.35F;
            if (bIsRalravoFan)
            {
                if (_FS_ENUMS.eCONNECTION_METHOD.CmRlt == pInputs.GetConnectionMethod())
                {
                    fInletScreenLossFactor = 0.409F;
                }
                else
                {
                    fInletScreenLossFactor = 0.6F;
                }
            }

            fromInletScreen = velocityPressure * fInletScreenLossFactor;
            pFanResult.SetInletScreenLosses(fromInletScreen);
        }

        // Losses are screen plus casing plus the user's additional losses. They are added to the
        // static pressure for the operating point, but not for the system k-factor.
        staticPressureFactor = (fromInletScreen + lossesFactorPressure) + pInputs.GetAdditionalLosses();
        pFanResult.SetLosses(staticPressureFactor);

        systemfullPresssure = staticPressure;
        totalPressureFactor = systemfullPresssure + velocityPressure + staticPressureFactor;
        
        // A value of 9999 in any of the four limits means limits are taken from the curve's lowest
        // and highest airflow points. Stored limits are per fan, so their airflows are multiplied
        // by the quantity.
        float fPressureMin = pThisFanData.m_pLimMin;
        float fPressureMax = pThisFanData.m_pLimMax;
        float fAirflowMin = pThisFanData.m_qLimMin;
        float fAirflowMax = pThisFanData.m_qLimMax;

        if (fPressureMin == 9999 || fPressureMax == 9999 || fAirflowMin == 9999 || fAirflowMax == 9999)
        {
            this.GetFanLimits(fanCurveData, ref fPressureMin, ref fPressureMax, ref fAirflowMin, ref fAirflowMax);
        }
        else
        {
            fAirflowMin = fAirflowMin * nFanQuantity;
            fAirflowMax = fAirflowMax * nFanQuantity;
        }

        // Both pressure limits are scaled to the actual density; the airflow limits are not.
        fPressureMin *= (float)adr;
        fPressureMax *= (float)adr;

        // The system line uses the static pressure alone. For example, 400 at airflow 2.0 gives k
        // = 100.
        double systemKFactor = systemfullPresssure / airFlowSquared;

        // The duty's k-factor is compared with the k-factor through the minimum-airflow limit
        // point. For example, pressure 900 at 1.5 gives 400; a system k of 100 is below it, so no
        // error. Zero limits skip the check.
        if (fPressureMin != 0.0f && fAirflowMin != 0.0f)
        {
            double pressureLimitsMin = fPressureMin / (fAirflowMin * fAirflowMin);
            if ((systemKFactor - pressureLimitsMin) > 0.0)
            {
                eReturn = _FS_ENUMS.eFS_ERROR.POINT_INSIDE_LIMITS;
                pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
            }
        }

        // A system k below the k-factor through the maximum-airflow limit point gives the
        // outside-limits error. If both limit checks fail, this one is the error kept.
        if (fPressureMax != 0.0 && fAirflowMax != 0.0)
        {
            double pressureLimitsMax = fPressureMax / (fAirflowMax * fAirflowMax);
            
            if ((systemKFactor - pressureLimitsMax) < 0.0)
            {
                eReturn = _FS_ENUMS.eFS_ERROR.POINT_OUTSIDE_LIMITS_ANY_MOTOR;
                pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
            }
        }
        double fanRPM = 0.0;
        double fanMaxPower = 0.0;
        float fFanMaxRPM = 0;
        if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
        {
            // The operating pressure is static plus losses. Velocity pressure is not part of it.
            double dPressure = systemfullPresssure + staticPressureFactor;

            int lThisFanID = pThisFanData.m_FanID;

            float testRPM = pThisFanData.m_TestRPM;

            // The curve points are copied into the type that CalculateOperatingPoint expects.
            List<FanCurveData> newData = this.ExtractCurveData(fanCurveData);
            // Solves fan speed and shaft power for the airflow and pressure at this density, from
            // the curve measured at testRPM. A false return means no solution was found.
            if (!m_calcRoutines.CalculateOperatingPoint(lThisFanID, newData, testRPM, adr, airFlow, dPressure, ref fanRPM, ref fanMaxPower))
            {
                eReturn = _FS_ENUMS.eFS_ERROR.ErrFanFailedToConverge;
                
                pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
            }
            else
            {
                // EB and EV impellers get a diameter-based speed correction, except in the two PM
                // plug constructions. CalculateNCorrection returns the corrected speed and writes
                // the correction ratio by reference.
                bool bApplySpeedCorrection = (pThisFanData.m_strImpeller == "EB" || pThisFanData.m_strImpeller == "EV") && lFanType != (int)_FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz && lFanType != (int)_FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded;
                double dRpmCorrection = 1.0;
                float fCorrectedRPM = 0f;

                if (bApplySpeedCorrection)
                {
                    fCorrectedRPM = (float)calcRoutines.CalculateNCorrection(impDia, fanRPM, ref dRpmCorrection);
                }
                // A stored correction factor other than 1 (and above 0) replaces the impeller
                // correction. For example, 1500 × 1.02 = 1530, and Atex multiplies by a further
                // 1.003, giving about 1534.6.
                if (pThisFanData.m_fSpeedCorrection != 1.0f && pThisFanData.m_fSpeedCorrection > 0)
                {
                    fCorrectedRPM = (float)(fanRPM * pThisFanData.m_fSpeedCorrection);
                    bApplySpeedCorrection = true;
                    if (pInputs.GetEnvironment() == _FS_ENUMS.eENVIRONMENT.EnvAtex)
                    {
                        fCorrectedRPM *= 1.003f;
                    }
                }
                if (lFanType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || lFanType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
                {
                    if (pThisFanData.m_fSpeedCorrection == 1.0f)
                    {
                        fCorrectedRPM = (float)fanRPM;
                    }
                }
                // Shaft power follows the cube of the speed change. For example, 1530/1500 = 1.02
                // gives a factor of about 1.061.
                if (pThisFanData.m_fSpeedCorrection != 1.0f)
                {
                    fanMaxPower = fanMaxPower * Math.Pow(fCorrectedRPM / fanRPM, 3);
                }
                
                fFanMaxRPM = pThisFanData.m_MaximumRPM;
                minRPM = pThisFanData.m_MinimumRPM;
                double fanStaticEfficiency = 0;
                double totalEfficiency = 0;

                ECoEffsItem pItem = new ECoEffsItem();
                // The coefficients are looked up with the motor currently held in the result. When
                // found, they skip the fan-only speed and power checks below.
                bool bGotCoEffs = m_pDataManager.GetPowerVoltageCoEffs(pThisFanData.m_FanID, pFanResult.GetSelectedMotor().m_Frequency, pFanResult.GetSelectedMotor().m_Power1, pFanResult.GetSelectedMotor().m_Poles, ref pItem);

                // Fans with combined fan-motor data or voltage coefficients skip the speed and
                // power window checks here. fanStaticEfficiency then stays 0.
                if (!(this.m_pDataManager.IsCombinedFanMotorPerf((_FS_ENUMS.eFAN_CONSTRUCTION)lFanType) | bGotCoEffs))
                {
                    // Fan static efficiency uses the operating pressure, the airflow and the shaft
                    // power. For example, 450 × 2.0 / 10 / 1.2 = 75.
                    fanStaticEfficiency = dPressure * airFlow / 10.0 / fanMaxPower;
                    float fCorrectedMaxRPM = fFanMaxRPM;
                    // The maximum speed is corrected only when it lies above the test speed.
                    // dRpmCorrection stays 1.0 unless the impeller correction changed it.
                    if (fFanMaxRPM > testRPM)
                    {
                        fCorrectedMaxRPM = fFanMaxRPM * (float)dRpmCorrection;
                    }
                    // This check compares the solved speed, before correction, with the corrected
                    // maximum. A second check after the correction uses the uncorrected maximum.
                    if (fanRPM > (double)fCorrectedMaxRPM)
                    {
                        eReturn = _FS_ENUMS.eFS_ERROR.ErrMaxRpmExceededForFan;
                        pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
                    }
                    else
                    {
                        if (fanRPM < (double)minRPM)
                        {
                            eReturn = _FS_ENUMS.eFS_ERROR.ErrMinRpmNotReachedForFan;
                            pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
                        }
                    }

                    if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
                    {
                        float fanMax = pThisFanData.m_MaximumKW;
                        float fanMin = pThisFanData.m_MinimumKW;
                        // The power window scales with quantity. For example, 3 fans with a 5.0
                        // maximum allow up to 15.0.
                        if (fanMaxPower > nFanQuantity * fanMax)
                        {
                            eReturn = _FS_ENUMS.eFS_ERROR.ErrKwGreaterThanMaxForFan;
                            pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
                        }
                        else if (fanMaxPower < nFanQuantity * fanMin)
                        {
                            eReturn = _FS_ENUMS.eFS_ERROR.ErrKwLessThanMinForFan;
                            pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
                        }
                        else
                        {
                            pFanResult.SetMaxImpellerPwr(fanMax);
                        }
                    }
                }
                // Zero until the curve loop below runs. It is written again there, on success.
                double dFanMaxCurveEfficiency = 0.0;
                pFanResult.SetFanStaticEfficiency(fanStaticEfficiency);
                pFanResult.SetFanTotalEfficiency(0.0);
                pFanResult.SetFanMotorStaticEfficiency(totalEfficiency);
                pFanResult.SetFanMotorTotalEfficiency(0.0);
                pFanResult.SetMaxFanEfficiency(dFanMaxCurveEfficiency);
                if (_FS_ENUMS.eFS_ERROR.ErrOk == eReturn)
                {
                    // Parallel arrays of curve airflow and sound, with k2 filled later by SPLINF.
                    int nCurveDataCount = fanCurveData.Count;
                    double[] airflow = new double[nCurveDataCount];
                    double[] sound = new double[nCurveDataCount];
                    double[] k2 = new double[nCurveDataCount];

                    for (int i = 0; i < nCurveDataCount; i++)
                    {
                        FanCurveDataItem pCurveData = fanCurveData[i];
                        float fFanCurveAirflow = pCurveData.m_Airflow;
                        airflow[i] = fFanCurveAirflow;
                        float fFanCurveSound = pCurveData.m_Sound;
                        sound[i] = fFanCurveSound;
                        // Tracks the highest efficiency on the curve, stored on the result as its
                        // maximum fan efficiency.
                        if (pCurveData.m_Efficiency > dFanMaxCurveEfficiency)
                        {
                            dFanMaxCurveEfficiency = pCurveData.m_Efficiency;
                        }
                    }
                    double[] airflowNew = new double[nCurveDataCount];
                    double[] soundNew = new double[nCurveDataCount];

                    // From here on the corrected speed replaces the solved one, for the curve
                    // scaling, the second speed check and the stored fan RPM.
                    if (bApplySpeedCorrection)
                    {
                        fanRPM = fCorrectedRPM;
                    }

                    // Fan laws scale each curve point to the duty speed: airflow by the speed
                    // ratio, sound by 50 log10 of it. For example, a ratio of 1.2 multiplies
                    // airflow by 1.2 and adds about 3.96 dB.
                    for (int i = 0; i < nCurveDataCount; i++)
                    {
                        airflowNew[i] = airflow[i] * (fanRPM / testRPM);
                        soundNew[i] = sound[i] + 50.0 * Math.Log10(fanRPM / testRPM);
                    }
                    // The corrected speed is checked against the uncorrected maximum and the
                    // minimum. Sound power is still computed and stored, but the final success
                    // flag carries the error.
                    if (fanRPM > (double)fFanMaxRPM)
                    {
                        eReturn = _FS_ENUMS.eFS_ERROR.ErrMaxRpmExceededForFan;
                        pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
                    }
                    else
                    {
                        if (fanRPM < (double)minRPM)
                        {
                            eReturn = _FS_ENUMS.eFS_ERROR.ErrMinRpmNotReachedForFan;
                            pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
                        }
                    }
                    // SPLINF fills k2 from the scaled airflow and sound arrays. YHAT1 then uses k2
                    // with the same arrays to give the sound power at the duty airflow.
                    m_calcRoutines.SPLINF(nCurveDataCount, airflowNew, soundNew, k2);
                    double fSoundPower = 0f;

                    m_calcRoutines.YHAT1(nCurveDataCount, k2, airflowNew, soundNew, airFlow, ref fSoundPower);
                    soundNew = null;
                    // The sound power is corrected for the density ratio before it is stored.
                    double dSoundPowerReturn = m_calcRoutines.DensityCorrections((float)fSoundPower, (float)adr, SharedFunctions.CalculationRoutines.FS_DENSITY_CORRECTION_TYPE.CorrectSound);

                    pFanResult.SetTotalSoundPower(dSoundPowerReturn);
                    pFanResult.SetFanRPM(fanRPM);
                    pFanResult.SetMaxFanEfficiency(dFanMaxCurveEfficiency);
                    airflowNew = null;
                    airflow = null;
                    soundData = null;
                    k2 = null;
                }
            }
        }
        // The error or ErrOk is written on every path that reaches this point; early returns above
        // set it themselves.
        pFanResult.SetSuccessFlag(eReturn);
        if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
        {
            // Reference pressure is the velocity pressure; total static pressure is static plus
            // losses, the same value used for the operating point.
            pFanResult.SetReferencePressure(velocityPressure);
            pFanResult.SetTotalStaticPressure(systemfullPresssure + staticPressureFactor);
            pFanResult.SetMaxFanRPMSpeed((int)fFanMaxRPM);
            pFanResult.Setwr2MomentOfInertia(pThisFanData.m_InertiaMoment);
            pFanResult.SetFanID(pThisFanData.m_FanID);
            pFanResult.SetFanShaftPower(fanMaxPower);
            pFanResult.SetFanMinIEC(pThisFanData.m_minIEC);
            pFanResult.SetFanMaxIEC(pThisFanData.m_maxIEC);
            pFanResult.SetCalcDensity(pInputs.GetAirDensity());
            // Sensor pressure per fan is the square of airflow times cone k-factor over quantity.
            // For example, 2.0 × 100 / 2 = 100 gives 10000.
            float fAirflowSensorMeasPd = (float)(airFlow * pThisFanData.m_fConeKFactor / nFanQuantity) * (float)(airFlow * pThisFanData.m_fConeKFactor / nFanQuantity);
            pFanResult.SetAirflowSensorMeasuredPD(fAirflowSensorMeasPd);
            pFanResult.SetAirflowSensorKFactor(pThisFanData.m_fConeKFactor);
        }
        else
        {
            // On failure, speed, diameter, maximum impeller power and efficiencies are zeroed and
            // the data version is still stamped.
            pFanResult.SetFanRPM(0.0);
            pFanResult.SetImpellerDiameter(0.0);
            pFanResult.SetMaxImpellerPwr(0.0);
            pFanResult.SetFanMotorStaticEfficiency(0.0);
            pFanResult.SetFanMotorTotalEfficiency(0.0);
            pFanResult.SetFanStaticEfficiency(0.0);
            pFanResult.SetFanTotalEfficiency(0.0);
            pFanResult.SetDataVersion(this.m_strDataVersion);
        }
        return eReturn;
    }

    /// <summary>
    /// Density ratio used throughout the performance calculation. For example, 1.08 / 1.2 = 0.9. A
    /// density of exactly 0 returns 1.2; CheckInputs replaces a zero density with a calculated one
    /// when validation has succeeded until then.
    /// </summary>
    private double GetAdr(InputSelectionData pInputData)
    {
        double adr = 1.0;
        if (pInputData.GetAirDensity() == 0.0)
        {
            adr = 1.2;
        }
        else
        {
            adr = pInputData.GetAirDensity() / 1.2;
        }
        return adr;
    }

    /// <summary>
    /// Copies each point in order, passing airflow, pressure, power, sound and efficiency into the
    /// constructor. An empty list gives an empty list.
    /// </summary>
    private List<FanCurveData> ExtractCurveData(List<FanCurveDataItem> fanCurveData)
    {
        List<FanCurveData> newData = new List<FanCurveData>();
        foreach (FanCurveDataItem fanItem in fanCurveData)
        {
            newData.Add(new FanCurveData(fanItem.m_Airflow, fanItem.m_Pressure, fanItem.m_Power, fanItem.m_Sound, fanItem.m_Efficiency));
        }
        return newData;
    }

    /// <summary>
    /// Sets the RAL factor and minimum clearance on the result and returns the clearance ratio. AHU
    /// sizes are divided by 1000 to match the impeller diameter. CalculateFanPerformance rejects
    /// ratios below 0.2 for constructions outside the ralravo group.
    /// </summary>
    public double CalculateRALPressureLosses(SelectionData pSelectionData, FanPerfItem pThisFan, ResultSelectionData pFanResult)
    {
        InputSelectionData pInputdata = pSelectionData.GetInputData();
        float impDia = pThisFan.m_ImpellerDiameter;
        float tAhuHeight = pInputdata.GetAhuHeight();
        float tAhuWidth = pInputdata.GetAhuWidth();
        tAhuWidth = tAhuWidth / 1000f;
        tAhuHeight = tAhuHeight / 1000f;
        float fTotalGap = 0f;
        int nMinRALOption = 1;

        float fMinClearance = 0f;
        float ral = 0f;
        // nMinRALOption is 1, so this block always runs.
        if (nMinRALOption != 0)
        {
            // A given clearance counts on both sides. For example, 300 gives a total gap of 0.6; a
            // 0.5 impeller then gives a ratio of 0.6 / 1.0 = 0.6. A negative clearance uses the
            // smaller of the height gap and the width gap instead.
            if (pInputdata.GetAHUClearance() >= 0)
            {
                fTotalGap = (float)(pInputdata.GetAHUClearance() / 1000.0);
                fTotalGap *= 2f;
            }
            else
            {
                fTotalGap = Math.Min(tAhuHeight - impDia, tAhuWidth - impDia);
            }
            ral = fTotalGap / (2f * impDia);
            // Minimum clearance is 0.4 × diameter / 2, so 0.1 for a 0.5 impeller.
            fMinClearance = (float)(0.4 * (double)impDia) / 2f;
        }
        pFanResult.SetMinClearance(fMinClearance);
        double additionalStaticPressure = 0.0;

        // Ratios up to 0.9 use a quartic; above that the factor is 0. For example, 0.6 gives about
        // 0.249, and 0.9 gives about 0.047.
        if (ral <= 0.9f)
        {
            additionalStaticPressure = (float)(5.247 * Math.Pow((double)ral, 4.0) - 13.752 * Math.Pow((double)ral, 3.0) + 13.371 * Math.Pow((double)ral, 2.0) - 6.4231 * (double)ral + 1.5797);
        }
        
        pFanResult.SetRALFactor(additionalStaticPressure);
        
        return ral;
    }

    /// <summary>
    /// Returns the RLT casing loss as a pressure, or -1 when the clearance ratio is below 0.3,
    /// which CalculateFanPerformance treats as too small. It also stores the impeller diameter on
    /// the result.
    /// </summary>
    public double CalculateRLTPressureLosses(SelectionData pSelectionData, FanPerfItem pThisFanData, ResultSelectionData pFanResult, float dAdr, PlugFanWallArrangementItem pArrangement)
    {
        InputSelectionData pInputData = pSelectionData.GetInputData();
        float fImpellerDiameter = pThisFanData.m_ImpellerDiameter;
        double airFlow = pInputData.GetAirflow();

        float tAhuHeight = pInputData.GetAhuHeight();
        float tAhuWidth = pInputData.GetAhuWidth();
        tAhuWidth = tAhuWidth / 1000f;
        tAhuHeight = tAhuHeight / 1000f;
        int numFans = 1;

        if (pArrangement != null)
        {
            numFans = pArrangement.m_NumberOfFans;
        }

        float fImpellerDia = pThisFanData.m_ImpellerDiameter;
        pFanResult.SetImpellerDiameter(fImpellerDia);

        // Same area term and velocity pressure as in CalculateFanPerformance, with the quantity
        // taken from the arrangement.
        double dBladeArea = fImpellerDia * fImpellerDia * (double)numFans;

        double v = airFlow / dBladeArea;

        float fReferencePressure = (float)(v * v * 1.2 * (double)dAdr * 0.5);

        // Without an arrangement, the clearance is half the mean AHU side minus the impeller
        // radius. For example, 1.2 by 1.2 with a 0.6 impeller gives 0.6 - 0.3 = 0.3. With an
        // arrangement, FanWallUtility gives an average distance instead.
        float clearanceC = (tAhuWidth + tAhuHeight) / 4f - fImpellerDiameter / 2f;

        if (pArrangement != null)
        {
            FanWallUtility fw = new FanWallUtility();
            clearanceC = fw.CalculateAverageDistance(tAhuWidth, tAhuHeight, fImpellerDiameter, pArrangement);
        }

        float fRLT = 0f;
        float r2 = clearanceC;

        // At ratios of 0.6 and above the loss is 0.1 × reference pressure × 0.818. Between 0.3 and
        // 0.6 a cubic applies: 0.5 gives 0.245, 0.3 about 0.987, and 0.6 about 0.095.
        if (r2 / fImpellerDia >= 0.6f)
        {
            fRLT = 0.1f * fReferencePressure * 0.818f;
        }
        else if (r2 / fImpellerDia >= 0.3f)
        {
            fRLT = (float)(-6.800000190734863 * Math.Pow((double)(r2 / fImpellerDia), 3.0) + 16.899999618530273 * Math.Pow((double)(r2 / fImpellerDia), 2.0) - 13.9f * r2 / fImpellerDia + 3.819999933242798) * fReferencePressure * 0.818f;
        }
        else
        {
            fRLT = -1f;
        }
        return (double)fRLT;
    }

    /// <summary>
    /// Fills the inlet and outlet octave values from the stored sound rows whose speed band
    /// contains the fan speed. Sound points 1 to 6 are sound values and 11 to 15 are AHU
    /// corrections. Near a band edge the values are blended with the neighbouring band. Only points
    /// 2 (inlet) and 4 (outlet) reach the result.
    /// </summary>
    public void ApplySoundCorrectionFactors(SelectionData pSelectionData, ResultSelectionData pFanResult, List<SoundCorrectionFactorsItem> rSoundData, List<RALBasedSoundCorrectionItem> rRALSoundData, float distance, PlugFanSelection.SOUND_CORRECTION_TYPE nAHUCorrection)
    {
        InputSelectionData pInputData = pSelectionData.GetInputData();
        float rpm = (float)pFanResult.GetFanRPM();
        SharedFunctions.CalculationRoutines calcRoutines = new SharedFunctions.CalculationRoutines();
        float[] fSoundPoint1Octaves = new float[8];
        float[] fSoundPoint2Octaves = new float[8];
        float[] fSoundPoint3Octaves = new float[8];
        float[] fSoundPoint4Octaves = new float[8];
        float[] fSoundPoint5Octaves = new float[8];
        float[] fSoundPoint6Octaves = new float[8];
        float[] fAhuCorrection1Octaves = new float[8];
        float[] fAhuCorrection2Octaves = new float[8];
        float[] fAhuCorrection3Octaves = new float[8];
        float[] fAhuCorrection4Octaves = new float[8];
        float[] fAhuCorrection5Octaves = new float[8];

        // Sound points start at -1 and corrections at 0, so a point with no matching row keeps -1
        // in every octave.
        for (int i = 0; i < 8; i++)
        {
            fSoundPoint1Octaves[i] = -1f;
            fSoundPoint2Octaves[i] = -1f;
            fSoundPoint3Octaves[i] = -1f;
            fSoundPoint4Octaves[i] = -1f;
            fSoundPoint5Octaves[i] = -1f;
            fSoundPoint6Octaves[i] = -1f;
            fAhuCorrection1Octaves[i] = 0f;
            fAhuCorrection2Octaves[i] = 0f;
            fAhuCorrection3Octaves[i] = 0f;
            fAhuCorrection4Octaves[i] = 0f;
            fAhuCorrection5Octaves[i] = 0f;
        }
        foreach (SoundCorrectionFactorsItem pSoundVals in rSoundData)
        {
            float minRPM = pSoundVals.m_MinRPM;
            float maxRPM = pSoundVals.m_MaxRPM;

            // Bands include their upper limit but not their lower one. If two rows of the same
            // point both contain the speed, the later row overwrites the earlier one.
            if ((double)rpm > (double)minRPM && (double)rpm <= (double)maxRPM)
            {
                int soundPoint = pSoundVals.m_soundPoint;
                float[] sInputToInterpolateByRpm = new float[8];

                // The case arrays and sInputToInterpolateByRpm refer to the same array, so the
                // edge blending below writes straight into that point's octaves. Unlisted sound
                // points are blended only into a throwaway array.
                switch (soundPoint)
                {
                    case 1:
                        this.TransferSoundValues(pSoundVals, fSoundPoint1Octaves);
                        sInputToInterpolateByRpm = fSoundPoint1Octaves;
                        break;
                    case 2:
                        this.TransferSoundValues(pSoundVals, fSoundPoint2Octaves);
                        sInputToInterpolateByRpm = fSoundPoint2Octaves;
                        break;
                    case 3:
                        this.TransferSoundValues(pSoundVals, fSoundPoint3Octaves);
                        sInputToInterpolateByRpm = fSoundPoint3Octaves;
                        break;
                    case 4:
                        this.TransferSoundValues(pSoundVals, fSoundPoint4Octaves);
                        sInputToInterpolateByRpm = fSoundPoint4Octaves;
                        break;
                    case 5:
                        this.TransferSoundValues(pSoundVals, fSoundPoint5Octaves);
                        sInputToInterpolateByRpm = fSoundPoint5Octaves;
                        break;
                    case 6:
                        this.TransferSoundValues(pSoundVals, fSoundPoint6Octaves);
                        sInputToInterpolateByRpm = fSoundPoint6Octaves;
                        break;
                    case 11:
                        this.TransferSoundValues(pSoundVals, fAhuCorrection1Octaves);
                        sInputToInterpolateByRpm = fAhuCorrection1Octaves;
                        break;
                    case 12:
                        this.TransferSoundValues(pSoundVals, fAhuCorrection2Octaves);
                        sInputToInterpolateByRpm = fAhuCorrection2Octaves;
                        break;
                    case 13:
                        this.TransferSoundValues(pSoundVals, fAhuCorrection3Octaves);
                        sInputToInterpolateByRpm = fAhuCorrection3Octaves;
                        break;
                    case 14:
                        this.TransferSoundValues(pSoundVals, fAhuCorrection4Octaves);
                        sInputToInterpolateByRpm = fAhuCorrection4Octaves;
                        break;
                    case 15:
                        this.TransferSoundValues(pSoundVals, fAhuCorrection5Octaves);
                        sInputToInterpolateByRpm = fAhuCorrection5Octaves;
                        break;
                    default:
                        break;
                }
                // Within 3 % above the lower limit, values are interpolated against the band
                // below, taken at 0.97 × minimum. For example, minimum 1000 and speed 1010
                // interpolate between 970 and 1030.
                if ((double)rpm < (double)minRPM * 1.03 && (double)rpm > (double)minRPM)
                {
                    float[] neighbourBandSound = new float[8];
                    for (int i = 0; i < 8; i++)
                    {
                        neighbourBandSound[i] = 0f;
                    }
                    // If no row covers 0.97 × minimum, the values are left unblended.
                    if (this.GetSoundDataForSoundPoint(rSoundData, soundPoint, (double)minRPM * 0.97, neighbourBandSound))
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            double tFanSound = (double)sInputToInterpolateByRpm[i];
                            double tCorrectedValue = calcRoutines.Interpolate(rpm, (double)minRPM * 0.97, (double)minRPM * 1.03, neighbourBandSound[i], tFanSound);
                            sInputToInterpolateByRpm[i] = (float)tCorrectedValue;
                        }
                    }
                }
                else if ((double)rpm < (double)maxRPM && (double)rpm > (double)maxRPM * 0.97)
                {
                    float[] neighbourBandSound = new float[8];
                    for (int i = 0; i < 8; i++)
                    {
                        neighbourBandSound[i] = 0f;
                    }
                    if (this.GetSoundDataForSoundPoint(rSoundData, soundPoint, (double)maxRPM * 1.03, neighbourBandSound))
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            double tFanSound = (double)sInputToInterpolateByRpm[i];
                            double tCorrectedValue = calcRoutines.Interpolate(rpm, (double)maxRPM * 0.97, (double)maxRPM * 1.03, tFanSound, neighbourBandSound[i]);
                            sInputToInterpolateByRpm[i] = (float)tCorrectedValue;
                        }
                    }
                }
            }
        }
        // Any correction type other than none adds correction points 11 to 15 onto sound points 1
        // to 5, octave by octave.
        if (nAHUCorrection != SOUND_CORRECTION_TYPE.ScNoCorrection)
        {
            for (int i = 0; i < 8; i++)
            {
                fSoundPoint1Octaves[i] += fAhuCorrection1Octaves[i];
                fSoundPoint2Octaves[i] += fAhuCorrection2Octaves[i];
                fSoundPoint3Octaves[i] += fAhuCorrection3Octaves[i];
                fSoundPoint4Octaves[i] += fAhuCorrection4Octaves[i];
                fSoundPoint5Octaves[i] += fAhuCorrection5Octaves[i];
            }
        }
        SoundBoundaryCalcs boundaryCalcs = new SoundBoundaryCalcs();
        // Inlet values are set with distance -1 and the inlet flag; outlet values use the given
        // distance.
        boundaryCalcs.SetOctaveValues(pFanResult, fSoundPoint2Octaves, ref pFanResult.InletSound, -1f, true);
        boundaryCalcs.SetOctaveValues(pFanResult, fSoundPoint4Octaves, ref pFanResult.OutletSound, distance, false);
    }

    /// <summary>
    /// Each call initialises the data manager from the input paths, resets the customer fields from
    /// the password, and returns the customer's motors that pass the phase, voltage and frequency
    /// check. Only the persistent data load reports an error.
    /// </summary>
    public _FS_ENUMS.eFS_ERROR GetMotorTypes(SelectionData selectionData, TalveNia.MotorSelect.MotorTypes motorTypes)
    {
        InputSelectionData pInputs = selectionData.GetInputData();
        string strFanDataPath = "";
        string strDataFilePath;

        string strFileName = pInputs.GetDataFileName();
        strFanDataPath = pInputs.GetDataPath();
        strDataFilePath = pInputs.GetDataPath();

        _FS_ENUMS.eFS_ERROR eReturn = _FS_ENUMS.eFS_ERROR.ErrOk;
        // Without a file name only the path is initialised and no persistent data is loaded, so
        // the return stays ErrOk.
        if (String.IsNullOrEmpty(strFileName))
        {
            this.m_pDataManager.Initialise(strFanDataPath);
        }
        else
        {
            this.m_pDataManager.Initialise(strDataFilePath, strFanDataPath, strFileName);
            eReturn = this.m_pDataManager.LoadPersistentData();
        }
        if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
        {
            string strPassword = pInputs.GetPassword();
            string customerPassword = "";
            string customerCountry = "";

            this.m_pDataManager.GetCustomerCodeAndIDFromPassword(strPassword, ref this.m_nCustomerID, ref this.m_strCustomerCode, ref customerPassword, ref customerCountry);

            this.m_pDataManager.GetMotorsForCustomer(this.m_nCustomerID, motorTypes, pInputs);
            // Removes every motor type whose phase, voltage and frequency do not match the inputs,
            // as judged by the data manager for this password and custom-motor setting.
            motorTypes.Motor.RemoveAll(m => !this.m_pDataManager.CheckPhaseVoltageAndHz(m.MotorTypeID, pInputs.GetMotorPhase(), pInputs.GetMotorVoltage(), pInputs.GetMotorFrequency(), strPassword, pInputs.IsCustomMotorSelection));
        }
        return eReturn;
    }

    /// <summary>
    /// Must be called before any other method here, since they all read the data manager.
    /// </summary>
    public void SetDataManager(PlugDataManager pDataManager)
    {
        this.m_pDataManager = pDataManager;
    }

    /// <summary>
    /// Builds a weight code from a fan-motor code: characters 0 to 3, then "01" when the fan ID
    /// starts with 65 and "00" otherwise, then "1", then characters 10 to 12. EC fans add the last
    /// digit of the fan ID. For example, "GPEB-1-00-450-11-0" with ID 65450 gives "GPEB011450", or
    /// "GPEB0114500" for EC. Codes shorter than 13 characters, or IDs shorter than 2 digits, make
    /// Substring throw.
    /// </summary>
    public string GenerateFanWeightCode(string strFanMotorCode, int lFanID, bool bIsECFan)
    {
        string newModelCode;
        
        string modelCode = strFanMotorCode.Substring(0, 4);

        string strFanID = lFanID.ToString();

        if (strFanID.Substring(0, 2) == "65")
        {
            modelCode += "01";
        }
        else
        {
            modelCode += "00";
        }

        modelCode += "1";

        modelCode += strFanMotorCode.Substring(10, 3);

        if (!bIsECFan)
        {
            newModelCode = modelCode;
        }
        else
        {
            modelCode += strFanID.Substring(strFanID.Length - 1);
            newModelCode = modelCode;
        }
        return newModelCode;
    }

    /// <summary>
    /// Tries every combination of environment 0 to 1, construction 0 to 8, control 0 to 2, hub 0 to
    /// 1 and thermistor 0 or 2. For each combination it selects motors for each fan and keeps each
    /// new fan and motor pair that TestFanMotorComboWillSelect proves at some duty. The rows go to
    /// ProductList.csv in the data path, and strResultXML reports the outcome. The shared inputs
    /// are changed along the way.
    /// </summary>
    public void GetValidFanMotorCombinations(SelectionData pSelectionData,ref string strResultXML)
    {
        _FS_ENUMS.eFS_ERROR eReturn = _FS_ENUMS.eFS_ERROR.ErrOk;

        List<string> vsResults = new List<string>();
        List<string> vsUniqueList = new List<string>();
        // Column names for the key part of each row. Each later row pairs one formatted key part
        // with a formatted data part for the second header.
        string strSearchResult = "Number;Fan+MotorCode;FanCode;MotorCode;Environment In;Construction In;Control In;Hub In;Thermistor In;Fan Type;Construction;Model;Size;IEC;Motor Type;Poles;Motor Power;Volts;Thermistor;Manufacturer;IEC Size;Power;ManfctrID;Fan ID;Motor ID";
        string strHeader = ";Total Weight;Fan Weight;Motor Weight;Airflow@Peak;Pressure@Peak;SFP@Peak;Ped@Peak;RPM@Peak;Neta@Peak;FMEG;Target FMEG;kFactor;MaxHz;VSD;Max Impeller Speed;Temp Limits; Fan Max RPM" + "\n";
        vsResults.Add(strSearchResult + strHeader);

        int nCount = 0;
        int nCustomerID =0;
        String strPssword = "";
        string strCustomerCode = "";
        InputSelectionData pInputData = pSelectionData.GetInputData();
        List<FanPerfItem> pFanPerfData = new List<FanPerfItem>();
        // Model code, sizes and motor filters are cleared so that no filter narrows the sweep;
        // density is set to 1.2.
        pInputData.SetModelCode("");
        pInputData.SetMaxFanSize(0);
        pInputData.SetMinFanSize(0);
        pInputData.SetMotorPhase(0);
        pInputData.SetMotorVoltage(0);
        pInputData.SetAirDensity(1.2);
        pInputData.SetMotorPower(0.0);
        pInputData.SetNumPoles(0);

        int nLimit = 3;
        string customerCountry = "";
        this.m_pDataManager.GetCustomerCodeAndIDFromPassword(pInputData.GetPassword(), ref nCustomerID, ref strCustomerCode, ref strPssword, ref customerCountry);
        
        List<long> dwCustomerFanIDs = new List<long>();
        this.m_pDataManager.GetFansForCustomer(nCustomerID, dwCustomerFanIDs);

        for (int tEnvironType = 0; tEnvironType <= 1 && nLimit > 0; tEnvironType++)
        {
            pInputData.SetEnvironment((_FS_ENUMS.eENVIRONMENT)tEnvironType);
            for (int tType = 0; tType <= 8 && nLimit > 0; tType++)
            {
                pInputData.SetFanConstruction((_FS_ENUMS.eFAN_CONSTRUCTION)tType);
                for (int tControlIdx = 0; tControlIdx < 3 && nLimit > 0; tControlIdx++)
                {
                    pInputData.SetControl((_FS_ENUMS.eCONTROL_TYPE)tControlIdx);
                    for (int tHubIdx = 0; tHubIdx < 2 && nLimit > 0; tHubIdx++)
                    {
                        // && binds before ||, so ECIS_IEC and ECIS_EC are tried only with voltage
                        // control, and every other construction with every control.
                        if (tType != (int)_FS_ENUMS.eFAN_CONSTRUCTION.ECIS_IEC && tType != (int)_FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC || tControlIdx == (int)_FS_ENUMS.eCONTROL_TYPE.CtVoltage)
                        {
                            pInputData.SetHubType((_FS_ENUMS.eHUB_TYPE)tHubIdx);
                            // Steps by 2, so only thermistor values 0 and 2 are tried.
                            for (int tThermisIdx = 0; tThermisIdx < 3 && nLimit > 0; tThermisIdx += 2)
                            {
                                pInputData.SetThermistor((_FS_ENUMS.eTHERMISTOR)tThermisIdx);

                                pFanPerfData = new List<FanPerfItem>();
                                bool bUsingLinkedMotors = false;
                                pInputData.SetMotorManufacturer(0);
                                // Fan ID 0 asks for all of the customer's fans for the current
                                // inputs; the return value is not checked.
                                m_pDataManager.GetDataForFanSelection(pSelectionData, dwCustomerFanIDs, pFanPerfData, nCustomerID, 0, ref bUsingLinkedMotors);

                                TalveNia.MotorSelect.MotorTypes pMotorTypes = new TalveNia.MotorSelect.MotorTypes();
                                // Also re-initialises the data manager and overwrites the customer
                                // fields from the password, on every combination.
                                this.GetMotorTypes(pSelectionData, pMotorTypes);
                                foreach (TalveNia.MotorSelect.MotorTypeInfo pMotorTypeInfo in pMotorTypes.Motor)
                                {
                                    if (nLimit <= 0)
                                    {
                                        break;
                                    }
                                    // The motor type ID is used as the manufacturer input for the
                                    // duplicate below.
                                    pInputData.SetMotorManufacturer((int)pMotorTypeInfo.MotorTypeID);
                                    foreach (FanPerfItem pThisFanData in pFanPerfData)
                                    {
                                        // Fans without a taper hub are skipped for taper
                                        // combinations, and ShouldRunThisFan filters by
                                        // construction and size and sets m_strFanSize.
                                        if (!this.IsHubSelectionValidForFan(pThisFanData, pInputData))
                                        {
                                            continue;
                                        }
                                        else if (!this.ShouldRunThisFan(pSelectionData, pThisFanData))
                                        {
                                            continue;
                                        }
                                        // Each fan gets its own selection holding a copy of the
                                        // inputs. The duty changes made by the test below
                                        // therefore affect only this copy.
                                        SelectionData pLocalSelectionData = new SelectionData();
                                        InputSelectionData pLocalInputData = pLocalSelectionData.GetInputData();
                                        pLocalInputData.Duplicate(pInputData);
                                        ResultSelectionData pLocalFanResult = pLocalSelectionData.CreateNewResult();
                                        pLocalFanResult.SetMaxFanRPMSpeed((int)pThisFanData.m_MaximumRPM);
                                        pLocalFanResult.SetFanID(pThisFanData.m_FanID);
                                        List<ResultSelectionData> pMotorSolutionSet = new List<ResultSelectionData>();
                                        pMotorSolutionSet.Add(pLocalFanResult);
                                        float fMaxFanPowerReturn = 0f;
                                        if (tType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.LARGE_BLADE_EVO || tType == (int)_FS_ENUMS.eFAN_CONSTRUCTION.VAV_EVOLUTION)
                                        {
                                            List<FanCurveDataItem> localFanCurveData = new List<FanCurveDataItem>();
                                            if (this.GetDataManager().GetFanCurveData(localFanCurveData, pThisFanData.m_FanID, 1) == _FS_ENUMS.eFS_ERROR.ErrOk)
                                            {
                                                fMaxFanPowerReturn = this.GetMaxPowerFromFanCurveData(localFanCurveData);
                                            }
                                        }
                                        // Selects motors for one fan with the true flag, against
                                        // pLocalSelectionData. The curve's maximum power is passed
                                        // only for the two listed constructions.
                                        this.m_motorSelect.DoSelectMotor(this.m_pDataManager, pLocalSelectionData, pThisFanData, ref pMotorSolutionSet, _FS_ENUMS.eFAN_FAMILY.FAN_ALL, nCustomerID, ref eReturn, true, bUsingLinkedMotors, fMaxFanPowerReturn, 1 );
                                        if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
                                        {
                                            bool firstSolution = true;
                                            // The first solution is the local head result and is
                                            // already in pLocalSelectionData; later ones are added
                                            // to it.
                                            foreach(ResultSelectionData pThisFanResult in pMotorSolutionSet )
                                            {
                                                if (!firstSolution)
                                                {
                                                    pLocalSelectionData.AddResult(pThisFanResult);
                                                }
                                                else
                                                {
                                                    firstSolution = false;
                                                }                                                

                                                pThisFanResult.SetFanCode(this.GenerateFanCode(pLocalInputData, pThisFanResult, pThisFanData));

                                                String sFanCode = pThisFanResult.GetFanCode();
                                                String sMotorCode = pThisFanResult.GetMotorCode();

                                                // Solutions lacking a fan code or a motor code are
                                                // skipped before the uniqueness check, so they are
                                                // not recorded.
                                                if (String.IsNullOrEmpty(sFanCode) || String.IsNullOrEmpty(sMotorCode))
                                                {
                                                    continue;
                                                }
                                                
                                                string modelCode = sFanCode + sMotorCode;

                                                // IsUnique records the code on first sight, so each
                                                // fan and motor pair is tested only once across the
                                                // whole sweep, even if it fails the test.
                                                if (this.IsUnique(modelCode, vsUniqueList))
                                                {
                                                    int fanID = pThisFanData.m_FanID;
                                                    List<FanCurveDataItem> vFanCurveData = new List<FanCurveDataItem>();
                                                    this.m_pDataManager.GetFanCurveData(vFanCurveData, fanID, 1);
                                                    pLocalInputData.SetUserSpecFanID(fanID);
                                                    pLocalInputData.SetUserSpecMotorID(pThisFanResult.GetMotorID());
                                                    // Pins this fan and motor into the local inputs and
                                                    // runs full calculations at duty points along the
                                                    // fan curve. A row is written only if one of them
                                                    // succeeds.
                                                    bool passedKFactorTest = this.TestFanMotorComboWillSelect(pLocalSelectionData, pThisFanResult, pThisFanData, vFanCurveData);
                                                    if (!passedKFactorTest)
                                                    {
                                                        pLocalInputData.SetModelCode("");
                                                        vFanCurveData.Clear();
                                                    }
                                                    else
                                                    {
                                                        pLocalInputData.SetModelCode("");
                                                        int nTempFanMaxLimit = 0;
                                                        int nTempFanMinLimit = 0;
                                                        string strFanTempLabel = "";
                                                        string strFluidCategory = "";
                                                        MotorPerfItem pTempMotor = pThisFanResult.GetSelectedMotor();
                                                        this.m_pDataManager.GetFanTemperatureLimits(this.m_nCustomerID, pThisFanData.m_FanConstruction, pLocalInputData.GetEnvironment(), pTempMotor.m_nMotorTypeID, SharedFunctions.UtilityFunctions.TranslateControlType(pLocalInputData.GetControl()), strFluidCategory, ref nTempFanMaxLimit, ref nTempFanMinLimit, ref strFanTempLabel);
                                                        pThisFanResult.SetTempFanMin(nTempFanMinLimit);
                                                        pThisFanResult.SetTempFanMax(nTempFanMaxLimit);
                                                        pThisFanResult.SetTempFanLabel(strFanTempLabel);
                                                        vFanCurveData.Clear();
                                                        // The FMEG value comes from the successful test
                                                        // calculation in TestFanMotorComboWillSelect.
                                                        if (pThisFanResult.GetFMEGValue() >= 0)
                                                        {
                                                            // Fixed positions in the fan and motor codes are
                                                            // split into separate columns. A code shorter than
                                                            // these positions makes Substring throw here,
                                                            // outside the file-writing try block.
                                                            string fanCodePart1 = sFanCode.Substring(0, 4);
                                                            string fanCodePart2 = sFanCode.Substring(5, 1);
                                                            string fanCodePart3 = sFanCode.Substring(7, 2);
                                                            string fanCodePart4 = sFanCode.Substring(10, 3);
                                                            string fanCodePart5 = sFanCode.Substring(14, 2);

                                                            string motorCodePart1 = sMotorCode.Substring(0, 4);
                                                            string motorCodePart2 = sMotorCode.Substring(5, 1);
                                                            string motorCodePart3 = sMotorCode.Substring(7, 5);
                                                            string motorCodePart4 = sMotorCode.Substring(13, 1);
                                                            string motorCodePart5 = sMotorCode.Substring(15, 1);
                                                            string motorCodePart6 = sMotorCode.Substring(17, 1);
                                                            string motorManufacturer = pLocalInputData.GetMotorManufacturer().ToString();

                                                            string motorRatedPower = pThisFanResult.GetMotorRatedPower().ToString();
                                                            string iecSize = pThisFanResult.GetIECSize().ToString();

                                                            // nCount++ numbers the rows from 0 in the order they
                                                            // are written; the remaining fields follow the first
                                                            // header's columns.
                                                            modelCode = string.Format("{0};{1}{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};{13};{14};{15};{16};{17};{18};{19};{20};{21};{22};{23};{24};{25}", new object[] { nCount++, sFanCode, sMotorCode, sFanCode, sMotorCode, tEnvironType, tType, tControlIdx, tHubIdx, tThermisIdx, fanCodePart1, fanCodePart2, fanCodePart3, fanCodePart4, fanCodePart5, motorCodePart1, motorCodePart2 , motorCodePart3, motorCodePart4, motorCodePart5, motorCodePart6, iecSize, motorRatedPower, motorManufacturer, pThisFanResult.GetFanID(), pThisFanResult.GetMotorID() });
                                                            double dTotalWeight = pThisFanResult.GetFanWeights() + pThisFanResult.GetMotorWeight();
                                                            // strHeader is reused for each row's data part,
                                                            // formatted in the second header's column order.
                                                            strHeader = string.Format(";{0:0.#};{1:0.#};{2:0.#};{3:0.##};{4:0.#};{5:0.##};{6:0.##};{7};{8:0.#};{9};{10};{11:0.##};{12:0.#};{13};{14:0.0};{15};{16}\n", new object[] { dTotalWeight, pThisFanResult.GetFanWeights(), pThisFanResult.GetMotorWeight(), pThisFanResult.GetPeakAirflowForFMEGcalc(), pThisFanResult.GetPeakPressureForFMEGcalc(), pThisFanResult.GetPeakSFPForFMEGcalc(), pThisFanResult.GetPeakMainsPowerForFMEGcalc(), pThisFanResult.GetPeakRPMForFMEGcalc(), pThisFanResult.GetPeakNetaForFMEGcalc(), pThisFanResult.GetFMEGValue(), pThisFanResult.GetFMEGMinCurrValue(), pThisFanResult.GetAirflowSensorKFactor(), pThisFanResult.GetMaxHzAtStandardDensity(), pThisFanResult.GetVSDFlag(), pThisFanData.m_MaximumRPM, pThisFanResult.GetTempFanLabel(), pThisFanResult.GetMaxFanRPMSpeed() });
                                                            vsResults.Add(modelCode + strHeader);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            bool firstSolution = true;

                                            foreach (ResultSelectionData pThisFanResult in pMotorSolutionSet)
                                            {
                                                if (!firstSolution)
                                                {
                                                    pLocalSelectionData.AddResult(pThisFanResult);
                                                }
                                                else
                                                {
                                                    firstSolution = false;
                                                }
                                            }
                                        }
                                        pLocalInputData.Duplicate(pInputData);
                                    }
                                }
                                pFanPerfData.Clear();
                            }
                        }
                    }
                }
            }
        }
        // The file name is joined with a backslash and any existing file is overwritten.
        string strTargetFile = pInputData.GetDataPath() + "\\ProductList.csv";
        // Any exception while opening or writing leaves only the "Failed to Open" message; no rows
        // are kept elsewhere.
        try
        {
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(strTargetFile))
            {
                foreach (string line in vsResults)
                {
                    file.WriteLine(line);
                }
            }
            strResultXML = strTargetFile + " Written succesfully";
        }
        catch
        {
            strResultXML = strTargetFile + " Failed to Open";
        }
    }

    /// <summary>
    /// First tries the data manager's fan code mapping and the customer's fan list. Otherwise the
    /// ID is a base plus the three size digits; for example, "GPEV-1-00-450" gives 74000 + 450 =
    /// 74450, or 64450 with the flag. An unknown prefix has base 0, giving 450. Combined fan-motor
    /// constructions replace the built ID with a database lookup.
    /// </summary>
    public int GetFanIDFromModelCode(string strModelCode, _FS_ENUMS.eFAN_CONSTRUCTION nFanConstruction, List<long> adwCustomerFanIDs, bool bIsJonkoping)
    {
        // The result is -1 when the code names no fan: a known fan code with no fan for this
        // customer, or a code too short to carry the size digits at 10..12.
        int nReturnFanID = -1;
        string strFanCode = "";
        if (this.m_pDataManager.GetFanCodeFromFanMotorCode(strModelCode, ref strFanCode))
        {
            FanPerfItem fan = m_pDataManager.GetFanPerfFromFanCode(strFanCode, adwCustomerFanIDs);
            if (fan != null)
            {
                nReturnFanID = fan.m_FanID;
            }
        }
        else if (strModelCode.Length >= 13)
        {
            nReturnFanID = 0;
            string strFirst4 = strModelCode.Substring(0, 4);
            // '1' at character 9 selects the internal-rotor ID range.
            if (strModelCode[8] == '1')
            {
                nReturnFanID = 75000;
                if (bIsJonkoping)
                {
                    nReturnFanID = 65000;
                }
            }
            else if (strFirst4 == "GPEB" || strFirst4 == "GPLB")
            {
                nReturnFanID = 73000;
                if (bIsJonkoping)
                {
                    nReturnFanID = 63000;
                }
            }
            else if (strFirst4 == "GPEV")
            {
                nReturnFanID = 74000;
                if (bIsJonkoping)
                {
                    nReturnFanID = 64000;
                }
            }
            string strFanSize = strModelCode.Substring(10, 3);
            // Int32.Parse throws on non-digits. SetInputsBasedOnModelCode checks the first code it
            // passes with TryParse before calling.
            nReturnFanID += Int32.Parse(strFanSize);
            if (this.m_pDataManager.IsCombinedFanMotorPerf(nFanConstruction))
            {
                nReturnFanID = this.m_pDataManager.GetFanIDForFanMotorCombo(strModelCode, (int)nFanConstruction, this.m_nCustomerID);
            }
        }
        return nReturnFanID;
    }

    /// <summary>
    /// Calculates a fixed fan at a given quantity into the selection's head result, using
    /// caller-supplied curve data and no arrangement. It then selects motors and sets mains power
    /// for each motor solution. A fan ID of 0 or an empty curve returns ErrOk without any work.
    /// </summary>
    public _FS_ENUMS.eFS_ERROR CalculateForcedFanSelection(SelectionData pSelectionData, FanPerfItem pThisFanData, List<FanCurveDataItem> fanCurveData, int nFanQuantity)
    {
        _FS_ENUMS.eFS_ERROR eReturn = _FS_ENUMS.eFS_ERROR.ErrOk;
        int lFanID = pThisFanData.m_FanID;
        InputSelectionData pInputData = pSelectionData.GetInputData();
        ResultSelectionData pFanResult = pSelectionData.GetResultHeadPosition();
        bool bUsingLinkedMotors = false;
        _FS_ENUMS.eFAN_CONSTRUCTION nFanConstruction = pInputData.GetFanConstruction();
        if ((lFanID != 0) && (fanCurveData.Count > 0))
        {
            List<SoundCorrectionFactorsItem> vSoundData = new List<SoundCorrectionFactorsItem>();
            this.m_pDataManager.GetSoundData(vSoundData, lFanID);
            eReturn = this.CalculateFanPerformance(pSelectionData, pFanResult, pThisFanData, fanCurveData, vSoundData, nFanQuantity, null);
            if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
            {
                if (pFanResult.GetSuccessFlag() == _FS_ENUMS.eFS_ERROR.ErrOk)
                {
                    List<ResultSelectionData> pMotorList = new List<ResultSelectionData>();
                    pMotorList.Add(pFanResult);
                    float fMaxFanPowerReturn = 0.0f;
                    if (nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_BLADE_EVO || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.VAV_EVOLUTION)
                    {
                        fMaxFanPowerReturn = this.GetMaxPowerFromFanCurveData(fanCurveData);
                    }

                    // Linked motors are always off on this path, and the quantity is passed to
                    // motor selection as given.
                    int motorSelectReturn = this.m_motorSelect.DoSelectMotor(this.m_pDataManager, pSelectionData, pThisFanData, ref pMotorList, _FS_ENUMS.eFAN_FAMILY.FAN_ALL, this.m_nCustomerID, ref eReturn, false, bUsingLinkedMotors, fMaxFanPowerReturn, nFanQuantity);
                    
                    // With no motor solution the head result gets the error as message and flag.
                    if (motorSelectReturn == 0)
                    {
                        pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
                        pFanResult.SetSuccessFlag(eReturn);

                        bool first = true;
                        foreach (ResultSelectionData motorSolution in pMotorList)
                        {
                            if (!first)
                            {
                                pSelectionData.AddResult(pFanResult);
                            }
                            else
                            {
                                first = false;
                            }
                        }
                    }
                    else
                    {
                        bool first = true;
                        foreach (ResultSelectionData motorSolution in pMotorList)
                        {
                            // Each motor solution is worked on in turn; the first is the head
                            // result, already in the selection.
                            pFanResult = motorSolution;
                            if (!first)
                            {
                                pSelectionData.AddResult(pFanResult);
                            }
                            else
                            {
                                first = false;
                            }

                            // Same part-load limit rule as in CalculateSingleFan: a model code
                            // longer than ten characters sets the limit to 0.
                            float fMinPowerForEnergyCalculations = this.m_pDataManager.GetSFPPartLoadLimitForFanFamily(pInputData.GetFanConstruction());
                            if (pInputData.GetModelCode().Length > 10)
                            {
                                fMinPowerForEnergyCalculations = 0.0f;
                            }

                            int customerID = 0;
                            string customerCode = "";
                            string customerPassword = "";
                            string customerCountry = "";

                            this.m_pDataManager.GetCustomerCodeAndIDFromPassword(pInputData.GetPassword(), ref customerID, ref customerCode, ref customerPassword, ref customerCountry);

                            float controlEffyForPowerCalc = 0f;
                            float motorEffyForPowerCalc = 0f;
                            float fFanShaftPower = (float)pFanResult.GetFanShaftPower();
                            float powerFromMains = 0f;
                            float dFanEfficiency = 0f;
                            m_energyCalcs.DoEnergyCalculation(pSelectionData, pFanResult, this.m_nCustomerID == 999, fMinPowerForEnergyCalculations, customerCountry, ref controlEffyForPowerCalc, ref motorEffyForPowerCalc);
                            MotorPerfItem pSelectedMotor = pFanResult.GetSelectedMotor();
                            // The load fraction here is shaft power over motor m_Power1, without
                            // dividing by the fan quantity.
                            float loadFraction = fFanShaftPower / pSelectedMotor.m_Power1;
                            ECoEffsItem pItem = new ECoEffsItem();

                            bool bGotCoEffs = this.m_pDataManager.GetPowerVoltageCoEffs(pThisFanData.m_FanID, pFanResult.GetSelectedMotor().m_Frequency, pFanResult.GetSelectedMotor().m_Power1, pFanResult.GetSelectedMotor().m_Poles, ref pItem);

                            if (this.m_pDataManager.IsCombinedFanMotorPerf(pInputData.GetFanConstruction()) | bGotCoEffs)
                            {
                                // The speed ratio is against the fan's maximum RPM. Mains power is
                                // shaft power times the polynomial, with no division by motor
                                // efficiency.
                                double speedRatio = pFanResult.GetFanRPM() / pThisFanData.m_MaximumRPM;
                                double mainsPowerFactor = pItem.m_fPowerCoeffA * Math.Pow(speedRatio, 5) +
                                    pItem.m_fPowerCoeffB * Math.Pow(speedRatio, 4) +
                                    pItem.m_fPowerCoeffC * Math.Pow(speedRatio, 3) +
                                    pItem.m_fPowerCoeffD * Math.Pow(speedRatio, 2) +
                                    pItem.m_fPowerCoeffE * speedRatio +
                                    pItem.m_fPowerCoeffF;
                                double mainsPower = pFanResult.GetFanShaftPower() * mainsPowerFactor;
                                double fanMotorStaticEfficiency = pFanResult.GetTotalStaticPressure() * pInputData.GetAirflow() / 10.0 / mainsPower;
                                pFanResult.SetMaxImpellerPwr(pThisFanData.m_MaximumKW);
                                pFanResult.SetPowerFromMains1(mainsPower);
                                pFanResult.SetFanMotorStaticEfficiency(fanMotorStaticEfficiency);
                                pFanResult.SetFanMotorTotalEfficiency(0.0);
                            }
                            else
                            {
                                string strPowerType = pSelectedMotor.m_Poles.ToString();
                                float[] fPowerFromMainsCoeffs = new float[9];
                                string strModelType = "CALC_NEW";
                                bool bCurve1 = true;

                                // Always uses the CALC_NEW model type and the plain load fraction.
                                this.m_pDataManager.GetPowerFromMainsCoeffs(pSelectedMotor.m_Power1, strPowerType, strModelType, bCurve1, fPowerFromMainsCoeffs);
                                 
                                m_energyCalcs.CalculatePowerFromMainsQuavevel2011(pInputData.GetControl(), motorEffyForPowerCalc, pSelectedMotor.m_Efficiency4_4, fFanShaftPower, loadFraction, fPowerFromMainsCoeffs, ref powerFromMains, ref dFanEfficiency);
                                // Below the part-load limit the result keeps the mains power it
                                // already held.
                                if (loadFraction >= fMinPowerForEnergyCalculations)
                                {
                                    pFanResult.SetPowerFromMains1(powerFromMains);
                                }
                            }
                        }
                    }
                }
                else
                {
                    pFanResult.SetRunMessage(SharedFunctions.UtilityFunctions.TranslateSuccessFlag(eReturn));
                    pFanResult.SetSuccessFlag(eReturn);
                }
            }
            vSoundData.Clear();
        }
        return eReturn;
    }

    /// <summary>
    /// Sets the limits from the curve points with the lowest and highest airflow, each paired with
    /// that point's pressure. For example, points (1.0, 800), (2.0, 600) and (3.0, 300) give qMin
    /// 1.0, pMin 800, qMax 3.0 and pMax 300. Ties keep the first point and null points are skipped.
    /// An empty list returns false with qMax and pMax at 0.
    /// </summary>
    public bool GetFanLimits(List<FanCurveDataItem> fanCurveData, ref float fPLimMin, ref float fPLimMax, ref float fQLimMin, ref float fQLimMax)
    {
        // A large start value, so the first point always replaces it.
        fPLimMin = fQLimMin = 2.1474836E+09f;
        fPLimMax = fQLimMax = 0f;
        foreach (FanCurveDataItem curveData in fanCurveData)
        {
            if (curveData != null)
            {
                if (fQLimMax < curveData.m_Airflow)
                {
                    fPLimMax = curveData.m_Pressure;
                    fQLimMax = curveData.m_Airflow;
                }
                if (fQLimMin > curveData.m_Airflow)
                {
                    fPLimMin = curveData.m_Pressure;
                    fQLimMin = curveData.m_Airflow;
                }
            }
        }
        return fPLimMax > 0f && fQLimMax > 0f;
    }

    /// <summary>
    /// Returns the pressure, airflow, power and efficiency of the curve point with the highest
    /// efficiency; ties keep the first such point. fPower is not reset, so it keeps the caller's
    /// value when no point has positive efficiency. The result is false when no point was found.
    /// </summary>
    public bool GetOperationAtMaxEffy(List<FanCurveDataItem> fanCurveData, ref float fPressue, ref float fAirflow, ref float fPower, ref float fEfficiency)
    {
        fEfficiency = 0f;
        fPressue = 0f;
        fAirflow = 0f;
        foreach (FanCurveDataItem curveData in fanCurveData)
        {
            if (curveData != null)
            {
                if (curveData.m_Efficiency > fEfficiency)
                {
                    fPressue = curveData.m_Pressure;
                    fAirflow = curveData.m_Airflow;
                    fPower = curveData.m_Power;
                    fEfficiency = curveData.m_Efficiency;
                }
            }
        }
        return fAirflow > 0f;
    }

    public PlugDataManager GetDataManager()
    {
        return this.m_pDataManager;
    }

    public void GenerateFanMotorPrices(string strInputs, SelectionData pSelectionData, string strResultXML)
    {
    }

    /// <summary>
    /// Rejects a fan only when a taper hub is requested and the fan has none; every other
    /// combination passes.
    /// </summary>
    public bool IsHubSelectionValidForFan(FanPerfItem pThisFanData, InputSelectionData pInputData)
    {
        bool hubSelectionOk = true;

        if ((pThisFanData.m_bTaperHubAvailable == false) && (pInputData.GetHubType() == _FS_ENUMS.eHUB_TYPE.HtTaper))
        {
            hubSelectionOk = false;
        }

        return hubSelectionOk;
    }

    /// <summary>
    /// Filters a candidate fan by construction and nominal size and, when it passes, stores its
    /// size text for code generation. A model code longer than ten characters accepts every fan
    /// without filtering.
    /// </summary>
    public bool ShouldRunThisFan(SelectionData pSelectionData, FanPerfItem pFanPerfItem)
    {
        bool bShouldRun = true;
        InputSelectionData pInputData = pSelectionData.GetInputData();
        int nMaxFanSize = pInputData.GetMaxFanSize();
        int currentMinFanSize = pInputData.GetMinFanSize();
        float fLocalWheelDiameter = pFanPerfItem.m_ImpellerDiameter;
        float fLocalWheelNomDiameter = pFanPerfItem.m_NominalDiameter;

        // The +0.01 keeps float error from dropping a unit. For example, 0.45f × 100 is 44.99999,
        // +0.01 truncates to 45, times 10 gives 450, and the stored text becomes "045".
        int nLocalWheelDiameter = 10 * (int)((double)(fLocalWheelDiameter * 100f) + 0.01);
        if (pInputData.GetModelCode().Length > 10)
        {
            m_strFanSize = String.Format("{0:000}", nLocalWheelDiameter / 10);
            return true;
        }

        if ((int)pInputData.GetFanConstruction() != pFanPerfItem.m_FanConstruction)
        {
            bShouldRun = false;
        }
        // Nominal size in thousandths, with a small offset against truncation. For example, 0.5
        // gives 500, which a maximum of 450 rejects. A minimum or maximum of 0 means no limit.
        int nLocalWheelNomDiameter = (int)((fLocalWheelNomDiameter + 0.0001) * 1000.0);
        if (nLocalWheelNomDiameter > nMaxFanSize && nMaxFanSize != 0)
        {
            bShouldRun = false;
        }
        if (nLocalWheelNomDiameter < currentMinFanSize && currentMinFanSize != 0)
        {
            bShouldRun = false;
        }
        if (bShouldRun)
        {
            m_strFanSize = String.Format("{0:000}", nLocalWheelDiameter / 10);
        }

        return bShouldRun;
    }

    /// <summary>
    /// Returns the first code found in this order: a fixed Atex code for Atex FcHorz; a database
    /// model code looked up by the result's current fan code; for FcHorz and EVOLUTION_FAN, the
    /// fan's own code plus IEC size; the fan's stored code when longer than five characters.
    /// Otherwise the code is assembled from the customer's product group, construction,
    /// environment, hub, m_strFanSize and a size code.
    /// </summary>
    public string GenerateFanCode(InputSelectionData pInputs, ResultSelectionData pResult, FanPerfItem pThisFanData)
    {
        _FS_ENUMS.eFAN_CONSTRUCTION fanConstruction = pInputs.GetFanConstruction();
        _FS_ENUMS.eENVIRONMENT fanEnvironment = pInputs.GetEnvironment();
        string customerCode = "";
        double dFanSize = 0.0;
        int fanSize = 0;

        string sizeCode = "";
        string fanOddEven = "-0";
        if (fanEnvironment == _FS_ENUMS.eENVIRONMENT.EnvAtex && fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz)
        {
            return GetAtexFanCode(fanConstruction);
        }

        if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECI ||
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz ||
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN ||
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_EVO)
        {
            string strLookUp = pResult.GetFanCode();
            int nMotorManufacturer = pInputs.GetMotorManufacturer();
            _FS_ENUMS.eCONTROL_TYPE nControlType = pInputs.GetControl();

            string modelCodeFromLookUp = "";
            // The lookup key is the fan code already set on the result, together with manufacturer
            // and control. Both customer code arguments are the empty string.
            if (m_pDataManager.LookUpSpecificModelCode(strLookUp, nMotorManufacturer, nControlType, customerCode, customerCode, ref modelCodeFromLookUp))
            {
                return modelCodeFromLookUp;
            }
            else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN)
            {
                modelCodeFromLookUp = pThisFanData.m_strFanCode;
                dFanSize = pResult.GetIECSize();
                // IEC size over ten, truncated. For example, 112 gives "11" and a code ending
                // "-11-0", or "-11-1" for Atex and EVOLUTION_FAN, whose Atex size code is "13"
                // with EB replaced by LB.
                fanSize = (int)(dFanSize / 10.0);
                if ((fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz) || (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_EVO))
                {
                    if (fanEnvironment == _FS_ENUMS.eENVIRONMENT.EnvAtex)
                    {
                        sizeCode = "13";
                        modelCodeFromLookUp = modelCodeFromLookUp.Replace("EB", "LB");
                    }
                    else
                    {
                        sizeCode = String.Format("{0:00}", fanSize);
                    }
                }
                modelCodeFromLookUp += "-";
                modelCodeFromLookUp += sizeCode;
                fanOddEven = "-0";
                if (fanEnvironment == _FS_ENUMS.eENVIRONMENT.EnvAtex || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN)
                {
                    fanOddEven = "-1";
                }
                modelCodeFromLookUp += fanOddEven;
                return modelCodeFromLookUp;
            }
        }
        if (pThisFanData != null)
        {
            string strTemp = pThisFanData.m_strFanCode;

            strTemp = strTemp.Trim();
            if (!String.IsNullOrEmpty(strTemp) && strTemp.Length > 5)
            {
                return strTemp;
            }
        }
        
        string strSpecialFan = "GP";
        string customerCountry = "";
        string strCustomerCode = "";
        int nCustomerID = 0;
        int nModule = 0;
        int nProductGroup = 0;
        int nCustomerFan = 0;
        
        // The product group decides the prefix rules: 0 keeps GP, 1 uses GM for ECI, and any other
        // group adds no letters or environment digit.
        this.m_pDataManager.GetCustomerDetailsFromPassword(pInputs.GetPassword(), ref nCustomerID, ref strCustomerCode, ref customerCountry, ref customerCode, ref nProductGroup, ref nModule, ref nCustomerFan);
        if (nProductGroup == 0)
        {
            switch (fanConstruction)
            {
                case _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz:
                case _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_IEC:
                case _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR:
                    if (_FS_ENUMS.eENVIRONMENT.EnvAtex == fanEnvironment)
                    {
                        strSpecialFan += "LB";
                    }
                    else
                    {
                        strSpecialFan += "EB";
                    }
                    break;

                default:
                    if (pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC)
                    {
                        strSpecialFan += "EV";
                    }
                    else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
                    {
                        strSpecialFan += "PM";
                    }
                    break;
            }

            // Any hub other than standard counts as taper, giving "-2-" instead of "-1-".
            bool hubSelectionIsTaper = pInputs.GetHubType() != _FS_ENUMS.eHUB_TYPE.HtStandard;
            switch (fanEnvironment)
            {
                case _FS_ENUMS.eENVIRONMENT.EnvNormal:
                    if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_EVO)
                    {
                        strSpecialFan += hubSelectionIsTaper ? "-2-" : "-1-";
                    }
                    else
                    {
                        strSpecialFan += "-3-";
                    }
                    break;
                case _FS_ENUMS.eENVIRONMENT.EnvAtex:
                    strSpecialFan += "-8-";
                    break;
                case _FS_ENUMS.eENVIRONMENT.EnvMarine:
                    strSpecialFan += "-9-";
                    break;
                default:
                    break;
            }
        }
        else if (nProductGroup == 1)
        {
            if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECI)
            {
                strSpecialFan = "GM";
            }
            switch (fanConstruction)
            {
                case _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz:
                case _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR:
                case _FS_ENUMS.eFAN_CONSTRUCTION.ECI:
                    if (_FS_ENUMS.eENVIRONMENT.EnvAtex == fanEnvironment)
                    {
                        strSpecialFan += "LB";
                    }
                    else
                    {
                        strSpecialFan += "EB";
                    }
                    break;

                default:
                    if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_IEC || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC)
                    {
                        strSpecialFan += "EC";
                    }
                    else if (pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN)
                    {
                        strSpecialFan += "EV";
                    }
                    else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
                    {
                        strSpecialFan += "PM";
                    }
                    break;
            }

            bool hubSelectionIsTaper = pInputs.GetHubType() != _FS_ENUMS.eHUB_TYPE.HtStandard;
            switch (fanEnvironment)
            {
                case _FS_ENUMS.eENVIRONMENT.EnvNormal:
                    if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
                    {
                        strSpecialFan += hubSelectionIsTaper ? "-2-" : "-1-";
                    }
                    else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC)
                    {
                        strSpecialFan += "-4-";
                    }
                    else
                    {
                        strSpecialFan += "-3-";
                    }
                    break;
                case _FS_ENUMS.eENVIRONMENT.EnvAtex:
                    strSpecialFan += "-8-";
                    break;
                case _FS_ENUMS.eENVIRONMENT.EnvMarine:
                    strSpecialFan += "-9-";
                    break;
                default:
                    break;
            }
        }
        // Only ECEI_INTERNAL_ROTOR gets "01-"; every other construction gets "00-".
        if (fanConstruction != _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR)
        {
            strSpecialFan += "00-";
        }
        else
        {
            strSpecialFan += "01-";
        }
        strSpecialFan += m_strFanSize;
        strSpecialFan += "-";
        dFanSize = pResult.GetIECSize();
        fanSize = (int)(dFanSize / 10.0);
        sizeCode = "";
        if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR)
        {
            if (fanEnvironment == _FS_ENUMS.eENVIRONMENT.EnvAtex)
            {
                sizeCode = "13";
            }
            else
            {
                sizeCode = String.Format("{0:00}", fanSize);
            }
        }
        else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
        {
            // PM plug fans with IEC size exactly 71 get "06"; other sizes use size over ten, for
            // example 80 gives "08".
            if (dFanSize == 71.0)
            {
                sizeCode = "06";
            }
            else
            {
                sizeCode = String.Format("{0:00}", fanSize);
            }
        }
        else
        {
            // Other constructions use "1" plus the last digit of the result's fan ID.
            // CalculateFanPerformance sets that ID only on success, so an earlier call uses the
            // result's previous value. For example, ECIS_IEC in product group 0, normal
            // environment, size "045" and ID 73452 gives "GPEB-3-00-045-12-0".
            int localFanID = pResult.GetFanID();
            sizeCode = "1";
            string strTemp = localFanID.ToString();
            sizeCode += strTemp.Substring(strTemp.Length - 1);
        }
        strSpecialFan += sizeCode;
        fanOddEven = "-0";
        if (fanEnvironment == _FS_ENUMS.eENVIRONMENT.EnvAtex || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN)
        {
            fanOddEven = "-1";
        }
        strSpecialFan += fanOddEven;

        return strSpecialFan;
    }

    /// <summary>
    /// Same sequence as the three-argument overload, with three differences: a custom motor
    /// selection returns GetCustomMotorFanCode first, the database lookup uses strBaseFanCode as
    /// its key, and in product group 0 a normal-environment LARGE_EVO gets "-3-".
    /// </summary>
    public string GenerateFanCode(InputSelectionData pInputs, ResultSelectionData pResult, FanPerfItem pThisFanData, string strBaseFanCode)
    {
        _FS_ENUMS.eFAN_CONSTRUCTION fanConstruction = pInputs.GetFanConstruction();
        _FS_ENUMS.eENVIRONMENT fanEnvironment = pInputs.GetEnvironment();
        string customerCode = "";
        double dFanSize = 0.0;
        int fanSize = 0;

        string sizeCode = "";
        string fanOddEven = "-0";
        if (pInputs.IsCustomMotorSelection)
        {
            return GetCustomMotorFanCode(pInputs, pResult, pThisFanData, pThisFanData.m_strFanCode);
        }
        if (fanEnvironment == _FS_ENUMS.eENVIRONMENT.EnvAtex && fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz)
        {
            return GetAtexFanCode(fanConstruction);
        }

        if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECI ||
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz ||
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_EVO ||
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN)
        {          
            string strLookUp = strBaseFanCode;
            int nMotorManufacturer = pInputs.GetMotorManufacturer();
            _FS_ENUMS.eCONTROL_TYPE nControlType = pInputs.GetControl();

            string modelCodeFromLookUp = "";
            if (m_pDataManager.LookUpSpecificModelCode(strLookUp, nMotorManufacturer, nControlType, customerCode, customerCode, ref modelCodeFromLookUp))
            {
                return modelCodeFromLookUp;
            }
            else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN)
            {
                modelCodeFromLookUp = pThisFanData.m_strFanCode;
                fanSize = (int)(pResult.GetIECSize() / 10.0);
                if ((fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN ||
                     fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz ||
                     fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR))
                {
                    if (fanEnvironment == _FS_ENUMS.eENVIRONMENT.EnvAtex)
                    {
                        sizeCode = "13";
                        modelCodeFromLookUp = modelCodeFromLookUp.Replace("EB", "LB");
                    }
                    else
                    {
                        sizeCode = String.Format("{0:00}", fanSize);
                    }
                }
                modelCodeFromLookUp += "-";
                modelCodeFromLookUp += sizeCode;
                fanOddEven = "-0";
                if (fanEnvironment == _FS_ENUMS.eENVIRONMENT.EnvAtex ||
                    fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN)
                {
                    fanOddEven = "-1";
                }
                modelCodeFromLookUp += fanOddEven;
                return modelCodeFromLookUp;
            }
        }
        if (pThisFanData != null)
        {
            string strTemp = pThisFanData.m_strFanCode;

            strTemp = strTemp.Trim();
            if (!String.IsNullOrEmpty(strTemp) && strTemp.Length > 5)
            {
                return strTemp;
            }
        }

        string strSpecialFan = "GP";
        string customerCountry = "";
        string strCustomerCode = "";
        int nCustomerID = 0;
        int nModule = 0;
        int nProductGroup = 0;
        int nCustomerFan = 0;

        this.m_pDataManager.GetCustomerDetailsFromPassword(pInputs.GetPassword(), ref nCustomerID, ref strCustomerCode, ref customerCountry, ref customerCode, ref nProductGroup, ref nModule, ref nCustomerFan);
        if (nProductGroup == 0)
        {
            switch (fanConstruction)
            {
                case _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz:
                case _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_IEC:
                case _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR:
                    if (_FS_ENUMS.eENVIRONMENT.EnvAtex == fanEnvironment)
                    {
                        strSpecialFan += "LB";
                    }
                    else
                    {
                        strSpecialFan += "EB";
                    }
                    break;

                default:
                    if (pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC)
                    {
                        strSpecialFan += "EV";
                    }
                    else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
                    {
                        strSpecialFan += "PM";
                    }
                    break;
            }

            bool hubSelectionIsTaper = pInputs.GetHubType() != _FS_ENUMS.eHUB_TYPE.HtStandard;
            switch (fanEnvironment)
            {
                case _FS_ENUMS.eENVIRONMENT.EnvNormal:
                    if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN ||
                        fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz ||
                        fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR ||
                        fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz ||
                        fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
                    {
                        strSpecialFan += hubSelectionIsTaper ? "-2-" : "-1-";
                    }
                    else
                    {
                        strSpecialFan += "-3-";
                    }
                    break;
                case _FS_ENUMS.eENVIRONMENT.EnvAtex:
                    strSpecialFan += "-8-";
                    break;
                case _FS_ENUMS.eENVIRONMENT.EnvMarine:
                    strSpecialFan += "-9-";
                    break;
                default:
                    break;
            }
        }
        else if (nProductGroup == 1)
        {
            if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECI)
            {
                strSpecialFan = "GM";
            }
            switch (fanConstruction)
            {
                case _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz:
                case _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR:
                case _FS_ENUMS.eFAN_CONSTRUCTION.ECI:
                    if (_FS_ENUMS.eENVIRONMENT.EnvAtex == fanEnvironment)
                    {
                        strSpecialFan += "LB";
                    }
                    else
                    {
                        strSpecialFan += "EB";
                    }
                    break;

                default:
                    if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_IEC || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC)
                    {
                        strSpecialFan += "EC";
                    }
                    else if (pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN)
                    {
                        strSpecialFan += "EV";
                    }
                    else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
                    {
                        strSpecialFan += "PM";
                    }
                    break;
            }

            bool hubSelectionIsTaper = pInputs.GetHubType() != _FS_ENUMS.eHUB_TYPE.HtStandard;
            switch (fanEnvironment)
            {
                case _FS_ENUMS.eENVIRONMENT.EnvNormal:
                    if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN ||
                        fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz ||
                        fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR ||
                        fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz ||
                        fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
                    {
                        strSpecialFan += hubSelectionIsTaper ? "-2-" : "-1-";
                    }
                    else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC)
                    {
                        strSpecialFan += "-4-";
                    }
                    else
                    {
                        strSpecialFan += "-3-";
                    }
                    break;
                case _FS_ENUMS.eENVIRONMENT.EnvAtex:
                    strSpecialFan += "-8-";
                    break;
                case _FS_ENUMS.eENVIRONMENT.EnvMarine:
                    strSpecialFan += "-9-";
                    break;
                default:
                    break;
            }
        }
        if (fanConstruction != _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR)
        {
            strSpecialFan += "00-";
        }
        else
        {
            strSpecialFan += "01-";
        }
        strSpecialFan += m_strFanSize;
        strSpecialFan += "-";
        dFanSize = pResult.GetIECSize();
        fanSize = (int)(dFanSize / 10.0);
        sizeCode = "";
        if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR)
        {
            if (fanEnvironment == _FS_ENUMS.eENVIRONMENT.EnvAtex)
            {
                sizeCode = "13";
            }
            else
            {
                sizeCode = String.Format("{0:00}", fanSize);
            }
        }
        else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
        {
            if (dFanSize == 71.0)
            {
                sizeCode = "06";
            }
            else
            {
                sizeCode = String.Format("{0:00}", fanSize);
            }
        }
        else
        {
            int localFanID = pResult.GetFanID();
            sizeCode = "1";
            string strTemp = localFanID.ToString();
            sizeCode += strTemp.Substring(strTemp.Length - 1);
        }
        strSpecialFan += sizeCode;
        fanOddEven = "-0";
        if (fanEnvironment == _FS_ENUMS.eENVIRONMENT.EnvAtex || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN)
        {
            fanOddEven = "-1";
        }
        strSpecialFan += fanOddEven;

        return strSpecialFan;
    }

    /// <summary>
    /// Codes longer than nine characters become the first six characters, "-00-", characters 10 to
    /// 12, "-", the shaft-height code and "09". For example, "GPEB-1-00-450-11-0" with shaft height
    /// 112 gives "GPEB-1-00-450-1109". Shorter codes are returned unchanged. Codes of 10 to 12
    /// characters make Substring throw.
    /// </summary>
    private string GetCustomMotorFanCode(InputSelectionData pInputs, ResultSelectionData pResult, FanPerfItem pThisFanData, string strBaseFanCode)
    {
        string customMotorFanCode = strBaseFanCode;

        if (strBaseFanCode.Length > 9)
        {
            customMotorFanCode = strBaseFanCode.Substring(0, 6);
            customMotorFanCode += "-00-";
            customMotorFanCode += strBaseFanCode.Substring(10, 3);
            customMotorFanCode += "-";
            customMotorFanCode += DeriveIECCode((int)pResult.m_selectedMotor.m_ShaftHeight);
            customMotorFanCode += "09";
        }

        return customMotorFanCode;
    }

    /// <summary>
    /// Integer division by ten, padded to two digits: 90 gives "09" and 112 gives "11".
    /// </summary>
    private string DeriveIECCode(int shaftHeight)
    {
        shaftHeight = shaftHeight / 10;
        return shaftHeight.ToString("D2");
    }

    /// <summary>
    /// Checks and records in one step, so a second call with the same string returns false.
    /// Comparison is ordinal and case-sensitive.
    /// </summary>
    public bool IsUnique(string strStringToCheck, List<string> rlstrUniqueList)
    {
        bool bUnique = true;
        if (rlstrUniqueList.Contains(strStringToCheck))
        {
            bUnique = false;
        }
        else
        {
            rlstrUniqueList.Add(strStringToCheck);
        }
        return bUnique;
    }

    /// <summary>
    /// Pins this fan and motor into pSelData's inputs, including motor frequency. It then sweeps
    /// duty points along the system line through the fan's best efficiency point, calling
    /// CalculateSingleFan until one succeeds, and returns whether any did. pThisFanResult and the
    /// input airflow and pressure are left as the last attempt set them.
    /// </summary>
    public bool TestFanMotorComboWillSelect(SelectionData pSelData, ResultSelectionData pThisFanResult, FanPerfItem pFanPerfItem, List<FanCurveDataItem> rFanCurveData)
    {
        InputSelectionData pInputData = pSelData.GetInputData();
        bool fanMotorComboTested = false;
        bool fanResultOkToTest = true;
        double numTestPoints = 100.0;
        int nFanID = pFanPerfItem.m_FanID;

        pInputData.SetUserSpecMotorID(pThisFanResult.GetMotorID());
        pInputData.SetUserSpecFanID(nFanID);
        MotorPerfItem pSelectedMotor = pThisFanResult.GetSelectedMotor();
        if (pSelectedMotor != null)
        {
            pInputData.SetMotorFrequency(pSelectedMotor.m_Frequency);
        }
        float fMaxEffyPressue = 0f;
        float fMaxEffyAirflow = 0f;
        float fMaxEffyPower = 0f;
        float fMaxEffyEfficiency = 0f;
        this.GetOperationAtMaxEffy(rFanCurveData, ref fMaxEffyPressue, ref fMaxEffyAirflow, ref fMaxEffyPower, ref fMaxEffyEfficiency);
        float fAirflowLimitMin = pFanPerfItem.m_qLimMin;
        float fAirflowLimitMax = pFanPerfItem.m_qLimMax;

        if (fAirflowLimitMin == 9999f || fAirflowLimitMax == 9999f)
        {
            float pPUnusedMin = 0f;
            float pPUnusedMax = 0f;
            this.GetFanLimits(rFanCurveData, ref pPUnusedMin, ref pPUnusedMax, ref fAirflowLimitMin, ref fAirflowLimitMax);
        }
        // The step is a hundredth of the unscaled airflow range. For example, limits 1.0 to 3.0
        // give a step of 0.02.
        double dPointSeperation = (fAirflowLimitMax - fAirflowLimitMin) / numTestPoints;
        // k-factor through the best efficiency point. For example, pressure 600 at airflow 2.0
        // gives 150.
        double maxEffyKFactor = (double)fMaxEffyPressue / Math.Pow((double)fMaxEffyAirflow, 2.0);
        CFMEGCalculation fmegCalc = new CFMEGCalculation();

        // Limits are scaled by maximum speed over test speed. With 1800 and 1500 the sweep runs
        // from 1.2 to 3.6 in steps of 0.02, so up to 120 points.
        fAirflowLimitMin = pFanPerfItem.m_MaximumRPM / pFanPerfItem.m_TestRPM * fAirflowLimitMin;
        fAirflowLimitMax = pFanPerfItem.m_MaximumRPM / pFanPerfItem.m_TestRPM * fAirflowLimitMax;

        bool usingLinkedMotors = false;

        for (double dAirflow = (double)fAirflowLimitMin; dAirflow < fAirflowLimitMax && fanResultOkToTest; dAirflow = dAirflow + dPointSeperation)
        {
            float fActualCurveAirflow = 0f;
            float fActualCurvePressure = 0f;
            // Both airflow arguments are the sweep value, and the k-factor passed is the one
            // through the best efficiency point.
            fmegCalc.GetNextOperatingPoint((float)dAirflow, (float)dAirflow, (float)maxEffyKFactor, ref fActualCurveAirflow, ref fActualCurvePressure);
            pInputData.SetAirflow(fActualCurveAirflow);
            pInputData.SetStaticPressure(fActualCurvePressure);
            _FS_ENUMS.eFS_ERROR nFanCalcError = this.CalculateSingleFan(pSelData, pFanPerfItem, pThisFanResult, usingLinkedMotors, null);
            if (nFanCalcError == _FS_ENUMS.eFS_ERROR.ErrOk)
            {
                fanMotorComboTested = true;
                fanResultOkToTest = false;
            }
        }
        // If the main sweep fails, a second sweep runs from half the scaled minimum up to the
        // minimum, for example from 0.6 to 1.2, with the same step.
        for (double i = (double)(fAirflowLimitMin / 2f); i < fAirflowLimitMin && fanResultOkToTest; i = i + dPointSeperation)
        {
            float fActualCurveAirflow = 0f;
            float fActualCurvePressure = 0f;
            fmegCalc.GetNextOperatingPoint((float)i, (float)i, (float)maxEffyKFactor, ref fActualCurveAirflow, ref fActualCurvePressure);
            pInputData.SetAirflow(fActualCurveAirflow);
            pInputData.SetStaticPressure(fActualCurvePressure);
            _FS_ENUMS.eFS_ERROR nFanCalcError = this.CalculateSingleFan(pSelData, pFanPerfItem, pThisFanResult, usingLinkedMotors, null);
            if (nFanCalcError == _FS_ENUMS.eFS_ERROR.ErrOk)
            {
                fanMotorComboTested = true;
                fanResultOkToTest = false;
            }
        }
        return fanMotorComboTested;
    }

    /// <summary>
    /// Highest power on the curve. Returns 0 for an empty list or when no point has positive power.
    /// </summary>
    public float GetMaxPowerFromFanCurveData(List<FanCurveDataItem> fanCurveData)
    {
        float powerReturn = 0f;
        foreach (FanCurveDataItem curveData in fanCurveData)
        {
            if (powerReturn < curveData.m_Power)
            {
                powerReturn = curveData.m_Power;
            }
        }
        return powerReturn;
    }

    /// <summary>
    /// Returns 2 when the AHU is below the minimum size for the fan or the wall, 1 when it is below
    /// the maximum limit, and 0 otherwise. Constructions outside the listed group are never
    /// checked.
    /// </summary>
    public int CheckAHUCasingSize(int nFanConstruction, _FS_ENUMS.eCONNECTION_METHOD connectionMethod, int nSize, PlugFanWallArrangementItem arrangement, float fAhuWidth, float fAhuHeight)
    {
        int nReturn = 0;
        bool fanWall = false;
        if (arrangement != null)
        {
            if (arrangement.m_NumberOfFans > 1)
            {
                fanWall = true;
            }
        }

        int columns = 0;
        int rows = 0;
        if (fanWall)
        {
            // Columns are counted as non-zero entries, and rows as the largest entry. For example,
            // {2, 2, 1, 0, ...} gives 3 columns and 2 rows; both become 1 when there is no wall.
            for (int x = 0; x < DefineConstants.NumberOfFanColumns; x++)
            {
                if (arrangement.m_Columns[x] > 0)
                {
                    columns++;
                }
                if (arrangement.m_Columns[x] > rows)
                {
                    rows = arrangement.m_Columns[x];
                }
            }
        }

        if (columns == 0)
        {
            columns = 1;
        }
        if (rows == 0)
        {
            rows = 1;
        }

        _FS_ENUMS.eFAN_CONSTRUCTION fanConstruction = (_FS_ENUMS.eFAN_CONSTRUCTION)nFanConstruction;
        if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECI ||
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorzEc || 
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.SCROLL_FAN ||
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_BLADE_EVO ||
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.VAV_EVOLUTION ||
            fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_EXTERNAL_ROTOR_OUTLET_BOX || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_EVO)
        {
            int nWidthMin = 0;
            int nHeightMin = 0;
            int nWidthMax = 0;
            int nHeightMax = 0;
            this.m_pDataManager.GetAHUCasingSizeLimits(nFanConstruction, connectionMethod, nSize, fanWall, fAhuWidth, fAhuHeight, ref nWidthMin, ref nHeightMin, ref nWidthMax, ref nHeightMax);
            // Per-fan limits are multiplied by columns and rows. For example, a minimum width of
            // 600 with 3 columns needs a width of 1800.
            if (fAhuWidth < (float)(nWidthMin * columns) || fAhuHeight < (float)(nHeightMin * rows))
            {
                nReturn = 2;
            }
            else if (fAhuWidth < (float)(nWidthMax * columns) || fAhuHeight < (float)(nHeightMax * rows))
            {
                nReturn = 1;
            }
        }
        else
        {
            nReturn = 0;
        }
        return nReturn;
    }

    /// <summary>
    /// Copies the eight octave values in place into an existing array of at least eight elements.
    /// </summary>
    private void TransferSoundValues(SoundCorrectionFactorsItem pSoundVals, float[] result)
    {
        result[0] = pSoundVals.m_Octave1;
        result[1] = pSoundVals.m_Octave2;
        result[2] = pSoundVals.m_Octave3;
        result[3] = pSoundVals.m_Octave4;
        result[4] = pSoundVals.m_Octave5;
        result[5] = pSoundVals.m_Octave6;
        result[6] = pSoundVals.m_Octave7;
        result[7] = pSoundVals.m_Octave8;
    }

    /// <summary>
    /// Validates the inputs one rule at a time. Most rules only overwrite eReturn, so the last
    /// failing rule is the one reported; only the missing-control rule for ECI and FcHorzEc returns
    /// at once. The density and control-type rules run last, and a zero density is calculated and
    /// written back into the inputs.
    /// </summary>
    private _FS_ENUMS.eFS_ERROR CheckInputs(InputSelectionData pInputSelectionData)
    {
        _FS_ENUMS.eFS_ERROR eReturn = _FS_ENUMS.eFS_ERROR.ErrOk;
        string strPassword;

        if (pInputSelectionData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECI || pInputSelectionData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorzEc)
        {
            if (pInputSelectionData.GetControl() == _FS_ENUMS.eCONTROL_TYPE.CtNone)
            {
                return _FS_ENUMS.eFS_ERROR.SLIDERS_REQUIRE_CONTROL;
            }
        }

        // Only the normal and Atex environments are accepted here; any other environment, marine
        // included, fails.
        if (pInputSelectionData.GetEnvironment() != _FS_ENUMS.eENVIRONMENT.EnvNormal && pInputSelectionData.GetEnvironment() != _FS_ENUMS.eENVIRONMENT.EnvAtex)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrInvalidEnvironment;
        }

        _FS_ENUMS.eCONTROL_TYPE eControlStatus = pInputSelectionData.GetControl();

        if (eControlStatus == _FS_ENUMS.eCONTROL_TYPE.THREE_SPEEDS && pInputSelectionData.GetEnvironment() == _FS_ENUMS.eENVIRONMENT.EnvAtex)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ATEX_NOT_THREE_SPEED;
        }
        if (pInputSelectionData.GetEnvironment() == _FS_ENUMS.eENVIRONMENT.EnvAtex && pInputSelectionData.GetHubType() == _FS_ENUMS.eHUB_TYPE.HtTaper)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrTaperNotAvailableWithAtex;
        }
        // Only the operation-point motor selection method is accepted.
        if (pInputSelectionData.GetMotorSelectMethod() != _FS_ENUMS.eMOTOR_SEL_METHOD.MsmOperationPoint)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrMotorSelectMethodInvalid;
        }
        if (pInputSelectionData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.SCROLL_FAN && pInputSelectionData.GetInletScreen())
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrInletScreenInvalid;
        }
        if (pInputSelectionData.GetHubType() != _FS_ENUMS.eHUB_TYPE.HtStandard && pInputSelectionData.GetHubType() != _FS_ENUMS.eHUB_TYPE.HtTaper)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrTaperSelectionInvalid;
        }
        if (pInputSelectionData.GetHubType() != _FS_ENUMS.eHUB_TYPE.HtStandard && (pInputSelectionData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR || pInputSelectionData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_EVO))
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrTaperSelectionInvalid;
        }
        // RAL and RLT connections need both AHU sides of at least 100. A fan wall must use RLT.
        // Every other connection requires both sides to be 0.
        if (pInputSelectionData.GetConnectionMethod() == _FS_ENUMS.eCONNECTION_METHOD.CmRal || pInputSelectionData.GetConnectionMethod() == _FS_ENUMS.eCONNECTION_METHOD.CmRlt)
        {
            if (pInputSelectionData.GetAhuHeight() < 100 || pInputSelectionData.GetAhuWidth() < 100)
            {
                eReturn = _FS_ENUMS.eFS_ERROR.ErrConnectionMethodInvalid;
            }
            FanWallUtility fanWallUtil = new FanWallUtility();
            if (fanWallUtil.IsSelectingFanWall(pInputSelectionData))
            {
                if (pInputSelectionData.GetConnectionMethod() != _FS_ENUMS.eCONNECTION_METHOD.CmRlt)
                {
                    eReturn = _FS_ENUMS.eFS_ERROR.ErrConnectionMethodInvalid;
                }
            }
        }
        else
        {
            if (pInputSelectionData.GetAhuHeight() != 0 || pInputSelectionData.GetAhuWidth() != 0)
            {
                eReturn = _FS_ENUMS.eFS_ERROR.ErrConnectionMethodInvalid;
            }
        }
        if (pInputSelectionData.GetThermistor() != _FS_ENUMS.eTHERMISTOR.NoThermistor && pInputSelectionData.GetThermistor() != _FS_ENUMS.eTHERMISTOR.Thermistor && pInputSelectionData.GetThermistor() != _FS_ENUMS.eTHERMISTOR.Thermistor_Wired_Out)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrThermistorSelectionInvalid;
        }
        if (pInputSelectionData.GetStartingtimeCalculation() != _FS_ENUMS.eSTART_TIME_METHOD.StcDirect)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrStartcalcSelectionInvalid;
        }
        // The size order and sign checks apply only when both sizes are set; a 0 on either side
        // skips them.
        if (pInputSelectionData.GetMinFanSize() != 0 && pInputSelectionData.GetMaxFanSize() != 0)
        {
            if (pInputSelectionData.GetMinFanSize() > pInputSelectionData.GetMaxFanSize())
            {
                eReturn = _FS_ENUMS.eFS_ERROR.ErrMinFanSizeGtMax;
            }
            if (pInputSelectionData.GetMinFanSize() < 0 || pInputSelectionData.GetMaxFanSize() < 0)
            {
                eReturn = _FS_ENUMS.eFS_ERROR.ErrMinMaxValueInvalid;
            }
        }
        // A negative motor margin fails, and so does an Atex margin below 5.
        if (pInputSelectionData.GetMotorSelectionMargin() < 0 || (pInputSelectionData.GetEnvironment() == _FS_ENUMS.eENVIRONMENT.EnvAtex && pInputSelectionData.GetMotorSelectionMargin() < 5))
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrInvMotorMargin;
        }

        // Builds the customer's motor list filtered by phase, voltage and frequency. A
        // manufacturer of 0 means any manufacturer, and an empty filtered list is an error in any
        // case.
        TalveNia.MotorSelect.MotorTypes pMotorTypes = new TalveNia.MotorSelect.MotorTypes();
        m_pDataManager.GetMotorsForCustomer(m_nCustomerID, pMotorTypes, pInputSelectionData);
        strPassword = pInputSelectionData.GetPassword();
        pMotorTypes.Motor.RemoveAll(m => !this.m_pDataManager.CheckPhaseVoltageAndHz(m.MotorTypeID, pInputSelectionData.GetMotorPhase(), pInputSelectionData.GetMotorVoltage(), pInputSelectionData.GetMotorFrequency(), strPassword, pInputSelectionData.IsCustomMotorSelection));
        List<long> customerMotorIds = pMotorTypes.Motor.Select(m => m.MotorTypeID).ToList();

        int manufacturerId = pInputSelectionData.GetMotorManufacturer();
        if (!SharedFunctions.UtilityFunctions.IsNumberIdInArray((long)manufacturerId, customerMotorIds) && manufacturerId != 0)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrMotorTypeNotAvailable;
        }
        if (pMotorTypes.Motor.Count == 0)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrMotorTypeNotAvailable;
        }

        // Without a model code or a custom motor, the supply values are checked. ECIS, scroll and
        // outlet box fans need 50 or 60 Hz, 0, 230, 400 or 440 V and phase 0, 1 or 3. Other
        // constructions accept 0, 50 or 60 Hz, phase 1 or 3 and 230, 380, 400, 440 or 690 V.
        if (pInputSelectionData.GetModelCode().Length < 3 && !pInputSelectionData.IsCustomMotorSelection)
        {
            if (pInputSelectionData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_IEC ||
                pInputSelectionData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC ||
                pInputSelectionData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.SCROLL_FAN ||
                pInputSelectionData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_EXTERNAL_ROTOR_OUTLET_BOX)
            {
                if ((pInputSelectionData.GetMotorFrequency() != 50 && pInputSelectionData.GetMotorFrequency() != 60) || ((pInputSelectionData.GetMotorVoltage() != 230 && pInputSelectionData.GetMotorVoltage() != 0 && pInputSelectionData.GetMotorVoltage() != 400 && pInputSelectionData.GetMotorVoltage() != 440) || (pInputSelectionData.GetMotorPhase() != 1 && pInputSelectionData.GetMotorPhase() != 3 && pInputSelectionData.GetMotorPhase() != 0)))
                {
                    eReturn = _FS_ENUMS.eFS_ERROR.ErrVoltagePhaseFreqEntered;
                }
            }
            else
            {
                if ((pInputSelectionData.GetMotorFrequency() != 50 && pInputSelectionData.GetMotorFrequency() != 60 && pInputSelectionData.GetMotorFrequency() != 0) || ((pInputSelectionData.GetMotorPhase() != 1 && pInputSelectionData.GetMotorPhase() != 3) || (pInputSelectionData.GetMotorVoltage() != 230 && pInputSelectionData.GetMotorVoltage() != 380 && pInputSelectionData.GetMotorVoltage() != 400 && pInputSelectionData.GetMotorVoltage() != 440 && pInputSelectionData.GetMotorVoltage() != 690)))
                {
                    eReturn = _FS_ENUMS.eFS_ERROR.ErrVoltagePhaseFreqEntered;
                }
            }
        }

        _FS_ENUMS.eFAN_CONSTRUCTION fanConstructionType = pInputSelectionData.GetFanConstruction();
        double temperature = pInputSelectionData.GetTemperature();
        // Defaults are -50 to 40, raised to 80 for the listed constructions with no, inlet or
        // potentiometer control. The lookup below may replace both limits and the label.
        int fanTempMax = 40;

        int fanTempMin = -50;
        String strFanTempLabel = "";
        if (fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.ECI || fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz || fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR || fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_EVO)
        {
            switch (eControlStatus)
            {
                case _FS_ENUMS.eCONTROL_TYPE.CtNone:
                case _FS_ENUMS.eCONTROL_TYPE.INLET_CONTROL:
                case _FS_ENUMS.eCONTROL_TYPE.POTENTIOMETER:
                    fanTempMax = 80;
                    break;
            }
        }

        this.m_pDataManager.GetFanTemperatureLimits(this.m_nCustomerID, (int)fanConstructionType, pInputSelectionData.GetEnvironment(), pInputSelectionData.GetUserSpecMotorID(), SharedFunctions.UtilityFunctions.TranslateControlType(pInputSelectionData.GetControl()), "", ref fanTempMax, ref fanTempMin, ref strFanTempLabel);

        if (temperature < fanTempMin || temperature > fanTempMax)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrInvTemperature;
        }

        double elevation = pInputSelectionData.GetElevation();
        // Elevation must lie between 0 and 4000 inclusive.
        if (elevation < 0.0 || elevation > 4000.0)
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrInvElevation;
        }
        // A non-zero minimum below 10 Hz or a non-zero maximum above 100 Hz fails; 0 means the
        // limit is not set.
        if ((pInputSelectionData.GetMinOperatingHz() != 0 && pInputSelectionData.GetMinOperatingHz() < 10) || (pInputSelectionData.GetMaxOperatingHz() != 0 && pInputSelectionData.GetMaxOperatingHz() > 100))
        {
            eReturn = _FS_ENUMS.eFS_ERROR.ErrInvOperatinFreqRange;
        }
        // Density is filled and range-checked only when every earlier rule passed. A zero density
        // is calculated from temperature, humidity and elevation, stored in the inputs, and must
        // lie between 0.5 and 2.0.
        if (eReturn == _FS_ENUMS.eFS_ERROR.ErrOk)
        {
            double humidity = pInputSelectionData.GetHumidity();
            double density = pInputSelectionData.GetAirDensity();
            if (density == 0.0)
            {
                density = new SharedFunctions.CalculationRoutines().CalculateDensity(temperature, humidity, elevation);
                pInputSelectionData.SetAirDensity(density);
            }
            if (density < 0.5 || density > 2.0)
            {
                eReturn = _FS_ENUMS.eFS_ERROR.ErrInvDensity;
            }
        }
        // The control type is checked only without a model code: ECIS, scroll and outlet box fans
        // need voltage control; PM plug and VAV_EVOLUTION need three speeds or use-available; the
        // rest accept the five listed types.
        if (pInputSelectionData.GetModelCode().Length == 0)
        {
            if (fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_IEC || fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC || fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.SCROLL_FAN || fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_EXTERNAL_ROTOR_OUTLET_BOX)
            {
                if (eControlStatus != _FS_ENUMS.eCONTROL_TYPE.CtVoltage)
                {
                    eReturn = _FS_ENUMS.eFS_ERROR.ErrEcMotorsUseVoltCont;
                }
            }
            else if (fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded || fanConstructionType == _FS_ENUMS.eFAN_CONSTRUCTION.VAV_EVOLUTION)
            {
                if (eControlStatus != _FS_ENUMS.eCONTROL_TYPE.THREE_SPEEDS && eControlStatus != _FS_ENUMS.eCONTROL_TYPE.CtUseAvailable)
                {
                    eReturn = _FS_ENUMS.eFS_ERROR.ErrInvalidContType;
                }
            }
            else
            {
                switch (eControlStatus)
                {
                    case _FS_ENUMS.eCONTROL_TYPE.CtNone:
                    case _FS_ENUMS.eCONTROL_TYPE.INLET_CONTROL:
                    case _FS_ENUMS.eCONTROL_TYPE.POTENTIOMETER:
                    case _FS_ENUMS.eCONTROL_TYPE.THREE_SPEEDS:
                    case _FS_ENUMS.eCONTROL_TYPE.CtUseAvailable:
                        break;
                    default:
                        eReturn = _FS_ENUMS.eFS_ERROR.ErrInvalidContType;
                        break;
                }
            }
        }
        
        return eReturn;
    }

    /// <summary>
    /// Only Atex FcHorz fans with a code of at least 13 characters get a hub code: "HUJP-" for a
    /// standard hub, "HUMP-" otherwise, then "8-00-", the size digits, "-", IEC over ten and "-1".
    /// For example, size "450" and IEC 112 give "HUJP-8-00-450-11-1". Every other case returns an
    /// empty string.
    /// </summary>
    private string GenerateHubCode(InputSelectionData pInputs, ResultSelectionData pResult)
    {
        string strHubCode = "";
        _FS_ENUMS.eENVIRONMENT fanEnvironment = pInputs.GetEnvironment();
        _FS_ENUMS.eFAN_CONSTRUCTION fanConstruction = pInputs.GetFanConstruction();
        string strFanCode = pResult.GetFanCode();
        if (_FS_ENUMS.eENVIRONMENT.EnvAtex == fanEnvironment && fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz && strFanCode.Length >= 13)
        {
            if (pInputs.GetHubType() == _FS_ENUMS.eHUB_TYPE.HtStandard)
            {
                strHubCode = "HUJP-";
            }
            else
            {
                strHubCode = "HUMP-";
            }
            strHubCode += "8-00-";
            string strFanSize = strFanCode.Substring(10, 3);
            strHubCode += strFanSize;
            int nIecSize = (int)pResult.GetIECSize() / 10;
            string strIecSize = String.Format("{0:00.}", nIecSize);
            strHubCode = strHubCode + "-" + strIecSize + "-1";
        }
        return strHubCode;
    }

    /// <summary>
    /// Custom motor selections use the fan code, and the listed constructions use the combined
    /// fan-motor code. The rest build first four characters, "01", "02" or "00" by construction,
    /// "1" and the size digits. FcHorz, EVOLUTION_FAN and ECEI_INTERNAL_ROTOR stop there; others
    /// append the last digit of the fan ID.
    /// </summary>
    private string GenerateFanWeightCode(InputSelectionData pInputs, ResultSelectionData pResult)
    {
        string strWeightCode;
        string strFanCode = pResult.GetFanCode();
        _FS_ENUMS.eFAN_CONSTRUCTION fanConstruction = pInputs.GetFanConstruction();
        if (pInputs.IsCustomMotorSelection)
        {
            strWeightCode = strFanCode;
        }
        else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_BLADE_EVO || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.VAV_EVOLUTION || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECI || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.SCROLL_FAN || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_EXTERNAL_ROTOR_OUTLET_BOX || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_EVO)
        {
            strWeightCode = pResult.GetCombinedFanMotorCode();
        }
        else
        {
            string modelCode = strFanCode.Substring(0, 4);
            if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC)
            {
                modelCode += "01";
            }
            else if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded)
            {
                modelCode += "02";
            }
            else
            {
                modelCode += "00";
            }
            modelCode += "1";
            modelCode += strFanCode.Substring(10, 3);
            if (fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.FcHorz || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN || fanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR)
            {
                strWeightCode = modelCode;
            }
            else
            {
                string strFanID = pResult.GetFanID().ToString();
                modelCode += strFanID.Substring(strFanID.Length - 1);
                strWeightCode = modelCode;
            }
        }
        return strWeightCode;
    }

    /// <summary>
    /// Sets inlet and outlet sound on the result. Constructions outside the listed group use the
    /// octave corrections. Fans in the group get zero octaves first, and fan walls and group fans
    /// then go through the boundary calculations with the curve data. The distance passed on is
    /// always 0.
    /// </summary>
    private void CalculateSoundPerformance(int lFanID, SelectionData pSelectionData, ResultSelectionData pFanResult, List<SoundCorrectionFactorsItem> soundData, List<FanCurveDataItem> pFanCurveData, int nFanQuantity)
    {
        InputSelectionData pInputData = pSelectionData.GetInputData();
        bool bSelectingFanWall = _FS_ENUMS.eCONNECTION_METHOD.CmRal == pInputData.GetConnectionMethod() || _FS_ENUMS.eCONNECTION_METHOD.CmRlt == pInputData.GetConnectionMethod();
        float fDistance = 0f;
        SOUND_CORRECTION_TYPE nAHUCorrection = SOUND_CORRECTION_TYPE.ScNoCorrection;
        List<RALBasedSoundCorrectionItem> vRALSoundData = new List<RALBasedSoundCorrectionItem>();
        SharedFunctions.FunctionTimer ftCalcSound = new SharedFunctions.FunctionTimer("CalculateSoundPerformance");
        // This group leaves out FcHorzEc, unlike the group in CalculateFanPerformance, so FcHorzEc
        // takes the octave-correction path here.
        bool bIsRalravoFan = pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECI || pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.SCROLL_FAN || pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_EXTERNAL_ROTOR_OUTLET_BOX || pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.LARGE_BLADE_EVO || pInputData.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.VAV_EVOLUTION;
        float fRAL = 0f;
        if (bSelectingFanWall)
        {
            float fImpellerDiameter = (float)pFanResult.GetImpellerDiameter();
            float fAhuHeight = pInputData.GetAhuHeight();
            float fAhuWidth = pInputData.GetAhuWidth();
            fAhuWidth = fAhuWidth / 1000f;
            fAhuHeight = fAhuHeight / 1000f;
            // The clearance ratio is clamped to 0.43 to 1. The group uses sqrt(H×W) - d: 1.2 by
            // 1.2 with 0.6 gives 0.6 / 1.2 = 0.5. Other fans use the smaller gap: 1.0 by 1.4 with
            // 0.6 gives 0.4 / 1.2 = 0.33, raised to 0.43.
            float fClearance = Math.Min(fAhuHeight - fImpellerDiameter, fAhuWidth - fImpellerDiameter);
            if (bIsRalravoFan)
            {
                fClearance = (float)Math.Pow((double)(fAhuHeight * fAhuWidth), 0.5) - fImpellerDiameter;
            }
            fRAL = fClearance / (2f * fImpellerDiameter);
            if (fRAL < 0.43f)
            {
                fRAL = 0.43f;
            }
            if (fRAL > 1f)
            {
                fRAL = 1f;
            }
        }
        // Only fan walls with a fan from the group load RAL sound coefficients and the AHU RAL
        // correction type.
        if (bSelectingFanWall & bIsRalravoFan)
        {
            this.m_pDataManager.GetRALCoefficients(lFanID, vRALSoundData);
            nAHUCorrection = SOUND_CORRECTION_TYPE.ScAhuRalCorrection;
        }
        if (!bIsRalravoFan)
        {
            this.ApplySoundCorrectionFactors(pSelectionData, pFanResult, soundData, vRALSoundData, fDistance, nAHUCorrection);
        }
        else
        {
            this.SetSoundValuesBeforeAdjustement(pSelectionData, pFanResult, soundData, vRALSoundData, fDistance, nAHUCorrection);
        }
        if (bSelectingFanWall | bIsRalravoFan)
        {
            List<SoundBoundaryCorrectionItem> vBoundaryData = new List<SoundBoundaryCorrectionItem>();
            this.m_pDataManager.GetBoundarySoundData(ref vBoundaryData, lFanID);
            SoundK_Factors kFactors = new SoundK_Factors();
            SoundBoundaryCalcs boundaryCalcs = new SoundBoundaryCalcs();
            boundaryCalcs.SetDataManager(this.m_pDataManager);
            boundaryCalcs.GetKFactorValues(lFanID, ref pFanCurveData, kFactors);
            // The AHU effect on boundary data applies only to group fans in a fan wall with a
            // connection other than RLT.
            if (bSelectingFanWall & bIsRalravoFan && pInputData.GetConnectionMethod() != _FS_ENUMS.eCONNECTION_METHOD.CmRlt)
            {
                boundaryCalcs.ApplyAHUEffectToBoundaryData(pInputData, pFanResult, ref pFanCurveData, ref vRALSoundData, fRAL, vBoundaryData, kFactors);
            }
            boundaryCalcs.DoSoundBoundaryCalculations(pInputData, pFanResult, ref pFanCurveData, fDistance, vBoundaryData, kFactors, bIsRalravoFan, nFanQuantity);
        }
        vRALSoundData.Clear();
    }

    private int GetCurrentModule()
    {
        return 1;
    }

    /// <summary>
    /// Sets environment and construction from fixed positions in the input model code and always
    /// returns true. Characters 2 to 3 "EV" mark the evolution variant. Character 5 gives the
    /// environment (1 to 4 normal, 8 Atex, 9 marine), and 3 or 4 there choose ECIS_IEC or ECIS_EC.
    /// An "APPM" after the start chooses a PM plug construction. A '1' at character 8 finally
    /// forces ECEI_INTERNAL_ROTOR. For example, "GPEV-1-00-450" gives normal and EVOLUTION_FAN.
    /// </summary>
    private bool GetFanConstructionFromModelCode(InputSelectionData pInputs)
    {
        bool evolutionVariant = false;
        string modelCode = pInputs.GetModelCode();
        string impellerCode = modelCode.Substring(2, 2);
        if (impellerCode == "EV")
        {
            evolutionVariant = true;
        }
        string strTemp = modelCode.Substring(5, 1);
        if (strTemp == "1" || strTemp == "2" || strTemp == "3" || strTemp == "4")
        {
            pInputs.SetEnvironment(_FS_ENUMS.eENVIRONMENT.EnvNormal);
        }
        else if (strTemp == "8")
        {
            pInputs.SetEnvironment(_FS_ENUMS.eENVIRONMENT.EnvAtex);
        }
        else if (strTemp == "9")
        {
            pInputs.SetEnvironment(_FS_ENUMS.eENVIRONMENT.EnvMarine);
        }

        int nPMIndex = modelCode.IndexOf("APPM");
        if ((nPMIndex > 0) && (modelCode.Length > nPMIndex + 6))
        {
            // Characters 16 to 17 other than "-0" choose the variant with the fan included. This
            // path returns before the internal-rotor check.
            if (modelCode.Substring(16, 2) != "-0")
            {
                pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded);
                return true;
            }
            pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz);
            return true;
        }
        if (strTemp == "1" || strTemp == "2" || strTemp == "3" || strTemp == "4")
        {
            if (strTemp == "3" || strTemp == "4")
            {
                if (strTemp == "4")
                {
                    pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.ECIS_EC);
                }
                else
                {
                    pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.ECIS_IEC);
                }
            }
            else if (evolutionVariant)
            {
                pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN);
            }
            else
            {
                pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.FcHorz);
            }
        }
        else if (strTemp == "8")
        {
            // For Atex and marine codes an already chosen PM plug construction is kept, and the
            // internal-rotor check is skipped.
            if ((pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded))
            {
                return true;
            }
            if (evolutionVariant)
            {
                pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN);
            }
            else
            {
                pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.FcHorz);
            }
        }
        else if (strTemp == "9")
        {
            if ((pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorz || pInputs.GetFanConstruction() == _FS_ENUMS.eFAN_CONSTRUCTION.FcPmPlugHorzFcIncluded))
            {
                return true;
            }
            if (evolutionVariant)
            {
                pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.EVOLUTION_FAN);
            }
            else
            {
                pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.FcHorz);
            }
        }

        if (modelCode.Substring(8, 1) == "1")
        {
            pInputs.SetFanConstruction(_FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR);
        }
        return true;
    }

    /// <summary>
    /// Copies into the array the octaves of every row for this sound point whose band (min, max]
    /// contains the speed, so the last such row wins. The array is left untouched, and false
    /// returned, when none match.
    /// </summary>
    private bool GetSoundDataForSoundPoint(List<SoundCorrectionFactorsItem> rSoundData, int nSoundPoint, double dRPM, float[] afSoundDataToInterpolate)
    {
        bool bFoundSoundData = false;
        foreach (SoundCorrectionFactorsItem pSoundVals in rSoundData)
        {
            int currSoundPoint = pSoundVals.m_soundPoint;
            if (currSoundPoint == nSoundPoint)
            {
                float currMinRpm = pSoundVals.m_MinRPM;
                float currMaxRpm = pSoundVals.m_MaxRPM;
                if (dRPM > (double)currMinRpm && dRPM <= (double)currMaxRpm)
                {
                    this.TransferSoundValues(pSoundVals, afSoundDataToInterpolate);
                    bFoundSoundData = true;
                }
            }
        }
        return bFoundSoundData;
    }

    private double CalculateKFactor(double dAirflow, double dPressure)
    {
        return dPressure / Math.Pow(dAirflow, 2.0);
    }

    /// <summary>
    /// Writes zero octaves for inlet (distance -1) and outlet. For these fans the boundary
    /// calculations in CalculateSoundPerformance then supply the sound data.
    /// </summary>
    private void SetSoundValuesBeforeAdjustement(SelectionData pSelectionData, ResultSelectionData pFanResult, List<SoundCorrectionFactorsItem> rSoundData, List<RALBasedSoundCorrectionItem> rRALSoundData, float distance, PlugFanSelection.SOUND_CORRECTION_TYPE nAHUCorrection)
    {
        float[] fZeroOctaves = new float[8];
        for (int i = 0; i < 8; i++)
        {
            fZeroOctaves[i] = 0f;
        }
        SoundBoundaryCalcs boundaryCalcs = new SoundBoundaryCalcs();
        boundaryCalcs.SetOctaveValues(pFanResult, fZeroOctaves, ref pFanResult.InletSound, -1f, true);
        boundaryCalcs.SetOctaveValues(pFanResult, fZeroOctaves, ref pFanResult.OutletSound, distance, false);
    }

    /// <summary>
    /// Sets inputs from a model code. A base code lookup may give manufacturer, control and fan
    /// code; otherwise the whole model code is the fan code. Linked data gives construction and
    /// motor; otherwise the construction is read from the code. The fan ID is then resolved, with
    /// the linked fan code as a fallback, and -1 at that point fails.
    /// </summary>
    private _FS_ENUMS.eFS_ERROR SetInputsBasedOnModelCode(SelectionData pSelectionData, List<long> adwCustomerFanIDs, bool bIsJonkoping)
    {
        InputSelectionData pInputData = pSelectionData.GetInputData();
        _FS_ENUMS.eFS_ERROR eReturn = _FS_ENUMS.eFS_ERROR.ErrOk;
        int nMotorManufacturer = -1;
        _FS_ENUMS.eCONTROL_TYPE nControlType = _FS_ENUMS.eCONTROL_TYPE.CtUseAvailable;
        string strProdCode = "*";
        string strCountryCode = "*";
        string strFanCode = "";
        if (this.m_pDataManager.LookUpBaseModelCode(pInputData.GetModelCode(), ref nMotorManufacturer, ref nControlType, ref strProdCode, ref strCountryCode, ref strFanCode))
        {
            // The control from the lookup is applied unless it is use-available, which keeps the
            // user's control.
            if (nControlType != _FS_ENUMS.eCONTROL_TYPE.CtUseAvailable)
            {
                pInputData.SetControl(nControlType);
            }
            pInputData.SetMotorManufacturer(nMotorManufacturer);
        }
        else
        {
            strFanCode = pInputData.GetModelCode();
        }

        FanMotorLinkDataItem localLinkedData = new FanMotorLinkDataItem();
        string selectedMotorDbCode = "";

        // An empty motor code asks for the link stored under this fan code. The first matching
        // motor becomes the user-specified motor.
        if (this.m_pDataManager.GetLinkedFanData(strFanCode, selectedMotorDbCode, localLinkedData))
        {
            pInputData.SetFanConstruction((_FS_ENUMS.eFAN_CONSTRUCTION)localLinkedData.m_nFanConstruction);
            List<MotorPerfItem> pMotorPerfItems = new List<MotorPerfItem>();
            this.m_pDataManager.GetDataForMotorSelection(pSelectionData, pMotorPerfItems, localLinkedData.m_strMotorCode, this.m_nCustomerID);
            if (pMotorPerfItems.Count > 0)
            {
                MotorPerfItem pMotorReturnItem = pMotorPerfItems[0];
                pInputData.SetUserSpecMotorID(pMotorReturnItem.m_nMotorID);
            }
            pMotorPerfItems.Clear();
        }
        else
        {
            // The code itself is then read: the construction up to position 9 and the size digits
            // at 10..12. A code without them names no fan.
            if (strFanCode.Length < 13 || !Int32.TryParse(strFanCode.Substring(10, 3), out _))
            {
                return _FS_ENUMS.eFS_ERROR.ErrInvModelCode;
            }
            // Reads the input model code itself, not strFanCode, so a base-code lookup that found
            // a different fan code still takes its construction from the typed code.
            this.GetFanConstructionFromModelCode(pInputData);
        }

        int nFanID = this.GetFanIDFromModelCode(strFanCode, pInputData.GetFanConstruction(), adwCustomerFanIDs, bIsJonkoping);
        if (nFanID == -1 && localLinkedData.m_strFanCode.Length > 5)
        {
            nFanID = this.GetFanIDFromModelCode(localLinkedData.m_strFanCode, pInputData.GetFanConstruction(), adwCustomerFanIDs, bIsJonkoping);
        }
        if (nFanID == -1)
        {
            return _FS_ENUMS.eFS_ERROR.ErrInvModelCode;
        }
        
        // Model codes are trimmed, and phase, voltage and power are zeroed so that no motor filter
        // narrows the fixed fan.
        pInputData.SetUserSpecFanID(nFanID);
        string strModelCode = pInputData.GetModelCode();
        strModelCode = strModelCode.Trim();
        pInputData.SetModelCode(strModelCode);
        pInputData.SetMotorPhase(0);
        pInputData.SetMotorVoltage(0);
        
        pInputData.SetMotorPower(0.0);
        return eReturn;
    }

    /// <summary>
    /// Builds "GPLB-8-", then "00-" or "01-" for the internal rotor, then the stored size text and
    /// "-13-1". For example, size "045" gives "GPLB-8-00-045-13-1".
    /// </summary>
    private string GetAtexFanCode(_FS_ENUMS.eFAN_CONSTRUCTION nFanConstruction)
    {
        string strFanModel = "GP";

        strFanModel += "LB";
        strFanModel += "-8-";

        if (nFanConstruction != _FS_ENUMS.eFAN_CONSTRUCTION.ECEI_INTERNAL_ROTOR)
        {
            strFanModel += "00-";
        }
        else
        {
            strFanModel += "01-";
        }
        strFanModel += m_strFanSize;
        strFanModel += "-";
        strFanModel += "13";
        strFanModel += "-1";
        return strFanModel;
    }

    /// <summary>
    /// Collects the results with this fan ID and quantity first, so results added below are not
    /// revisited. The first valid arrangement stamps its code on the successful ones. Each later
    /// valid arrangement stamps them again and calls CreateNewResult with each. SelectFans passes a
    /// single arrangement, so only the first step applies there.
    /// </summary>
    private void ApplyArrangementCodesToResults(SelectionData pSelectionData, ref List<PlugFanWallArrangementItem> arrangements, int nNumFans, int nFanSize, int nFanId)
    {
        List<ResultSelectionData> vMatchingResults = new List<ResultSelectionData>();
        int nResultCount = pSelectionData.GetResultCount();
        for (int nResultIdx = 0; nResultIdx < nResultCount; nResultIdx++)
        {
            ResultSelectionData pResult = pSelectionData.GetNextResult(nResultIdx);
            if (pResult != null && pResult.GetFanQuantity() == nNumFans && nFanId == pResult.GetFanID())
            {
                vMatchingResults.Add(pResult);
            }
        }

        FanWallUtility fanWallUtil = new FanWallUtility();
        bool bFirstArrangement = true;
        foreach (PlugFanWallArrangementItem arrangement in arrangements)
        {
            if (fanWallUtil.IsArrangementValid(arrangement, m_pDataManager, pSelectionData, nFanSize))
            {
                foreach (ResultSelectionData pResult in vMatchingResults)
                {
                    if (pResult.GetSuccessFlag() == _FS_ENUMS.eFS_ERROR.ErrOk)
                    {
                        pResult.SetArrangementCode(arrangement.m_ArrangementCode);
                        pResult.SetFanQuantity(nNumFans);
                        if (!bFirstArrangement)
                        {
                            pSelectionData.CreateNewResult(pResult);
                        }
                    }
                }
                bFirstArrangement = false;
            }
        }
    }

    /// <summary>
    /// Walks the results in order; results with errors are skipped and do not end a group. For PM
    /// and EC motor groups, the first successful result of each new fan size is flagged. For AC
    /// motors, results are grouped by fan ID within a quantity and the lowest motor power to shaft
    /// power ratio wins. Groups must be adjacent, as SelectFans creates them.
    /// </summary>
    private void SetOptimalFans(SelectionData pSelectionData)
    {
        InputSelectionData pInputData = pSelectionData.GetInputData();

        MOTOR_GROUP motorGroup = this.m_pDataManager.GetMotorGroup(pInputData.GetFanConstruction());
        ResultSelectionData pCurrResult = null;
        float fMinPowerRatio = 2.1474836E+09f;
        int currentEFanSize = 0;
        int currentFanQty = 0;

        for (int nResultIdx = 0; nResultIdx < pSelectionData.GetResultCount(); nResultIdx++)
        {
            ResultSelectionData pThisFanResult = pSelectionData.GetNextResult(nResultIdx);
            if (pThisFanResult.GetSuccessFlag() == _FS_ENUMS.eFS_ERROR.ErrOk)
            {
                if (motorGroup == MOTOR_GROUP.MgPmMotor || motorGroup == MOTOR_GROUP.MgEcMotor)
                {
                    if (pThisFanResult.GetFanSizeID() != currentEFanSize)
                    {
                        currentEFanSize = pThisFanResult.GetFanSizeID();
                        if (pCurrResult != null)
                        {
                            pCurrResult.SetIsOptimalSolution(true);
                        }
                        pCurrResult = pThisFanResult;
                        fMinPowerRatio = pThisFanResult.GetSelectedMotor().m_Power1 / (float)pThisFanResult.GetFanShaftPower();
                    }
                }
                // A quantity change resets the tracked ID, so the same fan at a new quantity
                // starts a new group.
                if (motorGroup == MOTOR_GROUP.MgAcMotor)
                {
                    if (currentFanQty != pThisFanResult.GetFanQuantity())
                    {
                        currentEFanSize = 0;
                    }
                    currentFanQty = pThisFanResult.GetFanQuantity();
                    if (currentEFanSize != pThisFanResult.GetFanID())
                    {
                        currentEFanSize = pThisFanResult.GetFanID();
                        if (pCurrResult != null)
                        {
                            pCurrResult.SetIsOptimalSolution(true);
                        }
                        pCurrResult = pThisFanResult;
                        fMinPowerRatio = (float)(pThisFanResult.GetMotorRatedPower() / (float)pThisFanResult.GetFanShaftPower());
                    }
                    else
                    {
                        // For example, ratios of 5.0/4.0 = 1.25 and 4.4/4.0 = 1.1 in one group
                        // pick the second. Ties keep the earlier result.
                        float fThisPowerRatio = (float)(pThisFanResult.GetMotorRatedPower() / (float)pThisFanResult.GetFanShaftPower());
                        if (fThisPowerRatio < fMinPowerRatio)
                        {
                            pCurrResult = pThisFanResult;
                            fMinPowerRatio = fThisPowerRatio;
                        }
                    }
                }
            }
        }
        // The last group has no following change to flag it, so it is flagged here.
        if (pCurrResult != null)
        {
            pCurrResult.SetIsOptimalSolution(true);
        }
    }

    /// <summary>
    /// Only the major and minor parts of the assembly version, for example "3.2".
    /// </summary>
    public string GetVersionString()
    {
        return typeof(PlugFanSelection).Assembly.GetName().Version.ToString(2);
    }
}
