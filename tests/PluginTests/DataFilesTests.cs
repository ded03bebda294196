/*
 * Checks that CreateDataFiles writes the fan and motor data files, and that a PlugDataManager
 * loads them back with content. The emptiness check reads the worker's private fanData and
 * MotorData objects by reflection and requires every IList field on them to hold items, except the
 * three named ones.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using DataManager;
using TalveNia;
using Xunit;

public class DataFilesTests
{
    [Fact]
    public void CreateDataFilesWritesBothFilesAndTheyLoadBackFilled()
    {
        // The answer names only CentriFlowData.djs, so the motor file's existence is checked
        // separately.
        string answer = new TalveNiaEngine().CreateDataFiles(SampleData.Folder);

        Assert.Equal("Data created at: " + SampleData.Folder + "CentriFlowData.djs", answer);
        Assert.True(File.Exists(SampleData.Folder + "PlugMotorData.djs"));

        PlugDataManager manager = new PlugDataManager();
        manager.Initialise(SampleData.Folder, SampleData.Folder, "CentriFlowData.djs");
        Assert.Equal(_FS_ENUMS.eFS_ERROR.ErrOk, manager.LoadPersistentData());

        // Every list that the sample data fills; the three left out are filled by no table the
        // data files are made from (two tables nothing reads, and the caller's custom motors).
        string[] notFromTables = { "m_fanMotorCodeFormatItemList", "m_motorManufacturersItemList", "m_CustomMotorPerfItemList" };
        // These private field names are matched as strings, so renaming the fields in
        // DataManagerWorker breaks this test.
        object fanData = Field(manager, typeof(DataManagerWorker), "fanData");
        object motorData = Field(manager, typeof(DataManagerWorker), "MotorData");
        // Collects every instance field, public or not, whose type implements IList, paired with
        // its name so that an empty one is reported by name.
        var lists = new[] { fanData, motorData }
            .SelectMany(owner => owner.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(f => typeof(IList).IsAssignableFrom(f.FieldType) && !notFromTables.Contains(f.Name))
                .Select(f => (f.Name, List: (IList)f.GetValue(owner))));
        Assert.All(lists, list => Assert.True(list.List != null && list.List.Count > 0, list.Name + " is empty"));
    }

    [Fact]
    public void AManagerThatCreatedTheFilesLoadsThemBack()
    {
        PlugDataManager manager = new PlugDataManager();
        // The single-argument Initialise sets up a manager that can then call CreateDataFiles
        // without a folder.
        manager.Initialise(SampleData.Folder);

        Assert.StartsWith("Data created at: ", manager.CreateDataFiles());
        Assert.Equal(_FS_ENUMS.eFS_ERROR.ErrOk, manager.LoadPersistentData());
    }

    /// <summary>
    /// GetField returns null for an unknown name, which makes the GetValue call throw rather than
    /// fail an assertion.
    /// </summary>
    private static object Field(object owner, System.Type type, string name)
    {
        return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }
}
