using Jotunn;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Configs;

using UnityEngine;
using UnityEngine.Audio;

namespace CoreWoodExtras
{
	/// <summary>
	/// Holds the audio mixer fields; of these, only m_ambientMixer is read by the piece setup.
	/// </summary>
	public class AudioMan
	{
		public static AudioMan instance;
		public AudioMixer ambienceMixer;
		public AudioMixerSnapshot outside;
		public AudioMixerSnapshot underground;
		public AudioMixerSnapshot outsideDistanced;


		/// <summary>
		/// The fish pond and outhouse send their ambient sound sources to this group, so instance
		/// must be set before those pieces are added.
		/// </summary>
		public AudioMixerGroup m_ambientMixer;
	}
}
