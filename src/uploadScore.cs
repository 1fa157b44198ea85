/// <summary>
/// A callback that receives an UploadContestScorePostResponse as its single argument.
/// </summary>
public delegate void uploadScore(UploadContestScorePostResponse contestReward);
