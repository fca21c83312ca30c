// Engine stand-in: UnityEngine.Light - a value holder that keeps what is set; nothing is lit.
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
	}
}
