/*
 * Drives the example's scene through a test engine and checks what it shows and logs. The
 * constructor loads a fresh scene for each test. Each test then changes tracking status, sends
 * messages, touches the screen or feeds camera frames. It checks renderers, materials, colours,
 * texts and the engine's log. Calls to the Android activity are read back as log lines that start
 * with "android: ". Camera frames are built by encoding text as a QR code with ZXing and repacking
 * its pixels as RGB.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;
using ZXing;
using ZXing.Common;
using Image = UnityEngine.UI.Image;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Tests through the example's scene as the start loads it.</summary>
public class SceneTests
{
	public SceneTests()
	{
		// Clears the camera frame before loading, so a frame set by an earlier test, such as the
		// QR test, is not scanned in the new scene.
		CameraDevice.Instance.SetFrame(null);
		Scene.Load();
	}

	/// <summary>
	/// Looks the object up by name and returns its component of type T; some tests expect null here
	/// when the object lacks that component.
	/// </summary>
	private static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>
	/// Tests compare material names such as "LampON" or "TexOff"; only the first material is
	/// checked.
	/// </summary>
	private static string Material(string name) { return Find<Renderer>(name).materials[0].name; }

	/// <summary>
	/// Returns the latest log line that starts with "android: ", or null if the activity was never
	/// called.
	/// </summary>
	private static string LastActivityCall() { return Engine.Log.LastOrDefault(line => line.StartsWith("android: ")); }

	/// <summary>
	/// Builds the exact log line expected for a call on the activity's static instance.
	/// </summary>
	private static string Activity(string call) { return "android: com.example.UnityPlayerNativeActivity.instance." + call; }

	/// <summary>An RGB888 camera frame holding a QR code of text, or a white one for null.</summary>
	private static Vuforia.Image CameraFrame(string text)
	{
		// 100 × 100 pixels × 3 bytes gives 30000 bytes, all 255, so a null text gives an all-white
		// frame with nothing to decode.
		byte[] rgb = Enumerable.Repeat((byte)255, 100 * 100 * 3).ToArray();
		if (text != null) {
			byte[] bgra = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 100, Height = 100 } }.Write(text).Pixels;
			// Index i/3 picks the pixel and i%3 the RGB channel, read in reverse from the 4-byte
			// pixel; alpha is dropped. For example i=0 reads bgra[2], i=1 reads bgra[1], i=2 reads
			// bgra[0], and i=3 reads bgra[6].
			for (int i = 0; i < rgb.Length; i++)
				rgb[i] = bgra[i / 3 * 4 + 2 - i % 3];
		}
		return new Vuforia.Image { PixelFormat = Vuforia.Image.PIXEL_FORMAT.RGB888, Pixels = rgb, BufferWidth = 100, BufferHeight = 100 };
	}

	[Fact]
	public void StartUpPicksThePlayerSetsTheFactoryAndInitialisesVuforia()
	{
		Assert.IsType<AndroidUnityPlayer>(VuforiaRuntime.Instance.Player);
		Assert.True(VuforiaRuntime.Instance.VuforiaInitialized);
		Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
		Assert.IsType<ImageTargetBehaviour>(Find<TrackableBehaviour>("Kitchen-12"));

		// The finally block restores the flag even if loading throws, because the configuration is
		// static and later loads would otherwise skip initialisation.
		VuforiaAbstractConfiguration.Instance.Vuforia.DelayedInitialization = true;
		try {
			Scene.Load(RuntimePlatform.LinuxPlayer);
		} finally {
			VuforiaAbstractConfiguration.Instance.Vuforia.DelayedInitialization = false;
		}
		Assert.False(VuforiaRuntime.Instance.VuforiaInitialized);
		Assert.IsType<NullUnityPlayer>(VuforiaRuntime.Instance.Player);
	}

	[Fact]
	public void KitchenTargetShowsItsContentAndTellsTheActivityOnlyWhenTracked()
	{
		TrackableBehaviour kitchen = Find<TrackableBehaviour>("Kitchen-12");
		// NOT_FOUND must hide all three: the lampshade renderer, the button's collider and the
		// menu canvas.
		kitchen.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
		Assert.False(Find<Renderer>("lampshade").enabled || Find<Collider>("lightButton").enabled || Find<Canvas>("menu").enabled);

		kitchen.SetStatus(TrackableBehaviour.Status.DETECTED);
		Assert.True(Find<Renderer>("lampshade").enabled && Find<Collider>("lightButton").enabled && Find<Canvas>("menu").enabled);
		// DETECTED shows the content but does not call the activity; only TRACKED sends
		// onTargetFound, with Kitchen and 12 taken from the object named Kitchen-12.
		Assert.Null(LastActivityCall());

		kitchen.SetStatus(TrackableBehaviour.Status.TRACKED);
		Assert.Equal(Activity("onTargetFound(Kitchen, 12)"), LastActivityCall());
	}

	[Fact]
	public void WireframeTargetFollowsTracking()
	{
		TrackableBehaviour bedroom = Find<TrackableBehaviour>("Bedroom-7");
		bedroom.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
		Assert.False(Find<WireframeBehaviour>("wireframe").enabled || Find<Renderer>("wireframe").enabled || Find<Collider>("wireframe").enabled);

		bedroom.SetStatus(TrackableBehaviour.Status.TRACKED);
		// The content stays visible when tracking goes from TRACKED on to EXTENDED_TRACKED.
		bedroom.SetStatus(TrackableBehaviour.Status.EXTENDED_TRACKED);
		Assert.True(Find<WireframeBehaviour>("wireframe").enabled && Find<Renderer>("wireframe").enabled && Find<Collider>("wireframe").enabled);
	}

	[Fact]
	public void LightSwitchSendsTheOppositeOfTheLampshadeByTouchOrFromTheActivity()
	{
		GameObject kitchen = GameObject.Find("Kitchen-12");
		// With the lamp reported off, both a touch on the button at (200, 100) and
		// onOffButtonAction send "on", the opposite state; the reverse holds below.
		kitchen.SendMessage("turnLampLight", "false");
		Scene.Touch(200, 100);
		Assert.Equal(Activity("sendMessageToMQTT(Kitchen, 12, switch, on)"), LastActivityCall());
		kitchen.SendMessage("onOffButtonAction");
		Assert.Equal(Activity("sendMessageToMQTT(Kitchen, 12, switch, on)"), LastActivityCall());

		kitchen.SendMessage("turnLampLight", "true");
		Scene.Touch(200, 100);
		Assert.Equal(Activity("sendMessageToMQTT(Kitchen, 12, switch, off)"), LastActivityCall());
		kitchen.SendMessage("onOffButtonAction");
		Assert.Equal(Activity("sendMessageToMQTT(Kitchen, 12, switch, off)"), LastActivityCall());

		// Touches at (5, 5) and (400, 100) and a Moved touch over the button must log nothing at
		// all.
		Engine.Log.Clear();
		Scene.Touch(5, 5);
		Scene.Touch(400, 100);
		Input.touches = new[] { new Touch { position = new Vector2(200, 100), phase = TouchPhase.Moved } };
		Engine.Frame(1 / 60f);
		Assert.Empty(Engine.Log);

		// A touch at (100, 100) hits some object and logs that it was touched, but sends nothing
		// to the activity.
		Scene.Touch(100, 100);
		Assert.Contains("object has been touched", Engine.Log);
		Assert.Null(LastActivityCall());
	}

	[Fact]
	public void LightBulbMenuSwitchesByItsButtonColour()
	{
		GameObject menu = GameObject.Find("menu");
		Assert.Equal(new Color32(26, 18, 18, 100), Find<Image>("bulbIcon").color);
		Assert.Equal(Color.red, Find<Image>("onOffButton").color);
		// The button's colour decides the command: red sends "on" and green sends "off".
		menu.SendMessage("onOffButtonAction");
		Assert.Equal(Activity("sendMessageToMQTT(Kitchen, 12, switch, on)"), LastActivityCall());

		menu.SendMessage("enableDisableMenu", "true");
		Assert.Equal(Color.green, Find<Image>("onOffButton").color);
		menu.SendMessage("onOffButtonAction");
		Assert.Equal(Activity("sendMessageToMQTT(Kitchen, 12, switch, off)"), LastActivityCall());

		// onOffIndicator "false" turns the button red again.
		menu.SendMessage("onOffIndicator", "false");
		Assert.Equal(Color.red, Find<Image>("onOffButton").color);

		menu.SendMessage("turnAllLights", "true");
		Assert.Equal("BtnON", Material("menuButton"));
	}

	[Fact]
	public void LampMaterialsFollowTheActivity()
	{
		// The lampshade starts with the LampON material as the scene loads.
		Assert.Equal("LampON", Material("lampshade"));

		GameObject kitchen = GameObject.Find("Kitchen-12");
		kitchen.SendMessage("turnAllLights", "true");
		Assert.Equal("BtnON", Material("lightButton"));
		kitchen.SendMessage("turnAllLights", "false");
		Assert.Equal("BtnOFF", Material("lightButton"));

		GameObject.Find("lamp").SendMessage("turnLight", "true");
		Assert.Equal("LampON", Material("lamp"));
		GameObject.Find("lamp").SendMessage("turnLight", "false");
		Assert.Equal("LampOFF", Material("lamp"));
	}

	[Fact]
	public void DeviceStatusIsWrittenIntoTheNamedTexts()
	{
		// Entries are separated by '#'. Each gives a name after "n:" and a value after "v:", and a
		// space after the comma is allowed. The value goes into the object named name + "Text", so
		// fd1 gives fd1Text = "fd1: wet".
		GameObject.Find("floodStatus").SendMessage("updateDeviceStatus", "n:fd1, v:wet#n:fd2,v:dry");
		Assert.Equal("fd1: wet", Find<TextMesh>("fd1Text").text);
		Assert.Equal("fd2: dry", Find<TextMesh>("fd2Text").text);

		GameObject.Find("lyrics").SendMessage("updateDeviceStatus", "n:ly1,v:Yesterday");
		Assert.Equal("ly1: Yesterday", Find<TextMesh>("ly1Text").text);
	}

	[Fact]
	public void QrCodeOfAnObjectShowsItAndSwitchesItsDeviceOn()
	{
		Find<ManagerScript>("Manager").SetObjectVisibilty("lampWall", "false");
		CameraDevice.Instance.SetFrame(CameraFrame(null));
		// Four seconds of a blank frame must leave ScanText unset.
		Engine.Run(4);
		Assert.Null(Find<TextMesh>("ScanText").text);

		Engine.Log.Clear();
		// A QR code naming an object the scene lacks logs an error.
		CameraDevice.Instance.SetFrame(CameraFrame("http://nothing"));
		Engine.Run(2.5f);
		Assert.Contains(Engine.Log, line => line.StartsWith("error: "));

		CameraDevice.Instance.SetFrame(CameraFrame("http://lampWall"));
		Engine.Run(2.5f);
		Assert.Equal("Visibility called with lampWall and 1", Find<TextMesh>("ScanText").text);
		Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("lampWall").transform.localScale);
		Assert.Equal("TexOn", Material("pCylinder16"));
	}

	[Fact]
	public void ManagerSetsVisibilityAndDeviceStates()
	{
		GameObject manager = GameObject.Find("Manager");
		manager.SendMessage("SetObjectVisibiltyNew", "lampWall/true");
		Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("lampWall").transform.localScale);
		// Without "/true" the object is hidden at scale 0, and the call is written into the
		// Manager's text with 0.
		manager.SendMessage("SetObjectVisibiltyNew", "lampWall");
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("lampWall").transform.localScale);
		Assert.Equal("Visibility called with lampWall and 0", Find<TextMesh>("Manager").text);

		ManagerScript script = manager.GetComponent<ManagerScript>();
		script.SetDeviceState("lampWall", "on");
		Assert.Equal("TexOn", Material("pCylinder16"));
		script.SetDeviceState("lampWall", "off");
		Assert.Equal("TexOff", Material("pCylinder16"));
		// State names are matched without regard to case: "ON" works like "on". After "dim" the
		// material is still TexOn.
		script.SetDeviceState("SmokeD", "ON");
		Assert.Equal("TexOn", Material("SmokeLight"));
		script.SetDeviceState("SmokeD", "dim");
		Assert.Equal("TexOn", Material("SmokeLight"));
	}

	[Fact]
	public void ScannerSwitchesOffTheCameraAndTheLampWall()
	{
		GameObject camera = GameObject.Find("ARCamera");
		// lightSet destroys the lampWall whatever its argument.
		camera.SendMessage("lightSet", "x");
		Assert.Null(GameObject.Find("lampWall"));
		camera.SendMessage("setActivate", "False");
		Assert.False(camera.activeSelf);
	}

	[Fact]
	public void VuforiaHelpersMaskAndRemoveAtSceneStart()
	{
		// The mask object ends up with two materials, both named Mask. The turnOff object loses
		// its mesh renderer and filter, and the word object loses its renderer and its child Text.
		Assert.Equal(new[] { "Mask", "Mask" }, Find<Renderer>("mask").materials.Select(m => m.name));
		Assert.Null(Find<MeshRenderer>("turnOff"));
		Assert.Null(Find<MeshFilter>("turnOff"));
		Assert.Null(Find<MeshRenderer>("word"));
		Assert.Null(GameObject.Find("word").transform.Find("Text"));
	}
}
