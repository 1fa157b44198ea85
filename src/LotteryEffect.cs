/*
 * Runs a lottery presentation: after the chest shakes, prize tiles burst out to a ring of slots,
 * then a highlight circles the ring and lands on the winning prize. Awake preloads twelve tiles
 * over frames, Play fills them and chains each stage with timers (shake, burst, spin), and Update
 * ticks the shake and the highlight every frame. StopNow tells the highlight to slow down and
 * land; when it does, the finished event fires.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class LotteryEffect : MonoBehaviour
{
	public GameObject bonusPrefab;

	public GameObject chest;

	private ChestShake shake;

	private int index;

	FrameInstantiate frameloader;

	List<FloatBonus> contents;

	public float chestShakeTime = 1.5f;

	public float radius = 25f;

	public GameObject bonusGroup;

	public float burstInDuration = 0.15f;

	BetterList<Vector3> poses;

	int presentCount;
	int resultIndex;

	public event Action finished;

	public UISprite imgHighlight;

	MerryGoRound merry;

	Vector3[] merryPoses;

	void Awake()
	{
		shake = new ChestShake(chest.transform, chestShakeTime, 3);
		contents = new List<FloatBonus>();
		frameloader = gameObject.AddComponent<FrameInstantiate>();
        frameloader.destroyAfterLoad = true;
		// Tiles arrive one per OnLoadBonus call and are appended in order, so contents[i] pairs
		// with poses[i].
		frameloader.Preload(12, OnLoadBonus);

		merry = new MerryGoRound(imgHighlight);
		merry.finished += OnFinished;

		// 初始化位置
		Vector3[] arrPos = new Vector3[]
		{
			new Vector3(-260, 187, 0),
			new Vector3(-115, 187, 0),
			new Vector3(30, 187, 0),
			new Vector3(175, 187, 0),
			new Vector3(175, 82, 0),
			new Vector3(175, -23, 0),
			new Vector3(175, -128, 0),
			new Vector3(30, -128, 0),
			new Vector3(-115, -128, 0),
			new Vector3(-260, -128, 0),
			new Vector3(-260, -23, 0),
			new Vector3(-260, 82, 0),
		};
		// The twelve slots form a clockwise ring: the top row from left to right, down the right
		// column, the bottom row from right to left, then up the left column.
		int len = arrPos.Length;
		poses = new BetterList<Vector3>();

		for (int i = 0; i < len; i++)
		{
			poses.Add(arrPos[i]);
		}
		Reset();
	}

	private void OnLoadBonus()
	{
		var newGo = NGUITools.AddChild(bonusGroup, bonusPrefab);
		var floatBonus = newGo.GetComponent<FloatBonus>();
		floatBonus.isVisible = false;
		contents.Add(floatBonus);
		index++;
	}

	public void Play(BetterList<PBonus> presents, PBonus result)
	{
		// Each present needs a loaded tile and a slot, so presents.size must not exceed the tiles
		// loaded so far, at most twelve.
		presentCount = presents.size;
		shake.enabled = true;

		// 抽奖结果
		FloatBonus content;
		PBonus ban;

		// 表
		var tabProps = CsvTable<Prop>.GetTable();
		var tabImgs = CsvTable<Img>.GetTable();
		// 刷新显示
		for (int i = 0; i < presentCount; i++)
		{
			ban = presents[i];
			if (ban == null) continue;
			if (ban == result) resultIndex = i; // 获得中奖名次

			content = contents[i];
			Prop prop = tabProps[ban.id];
			int imgID = prop.ImgID;
			Img imgData = tabImgs[imgID];
			content.content.Set(imgData, prop.Name, ban.count);
			UIGlobal.ResizeInBox(content.content.img, 80, 80);
		}

		vp_Timer.In(chestShakeTime, OnBurstBonus);
	}

	private void OnBurstBonus()
	{
		for (int i = 0; i < presentCount; i++)
		{
			var info = contents[i];
			info.BurstTo(poses[i], burstInDuration);
		}
		// The spin starts after twice the burst time, so the tiles have reached their slots first.
		vp_Timer.In(burstInDuration * 2, OnBeginMerry);
	}

	private void OnBeginMerry()
	{
		if (merryPoses == null || merryPoses.Length != presentCount)
		{
			merryPoses = new Vector3[presentCount];
			for (int i = 0; i < presentCount; i++)
			{
				merryPoses[i] = poses[i];
			}
		}
		merry.Play(resultIndex, merryPoses);
	}

	public void StopNow()
	{
		merry.OnStop();
	}

	private void OnFinished()
	{
		if (finished != null)
		{
			finished();
		}
	}

	void Update()
	{
		shake.Update();
		merry.Update();
	}

	public void Reset()
	{
		for (int i = 0; i < contents.Count; i++)
		{
			contents[i].isVisible = false;
		}
		imgHighlight.cachedGameObject.SetActive(false);
	}
}
