// Stands in for the game's menus and the scene file, which are not in this repository: it sets the level and the
// first player's character, builds the one scene the scripts expect, with blank named placeholders for art and
// clips, and runs it through the engine's stand-in in stubs/.
// Usage: LEVEL CHARACTER [skip]
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    public static void Main(string[] args)
    {
        (Scene scene, GameObject game) = Load(int.Parse(args[0]), int.Parse(args[1]));
        ConversationManager conversation = game.GetComponent<ConversationManager>();
        AudioSource source = game.GetComponent<AudioSource>();
        Console.WriteLine("music: " + Name(source.clip));
        Console.WriteLine($"fog density {RenderSettings.fogDensity}, fog colour {RenderSettings.fogColor}, " +
            $"skybox {Name(RenderSettings.skybox)}, ambient light {RenderSettings.ambientLight}");
        if (args.Length > 2 && args[2] == "skip")
        {
            Console.WriteLine(conversation.SkipBtn.activeSelf ? "Skip pressed" : "Skip is hidden, so it can't be pressed");
            if (conversation.SkipBtn.activeSelf)
                conversation.Skip();
        }
        while (true)
        {
            TypePair(scene, conversation);
            Console.WriteLine($"{conversation.HeroNameText.text} ({Name(conversation.imag.sprite)}): {conversation.HeroDialogueText.text}");
            Console.WriteLine($"{conversation.BossNameText.text} ({Name(conversation.Boss_Avatar.sprite)}): {conversation.BossDialogueText.text}");
            Console.WriteLine($"Continue {conversation.ContinueBtn.activeSelf}, Play {conversation.PlayBtn.activeSelf}, " +
                $"Skip {conversation.SkipBtn.activeSelf}, timeScale {Time.timeScale}");
            if (!conversation.ContinueBtn.activeSelf)
                break;
            game.GetComponent<DialogueTrigger>().StartConvo();
        }
        Console.WriteLine("clips played: " + string.Join(", ", source.played.Select(Name)));
    }

    // Sets what the menus would, builds the scene and wakes it (Awake, then Start).
    public static (Scene, GameObject) Load(int level, int character)
    {
        game_data.Instance.level_no = level;
        game_data.Instance.ist_character_no = character;
        Scene scene = new Scene();
        GameObject game = scene.Add("Game");
        game.AddComponent<AudioSource>();
        // Added first, so it wakes before the manager: the engine fixes no order between scripts.
        DialogueTrigger trigger = game.AddComponent<DialogueTrigger>();
        ConversationManager conversation = game.AddComponent<ConversationManager>();
        conversation.imag = scene.Add("HeroAvatar").AddComponent<Image>();
        conversation.Boss_Avatar = scene.Add("BossAvatar").AddComponent<Image>();
        conversation.Hero_Images = Placeholders<Sprite>("hero", 4);
        conversation.HeroNameText = scene.Add("HeroName").AddComponent<Text>();
        conversation.HeroDialogueText = scene.Add("HeroDialogue").AddComponent<Text>();
        conversation.BossNameText = scene.Add("BossName").AddComponent<Text>();
        conversation.BossDialogueText = scene.Add("BossDialogue").AddComponent<Text>();
        conversation.ContinueBtn = scene.Add("Continue");
        conversation.PlayBtn = scene.Add("Play");
        conversation.SkipBtn = scene.Add("Skip");
        trigger.conv_script = conversation;
        trigger.dialogue = Episode<DialogueE_01>(1);
        trigger.dialogueE2 = Episode<DialogueE_02>(2);
        trigger.dialogueE3 = Episode<DialogueE_03>(3);
        trigger.dialogueE4 = Episode<DialogueE_04>(4);
        trigger.dialogueE5 = Episode<DialogueE_05>(5);
        game.AddComponent<BG_Music>().Background_Music = Placeholders<AudioClip>("track", 5);
        env_start_meta environment = game.AddComponent<env_start_meta>();
        environment.skyboxes = Placeholders<Material>("skybox", 6);
        environment.ambient_color = Enumerable.Range(0, 6).Select(i => new Color(i / 10f, i / 10f, i / 10f)).ToArray();
        scene.Load();
        return (scene, game);
    }

    // Runs frames until the pair has typed and Continue or Play shows, or 1000 frames have gone by.
    public static void TypePair(Scene scene, ConversationManager conversation)
    {
        for (int frame = 0; frame < 1000 && !conversation.ContinueBtn.activeSelf && !conversation.PlayBtn.activeSelf; frame++)
            scene.Frame();
    }

    // Three short placeholder lines a side, each with its own blank clip.
    static T Episode<T>(int episode) where T : DialogueE_01, new()
    {
        string[] lines = { "1", "2", "3" };
        return new T
        {
            HeroName = "Hero",
            BossName = "Boss " + episode,
            HeroSentences = lines.Select(n => $"Episode {episode}, hero line {n}.").ToArray(),
            BossSentences = lines.Select(n => $"Episode {episode}, boss line {n}.").ToArray(),
            HeroAudio = Placeholders<AudioClip>($"e{episode}_hero", lines.Length),
            BossAudio = Placeholders<AudioClip>($"e{episode}_boss", lines.Length),
            BossPic = new Sprite { name = "boss_" + episode },
        };
    }

    static T[] Placeholders<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        return Enumerable.Range(0, count).Select(i => new T { name = name + "_" + i }).ToArray();
    }

    static string Name(UnityEngine.Object placeholder)
    {
        return placeholder == null ? "none" : placeholder.name;
    }
}
