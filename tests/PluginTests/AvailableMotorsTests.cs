/*
 * Checks which motor types GetAvailableMotors offers for the motors.xml sample. Each test edits
 * the inputs by text replacement, changing the control, the password or the voltage, then compares
 * the returned count and the listed types.
 */
using System.Linq;
using System.Xml.Linq;
using TalveNia;
using Xunit;

public class AvailableMotorsTests
{
    /// <summary>
    /// Returns the call's result code as the count, with each Motor element rendered as "ID
    /// description". For example, the sample yields 2 entries, "0 IE3 …" and "12 IE4 …".
    /// </summary>
    private static (int Count, string[] Types) Motors(string inputs)
    {
        string output = "";
        int count = new TalveNiaEngine().GetAvailableMotors(inputs, ref output);
        return (count, XDocument.Parse(output).Descendants("Motor")
            .Select(m => m.Element("MotorTypeID").Value + " " + m.Element("MotorTypeDesc").Value).ToArray());
    }

    [Fact]
    public void CustomersMotorTypesFollowTheControl()
    {
        var ac = Motors(SampleData.Inputs("motors.xml"));
        Assert.Equal(2, ac.Count);
        Assert.Equal(new[] { "0 IE3 AC motor 400V 3~ 50Hz", "12 IE4 AC motor 400V 3~ 50Hz" }, ac.Types);

        // Switching the control to IntegralMotor leaves only the EC type, ID 31.
        var integral = Motors(SampleData.Inputs("motors.xml").Replace("NoControl", "IntegralMotor"));
        Assert.Equal(new[] { "31 EC motor 400V 3~" }, integral.Types);
    }

    [Fact]
    public void UnknownPasswordGetsOnlyTheTypesOpenToEveryone()
    {
        var open = Motors(SampleData.Inputs("motors.xml").Replace("DEMO", "NOBODY"));

        Assert.Equal(new[] { "0 IE3 AC motor 400V 3~ 50Hz" }, open.Types);
    }

    [Fact]
    public void MotorTypesWithoutAMotorOfTheAskedVoltageAreDropped()
    {
        // With 230 V requested, no type has a matching motor, so the count is 0.
        Assert.Equal(0, Motors(SampleData.Inputs("motors.xml").Replace("<MotorVoltage>400", "<MotorVoltage>230")).Count);
    }
}
