// Stand-in for Amplify Motion's AmplifyMotionObjectBase, written for this game: marks an object for motion blur (nothing is rendered here).
using UnityEngine;

public class AmplifyMotionObjectBase : MonoBehaviour
{
}
