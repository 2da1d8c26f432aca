using UnityEngine;

namespace Vuforia
{
    public class TurnOffWordBehaviour : MonoBehaviour
    {
        void Awake()
        {
            // The renderer and text are removed only while Vuforia is enabled.
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                // Note: disabling the component does not stop the 3D Object from showing up
                // We need to be more aggressive and actually remove those components

                // Disable rendering:
                MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
                Destroy(meshRenderer);

                // Remove text (assumes text is in child object)
                Transform textTransform = transform.FindChild("Text");
                // The child named Text is destroyed only if it exists. A missing child is skipped
                // without error.
                if (textTransform != null)
                    Destroy(textTransform.gameObject);
            }
        }
    }
}
