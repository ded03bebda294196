/*
 * Adjusts a selected fan's inlet and outlet octave-band sound power using boundary correction rows
 * keyed by sound path, arrangement, boundary type and RPM range, then recomputes overall LwT and
 * A-weighted LwA on the result. GetKFactorValues fills a SoundK_Factors from the data manager set
 * by SetDataManager, or from the fan curve. DoSoundBoundaryCalculations classifies the operating
 * point's pressure over airflow squared as LOW, OPT or UPP, or a transition between two, blends
 * the matching deltas and adds them to the bands. ApplyAHUEffectToBoundaryData edits the rows in
 * place; DoSoundBoundaryCalculations empties that list when it finishes.
 */
using System;

using System.Collections.Generic;

using DataManager;

using SharedFunctions;

namespace TalveNia
{
	/// <summary>
	/// Boundary k values (pressure over airflow squared), the k at best efficiency and the
	/// transitional area as a whole percentage; GetKFactorValues fills it and
	/// DoSoundBoundaryCalculations reads it.
	/// </summary>
	public class SoundK_Factors
	{
		public float	kFactorLo;
		public float	kFactorHi;
		public float	fK_FactorAtMaximumEffy;
		public int		nTransitionalArea;
	}

	public class SoundBoundaryCalcs
	{
		//
		// Constructor / destructor...
		//
		public SoundBoundaryCalcs ()
		{
			// Stays null until SetDataManager is called, and GetKFactorValues dereferences it, so
			// that setter must run first.
			m_pDataManager				= null;
		}




		//
		// Method to clean up any allocated objects - called by users of the class...
		//
		public void Dispose ()
		{
		}


		//
		// Methods to handle the sound boundary data validation...
		//
		public void DoSoundBoundaryCalculations (	InputSelectionData pInputData, 
													ResultSelectionData pFanResult,
													ref List<FanCurveDataItem> pFanCurveDataList,
													float fDistance,
													List<DataManager.SoundBoundaryCorrectionItem> boundrySoundData,
													SoundK_Factors soundK_Factors,
													bool bGMEBImpeller,
													int	nFanQuantity)
		{
			// Works in place on pFanResult. For the inlet and then the outlet, it turns the bands
			// into an array, adds per-octave deltas chosen by RPM and by k region, recomputes LwT
			// and LwA, and writes the bands back.
			int						lFanID;
			double					dSelRPM;
			double					fOPTransK;
			double					kFactor_b;
			double[]				dTempSoundDataArray;

			string					strBoundryType1;		//boudnary type on left
			string					strBoundryType2;		//boudnary type on right

			bool					bIsOutlet;
			bool					bVerticalDischargeBoundary;

			lFanID				= pFanResult.GetFanID();
			dSelRPM				= pFanResult.GetFanRPM();

			CalculationRoutines oCalcs = new CalculationRoutines ();

			bVerticalDischargeBoundary = false;

			// Vertical up or down connections select the AHU correction rows; every other method
			// uses the WAL rows, because this flag feeds the bIsAHU parameter.
			if (_FS_ENUMS.eCONNECTION_METHOD.eVERTICAL_UP == pInputData.GetConnectionMethod() ||
				_FS_ENUMS.eCONNECTION_METHOD.eVERTICAL_DOWN == pInputData.GetConnectionMethod())
			{
				bVerticalDischargeBoundary = true;
			}

			float		kFactorHi;
			float		kFactorLo;
			int			nTransitionalArea;

			// Divides the boundary k values by the fan quantity squared, so kFactorHi 400 with two
			// fans becomes 100. A quantity of zero divides by zero and gives an infinite limit, or
			// NaN when the k is also zero.
			kFactorHi			= (float)(soundK_Factors.kFactorHi / (Math.Pow(nFanQuantity, 2)));
			kFactorLo			= (float)(soundK_Factors.kFactorLo / (Math.Pow(nFanQuantity, 2)));
			// The percentage becomes a fraction just below: 10 gives 0.1, so each transition band
			// spans ±10% around a boundary k.
			nTransitionalArea	= soundK_Factors.nTransitionalArea;

			//get the delat values for k boundaries
			fOPTransK			= nTransitionalArea/100.0;
			
			//calc the k factor at the op...
			float			fSelAirPressure;
			float			fK_FactorAtOP;

			fSelAirPressure		= (float)pFanResult.GetTotalStaticPressure();
			// The operating-point k is pressure over airflow squared; for example 500 over 2²
			// gives 125. Zero airflow gives infinity, which fails every test in
			// GetBoundaryTypeFromKFactor and lands in LOW/LOW.
			fK_FactorAtOP		= (float)(fSelAirPressure/Math.Pow(pInputData.GetAirflow(), 2));

			kFactor_b			= 0;
			strBoundryType1		= "";
			strBoundryType2		= "";
			
			double[]		dInterpolatedBoundryArray	= new double[8];
			double[]		faProposedSoundOct			= new double[8];
			double[]		faAdjustmentArray			= new double[8];

			for (int k = 0; k < 8; k++)
			{
				dInterpolatedBoundryArray[k]	= 0;
				faProposedSoundOct[k]			= 0;
				faAdjustmentArray[k]			= 0;
			}


			//
			// first get the types of boundary the op is between
			//
			int		nBoundary1;
			int		nBoundary2;
			
			nBoundary1					= 0;
			nBoundary2					= 0;

			// Returns the two boundary types around the point and kFactor_b, the boundary k the
			// transition band is centred on, which is 0 when both types match.
			GetBoundaryTypeFromKFactor(	fK_FactorAtOP,
										fOPTransK,
										kFactorHi,
										kFactorLo,
										ref kFactor_b,
										ref strBoundryType1,
										ref strBoundryType2);
			
			// Types map to row indexes of TempFloatBoundryArray: LOW 0, OPT 1, UPP 2. An unknown
			// string leaves the index at 0.
			if		(strBoundryType1 == "LOW")	nBoundary1 = 0;
			else if (strBoundryType1 == "OPT")	nBoundary1 = 1;
			else if (strBoundryType1 == "UPP")	nBoundary1 = 2;
		
			if		(strBoundryType2 == "LOW")	nBoundary2 = 0;
			else if (strBoundryType2 == "OPT")	nBoundary2 = 1;
			else if (strBoundryType2 == "UPP")	nBoundary2 = 2;
					
			//Inlet or Outlet
			for (int k = 0; k < 2; k++)
			{
				// Index 0 is the inlet and 1 the outlet. The same index picks the IN or OUT rows
				// and the inlet flag passed to CalculateLwALwTValues.
				bIsOutlet = k == 1;
				
				//get the array to clone/reset
				dTempSoundDataArray = UtilityFunctions.ConvertSoundToArray(pFanResult.InletSound);

				if (bIsOutlet) dTempSoundDataArray = UtilityFunctions.ConvertSoundToArray(pFanResult.OutletSound);
				
				// One row of eight octave deltas per boundary type. All three rows are filled
				// before the k region picks one or two of them.
				float[][] TempFloatBoundryArray = new float[][]{new float[8], new float[8], new float[8]};				

				//now calc adjustment for each of the 3 boundaries the fan is in
				for (int j = 0; j < 3; j++)
				{
					double[] dInBandDeltaArray	= new double[8];
					double[] dAdjacentBandDeltaArray			= new double[8];
					for (int m = 0; m < 8; m++)
					{
						TempFloatBoundryArray[j][m]	= 0;
						dInBandDeltaArray[m]		= 0;
						dAdjacentBandDeltaArray[m]			= 0;
						dInterpolatedBoundryArray[m]		= 0;
					}

					//get next 3 boundary info's
					string		strBoundryType;
					double		dAdjustedRPMBoundary;
					
					strBoundryType = "LOW";
					if (j == 1)	strBoundryType = "OPT";
					else if (j == 2) strBoundryType = "UPP";

					// Fills the in-band deltas from the row whose RPM range holds the rounded
					// speed. It fills the adjacent deltas from a row whose range edge the speed is
					// within 3% of, and returns that edge RPM, or 0 if there is none.
					dAdjustedRPMBoundary = PopulateDeltaValuesForRPMBoundaries(	boundrySoundData, 
																				strBoundryType,
																				dSelRPM, 
																				k,
																				bVerticalDischargeBoundary,
																				dInBandDeltaArray,
																				dAdjacentBandDeltaArray);

					

					// For GMEB impellers near an RPM edge, the in-band and adjacent sets are
					// blended over the ±3% window, with their order swapped depending on whether
					// the speed is above or below the edge. Otherwise the in-band deltas are used
					// unchanged; they stay zero if no row matched.
					if (dAdjustedRPMBoundary > 0 && bGMEBImpeller)
					{
						for (int m = 0; m < 8; m++)
						{
							double temp = 0;
							oCalcs.Interpolate(	dSelRPM,
												dAdjustedRPMBoundary * 0.97, dAdjustedRPMBoundary * 1.03,
												dInBandDeltaArray[m], dAdjacentBandDeltaArray[m]);

							if (dSelRPM > dAdjustedRPMBoundary)
							{
								temp = oCalcs.InterpolateRPMValues(dAdjacentBandDeltaArray[m], dInBandDeltaArray[m], dSelRPM, dAdjustedRPMBoundary, 0.03);
							}
							else
							{
								temp = oCalcs.InterpolateRPMValues(dInBandDeltaArray[m], dAdjacentBandDeltaArray[m], dSelRPM, dAdjustedRPMBoundary, 0.03);
							}

							TempFloatBoundryArray[j][m] = (float)temp;
						}
					}
					else
					{
						for (int m = 0; m < 8; m++)
						{
							TempFloatBoundryArray[j][m] = (float)dInBandDeltaArray[m];
						}
					}
				}

				//safety check...
				if (nBoundary2 < 0 || nBoundary2 > 2) nBoundary2 = 0;
				
				//check for boundary
				if (nBoundary1 != nBoundary2)
				{
					//get the boundary to interpolate on
					for (int j = 0; j < 8; j++)
					{
						double temp = 0;
						
						// The higher index (UPP over OPT, OPT over LOW) lies on the smaller k
						// side, so it is always passed as the value at kFactor_b × (1 −
						// fOPTransK). Which type came first therefore does not change the result.
						// With kFactor_b 100 and fOPTransK 0.1, the band runs from 90 to 110.
						if (nBoundary1 > nBoundary2)
						{
							temp = oCalcs.Interpolate(fK_FactorAtOP,
													kFactor_b * (1 - fOPTransK), kFactor_b * (1 + fOPTransK),
													TempFloatBoundryArray[nBoundary1][j], TempFloatBoundryArray[nBoundary2][j]);
						}
						else
						{
							temp = oCalcs.Interpolate(fK_FactorAtOP,
													kFactor_b * (1 - fOPTransK), kFactor_b * (1 + fOPTransK),
													TempFloatBoundryArray[nBoundary2][j], TempFloatBoundryArray[nBoundary1][j]);
						}

						dInterpolatedBoundryArray[j] = (float)temp;
					}
				}
				else
				{
					//get the boundery
					for (int j = 0; j < 8; j++)
					{
						// Inside a single region, that boundary's deltas are used as they are.
						dInterpolatedBoundryArray[j] = TempFloatBoundryArray[nBoundary1][j];
					}
				}

				for (int j = 0; j < 8; j++)
				{
					// Deltas are added in dB to each octave of the fan's own inlet or outlet
					// sound.
					dTempSoundDataArray[j] += dInterpolatedBoundryArray[j];
				}

				//now calcualte the overall LwT and overall LwA values...
				this.CalculateLwALwTValues(pFanResult, dTempSoundDataArray, fDistance, k == 0);
			
				// Writes the adjusted array back to the band set it was read from.
				if (bIsOutlet)
					UtilityFunctions.ConvertToSoundBands(dTempSoundDataArray, ref pFanResult.OutletSound);
				else
					UtilityFunctions.ConvertToSoundBands(dTempSoundDataArray, ref pFanResult.InletSound);
			}
			
			// Empties the caller's correction list, so a later call with the same list finds no
			// rows and adds zero deltas. Edits made by ApplyAHUEffectToBoundaryData only count if
			// they happen before this.
			boundrySoundData.Clear();
		}


		
		public	void		SetDataManager (DataManager.PlugDataManager pDataManager)
		{
			m_pDataManager = pDataManager;
		}

		/// <summary>
		/// Replaces every octave with the fan's total sound power plus that octave's correction
		/// factor; for example, total 90 and corrFactors[0] −10 give 80 in the first band. It then
		/// recomputes LwT and LwA and writes the bands back into soundData. The incoming band
		/// levels are discarded, and corrFactors needs at least eight entries.
		/// </summary>
		public void SetOctaveValues (	ResultSelectionData pFanResult, float[] corrFactors,
										ref AcousticBands soundData, float distance, bool bInlet)
		{
			double[]		dTempSoundDataArray;

			float			dSumOFOctaveValues;

			dTempSoundDataArray	= UtilityFunctions.ConvertSoundToArray(soundData);
			dSumOFOctaveValues	= (float)pFanResult.GetTotalSoundPower();

			//now cacl the overal db(a) to get the octape values back
			float[]		proposedSoundData;

			proposedSoundData	= new float[8];
				
			//get the sound in db(a) plus the correction factors
			for (int k = 0; k < 8; k++)
			{
				proposedSoundData[k] = dSumOFOctaveValues + corrFactors[k];
			}

			//now copy the corrected values
			for (int k = 0; k < 8; k++)
			{
				dTempSoundDataArray[k] = proposedSoundData[k];
			}
		
			//now calcualte the overall LwT and overall LwA values...
			this.CalculateLwALwTValues(pFanResult, dTempSoundDataArray, distance, bInlet);
		
			UtilityFunctions.ConvertToSoundBands(dTempSoundDataArray, ref soundData);
		}
		
		/// <summary>
		/// Adds RAL-based corrections to the AHU rows of boundrySoundData in place. Pass m 1 treats
		/// sound point 1 as the OUT path, and pass m 2 treats sound point 2 as IN. Each item picks
		/// one row and adds slope × fRALFactor + offset to each octave; for example, slope 0.5,
		/// factor 4 and offset −1 add 1 dB. Changes accumulate, so a second call, or two items
		/// hitting one row, add twice.
		/// </summary>
		public void ApplyAHUEffectToBoundaryData(	InputSelectionData pInputData,
													ResultSelectionData pFanResult,
													ref List<FanCurveDataItem> pFanCurveDataList,
													ref List<RALBasedSoundCorrectionItem> ralSoundDataList,
													float	fRALFactor,
													List<DataManager.SoundBoundaryCorrectionItem> boundrySoundData,
													SoundK_Factors soundK_Factors)
		{
			for (int m = 1; m <= 2; m++)
			{
				float[]		fRALSlopeArray			= new float[8];
				float[]		fRALOffsetArray			= new float[8];
				
				for (int k = 0; k < 8; k++)
				{
					fRALSlopeArray[k] = 0;
					fRALOffsetArray[k] = 0;
				}
				
				foreach(RALBasedSoundCorrectionItem item in ralSoundDataList)
				{
					if (item.m_soundPoint == m)
					{
						fRALSlopeArray[0]			= item.m_Octave1a;
						fRALSlopeArray[1]			= item.m_Octave2a;
						fRALSlopeArray[2]			= item.m_Octave3a;
						fRALSlopeArray[3]			= item.m_Octave4a;
						fRALSlopeArray[4]			= item.m_Octave5a;
						fRALSlopeArray[5]			= item.m_Octave6a;
						fRALSlopeArray[6]			= item.m_Octave7a;
						fRALSlopeArray[7]			= item.m_Octave8a;

						fRALOffsetArray[0]			= item.m_Octave1b;
						fRALOffsetArray[1]			= item.m_Octave2b;
						fRALOffsetArray[2]			= item.m_Octave3b;
						fRALOffsetArray[3]			= item.m_Octave4b;
						fRALOffsetArray[4]			= item.m_Octave5b;
						fRALOffsetArray[5]			= item.m_Octave6b;
						fRALOffsetArray[6]			= item.m_Octave7b;
						fRALOffsetArray[7]			= item.m_Octave8b;

						// Takes the midpoint of the item's k range (KMin 100 and KMax 300 give
						// 200) and classifies it with a zero transition width. That makes both
						// returned types equal, so only the first is used. The k limits here are
						// not divided by a fan quantity.
						float fKVal = (item.m_KMax - item.m_KMin) / 2f + item.m_KMin;
						
						string		strBoundryType2	= "";
						double		dKFactor_b		= 0;
						string		strBoundryType1	= "";
						
						GetBoundaryTypeFromKFactor(	fKVal,
													0,
													soundK_Factors.kFactorHi,
													soundK_Factors.kFactorLo,
													ref dKFactor_b,
													ref strBoundryType1,
													ref strBoundryType2);
											
						// Integer midpoint of the item's RPM range: 1000 and 2001 give 1000 +
						// 1001/2 = 1500.
						int rpmCenter		= ((item.m_MaxRPM - item.m_MinRPM) / 2 + item.m_MinRPM);
						
						//Outlet or Inlet
						string strInOut		= "IN";
						if (m == 1)		strInOut = "OUT";
						
						string strArrangement = "AHU";

						// Takes the first AHU row whose range strictly contains rpmCenter. If
						// nothing matches, the boundary data is left untouched for this item.
						SoundBoundaryCorrectionItem singleBoundary = GetSingleBoundaryCorrection(boundrySoundData, 
																								rpmCenter,
																								strBoundryType1,
																								strInOut,
																								strArrangement);
											
						//populate up the boundary values
						if (singleBoundary != null)
						{
							singleBoundary.m_Octave1 = singleBoundary.m_Octave1 + (fRALSlopeArray[0] * fRALFactor + fRALOffsetArray[0]);
							singleBoundary.m_Octave2 = singleBoundary.m_Octave2 + (fRALSlopeArray[1] * fRALFactor + fRALOffsetArray[1]);
							singleBoundary.m_Octave3 = singleBoundary.m_Octave3 + (fRALSlopeArray[2] * fRALFactor + fRALOffsetArray[2]);
							singleBoundary.m_Octave4 = singleBoundary.m_Octave4 + (fRALSlopeArray[3] * fRALFactor + fRALOffsetArray[3]);
							singleBoundary.m_Octave5 = singleBoundary.m_Octave5 + (fRALSlopeArray[4] * fRALFactor + fRALOffsetArray[4]);
							singleBoundary.m_Octave6 = singleBoundary.m_Octave6 + (fRALSlopeArray[5] * fRALFactor + fRALOffsetArray[5]);
							singleBoundary.m_Octave7 = singleBoundary.m_Octave7 + (fRALSlopeArray[6] * fRALFactor + fRALOffsetArray[6]);
							singleBoundary.m_Octave8 = singleBoundary.m_Octave8 + (fRALSlopeArray[7] * fRALFactor + fRALOffsetArray[7]);
						}
					}
				}
			}
		}	// ApplyAHUEffectToBoundaryData...


		
		public bool GetKFactorValues (int lFanID, 
			ref List<FanCurveDataItem> pFanCurveDataList, SoundK_Factors soundK_Factors)
		{
			bool	bStatus;
			int		nLowK;
			int		nHighK;

			bStatus				= false;
			nLowK				= 0;
			nHighK				= 0;

			float lowAirflow	= 0;
			float highAirflow	= 0;
			
			// Reads the low and high airflow multipliers, the transitional area and the stored k
			// values for the fan; a false result from the data manager returns false at once.
			if (!m_pDataManager.GetBoundryMultipliers(	lFanID, 
														ref lowAirflow, ref highAirflow,
														ref soundK_Factors.nTransitionalArea,
														ref nLowK, ref nHighK)) return false;

			// The stored k values are integers. When either is zero, both are replaced below by
			// values read off the fan curve.
			soundK_Factors.kFactorLo = nLowK;
			soundK_Factors.kFactorHi = nHighK;

			//if we could not find the k factors then derive them from the fan curve
			if (nHighK == 0 || nLowK == 0)
			{
				float			fMaxEffy;
				float			fairflow;
				float			pressure;
				
				fMaxEffy		= 0;
				fairflow		= 0;
				pressure		= 0;
				
				// Keeps the first point with the highest efficiency. With an empty curve, or no
				// efficiency above zero, the data-manager values stay and fK_FactorAtMaximumEffy
				// is not set.
				foreach (FanCurveDataItem item in pFanCurveDataList)
				{
					if (fMaxEffy < item.m_Efficiency)
					{
						fMaxEffy = item.m_Efficiency;
						fairflow = item.m_Airflow;
						pressure = item.m_Pressure;
					}
				}

				if (fMaxEffy > 0)
				{
					soundK_Factors.fK_FactorAtMaximumEffy	= (float)(pressure/(Math.Pow(fairflow, 2)));
					// The multipliers scale the best-efficiency airflow: 1.2 times 5 looks up k at
					// airflow 6. A target beyond the last curve point yields 0.
					soundK_Factors.kFactorHi				= (float)this.GetKValueFromAirflow(highAirflow*fairflow, ref pFanCurveDataList);
					soundK_Factors.kFactorLo				= (float)this.GetKValueFromAirflow(lowAirflow*fairflow, ref pFanCurveDataList);
				}
			}

			return bStatus;
		}

		//
		// Private methods for internal use  ...
		//
		private bool PopulateDeltaValuesForKBoundaries (
													List<DataManager.SoundBoundaryCorrectionItem> boundrySoundData, 
													double dSelRPM,
													bool bIsOutlet,
													bool bIsAHU,
													string strBoundryType1,
													string strBoundryType2,
													double[] adDeltaOct1,
													double[] adDeltaOct2)
		{
			// Fills adDeltaOct1 and adDeltaOct2, one per boundary type, from rows matching the
			// path and arrangement, with an RPM range open at the minimum and closed at the
			// maximum. It returns true only for exactly two matches in total. A single row counts
			// twice when both types are equal; overlapping rows add extra counts, and the last row
			// written wins.
			int			nCount;
			string		strInOutLet;
			string		strArrangement;
			
			nCount		= 0;
			strInOutLet		= "IN";
			if (bIsOutlet)
				strInOutLet		= "OUT";
			strArrangement	= "WAL";
			if (bIsAHU)
				strArrangement	= "AHU";
			
			foreach (DataManager.SoundBoundaryCorrectionItem item in boundrySoundData)
			{
				//check to see we have the right one
				if (strInOutLet == item.m_strSoundPath && 
					strArrangement == item.m_strArrangement &&
					dSelRPM <= item.m_MaxRPM && dSelRPM > item.m_MinRPM)
				{
					if (strBoundryType1 == item.m_strBoundryType)
					{
						adDeltaOct1[0]		= item.m_Octave1;
						adDeltaOct1[1]		= item.m_Octave2;
						adDeltaOct1[2]		= item.m_Octave3;
						adDeltaOct1[3]		= item.m_Octave4;
						adDeltaOct1[4]		= item.m_Octave5;
						adDeltaOct1[5]		= item.m_Octave6;
						adDeltaOct1[6]		= item.m_Octave7;
						adDeltaOct1[7]		= item.m_Octave8;
							
						nCount++;
					}

					if (strBoundryType2 == item.m_strBoundryType)
					{
						adDeltaOct2[0]		= item.m_Octave1;
						adDeltaOct2[1]		= item.m_Octave2;
						adDeltaOct2[2]		= item.m_Octave3;
						adDeltaOct2[3]		= item.m_Octave4;
						adDeltaOct2[4]		= item.m_Octave5;
						adDeltaOct2[5]		= item.m_Octave6;
						adDeltaOct2[6]		= item.m_Octave7;
						adDeltaOct2[7]		= item.m_Octave8;
							
						nCount++;
					}
				}
			}

			if (nCount != 2)	return false;

			return true;
		}


		/// <summary>
		/// Walks the curve in list order, so it expects rising airflow. It takes the first point at
		/// or above dAirflow and the point before it, interpolates pressure there, and returns
		/// pressure over dAirflow². For example, points (4, 300) and (6, 200) with target 5 are
		/// interpolated at 5 and divided by 25. If the first point already reaches the target, both
		/// ends are that point; if no point does, the result is 0.
		/// </summary>
		private double GetKValueFromAirflow (double dAirflow,
											ref List<FanCurveDataItem> pFanCurveDataList)
		{
			double dK_Factor = 0;

			double dPrevAirflow	 = 0;
			double dCurrAirflow	 = 0;
			double dPrevPressure = 0;
			double dCurrPressure = 0;
			bool   bIntervalFound = false;

			FanCurveDataItem pPrevItem = null;
		
			foreach (FanCurveDataItem item in pFanCurveDataList)
			{
				if (item.m_Airflow >= dAirflow)
				{
					dCurrAirflow		= item.m_Airflow;
					dCurrPressure		= item.m_Pressure;

					if (pPrevItem != null)
					{
						dPrevAirflow	= pPrevItem.m_Airflow;
						dPrevPressure	= pPrevItem.m_Pressure;
					}
					else
					{
						dPrevAirflow	= dCurrAirflow;
						dPrevPressure	= dCurrPressure;
					}

					bIntervalFound = true;
					break;
				}
				else
				{
					pPrevItem = item;
				}
			}

			if (bIntervalFound)
			{
				CalculationRoutines oCalcs = new CalculationRoutines ();
				double				dResult;

				dResult				= oCalcs.Interpolate(dAirflow, dPrevAirflow, dCurrAirflow, dPrevPressure, dCurrPressure);
						
				dK_Factor			= (float)(dResult/Math.Pow(dAirflow, 2));
			}

			return dK_Factor;
		}


		/// <summary>
		/// LwT is the energy sum 10·log10(Σ10^(L/10)) of the eight bands; eight bands at 80 dB give
		/// about 89 dB. LwA first applies the rounded A-weighting offsets for the 63 Hz to 8 kHz
		/// octaves, then takes the same sum. Both sums are kept in float, and bInlet chooses which
		/// pair of result setters receives them.
		/// </summary>
		private void CalculateLwALwTValues(	ResultSelectionData pFanResult,
											double[] pSoundData,
											float distance,
											bool bInlet)
		{
			float	dSumOFOctaveValuesTotal;
			
			//
			// Calc the total of all octave values...
			//
			dSumOFOctaveValuesTotal			= 0;
			for (int i = 0; i < 8; i++)
			{
				dSumOFOctaveValuesTotal += (float)Math.Pow(10.0, pSoundData[i]/10.0);
			}
			
			dSumOFOctaveValuesTotal			= 10 * (float)Math.Log10(dSumOFOctaveValuesTotal);

			double[] dbaValues;

			//Calc the total of dB(A) octave values...
			dbaValues					= new double[8];

			dbaValues[0]					= pSoundData[0] - 26;
			dbaValues[1]					= pSoundData[1] - 16;
			dbaValues[2]					= pSoundData[2] - 9;
			dbaValues[3]					= pSoundData[3] - 3;
			dbaValues[4]					= pSoundData[4];
			dbaValues[5]					= pSoundData[5] + 1;
			dbaValues[6]					= pSoundData[6] + 1;
			dbaValues[7]					= pSoundData[7] - 1;

			float	fdbaValueTotal;
	
			fdbaValueTotal					= 0;
			for (int i = 0; i < 8; i++)
			{
				fdbaValueTotal += (float)Math.Pow(10.0, dbaValues[i]/10.0);
			}
		
			fdbaValueTotal					= 10 * (float)Math.Log10(fdbaValueTotal);

			//
			// Set the LwA & LwT values...
			//
			if (bInlet)
			{
				pFanResult.SetInletSoundLwt(dSumOFOctaveValuesTotal);
				pFanResult.SetInletSoundLWA(fdbaValueTotal);
			}
			else
			{
				pFanResult.SetOutletSoundLwt(dSumOFOctaveValuesTotal);
				pFanResult.SetOutletSoundLWA(fdbaValueTotal);
			}
		}
		
		
		/// <summary>
		/// Returns the RPM edge the selection lies near, or 0. A row whose range (MinRPM, MaxRPM]
		/// holds the speed rounded to the nearest whole RPM fills adRPMBoundary. A row the raw
		/// speed lies within 3% of fills adAdjRPMBoundary and sets the edge to MinRPM when the
		/// speed is within 3% of it, else to MaxRPM. With rows 1000–1500 and 1500–2000 at 1480 RPM,
		/// the first row is in-band and the second is adjacent with edge 1500. Later matches
		/// overwrite earlier ones.
		/// </summary>
		private double PopulateDeltaValuesForRPMBoundaries (
													List<DataManager.SoundBoundaryCorrectionItem> boundrySoundData, 
													string strBoundryType1,
													double dSelRPM,
													int nInletOutlet,
													bool bIsAHU,
													double[] adRPMBoundary,
													double[] adAdjRPMBoundary)
		{
			double	dBoundaryRPM;
			
			dBoundaryRPM = 0;
			
			string		strInOutLet;
			string		strArrangement;
			
			strInOutLet		= "IN";
			if (nInletOutlet == 1)
				strInOutLet		= "OUT";
			
			strArrangement	= "WAL";
			if (bIsAHU)
				strArrangement	= "AHU";
			
			int nRoundedRPM = (int)(dSelRPM + 0.5);

			foreach (DataManager.SoundBoundaryCorrectionItem item in boundrySoundData)
			{
				//check to see we have the right one
				if (strInOutLet == item.m_strSoundPath && 
					strArrangement == item.m_strArrangement &&
					strBoundryType1 == item.m_strBoundryType)
				{
					//try and get the data
					if (nRoundedRPM > item.m_MinRPM && nRoundedRPM <= item.m_MaxRPM)
					{
						if (this.GetSingleBoundaryDataForRPMPoint(item, adRPMBoundary))
						{
							// GetSingleBoundaryDataForRPMPoint always returns true, so an in-band
							// row is never also taken as adjacent.
							continue;
						}
					}
					else if (dSelRPM > (item.m_MinRPM * 0.97) &&
						dSelRPM < ((1.03 * item.m_MaxRPM)))
					{
						this.GetSingleBoundaryDataForRPMPoint(item, adAdjRPMBoundary);

						if (dSelRPM > (item.m_MinRPM * 0.97) &&
							dSelRPM < ((1.03 * item.m_MinRPM)))
						{
							dBoundaryRPM = item.m_MinRPM;
						}
						else
						{
							dBoundaryRPM = item.m_MaxRPM;
						}
					}
				}
			}

			return dBoundaryRPM;
		}
	
		
		
		
		/// <summary>
		/// Copies the row's eight octave values into adDeltaOct, which must hold at least eight
		/// entries; the result is always true.
		/// </summary>
		private bool GetSingleBoundaryDataForRPMPoint (DataManager.SoundBoundaryCorrectionItem pCorrection,
			double[] adDeltaOct)
		{
			bool				bRetValue;

			bRetValue			= true;
			
			adDeltaOct[0]		= pCorrection.m_Octave1;
			adDeltaOct[1]		= pCorrection.m_Octave2;
			adDeltaOct[2]		= pCorrection.m_Octave3;
			adDeltaOct[3]		= pCorrection.m_Octave4;
			adDeltaOct[4]		= pCorrection.m_Octave5;
			adDeltaOct[5]		= pCorrection.m_Octave6;
			adDeltaOct[6]		= pCorrection.m_Octave7;
			adDeltaOct[7]		= pCorrection.m_Octave8;
			
			return bRetValue;
		}

		/// <summary>
		/// Returns the first row whose RPM range strictly contains nRPM at both ends and whose
		/// path, boundary type and arrangement match, or null. Unlike the other lookups here, a
		/// speed equal to MaxRPM does not match.
		/// </summary>
		private SoundBoundaryCorrectionItem GetSingleBoundaryCorrection (
													List<SoundBoundaryCorrectionItem> boundrySoundData, 
													int nRPM,
													string strBoundaryType,
													string strSoundPath,
													string strArrangement)
		{
			SoundBoundaryCorrectionItem pBoundary;
			
			pBoundary = null;

			foreach (SoundBoundaryCorrectionItem item in boundrySoundData)
			{
				//check to see we have the right one
				if (nRPM > item.m_MinRPM && nRPM < item.m_MaxRPM &&
					strSoundPath == item.m_strSoundPath &&
					strBoundaryType == item.m_strBoundryType &&
					strArrangement == item.m_strArrangement)
				{
					//assign it
					pBoundary = item;

					break;
				}
			}

			return pBoundary;
		}
		
		
		/// <summary>
		/// Classifies k into one region or a transition between two, testing from small k upward.
		/// With upper 100, lower 400 and 0.1: k 80 is UPP/UPP; 95 is UPP/OPT and 105 OPT/UPP, with
		/// dKFactor_b 100; 200 is OPT/OPT; 380 is LOW/OPT and 420 OPT/LOW, with dKFactor_b 400; 500
		/// is LOW/LOW. The regions fall out this way only when upper × (1 + t) is below lower × (1
		/// − t). Outside a transition, dKFactor_b is 0.
		/// </summary>
		private void GetBoundaryTypeFromKFactor(	float fK_FactorAtOP,
													double dTransitionAreaPercentualMultiplier,
													double fUpperboundaryK,
													double fLowerboundaryK,
													ref double dKFactor_b,
													ref string strBoundryType1,
													ref string strBoundryType2)
		{
			double	dOPTransK;

			double	dHiTransLoK;	// upper transitional range low k factor
			double	dHiTransK;		// upper transitional range high k factor

			double	dLoTransHiK;	// lower transitional range high k factor
			double	dLoTransK;		// lower transitional range low k factor

			dOPTransK		= dTransitionAreaPercentualMultiplier;
			dHiTransK		= fUpperboundaryK * (1 + dOPTransK);
			dHiTransLoK		= fUpperboundaryK * (1 - dOPTransK);
			dLoTransHiK		= fLowerboundaryK * (1 + dOPTransK);
			dLoTransK		= fLowerboundaryK * (1 - dOPTransK);
		
			if (fK_FactorAtOP < dHiTransLoK)
			{
				strBoundryType1 = "UPP";
				strBoundryType2 = "UPP";
				dKFactor_b		= 0;
			}
			else if (fK_FactorAtOP < dHiTransK)
			{
				if (fK_FactorAtOP < fUpperboundaryK)
				{
					strBoundryType1 = "UPP";
					strBoundryType2 = "OPT";
				}
				else 
				{
					strBoundryType1 = "OPT";
					strBoundryType2 = "UPP";
				}
							
				dKFactor_b		= fUpperboundaryK;
			}
			else if (fK_FactorAtOP < dLoTransK)
			{
				strBoundryType1 = "OPT";
				strBoundryType2 = "OPT";
				dKFactor_b		= 0;
			}
			else if (fK_FactorAtOP < dLoTransHiK)
			{
				if (fK_FactorAtOP > fLowerboundaryK)
				{
					strBoundryType1 = "OPT";
					strBoundryType2 = "LOW";
				}
				else 
				{
					strBoundryType1 = "LOW";
					strBoundryType2 = "OPT";
				}
				
				dKFactor_b		= fLowerboundaryK;
			}
			else 
			{
				strBoundryType1 = "LOW";
				strBoundryType2 = "LOW";
				dKFactor_b		= 0;
			}
		}


		//
		// Private attributes...
		//
		private	DataManager.PlugDataManager		m_pDataManager;
	}
}
