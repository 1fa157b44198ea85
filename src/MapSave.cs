/*
 * Map progress save holding playing level, next level and star total; Init starts at level 1.
 */
using UnityEngine;

public class MapSave: SaveBase
{
    public int playingLevel;
    public int willPlayingLevel = 0;
    public int stars;

    public override void Init()
    {
        base.Init ();

        playingLevel = 1;


    }

}
