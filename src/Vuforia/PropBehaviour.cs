/*
 * Concrete, member-less subclass making the abstract prop behaviour instantiable.
 */
namespace Vuforia
{
    public class PropBehaviour : PropAbstractBehaviour
    {
    }
}
