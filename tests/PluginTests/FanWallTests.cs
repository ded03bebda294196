/*
 * Tests fan-wall selection from fanwall.xml. Each passed quantity must carry a speed, power,
 * arrangement code and sensor reading consistent with its share of the airflow. Each fan of a
 * two-fan wall is compared with a single fan from select.xml. Shrinking the unit or changing the
 * connection must give no passed result and the matching error code.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static SelectFansTests;

public class FanWallTests
{
    [Fact]
    public void FanWallSelectsEachQuantityAtItsShareOfTheAirflow()
    {
        var (_, results) = Select(SampleData.Inputs("fanwall.xml"));
        var passed = Passed(results);

        // More than one quantity must pass, and every result, failed ones included, stays between
        // 2 and 4 fans.
        Assert.True(passed.Select(r => Number(r, "FanQuantity")).Distinct().Count() > 1);
        Assert.All(results, r => Assert.InRange(Number(r, "FanQuantity"), 2, 4));
        foreach (XElement result in passed)
        {
            double fans = Number(result, "FanQuantity");
            Assert.True(Number(result, "FanRPM") > 0 && Number(result, "FanShaftPower") > 0);
            Assert.False(string.IsNullOrEmpty(result.Element("ArrangementCode").Value));
            // The airflow sensor reads (airflow per fan x k)^2.
            Assert.Equal(5.0 / fans, Math.Sqrt(Number(result, "AirflowSensorMeasuredPD")) / Number(result, "AirflowSensorKFactor"), 2);
        }

        // Each fan of a wall of two runs like one fan at half the airflow (plus the casing losses).
        XElement single = Passed(Select(SampleData.Inputs("select.xml").Replace("<StaticPressure>500<", "<StaticPressure>400<")).Results)
            .First(r => r.Element("FanID").Value == "73500");
        XElement wall = passed.First(r => r.Element("FanID").Value == "73500" && Number(r, "FanQuantity") == 2);
        // The per-fan share of the wall's shaft power may exceed the single fan's by up to 3% but
        // never fall below it.
        Assert.InRange(Number(wall, "FanShaftPower") / 2 / Number(single, "FanShaftPower"), 1.0, 1.03);
    }

    [Fact]
    public void AhuTooSmallForTwoFansGivesNoFanWall()
    {
        // Replaces the >2000< value with >1200<, and the expected result is ErrNoFanFoundToRun.
        var (code, results) = Select(SampleData.Inputs("fanwall.xml").Replace(">2000<", ">1200<"));

        Assert.Equal((int)_FS_ENUMS.eFS_ERROR.ErrNoFanFoundToRun, code);
        Assert.Empty(Passed(results));
    }

    [Fact]
    public void OnlyTheFanWallConnectionTakesSeveralFans()
    {
        // Changing the connection from RLT to RAL makes several fans invalid.
        var (code, results) = Select(SampleData.Inputs("fanwall.xml").Replace(">RLT<", ">RAL<"));

        Assert.Equal((int)_FS_ENUMS.eFS_ERROR.ErrConnectionMethodInvalid, code);
        Assert.Empty(Passed(results));
    }
}
