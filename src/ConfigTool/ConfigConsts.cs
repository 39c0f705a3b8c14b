/*
 * Declares the enumerations the configuration tool shares: setting identifiers, controller
 * buttons, languages, localised string identifiers and tab pages. Localisation.GetString uses the
 * numeric values of LANGUAGE and LANGUAGE_ID as indexes into its parsed CSV table. Because of
 * that, the declaration order of those two enums has to match the layout of the string data.
 */
namespace ConfigTool
{
    public enum ConfigId
    {
        InputMap,
        InputMouseSensitivity,
        GfxAdapter,
        GfxResolution,
        GfxResolutionRecommended,
        GfxWindowed,
        GfxAntialiasing,
        GfxVFXQuality,
        GfxShadowQuality,
        AnalyticsEnabled,
    };

    /// <summary>
    /// Members count up from 0, so NUM_INPUT_CONFIG_BUTTONS equals the number of buttons (22) and
    /// can serve as an array length or loop bound for values of this enum.
    /// </summary>
    public enum INPUT_CONFIG_BUTTON
    {
        ICB_LeftStickUp = 0,    //INPUT_CONFIG_BUTTON_LEFT_STICK_UP,
		ICB_LeftStickDown,      //INPUT_CONFIG_BUTTON_LEFT_STICK_DOWN,
		ICB_LeftStickLeft,      //INPUT_CONFIG_BUTTON_LEFT_STICK_LEFT,
		ICB_LeftStickRight,     //INPUT_CONFIG_BUTTON_LEFT_STICK_RIGHT,
        ICB_RightStickUp,       //INPUT_CONFIG_BUTTON_RIGHT_STICK_UP,
        ICB_RightStickDown,     //INPUT_CONFIG_BUTTON_RIGHT_STICK_DOWN,
        ICB_RightStickleft,     //INPUT_CONFIG_BUTTON_RIGHT_STICK_LEFT,
		ICB_RightStickRight,    //INPUT_CONFIG_BUTTON_RIGHT_STICK_RIGHT,
        ICB_DPadUp,             //INPUT_CONFIG_BUTTON_DPAD_UP,
        ICB_DPadDown,           //INPUT_CONFIG_BUTTON_DPAD_DOWN,
        ICB_DPadLeft,           //INPUT_CONFIG_BUTTON_DPAD_LEFT,
        ICB_DPadRight,          //INPUT_CONFIG_BUTTON_DPAD_RIGHT,
        ICB_A,                  //INPUT_CONFIG_BUTTON_A,
        ICB_B,                  //INPUT_CONFIG_BUTTON_B,
        ICB_X,                  //INPUT_CONFIG_BUTTON_X,
        ICB_Y,                  //INPUT_CONFIG_BUTTON_Y,
        ICB_LB,                 //INPUT_CONFIG_BUTTON_LB,
        ICB_LT,                 //INPUT_CONFIG_BUTTON_LT,
        ICB_RB,                 //INPUT_CONFIG_BUTTON_RB,
        ICB_RT,                 //INPUT_CONFIG_BUTTON_RT,
        ICB_Select,             //INPUT_CONFIG_BUTTON_SELECT,
        ICB_Start,              //INPUT_CONFIG_BUTTON_START,
        NUM_INPUT_CONFIG_BUTTONS//NUM_INPUT_CONFIG_BUTTONS

	};

   
    
    /// <summary>
    /// Localisation.GetString picks the column (int)value + 1, so LANG_ENGLISH (0) reads column 1
    /// and LANG_RUSSIAN (6) reads column 7. Inserting or reordering members moves every lookup to
    /// another column. NUM_LANGUAGES (7) is a count, and if it were used as the language it would
    /// read column 8.
    /// </summary>
    public enum LANGUAGE
    {
        LANG_ENGLISH,
        LANG_FRENCH,
        LANG_GERMAN,
        LANG_ITALIAN,
        LANG_SPANISH,
        LANG_POLISH,
        LANG_RUSSIAN,

        NUM_LANGUAGES
    };

    /// <summary>
    /// Localisation.GetString picks the row (int)value + 1, so LID_TITLE (0) reads row 1 and
    /// LID_OPTION_LCONTROLKEY (53) reads row 54. The member order must therefore follow the row
    /// order of the CSV string data, and NUM_LANGUAGE_IDS (54) is a count, not a string.
    /// </summary>
    public enum LANGUAGE_ID
    {
        LID_TITLE,
        LID_LANG_TITLE,
        LID_LANG_ENGLISH,
        LID_LANG_FRENCH,
        LID_LANG_GERMAN,
        LID_LANG_ITALIAN,
        LID_LANG_SPANISH,
        LID_LANG_POLISH,
        LID_LANG_RUSSIAN,
        LID_INPUT_TITLE,
        LID_INPUT_INFO,
        LID_INPUT_RESET,
        LID_INPUT_MOUSE_SENSITIVITY,
        LID_GFX_TITLE,
        LID_GFX_GRAPHICS_ADAPTER,
        LID_GFX_RESOLUTION,
        LID_GFX_RESOLUTION_RECOMMENDED,
        LID_GFX_WINDOWED,
        LID_GFX_ANTIALIASING,
        LID_GFX_SKY_QUALITY,
        LID_GFX_SHADOW_QUALITY,
        LID_GFX_V_SYNC,
        LID_GFX_VFX_QUALITY,
        LID_GFX_GRAPHICS_QUALITY_PRESETS,
        LID_OPTION_ON,
        LID_OPTION_OFF,
        LID_OPTION_HIGH,
        LID_OPTION_MEDIUM,
        LID_OPTION_LOW,
        LID_OPTION_CUSTOM,
        LID_OPTION_WIDESCREEN,
        LID_OPTION_LETTERBOX,
        LID_OPTION_SAVE,
        LID_OPTION_SAVE_QUIT,
        LID_OPTION_SAVE_PLAY,
        LID_OPTION_CANCEL,
        LID_OPTION_UNDEFINED,
        LID_OPTION_LEFT,
        LID_OPTION_RIGHT,
        LID_OPTION_UP,
        LID_OPTION_DOWN,
        LID_OPTION_LEFT_ALT,
        LID_OPTION_RIGHT_ALT,
        LID_OPTION_HASH,
        LID_ANALYTICS_TITLE,
        LID_ANALYTICS_1,
        LID_ANALYTICS_2,
        LID_ANALYTICS_3,
        LID_ANALYTICS_OPTION,
        LID_OPTION_LMOUSEBUTTON,
        LID_OPTION_RMOUSEBUTTON,
        LID_OPTION_ESCAPE,
        LID_OPTION_SPACE,
        LID_OPTION_LCONTROLKEY,

        NUM_LANGUAGE_IDS
    };

    public enum TabControl
    {
        Input,
        Graphics,
        Language
    };


    
}
