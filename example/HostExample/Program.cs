// Host example: a short console program that plays the part of the host which loads the
// plug-in. It calls the plug-in through ITalveNia (TalveNiaEngine) and PluginEngine with the
// XML read from the files named on its command line, and prints what comes back.
using System;
using System.IO;
using TalveNia;

public static class Program
{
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
                code = plugin.SelectFans("hello", ref output);
                break;
            case "create":
                output = plugin.CreateDataFiles(args[1]);
                code = 0;
                break;
            case "select":
                code = plugin.SelectFans(File.ReadAllText(args[1]), ref output);
                break;
            default:
                Console.WriteLine("usage: HostExample hello | create <folder>/ | select <inputs.xml>");
                return 1;
        }

        Console.WriteLine(output);
        Console.WriteLine(code);
        return 0;
    }
}
