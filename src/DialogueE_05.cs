/// <summary>
/// Episode 5's cutscene dialogue, filled in the scene; the same fields as episode 1's.
/// </summary>
[System.Serializable]
public class DialogueE_05 : DialogueE_01 { }
