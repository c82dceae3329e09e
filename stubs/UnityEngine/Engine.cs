// Stand-in for the game engine (UnityEngine): the host's handle on the engine (not part of the real
// engine). It builds and loads scenes, keeps prefabs out of the scene, and runs frames of exactly
// 1/60 s: Start for new scripts, Update, coroutines and Invokes, tweens, LateUpdate, physics, then
// the frame's Destroys and a requested scene load.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<AsyncOperation> loadOperations = new List<AsyncOperation>();
		static int pendingLoad = -1;
		static bool inFrame;

		// Ends everything, as a relaunch: all objects and prefabs go (OnDisable/OnDestroy run),
		// coroutines, invokes, input, scenes and tweens are dropped, time is 0 again, and PlayerPrefs
		// will be read again from its file; the ad service is uninitialized again.
		public static void Reset()
		{
			Runtime.loading = false;
			Runtime.DestroyAll(true);
			Coroutines.Clear();
			Invokes.Clear();
			PhysicsWorld.Clear();
			Input.Clear();
			scenes.Clear();
			loadOperations.Clear();
			pendingLoad = -1;
			inFrame = false;
			Time.frames = 0;
			DG.Tweening.DOTween.KillAll();
			PlayerPrefs.DropCache();
			QualitySettings.Reset();
			Application.targetFrameRate = -1;
			AudioSource.clipsPlayedAtPoint.Clear();
			UnityEngine.Advertisements.Advertisement.isInitialized = false;
			UnityEngine.Advertisements.Advertisement.ResultForTests = UnityEngine.Advertisements.ShowResult.Finished;
		}

		public static void RegisterScene(int index, Action build)
		{
			scenes[index] = build;
		}

		// Inside a frame the load happens at its end; outside, at once.
		public static void LoadScene(int index)
		{
			if (inFrame) {
				pendingLoad = index;
			} else {
				DoLoad(index);
			}
		}

		internal static AsyncOperation LoadSceneAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			loadOperations.Add(op);
			LoadScene(index);
			return op;
		}

		static void DoLoad(int index)
		{
			Action build;
			if (!scenes.TryGetValue(index, out build)) {
				Debug.LogError("Scene with build index " + index + " couldn't be loaded: it was not registered.");
				FinishLoadOperations();
				return;
			}
			Runtime.DestroyAll(false);
			PhysicsWorld.Clear();
			Runtime.loading = true;
			try {
				build();
			} finally {
				Runtime.loading = false;
			}
			Runtime.WakeLoadedScene();
			FinishLoadOperations();
		}

		static void FinishLoadOperations()
		{
			foreach (AsyncOperation op in loadOperations) {
				op.isDone = true;
			}
			loadOperations.Clear();
		}

		// A GameObject kept out of the scene: never found, updated or woken. Objects put under it are
		// prefab parts too.
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefabRoot = true;
			return go;
		}

		public static void Step()
		{
			if (inFrame) {
				throw new InvalidOperationException("Engine.Step called inside a frame");
			}
			inFrame = true;
			try {
				Time.frames++;
				Input.BeginFrame();
				Runtime.RunStarts();
				Runtime.RunUpdate("Update");
				Coroutines.Tick();
				Invokes.Tick();
				try {
					DG.Tweening.DOTween.Tick(Time.deltaTime);
				} catch (Exception e) {
					Debug.LogException(e);
				}
				Runtime.RunUpdate("LateUpdate");
				PhysicsWorld.Step(Time.deltaTime);
				Runtime.FlushDestroys();
			} finally {
				inFrame = false;
				Input.EndFrame();
			}
			if (pendingLoad >= 0) {
				int index = pendingLoad;
				pendingLoad = -1;
				DoLoad(index);
			}
		}

		// Steps until that much simulated time has passed (whole frames, rounded up).
		public static void Run(float seconds)
		{
			long frames = (long)Math.Ceiling(seconds * 60.0 - 1e-6);
			for (long i = 0; i < frames; i++) {
				Step();
			}
		}

		public static void Seed(int seed)
		{
			Random.Seed(seed);
		}

		// All scene objects, active or not, in creation order.
		public static List<GameObject> SceneObjects()
		{
			return Runtime.SceneObjectsSnapshot();
		}
	}
}
