/*
 * Fills one ranking row's labels from a WorldBoardData; Load sets the number, name and top score,
 * and leaves the head texture and car sprite as they are.
 */
using UnityEngine;

public class RacerBar : MonoBehaviour
{
    public UITexture head;

    public UISprite car;

    public UILabel lbName;

    public UILabel lbScore;

    public UILabel lbNo;

    public void Load(WorldBoardData data)
    {
        lbNo.text = data.no;
        lbName.text = data.racerName;
        lbScore.text = data.topScore.ToString();
    }
}
