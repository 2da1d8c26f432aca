/*
 * Instantiable, member-less subclass of the user-defined target building base.
 */
namespace Vuforia
{
    public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
    {
    }
}
