using UnityEngine;
/// <summary>
/// Tis class contails all the common methods that are used in my projects
/// </summary>
public class MyUtils : MonoBehaviour
{

    /// <summary>
    /// to store an int
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void SetInt(string key,int value)
    {
        // PlayerPrefs writes may stay in memory until the app quits normally unless
        // PlayerPrefs.Save is called.
        PlayerPrefs.SetInt(key, value);
    }

    //Method to get int values from playerprefs

    public static int GetInt(string key)
    {
        // Gives 0 when the key was never stored.
        return PlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// to store a string
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void SetString(string key,string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    //Methods to get string values from playerprefs
    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }
    /// <summary>
    /// to store a bool type value
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void SetBool(string key,bool value)
    {
        // Stored as an int because PlayerPrefs has no bool type.
        if (value)
            PlayerPrefs.SetInt(key, 1);
        else
            PlayerPrefs.SetInt(key, 0);
    }

    /// <summary>
    /// to get a bool value from playerprefs
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool GetBool(string key)
    {
        // A key that was never set reads as 0, so it comes back false; only a stored 1 counts as
        // true.
        int value = PlayerPrefs.GetInt(key);
        if (value == 1)
            return true;
        else
            return false;
    }
}
