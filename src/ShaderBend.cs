/*
 * Sends bend settings to global shader floats that every material can read, with bend values
 * divided by 1000 and the offset clamped to 0–1000. Start sends all four inspector values, and the
 * setters change single values afterwards.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShaderBend : MonoBehaviour {
	public float x;
	public float y;
	public float offset;
	public float bias;
	// Use this for initialization
	void Start () {
		UpdateAll();
	}

	public void SetOffset (float value) {
		Shader.SetGlobalFloat("LB_Offset", Mathf.Clamp(value,0 , 1000));
	}

	public void SetX (float value) {
		x = value;
		Shader.SetGlobalFloat("LB_XBend", value / 1000);
	}

	public float IncX(float delta) {
		// Grows the size of x while keeping its sign: x = -20 with delta 5 gives -25, sent as
		// -0.025. Mathf.Sign returns 1 for zero, so 0 becomes 5.
		x = Mathf.Sign(x) * (Mathf.Abs(x) + delta);
		Shader.SetGlobalFloat("LB_XBend", x / 1000);
		return x;
	}

	public void SetY (float value) {
		Shader.SetGlobalFloat("LB_YBend", value / 1000);
	}

	void UpdateAll() {
		Shader.SetGlobalFloat("LB_XBend", x / 1000);
		Shader.SetGlobalFloat("LB_YBend", y / 1000);
		Shader.SetGlobalFloat("LB_Offset", Mathf.Clamp(offset,0 , 1000));
		Shader.SetGlobalFloat("LB_Bias", bias);
	}
}
