// Stand-in for PP_SecurityCamera (a camera image effect that renders a security-camera look): draws nothing; only its enabled flag is kept.
namespace AssemblyCSharp
{
	public class PP_SecurityCamera : UnityEngine.Behaviour
	{
	}
}
