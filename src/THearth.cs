/*
 * Tracks a regenerating life count: one life is earned every HEARTH_MINUTES minutes up to
 * HEARTH_MAX, both while the scene runs and, on the next call to GetHearth, for time that passed
 * while the game was closed. The count and the time of the last earned life are kept in persisted
 * values. The static field second is shared by the once-per-second coroutine and the static
 * methods; a negative value pauses the countdown while lives are full. GetHearth creates both
 * persisted values, so it must run before TryToAddHearth, AddHearth or the coroutine use them;
 * Start and Play call it first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using UnityEngine.UI;

public class THearth : MonoBehaviour
{
    public static int HEARTH_MAX = 5;
    public static int HEARTH_LIMIT = 100;
    public static int HEARTH_MINUTES = 1;
    public Text text_HEARTH;
    public Text text_TIME;
    public static SuperString LAST_TIME;
    public static SuperInt HEARTH;
    /// <summary>
    /// Seconds elapsed in the current regeneration cycle; -10 marks lives as full, so counting
    /// pauses and "Full" is shown until AddHearth or GetHearth resets it.
    /// </summary>
    static int second = 0;
    int second_real;
    int min_real;
    void Awake()
    {

    }
    void Start()
    {
        GetHearth();
        StartCoroutine(counting());
    }
    IEnumerator counting()
    {
        while (true)
        {
            if (second >= 0)
            {
                second++;
                // With HEARTH_MINUTES = 1 this fires at 60 ticks; the timestamp is saved so the
                // offline catch-up in GetHearth measures from this tick.
                if (second == (HEARTH_MINUTES * 60))
                {
                    second = 0;
                    TryToAddHearth(1);
                    LAST_TIME.Set(System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
                    LAST_TIME.Save();
                }
                else
                {
                    // Example: second = 15 gives time = 45 and the label "0:45"; seconds are not
                    // zero-padded, so 5 left shows "0:5".
                    int time = (HEARTH_MINUTES * 60) - second;
                    second_real = time % 60;//seconds
                    min_real = time / 60;//mins
                    text_HEARTH.text = HEARTH.Get().ToString();
                    text_TIME.text = min_real + ":" + second_real;
                }
            }
            else
            {
                text_TIME.text = "Full";
                text_HEARTH.text = HEARTH.Get().ToString();
            }
            yield return new WaitForSeconds(1);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Credits lives earned while closed, one per HEARTH_MINUTES minutes, capped at HEARTH_LIMIT.
    /// E.g. 150 s elapsed gives 2 lives with 30 s carried into the countdown.
    /// </summary>
    public static int GetHearth()
    {
        if (LAST_TIME == null) LAST_TIME = new SuperString("2/27/1000 12:03:36 PM", "kzsc");
        if (HEARTH == null) HEARTH = new SuperInt(THearth.HEARTH_MAX, "zxxcx");
        if (HEARTH.Get() > THearth.HEARTH_LIMIT)
        {
            HEARTH.SetAndSave(THearth.HEARTH_LIMIT);
        }
        // The saved string is parsed with the invariant culture, the same culture used by every
        // Set call here.
        DateTime lasttime = DateTime.Parse(LAST_TIME.STR, CultureInfo.InvariantCulture);
        DateTime current = System.DateTime.Now;
        TimeSpan timdif = current - lasttime;
        int time = HEARTH_MINUTES * 60;
        // Fractional; the cast below truncates it, e.g. 150 s / 60 = 2.5 gives 2 lives.
        double HearthAppended = timdif.TotalSeconds / time;
        if (HearthAppended > THearth.HEARTH_LIMIT)
        {
            HearthAppended = THearth.HEARTH_LIMIT;
        }
        // Partial cycle carried over, e.g. 150 % 60 = 30, so the on-screen countdown resumes at 30
        // s elapsed.
        int remain = ((int)timdif.TotalSeconds) % time;
        second = remain;
        if (HearthAppended > 0)
        {
            //set time
            lasttime = current.AddSeconds(-remain);
            // The saved time is moved back by remain, so the partial minute still counts on the
            // next call.
            LAST_TIME.Set(lasttime.ToString(CultureInfo.InvariantCulture));
            LAST_TIME.Save();
            second = remain;
            TryToAddHearth((int)HearthAppended);
        }
        //stop counting if full limit;
        if (HEARTH.Get() >= THearth.HEARTH_MAX)
        {
            second = -10;
            LAST_TIME.Set(System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
            LAST_TIME.Save();
        }
        return HEARTH.Get();
    }
    /// <summary>
    /// Only regeneration is capped: it adds nothing once at HEARTH_MAX and stops at HEARTH_MAX,
    /// pausing the countdown.
    /// </summary>
    static void TryToAddHearth(int hearth)
    {
        if (HEARTH.Get() < THearth.HEARTH_MAX)
        {
            int checkheart = (HEARTH.Get()) + hearth;
            if (checkheart >= HEARTH_MAX)
            {
                checkheart = HEARTH_MAX;
                second = -10;
            }
            HEARTH.SetAndSave(checkheart);
        }
    }
    /// <summary>
    /// Adds a delta, negative to spend; unlike TryToAddHearth it can raise the count above
    /// HEARTH_MAX, and dropping from full to below it restarts the countdown from zero.
    /// </summary>
    public static void AddHearth(int hearth)
    {
        int before = HEARTH.Get();
        HEARTH.PlusAndSave(hearth);
        //start counting then before full limit but now less then full limit
        if (before >= THearth.HEARTH_MAX && HEARTH.Get() < THearth.HEARTH_MAX)
        {
            second = 0;
            LAST_TIME.Set(System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
            LAST_TIME.Save();
        }
        if (HEARTH.Get() >= THearth.HEARTH_MAX)
        {
            second = -10;
        }
        if (HEARTH.Get() < 0)
        {
            HEARTH.SetAndSave(0);
        }
    }
    /// <summary>
    /// Returns whether a life was available and subtracts one either way; at 0 the AddHearth clamp
    /// brings the count back to 0.
    /// </summary>
    public bool Play()
    {
        GetHearth();//update
        bool canplay = true;
        if (HEARTH.Get() <= 0)
        {
            canplay = false;
            Debug.Log("can not play");
        }
        AddHearth(-1);
        return canplay;
    }
}
