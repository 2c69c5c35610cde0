// The menu's friends' scores panel (DynamicScrollViewContent with its row prefab) and the Facebook controller object.
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
	public static class FriendsPanel
	{
		public static void Build(Transform canvas)
		{
			GameObject panel = Obj("FriendsPanel", canvas, typeof(Image));
			GameObject scroll = Obj("FriendsScrollView", panel.transform, typeof(ScrollRect));
			// The cast holds because Kit.Obj gives a RectTransform to a child of a canvas or of a
			// RectTransform, and the canvas, FriendsPanel, FriendsScrollView chain passes that on.
			RectTransform content = (RectTransform)Obj("Content", scroll.transform).transform;
			content.sizeDelta = new Vector2(900f, 0f);

			// The row is a prefab, not a scene object, and becomes list.scrollItem below; its
			// RectTransform root makes the picture, name, score and medal children RectTransforms
			// too.
			GameObject row = Engine.CreatePrefab("FriendRow", typeof(RectTransform));
			((RectTransform)row.transform).sizeDelta = new Vector2(900f, 100f);
			PlayersPanel players = row.AddComponent<PlayersPanel>();
			players.profilePicture = Image("ProfilePicture", row.transform);
			Text("PlayerName", row.transform);
			Text("PlayerScore", row.transform);
			players.medal = Image("Medal", row.transform);

			DynamicScrollViewContent list = panel.AddComponent<DynamicScrollViewContent>();
			list.scrollViewContent = content;
			list.scrollItem = row;
			list.medalImages = Sprites("GoldMedal", "SilverMedal", "BronzeMedal");

			Obj("FBController", null, typeof(FBController));
		}
	}
}
