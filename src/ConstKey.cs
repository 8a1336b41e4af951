/// <summary>
/// Holds compile-time constants shared by the game: audio clip names passed to the sound manager, a
/// format string that turns a level number into a saved-progress key, further string keys, a level
/// index, an app identifier and two language codes. Each const is copied into calling code at
/// compile time, so changing a value means rebuilding its callers.
/// </summary>
public class ConstKey
{
	public const bool DEBUG = true;
	public const string AUDIO_MOVE_DOWN = "Move down";
	public const string AUDIO_MOVE_UP = "Move up";
	public const string AUDIO_BTN_1 = "Button1";
	public const string AUDIO_BACKGROUND_1 = "bgm5";
	public const string AUDIO_BACKGROUND_2 = "bgm1";
	public const string AUDIO_BACKGROUND_3 = "bgm3";
	public const string AUDIO_BACKGROUND_START = "bgmStart";
	public const string AUDIO_WIN = "win";
    public const int HIDE_LEVEL_INDEX = 100;
    
    public const string LEVEL_NAME = "level_{0}"; 

    public const string ENTER_GAME_COUNT = "enter game count";
    
    public const string SHARE_CONTENT = "share content";
    public const string SHARE_TITLE = "share title";
    public const string RATE_US_TIP = "rate us tip";
    public const string RATE_US_TIP_TITLE = "rate us title";
    public const string RATE_US_BTN_YES = "rate us yes";
    public const string RATE_US_BTN_NO = "rate us no";
    public const string RATE_US_BTN_LATER = "rate us latter";

    public const string APP_ID = "com.selvilin.meow.piano";

    public const string TIP_COUNT = "tip count";

    public const string LANGUAGE_CN = "CN";
    public const string LANGUAGE_EN = "EN";

}
