/*
 * Holds named key strings and one shared mutable float; the strings are static readonly fields
 * rather than const, so they are read at run time.
 */
using UnityEngine;

public class MyConstants
{
    /// Constants
    public static readonly string KEY_SOUND = "keysound";
    public static readonly string SFX_KEY_SOUND="SfxKeySound";
    public static readonly string KEY_IS_APP_LAUNCHED_FIRST_TIME = "isapplaunchedfirsttime";
    public static readonly string ASTHMA_PLAYED = "asthma_played";
    public static readonly string EYE_PLAYED = "eye_played";
    public static readonly string HEAD_PLAYED = "head_played";
    public static readonly string KNEE_PLAYED = "knee_played";
    public static readonly string RIB_PLAYED = "rib_played";
    public static readonly string STOMACH_PLAYED = "stomach_played";
    public static readonly string BLOOD_PLAYED = "blood_played";
    public static readonly string throat_PLAYED = "throat_played";
    public static readonly string GAMEPLAY_NO = "gameplay_no";
    public static readonly string IS_PLAYED_ONCE = "is_played_once";
    public static readonly string ALL_GP_PLAYED = "all_gp_played";
    public static readonly string RATECLICKED="RATE_CLICKED";

    /// <summary>
    /// ScaleWidthToScreenWidth sets this to 1 minus its horizontal scale, so a scale of 0.8 stores
    /// 0.2, and a screen wider than the sprite gives a negative value.
    /// </summary>
    public static float RESIZE_DIFF;
}
