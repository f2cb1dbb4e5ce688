/*
 * Plays a two-sided dialogue one pair at a time. Each step dequeues one hero line and one boss
 * line, types the hero line one character per frame, waits 1.5 seconds, then types the boss line,
 * playing a matching audio clip before each. The lines are queued only on the first StartDialogue
 * call, so every later call advances to the next pair instead of restarting. After the last pair
 * it shows the play button and freezes time; otherwise it shows the continue button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConversationManager : MonoBehaviour
{
    private AudioSource AudioPlayer;
    int characterNum;
    /// <summary>
    /// Static flag set true in Awake; TypeBSentence ends the conversation only while it is true.
    /// </summary>
    public static bool is_Convo_Running = false;
    public GameObject ContinueBtn, PlayBtn, SkipBtn;

    public Image imag, Boss_Avatar;
    public Sprite[] Hero_Images;
    private Queue<string> HeroSentences;
    private Queue<string> BossSentences;
    /// <summary>
    /// Index into both clip arrays, so pair n plays Hero[n] and Boss[n]; it rises only after the
    /// boss clip starts.
    /// </summary>
    int audioNum;
    int sentencesLeft;
    
    
    public Text HeroNameText;
    public Text HeroDialogueText;
    public Text BossNameText;
    public Text BossDialogueText;

    /// <summary>
    /// Set once the queues are filled, so later StartDialogue calls ignore the sentence arrays they
    /// are passed and keep the lines already queued.
    /// </summary>
    private bool is_data = false;
    
    void Awake()
    {
        is_Convo_Running = true;
        HeroSentences = new Queue<string>();
        BossSentences = new Queue<string>();
        AudioPlayer = gameObject.GetComponent<AudioSource>();
    }

    private void Start()
    {
        // A missing key counts as the first run. SkipBtn is hidden only then, and the stored 1
        // leaves it visible on every later run.
        if (!PlayerPrefs.HasKey("first_time_convo"))
        {
            PlayerPrefs.SetInt("first_time_convo", 0);
        }
        if(PlayerPrefs.GetInt("first_time_convo") == 0) 
        {
            SkipBtn.SetActive(false);
            PlayerPrefs.SetInt("first_time_convo", 1);
        }
        PlayBtn.SetActive(false);
        ContinueBtn.SetActive(false);
    }


    public void StartDialogue(string HeroName, string BossName,
        string[] HeroEnqueue, string[] BossEnqueue, AudioClip[] Hero,
        AudioClip[] Boss, Sprite BossPic)
    {
        // Character numbers outside 1 to 4 leave the hero portrait and name as they were.
        characterNum = game_data.Instance.get_ist_character_no();
        if(characterNum == 1)
        {
            imag.sprite = Hero_Images[0];
            HeroNameText.text = "Peter";
        }
        else if(characterNum == 2)
        {
            imag.sprite = Hero_Images[1];
            HeroNameText.text = "John";

        }
        else if(characterNum == 3)
        {
            imag.sprite = Hero_Images[2];
            HeroNameText.text = "Robert";

        }
        else if(characterNum == 4)
        {
            imag.sprite = Hero_Images[3];
            HeroNameText.text = "Spidiie";

        }
        BossNameText.text = BossName;
        Boss_Avatar.sprite = BossPic;
        
        if (!is_data)
        {
            foreach (string Hsentence in HeroEnqueue)
            {
                HeroSentences.Enqueue(Hsentence);
            }

            foreach (string Bsentence in BossEnqueue)
            {
                BossSentences.Enqueue(Bsentence);
            }

            is_data = true;
        }
       
        DisplayNextSentence(Hero, Boss);


    }

    /// <summary>
    /// Needs a line left in both queues, because Queue.Dequeue throws on an empty queue.
    /// sentencesLeft counts boss lines after this removal: with three boss lines it reads 2, then
    /// 1, then 0 on the third call.
    /// </summary>
    public void DisplayNextSentence(AudioClip[] Hero, AudioClip[] Boss)
    {
        string HSentence = HeroSentences.Dequeue();
        string BSentence = BossSentences.Dequeue();

        sentencesLeft = BossSentences.Count;

        // Stops any typing chain still running, so two pairs never write into the text fields at
        // once.
        StopAllCoroutines();
        StartCoroutine(TypeHSentence(HSentence, BSentence, Hero, Boss));
    }

    IEnumerator TypeHSentence(string sentence, string Bsentence, AudioClip[] Hero, AudioClip[] Boss)
    {
        AudioPlayer.PlayOneShot(Hero[audioNum]);
        ContinueBtn.SetActive(false);
        HeroDialogueText.text = string.Empty;
        foreach (char letter in sentence.ToCharArray())
        {
            HeroDialogueText.text += letter;
            yield return null;
        }

        StartCoroutine(WaitForSome(Bsentence, Boss));
    }

    IEnumerator WaitForSome(string Bsentence, AudioClip[] Boss)
    {
        // WaitForSeconds uses scaled time, so this pause stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(TypeBSentence(Bsentence, Boss));
    }

    IEnumerator TypeBSentence(string sentence, AudioClip[] Boss)
    {
        AudioPlayer.PlayOneShot(Boss[audioNum]);
        audioNum++;
        BossDialogueText.text = string.Empty;
        foreach (char letter in sentence.ToCharArray())
        {
            BossDialogueText.text += letter;
            yield return null;
        }

        // The last pair is finished: show PlayBtn, pause the game by setting timeScale to 0, and
        // hide skip.
        if (sentencesLeft == 0 && is_Convo_Running)
        {
            PlayBtn.SetActive(true);
            Time.timeScale = 0f;
            SkipBtn.SetActive(false);
        }
        else
        {
            ContinueBtn.SetActive(true);
        }
    }


    public void Skip()
    {
        // This is the same AudioSource that AudioPlayer took in Awake, so the remaining clips are
        // silenced.
        gameObject.GetComponent<AudioSource>().enabled = false;
    }
}
