/*
 * Empty subclass giving the abstract surface behaviour a concrete type.
 */
namespace Vuforia
{
    public class SurfaceBehaviour : SurfaceAbstractBehaviour
    {
    }
}
