/*
 * Pairs each abstract Vuforia behaviour type with the concrete subclass declared in this
 * namespace. Each method adds that subclass to the given game object and returns it typed as its
 * abstract base. The configuration is the one case made with ScriptableObject.CreateInstance,
 * because it is an asset rather than a component.
 */
namespace Vuforia
{
	/// <summary>
	/// A factory for creating Vuforia-powered AR components
	/// </summary>
	public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory
	{
		/// <summary>
		/// AddComponent attaches a new component to gameObject, and the new instance is what the
		/// caller gets back, typed as MaskOutAbstractBehaviour.
		/// </summary>
		public MaskOutAbstractBehaviour AddMaskOutBehaviour (
			UnityEngine.GameObject gameObject)
		{
			return gameObject.AddComponent<MaskOutBehaviour>();
		}

		public VirtualButtonAbstractBehaviour AddVirtualButtonBehaviour (
			UnityEngine.GameObject gameObject)
		{
			return gameObject.AddComponent<VirtualButtonBehaviour>();
		}

		public TurnOffAbstractBehaviour AddTurnOffBehaviour (
			UnityEngine.GameObject gameObject)
		{
			return gameObject.AddComponent<TurnOffBehaviour>();
		}

		public ImageTargetAbstractBehaviour AddImageTargetBehaviour (
			UnityEngine.GameObject gameObject)
		{
			return gameObject.AddComponent<ImageTargetBehaviour>();
		}

		public MultiTargetAbstractBehaviour AddMultiTargetBehaviour (
			UnityEngine.GameObject gameObject)
		{
			return gameObject.AddComponent<MultiTargetBehaviour>();
		}

		public CylinderTargetAbstractBehaviour AddCylinderTargetBehaviour (
			UnityEngine.GameObject gameObject)
		{
			return gameObject.AddComponent<CylinderTargetBehaviour>();
		}

		public WordAbstractBehaviour AddWordBehaviour (UnityEngine.GameObject gameObject)
		{
			return gameObject.AddComponent<WordBehaviour>();
		}

		public TextRecoAbstractBehaviour AddTextRecoBehaviour (
			UnityEngine.GameObject gameObject)
		{
			return gameObject.AddComponent<TextRecoBehaviour>();
		}

		public ObjectTargetAbstractBehaviour AddObjectTargetBehaviour (
			UnityEngine.GameObject gameObject)
		{
			return gameObject.AddComponent<ObjectTargetBehaviour>();
		}

		public VuMarkAbstractBehaviour AddVuMarkBehaviour (
			UnityEngine.GameObject gameObject)
		{
			return gameObject.AddComponent<VuMarkBehaviour>();
		}

		public VuforiaAbstractConfiguration CreateVuforiaConfiguration ()
		{
			// VuforiaConfiguration must be a ScriptableObject for CreateInstance to compile. The
			// instance is therefore standalone and not attached to any game object.
			return UnityEngine.ScriptableObject.CreateInstance<VuforiaConfiguration>();
		}
	}
}
