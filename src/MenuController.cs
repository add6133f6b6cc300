/*
 * Shared menu and sharing vocabulary: MenuPanelType names eight menu panels, ShareType the share
 * targets including a native option, and ButtonShareState the share button's three display states.
 * GPGSIds gathers achievement identifier constants in one static class so callers refer to them by
 * name.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Member order fixes the ordinal values, so reordering changes any stored integer panel values.
/// </summary>
public enum MenuPanelType 
{
    MainMenuPanel,
    ShopMenuPanel,
    OptionsMenuPanel,
    AboutMenuPanel,
    MyHuskyMenuPanel,
    BonesMenuPanel,
    GoalsMenuPanel,
    ScoreMenuPanel
}

public enum ShareType
{
    Native,
    Facebook,
    Twitter,
    Whatsapp
}

public enum ButtonShareState
{
    isClosed,
    isIcon,
    isShareWindows
}

/// <summary>
/// These are compile-time constants, so changing a value means rebuilding every assembly that
/// references it.
/// </summary>
public static class GPGSIds 
{
    public const string achievement_legend                              = "ACHIEVEMENT_LEGEND_ID";                              
    public const string achievement_marathon_runner                     = "ACHIEVEMENT_MARATHON_RUNNER_ID";                              
    public const string achievement_dogs_master                         = "ACHIEVEMENT_DOGS_MASTER_ID";                              
    public const string achievement_sprinter                            = "ACHIEVEMENT_SPRINTER_ID"; 
    public const string achievement_collector                           = "ACHIEVEMENT_COLLECTOR_ID";
    public const string achievement_bonedigger                          = "ACHIEVEMENT_BONEDIGGER_ID";
    public const string achievement_rock_lover                          = "ACHIEVEMENT_ROCK_LOVER_ID";
    public const string achievement_tree_lover                          = "ACHIEVEMENT_TREE_LOVER_ID";
    public const string achievement_savior                              = "ACHIEVEMENT_SAVIOR_ID";
    public const string achievement_philanthropist                      = "ACHIEVEMENT_PHILANTHROPIST_ID";
}
