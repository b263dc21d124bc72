// Stand-in for the Cubemapper asset: nothing is rendered; it hands out the blank texture it holds.
using UnityEngine;

public class Cubemapper : MonoBehaviour
{
	readonly Texture texture = new Texture { width = 256, height = 256 };

	public Texture GetRenderTexture() { return texture; }
}
