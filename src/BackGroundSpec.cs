/// <summary>
/// What a dialogue box shows: speaker, pages of text, kind of box, how it ends, and the portrait
/// or model beside it.
/// </summary>
public class BackGroundSpec
{
    public string CharacterName;
    public string[] Content;
    public Dialogue DialogueType;
    public EndDialogueType PlayType;
    public bool CanScale;
    public bool IsFinger;
    public PhotoPos Pos;
    public int ModelId;
    public int ModelScale;
}
