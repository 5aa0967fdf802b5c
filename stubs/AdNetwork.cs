// Stand-in for the ad network: no ads are served here. Each ad is noted as shown, for the example
// to print, and a rewarded video is reported as watched.
using System;
using System.Collections.Generic;

public static class AdNetwork
{
    public static List<string> shown = new List<string>();

    public static void Show(string ad) => shown.Add(ad);

    public static void ShowRewardedVideo(Action watched)
    {
        shown.Add("rewarded video");
        watched();
    }
}
