using UnityEngine;

/// <summary>
/// The chase marker of a race or chase level on the game screen (UIChasingTarget is it).
/// </summary>
public interface UIQuestTime
{
    void SetChasingTarget(Transform pTarget);
    void SetVisible(bool pVisible);
}
