/*
 * Reward board with one-time gem payouts: each button claims a gem amount once and opens an
 * external link. A button calls ClickN, which calls OnClick; OnClick checks a persisted claimed
 * flag for that index, credits diamonds parsed from the matching VALUE label when it is unclaimed,
 * then calls DoEvent to open the link chosen by index and platform, and refreshes the game view.
 * Claim state survives restarts because it is saved through the persisted array.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;

public class TWFreeGem : TWBoard
{
    /// <summary>
    /// Ten persisted flags with default 0; an entry above 0 means that index has been claimed. Only
    /// indexes 0 to 4 are wired to buttons.
    /// </summary>
    SuperArrayInt CLICKED;
    public Text[] VALUE;
    public GameObject[] limited_buttons;
    SuperInt numcount;
    // Use this for initialization
    void Start()
    {
        base.Start();
        UnityEngine.Debug.Log(HTLoadRateLinks.instance.R_AndroidLink);
        UnityEngine.Debug.Log(HTLoadRateLinks.instance.R_IOSLink);
        UnityEngine.Debug.Log(HTLoadRateLinks.instance.R_WPLink);
        UnityEngine.Debug.Log(HTLoadRateLinks.instance.S_AndroidLink);
        UnityEngine.Debug.Log(HTLoadRateLinks.instance.S_IOSLink);
        UnityEngine.Debug.Log(HTLoadRateLinks.instance.S_WPLink);

        // Built with the same length, default and key as in OnClick, so both refer to the same
        // stored flags.
        CLICKED = new SuperArrayInt(10, 0, "jcnsdqfdui");
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnClick(int index)
    {
        // Recreates the flags if OnClick runs before Start has built them.
        if (CLICKED == null)
        {
            CLICKED = new SuperArrayInt(10, 0, "jcnsdqfdui");
        }
        if (CLICKED.Get(index) > 0)
        {
            TW.I.AddWarning(string.Empty, "You had used this one", null);
        }
        else
        {
            // The flag is saved before the payout; if VALUE[index].text is not an integer,
            // Int32.Parse throws, leaving the index marked claimed with no gems, and DoEvent and
            // the view refresh are skipped.
            CLICKED.SetAndSave(index, 1);
            //give gem
            PlayerInfo.DIAMOND.PlusAndSave(System.Int32.Parse(VALUE[index].text));
        }
        // Runs whether or not gems were paid, so a claimed button still opens its link each time.
        DoEvent(index);
        GamePlay.I.UpdateViewAll();
    }
    /// <summary>
    /// Fixed-index entry points so a button can call OnClick without passing an argument.
    /// </summary>
    public void Click0()
    {
        OnClick(0);
    }
    public void Click1()
    {
        OnClick(1);
    }
    public void Click2()
    {
        OnClick(2);
    }
    public void Click3()
    {
        OnClick(3);
    }
    public void Click4()
    {
        OnClick(4);
    }

    /// <summary>
    /// Index 0 and index 2 open the R_ link for the current platform. Index 1 opens FBLink on every
    /// platform. Index 3 and index 4 open the S_ links. Platforms other than iPhone, Android and
    /// WP8 open nothing except for index 1.
    /// </summary>
    public void DoEvent(int index)
    {
        switch (index)
        {
            case 0:
                {
                    switch (Application.platform)
                    {
                        case RuntimePlatform.IPhonePlayer:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.R_IOSLink);
                                break;
                            }
                        case RuntimePlatform.Android:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.R_AndroidLink);
                                break;
                            }
                        case RuntimePlatform.WP8Player:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.R_WPLink);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    break;
                }
            case 1:
                {
                    Application.OpenURL(HTLoadRateLinks.instance.FBLink);
                    break;
                }
            case 2:
                {
                    switch (Application.platform)
                    {
                        case RuntimePlatform.IPhonePlayer:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.R_IOSLink);
                                break;
                            }
                        case RuntimePlatform.Android:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.R_AndroidLink);
                                break;
                            }
                        case RuntimePlatform.WP8Player:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.R_WPLink);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    break;
                }
            case 3:
                {
                    switch (Application.platform)
                    {
                        case RuntimePlatform.IPhonePlayer:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.S_IOSLink);
                                break;
                            }
                        case RuntimePlatform.Android:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.S_AndroidLink);
                                break;
                            }
                        case RuntimePlatform.WP8Player:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.S_WPLink);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    break;
                }
            case 4:
                {
                    switch (Application.platform)
                    {
                        case RuntimePlatform.IPhonePlayer:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.S_IOSLink);
                                break;
                            }
                        case RuntimePlatform.Android:
                            {
                                // On Android, index 4 opens this fixed store address instead of
                                // S_AndroidLink.
                                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombiedefence");
                                break;
                            }
                        case RuntimePlatform.WP8Player:
                            {
                                Application.OpenURL(HTLoadRateLinks.instance.S_WPLink);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    break;
                }
            // Any other index opens nothing, although OnClick has already recorded and paid it if
            // its VALUE entry exists.
            default:
                {

                    break;
                }
        }

    }

}
