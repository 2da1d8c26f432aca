/*
 * Concrete virtual button behaviour with no members; created by AddVirtualButtonBehaviour.
 */
namespace Vuforia
{
    public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
    {
    }
}
