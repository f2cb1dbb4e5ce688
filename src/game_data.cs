/// <summary>
/// The record, shared by every scene, of the level being played and the character the first player chose. The
/// game's menus set both.
/// </summary>
public class game_data
{
    public static game_data Instance = new game_data();
    public int level_no;
    public int ist_character_no;

    public int get_ist_character_no()
    {
        return ist_character_no;
    }
}
