// Stand-in for Unity's Camera (UnityEngine), written for this game: keeps its settings and does the projection math; renders nothing.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public RenderTexture targetTexture { get; set; }

		// The first enabled camera on the object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				// Only the single object FindGameObjectWithTag returns is checked, so a disabled
				// camera there gives null; Unity would return another enabled camera tagged
				// MainCamera.
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				Camera cam = go != null ? go.GetComponent<Camera>() : null;
				return cam != null && cam.enabled ? cam : null;
			}
		}

		float pixelWidth { get { return (targetTexture != null ? targetTexture.width : Screen.width) * rect.width; } }
		float pixelHeight { get { return (targetTexture != null ? targetTexture.height : Screen.height) * rect.height; } }
		float tanHalfFov { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f); } }
		float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z * tanHalfFov;
			return new Vector3(p.x / (h * aspect) * 0.5f + 0.5f, p.y / h * 0.5f + 0.5f, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float vx = (position.x - rect.x * Screen.width) / pixelWidth * 2f - 1f;
			float vy = (position.y - rect.y * Screen.height) / pixelHeight * 2f - 1f;
			Vector3 local = new Vector3(vx * position.z * tanHalfFov * aspect, vy * position.z * tanHalfFov, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 dir = new Vector3((position.x * 2f - 1f) * tanHalfFov * aspect, (position.y * 2f - 1f) * tanHalfFov, 1f);
			// The ray starts at the camera's position, where Unity's ray starts on the near clip
			// plane.
			return new Ray(transform.position, transform.rotation * dir);
		}
	}
}
