// Stand-in for the nend SDK's Unity plugin (ad services are not rebuilt here).
using UnityEngine;

public class NendAdBanner : MonoBehaviour { }
public class NendAdIcon : MonoBehaviour { }
public class NendAdInterstitial : MonoBehaviour { }
