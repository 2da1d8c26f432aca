/*
 * Concrete word behaviour with no members of its own, added by AddWordBehaviour.
 */
namespace Vuforia
{
    public class WordBehaviour : WordAbstractBehaviour
    {
    }
}
