/*
 * Declares four fan-selection entry points that take their inputs and return their results as
 * strings.
 */
namespace TalveNia
{
    public interface ITalveNia
    {
        int SelectFans(string strInputs, ref string strOutputs);

        int GetAvailableMotors(string strInputXML, ref string strOutputXML);

        string CreateDataFiles(string strDataPath);

        int SelectFansCustomMotors(string strInputs, string strMotors, ref string strOutputs);
    }
}
