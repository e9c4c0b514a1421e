/*
 * Builds Resources paths under the GalmerelExample root and loads config XML or prefabs from them.
 */
using System.Xml.Linq;

using UnityEngine;
using UnityEngine.UI;

using ClientCommon;

public static class ResourceUtil
{
    public const string kFolder_Root = "GalmerelExample";

    /// <summary>
    /// Paths resolve inside a Resources folder, e.g. "Items" loads "GalmerelExample/Config/Items".
    /// </summary>
    public static XElement LoadConfig(string sName)
    {
        return LoadXml(string.Format("{0}/Config/{1}", kFolder_Root, sName));
    }

    public static GameObject LoadPrefab(string sName)
    {
        // Like LoadConfig, sName is relative to the Prefabs folder under the root.
        return Resources.Load<GameObject>(string.Format("{0}/Prefabs/{1}", kFolder_Root, sName));
    }

    public static XElement LoadXml(string sName)
    {
        TextAsset asset = Resources.Load<TextAsset>(sName);

        // A missing text asset yields null rather than an exception, so callers must check the
        // result.
        if(asset == null)
        {
            return null;
        }

        return Util.LoadXml(asset.text);
    }
}
