/// <summary>
/// Episode 4's cutscene dialogue, filled in the scene; the same fields as episode 1's.
/// </summary>
[System.Serializable]
public class DialogueE_04 : DialogueE_01 { }
