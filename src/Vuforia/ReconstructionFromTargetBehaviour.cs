/*
 * Non-abstract, empty subclass of the reconstruction-from-target base behaviour.
 */
namespace Vuforia
{
    public class ReconstructionFromTargetBehaviour : ReconstructionFromTargetAbstractBehaviour
    {
    }
}
