/*
 * Shows or hides everything under a Vuforia trackable as its tracking state changes, and reports a
 * tracked target to the Android side. Start registers this component with the TrackableBehaviour
 * on the same GameObject; the trackable then calls OnTrackableStateChanged, which routes to
 * OnTrackingFound or OnTrackingLost. Found enables child renderers, colliders and canvases, and,
 * when this trackable's status is TRACKED, calls the Java onTargetFound with the '-'-separated
 * parts of the root's trackable name. Lost disables the same components.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



namespace Vuforia
{
	/// <summary>
	/// A custom handler that implements the ITrackableEventHandler interface.
	/// </summary>
	public class DefaultTrackableEventHandler : MonoBehaviour,
	ITrackableEventHandler
	{
		#region PRIVATE_MEMBER_VARIABLES
		
		/// <summary>
		/// Set in Start; if the GameObject has no TrackableBehaviour it stays null, nothing is
		/// registered, and getImageTargetName cannot be used.
		/// </summary>
		private TrackableBehaviour mTrackableBehaviour;

		
		#endregion // PRIVATE_MEMBER_VARIABLES

		#region UNTIY_MONOBEHAVIOUR_METHODS
		
		void Start()
		{
			mTrackableBehaviour = GetComponent<TrackableBehaviour>();
			if (mTrackableBehaviour)
			{
				mTrackableBehaviour.RegisterTrackableEventHandler(this);

			}
		}
		
		#endregion // UNTIY_MONOBEHAVIOUR_METHODS
		
		
		#region PUBLIC_METHODS
		
		/// <summary>
		/// Implementation of the ITrackableEventHandler function called when the
		/// tracking state changes.
		/// </summary>
		public void OnTrackableStateChanged(
			TrackableBehaviour.Status previousStatus,
			TrackableBehaviour.Status newStatus)
		{
			// DETECTED, TRACKED and EXTENDED_TRACKED count as visible; every other status hides
			// the content.
			if (newStatus == TrackableBehaviour.Status.DETECTED ||
			    newStatus == TrackableBehaviour.Status.TRACKED ||
			    newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
			{
				OnTrackingFound();
			}
			else
			{
				OnTrackingLost();
			}
		}

		#endregion // PUBLIC_METHODS
		
		
		#region PRIVATE_METHODS
		
		
		private void OnTrackingFound()
		{
			// Passing true includes components on inactive children, so content under disabled
			// objects is switched too.
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			Canvas[] canvasComponents = GetComponentsInChildren<Canvas>(true);
			
			// Enable rendering:
			foreach (Renderer component in rendererComponents)
				component.enabled = true;
			
			// Enable colliders:
			foreach (Collider component in colliderComponents)
				component.enabled = true;
			
			// Enable canvas':
			foreach (Canvas component in canvasComponents)
				component.enabled = true;



			// Scans the state manager's trackables to meet this handler's own trackable again and
			// read its current status.
			StateManager sm = TrackerManager.Instance.GetStateManager ();
			IEnumerable<TrackableBehaviour> tbs = sm.GetTrackableBehaviours ();

			// One call is made when this object's own trackable is TRACKED, with the names of its
			// root target.
			foreach (TrackableBehaviour tb in tbs)		
			{
				// Because the status string must equal "TRACKED", DETECTED and EXTENDED_TRACKED
				// show the content but do not notify the Java side.
				if (tb == mTrackableBehaviour && tb.CurrentStatus.ToString() == "TRACKED") {

					Debug.Log("target is found");



					// Reaches the Java class through Unity's Android bridge and takes its static
					// "instance" object as the call target.
					AndroidJavaClass jc = new AndroidJavaClass("com.example.UnityPlayerNativeActivity");
					Debug.Log("jc object:"+jc);

					AndroidJavaObject jo= jc.GetStatic<AndroidJavaObject>("instance");
					Debug.Log("jo object:"+jo);

					// Reads the TrackableBehaviour on the hierarchy root, which can differ from
					// mTrackableBehaviour when this handler is not on the root.
					string imageTargetName = getImageTragetName();

					string[] parsedImageTarget = parse(imageTargetName);

					//parsedImageTarget[0] --> RoomName
					//parsedImageTarget[1] --> GatewayID
					jo.Call<string>("onTargetFound",parsedImageTarget[0],parsedImageTarget[1]);
					Debug.Log("onTargetFound function was called");



				}
			}


		}

		private string getImageTragetName(){
			Transform root=transform.root;
			TrackableBehaviour tb = (TrackableBehaviour)root.GetComponent("TrackableBehaviour");

			return tb.TrackableName;
		}

		/// <summary>
		/// Splits at every '-': "A-B-C" gives three parts, of which only the first two are passed
		/// on.
		/// </summary>
		private string[] parse(string name){
			char[] delimiters = {'-'};
			string[] names = name.Split (delimiters);
			return names;
		}
		
		
		/// <summary>
		/// Mirrors OnTrackingFound without the Java call, disabling the same three component kinds,
		/// inactive children included.
		/// </summary>
		private void OnTrackingLost()
		{
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			Canvas[] canvasComponents = GetComponentsInChildren<Canvas>(true);
			
			// Disable rendering:
			foreach (Renderer component in rendererComponents)
				component.enabled = false;
			
			// Disable colliders:
			foreach (Collider component in colliderComponents)
				component.enabled = false;
			
			// Disable canvas':
			foreach (Canvas component in canvasComponents)
				component.enabled = false;
		}
		#endregion // PRIVATE_METHODS

		/// <summary>
		/// Returns the name of the trackable registered in Start, unlike the private
		/// getImageTragetName, which reads the root.
		/// </summary>
		public string getImageTargetName(){
			return mTrackableBehaviour.TrackableName;
		}
	}
}
