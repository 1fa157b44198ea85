/*
 * Collects score statistics per label and shows them in an IMGUI window. The StatisHelp singleton
 * maps each label to a Score, which adds up how often it fired and the points it gave. ScoreStatis
 * clears those totals whenever it is enabled and switches its window with F10 or Space. It draws
 * the window, which can be dragged, only while the game type is Infinite.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatisHelp
{
    /// <summary>
    /// 单例
    /// </summary>
    public static readonly StatisHelp instance = new StatisHelp();

    /// <summary>
    /// 统计分数部分
    /// </summary>
    public Dictionary<string, Score> scorePart { get; private set; }

    private StatisHelp()
    {
        scorePart = new Dictionary<string, Score>();
    }

    /// <summary>
    /// With the Conditional attribute, calls to Show are left out of any build compiled without
    /// UNITY_EDITOR, so outside the editor the dictionary stays empty.
    /// </summary>
    [System.Diagnostics.Conditional ("UNITY_EDITOR")]
    public static void Show(string head, int count, int score)
    {
        var dict = instance.scorePart;
        if (dict.ContainsKey(head) == false)
        {
            dict.Add(head, new Score());
        }

        dict[head].Update(count, score);
    }

    public void Clear()
    {
        this.scorePart.Clear();
    }

    public class Score
    {
        /// <summary>
        /// 全部点数
        /// </summary>
        public int total;

        /// <summary>
        /// 被计数次数
        /// </summary>
        public int count;

        public Score()
        {

        }

        public void Update(int count, int increment)
        {
            this.count += count;
            this.total += increment;
        }

        public override string ToString()
        {
            // After Show("x", 1, 50) twice, this label's entry reads a trigger count of 2 and a
            // score of 100.
            string result = string.Format("触发:{0}, 分数:{1}", count, total);
            return result;
        }
    }
}

public class ScoreStatis : MonoBehaviour
{
    public Rect windowRect = new Rect(0, 0, 200, 400);
    private Vector2 scrollPos = Vector2.zero;

    private StatisHelp statis;

    Vector2 rectPos;
    bool isVisible;
    void Awake()
    {
        if (statis == null)
        {
            statis = StatisHelp.instance;
        }
    }

    void OnEnable()
    {
        if (statis == null)
        {
            statis = StatisHelp.instance;
        }

        statis.Clear();
    }

    void OnGUI()
    {
        if (isVisible)
        {
            // The visibility flag can be on, but nothing is drawn in other game types.
            if (UIGame.gt == GameType.Infinite)
              windowRect  = GUILayout.Window(0, windowRect, DataWindow, "信息搜集");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F10) || Input.GetKeyDown(KeyCode.Space))
        {
            isVisible = isVisible == false;
        }
    }

    void DataWindow(int id)
    {
        GUILayout.BeginScrollView(scrollPos);
        if (statis != null)
        {
            foreach (var one in statis.scorePart)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label(one.Key);
                GUILayout.Space(2);
                GUILayout.Label(one.Value.ToString());
                GUILayout.EndHorizontal();
            }
        }
        GUILayout.EndScrollView();
        GUI.DragWindow();
    }
}
