/// <summary>
/// Which portraits a dialogue shows (Img ids), on which side the speaker is, whether the other
/// side is cleared, whether the screen shakes, and which way each portrait faces (-1 mirrored).
/// </summary>
public class PhotoSpec
{
    public int[] IdArray;
    public PhotoPos Pos;
    public bool CanClear;
    public bool CanVibrate;
    public int[] DirectArray;
}
