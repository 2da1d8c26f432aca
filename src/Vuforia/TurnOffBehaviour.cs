using UnityEngine;

namespace Vuforia
{
    public class TurnOffBehaviour : TurnOffAbstractBehaviour
    {
        void Awake()
        {
            // Both components are removed only when Vuforia is enabled. In any other case the mesh
            // stays in place and is drawn.
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                // Note: disabling the component does not stop the 3D Object from showing up
                // We need to be more aggressive and actually remove those components
                var meshRenderer = GetComponent<MeshRenderer>();
                Destroy(meshRenderer);

                var meshFilter = GetComponent<MeshFilter>();
                Destroy(meshFilter);
            }
        }
    }
}
