/*
 * Reads the current level number from game_data and passes the matching episode's names, lines,
 * audio clips and boss picture to the ConversationManager. Episodes 1 to 5 each have their own
 * dialogue field, and any other level number only logs a message and starts no conversation. Both
 * Start and StartConvo reset Time.timeScale to 1 before they dispatch.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    /// <summary>
    /// Read again from game_data.Instance.level_no on every dispatch, so a level change between
    /// calls selects the matching episode.
    /// </summary>
    private int episode_Num;
    /// <summary>
    /// Each of these fields must be assigned for its episode's case to work; the field named
    /// dialogue serves episode 1.
    /// </summary>
    public DialogueE_01 dialogue;
    public DialogueE_02 dialogueE2;
    public DialogueE_03 dialogueE3;
    public DialogueE_04 dialogueE4;
    public DialogueE_05 dialogueE5;

    /// <summary>
    /// The manager keeps its queues between calls, which is what lets repeated dispatches advance
    /// through the lines.
    /// </summary>
    public ConversationManager conv_script;
    void Start()
    {
        episode_Num = game_data.Instance.level_no;
        // Undoes the pause that TypeBSentence sets after a final pair, so WaitForSeconds in the
        // manager can count down.
        Time.timeScale = 1f;
        // StartDialogue needs the manager's queues, which the manager's own Awake creates. Start
        // runs only after every script's Awake.
        switch (episode_Num)
        {
            case 1:
                conv_script.StartDialogue(dialogue.HeroName, dialogue.BossName,
                dialogue.HeroSentences, dialogue.BossSentences, dialogue.HeroAudio,
                dialogue.BossAudio, dialogue.BossPic);
                break;
            case 2:
                conv_script.StartDialogue(dialogueE2.HeroName, dialogueE2.BossName,
                dialogueE2.HeroSentences, dialogueE2.BossSentences, dialogueE2.HeroAudio,
                dialogueE2.BossAudio, dialogueE2.BossPic);
                break;
            case 3:
                conv_script.StartDialogue(dialogueE3.HeroName, dialogueE3.BossName,
                dialogueE3.HeroSentences, dialogueE3.BossSentences, dialogueE3.HeroAudio,
                dialogueE3.BossAudio, dialogueE3.BossPic);
                break;
            case 4:
                conv_script.StartDialogue(dialogueE4.HeroName, dialogueE4.BossName,
                dialogueE4.HeroSentences, dialogueE4.BossSentences, dialogueE4.HeroAudio,
                dialogueE4.BossAudio, dialogueE4.BossPic);
                break;
            case 5:
                conv_script.StartDialogue(dialogueE5.HeroName, dialogueE5.BossName,
                dialogueE5.HeroSentences, dialogueE5.BossSentences, dialogueE5.HeroAudio,
                dialogueE5.BossAudio, dialogueE5.BossPic);
                break;
            // With no StartDialogue call, the continue and play buttons stay as the manager's
            // Start left them, hidden.
            default:
                Debug.Log("DEFAULT CASE");
                break;
        }
    }

    /// <summary>
    /// This is the same dispatch as Start. Because the manager keeps its queued lines, each
    /// call shows the next hero and boss pair rather than restarting.
    /// </summary>
    public void StartConvo()
    {
        episode_Num = game_data.Instance.level_no;
        // The manager sets timeScale to 0 after the last pair. Without this reset, a call made
        // while time is frozen would type the hero line but stall in the manager's 1.5 second wait
        // before the boss line.
        Time.timeScale = 1f;
        switch (episode_Num)
        {
            case 1:
                conv_script.StartDialogue(dialogue.HeroName, dialogue.BossName,
                dialogue.HeroSentences, dialogue.BossSentences, dialogue.HeroAudio,
                dialogue.BossAudio, dialogue.BossPic);
                break;
            case 2:
                conv_script.StartDialogue(dialogueE2.HeroName, dialogueE2.BossName,
                dialogueE2.HeroSentences, dialogueE2.BossSentences, dialogueE2.HeroAudio,
                dialogueE2.BossAudio, dialogueE2.BossPic);
                break;
            case 3:
                conv_script.StartDialogue(dialogueE3.HeroName, dialogueE3.BossName,
                dialogueE3.HeroSentences, dialogueE3.BossSentences, dialogueE3.HeroAudio,
                dialogueE3.BossAudio, dialogueE3.BossPic);
                break;
            case 4:
                conv_script.StartDialogue(dialogueE4.HeroName, dialogueE4.BossName,
                dialogueE4.HeroSentences, dialogueE4.BossSentences, dialogueE4.HeroAudio,
                dialogueE4.BossAudio, dialogueE4.BossPic);
                break;
            case 5:
                conv_script.StartDialogue(dialogueE5.HeroName, dialogueE5.BossName,
                dialogueE5.HeroSentences, dialogueE5.BossSentences, dialogueE5.HeroAudio,
                dialogueE5.BossAudio, dialogueE5.BossPic);
                break;
            default:
                Debug.Log("DEFAULT CASE");
                break;
        }
    }
}
