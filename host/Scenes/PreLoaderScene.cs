// PreLoader: the loading screen (LoadingScene), the ad controller, and the sound controller kept across loads.
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
	public static class PreLoaderScene
	{
		public static void Build()
		{
			GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(AudioSource));
			camera.tag = "MainCamera";

			GameObject controller = Obj("GameController");
			controller.AddComponent<FyberVideoAdController>();

			GameObject sound = Obj("SoundController");
			// The music is started by the menu when the sound is on; the reward sound when a prize is won.
			AudioSource music = sound.AddComponent<AudioSource>();
			music.clip = Clip("BackgroundMusic");
			music.loop = true;
			music.playOnAwake = false;
			AudioSource tada = sound.AddComponent<AudioSource>();
			tada.clip = Clip("Tada");
			tada.playOnAwake = false;
			sound.AddComponent<GlobalSoundController>();

			Transform canvas = Canvas("Canvas").transform;
			Image loadingImage = Image("LoadingImage", canvas);
			GameObject title = Obj("Title", canvas);
			Image titleArt = Image("TitleArt", title.transform);
			Slider slider = Obj("LoadingSlider", canvas).AddComponent<Slider>();
			Text loadingText = Text("LoadingText", canvas);

			LoadingScene loading = Obj("LoadingScene").AddComponent<LoadingScene>();
			loading.titleArt = titleArt;
			loading.titleArtSpriteList = new System.Collections.Generic.List<Sprite>(Sprites("TitleJapanese", "TitleKorean", "Title"));
			loading.loadingImages = new System.Collections.Generic.List<Sprite>(Sprites("LoadingGame", "LoadingMenu", "Logo"));
			loading.title = title;
			loading.loadingImage = loadingImage;
			loading.loadingText = loadingText;
			loading.loadingSlider = slider;
		}
	}
}
