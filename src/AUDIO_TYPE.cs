/// <summary>
/// Sound channels: AudioPlayer keeps one audio source for each value from 0 to 27.
/// </summary>
public enum AUDIO_TYPE
{
    AT_SCENE_BGM = 0,
    AT_UI_BGM = 1,
    AT_UI_WIDGET = 2,
    AT_OPEN_UI = 3,
    AT_NPC = 4,
    AT_CARD = 5,
    AT_Use_Once = 6,
    AT_DELAY = 7,
    AT_Login = 8,
    AT_Smriti = 9,
    AT_Weapon = 10,
    AT_LotteryStone = 11,
    AT_ArenaMain = 12,
    AT_ArenaAdv = 13,
    AT_ArenaLevelUp = 14,
    AT_Guild = 15,
    AT_GuildWar = 16,
    AT_GuildWar_Fire = 17,
    AT_AUDIO_COUNT = 28,
}
