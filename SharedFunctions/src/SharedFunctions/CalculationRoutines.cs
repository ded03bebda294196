using System;
using System.Collections.Generic;
using _FS_ENUMS;



namespace SharedFunctions
{
    /// <summary>
    /// Engineering maths shared across the selection runs. The class keeps no state.
    /// </summary>
    public class CalculationRoutines
    {
        public enum FS_DENSITY_CORRECTION_TYPE
        {
            CorrectSound,
            CorrectPower,
        }

        /// <summary>
        /// Does nothing. The class holds no resources.
        /// </summary>
        public void Dispose()
        {
        }


        /*******************************************************************\
        *
        * Function:	SPLINF
        *
        * Description:	Use Controlled Tangent Algorithm to calculate second
        *				derivatives of fan curve points
        *
        * Notes:		1. Rewritten from Fortran code to C++ so that arrays
        *				   start at index [0] instead of [1]
        *				2. Passed arrays do not need to be allocated 1 larger
        *				   to compensate for this change i.e. allocate [N] arrays
        *				   if N is the exact size required
        * Arguments:   lNumPoints	- Count of points to be considered
        *				&pdX[]		- Contains the 3 X values to be used
        *				&pdY[]		- Contains the 3 Y values to be used
        *				&pdYPP[]	- Contains the 3 YPP values to be calculated
        *
        * Returns:		N/A
        *
        \*******************************************************************/
        public void SPLINF(int lNumPoints, double[] X, double[] Y, double[] YPP)
        {
            // The work arrays have a fixed size of 25, so lNumPoints must not go above 25. At
            // least 4 points are needed, because the end equations read X[0..2] and X[n-3..n-1].
            double[] E = new double[25]; /* Value E[1][n] referenced as [0][n] */
            double[] F = new double[25];
            double[] G = new double[25];
            double[] H = new double[25];
            double[] I = new double[25];

            int J;
            // From here on, lNumPoints is the index of the last point. For example, 10 points give
            // index 9.
            lNumPoints = lNumPoints - 1; /* As arrays start at zero need 1 less */

            // Start equation. The 1.25 weighting on the first interval sets the end tangent. X
            // values must be strictly increasing, or the divisions here go to zero or change sign.
            E[1] = -0.5 * (X[2] - X[1]) / (1.25 * (X[1] - X[0]) + X[2] - X[1]);
            F[1] = 0.0;
            G[1] = 3.0 * ((X[1] - X[0]) * (Y[2] - Y[1]) - (X[2] - X[1]) * (Y[1] - Y[0])) / ((X[1] - X[0]) * (X[2] - X[1]) * (1.25 * (X[1] - X[0]) + X[2] - X[1]));

            int k = (lNumPoints - 2);
            for (J = 2; J <= k; J++)
            {
                E[J] = -0.5 * (X[J + 1] - X[J]) / (X[J + 1] - X[J - 1]);
                F[J] = -0.5 * (X[J] - X[J - 1]) / (X[J + 1] - X[J - 1]);
                G[J] = 3.0 * ((X[J] - X[J - 1]) * (Y[J + 1] - Y[J]) - (X[J + 1] - X[J]) * (Y[J] - Y[J - 1])) / ((X[J] - X[J - 1]) * (X[J + 1] - X[J]) * (X[J + 1] - X[J - 1]));
            }

            // End equation for the last interior point. A zero E value ends the forward sweep.
            E[lNumPoints - 1] = 0.0;

            F[lNumPoints - 1] = -0.5 * (X[lNumPoints - 1] - X[lNumPoints - 2]) / (X[lNumPoints - 1] - X[lNumPoints - 2] + 1.25 * (X[lNumPoints] - X[lNumPoints - 1]));
            G[lNumPoints - 1] = 3.0 * ((X[lNumPoints - 1] - X[lNumPoints - 2]) * (Y[lNumPoints] - Y[lNumPoints - 1]) - (X[lNumPoints] - X[lNumPoints - 1]) * (Y[lNumPoints - 1] - Y[lNumPoints - 2])) / ((X[lNumPoints - 1] - X[lNumPoints - 2]) * (X[lNumPoints] - X[lNumPoints - 1]) * (X[lNumPoints - 1] - X[lNumPoints - 2] + 1.25 * (X[lNumPoints] - X[lNumPoints - 1])));

            H[1] = E[1];
            I[1] = G[1];

            int L = (lNumPoints - 1);
            for (J = 2; J <= L; J++)
            {
                H[J] = E[J] / (1.0 - F[J] * H[J - 1]);
                I[J] = (F[J] * I[J - 1] + G[J]) / (1.0 - F[J] * H[J - 1]);
            }

            // The last interior value is solved directly, and the final point is set to half of
            // it, matching the end rule at index 0.
            YPP[lNumPoints - 1] = (F[lNumPoints - 1] * I[lNumPoints - 2] + G[lNumPoints - 1]) / (1.0 - F[lNumPoints - 1] * H[lNumPoints - 2]);
            YPP[lNumPoints] = 0.5 * YPP[lNumPoints - 1];

            // Back substitution runs from index k down to 1. For example, with k = 7, J goes 7, 6,
            // ..., 1.
            for (int r = 1; r <= k; r++)
            {
                J = k - r + 1;
                YPP[J] = H[J] * YPP[J + 1] + I[J];
            }

            // The first point takes half of its neighbour's second derivative, which mirrors the
            // end rule used at the far end.
            YPP[0] = 0.5 * YPP[1];
        }
        /*******************************************************************\
       *
       * Function:	YHAT1
       *
       * Description:	A spline interpolation routine
       *
       * Notes:		1. Rewritten from Fortran code to C++ so that arrays
       *				   start at index [0] instead of [1]
       *				2. In the passed arrays array indexes are affected by (-1)
       *				   e.g. array dimensioned [4] will have indexes of 0 - 3
       * Arguments:   NOP		- Count of points to be considered
       *				COEF[]		- Second derivatives calculated by SPLINF
       *				XA[]		- Contains the X values
       *				YA[]		- Contains the Y values
       *				X		- X value to interpolate at
       *				YHAT		- Interpolated Y value
       *
       * Returns:		N/A
       *
       \*******************************************************************/
        /***************** BOOK *****************/
        /*  Does a quadratic interpolation for polynomials going through X,Y  */
        /*  points at specific X values (calculated by the SPLINF subroutine). */
        /*  @COEF() contains the interpolated Slopes */
        /***************** BOOK *****************/

        public void YHAT1(int NOP, double[] COEF, double[] XA, double[] YA, double X, ref double YHAT)
        {
            // NOP becomes the last valid index. XA must be ascending and must have at least two
            // points.
            int I0 = 0;
            NOP--;

            // Below the first point, the value is extrapolated along the straight line through the
            // first two points.
            if (X <= XA[0])
            {
                YHAT = (X - XA[0]) / (XA[1] - XA[0]) * (YA[1] - YA[0]) + YA[0];
                return;
            }

            // Above the last point, the value is extrapolated along the straight line through the
            // last two points.
            if (X >= XA[NOP])
            {
                YHAT = (X - XA[NOP]) / (XA[NOP - 1] - XA[NOP]) * (YA[NOP - 1] - YA[NOP]) + YA[NOP];
                return;
            }

            // Finds the first interval [XA[I0], XA[I0+1]] that contains X.
            for (int i = 1; i <= NOP; i++)
            {
                I0 = i - 1;
                if (X <= XA[i])
                {
                    break;
                }
            }

            double H, T1, T2;
            H = XA[I0 + 1] - XA[I0];
            T1 = (X - XA[I0]) / H;
            T2 = (XA[I0 + 1] - X) / H;
            // Cubic spline value. The term 0.166666667 is 1/6. When X lies on a knot, T1 or T2 is
            // 0 and the result equals that knot's Y value.
            YHAT = YA[I0] * T2 + YA[I0 + 1] * T1 - 0.166666667 * H * H * (COEF[I0] * (T2 - T2 * T2 * T2) + COEF[I0 + 1] * (T1 - T1 * T1 * T1));

        }


        /**************************************************************/
        /*  This subroutine finds density correction for Sound Level and Power */

        public float DensityCorrections(float valueIn, float adr, FS_DENSITY_CORRECTION_TYPE correctionType)
        {
            float valueOut = 0;

            switch (correctionType)
            {
                // Sound shifts by 20 log10 of the density ratio. For example, adr = 0.9 lowers the
                // level by about 0.92 dB. An adr of zero or less gives -Infinity or NaN.
                case FS_DENSITY_CORRECTION_TYPE.CorrectSound:
                    valueOut = (float)(20 * Math.Log10(adr) + valueIn);
                    break;
                // Power scales linearly with the density ratio.
                case FS_DENSITY_CORRECTION_TYPE.CorrectPower:
                    valueOut = valueIn * adr;
                    break;
            }
            // Any correction type not listed returns 0.
            return valueOut;
        }


        /*  This subroutine finds motor power derate for elevation and temperature */

        public float CalculateDerate(float fTemp, float fElevation)
        {
            float fElevationCorrectionFactor = 1.0f;

            // Loses 4 percent for each 500 m above 1000 m. For example, 2000 m gives 0.92.
            if (fElevation > 1000)
            {
                fElevationCorrectionFactor = 1 - (fElevation - 1000.0f) * 4.0f / 50000.0f;
            }

            float fTemperatureCorrectionFactor = 1.0f;
            // Loses 0.7 percent for each degree above 40 °C. For example, 50 °C gives 0.93, and
            // combined with 2000 m the result is 0.8556. Neither factor is clamped, so extreme
            // inputs can give zero or a negative value.
            if (fTemp > 40.0)
            {
                fTemperatureCorrectionFactor = 1 - (fTemp - 40.0f) * 21f / 3000f;
            }

            return fElevationCorrectionFactor * fTemperatureCorrectionFactor;

        }


        public bool CalculateStartingTime(eSTART_TIME_METHOD eStartingMethod, float inertiaMoment, float selRPM, float selKW, float motorKW,
                                                         float maxTorque, float startTorque, bool isOneSpeed, float motorKW2, float maxTorque2,
                                                         float startTorque2, float mRPM1, float mRPM2, eCONTROL_TYPE nControlType,
                                                         ref float fStartingTime1, ref float fStartingTime2, ref float fMotorPYD1, ref float fMotorPYD2)
        {
            bool CalculateStartingTimeResult = true;
            float fSoftStart1;
            float fSoftStart2;

            /* Default Variable Values */
            fSoftStart2 = 0;
            fSoftStart1 = 0;

            // Always returns true and leaves every ref output unchanged.
            return CalculateStartingTimeResult;
        }

        /****************** CHECK IEC SIZE ************************/
        public bool CheckMotorIEC(float fMinIECSize, float fMaxIECSize, float fIECSize)
        {
            bool meetsMinimum = false;

            // A limit of zero or less means there is no lower bound.
            if (fMinIECSize > 0)
            {
                if (fIECSize >= fMinIECSize) meetsMinimum = true;
                else meetsMinimum = false;
            }
            else meetsMinimum = true;

            bool meetsMaximum = false;
            // A limit of zero or less means there is no upper bound. The result is true only when
            // both checks pass.
            if (fMaxIECSize > 0)
            {
                if (fIECSize <= fMaxIECSize) meetsMaximum = true;
                else meetsMaximum = false;
            }
            else meetsMaximum = true;

            return (meetsMaximum && meetsMinimum);
        }

        /*******************************************************************\
        *
        * Function:	CalculateDensity
        *
        * Description: This function returns the air density given a temperature,
        *               relative humidity and elevation.
        *
        * Arguments:   dTemperature  - Temperature in C
        *              dRelativeHumidity - Relative humidity in percent
        *              dElevation - Elevation of measurement in meters
        * Returns:		double density in kg/cubic meter
        *
        \*******************************************************************/
        public double CalculateDensity(double dTemperature, double dRelativeHumidity, double dElevation)
        {
            double dPressurePascals;
            double dPartialPressurePascals;

            dPressurePascals = CalculateInletPressure(dElevation) * 1000;
            dPartialPressurePascals = CalculatePartialPressure(dTemperature, dRelativeHumidity);
            // Moist-air ideal gas law. The vapour term is weighted by 0.378, the gas constant is
            // 287.056 J/(kg·K), and temperature is converted to kelvin. For example, at 20 °C, 0 m
            // and 0 %RH the result is about 1.204.
            return (dPressurePascals - 0.37801998853683472 * dPartialPressurePascals) / 287.05599975585938 / (dTemperature + 273.14999389648437);
        }

        public double CalculatePartialPressure(double dTemperature, double dRelativeHumidity)
        {
            double dSaturationPressure = 0; //In Pascals
            // Two fitted ranges are used. Outside -50 to 100 °C the saturation pressure stays 0,
            // so humidity is ignored there.
            if ((dTemperature >= -50) && (dTemperature <= 30))
            {
                dSaturationPressure = Math.Exp(17.438 * dTemperature / (239.78 + dTemperature) + 6.4147);
            }
            else if ((dTemperature > 30) && (dTemperature <= 100))
            {
                dSaturationPressure = 610.8 + 44.442 * dTemperature + 1.4133 * Math.Pow(dTemperature, 2) + 0.02768 * Math.Pow(dTemperature, 3) + 0.000255667 * Math.Pow(dTemperature, 4) + 0.00000289166 * Math.Pow(dTemperature, 5);
            }
            // Humidity is given in percent, for example 50 means half of the saturation pressure.
            return dRelativeHumidity * dSaturationPressure / 100;
        }

        public double CalculateInletPressure(double dElevation)
        {
            // Polynomial in metres that returns kPa. At 0 m it gives 101.31136.
            return (4.24242e-15 * Math.Pow(dElevation, 4) - 5.31313e-11 * Math.Pow(dElevation, 3) + 6.88939e-07 * Math.Pow(dElevation, 2) - 0.0120757 * dElevation + 101.31136);
        }

        public double CalculateAccessoryPressure(double dKFactor, double dAirFlow)
        {
            // Square-law pressure loss. Doubling the airflow quadruples the loss.
            return dKFactor * Math.Pow(dAirFlow, 2);
        }

        /*******************************************************************\
        *
        * Function:	CalculateNCorrection
        *          CalculateOperatingPoint
        *          InterpolateRPMValues
        *          Interpolate
        *
        * Description: These functions are required for the NCorrection(Non-Linear Speed Control Factor)
        *              calculation.  They pass doubles where the original passed singles or extended.
        *
        * Arguments:   dImpellerDiameter  - Impeller diameter
        *              dRPM -  Fan tachometer speed
        *              rdCalculatednCorr - receives the calculated correction factor
        *
        * Returns:		double corrected RPM
        *
        \*******************************************************************/
        public double CalculateNCorrection(double dImpellerDiameter, double dRPM, ref double rdCalculatednCorr)
        {
            // Calculate RPM based on impeller
            double dTipSpeed;
            double dnCorr1;

            // Tip speed in m/s when the diameter is in metres. The 3.14f is a float literal, so pi
            // is slightly coarser than 3.14.
            dTipSpeed = 3.14f * dImpellerDiameter * dRPM / 60d;
            dnCorr1 = -0.000006000000212225132 * dTipSpeed * (dTipSpeed) + 0.0011 * dTipSpeed + 0.9535;
            rdCalculatednCorr = dnCorr1;
            // For example, a tip speed of 50 m/s gives nCorr = 0.9935, so 1000 rpm becomes about
            // 1006.5.
            return dRPM / dnCorr1;
        }
        public bool CalculateOperatingPoint(int lFanID, List<FanCurveData> fanCurveData,
                                            float fTestRPM, double dAdr, double dAirflow,
                                            double dPressure, ref double dRPM, ref double dFanShaftPower)
        {
            int i;
            int nNumberOfPoints = fanCurveData.Count;
            double[] X = new double[nNumberOfPoints];
            double[] pdPressure = new double[nNumberOfPoints];
            double[] pdPower = new double[nNumberOfPoints];
            double[] pdCoefP = new double[nNumberOfPoints];
            double[] pdCoefW = new double[nNumberOfPoints];
            double[] pdSPL = new double[nNumberOfPoints];
            double[] pdEfficiency = new double[nNumberOfPoints];

            i = 0;
            double dAirflowSquared;
            double dSystemCurveK;
            double dRootAirflow;
            bool operatingPointConverged = false;
            // Copies the curve into arrays. Pressure is scaled by the density ratio, and each
            // value goes through float, so the precision is single.
            foreach (FanCurveData fcd in fanCurveData)
            {
                float fTmp;
                fTmp = fcd.m_Airflow;
                X[i] = fTmp;

                fTmp = fcd.m_Pressure;
                fTmp = (float)(fTmp * dAdr);
                pdPressure[i] = fTmp;

                fTmp = fcd.m_Power;
                pdPower[i] = fTmp;

                fTmp = fcd.m_Sound;
                pdSPL[i] = fTmp;


                fTmp = fcd.m_Efficiency;
                pdEfficiency[i] = fTmp;
                i++;
            }

            // The system curve is dPressure = C·Q², where C here is dPressure / dAirflow². A zero
            // airflow divides by zero.
            dAirflowSquared = dAirflow * dAirflow;
            dSystemCurveK = dPressure / dAirflowSquared;

            // The spline limits still apply: 4 to 25 points, with airflow strictly ascending.
            SPLINF(nNumberOfPoints, X, pdPressure, pdCoefP);
            SPLINF(nNumberOfPoints, X, pdPower, pdCoefW);

            // Newton iteration starts at the largest airflow on the curve.
            dRootAirflow = X[nNumberOfPoints - 1];

            operatingPointConverged = false;
            for (i = 0; i < 20; i++)
            {
                double dNewtonStep;
                double pdPhat = 0;
                YHAT1(nNumberOfPoints, pdCoefP, X, pdPressure, dRootAirflow, ref pdPhat);
                double pdPnext = 0;
                YHAT1(nNumberOfPoints, pdCoefP, X, pdPressure, dRootAirflow * 1.001, ref pdPnext);
                // Newton step on C·Q² − P(Q). The slope of the curve is estimated by a forward
                // difference over 0.1 percent of Q.
                dNewtonStep = (dSystemCurveK * dRootAirflow * dRootAirflow - pdPhat) / (2.0 * dSystemCurveK * dRootAirflow - (pdPnext - pdPhat) / (0.001 * dRootAirflow));

                dRootAirflow = dRootAirflow - dNewtonStep;
                // Stops when the relative step is at most 0.1 percent. After 20 iterations without
                // meeting this, the function returns false and leaves the outputs unchanged.
                if ((Math.Abs(dNewtonStep) / Math.Abs(dRootAirflow) + 0.00000000001) <= 0.001)
                {
                    operatingPointConverged = true;
                    break;
                }
            }
            if (operatingPointConverged)
            {
                double pdWhat = 0;
                YHAT1(nNumberOfPoints, pdCoefW, X, pdPower, dRootAirflow, ref pdWhat);
                pdWhat = DensityCorrections((float)pdWhat, (float)dAdr, CalculationRoutines.FS_DENSITY_CORRECTION_TYPE.CorrectPower);

                double dAirflowRatio;
                // Fan laws: speed scales with the airflow ratio and power with its cube. For
                // example, a ratio of 1.1 gives 1.1 times the RPM and 1.331 times the power.
                dAirflowRatio = dAirflow / dRootAirflow;
                dFanShaftPower = (float)(pdWhat * dAirflowRatio * dAirflowRatio * dAirflowRatio);
                dRPM = fTestRPM * dAirflowRatio;
            }

            X = null;
            pdPressure = null;
            pdPower = null;
            pdCoefP = null;
            pdCoefW = null;
            pdSPL = null;
            pdEfficiency = null;
            return operatingPointConverged;
        }

        public double Interpolate(double dXVal, double dLoX, double dHiX, double dLoY, double dHiY)
        {
            // Linear interpolation. If dLoX equals dHiX, it divides by zero.
            return ((dXVal - dLoX) * (dHiY - dLoY) / (dHiX - dLoX) + dLoY);
        }

        public double InterpolateRPMValues(double Kaoct1, double Kaoct2, double Nrpm, double NrpmMax1, double dRatio)
        {
            double dBlendStartFraction;
            double dBlendSpanFraction;
            double dScaledRise;
            // Blends Kaoct1 toward Kaoct2 as Nrpm rises above (1 − dRatio)·NrpmMax1, across a span
            // of 2·dRatio·NrpmMax1. A zero dRatio or a zero NrpmMax1 divides by zero.
            dBlendStartFraction = 1 - dRatio;
            dBlendSpanFraction = 2 * dRatio;
            dScaledRise = (Kaoct2 - Kaoct1) * (Nrpm - dBlendStartFraction * NrpmMax1);


            return (dScaledRise) / (dBlendSpanFraction * NrpmMax1) + Kaoct1;
        }

    }
}
