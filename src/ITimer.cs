/*
 * A timer contract: Play(int), Update, Pause(bool) and Stop, all without results.
 */
using UnityEngine;

interface ITimer {

    void Play(int time);
    void Update();
    void Pause(bool value);
    void Stop();
}
