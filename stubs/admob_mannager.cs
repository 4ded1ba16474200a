// Stand-in for the ad service: no ads are shown, each call prints one line.
using UnityEngine;

public class admob_mannager : MonoBehaviour
{
    public static admob_mannager Instance = new admob_mannager();

    public void Showbanner()
    {
        print("ad: banner");
    }

    public void ShowInstantiate()
    {
        print("ad: interstitial");
    }
}
