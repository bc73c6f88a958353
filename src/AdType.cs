/// <summary>
/// Lists ad kinds; ShowHongbaoDlg passes their ToString names to the SDK's ShowAd.
/// </summary>
public enum AdType
{
    Banner,
    Interstitial,
    Video,
    ScreenVide,
    Inffeed,
}
