// Stand-in for the third-party joystick asset CodX.VJoy: GameManager2 only names the type.
namespace CodX.VJoy
{
	public class VirtualJoystick : UnityEngine.MonoBehaviour { }
}
