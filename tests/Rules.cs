using Xunit;

/// <summary>The rules the jobs rest on, through the game's classes directly.</summary>
public class Rules
{
    [Fact]
    public void CoinTextGetsASuffixOnlyAboveEachThreshold()
    {
        Assert.Equal("1000", MyGameData.COINtoTEXT(1000));
        Assert.Equal("1.5 K", MyGameData.COINtoTEXT(1500));
        Assert.Equal("2.5 Mi", MyGameData.COINtoTEXT(2500000));
        Assert.Equal("3.0 Bi", MyGameData.COINtoTEXT(3000000000));
    }
}
