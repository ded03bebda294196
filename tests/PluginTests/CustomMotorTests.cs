/*
 * Tests SelectFansCustomMotors, which selects fans for the select.xml duty using only the motors
 * in a supplied motor XML. Passed results are checked against each given motor's Power1 and ID.
 * Voltage mismatches and empty, truncated or null motor data must each give their own error code,
 * carried in a single result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalveNia;
using Xunit;

public class CustomMotorTests
{
    /// <summary>
    /// The inputs are always select.xml, and only the motors document varies. Parsing reuses
    /// SelectFansTests.Results, so both passed and failed FanResult elements are returned.
    /// </summary>
    private static (int Code, List<XElement> Results) SelectCustom(string motors)
    {
        string output = "";
        int code = new TalveNiaEngine().SelectFansCustomMotors(SampleData.Inputs("select.xml"), motors, ref output);
        return (code, SelectFansTests.Results(output));
    }

    private static string Motors()
    {
        return SampleData.Inputs("custom-motors.xml");
    }

    [Fact]
    public void SelectsOnlyTheGivenMotors()
    {
        // Maps each supplied MotorID to its Power1, which a passed result must report as its
        // MotorRatedPower.
        Dictionary<string, double> given = XDocument.Parse(Motors()).Descendants("MotorPerfItem")
            .ToDictionary(m => m.Element("MotorID").Value, m => SelectFansTests.Number(m, "Power1"));

        var (code, results) = SelectCustom(Motors());

        Assert.Equal(0, code);
        List<XElement> passed = SelectFansTests.Passed(results);
        Assert.NotEmpty(passed);
        foreach (XElement result in passed)
        {
            Assert.Equal(given[result.Element("MotorID").Value], SelectFansTests.Number(result, "MotorRatedPower"));
            // The fan code carries the size as FanID minus 73000, so FanID 73630 gives a code
            // starting "GPEB-1-00-630-".
            Assert.StartsWith("GPEB-1-00-" + (int.Parse(result.Element("FanID").Value) - 73000) + "-", result.Element("FanCode").Value);
        }
        // The passed results use exactly the supplied motors: each one appears, and no other does.
        Assert.Equal(given.Keys.OrderBy(k => k), passed.Select(r => r.Element("MotorID").Value).Distinct().OrderBy(k => k));
    }

    [Fact]
    public void MotorsOfAnotherVoltageThanTheInputsAreNotAvailable()
    {
        // Only the voltage element changes, so the error comes from the voltage alone.
        var (code, results) = SelectCustom(Motors().Replace("<Voltage>400</Voltage>", "<Voltage>230</Voltage>"));

        Assert.Equal((int)_FS_ENUMS.eFS_ERROR.ErrMotorTypeNotAvailable, code);
        Assert.Empty(SelectFansTests.Passed(results));
    }

    [Theory]
    [InlineData("<MotorData><Motors /></MotorData>", (int)_FS_ENUMS.eFS_ERROR.ErrMissingCustomMotorData, "Missing custom motor data")]
    [InlineData("<MotorData><Motors>", (int)_FS_ENUMS.eFS_ERROR.ErrBadFormedXml, "Input XML is badly formed")]
    [InlineData("", (int)_FS_ENUMS.eFS_ERROR.ErrBadFormedXml, "Input XML is badly formed")]
    [InlineData(null, (int)_FS_ENUMS.eFS_ERROR.ErrBadFormedXml, "Input XML is badly formed")]
    public void MissingOrBadMotorsGiveTheirErrorResult(string motors, int expectedCode, string message)
    {
        var (code, results) = SelectCustom(motors);

        Assert.Equal(expectedCode, code);
        XElement result = Assert.Single(results);
        Assert.Equal(expectedCode.ToString(), result.Element("SuccessFlag").Value);
        Assert.Equal(message, result.Element("RunMessage").Value);
    }
}
