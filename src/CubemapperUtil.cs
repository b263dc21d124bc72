/*
 * On the first Update, writes the cubemapper's render texture into each property of this
 * renderer's materials named in cubemapKeywords, and never again.
 */
using UnityEngine;

public class CubemapperUtil : MonoBehaviour
{
	
	public Cubemapper thisCubemapper;
	public string[] cubemapKeywords;
	
	private bool isCubemapSet;

	void Update()
	{
		if (!isCubemapSet) 
		{
			SetCubemap();
			isCubemapSet = true;
		}
	}
	
	void SetCubemap()
	{
		Material[] mats = renderer.materials;
		
		foreach (Material m in mats)
		{
			foreach (string k in cubemapKeywords)
			{
				if (m.HasProperty(k))
			    { m.SetTexture(k, thisCubemapper.GetRenderTexture());	}
			}
		}
	}
}
