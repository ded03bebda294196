/*
 * Tests PluginEngine's direct calls: the version, motor and frequency-converter efficiency with
 * both mains-power methods, and phase, voltage and frequency lookup by motor code or ID. It also
 * checks that an unknown motor gives false and leaves the outputs as they were.
 */
using Xunit;

public class PluginEngineTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, and SampleData.Created writes the data files only
    /// on its first call in the run, so they exist before any PluginEngine call.
    /// </summary>
    public PluginEngineTests()
    {
        SampleData.Created();
    }

    [Fact]
    public void VersionIsTheBuildFilesNumber()
    {
        double version = 0;

        new PluginEngine().GetVersion(ref version);

        Assert.Equal(1.0, version);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PartLoadMotorAndFrequencyConverterEfficiencyAndMainsPower(bool fermer)
    {
        // A mains power between 4 and 6 kW is what the 4.0 kW shaft power gives after motor and
        // converter losses.
        float motorEffy = 0, nominalEffy = 0, controlEffy = 0, mains1 = 0, mains2 = 0;

        // Motor 1003: 4-pole 5.5 kW; 4.0 kW shaft power is 73% of its rating, between its 2/4 and
        // 3/4 load efficiencies (89.6 and 90.1).
        new PluginEngine().CalculateMotorAndControlEffy(_FS_ENUMS.eCONTROL_TYPE.CtFc, 1003, 4.0f, 1300, false, fermer,
            ref motorEffy, ref nominalEffy, ref controlEffy, ref mains1, ref mains2);

        // The nominal figure is the full-load efficiency, not the part-load one.
        Assert.Equal(89.6f, nominalEffy);
        Assert.InRange(motorEffy, 89.6f, 90.1f);
        Assert.InRange(controlEffy, 1f, 100f);
        Assert.InRange(mains1, 4.0f, 6.0f);
        Assert.True(mains2 > 4.0f);
    }

    // Motor 1003's figures: 89.6 at full load, 90.1 at 3/4 load. At 80% load the efficiency lies
    // between them; at full load it is the full-load figure.
    [Theory]
    [InlineData(4.4f, 89.6f, 90.1f)]
    [InlineData(5.5f, 89.6f, 89.6f)]
    public void MotorEfficiencyFromThreeQuarterLoadUpStaysBetweenItsFigures(float shaftPower, float low, float high)
    {
        float motorEffy = 0, nominalEffy = 0, controlEffy = 0, mains1 = 0, mains2 = 0;

        new PluginEngine().CalculateMotorAndControlEffy(_FS_ENUMS.eCONTROL_TYPE.CtNone, 1003, shaftPower, 1465, false, false,
            ref motorEffy, ref nominalEffy, ref controlEffy, ref mains1, ref mains2);

        // The 0.001 margin allows for float rounding at the boundary figures.
        Assert.InRange(motorEffy, low - 0.001f, high + 0.001f);
    }

    [Fact]
    public void TheTwoMainsPowerMethodsDiffer()
    {
        // Only the first mains-power figure is compared between the two methods.
        float[] quavevel = MainsPower(false), fermer = MainsPower(true);

        Assert.NotEqual(quavevel[0], fermer[0]);
    }

    private static float[] MainsPower(bool fermer)
    {
        float motorEffy = 0, nominalEffy = 0, controlEffy = 0, mains1 = 0, mains2 = 0;
        // Motor 1002 at 2.0 kW and 1400 rpm with no control.
        new PluginEngine().CalculateMotorAndControlEffy(_FS_ENUMS.eCONTROL_TYPE.CtNone, 1002, 2.0f, 1400, false, fermer,
            ref motorEffy, ref nominalEffy, ref controlEffy, ref mains1, ref mains2);
        return new[] { mains1, mains2 };
    }

    [Fact]
    public void MotorPhaseVoltageAndFrequencyByCodeAndByID()
    {
        int phase = 0, voltage = 0, frequency = 0;
        Assert.True(new PluginEngine().GetMotorPhaseAndVoltage("AC4P0030-100-B-1-0-3", ref phase, ref voltage, ref frequency));
        Assert.Equal((3, 400, 50), (phase, voltage, frequency));

        phase = voltage = frequency = 0;
        Assert.True(new PluginEngine().GetMotorPhaseAndVoltage(1002, ref phase, ref voltage, ref frequency));
        Assert.Equal((3, 400, 50), (phase, voltage, frequency));
    }

    [Fact]
    public void UnknownMotorCodeAnswersFalseAndLeavesTheOutputs()
    {
        // Sentinel values 7, 8 and 9 show that a false answer writes nothing to the outputs.
        int phase = 7, voltage = 8, frequency = 9;

        Assert.False(new PluginEngine().GetMotorPhaseAndVoltage("XX9P9999-999-X-9-9-9", ref phase, ref voltage, ref frequency));
        Assert.Equal((7, 8, 9), (phase, voltage, frequency));

        float motorEffy = 7, nominalEffy = 0, controlEffy = 0, mains1 = 0, mains2 = 0;
        // Unknown motor ID 9999 also answers false, and motorEffy keeps its 7.
        Assert.False(new PluginEngine().CalculateMotorAndControlEffy(_FS_ENUMS.eCONTROL_TYPE.CtNone, 9999, 2.0f, 1400, false, false,
            ref motorEffy, ref nominalEffy, ref controlEffy, ref mains1, ref mains2));
        Assert.Equal(7, motorEffy);
    }
}
