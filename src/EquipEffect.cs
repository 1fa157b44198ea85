/*
 * Plays an equip flash and a floating text bubble, reusing bubbles from a pool that is built in
 * Awake and destroyed on disable.
 */
using UnityEngine;

//处理类似装备的特效效果
public class EquipEffect : MonoBehaviour
{
    public GameObject group;
    public GameObject propertyPrefab;
    public ParticlePlayer particleEquiped;
    public float interval = 0.1f;

    private PersistPool<LabelBubbleOut> pool;

    void Awake()
    {
        pool = new PersistPool<LabelBubbleOut>(propertyPrefab, group);
    }


    /// <summary>
    /// The particle sits at the widget centre, and the bubble starts at that centre plus offset.
    /// </summary>
    public void Play(UIWidget relative, Vector3 offset, string msg)
    {
        Vector3 pos = UIGlobal.GetWidgetCenter(relative);
        particleEquiped.transform.localPosition = pos;
        particleEquiped.Play(true);
        pos += offset;
        Play(pos, msg);
    }

    public void Play(Vector3 pos, string msg)
    {
        var one = this.pool.Generate(true);
        one.Play(msg, pos);
    }

    void OnDisable()
    {
        if (pool != null)
        {
            pool.Destroy();
        }
    }
}
