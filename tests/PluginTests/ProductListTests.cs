using System.IO;
using System.Linq;
using DataManager;
using TalveNia;
using Xunit;

public class ProductListTests
{
    // As the host (example/HostExample product-list) joins it: inputs, data manager, then the call.
    private static string ProductList(string inputs)
    {
        SelectionData selectionData = new SelectionData();
        new Translation().TransferXMLToInputData(inputs, ref selectionData.m_inputData);
        PlugDataManager dataManager = new PlugDataManager();
        dataManager.Initialise(selectionData.m_inputData.DLLPath, selectionData.m_inputData.DataPath, selectionData.m_inputData.DataFileName);
        dataManager.LoadPersistentData();
        PlugFanSelection selection = new PlugFanSelection();
        selection.SetDataManager(dataManager);
        string answer = "";
        selection.GetValidFanMotorCombinations(selectionData, ref answer);
        return answer;
    }

    [Fact]
    public void EveryCustomerFanGetsACombinationWithItsPeakFigures()
    {
        // The path is joined with "\", which is part of the file name here.
        string file = SampleData.Folder + "\\ProductList.csv";
        File.Delete(file);

        Assert.Equal(file + " Written succesfully", ProductList(SampleData.Inputs("select.xml")));

        string[] lines = File.ReadAllLines(file).Where(l => l.Length > 0).ToArray();
        Assert.StartsWith("Number;Fan+MotorCode;FanCode;MotorCode;", lines[0]);
        string[][] rows = lines.Skip(1).Select(l => l.Split(';')).ToArray();
        foreach (string[] row in rows)
        {
            Assert.Equal(row[2] + row[3], row[1]);
            Assert.StartsWith("GPEB-1-00-" + (int.Parse(row[23]) - 73000) + "-", row[2]);
            // Motor code AC/EC<poles>P<kW x 10>-<frame>-...: its kW and frame are the selected
            // motor's rated power and IEC size.
            Assert.Equal(int.Parse(row[3].Substring(4, 4)) / 10.0, double.Parse(row[21]));
            Assert.Equal(int.Parse(row[3].Substring(9, 3)), int.Parse(row[20]));
            Assert.True(int.Parse(row[24]) > 1000, row[24]);
            // Airflow, pressure, SFP, input power, rpm and efficiency at the peak, for every
            // control, the frequency converter (0) included.
            Assert.All(Enumerable.Range(28, 6), i => Assert.True(double.Parse(row[i]) > 0, row[1] + " " + row[i]));
        }
        foreach (string fanID in new[] { "73500", "73630", "73800" })
        {
            Assert.Contains(rows, r => r[23] == fanID && r[6] == "0");
        }
    }

    [Fact]
    public void DataPathThatCannotBeWrittenSaysFailedToOpen()
    {
        string folder = SampleData.Folder + "no-such-folder/";

        string answer = ProductList(SampleData.Inputs("select.xml").Replace(SampleData.Folder, folder));

        Assert.Equal(folder + "\\ProductList.csv Failed to Open", answer);
    }
}
