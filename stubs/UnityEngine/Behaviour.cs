// Stand-in for Unity's Behaviour (UnityEngine), written for this game: a component that can be switched on and off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb && m_GameObject != null) Engine.RefreshBehaviour(mb);
			}
		}
	}
}
