// Stand-in for Uni2D's Uni2DSprite, written for this game: a 2D sprite's vertex colour.
using UnityEngine;

public class Uni2DSprite : MonoBehaviour
{
	public Color VertexColor = Color.white;
}
