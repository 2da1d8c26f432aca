/*
 * Builds the app's scene in code and drives it one frame at a time. Load sets the platform, lets
 * Engine.LoadScene run Build between the load-time methods, then runs one frame so Start has run.
 * Touch puts a single beginning finger on the screen for exactly one frame. Build makes the AR
 * camera and its scripts, a manager, two texture holders, the Kitchen-12 target with the lamp,
 * button, status, lyrics and menu objects, the Bedroom-7 target with its wireframe, and mask,
 * turn-off and word objects.
 */
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Vuforia;

/// <summary>
/// The scene the scripts expect, built in code. Colliders are 50 by 50 boxes 10 in front of
/// the camera, at their own screen points: lampshade (100, 100), lightButton (200, 100) and
/// Bedroom-7's wireframe (400, 100). The lampshade and the light button are on layer 8, the one
/// cameraScript's mask takes; the wireframe stays on layer 0.
/// </summary>
public static class Scene
{
	/// <summary>Starts the app: load-time methods around the build, then one frame, so every Start has run.</summary>
	public static void Load(RuntimePlatform platform = RuntimePlatform.Android)
	{
		// Set before LoadScene so that load-time methods, each Awake and each Start already see
		// the chosen platform.
		Application.platform = platform;
		Engine.LoadScene(Build);
		// A single 1/60 s frame runs Start on every enabled script of an active object, then
		// Update.
		Engine.Frame(1 / 60f);
	}

	/// <summary>A finger begins a touch at that screen point; one frame.</summary>
	public static void Touch(float x, float y)
	{
		// The camera's ray starts at the touch's x and y, so (100, 100) hits the lampshade box,
		// which spans 75 to 125 on both axes.
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
		Engine.Frame(1 / 60f);
		// Cleared after the frame so later frames, such as those of a wait command, do not see the
		// same touch again.
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Index 0 is the OFF material and index 1 the ON one; Pair("Lamp") gives LampOFF and LampON.
	/// </summary>
	private static Material[] Pair(string name) { return new[] { new Material(name + "OFF"), new Material(name + "ON") }; }

	private static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// With no materials given, params makes an empty array, so the holder objects get a renderer
	/// with no materials.
	/// </summary>
	private static void AddRenderer(GameObject go, params Material[] materials) { go.AddComponent<MeshRenderer>().materials = materials; }

	private static void Touchable(GameObject go, float x, float y)
	{
		// The camera sits at z 0, so the box, 1 deep, spans z 9.5 to 10.5 and lies 9.5 along the
		// ray.
		go.transform.position = new Vector3(x, y, 10);
		go.transform.localScale = new Vector3(50, 50, 1);
		go.AddComponent<Collider>();
	}

	public static void Build()
	{
		GameObject camera = Make("ARCamera");
		// The MainCamera tag is what lets Camera.main find this camera.
		camera.tag = "MainCamera";
		camera.AddComponent<ComponentFactoryStarterBehaviour>();
		camera.AddComponent<Camera>();
		camera.AddComponent<VideoBackgroundBehaviour>();
		// 1 << 8 is 256, the bit of layer 8.
		camera.AddComponent<cameraScript>().touchLM = 1 << 8;
		VuforiaScanner scanner = camera.AddComponent<VuforiaScanner>();
		scanner.theText = Make("ScanText").AddComponent<TextMesh>();
		scanner.comText = Make("ComText").AddComponent<TextMesh>();
		// s_TCP opens its connection in Start, so it connects during Load's first frame.
		camera.AddComponent<s_TCP>();

		GameObject manager = Make("Manager");
		manager.AddComponent<ManagerScript>().theText = manager.AddComponent<TextMesh>();
		Make("lampWall");
		Make("SmokeD");
		// Each holder gets an empty renderer and its own TextureChanger with a TexOff and a TexOn
		// material.
		foreach (string name in new[] { "pCylinder16", "SmokeLight" }) {
			GameObject holder = Make(name);
			AddRenderer(holder);
			holder.AddComponent<TextureChanger>().tures = new[] { new Material("TexOff"), new Material("TexOn") };
		}

		// Instance must already be set when Build reaches this point, or the Add calls below throw
		// a NullReferenceException.
		IBehaviourComponentFactory factory = BehaviourComponentFactory.Instance;
		GameObject kitchen = Make("Kitchen-12");
		// Each target's TrackableName equals its object name, so "track Kitchen-12 TRACKED"
		// reaches this target's behaviour through GameObject.Find.
		factory.AddImageTargetBehaviour(kitchen).TrackableName = kitchen.name;
		kitchen.AddComponent<DefaultTrackableEventHandler>();
		ImageTarget target = kitchen.AddComponent<ImageTarget>();
		// Fields set after AddComponent are set after that component's Awake but before its Start,
		// which runs in Load's frame.
		target.LightBtnMetrials = Pair("Btn");
		target.lampMetrials = Pair("Lamp");
		target.capsuleMaterils = Pair("Capsule");
		GameObject lampshade = Make("lampshade", kitchen);
		// The lampshade and lamp start with the OFF material, index 0 of the pair.
		AddRenderer(lampshade, target.lampMetrials[0]);
		Touchable(lampshade, 100, 100);
		lampshade.layer = 8;
		lampshade.AddComponent<LampShaderScript>();
		GameObject lightButton = Make("lightButton", kitchen);
		lightButton.tag = "Button";
		AddRenderer(lightButton, target.LightBtnMetrials[0]);
		Touchable(lightButton, 200, 100);
		lightButton.layer = 8;
		lightButton.AddComponent<LightBtnScript>().lampShadeGO = lampshade;
		GameObject lamp = Make("lamp", kitchen);
		AddRenderer(lamp, target.lampMetrials[0]);
		lampScript lampLight = lamp.AddComponent<lampScript>();
		lampLight.lampObj = lamp;
		// The lamp, the menu and the ImageTarget share the same three array objects, so replacing
		// an element through one of them shows in all.
		lampLight.lampMetrials = target.lampMetrials;
		GameObject status = Make("floodStatus", kitchen);
		status.AddComponent<floodDetectorScript>();
		Make("fd1Text", status).AddComponent<TextMesh>();
		Make("fd2Text", status).AddComponent<TextMesh>();
		GameObject lyrics = Make("lyrics", kitchen);
		lyrics.AddComponent<lyricScript>();
		Make("ly1Text", lyrics).AddComponent<TextMesh>();
		GameObject menu = Make("menu", kitchen);
		menu.AddComponent<Canvas>();
		lightBulbScript bulb = menu.AddComponent<lightBulbScript>();
		bulb.LightBtnMetrials = target.LightBtnMetrials;
		bulb.lampMetrials = target.lampMetrials;
		bulb.capsuleMaterils = target.capsuleMaterils;
		Make("onOffButton", menu).AddComponent<Image>();
		Make("bulbIcon", menu).AddComponent<Image>();
		GameObject menuButton = Make("menuButton", menu);
		menuButton.tag = "Button";
		// The menu button has a renderer but no collider, so no raycast can hit it.
		AddRenderer(menuButton, target.LightBtnMetrials[0]);

		GameObject bedroom = Make("Bedroom-7");
		factory.AddImageTargetBehaviour(bedroom).TrackableName = bedroom.name;
		bedroom.AddComponent<WireframeTrackableEventHandler>();
		GameObject wireframe = Make("wireframe", bedroom);
		AddRenderer(wireframe, new Material("Wire"));
		// The wireframe is left on layer 0, so it is hit only by a raycast whose mask includes bit
		// 0.
		Touchable(wireframe, 400, 100);
		wireframe.AddComponent<WireframeBehaviour>();

		GameObject mask = Make("mask");
		AddRenderer(mask, new Material("Wall"), new Material("Floor"));
		factory.AddMaskOutBehaviour(mask).maskMaterial = new Material("Mask");
		GameObject turnOff = Make("turnOff");
		AddRenderer(turnOff);
		turnOff.AddComponent<MeshFilter>();
		factory.AddTurnOffBehaviour(turnOff);
		GameObject word = Make("word");
		AddRenderer(word);
		// The word's Text child has only a transform.
		Make("Text", word);
		word.AddComponent<TurnOffWordBehaviour>();
	}
}
