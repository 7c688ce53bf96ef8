using UnityEngine;

/// <summary>
/// The battle's sounds: its music from the encouragement stage on, the voice of a general casting
/// a skill, and the victory music.
/// </summary>
public class BattleAudioLogic
{
    private const string BATTLE_BGM = "battleBG/battle01";
    private const string VICTORY_BGM = "battleBG/victory";

    public void Play()
    {
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_SCENE_BGM, BATTLE_BGM, true);
    }

    /// <summary>
    /// The skill voice of the caster's card (or level warrior), if it has one.
    /// </summary>
    public void PlaySkill(int nCasterGid)
    {
        Battlefield kBattlefield = Game.Instance().GetBattlefield();
        if (kBattlefield == null)
        {
            return;
        }
        Warrior kWarrior = kBattlefield.GetWarriors().GetWarriorByGlobalID(nCasterGid);
        if (kWarrior == null)
        {
            return;
        }
        string strVoice = CSVUtility.GetWarriorSkillCastVoice(kWarrior.GetCSVID());
        if (string.IsNullOrEmpty(strVoice) || strVoice == "None" || strVoice == "none")
        {
            return;
        }
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_CARD, strVoice, false);
    }

    public void PlayVictory()
    {
        AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_SCENE_BGM);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, VICTORY_BGM, false);
    }
}
