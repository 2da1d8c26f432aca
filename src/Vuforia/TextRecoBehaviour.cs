/*
 * Concrete, empty text recognition behaviour that AddTextRecoBehaviour attaches.
 */
namespace Vuforia
{
    public class TextRecoBehaviour : TextRecoAbstractBehaviour
    {
    }
}
