/*
 * While enabled, counts the score gained since enabling. It listens to the shared UnlimitScore
 * update event and plays a throttled particle flash on each gain.
 */
using UnityEngine;

public class FeatBoard : MonoBehaviour {

	public ParticlePlayer particlePlayer;
	public UILabel lbScore;

	private UnlimitScore scoreTongJi;
	private int enterScore;
	private int total;
	private bool isCached;
	private IntervalControl control;

	void OnEnable(){
		if (!isCached)
		{
			isCached = true;
			scoreTongJi = UnlimitScore.instance;
		}
		enterScore = scoreTongJi.raceScore;
		total = 0;
		lbScore.text = total.ToString();
		scoreTongJi.update += UpdateScore;
		control = new IntervalControl(Flash, 0.18f);
	}

	void UpdateScore(int score)
	{
		// Adds only the gain since the last stored raceScore, then stores the current raceScore.
		// For example, going from 1200 to 1500 adds 300.
		total += score-enterScore;
		lbScore.text = total.ToString("#,###");
		enterScore = scoreTongJi.raceScore;
		control.Play();
	}

	void Flash()
	{
		particlePlayer.Play(true);
	}

	void OnDisable(){
		control.Stop();
		scoreTongJi.update -= UpdateScore;
	}
}
