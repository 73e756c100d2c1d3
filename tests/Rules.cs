/*
 * Unit tests that call the game's classes in-process and check saving, formatting, lives, pet
 * counts and joystick directions. Many of them set static game state directly, so each test first
 * puts in place the state it relies on.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, through the game's classes directly.</summary>
public class Rules
{
    /// <summary>
    /// This runs before any test in the assembly and gives in-process saves their own temporary
    /// file, apart from any file a Player uses.
    /// </summary>
    [ModuleInitializer]
    internal static void KeepSavedValuesApart() =>
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));

    [Fact]
    public void CoinTextGetsASuffixOnlyAboveEachThreshold()
    {
        // Exactly 1000 still prints without a suffix, which shows the threshold is exclusive.
        Assert.Equal("1000", MyGameData.COINtoTEXT(1000));
        Assert.Equal("1.5 K", MyGameData.COINtoTEXT(1500));
        Assert.Equal("2.5 Mi", MyGameData.COINtoTEXT(2500000));
        Assert.Equal("3.0 Bi", MyGameData.COINtoTEXT(3000000000));
    }

    [Fact]
    public void TheSavedValueEncodingComesBackForEveryIntAndEmptyGivesTheDefault()
    {
        SuperIntEncryption value = new SuperIntEncryption(42, "rule");
        foreach (int v in new[] { int.MinValue, -9234296, -1, 0, 7200, int.MaxValue })
            Assert.Equal(v, value.ToInt(value.ToString(v)));
        // The encoded text must differ from the plain number, so the round trip shows real
        // encoding and not pass-through.
        Assert.NotEqual("-9234296", value.ToString(-9234296));
        // The value 42 passed to the constructor is what empty text decodes to.
        Assert.Equal(42, value.ToInt(string.Empty));
    }

    [Fact]
    public void FloorZeroCountsItsBoxesAndClampsNegativeCounts()
    {
        // Every floor count is zeroed first, so counts left by other tests do not change the
        // totals.
        for (int i = 0; i < MyGameData.MY_PETS.N; i++)
            MyGameData.MY_PETS.SetAndSave(i, 0);
        MyGameData.MY_PETS.SetAndSave(0, -2);
        MyGameData.MY_PETS.SetAndSave(4, 5);
        MyGameData.MY_PETS.SetAndSave(7, 1);
        BoxManager.I = new GameObject("Boxes").AddComponent<BoxManager>();
        BoxManager.I.NUM_BOX = 3;
        // Reading the count clamps the stored -2 to 0, as the next assertion shows.
        Assert.Equal(8, MyGameData.GetNumberPetInStage_Firsttime(0));
        Assert.Equal(0, MyGameData.MY_PETS.Get(0));
        Assert.Equal(7, MyGameData.GetMaxLevel());
    }

    [Fact]
    public void LivesStayWithinTheirLimitsAndNoneLeftMeansNoPlay()
    {
        THearth.LAST_TIME = new SuperString(DateTime.Now.ToString(), "rule_time");
        THearth.HEARTH = new SuperInt(150, "rule_lives");
        // Starting at 150 checks that a count above the limit is reported as the limit.
        Assert.Equal(THearth.HEARTH_LIMIT, THearth.GetHearth());
        THearth.AddHearth(-200);
        Assert.Equal(0, THearth.HEARTH.Get());
        // With no lives, Play refuses and takes nothing away.
        Assert.False(new GameObject("Lives").AddComponent<THearth>().Play());
        Assert.Equal(0, THearth.HEARTH.Get());
    }

    [Fact]
    public void TheJoystickSectorsWrapAroundTheCircle()
    {
        // This vector lies at about -40.6 degrees, inside 45 degrees of right but inside 22.5
        // degrees of down-right.
        TJoyStick.OUTPUT_POS = new Vector3(0.7f, -0.6f, 0);
        Assert.Equal(TJoyStick.WAY.RIGHT, TJoyStick.Get4Way());
        Assert.Equal(TJoyStick.WAY.DOWN_RIGHT, TJoyStick.Get8Way());
        // This vector lies at about 150.9 degrees, nearest to left among four sectors and to
        // up-left among eight.
        TJoyStick.OUTPUT_POS = new Vector3(-0.9f, 0.5f, 0);
        Assert.Equal(TJoyStick.WAY.LEFT, TJoyStick.Get4Way());
        Assert.Equal(TJoyStick.WAY.UP_LEFT, TJoyStick.Get8Way());
        TJoyStick.OUTPUT_POS = new Vector3(0.1f, -1, 0);
        Assert.Equal(TJoyStick.WAY.DOWN, TJoyStick.Get4Way());
        Assert.Equal(TJoyStick.WAY.DOWN, TJoyStick.Get8Way());
    }
}
