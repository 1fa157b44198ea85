/*
 * Defines one CsvRow-derived row type with integer ids for description, image, display, model and
 * effects, float speed, distance, interval and wait time, an integer damage, and two id arrays,
 * each with a public getter and private setter.
 */
using UnityEngine;

public class AmmunitionData : CsvRow {
    public int DesId { get; private set; }
    public int Image { get; private set; }
    public int Location { get; private set; }
    public int DisplayId { get; private set; }
    public int ModelId { get; private set; }
    public int WeaponFxId { get; private set; }
    public int FireFxId { get; private set; }
    /// <summary>
    /// An auto-property getter returns the stored array itself, so callers can still change its
    /// elements even though the setter is private.
    /// </summary>
    public int[] FireFxPoint { get; private set; }
    public int HitFxId { get; private set; }
    public float Speed { get; private set; }
    public float Distance { get; private set; }
    public int Damage { get; private set; }
    public float Interval { get; private set; }
    public int DesInterval { get; private set; }
    public int Special { get; private set; }
    public int SpecialNameId { get; private set; }
    public int SpecialDesId { get; private set; }
    public int[] FirePointId { get; private set; }
    public float WaitTime { get; private set; }
    public int HitAudioId { get; private set; }
    public string BeiZhu { get; private set; }
}
