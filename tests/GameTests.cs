/*
 * Each test builds the example's scene for a chosen level and character, runs frames with
 * Scene.Frame or Example.TypePair, then asserts on what the scene changed: RenderSettings, the
 * clips recorded by AudioSource.played, the UI texts and which buttons are active.
 * Game_data.Instance, RenderSettings, Time and the PlayerPrefs file are static or on disk, so they
 * carry over between tests unless a test sets them itself. The constructor empties the saved prefs
 * before each test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test loads the example's scene and runs it through the engine's stand-in, as the game runs the scripts.
// One class, so the tests that share the engine's static state never run in parallel.
public class GameTests
{
    public GameTests()
    {
        // xUnit makes a new instance for each test, so this runs before every one. File.Delete
        // does nothing when the file is absent, so no saved "first_time_convo" survives from an
        // earlier run.
        File.Delete("PlayerPrefs.txt");
    }

    /// <summary>
    /// Maps levels 1 to 5 onto the trigger's episode fields, e.g. level 3 gives dialogueE3 at index
    /// 2. Any other level throws IndexOutOfRangeException, so the out-of-range tests don't call it.
    /// </summary>
    static DialogueE_01 Episode(DialogueTrigger trigger, int level)
    {
        return new[] { trigger.dialogue, trigger.dialogueE2, trigger.dialogueE3, trigger.dialogueE4, trigger.dialogueE5 }[level - 1];
    }

    [Fact]
    public void Music_plays_the_track_of_the_level()
    {
        (_, GameObject game) = Example.Load(3, 1);
        AudioSource source = game.GetComponent<AudioSource>();
        // The track array has five entries and level 3 expects the one at index 2, so tracks are
        // picked by level - 1.
        Assert.Same(game.GetComponent<BG_Music>().Background_Music[2], source.clip);
        // Contains rather than an index, because voice clips are recorded in the same list.
        Assert.Contains(source.clip, source.played);
    }

    [Theory]
    [InlineData(1, 0.009f, 199, 143, 99)]
    [InlineData(2, 0.008f, 45, 62, 42)]
    [InlineData(3, 0.005f, 202, 202, 202)]
    [InlineData(4, 0.005f, 255, 199, 199)]
    [InlineData(5, 0.006f, 153, 173, 178)]
    public void Environment_follows_the_level(int level, float fog, int red, int green, int blue)
    {
        (_, GameObject game) = Example.Load(level, 1);
        env_start_meta environment = game.GetComponent<env_start_meta>();
        Color colour = RenderSettings.fogColor;
        Assert.Equal(fog, RenderSettings.fogDensity);
        // The expected fog colours are given as 0 to 255, while Color holds 0 to 1 floats, so each
        // channel is scaled and rounded back, e.g. a stored 199/255 ≈ 0.780 gives 199.
        Assert.Equal(new[] { red, green, blue }, new[] { colour.r, colour.g, colour.b }.Select(c => (int)Math.Round(c * 255)));
        // Skyboxes and ambient colours have six entries and are indexed by the level itself,
        // unlike the music track.
        Assert.Same(environment.skyboxes[level], RenderSettings.skybox);
        Assert.Equal(environment.ambient_color[level], RenderSettings.ambientLight);
    }

    [Fact]
    public void Environment_outside_levels_1_to_5_only_thickens_the_fog()
    {
        Example.Load(2, 1);
        Material skybox = RenderSettings.skybox;
        Color fogColour = RenderSettings.fogColor, ambient = RenderSettings.ambientLight;
        // RenderSettings are static and Load doesn't reset them, so level 2's values remain; the
        // asserts check that level 6 changes only the fog density.
        Example.Load(6, 1);
        Assert.Equal(0.03f, RenderSettings.fogDensity);
        Assert.Same(skybox, RenderSettings.skybox);
        Assert.Equal(fogColour, RenderSettings.fogColor);
        Assert.Equal(ambient, RenderSettings.ambientLight);
    }

    [Theory]
    [InlineData(1, 1, "Peter")]
    [InlineData(2, 2, "John")]
    [InlineData(3, 3, "Robert")]
    [InlineData(4, 4, "Spidiie")]
    [InlineData(5, 1, "Peter")]
    public void Cutscene_opens_with_the_first_pair(int level, int character, string hero)
    {
        // Scene.Frame multiplies each 0.02 s step by this static scale, so the test shows the
        // cutscene still plays from a paused start.
        Time.timeScale = 0f; // as the end of an earlier conversation leaves it
        // The example's scene wakes the trigger before the manager.
        (Scene scene, GameObject game) = Example.Load(level, character);
        ConversationManager conversation = game.GetComponent<ConversationManager>();
        DialogueE_01 episode = Episode(game.GetComponent<DialogueTrigger>(), level);
        AudioSource source = game.GetComponent<AudioSource>();
        Assert.Equal(hero, conversation.HeroNameText.text);
        Assert.Same(conversation.Hero_Images[character - 1], conversation.imag.sprite);
        Assert.Equal(episode.BossName, conversation.BossNameText.text);
        Assert.Same(episode.BossPic, conversation.Boss_Avatar.sprite);
        // BG_Music is added after the trigger and the manager, so it wakes after them, and the
        // hero's clip is recorded first.
        Assert.Same(episode.HeroAudio[0], source.played[0]);

        scene.Frame();
        // After Load and one frame, two characters show, "Ep" for the example's lines.
        Assert.Equal(episode.HeroSentences[0].Substring(0, 2), conversation.HeroDialogueText.text);
        Assert.False(conversation.ContinueBtn.activeSelf);
        // One frame per character, plus 70 frames, which is 70 × 0.02 = 1.4 s at a scale of 1.
        for (int frame = 0; frame < episode.HeroSentences[0].Length + 70; frame++)
            scene.Frame();
        Assert.Equal(episode.HeroSentences[0], conversation.HeroDialogueText.text);
        Assert.Null(conversation.BossDialogueText.text); // 1.4 s after the hero line, the boss still waits

        // Runs up to 1000 more frames, until Continue or Play shows.
        Example.TypePair(scene, conversation);
        Assert.Equal(episode.BossSentences[0], conversation.BossDialogueText.text);
        Assert.Same(episode.BossAudio[0], source.played.Last());
        Assert.True(conversation.ContinueBtn.activeSelf);
    }

    [Fact]
    public void Continue_plays_each_next_pair_then_Play_pauses_the_game()
    {
        // Marks the cutscene as already seen, so Skip is expected on every pair but the last.
        PlayerPrefs.SetInt("first_time_convo", 1);
        (Scene scene, GameObject game) = Example.Load(2, 1);
        ConversationManager conversation = game.GetComponent<ConversationManager>();
        DialogueTrigger trigger = game.GetComponent<DialogueTrigger>();
        DialogueE_01 episode = trigger.dialogueE2;
        AudioSource source = game.GetComponent<AudioSource>();
        int last = episode.HeroSentences.Length - 1;
        for (int pair = 0; pair <= last; pair++)
        {
            // Pair 0 starts during Load; each later pair needs StartConvo, as Example.Main calls
            // it.
            if (pair > 0)
                trigger.StartConvo();
            Example.TypePair(scene, conversation);
            Assert.Equal(episode.HeroSentences[pair], conversation.HeroDialogueText.text);
            Assert.Equal(episode.BossSentences[pair], conversation.BossDialogueText.text);
            Assert.Equal(pair < last, conversation.ContinueBtn.activeSelf);
            Assert.Equal(pair < last, conversation.SkipBtn.activeSelf);
            Assert.Equal(pair == last, conversation.PlayBtn.activeSelf);
        }
        // Once Play shows on the last pair, the game is paused.
        Assert.Equal(0f, Time.timeScale);
        // Zip interleaves the clips as h0, b0, h1, b1, h2, b2; the filter drops the music track.
        Assert.Equal(episode.HeroAudio.Zip(episode.BossAudio, (h, b) => new[] { h, b }).SelectMany(pair => pair),
            source.played.Where(clip => clip != source.clip));
    }

    [Fact]
    public void Skip_mutes_later_clips_while_the_lines_still_type()
    {
        (Scene scene, GameObject game) = Example.Load(1, 1);
        ConversationManager conversation = game.GetComponent<ConversationManager>();
        AudioSource source = game.GetComponent<AudioSource>();
        int played = source.played.Count;
        conversation.Skip();
        Example.TypePair(scene, conversation);
        // AudioSource records nothing while disabled, so an unchanged count means no later clip
        // reached the list.
        Assert.Equal(played, source.played.Count);
        Assert.Equal(game.GetComponent<DialogueTrigger>().dialogue.BossSentences[0], conversation.BossDialogueText.text);
    }

    [Fact]
    public void Skip_is_hidden_on_the_first_run_only()
    {
        (_, GameObject first) = Example.Load(1, 1);
        Assert.False(first.GetComponent<ConversationManager>().SkipBtn.activeSelf);
        // The first run stores 1, and the second Load reads that file and shows Skip.
        Assert.Equal(1, PlayerPrefs.GetInt("first_time_convo"));
        (_, GameObject second) = Example.Load(1, 1);
        Assert.True(second.GetComponent<ConversationManager>().SkipBtn.activeSelf);
    }

    [Fact]
    public void Cutscene_outside_levels_1_to_5_logs_and_types_nothing()
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Debug.Log writes to Console, so redirecting Console.Out captures the log; it is restored
        // before the asserts.
        Console.SetOut(log);
        (Scene scene, GameObject game) = Example.Load(0, 1);
        ConversationManager conversation = game.GetComponent<ConversationManager>();
        Example.TypePair(scene, conversation);
        Console.SetOut(console);
        Assert.Contains("DEFAULT CASE", log.ToString());
        // Text.text starts as null, so null means no line was ever typed.
        Assert.Null(conversation.HeroDialogueText.text);
        Assert.Null(conversation.BossDialogueText.text);
    }
}
