// The scene builders: in code, the few objects each scene's jobs need (Unity loaded these from scene
// files, which are not rebuilt). Text comes from HudInfo captions, English in every language's slot; art
// is blank placeholder textures named after what they stand for.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>UpadateGame's ServiceUrl (--update-url); empty checks nothing.</summary>
		public static string UpdateUrl = "";

		public static void RegisterAll()
		{
			RegisterMainMenu();
			RegisterMenuPages();
			RegisterLevelSelect();
			RegisterLevels();
			RegisterUpgrade();
			RegisterFinal();
			RegisterEnding();
		}
		static partial void RegisterMainMenu();
		static partial void RegisterMenuPages();
		static partial void RegisterLevelSelect();
		static partial void RegisterLevels();
		static partial void RegisterUpgrade();
		static partial void RegisterFinal();
		static partial void RegisterEnding();
		/// <summary>The level's enemies, loot pools and spawners; its moving and look-only pieces.</summary>
		static partial void AddEnemies(string levelName);
		static partial void AddPieces(string levelName);

		/// <summary>The objects every scene holds and that live across loads (a later copy destroys itself):
		/// the loading page, the audio manager with its click sound, and the scene's background music.</summary>
		public static void Persistent(string music)
		{
			GameObject loading = Obj("LoadingPage");
			LoadingPage page = loading.AddComponent<LoadingPage>();
			page.m_pageName = "LoadingPage";
			page.m_customSkin = Skin(2);
			page.m_background = Tex("loading background", 1024, 768);
			page.m_loadingInfo = Hud("Loading", 420, 600, 0);
			page.m_loadingPointInfo = Hud("", 560, 600, 1);
			page.m_loadingPoint = new[] { ".", "..", "..." };
			page.m_loadingColor = Color.white;

			GameObject audio = Obj("AudioManager");
			audio.AddComponent<AudioManager>();
			Audio(audio, "click", 0.2f);

			GameObject bgm = Obj("BackgroundMusic");
			AudioSource source = Audio(bgm, music, 60f);
			source.loop = true;
			bgm.AddComponent<BackgroundMusic>();
		}

		// ---- building blocks ----
		/// <summary>A page on an object of its own name; only the first page of a scene is enabled at first.</summary>
		public static T Page<T>(string name, bool enabledAtFirst = false) where T : Page
		{
			T page = Obj(name).AddComponent<T>();
			page.m_pageName = name;
			page.m_enabledAtFirst = enabledAtFirst;
			return page;
		}
		public static GameObject Obj(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			return go;
		}
		public static GameObject Obj(string name, Vector3 position, Transform parent = null)
		{
			GameObject go = Obj(name, parent);
			go.transform.position = position;
			return go;
		}
		/// <summary>A CharacterController body of that height standing on the object's pivot (radius 0.5).</summary>
		public static CharacterController StandingBody(GameObject go, float height)
		{
			CharacterController body = go.AddComponent<CharacterController>();
			body.center = new Vector3(0, height / 2, 0);
			body.height = height;
			return body;
		}
		/// <summary>A blank placeholder texture.</summary>
		public static Texture2D Tex(string name, int width = 64, int height = 32)
		{
			return new Texture2D(width, height) { name = name };
		}
		public static HudInfo Hud(string text, float x, float y, int style = 0)
		{
			return new HudInfo { text = Languages(text), position = new Vector2(x, y), customStyleIndex = style, fonts = new Font[0] };
		}
		/// <summary>An entry for every ELanguage language: with no translations, the English one stands in each slot.</summary>
		public static T[] Languages<T>(T english) { return Enumerable.Repeat(english, (int)ELanguage.Count).ToArray(); }
		/// <summary>A skin whose custom styles each have a blank background of the given size.</summary>
		public static GUISkin Skin(int styles, int width = 160, int height = 48)
		{
			GUISkin skin = new GUISkin { name = "skin" };
			skin.customStyles = new GUIStyle[styles];
			for (int i = 0; i < styles; i++)
				skin.customStyles[i] = new GUIStyle { name = "style" + i, normal = new GUIStyleState { background = Tex("style" + i, width, height) } };
			return skin;
		}
		/// <summary>A clip is one asset that every scene shares: the same name gives the same clip.</summary>
		static readonly Dictionary<string, AudioClip> s_clips = new Dictionary<string, AudioClip>();
		public static AudioClip Clip(string name, float length = 1f)
		{
			AudioClip clip;
			if (!s_clips.TryGetValue(name, out clip)) s_clips[name] = clip = new AudioClip(name, length);
			return clip;
		}
		public static AudioSource Audio(GameObject go, string clip, float length = 1f)
		{
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = Clip(clip, length);
			source.playOnAwake = false;
			return source;
		}
	}
}
