/*
 * Tests selection by model code: model-code.xml is run with its model code swapped for each case.
 * A full product code, or a fan plus motor code, must give fan 73630 with motor
 * AC4P0040-112-B-2-0-4 and echo the code. A bare fan code must limit results to that fan, and an
 * unknown code must give one error result.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Xunit;

public class ModelCodeTests
{
    /// <summary>
    /// Replaces the exact sample model code, so the case's code is the only one in the inputs.
    /// </summary>
    private static (int Code, List<XElement> Results) SelectCode(string modelCode)
    {
        return SelectFansTests.Select(SampleData.Inputs("model-code.xml")
            .Replace("<ModelCode>GPEB-1-00-630-11-F</ModelCode>", "<ModelCode>" + modelCode + "</ModelCode>"));
    }

    // The specific code (ModelCodeLookup) takes its motor from the link row under that code; the
    // fan + motor code finds its link row and makes the row's motor the user-specified motor.
    [Theory]
    [InlineData("GPEB-1-00-630-11-F")]
    [InlineData("GPEB-1-00-630-11-0")]
    public void ProductCodeSelectsItsFanWithTheLinkedMotor(string modelCode)
    {
        var (code, results) = SelectCode(modelCode);

        Assert.Equal(0, code);
        Assert.NotEmpty(results);
        Assert.All(results, r =>
        {
            // Size 630 in the code maps to FanID 73630, that is, 73000 plus the size.
            Assert.Equal("73630", r.Element("FanID").Value);
            Assert.Equal("0", r.Element("SuccessFlag").Value);
            Assert.Equal("AC4P0040-112-B-2-0-4", r.Element("MotorCode").Value);
            Assert.Equal(modelCode, r.Element("FanCode").Value);
        });
    }

    [Fact]
    public void FanCodeSelectsJustThatFan()
    {
        var (code, results) = SelectCode("GPEB-1-00-800");

        Assert.Equal(0, code);
        Assert.NotEmpty(SelectFansTests.Passed(results));
        // Every result, failed or passed, must belong to fan 73800.
        Assert.All(results, r => Assert.Equal("73800", r.Element("FanID").Value));
    }

    [Fact]
    public void CodeNamingNoFanGivesTheInvalidModelCodeResult()
    {
        var (code, results) = SelectCode("NOFAN");

        Assert.Equal((int)_FS_ENUMS.eFS_ERROR.ErrInvModelCode, code);
        // The single result echoes the error code as its SuccessFlag.
        XElement result = Assert.Single(results);
        Assert.Equal(code.ToString(), result.Element("SuccessFlag").Value);
        Assert.Equal("An invalid model code has been entered", result.Element("RunMessage").Value);
    }
}
