/*
 * Empty concrete subclass that AddVuMarkBehaviour adds to game objects.
 */
namespace Vuforia
{
    public class VuMarkBehaviour : VuMarkAbstractBehaviour
    {
    }
}
