using UnityEngine;

/// <summary>
/// CgTools工具需要使用的数据
/// 挂在CG的父物体身上
/// </summary>
public class CgData : MonoBehaviour
{
    public string cgObjId; //对象
    public CgType cgType;   //类型
}
