using UnityEngine;

/// <summary>
/// Episode 1's cutscene dialogue, filled in the scene. Hero and boss lines pair up by index, each voiced by the
/// clip at the same index.
/// </summary>
[System.Serializable]
public class DialogueE_01
{
    public string HeroName;
    public string BossName;
    public string[] HeroSentences;
    public string[] BossSentences;
    public AudioClip[] HeroAudio;
    public AudioClip[] BossAudio;
    public Sprite BossPic;
}
