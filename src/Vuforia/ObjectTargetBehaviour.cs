/*
 * Adds nothing to its abstract base; exists only to be instantiable.
 */
namespace Vuforia
{
    public class ObjectTargetBehaviour : ObjectTargetAbstractBehaviour
    {
    }
}
