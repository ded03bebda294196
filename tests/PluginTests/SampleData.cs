using System;
using System.IO;
using TalveNia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The sample database's data folder (db/build/data/, where its DataPath row points, set by
/// db/setup.sh) and the data files that CreateDataFiles writes there once per test run.
/// </summary>
public static class SampleData
{
    public static readonly string Folder = FindFolder();
    private static bool s_created;

    public static string Created()
    {
        if (!s_created)
        {
            new TalveNiaEngine().CreateDataFiles(Folder);
            s_created = true;
        }
        return Folder;
    }

    public static string Inputs(string name)
    {
        string text = File.ReadAllText(Path.Combine(Folder, "..", "..", "..", "example", "inputs", name));
        return text.Replace("db/build/data/", Created());
    }

    private static string FindFolder()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "db", "build", "data")))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, "db", "build", "data") + "/";
    }
}
