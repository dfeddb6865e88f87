using UnityEngine;

public class setRenterTextureMipmaps : MonoBehaviour {

	public RenderTexture m_ReflectionTexture;

	public Material mat;
	public Camera cam;
	public bool useMipMaps = true;
	
	// Use this for initialization
	void Start () {
	
		// A 256x256 texture with a 16-bit depth buffer; the camera renders into it and the
		// material shows it.
		m_ReflectionTexture = new RenderTexture (256, 256, 16);
		m_ReflectionTexture.name = "__MirrorReflection";
		m_ReflectionTexture.isPowerOfTwo = true;
		m_ReflectionTexture.hideFlags = HideFlags.DontSave;
		m_ReflectionTexture.antiAliasing = 1;
		// Mip maps are always on here; useMipMaps is not read.
		m_ReflectionTexture.useMipMap = true;
		
		cam.targetTexture = m_ReflectionTexture;
		mat.mainTexture = m_ReflectionTexture;
	}

	void OnDestroy () {
		// DontSave keeps the texture past its scene, so it goes with this component.
		Destroy(m_ReflectionTexture);
	}
}
