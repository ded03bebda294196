/*
 * Works out a fan efficiency grade for a fan and motor selection, then writes the peak airflow,
 * pressure, mains power, efficiency, RPM, SFP and maximum frequency back into the result object.
 * CalculateFMEGForSelection first finds a maximum operating frequency at standard density 1.2. It
 * takes this from the result, from a forced re-selection at 1.2, or from GetMaxOperatingPoint,
 * which bisects airflow along a quadratic system curve through the maximum-efficiency point and
 * runs a forced selection at each trial point. Peak values are scaled from the maximum-efficiency
 * test point by affinity laws. The fan construction then picks either an impeller-power formula or
 * a mains-power polynomial in motor load ratio.
 */
using System;
using System.Collections.Generic;
using DataManager;

public class CFMEGCalculation {

    public CFMEGCalculation() {
    }

    public virtual void Dispose() {
    }

    // Calculate the peak airflow, peak pressure, peak mains power and the EG per Fan + Motor
    // attributed to the selection
    public int CalculateFMEGForSelection(PlugFanSelection plugFanSelection, InputSelectionData pInputData, ResultSelectionData pFanResult, FanPerfItem pThisFanData, List<FanCurveDataItem> fanCurveData, bool bForceMaxHzCalc) {
        // The grade is returned as (int)(fEGResult + 1), truncating toward zero: a grade of 71.37
        // gives 72, and the -2 failure marker gives -1.
        float fEGResult = 0f;
        // The selected motor is fixed for every re-selection below by its ID and frequency, and
        // its RPM1 and Power1 values are the base for the speed and load scaling.
        MotorPerfItem pMotorPerfItem = pFanResult.GetSelectedMotor();
        int nMotorID = pMotorPerfItem.m_nMotorID;
        float fMaxRPM = 0f;
        float fPeakShaftPower = 0f;
        float fPeakAirflow = 0f;
        float fPeakPressure = 0f;
        float fPeakLoadRatio = 0;
        // Starts true so the mains-power branch runs when the maximum frequency comes straight
        // from a result; only the search at the GetMaxOperatingPoint call can clear it.
        bool bFoundMaxOperatingPoint = true;

        float fTestAirflow = 0f;
        float fTestShaftPower = 0f;
        float fTestPressure = 0f;
        float fOther = 0f;

        double dStdAirDensityOperatingFreq = 0;
        double dFmaxRating = 0;

        // This maximum-efficiency point is measured at the fan's m_TestRPM, and every affinity
        // scaling below starts from it.
        plugFanSelection.GetOperationAtMaxEffy(fanCurveData, ref fTestPressure, ref fTestAirflow, ref fTestShaftPower, ref fOther);

        _FS_ENUMS.eFAN_CONSTRUCTION structure = pInputData.GetFanConstruction();
        bool bDensityNot1_2 = false;
        double dAirdensity = pInputData.GetAirDensity();
        // Any density outside 1.19 to 1.21 counts as non-standard, so 1.15 and 1.25 both set the
        // flag.
        if ((dAirdensity > 1.21) || (dAirdensity < 1.19)) {
            bDensityNot1_2 = true;
        }

        //.....................................................
        // For a non standard air density the max frequency is
        // taken from a selection at standard air density.
        //...................................................
        if (bDensityNot1_2) {
            // The same input is run again with the same motor and frequency but at density 1.2.
            // Its maximum frequency is used only if the selection succeeds and gives at least 50,
            // capped at 90; otherwise the frequency stays 0, which triggers the search below.
            SelectionData pNewSelection = new SelectionData();  // Current selection for which we need FmaxR
            InputSelectionData pNewInputData = pNewSelection.GetInputData();
            pNewInputData.Duplicate(pInputData);
            pNewInputData.SetUserSpecMotorID(nMotorID);
            pNewInputData.SetMotorFrequency(pMotorPerfItem.m_Frequency);
            pNewInputData.SetAirDensity(1.2);

            ResultSelectionData pResultFmaxR = pNewSelection.CreateNewResult(); // Results for motor freq speed at std conditions
            plugFanSelection.CalculateForcedFanSelection(pNewSelection, pThisFanData, fanCurveData, 1);
            if (pResultFmaxR.GetSuccessFlag() == _FS_ENUMS.eFS_ERROR.ErrOk) {
                pResultFmaxR.GetOperatingFrequency();

                if (pResultFmaxR.GetMaxFrequency() >= 50.0) {
                    dStdAirDensityOperatingFreq = pResultFmaxR.GetMaxFrequency();
                    // For example, 95 is clamped to 90, while 72 is kept.
                    if (dStdAirDensityOperatingFreq > 90.0) {
                        dStdAirDensityOperatingFreq = 90.0;
                    }
                }
            }
        } else {
            pFanResult.GetOperatingFrequency();
            dStdAirDensityOperatingFreq = pFanResult.GetMaxFrequency();
        }

        bool bSuccessfulMaxFreqCalc = true;
        ResultSelectionData resultStdAirOperatingData = new ResultSelectionData();
        ResultSelectionData pCurrentResult = pFanResult;

        /////////////////////////////////////////////////////////////////////////////////////
        // Must find the max values from the data as curve fans may not have valid maxima.
        if (dStdAirDensityOperatingFreq < 50.0) {
            bSuccessfulMaxFreqCalc = false;     // used further down this sub.

            // The search runs at standard conditions and fills resultStdAirOperatingData plus the
            // peak airflow and pressure by ref.
            bFoundMaxOperatingPoint = GetMaxOperatingPoint(plugFanSelection, pInputData, pMotorPerfItem, pThisFanData, fanCurveData, true, resultStdAirOperatingData,
                                                ref fPeakAirflow, ref fPeakPressure);

            dStdAirDensityOperatingFreq = resultStdAirOperatingData.GetOperatingFrequency();
            fMaxRPM = (float)resultStdAirOperatingData.GetFanRPM();
            fPeakShaftPower = (float)resultStdAirOperatingData.GetFanShaftPower();
            // Load ratio is peak shaft power over motor rated power: 4.5 kW on a 5.5 kW motor
            // gives about 0.818, and this feeds the mains-power polynomial.
            fPeakLoadRatio = fPeakShaftPower / pMotorPerfItem.m_Power1;

            if (!bDensityNot1_2) {
                dFmaxRating = resultStdAirOperatingData.GetOperatingFrequency();
            }

            // Only a searched frequency of at least 50 lets the affinity recalculation below run,
            // with the searched result taking the place of pFanResult. Otherwise the searched RPM,
            // power and flow values stand as they are.
            if (dStdAirDensityOperatingFreq >= 50.0) {
                bSuccessfulMaxFreqCalc = true;
                resultStdAirOperatingData.GetOperatingFrequency();
                pCurrentResult = resultStdAirOperatingData;
            }
        }

        if (bSuccessfulMaxFreqCalc) {
            double dInputMaxOperatingFreq = dStdAirDensityOperatingFreq;

            if (dStdAirDensityOperatingFreq == 0) {
                dStdAirDensityOperatingFreq = pCurrentResult.GetMaxFrequency();
            }

            if (dInputMaxOperatingFreq > 90.0) {
                dInputMaxOperatingFreq = 90.0;
            }

            // Motor speed scales linearly with frequency, so an m_RPM1 of 1450 at 50 Hz gives 2175
            // at 75 Hz.
            float fMaxMotorRPM = (float)(pMotorPerfItem.m_RPM1 * (dInputMaxOperatingFreq / pMotorPerfItem.m_Frequency));

            float fReducedMaxMotorKW = System.Math.Min((pMotorPerfItem.m_Power1), (pThisFanData.m_MaximumKW));
            // Since power grows with the cube of speed, speed is limited by the cube root of the
            // power ratio. With Power1 5.5 and m_MaximumKW 4.0 the ratio is 0.727 and its cube
            // root about 0.899, so 2175 becomes about 1956.
            float fMaxRPMbasedOnPowerLimit = (float)(dInputMaxOperatingFreq * System.Math.Pow(fReducedMaxMotorKW / pMotorPerfItem.m_Power1, 0.33333f) * pMotorPerfItem.m_RPM1 / pMotorPerfItem.m_Frequency);

            fMaxRPM = System.Math.Min(fMaxMotorRPM, fMaxRPMbasedOnPowerLimit);
            // These are affinity laws on the ratio r = fMaxRPM / m_TestRPM: shaft power scales as
            // r cubed, airflow as r, and pressure as r squared. For example, r = 1.2 multiplies
            // them by 1.728, 1.2 and 1.44.
            fPeakShaftPower = (float)System.Math.Pow(fMaxRPM / pThisFanData.m_TestRPM, 3) * fTestShaftPower;
            fPeakLoadRatio = fPeakShaftPower / pMotorPerfItem.m_Power1;

            fPeakAirflow = ((fMaxRPM / pThisFanData.m_TestRPM) * fTestAirflow);
            fPeakPressure = (float)System.Math.Pow(fMaxRPM / pThisFanData.m_TestRPM, 2) * fTestPressure;

            // At standard density the reported Hz is the capped input frequency, and the rating
            // comes from whichever result was current.
            if (!bDensityNot1_2) {
                dStdAirDensityOperatingFreq = dInputMaxOperatingFreq;

                dFmaxRating = pCurrentResult.GetMaxFrequency();
            }
        }

        // fPeakPower stays 1 when no power is computed, and that 1 is what gets stored and used
        // for SFP.
        float fPeakPower = 1f;
        float fPeakNetaForFMEGcalc = 0f;

        // Calculate peak P and Peak n according to the fan structure
        if ((structure == _FS_ENUMS.eFAN_CONSTRUCTION.eAXIAL_CENT_PITCH) || (structure == _FS_ENUMS.eFAN_CONSTRUCTION.eAXIAL_CENT_FIXED) || (structure == _FS_ENUMS.eFAN_CONSTRUCTION.eMIXED_FLOW_AERO) || (structure == _FS_ENUMS.eFAN_CONSTRUCTION.eMIXED_FLOW_FBERO) ||  // Radial excluded
             (structure == _FS_ENUMS.eFAN_CONSTRUCTION.eAXIAL_FLO_VAR_PITCH) || (structure == _FS_ENUMS.eFAN_CONSTRUCTION.eCENTRIFUGAL) || (structure == _FS_ENUMS.eFAN_CONSTRUCTION.eCENTRIFUGAL_35S) || (structure == _FS_ENUMS.eFAN_CONSTRUCTION.eCENTRIFUGAL_35STA)) {
            // P is the peak impeller power for these structures
            fPeakPower = (float)pFanResult.GetMaxImpellerPwr();

            double dMaxEffy = pFanResult.GetMaxFanEfficiency();

            // The value of n(peak) was defined as the ratio of the peak fan efficiency to the fan efficiency at the point of maximum efficiency, where:
            // n(peak) = 1.04 * The maximum efficiency determined from the peak control limit determination, for P > 5kW
            // n(peak) = (-0.03 * LN(P) + 1.0880) * The maximum efficiency determined from the peak control limit determination, for P <= 5kW 
            float n_max = (float)((-0.03f * System.Math.Log(fPeakPower) + 1.088f) * dMaxEffy);
            // Below 5 kW, n_max uses the log form, which at exactly 5 kW gives (-0.03 × 1.609 +
            // 1.088) ≈ 1.04, so the two cases meet.
            if (fPeakPower > 5f) {
                n_max = 1.04f * (float)dMaxEffy;
            }

            // For these constructions the peak point is rescaled to the fan's maximum RPM,
            // replacing the RPM, airflow and pressure found above.
            fMaxRPM = pThisFanData.m_MaximumRPM;
            // For example, P = 2 kW with a maximum efficiency of 60 gives n_max ≈ 1.0672 × 60 ≈
            // 64.03. The grade is then 64.03 - 4.56 × 0.693 + 10.5 ≈ 71.37.
            if (fPeakPower > 10f) {
                fEGResult = (float)(n_max - 1.10 * System.Math.Log(fPeakPower) + 2.60);
            } else {
                fEGResult = n_max - 4.56f * (float)System.Math.Log(fPeakPower) + 10.5f;
            }
            fPeakNetaForFMEGcalc = (float)dMaxEffy;
            fPeakAirflow = ((fMaxRPM / pThisFanData.m_TestRPM) * fTestAirflow);
            fPeakPressure = (float)Math.Pow(fMaxRPM / pThisFanData.m_TestRPM, 2) * fTestPressure;
        } else {
            if (bFoundMaxOperatingPoint) {

                // The motor rating and pole count select the coefficient set, and the array is
                // then read as an eighth-order polynomial in load ratio.
                string sMotorPolesString = Convert.ToString(pMotorPerfItem.m_Poles);
                float[] fCurvePowerCoeffs = new float[9];

                plugFanSelection.GetDataManager().GetPowerFromMainsCoeffs(pMotorPerfItem.m_Power1, sMotorPolesString, "CALC_NEW", true, fCurvePowerCoeffs);
                float fMotorEffy_at_DOL = pMotorPerfItem.m_Efficiency4_4;

                // The polynomial result is multiplied by peak shaft power and divided by the
                // direct-on-line motor efficiency as a fraction, so 90 divides by 0.9.
                fPeakPower = (float)(fCurvePowerCoeffs[0] * Math.Pow(fPeakLoadRatio, 8) +
                                fCurvePowerCoeffs[1] * Math.Pow(fPeakLoadRatio, 7) +
                                fCurvePowerCoeffs[2] * Math.Pow(fPeakLoadRatio, 6) +
                                fCurvePowerCoeffs[3] * Math.Pow(fPeakLoadRatio, 5) +
                                fCurvePowerCoeffs[4] * Math.Pow(fPeakLoadRatio, 4) +
                                fCurvePowerCoeffs[5] * Math.Pow(fPeakLoadRatio, 3) +
                                fCurvePowerCoeffs[6] * Math.Pow(fPeakLoadRatio, 2) +
                                fCurvePowerCoeffs[7] * fPeakLoadRatio +
                                fCurvePowerCoeffs[8]) * fPeakShaftPower / (fMotorEffy_at_DOL / 100f);


                // When the computed power is zero, fEGResult stays 0 and the method returns 1.
                if (fPeakPower != 0) {

                    float n_max = -1;
                    // Efficiency is airflow × pressure / mains power, divided by 10. For example,
                    // 2.0, 800 and 2.0 give 80.
                    fPeakNetaForFMEGcalc = fPeakAirflow * fPeakPressure / fPeakPower / 10f;
                    if (fPeakPower > 5f) {
                        n_max = 1.04f * fPeakNetaForFMEGcalc;
                    } else {
                        n_max = ((-0.03f) * (float)System.Math.Log(fPeakPower) + 1.088f) * fPeakNetaForFMEGcalc;
                    }

                    if (fPeakPower > 10f) {
                        fEGResult = (float)(n_max - 1.10 * System.Math.Log(fPeakPower) + 2.60);
                    } else {
                        fEGResult = (float)(n_max - 4.56 * System.Math.Log(fPeakPower) + 10.5);
                    }
                }
            } else {
                fEGResult = -2;
            }
        }

        // These results are written on every path, including the -2 case, and the VSD flag is
        // always "Yes".
        pFanResult.SetVSDFlag("Yes");
        pFanResult.SetPeakAirflowForFMEGcalc(fPeakAirflow);
        pFanResult.SetPeakMainsPowerForFMEGcalc(fPeakPower);
        pFanResult.SetPeakNetaForFMEGcalc(fPeakNetaForFMEGcalc);
        pFanResult.SetPeakPressureForFMEGcalc(fPeakPressure);
        pFanResult.SetMaxHzAtStandardDensity(dStdAirDensityOperatingFreq);
        pFanResult.SetPeakRPMForFMEGcalc((int)fMaxRPM);

        // SFP is peak mains power over peak airflow: 2.0 over 2.0 gives 1.0.
        pFanResult.SetPeakSFPForFMEGcalc(fPeakPower / fPeakAirflow);

        // The grade is captured here, so the actual-density search below affects only the
        // maximum-frequency rating.
        float fResult = fEGResult;

        //------------------------------------------------------------------
        // For a non standard air density the max frequency is taken from
        // the max operating point at actual conditions.
        //------------------------------------------------------------------
        if (bDensityNot1_2) {
            // At non-standard density the rating frequency comes from the actual-density result.
            // If that is below 50, a search runs at actual density because the standard-conditions
            // flag is false.
            pFanResult.GetOperatingFrequency();
            if (pFanResult.GetMaxFrequency() < 50.0) {

                ResultSelectionData resultActualAirOperatingData = new ResultSelectionData();

                GetMaxOperatingPoint(plugFanSelection, pInputData, pMotorPerfItem, pThisFanData, fanCurveData, false, resultActualAirOperatingData,
                                     ref fPeakAirflow, ref fPeakPressure);

                dFmaxRating = 0;
                dFmaxRating = resultActualAirOperatingData.GetOperatingFrequency();
                fMaxRPM = (float)resultActualAirOperatingData.GetFanRPM();
                fPeakShaftPower = (float)resultActualAirOperatingData.GetFanShaftPower();
                fPeakLoadRatio = fPeakShaftPower / pMotorPerfItem.m_Power1;
            } else {
                dFmaxRating = pFanResult.GetMaxFrequency();
            }
        }

        // Custom motor selections keep their own maximum frequency; otherwise the rating found
        // above replaces it, even when it is 0.
        if (pInputData.IsCustomMotorSelection == false) {
            pFanResult.SetMaxFrequency(dFmaxRating);
        }

        return (int)(fResult + 1);
    }


    // force selection operating points - required for FMEG calcs
    public void GetNextOperatingPoint(float qLimMin, float qLimMax, double dSystemCurveFactorK, ref float fTestAirflow, ref float fTestPressure) {
        // The midpoint of the flow interval lies on the curve p = k·q². For example, limits 0 and
        // 4 with k = 200 give q = 2 and p = 800.
        fTestAirflow = (qLimMin + qLimMax) / 2;
        fTestPressure = (float)dSystemCurveFactorK * fTestAirflow * fTestAirflow;
    }

    /// <summary>
    /// Bisects airflow to find the highest flow on the system curve for which a forced selection
    /// with the fixed motor still succeeds. It keeps the successful result with the highest
    /// operating frequency in rResult, and returns whether any trial succeeded.
    /// </summary>
    bool GetMaxOperatingPoint(PlugFanSelection plugFanSelection, InputSelectionData pInputData, MotorPerfItem pMotor, FanPerfItem pThisFanData, List<FanCurveDataItem> fanCurveData, bool bUseStandardConditions, ResultSelectionData rResult, ref float rfAirflowAtMaxFreq, ref float rfPressureAtMaxFreq) {
        bool bSuccessfulOperatingPointCalc = false;
        bool bFirstPass = true;

        float fQLimMin = 0;
        float fQLimMax = 0;
        float fMaxPressure = 0;
        float fMaxAirflow = 0;

        plugFanSelection.GetFanLimits(fanCurveData, ref fMaxPressure, ref fMaxAirflow, ref fQLimMin, ref fQLimMax);

        // The curve limits are scaled to the fan's maximum RPM by flow affinity, and the lower
        // bound is also halved. With RPMs 3000/1500 and limits 1.0 and 5.0, the search spans 1.0
        // to 10.0.
        fQLimMin = pThisFanData.m_MaximumRPM / pThisFanData.m_TestRPM * fQLimMin / 2;
        fQLimMax = pThisFanData.m_MaximumRPM / pThisFanData.m_TestRPM * fQLimMax;
        float fQMax = fQLimMax;

        float fAirflowAtMaxEff = 0;
        float fShaftPowerAtMaxEff = 0;
        float fPressureAtMaxEff = 0;
        float fOtherPropAtMaxEff = 0;

        plugFanSelection.GetOperationAtMaxEffy(fanCurveData, ref fPressureAtMaxEff, ref fAirflowAtMaxEff, ref fShaftPowerAtMaxEff, ref fOtherPropAtMaxEff);

        // The system curve passes through the maximum-efficiency point, so k = p / q²: 800 / 2²
        // gives 200.
        double dSystemCurveFactorK = fPressureAtMaxEff / Math.Pow(fAirflowAtMaxEff, 2);

        // Starting at 0 means the first successful trial with a positive frequency is stored.
        double dMaxOperatingFreq = 0;
        int nMotorID = pMotor.m_nMotorID;

        bool bLooping = true;
        while (bLooping == true) {
            float fTestAirflow = 0;
            float fTestPressure = 0;

            GetNextOperatingPoint(fQLimMin, fQLimMax, dSystemCurveFactorK, ref fTestAirflow, ref fTestPressure);

            SelectionData pNewSelection = new SelectionData();  // Current selection
            InputSelectionData pNewInputData = pNewSelection.GetInputData();
            // Each trial copies the caller's input and then overrides only the flow, pressure,
            // motor, density, margin and losses, so the caller's data is not changed.
            pNewInputData.Duplicate(pInputData);

            //Set the new Air flow and static pressure properties.
            pNewInputData.SetAirflow(fTestAirflow);
            pNewInputData.SetStaticPressure(fTestPressure);

            //Fix the motor used in the selection
            pNewInputData.SetUserSpecMotorID(nMotorID);
            pNewInputData.SetMotorFrequency(pMotor.m_Frequency);

            if (bUseStandardConditions) {
                //Set the standard air density for this workpoint.
                pNewInputData.SetAirDensity(1.2);
            }

            //Motor selection margin (10%) to be removed from allowable motor and power limit range.
            pNewInputData.SetMotorSelectionMargin(0);

            //No additional losses to be added to the system curve calculation. Only required for
            //calculating FMEG figures for specified motor. Not for fan.
            pNewInputData.SetAdditionalLosses(0);

            ResultSelectionData pResult = pNewSelection.CreateNewResult();
            plugFanSelection.CalculateForcedFanSelection(pNewSelection, pThisFanData, fanCurveData, 1);
            // A successful point moves the lower bound up to try more flow, while a failed point
            // pulls the upper bound down.
            if (pResult.GetSuccessFlag() == _FS_ENUMS.eFS_ERROR.ErrOk) {
                //Good selection was done. Update the min flow range Q

                bSuccessfulOperatingPointCalc = true;

                // Keep the point with the highest operating frequency
                pResult.GetOperatingFrequency();
                // Only a strictly higher frequency replaces the stored point, so on ties the
                // earlier, lower-flow point is kept.
                if (dMaxOperatingFreq < pResult.GetOperatingFrequency()) {
                    rResult.Duplicate(pResult);
                    rfAirflowAtMaxFreq = fTestAirflow;
                    rfPressureAtMaxFreq = fTestPressure;
                    dMaxOperatingFreq = pResult.GetOperatingFrequency();
                }

                fQLimMin = (float)((fQLimMin + fQLimMax) / 2.0);
            } else {
                //Flow and static pressure operating point not in range 
                //Update the range limit for Q (air flow).
                fQLimMax = (float)((fQLimMin + fQLimMax) / 2.0);
            }


            // If difference between fQLimMin and fQLimMax is < 0.01% 
            if (((fQLimMax - fQLimMin) / fQMax) < 0.0001f) {
                // Stops once the interval is under 0.01% of fQMax, for example narrower than 0.001
                // when fQMax is 10. If nothing succeeded, one retry searches 0 to fQMax with the
                // halved lower bound dropped; a second failure ends the loop and returns false.
                if (bSuccessfulOperatingPointCalc == true) {
                    bLooping = false;
                } else if (bFirstPass == true) {
                    fQLimMin = 0;
                    fQLimMax = fQMax;
                    bFirstPass = false;
                } else {
                    bLooping = false;
                }
            }
        }
        return bSuccessfulOperatingPointCalc;
    }

}
