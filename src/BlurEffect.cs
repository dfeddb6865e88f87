/*
 * Blurs what a camera renders, either every frame straight to the screen or once into a held
 * texture shown on a RawImage. OnRenderImage picks the path: with realTimeEffect it blurs and
 * blits each frame; otherwise, when shouldCapture is set, it blurs one frame into
 * accumulatedTexture, shows it on dst and then disables itself, so later frames render unblurred
 * while the still stays on screen. BlurBackground arms a capture and deBlur releases the held
 * texture and hides dst. Each blur downsamples by four and then runs a number of four-tap passes
 * set by iterations, each pass with a wider offset.
 */
using UnityEngine;
using UnityEngine.UI;
using WellalorBOSS.UI;
using DG.Tweening;

[AddComponentMenu("Image Effects/Blur/Blur")]
[ExecuteInEditMode]
public class BlurEffect : MonoBehaviour
{
	public Shader blurShader = null;
	private RenderTexture accumulatedTexture;
	public bool shouldCapture;
	public bool realTimeEffect;
	public bool staticEffect;
	public RawImage dst;
	/// <summary>
	/// Static, so every BlurEffect shares one material, built from the blurShader of whichever
	/// instance first reads material.
	/// </summary>
	private static Material m_Material = null;	
 	protected Material material {    
		get {
			if ( m_Material == null ) {
				m_Material = new Material(blurShader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
	 	}
	 }
	
 	/// <summary>
 	/// Because the effect disables itself after each capture and in deBlur, the shared material is
 	/// destroyed then and rebuilt on the next read of material.
 	/// </summary>
 	protected void OnDisable()
	{
		if( m_Material ) {
			DestroyImmediate( m_Material );
		}
 	}

	void OnDestroy(){
		deBlur();
	}
	
 	protected void Start()
	{
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
		
		// The blurShader check comes first so the material getter never builds a material from a
		// missing shader.
		if (!blurShader || !material.shader.isSupported) {
			enabled = false;
			return;
		}
	}

	public int iterations = 3;

	public float blurSpread = 0.6f;

	public void FourTapCone (RenderTexture source, RenderTexture dest, int iteration) {
		// The offset grows with each pass; with blurSpread 0.6 the passes sample at 0.5, 1.1 and
		// 1.7 texels.
		float off = 0.5f + iteration*blurSpread;
		Graphics.BlitMultiTap (source, dest, material,
		                       new Vector2(-off, -off),
		                       new Vector2(-off,  off),
		                       new Vector2( off,  off),
		                       new Vector2( off, -off)
		                       );
	}
	
	private void DownSample4x (RenderTexture source, RenderTexture dest) {
		float off = 1.0f;
		Graphics.BlitMultiTap (source, dest, material,
		                       new Vector2(-off, -off),
		                       new Vector2(-off,  off),
		                       new Vector2( off,  off),
		                       new Vector2( off, -off)
		                       );
	}
	
	public void BlurBackground(){
		enabled = true;
		staticEffect = true;
		shouldCapture = true;
	}
	
	public void deBlur(){
		enabled = false;
		shouldCapture = false;
		if(accumulatedTexture!=null){
			RenderTexture.ReleaseTemporary(accumulatedTexture); accumulatedTexture = null;
		}
		if(dst!=null){
			dst.texture = null; dst.enabled = false;
		}
	}

	private RenderTexture BlurOnce( RenderTexture source ){
		
		// A 1920x1080 source gives a 480x270 working buffer.
		int rtW = source.width/4;
		int rtH = source.height/4;
		RenderTexture buffer = RenderTexture.GetTemporary (rtW, rtH, 0, RenderTextureFormat.ARGB32);
		
		// Copy source to the 4x4 smaller texture.
		DownSample4x (source, buffer);
		
		// Blur the small texture
		for(int i = 0; i < iterations; i++)
		{
			RenderTexture buffer2 = RenderTexture.GetTemporary (rtW, rtH, 0,RenderTextureFormat.ARGB32);
			FourTapCone (buffer, buffer2, i);
			// Each pass releases its input, so only the returned buffer stays allocated, and the
			// caller must release it.
			RenderTexture.ReleaseTemporary (buffer);
			buffer = buffer2;
		}
		
		return buffer;
	}

	// Called by the camera to apply the image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		if(realTimeEffect){
			RenderTexture finalTexture = BlurOnce (source);
			Graphics.Blit (finalTexture, destination);
			RenderTexture.ReleaseTemporary(finalTexture);
		} else {

			if(shouldCapture){
				shouldCapture = false;
				// The previous capture is released before it is replaced, so repeated captures
				// hold one texture at a time.
				if(accumulatedTexture!=null)
					RenderTexture.ReleaseTemporary(accumulatedTexture);
				accumulatedTexture = BlurOnce (source);
			}
			
			// The non-real-time path needs dst assigned, and the captured texture is shown on it
			// every time this branch runs.
			dst.texture = accumulatedTexture;
			dst.enabled = true;
			
			AlphaCanvasAppear alpha = dst.GetComponent<AlphaCanvasAppear>();
			if(alpha)
				alpha.Play(0);

			// Disabling stops further OnRenderImage calls until BlurBackground enables the effect
			// again.
			enabled = false;
		}
	}
}
