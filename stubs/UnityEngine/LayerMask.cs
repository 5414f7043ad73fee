// Stand-in for UnityEngine.LayerMask: a bit per layer (bit n set = layer n included).
namespace UnityEngine
{
	public struct LayerMask
	{
		int mask;

		public int value
		{
			get { return mask; }
			set { mask = value; }
		}

		public static implicit operator int(LayerMask m)
		{
			return m.mask;
		}

		public static implicit operator LayerMask(int i)
		{
			LayerMask m = new LayerMask();
			m.mask = i;
			return m;
		}
	}
}
