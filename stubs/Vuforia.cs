// Stand-in for the Vuforia SDK's engine part and its AR camera, not the SDK itself: trackables and
// their handlers, the bases of the project's behaviours, the component factory, start-up and the
// camera's frames. The host reports a target's status with SetStatus and gives the camera a frame
// with SetFrame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public abstract class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, UNKNOWN, UNDEFINED, DETECTED, TRACKED, EXTENDED_TRACKED }

		private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

		/// <summary>Set by the host, as a data set names its targets.</summary>
		public string TrackableName { get; set; }
		public Status CurrentStatus { get; private set; }

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

		/// <summary>Host call: the tracker reports a status for this target, and each handler hears of it.</summary>
		public void SetStatus(Status status)
		{
			Status previous = CurrentStatus;
			CurrentStatus = status;
			foreach (ITrackableEventHandler handler in handlers.ToList())
				handler.OnTrackableStateChanged(previous, status);
		}
	}

	public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class ObjectTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class VuMarkAbstractBehaviour : TrackableBehaviour { }
	public abstract class WordAbstractBehaviour : TrackableBehaviour { }
	public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
	public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
	public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }
	public abstract class PropAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour { }
	public abstract class SurfaceAbstractBehaviour : MonoBehaviour { }
	public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
	public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
	public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
	public abstract class VideoBackgroundAbstractBehaviour : MonoBehaviour { }
	public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }

	public abstract class MaskOutAbstractBehaviour : MonoBehaviour
	{
		public Material maskMaterial;
	}

	public class WireframeBehaviour : MonoBehaviour { }

	public interface IBehaviourComponentFactory
	{
		MaskOutAbstractBehaviour AddMaskOutBehaviour(GameObject gameObject);
		VirtualButtonAbstractBehaviour AddVirtualButtonBehaviour(GameObject gameObject);
		TurnOffAbstractBehaviour AddTurnOffBehaviour(GameObject gameObject);
		ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject);
		MultiTargetAbstractBehaviour AddMultiTargetBehaviour(GameObject gameObject);
		CylinderTargetAbstractBehaviour AddCylinderTargetBehaviour(GameObject gameObject);
		WordAbstractBehaviour AddWordBehaviour(GameObject gameObject);
		TextRecoAbstractBehaviour AddTextRecoBehaviour(GameObject gameObject);
		ObjectTargetAbstractBehaviour AddObjectTargetBehaviour(GameObject gameObject);
		VuMarkAbstractBehaviour AddVuMarkBehaviour(GameObject gameObject);
		VuforiaAbstractConfiguration CreateVuforiaConfiguration();
	}

	public static class BehaviourComponentFactory
	{
		public static IBehaviourComponentFactory Instance { get; set; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class FactorySetter : Attribute { }

	public abstract class VuforiaAbstractConfiguration : ScriptableObject
	{
		public class Settings
		{
			public bool DelayedInitialization { get; set; }
		}

		private static VuforiaAbstractConfiguration instance;

		/// <summary>Made through the component factory on first use.</summary>
		public static VuforiaAbstractConfiguration Instance { get { return instance ?? (instance = BehaviourComponentFactory.Instance.CreateVuforiaConfiguration()); } }

		public Settings Vuforia { get; } = new Settings();
	}

	public static class VuforiaUnity
	{
		/// <summary>The stand-in has no native engine to hand parameters to.</summary>
		public static void SetStandardInitializationParameters() { }
	}

	public class VuforiaRuntime
	{
		public static VuforiaRuntime Instance { get; } = new VuforiaRuntime();

		public IUnityPlayer Player { get; private set; }
		public bool VuforiaInitialized { get; private set; }

		/// <summary>A new platform start: Vuforia waits for InitVuforia again.</summary>
		public void InitPlatform(IUnityPlayer player)
		{
			Player = player;
			VuforiaInitialized = false;
		}

		public void InitVuforia() { VuforiaInitialized = true; }
	}

	public interface IUnityPlayer { }
	public class NullUnityPlayer : IUnityPlayer { }
	public class AndroidUnityPlayer : IUnityPlayer { }
	public class IOSUnityPlayer : IUnityPlayer { }
	public class PlayModeUnityPlayer : IUnityPlayer { }
	public class WSAUnityPlayer : IUnityPlayer { }

	public static class VuforiaRuntimeUtilities
	{
		public static bool IsVuforiaEnabled() { return true; }

		public static bool IsPlayMode()
		{
			return Application.platform is RuntimePlatform.WindowsEditor or RuntimePlatform.OSXEditor or RuntimePlatform.LinuxEditor;
		}

		public static bool IsWSARuntime()
		{
			return Application.platform is RuntimePlatform.WSAPlayerX86 or RuntimePlatform.WSAPlayerX64 or RuntimePlatform.WSAPlayerARM;
		}
	}

	public class TrackerManager
	{
		public static TrackerManager Instance { get; } = new TrackerManager();

		private readonly StateManager stateManager = new StateManager();

		public StateManager GetStateManager() { return stateManager; }
	}

	public class StateManager
	{
		/// <summary>Every trackable in the scene.</summary>
		public IEnumerable<TrackableBehaviour> GetTrackableBehaviours() { return GameObject.scene.SelectMany(g => g.GetComponents<TrackableBehaviour>()).ToList(); }
	}

	public class Image
	{
		public enum PIXEL_FORMAT { UNKNOWN_FORMAT, RGB565, RGB888, GRAYSCALE, RGBA8888 }

		public PIXEL_FORMAT PixelFormat { get; set; }
		public byte[] Pixels { get; set; }
		public int BufferWidth { get; set; }
		public int BufferHeight { get; set; }
	}

	/// <summary>The AR camera: it serves the frame the host last gave it, in a format that was enabled.</summary>
	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

		public static CameraDevice Instance { get; } = new CameraDevice();

		private readonly HashSet<Image.PIXEL_FORMAT> formats = new HashSet<Image.PIXEL_FORMAT>();
		private Image frame;

		public FocusMode Focus { get; private set; }

		public bool SetFrameFormat(Image.PIXEL_FORMAT format, bool enabled)
		{
			if (enabled)
				formats.Add(format);
			else
				formats.Remove(format);
			// This stub accepts every format and returns true; the SDK's return value reports
			// whether the camera took the setting.
			return true;
		}

		public bool SetFocusMode(FocusMode mode)
		{
			Focus = mode;
			// Every mode is accepted and true returned here, whereas the SDK returns false for a
			// focus mode the device does not support.
			return true;
		}

		/// <summary>Host call: what the camera sees now.</summary>
		public void SetFrame(Image image) { frame = image; }

		public Image GetCameraImage(Image.PIXEL_FORMAT format)
		{
			return frame != null && frame.PixelFormat == format && formats.Contains(format) ? frame : null;
		}
	}
}
