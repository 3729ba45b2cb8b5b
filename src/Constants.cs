/// <summary>
/// Shared static values used across scenes. countdownValue is shown in order by Countdown, and
/// PLAYER_TAG and MAIN_TAG are the tags that Checkpoint2 and Countdown compare and search for. The
/// other strings name cars, scenes, stored-setting keys and outside pages. The fields are static
/// but not readonly or const, so any code can reassign them at runtime, and every reader will then
/// see the new value.
/// </summary>
public static class Constants
{
    public static string[] carName = {"Lada_priora_s_1", "Lada_priora_h_1", "Lada_priora_k_1"};
    public static string[] countdownValue = {"3", "2", "1", "GO"};

    public static string FB_LINK = "https://social.example/StudioGames/";
    public static string VK_LINK = "https://network.example/studio_games";
    public static string RATE_LINK = "https://store.example/apps/details?id=com.example.game";
    public static string ACC_LINK_GP = "https://store.example/apps/developer?id=Studio%20Games";
    public static string ACC_LINK_IOS = "https://apps.example/us/developer/sample-developer/id0000000000";
    public static string ACC_LINK_AM = "https://shop.example/s?brand=Studio%20Games";

    public static string INIT_SCENE = "init";
    public static string MENU_SCENE = "menu2";
    public static string GAME_SCENE = "freeRide2";
    public static string GARAGE_SCENE = "garage";
    public static string LOAD_SCENE = "loading";

    public static string SELECTED_CAR_PREF = "SelectedCarIndex";
    public static string SCENE_TO_LOAD_PREF = "Level";
    public static string MONEY_PREF = "money";
    public static string OPEN_CAR_PREF = "CarOpen";
    public static string VERSION_CODE_PREF = "VersionCode";
    public static string INSTALLED_PARTS_PREF = "InstalledParts";
    public static string LOCKED_PARTS_PREF = "LockedParts";
    public static string CAR_COLOR_PREF = "CarColor";
    public static string CAR_RIMS_PREF = "CarRims";
    public static string CAR_SKIN_PREF = "CarSkin";
    public static string CAR_DAMAGE_PREF = "CarDamage";

    public static string PLAYER_TAG = "Player";
    public static string MAIN_TAG = "MAIN";

    public static float FREEZE_TIME = 0.000000001f;

    public static string adsOffCode = "ADS_OFF_CODE_PLACEHOLDER";
}
