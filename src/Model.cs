/*
 * A CsvRow row for a model asset; apart from the name, the path and the integer FxId, every value
 * is a float.
 */
using UnityEngine;

public class Model : CsvRow {
    public string Name { get; private set; } //名称
    public string AssetPath { get; private set; } //资源路径
    public float Scale { get; private set; } //模型缩放比例
    public int FxId { get; private set; } //特效id
    public float FxScale { get; private set; } //特效缩放比例
    public float FxRotation { get; private set; } //特效旋转角度
    public float FxLPos { get; private set; } //左右偏移
}
