/*
 * Empty concrete subclass, so the abstract multi-target behaviour can be added.
 */
namespace Vuforia
{
    public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
    {
    }
}
