// Stand-in for HOTween's HOTweenComponent (Holoville.HOTween), written for this game: the editor-made tweens of an object (none are made here).
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTweenComponent : MonoBehaviour
	{
		public List<Tweener> generatedTweeners = new List<Tweener>();
	}
}
