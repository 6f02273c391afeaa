using UnityEngine;

[AddComponentMenu("")]
[RequireComponent (typeof(Camera))]
public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	private Material m_Material;
	
	protected void Start ()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
		
		if (!shader || !shader.isSupported) // We just need to have a shader just to be able to blit from GPU to GPU
		{
			enabled = false;
		}
	}
	
	/// <summary>
	/// The material is created on first access, so shader must be set by then.
	/// </summary>
	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material(shader);
				// HideAndDontSave keeps the material out of saves, so OnDisable has to destroy it
				// itself.
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}	
	}
	
	protected void OnDisable ()
	{
		if( m_Material ) {
			DestroyImmediate( m_Material );		
		}
	}
}
