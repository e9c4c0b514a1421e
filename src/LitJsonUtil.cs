using System;
using System.Globalization;

using LitJson;

/// <summary>
/// Typed reads of a JSON object's properties. A missing key or a JSON null gives the type's
/// default (0, false or null); numbers, booleans and numeric strings convert to the type asked for.
/// </summary>
public static class LitJsonUtil
{
    public static bool Contains(JsonData jo, string sKey)
    {
        return jo != null && jo.IsObject && jo.ContainsKey(sKey);
    }

    public static int GetIntProperty(JsonData jo, string sKey)
    {
        object value = GetValue(jo, sKey);
        return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }

    public static long GetLongProperty(JsonData jo, string sKey)
    {
        object value = GetValue(jo, sKey);
        return value == null ? 0L : Convert.ToInt64(value, CultureInfo.InvariantCulture);
    }

    public static bool GetBooleanProperty(JsonData jo, string sKey)
    {
        object value = GetValue(jo, sKey);
        return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
    }

    public static string GetStringProperty(JsonData jo, string sKey)
    {
        JsonData jd = GetProperty(jo, sKey);
        if (jd == null)
            return null;

        return jd.IsString ? (string)jd : jd.ToJson();
    }

    public static JsonData GetObjectProperty(JsonData jo, string sKey)
    {
        return GetProperty(jo, sKey);
    }

    public static JsonData GetArrayProperty(JsonData jo, string sKey)
    {
        return GetProperty(jo, sKey);
    }

    private static JsonData GetProperty(JsonData jo, string sKey)
    {
        return Contains(jo, sKey) ? jo[sKey] : null;
    }

    /// <summary>
    /// The property as a plain value (int, long, double, bool or string), or null.
    /// </summary>
    private static object GetValue(JsonData jo, string sKey)
    {
        JsonData jd = GetProperty(jo, sKey);
        if (jd == null)
            return null;

        if (jd.IsInt) return (int)jd;
        if (jd.IsLong) return (long)jd;
        if (jd.IsDouble) return (double)jd;
        if (jd.IsBoolean) return (bool)jd;
        if (jd.IsString) return (string)jd;

        throw new FormatException("Property '" + sKey + "' is not a plain value: " + jd.ToJson());
    }
}
