using UnityEngine;

namespace Vuforia
{
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        /// <summary>
        /// Masking applies only while Vuforia is enabled. Otherwise the renderer keeps its own
        /// materials.
        /// </summary>
        void Start()
        {
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                var maskOutRenderer = GetComponent<Renderer>();
                int materialCount = maskOutRenderer.materials.Length;

                // If there is only a single material then assign it
                // using 'sharedMaterial' to minimize memory footprint:
                if (materialCount == 1)
                {
                    maskOutRenderer.sharedMaterial = maskMaterial;
                }
                else // if there are multiple materials then assign them all 
                {
                    // Creating an array with the size of the number of materials
                    // and equally setting them up to use the stencil mask shader:
                    var maskOutMaterials = new Material[materialCount];
                    // Every slot gets the same mask material, so the material count stays the
                    // same.
                    for (int i = 0; i < materialCount; ++i)
                        maskOutMaterials[i] = maskMaterial;
                    maskOutRenderer.sharedMaterials = maskOutMaterials;
                }
            }
        }
    }
}
