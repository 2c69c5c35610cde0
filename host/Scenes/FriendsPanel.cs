// The menu's friends' scores panel and the Facebook controller object (built by the Facebook issue).
using UnityEngine;

namespace Host
{
	public static class FriendsPanel
	{
		public static void Build(Transform canvas)
		{
		}
	}
}
