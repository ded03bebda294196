using System;
using System.Collections.Concurrent;
using SharedFunctions;

internal static class DefineConstants
{
    public const int Winver = 0x0501;
    public const int _WIN32_WINNT = 0x0501;
    public const int _WIN32_WINDOWS = 0x0410;
    public const int _WIN32_IE = 0x0600;

    //! String
    public const int IdsProjname = 100;
    //! MENU
    public const int IdrPlugin = 101;
    public const int IdrPluginselect = 102;
    //! 3 values left unchanged because Developer Studio doesn't use as expected
    //! Their intent is to start new symbols at the following values
    public const int _APS_NEXT_RESOURCE_VALUE = 201;
    public const int _APS_NEXT_COMMAND_VALUE = 32768;
    public const int _APS_NEXT_CONTROL_VALUE = 201;
    public const int _APS_NEXT_SYMED_VALUE = 103;

    // 'Local' definitions based on the main FanSelector sizes
    public const int MaxDescLength = 30;// Max string length in DataManager::AdItemStrings  = max( MaxDescription, MaxLangDescriptionLength);
    public const int nMAX_WARNINGS = 8;
    /// <summary>
    /// Upper limit on the number of fans.
    /// </summary>
    public const int NMAXNUMFANS = 800;


    public const int MaxFanPlotItems = 30;
    public const int NumberOfFanColumns = 5;
}

/// <summary>
/// Delegate for fetching motor performance data. The first argument is passed by reference.
/// </summary>
public delegate Int32 LPGETMOTORPERFDATA(ref String UnnamedParameter, String UnnamedParameter2);

public enum eFWDM_ERR
{
    DmErrNoErr = 0,
    /// <summary>
    /// Values from 2 onward follow in sequence from 1.
    /// </summary>
    DmErrDataNotInitialized =1,
    DmErrBadFormedXml,
    /// <summary>
    /// 99 is kept apart from the sequential codes.
    /// </summary>
    DmErrNotDefined = 99
}

public enum eFWDM_VERSIONING
{
    FwdmVersion_1 = 1,
    FwdmVersion_2,
    FwdmVersion_3,
    FwdmVersion_4,
    FwdmVersion_5,
    FwdmVersion_6,
    FwdmVersion_7
}

// Used to create the various data querires based on requested action
public enum eFW_DataTypes
{
    FwdtMotorPerf = 0
}

/// <summary>
/// The numeric values may be stored or compared as plain integers, so keep them fixed.
/// </summary>
public enum MOTOR_GROUP
{
    MgUndefined = 0,
    MgAcMotor = 1,
    MgPmMotor = 2,
    MgEcMotor = 3
}
