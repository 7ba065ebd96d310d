using UnityEngine;

/// <summary>
/// Central list of sound cue ids passed to SoundManager.PlaySound and PlayMusic. The values are
/// paths, so a renamed or misspelled cue here is only caught when it fails to play.
/// </summary>
public static class SoundEvents {

    /// <summary>
    /// Bank paths. Nothing in these files loads them, so whichever code does must use the same
    /// strings.
    /// </summary>
    public static string BANK_GAME      = "Banks/Board";
    public static string BANK_MAP       = "Banks/Map";

    /*
    * MUSIC_INIT                : Music that is played from the start.
    * MUSIC_SCENE_MAP           : Music that is played when entering the map scene.
    * MUSIC_SCENE_GAME          : Music that is played when playing one game.
    * MUSIC_SCENE_GAME_WIN      : Music that is played when the board is completed.
    * MUSIC_SCENE_GAME_LOSE     : Music that is played when the board is lost.
    * MUSIC_SCENE_MAP_EDIT_MODE : Music that is played when exiting the game and going to the map.
    */
    public static string MUSIC_ON                   = "General/MusicOn";
    /// <summary>
    /// Named like music cues but not documented above; they go through the same PlaySound/PlayMusic
    /// string path as every other cue.
    /// </summary>
    public static string MUSIC_OFF                  = "General/MusicOff";
    public static string MUSIC_INIT                 = "General/MusicInit";
    public static string MUSIC_SCENE_MAP            = "General/MusicSceneMap";
    public static string MUSIC_SCENE_GAME           = "General/MusicSceneGame";
    public static string MUSIC_SCENE_GAME_WIN       = "General/MusicSceneGameWin";
    public static string MUSIC_SCENE_GAME_LOSE      = "General/MusicSceneGameLose";
    public static string MUSIC_SCENE_MAP_EDIT_MODE  = "General/MusicSceneMapEditMode";

    public static string EFFECTS_ON             = "General/EffectsOn";
    public static string EFFECTS_OFF            = "General/EffectsOff";

    public static string MUSIC_FADE_OUT         = "General/MusicFadeOut";

    // TUTORIAL
    public static string TUTORIAL_POPUP_IN      = "Game/TutorialPopUpIn";
    public static string TUTORIAL_COMPLETE      = "Game/TutorialComplete";

    /* GAME
     * GAME_INTRO                                          : The sound played to start the game.
     * GAME_BOARD_APPEARS                                  : Sounds to indicate that the board is appearing on the screen after the intro period.
     * TILE_FALL                                           : When a tile falls,
     * TILE_DESTROY_NORMAL                                 : When an element is destroyed nomally.
     * TILE_DESTROY_SPECIAL                                : When a special tile is destroyed (for example by an object destroyer).
     * TILE_DESTROY_OBJECTIVE                              : When an objective element is destroyed.
     * TILE_DESTOTY_EXPLOSION                              : When a tile explodes (by a bomb).
     * TILE_OBJECTIVE_GOAL                                 : When an element becomes an objective, on creation.
     * TILE_OBJECTIVE_GOAL_COMPLETE                        : When a goal is finished (ej, all bottles removed).
     * TILE_SWITCH                                         : When a tile is switched.
     * TILE_SWITCH_BACK                                    : When a switch is canceled.
     * TILE_CREATION_DIRECTIONAL                           : When a directional tile is created.
     * TILE_CREATION_BOMB                                  : When a bomb is created.
     * TILE_CREATION_COLOR_BOMB                            : When a color bomb is created.
     * TILE_CREATION_OBJECTIVE_DESTROYER                   : When an object destroyer is created saying "Destroy objectives on the board!".
     * TILE_ACTIVATION_DIRECTIONAL                         : When a directional tile is activated.
     * TILE_ACTIVATION_BOMB                                : When a bomb is activated and explodes.
     * TILE_ACTIVATION_COLOR_BOMB                          : When a color bomb is activated and exploted.
     * TILE_ACTIVATION_OBJECTIVE_DESTROYER_INIT            : When an object destroyer is about to activate.
     * TILE_ACTIVATION_OBJECTIVE_DESTROYER_FINISH          : When an object destroyer is activaed and it's destroying all the objectives on the board.
     * TILE_ACTIVATION_DOUBLE_BOMB                         : When an explosions occurs due to explosive match or explosive chain.
     * TILE_ACTIVATION_DOUBLE_OBJECTIVE_DESTROYER          : When two objective destroyers are activated.
     * TILE_ACTIVATION_DOUBLE_COLOR_BOMB                   : When two color bombs are activated.
     * TILE_HINT                                           : When the hint animation is shown.
     * TILE_MATCH                                          : When a match is done.
     * TILE_DROP                                           : When something drops to another board location also with the same color.
     * LAYERED_BLOCKER_HIT                                 : When an element has hit a layered blocker.
     * LAYERED_BLOCKER_DESTROY                             : When a layered blocker layer has been destroyed.
     * TILE_MATCH_STOP                                     : When tiles stop dropping after a cascade. We want SFX to stop completely.
     * BOARD_RESHUFFLE                                     : When the board does not have any other matches and has to be reshuffled.
     * WIN_BOARD_COIN                                      : When one coin from the balance is taken to show that one more star has been greened (second phase of WIN_STAR).
     * WIN_CONFETTI                                        : When confetti appears on the screen (first phase of WIN_STAR).
     * WIN_COIN_UP                                         : When a coin is moved from the pile to the balance (second phase of WIN_STAR), or one powerup flies to the map.
     * WIN_STAR                                            : When a star flies to the balance.
     * WIN_STAR_UP                                         : When a new star has been obtained (third phase of WIN_STAR).
     * WIN_WELL_DONE                                       : When the well done flag appears.
     * POWER_UP_HAMMER                                     : When the hammer powerup is used.
     */

    public static string GAME_INTRO                                     = "Game/GameIntro";
    public static string GAME_BOARD_APPEARS                             = "Game/GameBoardAppears";
    public static string TILE_FALL                                      = "Game/TileFall";
    public static string TILE_DESTROY_NORMAL                            = "Game/TileDestroyNormal";
    public static string TILE_DESTROY_SPECIAL                           = "Game/TileDestroySpecial";
    /// <summary>
    /// The cue path is spelled "Objetive" while the field says OBJECTIVE. The string must match the
    /// cue name as it stands, so correct only the field name if anything.
    /// </summary>
    public static string TILE_DESTROY_OBJECTIVE                         = "Game/TileDestroyObjetive";
    public static string TILE_DESTROY_EXPLOSION                         = "Game/TileDestroyExplosion";
    public static string TILE_OBJECTIVE_GOAL                            = "Game/TileObjetiveGoal";
    public static string TILE_OBJECTIVE_GOAL_COMPLETE                   = "Game/TileObjetiveGoalComplete";
    public static string TILE_SWITCH                                    = "Game/TileSwitch";
    public static string TILE_SWITCH_BACK                               = "Game/TileSwitchBack";
    public static string TILE_CREATION_DIRECTIONAL                      = "Game/TileCreationDirectional";
    public static string TILE_CREATION_BOMB                             = "Game/TileCreationBomb";
    public static string TILE_CREATION_COLOR_BOMB                       = "Game/TileCreationColorBomb";
    public static string TILE_CREATION_OBJECTIVE_DESTROYER              = "Game/TileCreationObjetiveDestroyer";
    public static string TILE_ACTIVATION_DIRECTIONAL                    = "Game/TileActivationDirectional";
    public static string TILE_ACTIVATION_BOMB                           = "Game/TileActivationBomb";
    public static string TILE_ACTIVATION_COLOR_BOMB                     = "Game/TileActivationColorBomb";
    public static string TILE_ACTIVATION_OBJECTIVE_DESTROYER_INIT       = "Game/TileActivationObjetiveDestroyerInit";
    public static string TILE_ACTIVATION_OBJECTIVE_DESTROYER_FINISH     = "Game/TileActivationObjetiveDestroyerFinish";    
    public static string TILE_ACTIVATION_DOUBLE_BOMB                    = "Game/TileActivationDoubleBomb";
    public static string TILE_ACTIVATION_DOUBLE_OBJECTIVE_DESTROYER     = "Game/TileActivationDoubleObjetiveDestroyer";
    public static string TILE_ACTIVATION_DOUBLE_COLOR_BOMB              = "Game/TileActivationDoubleColorBomb";
    public static string TILE_HINT                                      = "Game/TileHint";
    public static string TILE_MATCH                                     = "Game/TileMatch";
    public static string TILE_DROP                                      = "Game/TileDrop";
    public static string LAYERED_BLOCKER_HIT                            = "Game/TileLayeredBlockerHit";
    public static string LAYERED_BLOCKER_DESTROY                        = "Game/TileLayeredBlockerDestroy";
    /// <summary>
    /// Per the comment above, this cue is meant to stop the falling SFX after a cascade, so it
    /// should be played once the board settles.
    /// </summary>
    public static string TILE_MATCH_STOP                                = "Game/TileMatchStop";
    public static string BOARD_RESHUFFLE                                = "Game/BoardReshuffle";
    public static string WIN_BOARD_COIN                                 = "Game/WinBoardCoin";
    public static string WIN_CONFETTI                                   = "Game/WinConfetti";
    public static string WIN_COIN_UP                                    = "Game/WinCoinUp";
    public static string WIN_STAR                                       = "Game/WinStar";
    public static string WIN_STAR_UP                                    = "Game/WinStarUp";
    public static string WIN_WELL_DONE                                  = "Game/WinWellDone";
    /// <summary>
    /// The only powerup cue listed, matching the single powerup slot in Savegame.
    /// </summary>
    public static string POWER_UP_HAMMER                                = "Game/PowerUpHammer";


    /* MAP
     * MAP_FIX_FLOOR                                       : When a new floor is repaired.
     * MAP_HOTEL_SIGN_FALLS                                : When the damaged hotel sign falls from the roof.
     * MAP_FIX_BENCHES                                     : When a new bench is installed.
     * MAP_FIX_FOUNTAIN                                    : When the fountain is repaired.
     * MAP_FIX_FLOWERS                                     : When a new planter is installed.
     * MAP_FIX_HOTEL_SIGN                                  : When a new hotel sign is installed.
     * MAP_LAURA_CLAPS                                     : When Laura says yay.
     * MAP_BUILDING                                        : When a new building structure appears.
     */

    public static string MAP_FIX_FLOOR                                  = "Map/MapChangeFloor";
    public static string MAP_HOTEL_SIGN_FALLS                           = "Map/MapHotelSignFalls";
    public static string MAP_FIX_BENCHES                                = "Map/MapNewBenches";
    public static string MAP_FIX_FOUNTAIN                               = "Map/MapFountainFixed";
    public static string MAP_FIX_FLOWERS                                = "Map/MapNewFlowers";
    public static string MAP_FIX_HOTEL_SIGN                             = "Map/MapNewSign";
    /// <summary>
    /// A character cue. The name is used as it stands, and the path must keep matching the cue.
    /// </summary>
    public static string MAP_LAURA_CLAPS                                = "Map/MapLauraClaps";
    public static string MAP_BUILDING                                   = "Map/MapBuilding";

    /* UI
     * UI_TASK_COMPLETE_ITEM        : When a new task is completed during the task complete transition.
     * UI_TASK_COMPLETE_BAR         : When a new task is complete in the task bar.
     * UI_NEW_TASK                  : When new tasks appear on the task panel.
     * UI_TASK_PANEL_STAR_ANIMATION : When a new star appears over the populated task panel.
     * UI_BUTTON_CLOSE              : For a closing x button.
     * UI_BUTTON_CLICK              : When the player clicks a button
     * UI_DIALOGUE_BUBBLE_IN        : When the dialogue bubble of a character appears on screen.
     * UI_DIALOGUE_BUBBLE_OUT       : When the dialogue bubble of a character disappears.
     * UI_CHARACTER_FOREGROUND_0    : When the first music note appears in the story.
     * UI_CHARACTER_FOREGROUND_1    : When the last music note appears in the story.
     * UI_CUSTOMIZABLE_ITEM_SELECTOR: When the selector changes color.
     * UI_LONG_PRESS                : When we start long pressing a button
     * UI_LONG_PRESS_CANCEL         : When we cancel a long press
     */

    public static string UI_TASK_COMPLETE_ITEM                          = "UI/UITaskCompleteItem";
    public static string UI_TASK_COMPLETE_BAR                           = "UI/UITaskCompleteBar";
    public static string UI_NEW_TASK                                    = "UI/UINewTask";
    public static string UI_TASK_PANEL_STAR_ANIMATION                   = "UI/UITaskPanelStarAnimation";
    public static string UI_BUTTON_CLOSE                                = "UI/UIButtonClose";
    /// <summary>
    /// Note the mixed casing ("UiButtonClick" versus "UITaskCompleteItem"). The path must match the
    /// cue exactly as spelled.
    /// </summary>
    public static string UI_BUTTON_CLICK                                = "UI/UiButtonClick";
    public static string UI_DIALOGUE_BUBBLE_IN                          = "UI/UiDialogueBubbleIn";
    public static string UI_DIALOGUE_BUBBLE_OUT                         = "UI/UiDialogueBubbleOut";
    /// <summary>
    /// Format template, not a cue id. Fill it with string.Format, for example
    /// string.Format(UI_CHARACTER_FOREGROUND_, 0) gives "UI/UiCharacterForeground0". Passing it raw
    /// would request a cue literally named "{0}".
    /// </summary>
    public static string UI_CHARACTER_FOREGROUND_                       = "UI/UiCharacterForeground{0}";
    public static string UI_CUSTOMIZABLE_ITEM_SELECTOR                  = "UI/UICustomizableItemSelector";
    public static string UI_LONG_PRESS                                  = "UI/UILongPress";
    public static string UI_LONG_PRESS_CANCEL                           = "UI/UILongPressCancel";
}

/// <summary>
/// Lazily created singleton base. Concrete subclasses supply the actual playback, and this class
/// only keeps and persists the two on/off flags.
/// </summary>
public abstract class SoundManager : MonoBehaviour {

    private const string PLAYER_PREFS_KEY_SFX_ENABLED = "SoundManager_sfxEnabled";
    private const string PLAYER_PREFS_KEY_MUSIC_ENABLED = "SoundManager_musicEnabled";

    private static SoundManager instance;

    public static SoundManager Instance
    {
        get
        {
            // Unity overloads == so a destroyed instance also compares null. If the object is ever
            // destroyed, a fresh one is loaded from the "SoundManager" prefab in Resources. That
            // prefab must carry a SoundManager subclass, or GetComponent returns null.
            if (instance == null)
            {
                instance = Instantiate(Resources.Load<GameObject>("SoundManager")).GetComponent<SoundManager>();
                instance.name = "SoundManager";
                // Keeps one instance alive across scene loads, so the flags and music survive
                // scene changes.
                DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }

    /// <summary>
    /// Flags default to enabled (1) on first run. EnableSFX and EnableMusic are called rather than
    /// just assigning, so subclass overrides get to apply the loaded state.
    /// </summary>
    public virtual void Init()
    {
        sfxEnabled      = PlayerPrefs.GetInt( PLAYER_PREFS_KEY_SFX_ENABLED, 1 ) == 1;
        this.EnableSFX( sfxEnabled );

        musicEnabled    = PlayerPrefs.GetInt( PLAYER_PREFS_KEY_MUSIC_ENABLED, 1 ) == 1;
        this.EnableMusic( musicEnabled );

        // Goes through Instance, which may load the prefab if this object is not the singleton.
        Instance.PlaySound( SoundEvents.MUSIC_INIT );
    }

    public abstract void PlaySound( string soundId );
    public abstract void PlayMusic( string musicId );

    public bool sfxEnabled      { get; private set; }
    public bool musicEnabled    { get; private set; }

    /// <summary>
    /// Each toggle writes to PlayerPrefs and saves at once, so the setting persists even if the app
    /// is killed. Subclasses overriding this should call base to keep that.
    /// </summary>
    public virtual void EnableSFX(bool enable)
    {
        this.sfxEnabled = enable;

        PlayerPrefs.SetInt( PLAYER_PREFS_KEY_SFX_ENABLED, enable ? 1 : 0 );
        PlayerPrefs.Save();
    }

    public virtual void EnableMusic(bool enable)
    {
        this.musicEnabled = enable;

        PlayerPrefs.SetInt( PLAYER_PREFS_KEY_MUSIC_ENABLED, enable ? 1 : 0 );
        PlayerPrefs.Save();
    }
}
