/*
 * Exercises the game's small UI, scene, shader, pool, maths and input behaviours one at a time in
 * the host, advancing time with Host.Frame and Host.Run and reading results from transforms,
 * colours, shader globals, gizmo calls and touch state. The helpers at the top make inactive
 * objects so fields can be set before start-up, compare floats and vectors within a tolerance, and
 * call non-public methods by reflection. Most tests end by asserting that the host recorded no
 * exceptions.
 */
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WellalorBOSS.UI;
using TMPro.Examples;
using Xunit;

public class VisualTests : HostTest
{
	/// <summary>
	/// Inactive from creation, so a behaviour added to it starts only on activation and its fields
	/// can be set first.
	/// </summary>
	static GameObject Off(string n) { var g = new GameObject(n); g.SetActive(false); return g; }
	static void Near(float e, float a, int p = 3) => Assert.Equal(e, a, p);
	/// <summary>
	/// Vectors count as equal when their difference is under 0.001 long; the message shows both.
	/// </summary>
	static void V(Vector3 e, Vector3 a) => Assert.True((e - a).magnitude < 1e-3f, e + " vs " + a);
	static Vector3 P(float x, float y, float z) => new Vector3(x, y, z);
	/// <summary>
	/// Invokes a non-public instance method by name, such as BlurEffect's OnRenderImage.
	/// </summary>
	static object Call(object o, string m, params object[] a) => o.GetType().GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, a);

	[Fact]
	public void ShowableSlidesOnItsTimeAndNewMoveCancelsOld()
	{
		// The hidden position is the hide object's x=100; the shown position is the origin.
		var hide = new GameObject("hide").transform; hide.localPosition = P(100, 5, 0);
		var go = Off("panel"); var s = go.AddComponent<Showable>(); var t = go.transform;
		s.showGO = new GameObject("show"); s.hideGO = hide.gameObject; s.disableOnHide = true; s.realTime = true; s.hideDelay = 0.1f;
		go.SetActive(true);
		// Time scale 0 with realTime set: the slide must still progress.
		Time.timeScale = 0;
		s.Switch();
		Host.Run(0.25f);
		// Mid-slide, x lies strictly between the shown and hidden positions.
		Assert.InRange(t.localPosition.x, 1, 99);
		// SetState(true) starts a new move that takes over from the switch and ends at the origin
		// with the object active.
		s.SetState(true);
		Host.Run(0.5f);
		V(Vector3.zero, t.localPosition); Assert.True(go.activeSelf);
		s.Switch(); Host.Run(0.45f);
		// Switching back waits hideDelay 0.1 s, slides out, and disableOnHide turns the object
		// off.
		V(hide.localPosition, t.localPosition); Assert.False(go.activeSelf);
		s.Show(); Assert.True(go.activeSelf);
		s.HideImmediate(); Assert.False(go.activeSelf);
		// In vertical mode only y moves; x stays at 3.
		s.horizontal = false; t.localPosition = P(3, 5, 0);
		s.Show(0.2f, Ease.Linear); Host.Run(0.3f);
		// Under time scale 0 this show has not moved y yet; it reaches 0 once time runs at scale
		// 1.
		Assert.Equal(5, t.localPosition.y);
		Time.timeScale = 1; Host.Run(0.3f);
		V(P(3, 0, 0), t.localPosition);
		// A Showable that starts not shown, with disableOnHide, turns its object off in its first
		// frame.
		var p = Off("closed").AddComponent<Showable>(); p.disableOnHide = true; p.showed = false; p.gameObject.SetActive(true);
		Host.Frame();
		Assert.False(p.gameObject.activeSelf); Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TweenedEffectsMoveFadeFillShowAndDestroy()
	{
		var mg = Off("move"); mg.transform.localPosition = P(0, 5, 0); var img = mg.AddComponent<Image>();
		// Moves from (0,5,0) to (10,5,0) over 1 s on start, so at 0.5 s it is at (5,5,0); the
		// image and mask are enabled while it moves.
		var m = mg.AddComponent<MoveToTween>(); m.playOnStart = true; m.to = P(10, 5, 0); m.time = 1; m.maskToEnable = mg.AddComponent<Mask>(); img.enabled = false;
		mg.SetActive(true);
		Host.Run(0.5f);
		V(P(5, 5, 0), mg.transform.localPosition); Assert.True(img.enabled && m.maskToEnable.enabled);
		// After playOnce it is at (5,5,0) again half a second later, and back at the start with
		// image and mask off just over a second later.
		m.playOnce(); Host.Run(0.5f);
		V(P(5, 5, 0), mg.transform.localPosition);
		Host.Run(0.55f);
		V(P(0, 5, 0), mg.transform.localPosition); Assert.False(img.enabled || m.maskToEnable.enabled);

		// The pulse starts at alpha 0, is full red at 0.25 s and back to 0 by 0.85 s.
		var pg = Off("pulse"); var pu = pg.AddComponent<UISprite_AlphaPulse>(); pu.img = pg.AddComponent<Image>(); pu.img.color = Color.red;
		pg.SetActive(true);
		Assert.Equal(0, pu.img.color.a);
		Host.Run(0.25f); Assert.Equal(new Color(1, 0, 0, 1), pu.img.color);
		Host.Run(0.6f); Assert.Equal(0, pu.img.color.a);

		// 40 degrees a second about z for 2.25 s gives the 90 checked below; the fill is half at
		// 0.75 s going clockwise and half again at 2.25 s going the other way.
		var li = Make<Image>("loader"); var l = li.gameObject.AddComponent<LoaderUI>(); l.rotationAxis = P(0, 0, 40);
		Host.Run(0.75f); Near(0.5f, li.fillAmount); Assert.True(li.fillClockwise);
		Host.Run(1.5f); Near(0.5f, li.fillAmount, 1); Assert.False(li.fillClockwise);
		Near(90, li.transform.eulerAngles.z, 1);

		// Both delays are 0.5 s: at 0.4 s nothing has happened, at 0.6 s the object is shown and
		// the DestroyMe object compares equal to null.
		var shown = Off("shown"); var sa = Off("sa").AddComponent<SetActiveObject>(); sa.toShow = shown; sa.delay = 0.5f;
		sa.gameObject.SetActive(true);
		var d = Make<DestroyMe>(); d.time = 0.5f;
		Host.Run(0.4f); Assert.False(shown.activeSelf); Assert.True(d);
		Host.Run(0.2f); Assert.True(shown.activeSelf); Assert.True(d == null);

		var fe = Make<FuelPickElement>(); var full = fe.imgFull = Make<Image>("full"); var cg = full.gameObject.AddComponent<CanvasGroup>();
		fe.imgEmpty = Make<Image>("empty"); fe.full = Color.green; fe.overfull = Color.red;
		fe.appearScale = full.gameObject.AddComponent<ScaleImageAppear>(); fe.appearAlpha = full.gameObject.AddComponent<AlphaCanvasAppear>();
		// State 5 is over full (red, full image on), -1 is empty (empty image on, alpha 0), and 1
		// is full (green, alpha 1).
		fe.SetState(5); Assert.Equal(Color.red, full.color); Assert.True(full.enabled && !fe.imgEmpty.enabled);
		fe.SetState(-1); Assert.True(!full.enabled && fe.imgEmpty.enabled && cg.alpha == 0);
		fe.SetState(1); Assert.Equal(Color.green, full.color); Assert.Equal(1, cg.alpha);
		// Under time scale 0 the appear and disappear tweens still finish within 0.55 s and 0.35
		// s.
		Time.timeScale = 0;
		fe.AppearPick(0.2f); Assert.Equal(Vector3.zero, full.transform.localScale); Assert.True(full.enabled && !fe.imgEmpty.enabled);
		Host.Run(0.35f); Assert.InRange(cg.alpha, 0.1f, 0.9f);
		Host.Run(0.2f); Assert.Equal(Vector3.one, full.transform.localScale); Assert.Equal(1, cg.alpha);
		fe.DisappearPick(); Host.Run(0.35f);
		Assert.Equal(Vector3.zero, full.transform.localScale); Assert.Equal(0, cg.alpha); Assert.True(fe.imgEmpty.enabled);

		var sl = Make<Image>("slider").gameObject.AddComponent<UISwitchableSlider>();
		Host.Frame();
		// Without an image set, HandleZero hides the slider's own object at 0 and shows it again
		// above 0.
		sl.value = 0; sl.HandleZero(); Assert.False(sl.gameObject.activeSelf);
		sl.value = 0.5f; sl.HandleZero(); Assert.True(sl.gameObject.activeSelf);
		sl = Make<Image>("slider").gameObject.AddComponent<UISwitchableSlider>();
		var fill = sl.image = Make<Image>("fill", sl.transform);
		Host.Frame();	// the image set in the inspector stays
		// With an image set, zero hides only the fill image.
		sl.value = 0; sl.HandleZero(); Assert.True(!fill.gameObject.activeSelf && sl.gameObject.activeSelf);

		var bo = Off("booster").AddComponent<SelectBooster>(); var bi = bo.gameObject.AddComponent<Image>();
		typeof(SelectBooster).GetField("me", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bo, bi);
		bo.canShowFreeVideo = true; SelectBooster clicked = null; bo.OnClicked += b => clicked = b;
		bo.gameObject.SetActive(true);
		// Before any click the booster's image alpha changes over time: 0.65 at 0.2 s, 0.3 at 0.5
		// s.
		Host.Run(0.2f); Near(0.65f, bi.color.a, 2);
		Host.Run(0.3f); Near(0.3f, bi.color.a);
		// With canShowFreeVideo the first click selects it (alpha 1) without raising OnClicked;
		// the second click raises OnClicked with the booster.
		bo.OnClick(); Host.Run(0.5f);
		Near(1, bi.color.a); Assert.True(bo.State); Assert.Null(clicked);
		bo.OnClick(); Assert.Same(bo, clicked);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SceneBehavioursTurnMoveAndScaleTheirObjects()
	{
		// Camera at x=10, turned 30 degrees, aspect 2, for the billboards and camRatioSize.
		var cam = Make<Camera>("cam"); cam.transform.position = P(10, 0, 0); cam.transform.rotation = Quaternion.Euler(0, 30, 0); cam.aspect = 2;
		// A lookAt billboard at the origin must face the camera at x=10, yaw 90, and keep its own
		// x tilt of 10.
		var bb = Make<Billboard>(); bb.lookAt = true; bb.transform.eulerAngles = P(10, 0, 0);
		// Without lookAt a billboard copies the camera's forward.
		var flat = Make<Billboard>("flat");
		var r = Make<rotate>(); r.axis = P(0, 90, 0);
		var rs = Make<RotateSimple>(); rs.axis = P(0, 0, 45);
		var st = Make<RotateSteps>(); st.axis = Vector3.up;
		var car = new GameObject("car").transform; car.position = P(5, 1.5f, 0); car.rotation = Quaternion.Euler(0, 90, 0);
		// The shadow under a car 1.5 high must drop to y=0.1 and lie flat, its up along the car's
		// heading, +x at yaw 90.
		var sh = Make<ShadowBob>("shadow", car); var shr = sh.gameObject.AddComponent<MeshRenderer>(); sh.transform.localPosition = Vector3.zero;
		var cr = Off("bg").AddComponent<camRatioSize>(); cr._camera = cam; cr.gameObject.SetActive(true);
		var follow = Make<CamSmoothFollow>(); follow.myLastPos = P(0, 2, -6);
		var an = Off("shake").AddComponent<setAnimationOffset>(); an.gameObject.AddComponent<Animation>(); an.subject = follow; an.animationName = "shake"; an.speed = 2; an.amplitude = 0.5f;
		an.gameObject.SetActive(true);
		var roll = Make<RollStabilizer>(); roll.gameObject.AddComponent<Rigidbody>(); roll.transform.rotation = Quaternion.Euler(0, 0, 30);
		Host.Frame();
		Near(90, bb.transform.eulerAngles.y); Near(10, bb.transform.eulerAngles.x);
		V(cam.transform.forward, flat.transform.forward);
		V(P(5, 0.1f, 0), sh.transform.position); V(-Vector3.up, sh.transform.forward); V(Vector3.right, sh.transform.up);
		// At car height 1.5 the shadow alpha is 0.5; at height 0.05 it is 1.
		Near(0.5f, shr.material.color.a);
		// With aspect 2 the background scales x to 2.01 and keeps y at 1.
		Near(2.01f, cr.transform.localScale.x); Assert.Equal(1, cr.transform.localScale.y);
		Assert.Same(an, setAnimationOffset.instance); Assert.Equal(2, an.animation["shake"].speed);
		// RollStabilizer meets the 30 degree roll with negative z spin and no x spin.
		Assert.True(roll.rigidbody.angularVelocity.z < 0 && roll.rigidbody.angularVelocity.x == 0);
		an.transform.localPosition = P(0, 1, 0); car.position = P(0, 0.05f, 3);
		// One second less one frame: rotate at 90 degrees a second reaches 90, RotateSimple at 45
		// reaches 45, and RotateSteps about up also ends at 90.
		Host.Run(1 - 1 / 60f);
		V(P(0, 2.5f, -6), follow.transform.localPosition);
		V(P(0, 0.1f, 3), sh.transform.position); Near(1, shr.material.color.a);
		Near(90, r.transform.eulerAngles.y, 2); Near(45, rs.transform.eulerAngles.z, 2); Near(90, st.transform.eulerAngles.y, 2);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SceneBehavioursSetShaderTargetsFlaresAndPools()
	{
		Make<Camera>("main").gameObject.tag = "MainCamera";
		// The globals are set from these fields: x 500 gives 0.5, y -200 gives -0.2, offset 2000
		// gives 1000, bias 0.3 stays 0.3.
		var bend = Off("bend").AddComponent<ShaderBend>(); bend.x = 500; bend.y = -200; bend.offset = 2000; bend.bias = 0.3f; bend.gameObject.SetActive(true);
		var mir = Off("mirror").AddComponent<setRenterTextureMipmaps>(); mir.cam = Make<Camera>("mcam"); mir.mat = new Material(Shader.Find("Mirror")); mir.gameObject.SetActive(true);
		var sp = Make<BezierSplineComponent>(); sp.points.AddRange(new[] { Vector3.zero, Vector3.forward, Vector3.forward * 2, Vector3.forward * 3 });
		var tgt = new GameObject("sun").transform;
		var cs = Off("flare").AddComponent<cubeSplineSetter>(); cs.flare = Make<LensFlare>(); cs.targetObj = tgt; cs.splineComponent = sp; cs.fadeStart = 0.6f; cs.fadeEnd = 0.4f;
		cs.gameObject.SetActive(true);
		// Turns the sun so its forward has x component d, with z negative when front is true and
		// positive otherwise, then runs a frame.
		void Dot(float d, bool front) { float a = (float)System.Math.Asin(d) * Mathf.Rad2Deg; tgt.rotation = Quaternion.Euler(0, front ? 180 - a : a, 0); Host.Frame(); }
		var fv = Make<frustumVisible>(); fv.gameObject.AddComponent<MeshRenderer>(); fv.transform.position = P(0, 0, 10);
		var ps = Host.Prefab("spark").AddComponent<ParticleSystem>();
		var pool = Off("vfx").AddComponent<LBVfxSpawnPool>(); pool.items = new[] { new LBVfxSpawnPool.Item { prefab = ps, maxCount = 2 } }; pool.gameObject.SetActive(true);
		Dot(0.35f, true);
		Near(0.5f, Shader.GetGlobalFloat("LB_XBend")); Near(-0.2f, Shader.GetGlobalFloat("LB_YBend")); Near(1000, Shader.GetGlobalFloat("LB_Offset")); Near(0.3f, Shader.GetGlobalFloat("LB_Bias"));
		// IncX(5) moves x from -20 to -25 and the global to -0.025.
		bend.x = -20; Near(-25, bend.IncX(5)); Near(-0.025f, Shader.GetGlobalFloat("LB_XBend"));
		var rt = mir.m_ReflectionTexture;
		// One 256×256 texture with depth 16 and mipmaps is both the mirror camera's target and the
		// material's main texture.
		Assert.Same(rt, mir.cam.targetTexture); Assert.Same(rt, mir.mat.mainTexture); Assert.True(rt.width == 256 && rt.height == 256 && rt.depth == 16 && rt.useMipMap);
		Near(0.5f, cs.flare.brightness); Near(2.625f + 3 / 32f, cs.flare.transform.position.z, 2);
		Dot(0.65f, true); Near(0.6f, cs.flare.brightness); Near(0.375f + 3 / 32f, cs.flare.transform.position.z, 2);
		// With the sun turned the other way the flare goes dark.
		Dot(0.65f, false); Assert.Equal(0, cs.flare.brightness);
		Assert.True(fv.isVisible); fv.transform.position = P(0, 0, -10); Host.Frame(); Assert.False(fv.isVisible);
		// The pool creates its instances up front: maxCount 2 gives two children.
		Assert.Same(pool, LBVfxSpawnPool.instance); Assert.Equal(2, pool.transform.Cast<Transform>().Count());
		var a = pool.Spawn(0, Vector3.one, Quaternion.identity); var b = pool.Spawn(0, Vector3.up, Quaternion.identity);
		Assert.True(a.isPlaying && a.gameObject.activeSelf && b.gameObject.activeSelf && a != b); V(Vector3.one, a.transform.position);
		// A third spawn while both are out returns null; after Despawn the same instance comes
		// back.
		Assert.Null(pool.Spawn(0, Vector3.zero, Quaternion.identity));
		pool.Despawn(a); Assert.False(a.gameObject.activeSelf); Assert.Same(a, pool.Spawn(0, Vector3.zero, Quaternion.identity));
		// Destroying the pool clears its static instance.
		Object.Destroy(pool.gameObject); Host.Frame(); Assert.Null(LBVfxSpawnPool.instance);

		var raw = Make<RawImage>("blurred"); var cg = raw.gameObject.AddComponent<CanvasGroup>(); raw.gameObject.AddComponent<AlphaCanvasAppear>(); raw.enabled = false;
		var blur = Off("blurCam").AddComponent<BlurEffect>(); blur.blurShader = Shader.Find("Hidden/Blur"); blur.dst = raw; blur.gameObject.SetActive(true);
		Host.Frame(); Assert.True(blur.enabled);
		var src = new RenderTexture(1920, 1080, 24); var screen = new RenderTexture(1920, 1080, 24);
		// BlurBackground arms one capture; the next OnRenderImage blits a quarter-size temporary,
		// 1920/4 × 1080/4 = 480×270, into the raw image and turns the effect off.
		blur.BlurBackground(); Call(blur, "OnRenderImage", src, screen);
		var tex = (RenderTexture)raw.texture;
		Assert.True(raw.enabled && !blur.enabled && tex.width == 480 && tex.height == 270); Assert.Equal(new[] { tex }, RenderTexture.Temporaries);
		Assert.Equal(new Vector2(1.7f, 1.7f), Graphics.LastBlit.offsets[2]); Assert.Same(tex, Graphics.LastBlit.dest);
		Host.Run(0.4f); Assert.Equal(1, cg.alpha);
		// deBlur releases the temporary and clears and disables the image.
		blur.deBlur(); Assert.Empty(RenderTexture.Temporaries); Assert.True(raw.texture == null && !raw.enabled);
		// In real-time mode the blit goes to the screen target, no temporary is kept, and the
		// effect stays on.
		blur.realTimeEffect = true; blur.enabled = true; Call(blur, "OnRenderImage", src, screen);
		Assert.Same(screen, Graphics.LastBlit.dest); Assert.Empty(RenderTexture.Temporaries); Assert.True(blur.enabled);

		var mob = Off("mob").AddComponent<MobCar>(); var joint = mob.gameObject.AddComponent<HingeJoint>(); mob.gameObject.AddComponent<CarCollideJoint>();
		var vis = Make<mobCarVisuals>("visuals", mob.transform); vis.lightBeam = new GameObject("beam"); vis.backFlares = new[] { new GameObject("tail") };
		mob.target = new GameObject("target").transform; var target = mob.target.gameObject;
		// Night-dry visuals turn the tail light on.
		mob.gameObject.SetActive(true); mob.setupVisuals(GamePlayManager.EnvironmentSitation.NIGHT_DRY, false);
		Assert.True(vis.backFlares[0].activeSelf);
		// One frame after Detach the joint and target are destroyed, the mob is dead and its
		// lights are off.
		mob.GetComponent<CarCollideJoint>().Detach(); Host.Frame();
		Assert.True(joint == null && target == null && mob.target == null && !mob.isAlive); Assert.Equal(0, joint.breakForce);
		Assert.False(vis.lightBeam.activeSelf || vis.backFlares[0].activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// One touch at height 400 with a tap count of 1; phase 0 is Began.
	/// </summary>
	static void Touch(float x, TouchPhase ph = 0) => Input.SetTouches(new Touch { position = new Vector2(x, 400), tapCount = 1, phase = ph });

	[Fact]
	public void MathBoundsGizmosAndTouchGiveWhatTheirCodeSays()
	{
		// RoundBy2 drops the third decimal: 1.239 gives 1.23 and -1.239 gives -1.23.
		Near(1.23f, MathX.RoundBy2(1.239f)); V(P(-1.23f, 0.5f, 2), MathX.RoundBy2(P(-1.239f, 0.5f, 2.001f)));
		// GetPerc divides, and gives 0 for a zero denominator.
		Near(0.25f, MathX.GetPerc(1, 4)); Assert.Equal(0, MathX.GetPerc(3f, 0f));
		Assert.Equal(1, MathX.GetPercentFrom(0.1f, 15)); Assert.Equal(20, MathX.GetPercentFrom(25, 80)); Near(1.5f, MathX.GetPercentFrom(0.5f, 3f));
		// Radius 2; the last argument of 90 moves the point from (2,0) to (0,-2).
		V(new Vector2(2, 0), MathX.ArrangeByCircle(1, 4, 360, 2)); V(new Vector2(0, -2), MathX.ArrangeByCircle(1, 4, 360, 2, 90));
		// On cells of 4, 5 becomes 8 and 1 becomes 4.
		Assert.Equal(new Vector2(8, 4), MathX.ByGrid(new Vector2(5, 1), new Vector2(4, 4)));
		// A 3×3 grid makes 24 indices, and each quad's two triangles use their own block of four
		// vertices: 0,1,2 and 1,3,2, then 4 to 7.
		MathX.GenerateTriangles(3, 3, out var tri); Assert.Equal(24, tri.Length); Assert.Equal(new[] { 0, 1, 2, 1, 3, 2, 4, 5, 6, 5, 7, 6 }, tri.Take(12));
		// A width of 1 gives no triangles.
		MathX.GenerateTriangles(1, 3, out tri); Assert.Empty(tri);

		var c1 = Make<ME.MECollider>(); var c2 = Make<ME.MECollider>(); c2.transform.position = P(0.8f, 0, 0);
		var bt = Make<BoundsTest>(); bt.col1 = c1; bt.col2 = c2;
		Host.Send(bt.gameObject, "OnDrawGizmos");
		// Unit colliders 0.8 apart overlap and draw one sphere of radius 1 at the midpoint x=0.4;
		// 2 apart they draw nothing more.
		var hit = Gizmos.Calls.Single(); Assert.Equal("Sphere", hit.kind); V(P(0.4f, 0, 0), hit.a); Assert.Equal(1, hit.radius);
		c2.transform.position = P(2, 0, 0); Host.Send(bt.gameObject, "OnDrawGizmos"); Assert.Single(Gizmos.Calls);
		var rot = Quaternion.Euler(0, 45, 0);
		// DrawCube with a rotation draws under a TRS matrix and leaves Gizmos.matrix at identity
		// afterwards.
		GizmosExt.DrawCube(Vector3.one, P(1, 2, 3), rot, true);
		var cube = Gizmos.Calls.Last(); Assert.Equal("WireCube", cube.kind); V(P(1, 2, 3), cube.b);
		Assert.Equal(Matrix4x4.TRS(Vector3.one, rot, Vector3.one), cube.matrix);
		Assert.Equal(Matrix4x4.identity, Gizmos.matrix);

		Host.Frame(); Touch(300);
		// A touch just begun is down but is not a tap yet.
		Assert.True(TouchInput.isTouchDown()); Assert.False(TouchInput.isTap());
		Touch(300, TouchPhase.Moved); Assert.True(TouchInput.isTouchDown()); Assert.False(TouchInput.isTouchUp());
		Host.Frame(); Touch(310, TouchPhase.Ended);
		Assert.False(TouchInput.isTouchDown()); Assert.True(TouchInput.isTouchUp());
		Host.Frame(); Input.SetTouches();
		// After the touch ends and none are left, isTap is true for that frame even when asked
		// twice, and false a frame later.
		Assert.True(TouchInput.isTap()); Assert.True(TouchInput.isTap());
		Host.Frame(); Assert.False(TouchInput.isTap());
	}

	[Fact]
	public void BoundsContainmentAndIsBackRules()
	{
		// A 2×2×4 box yawed 90 degrees, so it reaches 2 along x and 1 along z.
		var b = new MathX.Bounds(Vector3.zero, P(2, 2, 4), P(0, 90, 0));
		Assert.True(b.Contains(P(1.9f, 0.9f, -0.9f))); Assert.False(b.Contains(P(2.01f, 0, 0))); Assert.False(b.Contains(P(0, 0, 1.5f)));
		// Turning it by -90 puts the long axis back on z.
		b.Rotate(P(0, -90, 0)); Assert.True(b.Contains(P(0, 0, 1.5f))); Assert.False(b.Contains(P(1.5f, 0, 0)));
		b.Rotate(Quaternion.Euler(90, 0, 0)); Assert.True(b.Contains(P(0, 1.5f, 0)));
		b = new MathX.Bounds(Vector3.zero, P(2, 2, 4), Quaternion.identity);
		// The box gives 12 distinct points: index 0 is the corner (-1,-1,-2) and index 8 is
		// (1,0,2) at mid height.
		var pts = b.GetPoints(); Assert.Equal(12, pts.Distinct().Count()); V(P(-1, -1, -2), pts[0]); V(P(1, 0, 2), pts[8]);
		V(P(1, 0, -2), b.GetBackPointRight()); V(P(-1, 0, 2), b.GetForwardPointLeft());
		var inner = new MathX.Bounds(P(0, 0, 1.5f), Vector3.one, Quaternion.identity);
		Assert.True(b.Contains(inner)); Assert.True(inner.Contains(b, b));
		Assert.False(b.Contains(new MathX.Bounds(Vector3.zero, P(10, 0.5f, 0.5f), Quaternion.identity)));

		MathX.Bounds At(float x, float z) => new MathX.Bounds(P(x, 0, z), P(2, 1, 2), Quaternion.identity);
		// With boxes at (1,2) and (-3,2) IsBack reports the right side and point (0,0,3); moving
		// the second to z=4 reports left and (0,0,4).
		Assert.True(b.IsBack(At(1, 2), At(-3, 2), out bool right, out Vector3 p)); Assert.True(right); V(P(0, 0, 3), p);
		Assert.True(b.IsBack(At(1, 2), At(-3, 4), out right, out p)); Assert.False(right); V(P(0, 0, 4), p);
		// Two boxes on the same side, or the same box twice, are not a back case.
		Assert.False(b.IsBack(At(-3, 2), At(-5, 2)));
		Assert.False(b.IsBack(At(3, 2), At(1, 2)));
		Assert.False(b.IsBack(At(1, 2), At(1, 2)));
	}

	[Fact]
	public void TouchTapWindowDistanceAndGuiArea()
	{
		// Touches down at x, holds at endX for hold seconds, releases, returns isTap for the
		// release frame, then runs 0.3 s so the next tap starts clear.
		bool Tap(float x, float hold, float endX)
		{
			Host.Frame(); Touch(x); TouchInput.isTap();
			for (float t = 0; t < hold; t += 1 / 60f) { Host.Frame(); Touch(endX, TouchPhase.Moved); TouchInput.isTap(); }
			Host.Frame(); Input.SetTouches(); var r = TouchInput.isTap();
			Host.Run(0.3f); TouchInput.isTap();
			return r;
		}
		// A 0.1 s press moved by 40 is a tap; held 0.25 s it is too long, and a move of 60 in 0.05
		// s is too far.
		Assert.True(Tap(300, 0.1f, 340));
		Assert.False(Tap(300, 0.25f, 300));
		Assert.False(Tap(300, 0.05f, 360));
		// A touch at x=1000 is not taken as a tap while one at x=900 is.
		Assert.False(Tap(1000, 0, 1000));
		Assert.True(Tap(900, 0, 900));
		Host.Frame(); Touch(300); TouchInput.isTap(); Host.Frame(); Input.SetTouches();
		// lockThisFrameTap stops a tap from counting on the frame it is called.
		TouchInput.lockThisFrameTap(); Assert.False(TouchInput.isTap());
	}

	[Fact]
	public void Benchmark03SpawnsYellowAtLabels()
	{
		// This one keeps its default spawn type and makes 3 TextMeshPro labels; the second uses
		// type 1 and makes 2 TextMesh labels with the given font.
		Make<Benchmark03>().NumberOfNPC = 3;
		var tm = Make<Benchmark03>(); tm.SpawnType = 1; tm.NumberOfNPC = 2; tm.TheFont = new Font();
		Host.Frame();
		var pro = Object.FindObjectsOfType<TMPro.TextMeshPro>(); var mesh = Object.FindObjectsOfType<TextMesh>();
		Assert.Equal(3, pro.Length); Assert.Equal(2, mesh.Length);
		Assert.All(pro, t => Assert.True(t.text == "@" && t.fontSize == 96 && t.color.Equals(new Color(1, 1, 0, 1)) && t.transform.position == Vector3.zero));
		Assert.All(mesh, t => Assert.True(t.text == "@" && t.fontSize == 96 && t.color.Equals(new Color(1, 1, 0, 1)) && t.font == tm.TheFont && t.anchor == TextAnchor.MiddleCenter));
		Assert.All(mesh, t => Assert.Same(tm.TheFont.material, t.GetComponent<Renderer>().sharedMaterial));
		Assert.Empty(Host.Exceptions);
	}
}
