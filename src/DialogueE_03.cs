/// <summary>
/// Episode 3's cutscene dialogue, filled in the scene; the same fields as episode 1's.
/// </summary>
[System.Serializable]
public class DialogueE_03 : DialogueE_01 { }
