// Host example: a short console program that plays the part of the host which loads the
// plug-in. It calls the plug-in through ITalveNia (TalveNiaEngine) and PluginEngine with the
// XML read from the files named on its command line, and prints what comes back.
using System;
using System.IO;
using DataManager;
using TalveNia;

/// <summary>
/// The host program. It picks one plug-in call from the first argument, runs it on the files or
/// values named after it, and prints the output followed by the result code.
/// </summary>
public static class Program
{
    /// <summary>
    /// An empty argument list falls through to the usage text and returns 1. Every known command
    /// returns 0, even when the plug-in's code reports an error, so a caller must read the printed
    /// code rather than the exit status.
    /// </summary>
    public static int Main(string[] args)
    {
        ITalveNia plugin = new TalveNiaEngine();
        PluginEngine engine = new PluginEngine();
        string command = args.Length > 0 ? args[0] : "";
        string output = "";
        int code;

        switch (command)
        {
            case "hello":
                // The literal text "hello" goes in place of an inputs document, and the plug-in
                // answers it with a greeting and code 0.
                code = plugin.SelectFans("hello", ref output);
                break;
            case "create":
                // The folder is joined directly to the data file name in the answer, so it needs
                // its trailing separator, as the usage line shows with "<folder>/".
                output = plugin.CreateDataFiles(args[1]);
                code = 0;
                break;
            case "select":
                code = plugin.SelectFans(File.ReadAllText(args[1]), ref output);
                break;
            case "select-custom":
                code = plugin.SelectFansCustomMotors(File.ReadAllText(args[1]), File.ReadAllText(args[2]), ref output);
                break;
            case "motors":
                code = plugin.GetAvailableMotors(File.ReadAllText(args[1]), ref output);
                break;
            case "version":
                double version = 0;
                engine.GetVersion(ref version);
                // The format "0.0###" prints at least one and at most four decimals, so version
                // 1.0 prints as "1.0".
                output = version.ToString("0.0###");
                code = 0;
                break;
            case "motor-effy":
                float motorEffy = 0, nominalEffy = 0, controlEffy = 0, mains1 = 0, mains2 = 0;
                // The arguments are taken in order: control type by enum name (for example CtFc),
                // motor ID, shaft kW, rpm, two-speed flag and the mains-power method flag. A
                // malformed value throws and is not caught, and float and double parsing follows
                // the current culture.
                bool done = engine.CalculateMotorAndControlEffy(Enum.Parse<_FS_ENUMS.eCONTROL_TYPE>(args[1]), int.Parse(args[2]),
                    float.Parse(args[3]), double.Parse(args[4]), bool.Parse(args[5]), bool.Parse(args[6]),
                    ref motorEffy, ref nominalEffy, ref controlEffy, ref mains1, ref mains2);
                output = $"MotorEffy {motorEffy} NominalMotorEffy {nominalEffy} ControlEffy {controlEffy} MainsPower1 {mains1} MainsPower2 {mains2} {done}";
                code = 0;
                break;
            case "motor-phase":
                int phase = 0, voltage = 0, frequency = 0;
                // An all-digit argument such as 1002 is looked up as a motor ID, and anything else
                // is looked up as a motor code.
                bool found = int.TryParse(args[1], out int motorID)
                    ? engine.GetMotorPhaseAndVoltage(motorID, ref phase, ref voltage, ref frequency)
                    : engine.GetMotorPhaseAndVoltage(args[1], ref phase, ref voltage, ref frequency);
                output = $"Phase {phase} Voltage {voltage} Frequency {frequency} {found}";
                code = 0;
                break;
            case "product-list":
                SelectionData selectionData = new SelectionData();
                // The inputs XML fills the input data first, because its DLLPath, DataPath and
                // DataFileName are what point the data manager at the data files.
                new Translation().TransferXMLToInputData(File.ReadAllText(args[1]), ref selectionData.m_inputData);
                PlugDataManager dataManager = new PlugDataManager();
                dataManager.Initialise(selectionData.m_inputData.DLLPath, selectionData.m_inputData.DataPath, selectionData.m_inputData.DataFileName);
                // The load result is not checked here.
                dataManager.LoadPersistentData();
                PlugFanSelection selection = new PlugFanSelection();
                selection.SetDataManager(dataManager);
                // The output here is a status line naming the CSV written under the data path, not
                // the list itself.
                selection.GetValidFanMotorCombinations(selectionData, ref output);
                code = 0;
                break;
            default:
                Console.WriteLine("usage: HostExample hello | create <folder>/ | select <inputs.xml> | select-custom <inputs.xml> <motors.xml>");
                Console.WriteLine("       | motors <inputs.xml> | version | motor-effy <control> <motorID> <shaftkW> <rpm> <twoSpeed> <fermer>");
                Console.WriteLine("       | motor-phase <motorCode|motorID> | product-list <inputs.xml>");
                return 1;
        }

        Console.WriteLine(output);
        Console.WriteLine(code);
        return 0;
    }
}
