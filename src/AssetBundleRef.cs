/*
 * Pairs a bundle URL and version with its loaded AssetBundle and a bDownd flag.
 */
using UnityEngine;
    
public class AssetBundleRef
{
    public string url;
    public AssetBundle assetBundle;
    public bool bDownd;
	public int version;

    public AssetBundleRef(string strUrlIn, int intVersionIn)
    {
        url = strUrlIn;
		version = intVersionIn;
    }
}
