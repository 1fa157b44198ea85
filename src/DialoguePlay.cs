/// <summary>
/// The player that runs a DialogueContent (DialogueContent.m_cDialoguePlay). Nothing in the game
/// makes one or calls it, so it holds nothing.
/// </summary>
public class DialoguePlay
{
}
