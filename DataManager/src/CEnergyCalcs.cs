/*
 * Works out a selected fan's motor and control efficiencies, FMEG rating, power drawn from the
 * mains and specific fan power, and writes most results back onto the ResultSelectionData passed
 * in. DoEnergyCalculation uses the fan construction and how heavily the fan loads its motor to
 * decide whether CalculateMotorAndControlEffy runs and which efficiencies are stored. That method
 * interpolates motor efficiency between quarter-load catalogue figures and fits control efficiency
 * from a speed ratio. The two CalculatePowerFromMains methods turn shaft power and those
 * efficiencies into two mains-power figures through ref outputs, and DoSFPCalculation divides the
 * stored mains powers by airflow. No state is kept between calls.
 */
using System;

public class CEnergyCalcs
{
    public CEnergyCalcs() { }

    public void Dispose()
    {

    }

    /// <summary>
    /// Returns true on every path; the real output is the efficiencies set on pFanResult and the
    /// two ref values. usagePercentage is shaft power over the selected motor's first power rating
    /// (3 / 4 gives 75), and it is compared as a fraction (0.75) against fSFPCalcCutoff.
    /// </summary>
    public bool DoEnergyCalculation(SelectionData pSelectionData, ResultSelectionData pFanResult, bool bInternalCustomer, float fSFPCalcCutoff, String strCustomerCountry, ref float controlEffyForPowerCalc, ref float motorEffyForPowerCalc)
    {
        bool bOK = true;
        float motorEffy = 0.0f;
        float nominalMotorEffy = 0.0f;
        float controlEffy = 0.0f;
        _FS_ENUMS.eFAN_CONSTRUCTION nFanConstruction;

        InputSelectionData pInputData = pSelectionData.GetInputData();

        float fanShaftPwr = (float)pFanResult.GetFanShaftPower();
        float selMotorPwr = pFanResult.GetSelectedMotor().m_Power1;
        float usagePercentage = fanShaftPwr / selMotorPwr * 100.0f;
        // Set only for constructions outside the first list, and it forces the efficiency-storing
        // branch below whatever the cutoff.
        bool calcMotorAndControlEffy = false;

        nFanConstruction = pInputData.GetFanConstruction();

        // For these constructions the part-load motor and control efficiencies are computed and
        // both ref outputs are written; for any other construction the ref outputs keep whatever
        // the caller passed in.
        if (nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_SPARK_RESISTANT
            || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_CONTROLLED_SPARK_RESISTANT
            || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_PLUG_ON_AN_AHU_WALL
            || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_QUAVEVEL_ONE_ELEMENT
            || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_FAN_SECTION_FERMER)
        {

            CalculateMotorAndControlEffy(pInputData.GetControl(), pFanResult.GetSelectedMotor(), fanShaftPwr, pFanResult.GetFanRPM(), false, ref motorEffy, ref nominalMotorEffy, ref controlEffy, ref controlEffyForPowerCalc);

            motorEffyForPowerCalc = motorEffy;
        }
        else
        {
            //Not calculating motor effy as per instructions
            calcMotorAndControlEffy = true;
            if (pFanResult.GetSelectedMotor() != null)
            {
                // Only the rated 4/4 efficiency is read here; motorEffy and controlEffy stay 0, so
                // the branch below stores zeros for them even for internal customers.
                nominalMotorEffy = pFanResult.GetSelectedMotor().m_Efficiency4_4;
            }
        }

        // Usage at or above the cutoff, or any construction outside the first list, stores the
        // efficiencies; external customers get zero control and part-load efficiencies either way.
        if ((usagePercentage / 100.0) >= fSFPCalcCutoff || calcMotorAndControlEffy == true)
        {
            if (bInternalCustomer == true)
            {
                pFanResult.SetControlEfficiency(controlEffy);
                pFanResult.SetMotorEfficiencyInPartLoad(motorEffy);
            }
            else
            {
                pFanResult.SetControlEfficiency(0);
                pFanResult.SetMotorEfficiencyInPartLoad(0);
            }

            pFanResult.SetMotorRatedEfficiency(nominalMotorEffy);
        }
        else
        {
            // Below the cutoff the SFP results are zeroed too, and the rated efficiency is stored
            // only when the input motor power is -1; otherwise the value already on pFanResult is
            // left.
            pFanResult.SetControlEfficiency(0);
            pFanResult.SetMotorEfficiencyInPartLoad(0);
            pFanResult.SetSFPValue1(0);
            pFanResult.SetSFPValue2(0);
            if (pInputData.GetMotorPower() == -1)
            {
                pFanResult.SetMotorRatedEfficiency(nominalMotorEffy);
            }            
        }

        // Runs after both branches, so for these constructions the rated efficiency always ends up
        // as the selected motor's 4/4 figure, overriding the cutoff logic above.
        _FS_ENUMS.eFAN_CONSTRUCTION fanCon = pInputData.GetFanConstruction();
        if(fanCon == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_WALLFLEX 
            || fanCon == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_WALLFLEX_ECHO
            || fanCon == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_HYGRATION
            || fanCon == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_HYGRATION_ECHO
            || fanCon == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_PROVAIR
            || fanCon == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_UVFLEX 
            || fanCon == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_UVFLEX_UVLocking 
            || fanCon == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_UVLocking)
        {
            pFanResult.SetMotorRatedEfficiency(pFanResult.GetSelectedMotor().m_Efficiency4_4);
        }

        return bOK;
    }

    /// <summary>
    /// Linearly interpolates motor efficiency between catalogue figures at 0, 25, 50, 75 and 100
    /// percent load, and derives control efficiency from the fan-to-motor speed ratio. When
    /// isTwoSpeed is set it uses the second-speed power and second-speed figures. All results come
    /// back through the ref parameters, and nominalMotorEffy is always the single-speed 4/4 figure.
    /// </summary>
    public void CalculateMotorAndControlEffy(_FS_ENUMS.eCONTROL_TYPE nContType, MotorPerfItem currMotor, float fPower, double fanSpeed, bool isTwoSpeed
        , ref float motorEffy, ref float nominalMotorEffy, ref float controlEffy, ref float controlEffyForPowerCalc)
    {

        float fMotorPowerToUse;
        float fPercentage;
        float lowerEffyPercentBoundary;
        float higherEffyPercentBoundary;
        float motorEffyLower;
        float motorEffyHigher;


        if (isTwoSpeed)
        {
            fMotorPowerToUse = currMotor.m_Power2;
        }
        else
        {
            fMotorPowerToUse = currMotor.m_Power1;
        }

        // Load as a percentage of the motor power for the chosen speed; from 75% up, full load and
        // overload included, the 3/4 to 4/4 line is used. A zero motor power gives infinity.
        fPercentage = (fPower / fMotorPowerToUse) * 100;

        
        // A NaN percentage, from zero shaft power over zero motor power, fails every test and
        // falls to the last branch.
        if (fPercentage >= 25 && fPercentage < 50)
        {
            if (isTwoSpeed)
            {
                motorEffyLower = currMotor.m_Efficiency2speed1_4;
                motorEffyHigher = currMotor.m_Efficiency2speed2_4;
            }
            else
            {
                motorEffyLower = currMotor.m_Efficiency1_4;
                motorEffyHigher = currMotor.m_Efficiency2_4;
            }

            lowerEffyPercentBoundary = 25;
            higherEffyPercentBoundary = 50;
        }
        else if (fPercentage >= 50 && fPercentage < 75)
        {
            if (isTwoSpeed)
            {
                motorEffyLower = currMotor.m_Efficiency2speed2_4;
                motorEffyHigher = currMotor.m_Efficiency2speed3_4;
            }
            else
            {
                motorEffyLower = currMotor.m_Efficiency2_4;
                motorEffyHigher = currMotor.m_Efficiency3_4;
            }

            lowerEffyPercentBoundary = 50;
            higherEffyPercentBoundary = 75;
        }
        else if (fPercentage >= 75)
        {
            if (isTwoSpeed)
            {
                motorEffyLower = currMotor.m_Efficiency2speed3_4;
                motorEffyHigher = currMotor.m_Efficiency2speed4_4;
            }
            else
            {
                motorEffyLower = currMotor.m_Efficiency3_4;
                motorEffyHigher = currMotor.m_Efficiency4_4;
            }

            lowerEffyPercentBoundary = 75;
            higherEffyPercentBoundary = 100;
        }
        else
        {
            // Below 25% the efficiency is interpolated from 0 up to the 1/4 figure.
            if (isTwoSpeed)
            {
                motorEffyLower = 0;
                motorEffyHigher = currMotor.m_Efficiency2speed1_4;
            }
            else
            {
                motorEffyLower = 0;
                motorEffyHigher = currMotor.m_Efficiency1_4;
            }

            lowerEffyPercentBoundary = 0;
            higherEffyPercentBoundary = 25;
        }

        nominalMotorEffy = currMotor.m_Efficiency4_4;

        float percentDiffEffy = motorEffyHigher - motorEffyLower;
        // adjEffy is the part of the band's efficiency rise still ahead of the load point. Single
        // speed at 60%: band 50–75 with 2/4 = 88 and 3/4 = 90 gives adjEffy = (75 − 60) / 25 × 2 =
        // 1.2, so motorEffy = 88.8. Above 100% adjEffy turns negative and the 3/4–4/4 line is
        // extrapolated: 110% with 90 and 91 gives 91.4.
        float adjEffy = ((higherEffyPercentBoundary - fPercentage) / (higherEffyPercentBoundary - lowerEffyPercentBoundary)) * percentDiffEffy;
        motorEffy = motorEffyHigher - adjEffy;
        if (motorEffy == 0)
        {
            motorEffy = 1; // Pretty good chance that the data is bad and needs to be fixed; Put in some random number to stop DBZ
        }

        float fNominalMotorSpeed = currMotor.m_RPM1;
        // Ratio of fan speed to the motor's first rated speed; 1200 over 1450 gives about 0.83.
        float inputUnitPerf = (float)(fanSpeed / fNominalMotorSpeed);

        // Starts at 1, so a control type not matched below passes 1 through
        // controlEffyForPowerCalc, which CalculatePowerFromMainsFermer treats as no conversion.
        controlEffy = 1;
        bool cannotCalculateControlEffy = false;

        if (nContType == _FS_ENUMS.eCONTROL_TYPE.eCT_DIRECT_ON_LINE_STARTER ||
            nContType == _FS_ENUMS.eCONTROL_TYPE.eCT_REVERSIABLE ||
            nContType == _FS_ENUMS.eCONTROL_TYPE.eCT_STAR_DELTA ||
            nContType == _FS_ENUMS.eCONTROL_TYPE.eCT_SOFT_STARTER)
        {
            // The two quadratics meet at the 1.2 switch, where both give 97.0; at a ratio of 1.0
            // the first gives 94.72.
            if (inputUnitPerf <= 1.2f)
            {
                controlEffy = (float)(100 * ((0.1492 * 1) + (1.368 * inputUnitPerf) - (0.57 * Math.Pow(inputUnitPerf, 2))));
            }
            else
            {
                controlEffy = (float)(100 * ((-0.0092 * 1) + (1.632 * inputUnitPerf) - (0.68 * Math.Pow(inputUnitPerf, 2))));
            }

        }
        else if (nContType == _FS_ENUMS.eCONTROL_TYPE.CtFc)
        {
            // Gives percent like the starter formula; at ratio 1.0 it gives about 95.
            controlEffy = (float)(100 * ((5.0810186 * Math.Pow(inputUnitPerf, 3)) - (1.5520834 * Math.Pow(inputUnitPerf, 2)) +
                (0.63287038 * Math.Pow(inputUnitPerf, 1)) - (3.2118056 * Math.Pow(inputUnitPerf, 4))));
        }
        else
        {
            cannotCalculateControlEffy = true;
        }

        // Captured before the reset below, so a control type not matched above reports 0 as
        // controlEffy but still hands 1 to the mains-power calculation.
        controlEffyForPowerCalc = controlEffy;

        if (cannotCalculateControlEffy)
        {
            controlEffy = 0;
        }
    }

    public double CalculatePartLoadSFP(ResultSelectionData pFanResult)
    {
        return 0.0;
    }

    /// <summary>
    /// Returns an integer FMEG figure from the maximum impeller power and efficiency. The WALLFLEX
    /// and HYGRATION constructions, ECHO variants included, share one formula; every other
    /// construction, listed or not, returns 0.
    /// </summary>
    public int DoPlugFMEGCalculation(SelectionData pSelectionData, ResultSelectionData pFanResult)
    {
        int fmegValue = 0;
        _FS_ENUMS.eFAN_CONSTRUCTION nFanConstruction;

        InputSelectionData pInputData = pSelectionData.GetInputData();

        nFanConstruction = pInputData.GetFanConstruction();

        if (nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_WALLFLEX
            || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_WALLFLEX_ECHO)
        {
            double impellerPower = pFanResult.GetMaxImpellerPwr();
            double impellerEfficiency = pFanResult.GetMaxFanEfficiency();
            float a = (float)-4.56;
            float b = (float)10.5;
            // c falls with the log of impeller power, and its offset drops from 1.088 to 1.04 once
            // the power exceeds 5.
            float c = (float)((-0.03 * System.Math.Log(impellerPower)) + 1.088);
            if (impellerPower > 5)
            {
                c = (float)((-0.03 * System.Math.Log(impellerPower)) + 1.04);
            }

            // The int cast truncates toward zero. Power 1 and efficiency 60 give ln 1 = 0 and c =
            // 1.088, so 65.28 + 0 + 10.5 + 1 = 76.78 is returned as 76.
            fmegValue = (int)((c * impellerEfficiency) + (a * System.Math.Log(impellerPower)) + b + 1);
        }
        else if (nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_HYGRATION
            || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_HYGRATION_ECHO)
        {
            double impellerPower = pFanResult.GetMaxImpellerPwr();
            double impellerEfficiency = pFanResult.GetMaxFanEfficiency();
            float a = (float)-4.56;
            float b = (float)10.5;
            float c = (float)((-0.03 * System.Math.Log(impellerPower)) + 1.088);
            if (impellerPower > 5)
            {
                c = (float)((-0.03 * System.Math.Log(impellerPower)) + 1.04);
            }

            fmegValue = (int)((c * impellerEfficiency) + (a * System.Math.Log(impellerPower)) + b + 1);
        }
        else if (nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_SPARK_RESISTANT
            || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_CONTROLLED_SPARK_RESISTANT
            || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_PLUG_ON_AN_AHU_WALL
            || nFanConstruction == _FS_ENUMS.eFAN_CONSTRUCTION.eFC_QUAVEVEL_ONE_ELEMENT)
        {
            fmegValue = 0;
        }


        return fmegValue;
    }

    /// <summary>
    /// Gives two mains-power figures from shaft power. mainsPower1 divides by the control
    /// efficiency, as a fraction, times the motor efficiency, and mainsPower2 divides by a fixed
    /// 0.97 times the motor efficiency. The two-speed control type uses the part-load motorEffy and
    /// every other type the rated nominalMotorEffy; both are percentages, hence the factor 100.
    /// </summary>
    public void CalculatePowerFromMainsFermer(_FS_ENUMS.eCONTROL_TYPE nContType, float motorEffy, float nominalMotorEffy, float fPower, float controlEffyForPowerCalc, ref float mainsPower1, ref float mainsPower2)
    {
        float fTempMotorEffy;

        fTempMotorEffy = 1;
        // A zero control or rated efficiency zeroes both outputs, which also keeps the
        // non-two-speed branch from dividing by zero.
        if (controlEffyForPowerCalc == 0 || nominalMotorEffy == 0)
        {
            mainsPower1 = 0;
            mainsPower2 = 0;
            return;
        }

        // A control value of exactly 1 is the marker CalculateMotorAndControlEffy leaves for
        // control types it cannot rate, so the factor stays 1 instead of becoming 0.01.
        if (controlEffyForPowerCalc != 1)
        {
            fTempMotorEffy = controlEffyForPowerCalc / (float)100.0;    // Convert from percent to decimal
        }

        if (nContType == _FS_ENUMS.eCONTROL_TYPE.eCT_SINGLE_TWO_SPEED)
        {
            mainsPower1 = 100 * (fPower / (fTempMotorEffy * (motorEffy)));
            mainsPower2 = 100 * (fPower / (0.97f * (motorEffy)));
        }
        else
        {
            // fPower 5, control 95 and rated 90 give 100 × 5 / (0.95 × 90) ≈ 5.85 for mainsPower1
            // and 100 × 5 / (0.97 × 90) ≈ 5.73 for mainsPower2.
            mainsPower1 = 100 * (fPower / (fTempMotorEffy * (nominalMotorEffy)));
            mainsPower2 = 100 * (fPower / (0.97f * (nominalMotorEffy)));
        }
    }

    /// <summary>
    /// Like the Fermer variant, except that mainsPower1 scales shaft power over rated efficiency by
    /// a power factor fitted to the part load. fCoeff must hold at least nine coefficients, highest
    /// power first: fCoeff[0] multiplies fPartLoad^8 and fCoeff[8] is the constant.
    /// </summary>
    public void CalculatePowerFromMainsQuavevel2011(_FS_ENUMS.eCONTROL_TYPE nContType, float motorEffy, float nominalMotorEffy, float fPower, float fPartLoad
        , float[] fCoeff, ref float mainsPower1, ref float mainsPower2)
    {
        float powerfactor67;

        powerfactor67 = (float)(fCoeff[0] * Math.Pow(fPartLoad, 8) + fCoeff[1] * Math.Pow(fPartLoad, 7) + fCoeff[2] * Math.Pow(fPartLoad, 6) + fCoeff[3] * Math.Pow(fPartLoad, 5) + fCoeff[4] * Math.Pow(fPartLoad, 4) + fCoeff[5] * Math.Pow(fPartLoad, 3) + fCoeff[6] * Math.Pow(fPartLoad, 2) + fCoeff[7] * fPartLoad + fCoeff[8]);

        if (powerfactor67 == 0 || nominalMotorEffy == 0)
        {
            mainsPower1 = 0;
            
        }
        else
        {
            // Evaluated left to right as (fPower / fraction) × factor, so 5 / 0.9 × 1.05 ≈ 5.83.
            mainsPower1 = fPower / (nominalMotorEffy / 100) * powerfactor67;
        }

        if (nContType == _FS_ENUMS.eCONTROL_TYPE.eCT_SINGLE_TWO_SPEED)
        {
            if (motorEffy == 0)
            {
                mainsPower2 = 0;
                // mainsPower1 is already set when these early returns zero mainsPower2.
                return;
            }
            
            mainsPower2 = 100 * (fPower / (0.97f * (motorEffy)));
        }
        else
        {
            if (nominalMotorEffy == 0)
            {
                mainsPower2 = 0;
                return;
            }

            
            mainsPower2 = 100 * (fPower / (0.97f * (nominalMotorEffy)));
        }
    }

    /// <summary>
    /// SFP is mains power per unit airflow, and both mains powers are read back from pFanResult, so
    /// they must be stored there first. The arithmetic is double, so zero airflow yields infinity
    /// or NaN rather than an exception.
    /// </summary>
    public void DoSFPCalculation(SelectionData pSelectionData, ResultSelectionData pFanResult)
    {
        double airflow = pSelectionData.GetInputData().GetAirflow();
        double powerFromMains1 = pFanResult.GetPowerFromMains1();
        double powerFromMains2 = pFanResult.GetPowerFromMains2();
        double fSFPValue1;
        double fSFPValue2;

        fSFPValue1 = powerFromMains1 / airflow;
        fSFPValue2 = powerFromMains2 / airflow;
        
        pFanResult.SetSFPValue1(fSFPValue1);
        pFanResult.SetSFPValue2(fSFPValue2);
    }

}
