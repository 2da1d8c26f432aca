/*
 * Concrete empty subclass so the Vuforia abstract behaviour can be attached as a component.
 */
using UnityEngine;

namespace Vuforia
{
	public class HideExcessAreaBehaviour : HideExcessAreaAbstractBehaviour
	{
	}
}
