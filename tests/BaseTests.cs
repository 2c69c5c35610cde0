// RACSVReader, ColliderToRendererBoundsCache, objects kept across scene loads, and EventManager's rules.
using System.Collections.Generic;
using System.Linq;
using LostPolygon.SwiftShadows;
using UnityEngine;
using Xunit;
using static Host.Kit;

namespace Tests
{
	// A script that listens to EventManager and notes each call, as RACamera, RABlock and RALane do.
	public class NotedListener : MonoBehaviour, IListener
	{
		/// <summary>
		/// Static and shared by every NotedListener in every test, so a test must Clear it before
		/// it posts, or calls from earlier tests stay in the list.
		/// </summary>
		public static readonly List<string> Calls = new List<string>();
		/// <summary>
		/// Each call is noted as the object's name and the event type, for example "B
		/// TRACK_POSITION", so one list assertion checks both which listeners ran and in what
		/// order.
		/// </summary>
		public void OnEvent(RAPlugin.EVENT_TYPE Event_Type, Component Sender, Object Param = null) { Calls.Add(name + " " + Event_Type); }
	}

	public class BaseTests
	{
		/// <summary>
		/// Creates the object and its component inside Engine.Build and returns the component
		/// through the captured local. The EventManager test compares the result with null to see
		/// whether the component removed itself.
		/// </summary>
		static T Scripted<T>(string name) where T : Component
		{
			T t = null;
			Engine.Build(() => t = Obj(name).AddComponent<T>());
			return t;
		}

		[Fact]
		public void CsvReaderPrintsEveryCharacterWithCost()
		{
			Game.Boot();
			Scripted<RACSVReader>("CSV");
			Engine.Frame();
			// The database's character list sets the expectation: exactly one log starting with
			// "name " for each character, and each log carries that character's name and cost.
			Dictionary<string, Character> db = Scripted<SQLQuery>("Database").returnCharacterList();
			Assert.Equal(db.Count, Engine.Logs.Count(l => l.StartsWith("name ")));
			foreach (Character c in db.Values)
				Assert.Contains("name " + c.getCharacterName() + " cost " + c.getCharacterCost(), Engine.Logs);
		}

		[Fact]
		public void BoundsCacheKeepsFirstBoundsUntilClear()
		{
			Game.Boot();
			GameObject box = null, bare = null;
			Engine.Build(() =>
			{
				// Only "Iceberg" gets a MeshRenderer. "Bare" has a collider and no renderer, which
				// is why the last lookup returns false.
				box = Obj("Iceberg", new Vector3(1, 0, 0), null, typeof(MeshRenderer));
				Box(box, Vector3.one);
				bare = Obj("Bare");
				Box(bare, Vector3.one);
			});
			var cache = new ColliderToRendererBoundsCache();
			Bounds b;
			Assert.True(cache.GetRendererBoundsFromCollider(box.GetComponent<Collider>(), out b));
			Assert.Equal(new Vector3(1, 0, 0), b.center);
			// The box moves from x 1 to x 5 after the first lookup. The second lookup still
			// reports x 1, so the cache keeps the stored bounds until Clear. After Clear, the
			// third lookup reads x 5.
			box.transform.position = new Vector3(5, 0, 0);
			cache.GetRendererBoundsFromCollider(box.GetComponent<Collider>(), out b);
			Assert.Equal(new Vector3(1, 0, 0), b.center);
			cache.Clear();
			cache.GetRendererBoundsFromCollider(box.GetComponent<Collider>(), out b);
			Assert.Equal(new Vector3(5, 0, 0), b.center);
			Assert.False(cache.GetRendererBoundsFromCollider(bare.GetComponent<Collider>(), out b));
		}

		[Fact]
		public void FirstCopySurvivesLoadsLaterCopyRemovesItself()
		{
			Game.Boot("PreLoader");
			GlobalSoundController sound = GlobalSoundController.Instance;
			MyPersistentThing thing = Scripted<MyPersistentThing>("Persistent");
			CustomDonotDestroyOnLoad keep = Scripted<CustomDonotDestroyOnLoad>("Keep");
			Engine.Build(() => Obj("SceneOnly"));
			// Loading the scene again removes "SceneOnly". The copies made after the load must
			// leave the first instances in place: the later MyPersistentThing removes itself.
			Engine.LoadScene("PreLoader");
			MyPersistentThing thing2 = Scripted<MyPersistentThing>("Persistent");
			Scripted<CustomDonotDestroyOnLoad>("Keep");
			Engine.Frame();
			Assert.Null(Game.Find("SceneOnly"));
			Assert.True(thing2 == null);
			Assert.Same(thing, MyPersistentThing.Instance);
			Assert.Same(keep, CustomDonotDestroyOnLoad.Instance);
			Assert.Same(sound, GlobalSoundController.Instance);
			// Each name occurs once among all objects, so neither the reload nor the second copies
			// left a duplicate.
			foreach (string name in new[] { "Persistent", "Keep", "SoundController" })
				Assert.Single(Engine.AllObjects(), g => g.name == name);
			Assert.Same(sound.gameObject, Game.Find("SoundController"));
		}

		[Fact]
		public void EventManagerCallsListenersInOrderSkipsDestroyedAndRemoves()
		{
			Game.Boot();
			NotedListener.Calls.Clear();
			EventManager events = Scripted<EventManager>("EventManager");
			// A second one removes itself and leaves the first as the instance.
			Assert.True(Scripted<EventManager>("EventManager2") == null);
			Assert.Same(events, EventManager.Instance);
			NotedListener a = Scripted<NotedListener>("A"), b = Scripted<NotedListener>("B");
			var track = RAPlugin.EVENT_TYPE.TRACK_POSITION;
			// b is added before a, and the expected order B then A shows that listeners run in the
			// order they were added.
			events.Addlistener(track, b);
			events.Addlistener(track, a);
			events.Addlistener(RAPlugin.EVENT_TYPE.SLOW_MOTION, a);
			EventManager.Instance.PostNotification(track, events);
			Assert.Equal(new[] { "B TRACK_POSITION", "A TRACK_POSITION" }, NotedListener.Calls);
			// The frame lets the destruction take effect. The next post then reaches only A, so a
			// destroyed listener is skipped.
			Object.Destroy(b.gameObject);
			Engine.Frame();
			NotedListener.Calls.Clear();
			EventManager.Instance.PostNotification(track, events);
			Assert.Equal(new[] { "A TRACK_POSITION" }, NotedListener.Calls);
			// Calls is not cleared here. The expected list therefore still holds the earlier "A
			// TRACK_POSITION" entry, and the only new entry is SLOW_MOTION, which shows that
			// RemoveEvent dropped every TRACK_POSITION listener.
			EventManager.Instance.RemoveEvent(track);
			EventManager.Instance.PostNotification(track, events);
			EventManager.Instance.PostNotification(RAPlugin.EVENT_TYPE.SLOW_MOTION, events);
			Assert.Equal(new[] { "A TRACK_POSITION", "A SLOW_MOTION" }, NotedListener.Calls);
		}
	}
}
