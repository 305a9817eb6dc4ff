// 音效类型，SoundManager.audioClips按此顺序
public enum SoundType
{
    /// <summary>
    /// MenuScenes.Loading names each AudioClip after one of these members, so renaming a member
    /// renames its clip.
    /// </summary>
    CLICK,
    LOSE,
    Shoot,
    RedJUMP,
    BlueJUMP,
    DIAMOND,
    OpenDoor,
    VIC
}

// 按钮状态，未按下时为RELEASE
public enum ButtonType
{
    RELEASE,
    DOWN,
    HELD
}

public enum PlayerType
{
    RED,
    BLUE
}

public enum PropType
{
    /// <summary>
    /// LevelScene sets each switch's propType to match the target field it fills on that switch.
    /// </summary>
    Ladder,
    Fire,
    iron_brick
}

public enum SDKType
{
    AD,
    STANDARD
}

public enum ADSort
{
    BANNER,
    IMAGE,
    REWARD,
    FULLSCREENVIDEO
}

public enum ADType
{
    NORMAL_1,
    NORMAL_2,
    NATIVE_1,
    NATIVE_2,
    NATIVE_MUL,
    BANNER,
    BANNER_NATIVE,
    BANNER_TEMPLET,
    REWARD,
    FULLSCREENVIDEO
}
