/*
 * Holds rate and store links per platform, seeded with inspector defaults. On Start it publishes
 * itself as the static instance, then downloads two remote text files one after the other and
 * replaces the links with their lines.
 */
using System.Collections;
using UnityEngine;

public class HTLoadRateLinks : MonoBehaviour
{
    private string rate_url = @"https://links.example/u/rate-links.xml";

    private string store_url = @"https://links.example/u/store-links.xml";

    public string R_AndroidLink = "https://social.example/page";

    public string R_IOSLink = "https://social.example/page";

    public string R_WPLink = "https://social.example/page";

    public string S_AndroidLink = "https://social.example/page";

    public string S_IOSLink = "https://social.example/page";

    public string S_WPLink = "https://social.example/page";

    public string FBLink = "https://social.example/page";


    public static HTLoadRateLinks instance;

    IEnumerator Start()
    {
        instance = this;

        WWW r_www = new WWW(rate_url);
        yield return r_www;

        // A failed request leaves the default links in place.
        if (r_www.error == null)
        {
            string data = r_www.text;
            // Lines one to three map to the Android, iOS and WP links, so each file must hold at
            // least three lines.
            string[] nodes = data.Split("\n"[0]);
            R_AndroidLink = nodes[0];
            R_IOSLink = nodes[1];
            R_WPLink = nodes[2];
        }

        WWW s_www = new WWW(store_url);
        yield return s_www;

        if (s_www.error == null)
        {
            string data = s_www.text;
            string[] nodes = data.Split("\n"[0]);
            S_AndroidLink = nodes[0];
            S_IOSLink = nodes[1];
            S_WPLink = nodes[2];
        }
    }
}
