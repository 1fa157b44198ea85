// Stand-in for Unity's Renderer and MeshRenderer (UnityEngine), written for this game: keeps its materials; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];

		public bool enabled { get; set; } = true;
		public int lightmapIndex { get; set; } = -1;

		public Material material
		{
			get { return materials[0]; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}

		public Material[] materials
		{
			get { if (m_Materials.Length == 0) m_Materials = new Material[] { new Material(Shader.Find("Diffuse")) }; return m_Materials; }
		}

		public Material[] sharedMaterials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
	}

	public class MeshRenderer : Renderer
	{
	}
}
