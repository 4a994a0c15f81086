/*
 * Mod-side holder for an AudioMixer, three snapshots and an ambient group; AddStructures bypasses
 * it through global::AudioMan.
 */
using Jotunn;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Configs;

using UnityEngine;
using UnityEngine.Audio;

namespace CoreWoodExtras
{
	public class AudioMan
	{
		public static AudioMan instance;
		public AudioMixer ambienceMixer;
		public AudioMixerSnapshot outside;
		public AudioMixerSnapshot underground;
		public AudioMixerSnapshot outsideDistanced;


		public AudioMixerGroup m_ambientMixer;
	}
}
