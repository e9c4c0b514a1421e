using System.Xml.Linq;

using UnityEngine;

/// <summary>
/// Small helpers shared by the scripts: logging and XML text parsing.
/// </summary>
public static class Util
{
    public static void Log(string sMessage)
    {
        Debug.Log(sMessage);
    }

    public static void LogError(string sMessage)
    {
        Debug.LogError(sMessage);
    }

    /// <summary>
    /// Parses XML text into its root element. Malformed text throws.
    /// </summary>
    public static XElement LoadXml(string sText)
    {
        return XElement.Parse(sText);
    }
}
