/*
 * Gives fan-plugin callers motor data, motor and control efficiency, and mains power by wrapping
 * two lazily created helpers: a PlugFanSelection for the version and a PlugDataManager for motor
 * and coefficient lookups. Each motor query asks the data manager for a list of MotorPerfItem and
 * uses only the first entry. For efficiency, that entry goes to CEnergyCalcs, and mains power is
 * then worked out by one of two calculations. Dispose releases whichever helpers were created.
 */
using System.Collections.Generic;
using DataManager;

public class PluginEngine
{
    private PlugFanSelection _FanSelection;
    /// <summary>
    /// Built, initialised and loaded once by GetDataManager, then shared by every lookup.
    /// </summary>
    private PlugDataManager _DataManager;

    public PluginEngine()
    {
        _FanSelection = null;
        _DataManager = null;
    }

    /// <summary>
    /// Disposes only the helpers created so far; the fields keep their references afterwards.
    /// </summary>
    public void Dispose()
    {
        if (_DataManager != null)
        {
            _DataManager.Dispose();
        }
        if (_FanSelection != null)
        {
            _FanSelection.Dispose();
        }
    }

    public void GetVersion(ref double pdVersion)
    {
        // Set before parsing, so if double.Parse throws, the caller's variable reads 0.0 rather
        // than its old value.
        pdVersion = 0.0;

        if (_FanSelection == null)
        {
            _FanSelection = new PlugFanSelection();
        }

        string strVersion = _FanSelection.GetVersionString();
        // double.Parse uses the current culture's number format and throws FormatException on
        // non-numeric text.
        pdVersion = double.Parse(strVersion);
    }

    /// <summary>
    /// Returns false with every ref output unchanged when the motor ID matches nothing; otherwise
    /// fills the efficiencies and both mains powers.
    /// </summary>
    public bool CalculateMotorAndControlEffy(_FS_ENUMS.eCONTROL_TYPE nContType,
                                          int nMotorCode, float fPower, double fanSpeed, bool isTwoSpeed, bool bUseFermerCalc,
                                                ref float motorEffy, ref float nominalMotorEffy, ref float controlEffy,
                                                    ref float mainsPower1, ref float mainsPower2)

    {
        PlugDataManager dataManager = GetDataManager();

        List<MotorPerfItem> pList = new List<MotorPerfItem>();
        dataManager.GetDataForMotorSelection(pList, nMotorCode, 0);

        CEnergyCalcs energyCalc = new CEnergyCalcs();

        // Nominal value produced by the efficiency calculation; only the Fermer path reads it.
        float fpNominal = 0;
        bool success = false;

        // With no motor found, every ref output keeps the caller's value and the method returns
        // false.
        if(pList.Count > 0 && pList[0] != null)
        {
            MotorPerfItem dataItem = pList[0];
            success = true;

            energyCalc.CalculateMotorAndControlEffy(nContType, dataItem, fPower, fanSpeed, isTwoSpeed, 
                                                        ref motorEffy, ref nominalMotorEffy, ref controlEffy, ref fpNominal);

            if (bUseFermerCalc)
            {
                energyCalc.CalculatePowerFromMainsFermer(nContType, motorEffy, nominalMotorEffy, fPower, fpNominal, 
                                                            ref mainsPower1, ref mainsPower2);
            }
            else
            {
                // Demand as a fraction of rated power: 3 kW on a 4 kW motor gives 0.75. A zero
                // m_Power1 yields infinity or NaN instead of an exception.
                float fPartLoad = fPower / dataItem.m_Power1;
                string strPoles = dataItem.m_Poles.ToString();
                // Receives the coefficients for the Quavevel 2011 calculation, looked up by rated
                // power and pole count.
                float[] fPowerFromMainsCoeffs = new float[9];
                // The coefficient lookup always uses this family and a VSD flag of true, whatever
                // nContType is.
                string strFanFamily = "STD_CALC";
                bool bHasVSD = true;

                dataManager.GetPowerFromMainsCoeffs(dataItem.m_Power1, strPoles, strFanFamily, bHasVSD, fPowerFromMainsCoeffs);

                energyCalc.CalculatePowerFromMainsQuavevel2011(nContType, motorEffy, nominalMotorEffy, fPower, fPartLoad,
                    fPowerFromMainsCoeffs, ref mainsPower1, ref mainsPower2);
            }
        }
       
        return success;
    }

    /// <summary>
    /// Lookup by motor code with no selection data; the ref outputs change only when a motor is
    /// found.
    /// </summary>
    public bool GetMotorPhaseAndVoltage(string strMotorCode, ref int nPhase, ref int nVoltage, ref int nFreq)
    {
        bool success = false;

        PlugDataManager dataManager = GetDataManager();
        List<MotorPerfItem> pMotorPerfList = new List<MotorPerfItem>();
        dataManager.GetDataForMotorSelection((SelectionData)null, pMotorPerfList, strMotorCode, 0);

        if(pMotorPerfList.Count > 0 && pMotorPerfList[0] != null)
        {
            MotorPerfItem motorItem = pMotorPerfList[0];
            nPhase = motorItem.m_Phase;
            nVoltage = motorItem.m_Voltage;
            nFreq = motorItem.m_Frequency;

            success = true;
        }

        return success;
    }

    /// <summary>
    /// Same as the code overload but keyed by integer motor ID.
    /// </summary>
    public bool GetMotorPhaseAndVoltage(int nMotorID, ref int nPhase, ref int nVoltage, ref int nFreq)
    {
        bool success = false;

        PlugDataManager dataManager = GetDataManager();
        List<MotorPerfItem> pMotorPerfList = new List<MotorPerfItem>();
        dataManager.GetDataForMotorSelection(pMotorPerfList, nMotorID, 0);

        if(pMotorPerfList.Count > 0 && pMotorPerfList[0] != null)
        {
            MotorPerfItem motorItem = pMotorPerfList[0];
            nPhase = motorItem.m_Phase;
            nVoltage = motorItem.m_Voltage;
            nFreq = motorItem.m_Frequency;

            success = true;
        }

        return success;
    }   


    /// <summary>
    /// Builds the manager on the first call only; later calls return that instance even if both
    /// Initialise attempts failed.
    /// </summary>
    public PlugDataManager GetDataManager()
    {
        if (_DataManager == null)
        {
            _DataManager = new PlugDataManager();
            // The data path comes from the database. When it cannot be read, the data files are
            // looked for in the current folder, and lookups without them find nothing.
            if (!_DataManager.Initialise(""))
                _DataManager.Initialise("", "", "CentriFlowData.djs");
            // Runs once, after whichever Initialise call was made last.
            _DataManager.LoadPersistentData();
        }
        return _DataManager;
    }
}
