/*
 * Wraps an enumerator so a running Unity coroutine can be stopped from outside. The constructor
 * starts it on the given behaviour. After Stop, MoveNext returns false without advancing the inner
 * enumerator, so Unity ends the coroutine at its next step.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// UI类协同程序
/// </summary>
public class UICoroutine : IEnumerator {

	/// <summary>
	/// 是否暂停程序?
	/// </summary>
	private bool stop;
	
	/// <summary>
	/// 实际需要执行的执行体
	/// </summary>
	private IEnumerator enumerator;
	
	/// <summary>
	/// 调用协同程序的实体
	/// </summary>
	private MonoBehaviour behaviour;
	
	/// <summary>
	/// 转载当前协同程序体
	/// </summary>
	public readonly Coroutine coroutine;
	
	public UICoroutine(MonoBehaviour behaviour, IEnumerator enumerator) {
		this.behaviour = behaviour;
		this.enumerator = enumerator;
		coroutine = this.behaviour.StartCoroutine(this);
	}
	
	#region IEnumerator implementation
	
	public object Current {
		get {
			return enumerator.Current;
		}
	}

	public bool MoveNext() {
		// stop is checked first, so the inner enumerator is never advanced after Stop.
		return !stop && enumerator.MoveNext();
	}

	public void Reset() {
		enumerator.Reset();
	}
	
	#endregion

	public void Stop() {
		stop = true;
	}
}
