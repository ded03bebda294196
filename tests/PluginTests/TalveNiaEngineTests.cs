/*
 * Checks that SelectFans, given the text "hello" instead of inputs XML, answers "How do you do"
 * with code 0.
 */
using TalveNia;
using Xunit;

public class TalveNiaEngineTests
{
    [Fact]
    public void HelloAnswersHowDoYouDo()
    {
        ITalveNia plugin = new TalveNiaEngine();
        string output = "";

        int code = plugin.SelectFans("hello", ref output);

        Assert.Equal("How do you do", output);
        Assert.Equal(0, code);
    }
}
