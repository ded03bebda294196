/*
 * Tests SelectFans on the select.xml duty and its variants. The class also holds the helpers used
 * by the custom-motor, fan-wall and model-code tests: Select runs the plug-in and parses its
 * FanResult elements, Passed keeps those with SuccessFlag 0, and Number reads a figure. The tests
 * check the figures of passed results, that higher pressure needs more speed and power, and the
 * single error result for bad inputs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalveNia;
using Xunit;

public class SelectFansTests
{
    /// <summary>
    /// A new engine is made for each call, and the result code is returned alongside every
    /// FanResult.
    /// </summary>
    internal static (int Code, List<XElement> Results) Select(string inputs)
    {
        string output = "";
        int code = new TalveNiaEngine().SelectFans(inputs, ref output);
        return (code, Results(output));
    }

    internal static List<XElement> Results(string output)
    {
        // Includes failed results as well as passed ones, taken from anywhere in the output.
        return XDocument.Parse(output).Descendants("FanResult").ToList();
    }

    internal static double Number(XElement result, string name)
    {
        // Invariant culture makes "." the decimal point whatever the machine's culture. A missing
        // element throws.
        return double.Parse(result.Element(name).Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static List<XElement> Passed(List<XElement> results)
    {
        // SuccessFlag "0" marks a passed result, and any other value is the error code.
        return results.Where(r => r.Element("SuccessFlag").Value == "0").ToList();
    }

    [Fact]
    public void SampleDutySelectsFansWithTheirFigures()
    {
        var (code, results) = Select(SampleData.Inputs("select.xml"));

        Assert.Equal(0, code);
        List<XElement> passed = Passed(results);
        Assert.True(passed.Count >= 2);
        foreach (XElement result in passed)
        {
            foreach (string name in new[] { "FanRPM", "FanShaftPower", "FanStaticEfficiency", "MotorRatedPower", "PowerFromMains1", "SyncMotorRPM" })
            {
                Assert.True(Number(result, name) > 0, name);
            }
            // The sample's first classification pattern is longer than the fan codes.
            Assert.Equal("VDI 6022-1", result.Element("TUVClassification").Value);
            Assert.StartsWith("GPEB-", result.Element("FanCode").Value);
            // Eight values per sound spectrum, for both inlet and outlet.
            Assert.Equal(8, result.Element("InletSound").Elements().Count());
            Assert.Equal(8, result.Element("OutletSound").Elements().Count());
        }
        // At least one passed result must be flagged optimal.
        Assert.Contains(passed, r => r.Element("IsOptimalSolution").Value == "1");
    }

    [Fact]
    public void HigherPressureAtTheSameAirflowNeedsMoreSpeedAndPower()
    {
        // The same fan, 73630, at 500 and then 700 Pa.
        XElement low = Passed(Select(SampleData.Inputs("select.xml")).Results).First(r => r.Element("FanID").Value == "73630");
        XElement high = Passed(Select(SampleData.Inputs("select.xml").Replace("<StaticPressure>500<", "<StaticPressure>700<")).Results)
            .First(r => r.Element("FanID").Value == "73630");

        Assert.True(Number(high, "FanRPM") > Number(low, "FanRPM"));
        Assert.True(Number(high, "FanShaftPower") > Number(low, "FanShaftPower"));
    }

    [Fact]
    public void DutyAboveEveryCurveSelectsNothingAndSaysWhy()
    {
        // At 6000 Pa no fan passes, yet every result still explains itself in its RunMessage.
        var (code, results) = Select(SampleData.Inputs("select.xml").Replace("<StaticPressure>500<", "<StaticPressure>6000<"));

        Assert.NotEqual(0, code);
        Assert.Empty(Passed(results));
        Assert.All(results, r => Assert.False(string.IsNullOrEmpty(r.Element("RunMessage").Value)));
    }

    [Theory]
    [InlineData("<Inputs><Airflow>2.5</Airflow>", (int)_FS_ENUMS.eFS_ERROR.ErrBadFormedXml, "Input XML is badly formed")]
    [InlineData("<Password>NOBODY</Password>", (int)_FS_ENUMS.eFS_ERROR.ErrInvalidPassword, "Invalid Customer Password Entered")]
    [InlineData("<MinFanSize>800</MinFanSize><MaxFanSize>500</MaxFanSize>", (int)_FS_ENUMS.eFS_ERROR.ErrMinFanSizeGtMax, "Invalid - Min fan size greater than max fan size")]
    public void BadInputsGiveTheirErrorResult(string change, int expectedCode, string message)
    {
        string inputs = SampleData.Inputs("select.xml");
        // A change starting with "<Inputs>" replaces the whole document, giving truncated XML. A
        // "<Password>" change replaces the password element, and any other change is inserted
        // after it. For example, MinFanSize 800 with MaxFanSize 500 gives the min-greater-than-max
        // error.
        inputs = change.StartsWith("<Inputs>") ? change : inputs.Replace("<Password>DEMO</Password>", change.StartsWith("<Password>") ? change : "<Password>DEMO</Password>" + change);

        var (code, results) = Select(inputs);

        Assert.Equal(expectedCode, code);
        // Any of these errors yields exactly one result, which echoes the code as its SuccessFlag.
        XElement result = Assert.Single(results);
        Assert.Equal(expectedCode.ToString(), result.Element("SuccessFlag").Value);
        Assert.Equal(message, result.Element("RunMessage").Value);
    }
}
