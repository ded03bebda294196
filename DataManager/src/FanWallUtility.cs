/*
 * Sizes and lays out fan walls, groups of several fans across an AHU cross-section.
 * IsSelectingFanWall decides from the input fan-count range whether a wall is wanted, and
 * GetMaxFanQty caps the fan count by how many minimum-size fan cells fit the AHU height and width.
 * GetBestFanWallArrangement screens candidate column layouts with IsArrangementValid and ranks
 * those that pass by CalculateWeightedDistance. A zero height or width means no AHU size was
 * given, and the checks then fall back to permissive defaults. The class holds no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataManager;

public class FanWallUtility
{
    #region PUBLIC

    public FanWallUtility() { }

    public void Dispose() 
    {

    }

    /// <summary>
    /// A range of fan counts, or a fixed count above one, means a wall; min = max = 1 is a single
    /// fan.
    /// </summary>
    public bool IsSelectingFanWall(InputSelectionData pInputSelectionData)
    {
        return (pInputSelectionData.GetMinNumberOfFans() != pInputSelectionData.GetMaxNumberOfFans() || pInputSelectionData.GetMinNumberOfFans() > 1);
    }

    public int GetMinFanQty(SelectionData pSelectionData)
    {
        return pSelectionData.GetInputData().GetMinNumberOfFans();
    }

    /// <summary>
    /// With both dimensions given the result is (height / minimum cell height) × (width / minimum
    /// cell width), capped by the requested maximum: 1800 × 2400 with 600 × 600 cells gives 3 × 4 =
    /// 12. Cells come from the smallest fan size for the construction, and missing dimensions fall
    /// back to the data manager's wall limit.
    /// </summary>
    public int GetMaxFanQty(PlugDataManager pDataManager, SelectionData pSelectionData)
    {
        int maxFanQty = 0;
        FanAhuCasingCheckItem fanWallDims = pDataManager.GetMinFanSizeInFanWall((int)pSelectionData.GetInputData().GetFanConstruction());

        int nHeight, nWidth;
        nHeight = pSelectionData.GetInputData().GetAhuHeight();
        nWidth = pSelectionData.GetInputData().GetAhuWidth();

        if (nHeight * nWidth != 0)
        {
            int vertFanStacks = CalculateMaxFanStacks(fanWallDims, nWidth, nHeight, true);
            int horzFanStacks = CalculateMaxFanStacks(fanWallDims, nWidth, nHeight, false);
            maxFanQty = Math.Min((vertFanStacks * horzFanStacks), pSelectionData.GetInputData().GetMaxNumberOfFans());
        }
        else
        {
            maxFanQty = Math.Min(pDataManager.GetFanWallMaxFanQuantity(), pSelectionData.GetInputData().GetMaxNumberOfFans());
        }

        return maxFanQty;
    }

    public bool ShouldCalculateThisFan(PlugDataManager pDataManager, SelectionData pSelectionData, FanPerfItem pFanPerfItem, int nNumFans)
    {
        return true;
    }

    /// <summary>
    /// Counts the used columns (non-zero entries) and the tallest column, then checks both against
    /// how many cells for this fan size fit. With no AHU size every arrangement passes.
    /// </summary>
    public bool IsArrangementValid(PlugFanWallArrangementItem arrangment, PlugDataManager pDataManager, SelectionData pSelectionData, int nFanSize)
    {
        bool bIsValid = false;


        int nHeight, nWidth;
        nHeight = pSelectionData.GetInputData().GetAhuHeight();
        nWidth = pSelectionData.GetInputData().GetAhuWidth();

        if (nHeight * nWidth == 0)
        {
            return true;
        }

        FanAhuCasingCheckItem fanWallDims = pDataManager.GetFanWallDimension(nFanSize, (int)pSelectionData.GetInputData().GetFanConstruction());

        // Here the false call yields width / minimum width and the true call height / minimum
        // height. The tallest column is therefore compared with the height-based count, and the
        // used-column count with the width-based count.
        int vertFanStacks = CalculateMaxFanStacks(fanWallDims, pSelectionData.GetInputData().GetAhuWidth(), pSelectionData.GetInputData().GetAhuHeight(), false);
        int horzFanStacks = CalculateMaxFanStacks(fanWallDims, pSelectionData.GetInputData().GetAhuWidth(), pSelectionData.GetInputData().GetAhuHeight(), true);

        int arrangmentxDim, arrangmentyDim;

        arrangmentxDim = 0;
        arrangmentyDim = 0;
        for (int i = 0; i < DefineConstants.NumberOfFanColumns; i++)
        {
            if (arrangment.m_Columns[i] > 0)
            {
                arrangmentxDim++;
            }
            if (arrangment.m_Columns[i] > arrangmentyDim)
            {
                arrangmentyDim = arrangment.m_Columns[i];
            }
        }

        if (arrangmentyDim <= horzFanStacks && arrangmentxDim <= vertFanStacks)
        {
            bIsValid = true;
        }

        return bIsValid;
    }

    /// <summary>
    /// Keeps the valid arrangement with the highest weighted spacing, and ties keep the earlier
    /// one. The best score starts at 0, so arrangements scoring 0 or less are never picked and the
    /// result can be null. The list is only read.
    /// </summary>
    public PlugFanWallArrangementItem GetBestFanWallArrangement(ref List<PlugFanWallArrangementItem> arrangements, PlugDataManager pDataManager, FanPerfItem pFanPerfItem, SelectionData pSelectionData)
    {
        PlugFanWallArrangementItem pBestArrangement = null;
        float fBestOptimization = 0;
        InputSelectionData pInputData = pSelectionData.GetInputData();
        // AHU dimensions are divided by 1000 before being compared with the impeller diameter.
        float fAhuWidth = (float)(pInputData.GetAhuWidth() / 1000.0);
        float fAhuHeight = (float)(pInputData.GetAhuHeight() / 1000.0);

        foreach (PlugFanWallArrangementItem arrangement in arrangements)
        {
            if (IsArrangementValid(arrangement, pDataManager, pSelectionData, pFanPerfItem.m_nSize) == true)
            {
                float fNewOptimization = CalculateWeightedDistance(fAhuWidth, fAhuHeight, pFanPerfItem.m_ImpellerDiameter, arrangement);

                if (fNewOptimization > fBestOptimization)
                {
                    fBestOptimization = fNewOptimization;
                    pBestArrangement = arrangement;
                }

                if ((fAhuWidth * fAhuHeight) == 0)
                {
                    //This means no AHU size was input, so use first arrangement
                    return arrangement;
                }

            }
        }

        return pBestArrangement;
    }

    /// <summary>
    /// Average clearance per fan: half the spare space in each row and column cell, averaged over
    /// the two directions. Height 2.0 over 2 rows with impeller 0.8 gives 0.5 × (1.0 − 0.8) = 0.1
    /// vertically. An arrangement with no fans divides by zero and gives infinity or NaN.
    /// </summary>
    public float CalculateAverageDistance(float fAhuWidth, float fAhuHeight, float fImpellerSize, PlugFanWallArrangementItem pArrangement)
    {
        int nNumColsNeeded = 0;
        int nNumRowsNeeded = 0;
        float fVertAverageGap, fHorzAverageGap;

        for (int i = 0; i < DefineConstants.NumberOfFanColumns; ++i)
        {
            if (pArrangement.m_Columns[i] > 0)
            {
                nNumColsNeeded++;
            }
            if (pArrangement.m_Columns[i] > nNumRowsNeeded)
            {
                nNumRowsNeeded = pArrangement.m_Columns[i];
            }
        }
        
        fVertAverageGap = (float)(0.5 * ((fAhuHeight / nNumRowsNeeded) - fImpellerSize));
        fHorzAverageGap = (float)(0.5 * ((fAhuWidth / nNumColsNeeded) - fImpellerSize));

        return (fVertAverageGap + fHorzAverageGap) / 2;
    }

    /// <summary>
    /// Spare space along each axis in impeller diameters, halved, then averaged with the column
    /// count weighting the horizontal figure and the row count the vertical. Take an AHU 4 wide and
    /// 2 high with impeller 1: two columns of two score (2 × 1 + 2 × 0) / 4 = 0.5, and four columns
    /// of one score (4 × 0 + 1 × 0.5) / 5 = 0.1, so the 2×2 layout wins.
    /// </summary>
    public float CalculateWeightedDistance(float fAhuWidth, float fAhuHeight, float fImpellerSize, PlugFanWallArrangementItem pArrangement)
    {
        int nNumColsNeeded = 0;
        int nNumRowsNeeded = 0;
        float vertDistance, horzDistance;

        for (int i = 0; i < DefineConstants.NumberOfFanColumns; ++i)
        {
            if (pArrangement.m_Columns[i] > 0)
            {
                nNumColsNeeded++;
            }
            if (pArrangement.m_Columns[i] > nNumRowsNeeded)
            {
                nNumRowsNeeded = pArrangement.m_Columns[i];
            }
        }

        vertDistance = (float)0.5 * (fAhuHeight - (nNumRowsNeeded * fImpellerSize)) / fImpellerSize;
        horzDistance = (float)0.5 * (fAhuWidth - (nNumColsNeeded * fImpellerSize)) / fImpellerSize;

        //Weight the distances by the number of columns and rows
        //We do this because in a situation like 4x1 vs 2x2, and AHU
        //Height to fan size of 2/1, we want the 2x2 to win because it
        //has more narrowly spaced fans.
        return ((nNumColsNeeded * horzDistance) + (nNumRowsNeeded * vertDistance)) / (nNumColsNeeded + nNumRowsNeeded);
    }

    #endregion PUBLIC

    #region PRIVATE

    /// <summary>
    /// Integer division drops partial cells, so 2000 / 600 gives 3. bCalcVert picks height over
    /// minimum height, otherwise width over minimum width, and a null record gives 0.
    /// </summary>
    private int CalculateMaxFanStacks(FanAhuCasingCheckItem fanWallDims, int nWidth, int nHeight, bool bCalcVert)
    {
        int nMaxFanStacks;

        nMaxFanStacks = 0;
        if (fanWallDims != null)
        {
            if (bCalcVert == true)
            {
                nMaxFanStacks = nHeight / fanWallDims.m_MinHeight;
            }
            else
            {
                nMaxFanStacks = nWidth / fanWallDims.m_MinWidth;
            }
        }

        return nMaxFanStacks;
    }

    #endregion PRIVATE
}
