// Stand-in for Unity's Texture, Texture2D and RenderTexture (UnityEngine), written for this game: sizes and the image bytes; nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		byte[] m_Data;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Keeps the image file's bytes; a PNG gives its size from its header.
		public bool LoadImage(byte[] data)
		{
			m_Data = data;
			if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return data != null && data.Length > 0;
		}

		public byte[] EncodeToPNG() { return m_Data ?? new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}
}
