/*
 * Plays the built game through Player, starting it from saved values built with Pets, Saved and
 * Ago. Each test sends scripted lines: presses of a named object's handler, pointer down, move and
 * up at pixel positions, waits in seconds and keys. It then asserts on the lines Show returns and
 * on the Output log. Sprites finds where a named sprite sits so drags and taps can hit it. Quit
 * ends the game before Output is read in several tests, and Start reruns it on what was saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using static Player;

/// <summary>One test a job, each through the built start as a user plays it.</summary>
public class Jobs
{
    /// <summary>
    /// A save under lfkjdf stamped zero seconds ago, so a start finds no offline gap to pay for;
    /// the first test saves five hours ago under the same key instead.
    /// </summary>
    static string NOW => Saved("lfkjdf", Ago(0));

    /// <summary>Two plants of a level, one dragged onto the other, then the wait.</summary>
    static Player Fused(int level, string wait)
    {
        Player p = new Player(Pets(level, 2) + NOW);
        p.Send("press TWWarning(Clone) OnClickOK");
        (int x, int y)[] pets = Sprites(p.Show(), "pet" + level);
        // The drag runs from the first plant's sprite to the second's. The wait lets the fusion
        // finish before callers look: 0.5 s for a same-floor fusion, 1 s where the new plant
        // changes floor.
        p.Send($"down {pets[0].x} {pets[0].y}", $"move {pets[1].x} {pets[1].y}", $"up {pets[1].x} {pets[1].y}", wait);
        return p;
    }

    [Fact]
    public void StartPaysCappedOfflineSunsAndGivesAFirstGameTwoBoxes()
    {
        using (Player first = new Player())
        {
            List<string> s = first.Show();
            Assert.Contains(s, l => l.EndsWith("Content: The box will delivery every 10 seconds"));
            // A first game has no saved time, so it pays nothing and explains the box delivery
            // instead.
            Assert.Contains(s, l => l.EndsWith("Content: You get 0 suns during the offline time"));
            Assert.Equal(2, Sprites(s, "box").Length);
        }
        using (Player back = new Player(Pets(0, 2) + Saved("lfkjdf", Ago(5 * 3600))))
        {
            List<string> s = back.Show();
            // Five hours is past the cap: two level-0 plants give 2 suns a second, and 2 × 7200 s
            // = 14400, printed as 14.4 K; 7200 s is also the first reminder's delay when quitting.
            Assert.Contains(s, l => l.EndsWith("Content: You get 14.4 K suns during the offline time"));
            Assert.DoesNotContain(s, l => l.Contains("The box will delivery"));
            // The counts fit a floor zero of 16 places: two plants leave room for 14 boxes, as an
            // empty floor fills to 16 boxes in the delivery test.
            Assert.Equal(14, Sprites(s, "box").Length);
        }
        // A month-first saved time read under a day-first culture must still give the same capped
        // payout.
        using (Player dayFirst = new Player(Pets(0, 2) + Saved("lfkjdf", "1/13/2026 10:00:00 AM"), culture: "en_GB.UTF-8"))
            Assert.Contains(dayFirst.Show(), l => l.EndsWith("Content: You get 14.4 K suns during the offline time"));
    }

    [Fact]
    public void SunsComeEverySecondFromTheOwnedPlants()
    {
        // The saved values set the counters the asserts read back: a253rf shows as Gems 7 and fe2
        // as Stars 2.
        using (Player p = new Player(Pets(0, 2) + Saved("a253rf", 7) + Saved("fe2", 2) + NOW))
        {
            p.Send("wait 3");
            List<string> s = p.Show();
            Assert.Contains("text Canvas/SunsPerSecond: 2/s", s);
            Assert.Contains("text Canvas/Gems: 7", s);
            Assert.Contains("text Canvas/Stars: 2", s);
            // Only a range is checked, since the sun total depends on how the waits line up with
            // the game's per-second payouts.
            Assert.InRange(int.Parse(s.Single(l => l.StartsWith("text Canvas/Suns: ")).Split(' ').Last()), 8, 14);
        }
    }

    [Fact]
    public void BoxesArriveWhileFloorZeroHasRoomAndOpenIntoAPlant()
    {
        using (Player p = new Player(Saved("mcsdfnv2", 2)))
        {
            // Two dialogs are dismissed before the 10 s wait, after which one box at the 10-second
            // rate has joined the first game's two.
            p.Send("press TWWarning(Clone) OnClickOK", "press TWWarning(Clone) OnClickOK", "wait 10");
            Assert.Equal(3, Sprites(p.Show(), "box").Length);
            p.Send("wait 200");
            (int x, int y)[] boxes = Sprites(p.Show(), "box");
            // At one box every 10 s, 200 s more would bring 3 + 20 = 23, but delivery stops once
            // floor zero holds 16.
            Assert.Equal(16, boxes.Length);
            // A tap (down then up on one spot) opens one box, leaving 15 boxes and exactly one
            // plant of level 0, 1 or 2.
            p.Send($"down {boxes[0].x} {boxes[0].y}", $"up {boxes[0].x} {boxes[0].y}");
            List<string> s = p.Show();
            Assert.Equal(15, Sprites(s, "box").Length);
            Assert.Single(new[] { "pet0", "pet1", "pet2" }.SelectMany(pet => Sprites(s, pet)));
        }
    }

    [Fact]
    public void DraggingAPlantOntoOneOfItsLevelFusesThem()
    {
        using (Player p = Fused(0, "wait 0.5"))
        {
            List<string> s = p.Show();
            Assert.Empty(Sprites(s, "pet0"));
            Assert.Single(Sprites(s, "pet1"));
            Assert.Contains(s, l => l.StartsWith("sprite GameManager/fx_gop(Clone) fx_gop"));
            Assert.Contains("Sound: fusion", p.Output);
            // Two level-0 plants gave 2/s; the single level-1 plant gives 3/s.
            Assert.Contains("text Canvas/SunsPerSecond: 3/s", s);
        }
    }

    [Fact]
    public void AFusionIntoAHigherFloorsLevelSendsThePlantThere()
    {
        using (Player p = Fused(5, "wait 1"))
        {
            // The level-6 plant is not on floor zero after the fusion; it is found only once the
            // view goes up a floor.
            Assert.Empty(Sprites(p.Show(), "pet6"));
            p.Send("press GameManager GoUp", "wait 1");
            (int x, int y) pet = Sprites(p.Show(), "pet6").Single();
            // (x + 360) % 720 taps half of a 720-pixel width away, wrapping, so 500 gives 140 and
            // the tap lands off the plant; the whole log must then hold exactly one touch sound.
            p.Send($"down {(pet.x + 360) % 720} {pet.y}", $"up {(pet.x + 360) % 720} {pet.y}");
            p.Show();
            Assert.Single(p.Output, "Sound: touch");
        }
    }

    [Fact]
    public void TappingALevel19PlantSellsItForAStar()
    {
        using (Player p = new Player(Pets(19, 1) + Saved("fds", 3)))
        {
            p.Send("press TWWarning(Clone) OnClickOK", "press TWWarning(Clone) OnClickOK");
            (int x, int y) pet = Sprites(p.Show(), "pet19").Single();
            // A tap on a level-19 plant offers to sell it for a star, and Yes then removes it and
            // the star count reads 1.
            p.Send($"down {pet.x} {pet.y}", $"up {pet.x} {pet.y}");
            Assert.Contains(p.Show(), l => l.EndsWith("Content: Do you want to sell this pet for 1 STAR"));
            p.Send("press TWWarningYN(Clone) OnClickYes", "wait 0.5");
            List<string> s = p.Show();
            Assert.Empty(Sprites(s, "pet19"));
            Assert.Contains("text Canvas/Stars: 1", s);
        }
    }

    [Fact]
    public void EscapeAsksToQuitAndYesSchedulesTheRemindersAndQuits()
    {
        using (Player p = new Player())
        {
            p.Send("key Escape");
            Assert.Contains(p.Show(), l => l.EndsWith("Content: Do you want to quit?"));
            p.Send("press TWWarningYN(Clone) OnClickNo");
            Assert.DoesNotContain(p.Show(), l => l.EndsWith("Content: Do you want to quit?"));
            // No only closes the question; Yes schedules two reminders, after 7200 s and 28800 s,
            // and Quit must be the last line logged.
            p.Send("key Escape", "press TWWarningYN(Clone) OnClickYes");
            p.Quit();
            Assert.Contains("Notification in 7200 s: Plant Evolution: Hey! It's time to get suns!", p.Output);
            Assert.Contains("Notification in 28800 s: Plant Evolution: Hey! It's time to get suns!", p.Output);
            Assert.Equal("Quit", p.Output.Last());
        }
    }

    [Fact]
    public void ThePlantShopSlidesInSellsForSunsOrGemsAndRaisesSunsPerSecond()
    {
        using (Player p = new Player(Pets(7, 1) + Saved("3e", 1000) + Saved("a253rf", 5) + NOW))
        {
            // The toggle and the half-second wait let the panel slide in to the screen centre, 360
            // 640.
            p.Send("press ShopPet OnClickShowEndShow", "wait 0.5");
            List<string> s = p.Show();
            Assert.Contains("sprite Canvas/ShopPet panel 360 640", s);
            Assert.Equal(2, s.Count(l => l.StartsWith("text Canvas/ShopPet/View/AItem(Clone)/Name: ")));
            // One buy with suns and two with gems; the asserts expect two new level-0 plants and
            // the gems gone from 5 to 0.
            p.Send("press AItem(Clone) OnClickBuyCOIN", "press AItem(Clone) OnClickBuyDIAMOND", "press AItem(Clone) OnClickBuyDIAMOND");
            p.Send("press ShopPet OnClickShowEndShow", "wait 0.5");
            s = p.Show();
            Assert.Equal(2, Sprites(s, "pet0").Length);
            // 752/s is the level-7 plant's rate plus 1/s for each of the two new level-0 plants.
            // The sun price has risen to 115 after one buy, and the suns message shows one
            // purchase was refused.
            Assert.Contains("text Canvas/SunsPerSecond: 752/s", s);
            Assert.Contains("text Canvas/ShopPet/View/AItem(Clone)/PriceCoin: 115", s);
            Assert.Contains("text Canvas/Gems: 0", s);
            Assert.Contains(s, l => l.EndsWith("Content: Not engough suns"));
            // The second toggle slides the panel back out, 600 pixels below centre.
            Assert.Contains("sprite Canvas/ShopPet panel 360 1240", s);
        }
    }

    [Fact]
    public void ThePlantShopRefusesWhenTheFloorIsCrowded()
    {
        using (Player p = new Player(Pets(0, 16) + Saved("3e", 1000) + NOW))
        {
            // Sixteen level-0 plants fill floor zero, so the buy is refused and the count stays at
            // 16.
            p.Send("press AItem(Clone) OnClickBuyCOIN");
            List<string> s = p.Show();
            Assert.Contains(s, l => l.EndsWith("Content: It is too crowded, Let fusion more"));
            Assert.Equal(16, Sprites(s, "pet0").Length);
        }
    }

    [Fact]
    public void UpgradesBoughtUpToFullyTakeEffectAtOnce()
    {
        using (Player p = new Player(Saved("3e", 10000000) + Saved("a253rf", 100)))
        {
            // Six presses with ten million suns end at level 5 and a price of Fully. Delivery
            // after 5 s against 10 s at the start fits one second less a level.
            for (int i = 0; i < 6; i++)
                p.Send("press Upgrade0 OnClickBuyCOIN");
            // One gem upgrade costs 10 of the 100 gems and lifts the offline cap to 3 hours, which
            // becomes the 10800 s reminder on quit.
            p.Send("press Upgrade1 OnClickBuyDIAMOND", "wait 15");
            List<string> s = p.Show();
            Assert.Contains("text Canvas/ShopItem/View/Upgrade0/Detail: Delivery after 5 second\\nCurrent Level: 5", s);
            Assert.Contains("text Canvas/ShopItem/View/Upgrade0/PriceCoin: Fully", s);
            Assert.Contains("text Canvas/ShopItem/View/Upgrade1/Detail: Get offline sun after 3 hours\\nCurrent Level: 1", s);
            Assert.Contains("text Canvas/Gems: 90", s);
            Assert.Equal(4, Sprites(s, "box").Length);
            p.Send("key Escape", "press TWWarningYN(Clone) OnClickYes");
            p.Quit();
            Assert.Contains(p.Output, l => l.StartsWith("Notification in 10800 s"));
        }
    }

    [Fact]
    public void EachFreeGemRewardIsPaidOnceAndOpensItsPage()
    {
        using (Player p = new Player())
        {
            p.Send("press ShopItem OnClickFreeGem", "wait 0.1");
            // The first reward pays 25 gems only once; its second press just reports it used.
            p.Send("press TWFreeGem(Clone) Click0", "press TWFreeGem(Clone) Click0", "press TWFreeGem(Clone) Click4");
            List<string> s = p.Show();
            Assert.Contains("text Canvas/Gems: 25", s);
            Assert.Contains(s, l => l.EndsWith("Content: You had used this one"));
            Assert.Equal(2, p.Output.Count(l => l == "Open URL: https://social.example/page"));
        }
    }

    [Fact]
    public void TheLeaderboardGetsTheScoreAfterAnInterstitial()
    {
        using (Player p = new Player(Pets(3, 1) + Saved("fe2", 2)))
        {
            p.Send("press GameManager ClickBXH");
            p.Quit();
            // ClickBXH must show an interstitial first, then connect, submit the score and show
            // the leaderboard, in that order; only the four lines from the first interstitial line
            // on are compared.
            Assert.Equal(new[] { "Ads: interstitial loaded and shown", "Game services: connected",
                "Game services: score 5 submitted to UM_LeaderBoar", "Game services: leaderboard UM_LeaderBoar shown" },
                p.Output.SkipWhile(l => !l.StartsWith("Ads: interstitial")).Take(4));
        }
    }

    [Fact]
    public void FloorsGoUpAndDownAndTheirPlantsMoveAgain()
    {
        using (Player p = new Player(Pets(6, 1)))
        {
            // A level-6 plant belongs to floor 1: going up centres Floor1's sprite and hides
            // Floor0, and six seconds later the plant must have moved.
            p.Send("press GameManager GoUp", "wait 1");
            List<string> s = p.Show();
            Assert.Contains("sprite Floor1 floor1 360 640", s);
            Assert.DoesNotContain(s, l => l.StartsWith("sprite Floor0 "));
            (int x, int y) before = Sprites(s, "pet6").Single();
            p.Send("wait 6");
            Assert.NotEqual(before, Sprites(p.Show(), "pet6").Single());
            p.Send("press GameManager GoDown", "wait 1");
            Assert.Contains("sprite Floor0 floor0 360 640", p.Show());
        }
    }

    [Fact]
    public void PlantsWanderAndPopCoins()
    {
        using (Player p = new Player(Pets(0, 1) + NOW))
        {
            p.Send("wait 0.1");
            (int x, int y) start = Sprites(p.Show(), "pet0").Single();
            bool coin = false, moved = false;
            // Twenty half-second waits give the plant ten seconds both to move and to pop at least
            // one coin; each flag needs only one sighting.
            for (int i = 0; i < 20; i++)
            {
                p.Send("wait 0.5");
                List<string> s = p.Show();
                coin |= s.Any(l => l.StartsWith("sprite GameManager/Coin coin"));
                moved |= Sprites(s, "pet0").Single() != start;
            }
            Assert.True(coin);
            Assert.True(moved);
        }
    }

    [Fact]
    public void LivesCountDownRefillAndPlaySpendsOne()
    {
        using (Player p = new Player())
        {
            // Play spends one of five lives; 1.5 s later the refill timer reads 0:59, and 61 s
            // more fills the lives again.
            p.Send("press Lives Play", "wait 1.5");
            List<string> s = p.Show();
            Assert.Contains("text Canvas/Lives/Count: 4", s);
            Assert.Contains("text Canvas/Lives/Time: 0:59", s);
            p.Send("wait 61");
            s = p.Show();
            Assert.Contains("text Canvas/Lives/Count: 5", s);
            Assert.Contains("text Canvas/Lives/Time: Full", s);
        }
        using (Player closed = new Player(Saved("zxxcx", 2) + Saved("kzsc", Ago(150))))
        {
            closed.Send("wait 1");
            List<string> s = closed.Show();
            Assert.Contains("text Canvas/Lives/Count: 4", s);
            // The timer is checked only by its 0:2 prefix, so anywhere from 20 to 29 seconds left
            // passes.
            Assert.Contains(s, l => l.StartsWith("text Canvas/Lives/Time: 0:2"));
        }
        // With no save and a day-first culture, the start must still show full lives.
        using (Player dayFirst = new Player(culture: "en_GB.UTF-8"))
        {
            dayFirst.Send("wait 1");
            Assert.Contains("text Canvas/Lives/Count: 5", dayFirst.Show());
        }
    }

    [Fact]
    public void TheAdsTestButtonsAndTheTimeLimitedInterstitial()
    {
        using (Player p = new Player(scene: 1))
        {
            p.Send("wait 0.2", "press AdsTest HideAd", "press AdsTest showAds", "wait 0.2", "press AdsTest loadInterAd");
            p.Send("press AdsTest showInterads", "press AdsTest LoadAndShowAd", "press AdsTest switchScene", "wait 0.1");
            p.Send("press ShopPet OnClickShowEndShow", "press ShopPet OnClickShowEndShow");
            Assert.Contains("text Canvas/Suns: 0", p.Show());
            // The exact order of the ad log lines is checked, from init and the banner at the
            // lower centre through hide and show to the interstitial calls.
            Assert.Equal(new[] { "Ads: init", "Ads: banner BANNER created at LowerCenter", "Ads: banner shown", "Ads: banner hidden",
                "Ads: banner shown", "Ads: interstitial loaded", "Ads: interstitial shown", "Ads: interstitial loaded and shown",
                "Ads: interstitial loaded and shown" }, p.Output.Where(l => l.StartsWith("Ads:")));
        }
    }

    [Fact]
    public void LinksComeFromTheLinksServer()
    {
        // Binding port 0 lets the system pick a free port, which is then released for the server
        // to take.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        string root = AppContext.BaseDirectory;
        // Walks up from the test's output folder until it reaches a folder that holds stubs.
        while (!Directory.Exists(Path.Combine(root, "stubs")))
            root = Path.GetDirectoryName(root);
        // Python's built-in http.server serves the stubs/links folder on that port.
        using (Process server = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory {root}/stubs/links") { RedirectStandardError = true }))
        {
            string host = "http://127.0.0.1:" + port;
            // Polls up to 50 times, 100 ms apart, giving the server about five seconds to start
            // before the game asks it for links.
            for (int i = 0; i < 50 && !Reachable(host + "/u/rate-links.xml"); i++)
                Thread.Sleep(100);
            using (Player p = new Player(host: host))
            {
                // The game gets half a second to fetch its links before Click0 and Click3 open the
                // two links the asserts expect from the server's files.
                p.Send("wait 0.5", "press ShopItem OnClickFreeGem", "wait 0.1", "press TWFreeGem(Clone) Click0", "press TWFreeGem(Clone) Click3");
                p.Quit();
                Assert.Contains("Open URL: https://store.example/rate/android", p.Output);
                Assert.Contains("Open URL: https://store.example/apps/android", p.Output);
            }
            server.Kill();
        }
    }

    static bool Reachable(string url)
    {
        try
        {
            using (HttpClient client = new HttpClient())
                return client.GetAsync(url).Result.IsSuccessStatusCode;
        }
        catch (AggregateException)
        {
            return false;
        }
    }

    [Fact]
    public void SoundEffectsPlayByNameThroughTheSoundObject()
    {
        using (Player p = new Player(Pets(0, 1) + NOW))
        {
            p.Send("press TWWarning(Clone) OnClickOK");
            (int x, int y) pet = Sprites(p.Show(), "pet0").Single();
            p.Send($"down {pet.x} {pet.y}", $"up {pet.x} {pet.y}");
            p.Quit();
            // A tap on the plant must both ask the sound object for the effect by name and log the
            // sound as played.
            Assert.Contains("Play effect touch", p.Output);
            Assert.Contains("Sound: touch", p.Output);
        }
    }

    [Fact]
    public void TheJoystickFollowsADrag()
    {
        using (Player p = new Player(scene: 2))
        {
            p.Send("down 360 340", "move 420 450");
            List<string> s = p.Show();
            // The drag goes 60 pixels right and 110 up; scaled to length 1 that is about (0.48,
            // 0.88), which the printed (0.5, 0.9) matches to one decimal, mostly up for four ways
            // and up-right for eight.
            Assert.Contains("text Sample/Vector: Vector: (0.5, 0.9, 0.0)", s);
            Assert.Contains("text Sample/Way4: 4 WAY : UP", s);
            Assert.Contains("text Sample/Way8: 8 WAY : UP_RIGHT", s);
            p.Send("up 420 450");
            Assert.Contains("text Sample/Way8: 8 WAY : NONE", p.Show());
        }
    }

    [Fact]
    public void TheSavedValueTestLogsAnEncodingAndAnEmptyDecoding()
    {
        using (Player p = new Player(scene: 3))
        {
            p.Quit();
            // The log's first line is checked by decoding it back rather than by its text.
            Assert.Equal(-9234296, new SuperIntEncryption(0, "test").ToInt(p.Output[0]));
            Assert.Equal("65666", p.Output[1]);
        }
    }

    [Fact]
    public void EverythingSavedComesBackAtTheNextStart()
    {
        using (Player p = new Player(Saved("3e", 1000) + NOW))
        {
            p.Send("press AItem(Clone) OnClickBuyCOIN", "press Lives Play", "key Escape", "press TWWarningYN(Clone) OnClickYes");
            p.Quit();
            // Buying, playing and quitting through the dialog save the game; Start then reruns it
            // on what was saved, with no new save values.
            p.Start();
            List<string> s = p.Show();
            Assert.Single(Sprites(s, "pet0"));
            Assert.Contains("text Canvas/SunsPerSecond: 1/s", s);
            // The restart keeps the plant, its 1/s, the risen price of 115 and the spent life.
            Assert.Contains("text Canvas/ShopPet/View/AItem(Clone)/PriceCoin: 115", s);
            Assert.Contains("text Canvas/Lives/Count: 4", s);
        }
    }
}
